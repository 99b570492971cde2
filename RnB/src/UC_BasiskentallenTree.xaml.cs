/*
 * Shows KentalGroep entities, with their child groups and Kental entities, as a WPF tree in tvw1.
 * Each TreeViewItem keeps its entity in Tag and has a horizontal StackPanel header holding an icon
 * Image named "Icon" and a TextBlock named "TxtBlock". Callers build the tree through
 * AddKentalGroepNode and AddKentalNode. They then find, update, select and delete nodes by entity
 * reference through FindNode. The shared m_skipEvents flag keeps selection changes made by this
 * control from raising SelectedEntityChangedByUI, so only user clicks reach listeners.
 * Context-menu states depend on the clicked node's lock state and the clipboard, and most menu
 * clicks are handed to MutatieRequested.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Tasks;
using RnBCommon;
using ORMKENTALLEN;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_BasiskentallenTree.xaml
    /// </summary>
    public partial class UC_BasiskentallenTree : UserControl
    {
        /// <summary>
        /// Raised with the Tag entity of the newly selected item, or with null when the selection
        /// becomes empty, but only for changes made while m_skipEvents is false.
        /// </summary>
        public event RnBEntityEventHandler SelectedEntityChangedByUI;
        /// <summary>
        /// Receives the clicked context-menu item's Name, the KentalGroep that owns the selection
        /// and the selected entity itself. Every menu item except expand and collapse ends up here.
        /// </summary>
        public event RnBMutatieRequestedEventHandler1 MutatieRequested;

        /// <summary>
        /// True while SelectEntity or TreeviewAddNode change the selection.
        /// tvw1_SelectedItemChanged then returns at once, so programmatic selection stays silent
        /// towards listeners.
        /// </summary>
        private bool m_skipEvents;

        public UC_BasiskentallenTree()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                tvw1.Items.Clear();

            tvw1.AllowDrop = true;
            // The tunnelling preview event reaches the tree before any item handles the click, so
            // one handler on tvw1 covers every node.
            tvw1.AddHandler(TreeViewItem.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.MouseLeftButtonDownx));
        }

        /// <summary>
        /// Collects the entities of the root-level items only. The cast expects every root item to
        /// be tagged with a KentalGroepEntity, which is how DisplayEntity adds them.
        /// </summary>
        public KentalGroepCollection GetGeopendeBasiskentallenlijsten()
        {
            KentalGroepCollection basiskentalLijsten = new KentalGroepCollection();
            foreach (TreeViewItem node in this.tvw1.Items)
            {
                basiskentalLijsten.Add((KentalGroepEntity)node.Tag);
            }
            return basiskentalLijsten;
        }

        private void MouseLeftButtonDownx(object sender, MouseButtonEventArgs e)
        {
            // The hit test returns the deepest element under the mouse. Only a hit on the node
            // text continues, so clicks on the icon or the expander are ignored here.
            DependencyObject element = this.tvw1.InputHitTest(e.GetPosition(this.tvw1)) as DependencyObject;
            if (element is TextBlock)
            {
                // Walks TextBlock, then StackPanel header, then TreeViewItem, matching the header
                // layout built in TreeviewAddNode.
                TreeViewItem item = (TreeViewItem)((StackPanel)(e.Source as TextBlock).Parent).Parent;
                // Selecting here raises SelectedItemChanged normally, so listeners learn of the
                // click before a drag starts and SelectedEntity reflects this item.
                item.IsSelected = true;
                // Only Kental nodes can be dragged, and they offer only a copy effect. DoDragDrop
                // does not return until the drag ends.
                if (this.SelectedEntity is KentalEntity)
                    DragDrop.DoDragDrop(this.tvw1, (EntityBase)item.Tag, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Adds the group as a new root node together with its whole subtree, then selects it
        /// through SelectEntity, which raises no selection event.
        /// </summary>
        public void DisplayEntity(KentalGroepEntity raming)
        {
            AddKentalGroepNode(null, raming, false);
            this.SelectEntity(raming);
        }

        public EntityBase SelectedEntity
        {
            get 
            {
                // Null when nothing is selected; otherwise the entity stored in the selected
                // item's Tag.
                if (this.tvw1.SelectedItem == null)
                    return null;
                else
				    return (EntityBase)((TreeViewItem)this.tvw1.SelectedItem).Tag; 
            }
        }

        public void SelectEntity(EntityBase entity)
        {
            TreeViewItem nodeToBase = null;

            // Probeer eerst een node te vinden onder de huidige geselecteerde node. Dit kan immers zowel een Raming als een KentalPost
            // zijn indien iemand een nieuwe KentalPost heeft aangemaakt. Het aangemaakte objekt wordt n huidige nodes its gevonden.
            // Indien dit niet gevonden wordt dan wordt er vanuit de parent van de geselecteerde node gezocht (indien parent niet null)
            if (this.tvw1.SelectedItem != null && ((TreeViewItem)this.tvw1.SelectedItem).Parent != null && ((TreeViewItem)this.tvw1.SelectedItem).Parent is TreeViewItem)
                nodeToBase = this.FindNode((TreeViewItem)((TreeViewItem)this.tvw1.SelectedItem).Parent, entity);
            // Fallback: FindNode(entity) checks the selected item and then searches the whole tree
            // depth-first from the roots.
            if (nodeToBase == null)
                nodeToBase = FindNode(entity);
            // The entity must already have a node; otherwise this throws instead of leaving the
            // selection unchanged.
            if (nodeToBase == null)
                throw new RnBExceptionOverig(entity + " is niet gevonden in de boomstructuur");

            // The flag covers the selection change so it does not reach SelectedEntityChangedByUI,
            // and it is cleared again after scrolling.
            this.m_skipEvents = true;
            nodeToBase.IsSelected = true;
            // Expanding shows the node's children, and BringIntoView scrolls the tree so the node
            // is visible.
            nodeToBase.IsExpanded = true;
            nodeToBase.BringIntoView();
            m_skipEvents = false;
        }

        public void ExpandNode(TreeViewItem node, int levelsToDigDown, bool expand)
        {
            // The expand logic lives in UIMain.ExpandNode. The context menu calls this with -1 as
            // levelsToDigDown.
            UIMain.ExpandNode(node, levelsToDigDown, expand);
        }

        public void ExpandTree(int levelsToDigDown, bool expand)
        {
            // Applies the same expand or collapse to each root node in turn.
            foreach (TreeViewItem node in this.tvw1.Items)
            {
                ExpandNode(node, levelsToDigDown, expand);
            }
        }

        private void tvw1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A programmatic selection from SelectEntity or TreeviewAddNode stops here.
            if (m_skipEvents)
                return;

            // Exceptions thrown by listeners are shown in a message box instead of escaping from
            // the WPF event handler.
            try
            {
                if (SelectedEntityChangedByUI != null)
                {
                    if (this.tvw1.SelectedItem == null)
                        SelectedEntityChangedByUI(null);
                    else
                    {
                        EntityBase ramingOrKentalPost = (EntityBase)((TreeViewItem)this.tvw1.SelectedItem).Tag;
                        SelectedEntityChangedByUI(ramingOrKentalPost);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TreeViewItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // One shared context menu resource is used for the empty tree area and for every
                // node, so each relevant item's enabled state is set again before the menu opens.
                ContextMenu cm = (ContextMenu)this.Resources["contextMenu1"];

                // Adding a list is possible from anywhere.
                UIMain.GetMenuItem(cm, "AddLijst").IsEnabled = true;

                if (sender is TreeView)
                {
                    // A click on the empty tree area has no node to act on, so all node actions
                    // are disabled.
                    UIMain.GetMenuItem(cm, "AddKentalGroep").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddKental").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "Delete").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "Copy").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "CloseLijst").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "NodeKlapUit").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "NodeKlapIn").IsEnabled = false;

                    // Paste enabled?
                    UIMain.GetMenuItem(cm, "Paste").IsEnabled = RnbEntityClipboard.HasData
                        && RnbEntityClipboard.EntityOnClipboard is KentalGroepEntity
                        && ((KentalGroepEntity)RnbEntityClipboard.EntityOnClipboard).IsProject;
                }
                else if (sender is TreeViewItem)
                {
                    TreeViewItem tvi = (TreeViewItem)sender;
                    EntityBase entity = (EntityBase)tvi.Tag;
                    // Right-clicking also selects the node, so later menu clicks act on it.
                    tvi.IsSelected = true;

                    // The group whose lock state decides the edit actions: the clicked group
                    // itself, or the group that owns the clicked Kental.
                    KentalGroepEntity node = null;
                    if (entity is KentalGroepEntity)
                    {
                        node = (KentalGroepEntity)entity;
                        // Closing a list is offered only for project groups, and never for a
                        // Kental.
                        UIMain.GetMenuItem(cm, "CloseLijst").IsEnabled = node.IsProject;
                    }
                    else if (entity is KentalEntity)
                    {
                        UIMain.GetMenuItem(cm, "CloseLijst").IsEnabled = false;
                        node = ((KentalEntity)entity).KentalGroep;
                    }
                    else
                        throw new RnBExceptionOverig("onbekende conditie");

                    // A locked group disables add, delete and copy for the group and for each of
                    // its Kental nodes.
                    UIMain.GetMenuItem(cm, "AddKentalGroep").IsEnabled = !node.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "AddKental").IsEnabled = !node.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "Delete").IsEnabled = !node.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "Copy").IsEnabled = !node.IsVergrendeld;

                    // Paste enabled?
                    MenuItem pasteItem = UIMain.GetMenuItem(cm, "Paste");
                    // Reset first because the shared menu keeps the header and state of its
                    // previous opening.
                    pasteItem.IsEnabled = false;
                    pasteItem.Header = "Plakken";

                    // expand/collapse enabled?
                    UIMain.GetMenuItem(cm, "NodeKlapUit").IsEnabled = ((TreeViewItem)sender).Items.Count > 0;
                    UIMain.GetMenuItem(cm, "NodeKlapIn").IsEnabled = ((TreeViewItem)sender).Items.Count > 0;

                    // Paste on a node needs clipboard data, an unlocked group and an entity that
                    // implements IKentalgroepChild and is not a project group. For example, a
                    // Kental on the clipboard over an unlocked group gives "Plakken (" +
                    // description + ")"; a project group keeps Paste disabled.
                    if (RnbEntityClipboard.HasData && !node.IsVergrendeld
                        && (!(RnbEntityClipboard.EntityOnClipboard is KentalGroepEntity) || !((KentalGroepEntity)RnbEntityClipboard.EntityOnClipboard).IsProject)
                        && RnbEntityClipboard.EntityOnClipboard is IKentalgroepChild)
                    {
                        pasteItem.IsEnabled = true;
                        pasteItem.Header = "Plakken (" + RnbEntityClipboard.EntityDescription + ")";
                    }
                }
                else
                    throw new RnBExceptionOverig("onbekende conditie");

                // Marking the event handled stops it bubbling to parent items and the tree, which
                // would run this handler again and overwrite the states set for the clicked node.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public KentalGroepEntity SelectedKentalgroep
        {
            get 
            {
                // Expects a selection: a group is returned as is, and a Kental gives its owning
                // group.
                if (this.SelectedEntity is KentalGroepEntity)
                    return (KentalGroepEntity)this.SelectedEntity;
                else
                    return ((KentalEntity)this.SelectedEntity).KentalGroep;
            }
        }

        private void ContextmenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                EntityBase entity = null;
                KentalGroepEntity node = null;
                if (this.tvw1.SelectedItem != null) // This situation occurs then the entire tree has been cleared
                {
                    entity = (EntityBase)((TreeViewItem)this.tvw1.SelectedItem).Tag;
                    if (entity is KentalGroepEntity)
                        node = (KentalGroepEntity)entity;
                    else
                    {
                        // When a Kental is selected, its parent item becomes selected, which
                        // raises SelectedEntityChangedByUI with the group. The entity variable
                        // still holds the Kental.
                        node = ((KentalEntity)entity).KentalGroep;
                        ((TreeViewItem)((TreeViewItem)this.tvw1.SelectedItem).Parent).IsSelected = true;
                    }
                }

                // The action is chosen by the menu item's Name, which is also passed on to
                // MutatieRequested.
                string menuItemName = ((MenuItem)sender).Name;

                // Expand and collapse are handled here. FindNode searches the tree because the
                // selection may just have moved to the parent.
                if (menuItemName == "NodeKlapUit")
                    this.ExpandNode(this.FindNode(entity), -1, true);
                else if (menuItemName == "NodeKlapIn")
                    this.ExpandNode(this.FindNode(entity), -1, false);
                else
                    MutatieRequested(menuItemName, node, entity);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void AddEntityToGroup(IEntityCollection collection, EntityBase entity)
        {
            this.SelectedEntity.GetAllRelations();
            KentalGroepEntity hulp = new KentalGroepEntity();
        }

        /// <summary>
        /// Voegt een nieuwe kentalgroep node toe.
        /// </summary>
        /// <param name="parentTreeviewitem">De node waar deze node afhankelijk van moet worden.</param>
        /// <param name="kentalGroepToAdd">Toe te voegen kentalgroep.</param>
        /// <param name="select">Als true is de toegevoegde node geselecteerd</param>
        public void AddKentalGroepNode(TreeViewItem parentTreeviewitem, KentalGroepEntity kentalGroepToAdd, bool select)
        {
            TreeViewItem thisNode;

            // Groups are shown in bold. The returned item becomes the parent for the recursive
            // calls below.
            thisNode = TreeviewAddNode(parentTreeviewitem, kentalGroepToAdd, kentalGroepToAdd.Naam, true, EntityIcons.GetImageFilepath(kentalGroepToAdd), select);

            // The child collections are sorted in place before nodes are added, so sibling order
            // follows SortNr. Child groups always come before the group's Kental nodes.
            kentalGroepToAdd.KentalGroepChildren.SortOnSortNr();

            foreach (KentalGroepEntity kentalgroep in kentalGroepToAdd.KentalGroepChildren)
                this.AddKentalGroepNode(thisNode, kentalgroep, false);

            kentalGroepToAdd.Kental.SortOnSortNr();

            foreach (KentalEntity kentalPost in kentalGroepToAdd.Kental)
                this.AddKentalNode(thisNode, kentalPost, false);
        }

        public void AddKentalGroepNode(KentalGroepEntity kentalGroepToAdd, bool select)
        {
            // The selected item becomes the parent; with no selection the group is added at root
            // level.
            this.AddKentalGroepNode((TreeViewItem)this.tvw1.SelectedItem, kentalGroepToAdd, select);
        }

        public void AddKentalGroepNode2(KentalGroepEntity parentKentalgroep, KentalGroepEntity kentalGroepToAdd, bool select)
        {
            // Looks up the parent's node by entity reference and throws if the parent is not in
            // the tree.
            TreeViewItem tvi = FindNode(parentKentalgroep);
            if (tvi == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            AddKentalGroepNode(tvi, kentalGroepToAdd, select);
        }

        public void AddKentalNode(TreeViewItem parentTreeviewitem, KentalEntity kentalPostToAdd, bool setSelected)
        {
            // Kental nodes use normal weight and get no child nodes.
            TreeviewAddNode(parentTreeviewitem, kentalPostToAdd, kentalPostToAdd.Naam, false, EntityIcons.GetImageFilepath(kentalPostToAdd), setSelected);
        }

        public void AddKentalNode(KentalEntity kentalPostToAdd, bool setSelected)
        {
            this.AddKentalNode((TreeViewItem)this.tvw1.SelectedItem, kentalPostToAdd, setSelected);
        }

        public void AddKentalNode(KentalGroepEntity parentKentalgroep, KentalEntity kentalPostToAdd, bool setSelected)
        {
            TreeViewItem tvi = FindNode(parentKentalgroep);
            if (tvi == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            AddKentalNode(tvi, kentalPostToAdd, setSelected);
        }

        private TreeViewItem TreeviewAddNode(TreeViewItem parentNode, object tag, string text, bool fontBold, string imageResourceUri, bool setSelected)
        {
            try
            {
                // The flag is cleared in finally, so it resets even when building the URI or image
                // throws. The catch only rethrows the exception unchanged.
                this.m_skipEvents = true;

                TreeViewItem nodeToAdd = new TreeViewItem();
                nodeToAdd.Tag = tag;
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                // new Uri(string) needs an absolute URI, so EntityIcons must supply one or this
                // throws UriFormatException.
                BitmapImage bmi = new BitmapImage(new Uri(imageResourceUri));
                Image image = new Image();
                // ChangeTreeviewItem finds these controls by these names through
                // LogicalTreeHelper.
                image.Name = "Icon";
                image.Source = bmi;
                TextBlock tb = new TextBlock();
                tb.Text = text;
                tb.Name = "TxtBlock";
                if (fontBold)
                    tb.FontWeight = System.Windows.FontWeights.Bold;
                // The image must be the first child, because GetTreeviewImage and
                // ChangeTreeviewItemImage read Children[0].
                sp.Children.Add(image);
                sp.Children.Add(tb);
                nodeToAdd.Header = sp;

                // A null parent adds the node at root level of tvw1.
                if (parentNode == null)
                    this.tvw1.Items.Add(nodeToAdd);
                else
                    parentNode.Items.Add(nodeToAdd);

                // Selection happens while the flag is still set, so adding a selected node raises
                // no UI event.
                if (setSelected)
                {
                    nodeToAdd.IsSelected = true;
                    nodeToAdd.IsExpanded = true;
                }

                return nodeToAdd;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.m_skipEvents = false;
            }
        }

        public string GetTreeviewImage(TreeViewItem treeviewItem)
        {
            // Relies on the header layout from TreeviewAddNode and returns the icon's source URI
            // as a string.
            StackPanel spTreeviewItem = (StackPanel)treeviewItem.Header;
            Image imageTreeviewItem = (Image)spTreeviewItem.Children[0];
            BitmapImage bmi = (BitmapImage)imageTreeviewItem.Source;
            return bmi.UriSource.ToString();
        }

        public void ChangeTreeviewItemImage(TreeViewItem treeviewItem, string newImageResourceUri)
        {
            StackPanel spTreeviewItem = (StackPanel)treeviewItem.Header;
            // Replaces only the icon; the text is left unchanged.
            Image imageTreeviewItem = (Image)spTreeviewItem.Children[0];

            // Create source
            BitmapImage newBitmapImage = new BitmapImage(new Uri(newImageResourceUri));

            // Assign source
            imageTreeviewItem.Source = newBitmapImage;
        }

        /// <summary>
        /// Past enkel de tekst van een entiteit in de boomstructuur aan.
        /// </summary>
        /// <param name="entity"></param>
        public void UpdateTreeviewItem(EntityBase entity)
        {
            // Refreshes both the displayed name and the icon from the entity's current state;
            // other entity types throw.
            if (entity is KentalEntity)
                ChangeTreeviewItem(entity, ((KentalEntity)entity).Naam, EntityIcons.GetImageFilepath(entity));
            else if (entity is KentalGroepEntity)
                ChangeTreeviewItem(entity, ((KentalGroepEntity)entity).Naam, EntityIcons.GetImageFilepath(entity));
            else
                throw new RnBExceptionOverig("Onbekende conditie");
        }

        private void ChangeTreeviewItem(EntityBase entity, string newText, string newImageResourceUri)
        {
            // Finds the node by reference and throws if the entity has no node.
            TreeViewItem nodeToChange = FindNode(entity);

            if (nodeToChange == null)
                throw new RnBExceptionOverig("Geen item gevonden in boomstructuur voor entiteit " + entity);

            // A null text or a null URI leaves that part of the header unchanged.
            if (newText != null)
            {
                TextBlock tb = (TextBlock)System.Windows.LogicalTreeHelper.FindLogicalNode(nodeToChange, "TxtBlock");
                tb.Text = newText;
            }

            if (newImageResourceUri != null)
            {
                Image image = (Image)System.Windows.LogicalTreeHelper.FindLogicalNode(nodeToChange, "Icon");
                image.Source = new BitmapImage(new Uri(newImageResourceUri));
            }
        }

        public void ChangeTreeviewItemImage(string newImageResourceUri)
        {
            // Acts on the selected item, so a selection must exist.
            this.ChangeTreeviewItemImage((TreeViewItem)this.tvw1.SelectedItem, newImageResourceUri);
        }

        public void FocusSelectedItem()
        {
            // Moves keyboard focus to the selected item, if there is one.
            if (this.tvw1.SelectedItem != null)
                ((TreeViewItem)this.tvw1.SelectedItem).Focus();
        }

        /// <summary>
        /// Plakt een node in de boomstructuur
        /// </summary>
        /// <param name="entiteitToCutCopy">item dat in de boomstructuur vervangen wordt</param>
        private void PasteTreeviewItem(EntityBase entiteitToCutCopy)
        {
            // The cut or copied entity must have a node in the tree. The code records whether it
            // sits at root level, where its parent is null, or under another item.
            TreeViewItem oldNode = FindNode(entiteitToCutCopy);
            TreeViewItem oldNodeParent = null;

            if (oldNode.Parent is TreeViewItem)
                oldNodeParent = (TreeViewItem)oldNode.Parent;
            else if (oldNode.Parent is TreeView)
                oldNodeParent = null;
            else
                throw new RnBExceptionOverig("Onbekende conditie");


            // Nieuwe node selecteren.
            TreeViewItem selectedNode = (TreeViewItem)this.tvw1.SelectedItem;
            // When a Kental is selected, its parent item is used instead, which must be tagged
            // with a group or this throws.
            if (!(selectedNode.Tag is KentalGroepEntity))
            {
                selectedNode = (TreeViewItem)selectedNode.Parent;
                if (!(selectedNode.Tag is KentalGroepEntity))
                    throw new RnBExceptionOverig("Onverwachte fout opgetreden bij verplaatsen van item");
            }

            // For a cut, as opposed to a copy, the old node is removed from the collection that
            // holds it.
            if (!RnbEntityClipboard.Copy)
            {
                if (oldNodeParent == null)
                    this.tvw1.Items.Remove(oldNode);
                else
                    oldNodeParent.Items.Remove(oldNode);
            }
        }

        /// <summary>
        /// Searches depth-first in pre-order and returns the first match. Tag has compile-time type
        /// object, so == compares references, not entity values.
        /// </summary>
        public TreeViewItem FindNode(TreeViewItem parentNode, EntityBase entity)
        {
            TreeViewItem tvi = null;
            foreach (TreeViewItem node in parentNode.Items)
            {
                if (node.Tag == entity)
                    return node;
                else if (node.HasItems)
                {
                    tvi = this.FindNode(node, entity);
                    if (tvi != null)
                        return tvi;
                }
            }
            return null;
        }

        public TreeViewItem FindNode(EntityBase entity)
        {
            // Shortcut: the selected item is checked before the full search from the roots.
            if (this.tvw1.SelectedItem != null && ((TreeViewItem)this.tvw1.SelectedItem).Tag == entity)
                return (TreeViewItem)this.tvw1.SelectedItem;
            else
            {
                TreeViewItem tvi = null;
                foreach (TreeViewItem node in this.tvw1.Items)
                {
                    if (node.Tag == entity)
                        return node;
                    else if (node.HasItems)
                    {
                        tvi = this.FindNode(node, entity);
                        if (tvi != null)
                            return tvi;
                    }
                }
                return null;
            }
        }

        public void DeleteNode(EntityBase entity, bool selectAdjacentItemAfterDelete)
        {
            TreeViewItem itemToEvaluate = this.FindNode(entity);
            if (itemToEvaluate == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");

            // The replacement is found before removal because GetNextSelectedNode needs the item's
            // index and sibling count while it is still in its collection.
            TreeViewItem newSelectedItem = this.GetNextSelectedNode(itemToEvaluate);
            
            // Delete item.
            if (itemToEvaluate.Parent is TreeView)
                ((TreeView)itemToEvaluate.Parent).Items.Remove(itemToEvaluate);
            else
                ((TreeViewItem)itemToEvaluate.Parent).Items.Remove(itemToEvaluate);

            // Select new item.
            if (newSelectedItem != null)
            {
                if (selectAdjacentItemAfterDelete)
                    this.SelectEntity((EntityBase)newSelectedItem.Tag);
            }
        }

        /// <summary>
        /// Picks the node to select after deletion. For three siblings, deleting index 2 (the last)
        /// gives index 1, and deleting index 0 or 1 gives the next one. An only child gives its
        /// parent item, or null at root level.
        /// </summary>
        private TreeViewItem GetNextSelectedNode(TreeViewItem itemToDelete)
        {
            TreeViewItem result = null;
            int siblings;
            ItemContainerGenerator icg;
            
            // The container generator and sibling count come from the tree for root nodes and from
            // the parent item otherwise.
            if (itemToDelete.Parent is TreeView)
            {
                icg = this.tvw1.ItemContainerGenerator;
                siblings = ((TreeView)itemToDelete.Parent).Items.Count;
            }
            else
            {
                icg = ((TreeViewItem)itemToDelete.Parent).ItemContainerGenerator;
                siblings = ((TreeViewItem)itemToDelete.Parent).Items.Count;
            }


            if (siblings == 1)
            {
                if (itemToDelete.Parent is TreeView)
                    result = null;
                else
                    result = (TreeViewItem)itemToDelete.Parent;
            }
            else
            {
                int index = icg.IndexFromContainer(itemToDelete);
                if (index == siblings - 1)
                {
                    result = (TreeViewItem)icg.ContainerFromIndex(index - 1);
                }
                else
                {
                    result = (TreeViewItem)icg.ContainerFromIndex(index + 1);
                }
            }
            return result;
        }
    }
}
