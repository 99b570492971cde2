/*
 * Shows opened cost groups as a WPF tree whose items each carry an entity in Tag, and turns mouse
 * and menu input into events that the host handles. Nodes are built recursively by the Add…
 * methods through TreeviewAddNode. That method gives every header the same StackPanel, an Image
 * named Icon followed by a TextBlock named TxtBlock, and the click, drop, rename and image-change
 * code all walk or search that layout. FindNode locates nodes by reference equality on Tag and
 * backs the selection, update and delete methods. The shared flag m_skipEvents is raised around
 * selections made in code, so that only user selections raise SelectedEntityChangedByUI. A drag
 * starts in the preview mouse-down handler and ends in tv1_Drop, which raises ApplyKentalRequested
 * or MoveSortRequested and leaves the tree itself unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;

using ORMRAMING;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.EntityClasses;
using System.Windows.Media;
using ORMRAMING.CollectionClasses;
using ORMRAMING.HelperClasses;
using RnBCommon;

namespace RnB
{
    /// <summary>
    /// Een treeview die is bedoeld om kostenposten en -groepen te tonen
    /// </summary>
    public partial class UC_KostenTree : UserControl
    {
        /// <summary>
        /// Raised when a new entity was selected in the treeview.
        /// </summary>
        public event RnBEntityEventHandler SelectedEntityChangedByUI;

        /// <summary>
        /// Raised after the user requested to do something with a specific node.
        /// </summary>
        public event RnBMutatieRequestedEventHandler1 MutatieRequested;

        /// <summary>
        /// Raised after the user requested to apply a kental to the indicated node.
        /// </summary>
        public event RnBApplyKentalRequested1 ApplyKentalRequested;
        /// <summary>
        /// Raised when a KostenPostEntity or KostenGroepEntity is dropped on another node; the drop
        /// target comes first and the dragged entity second, both cast to IKostengroepChild.
        /// </summary>
        public event RnBMoveSortRequested MoveSortRequested;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, IntPtr dwExtraInfo);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        internal static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// Pointer position in tvw1 coordinates where the last drag started; HasMoved compares drop
        /// and drag-over positions with it to tell a real drag from a plain click.
        /// </summary>
        Point m_dragstartMuisPositie;


        public UC_KostenTree()
        {

            InitializeComponent();

            //Ik zocht naar een alternatief voor deze if-statement, maar ik denk dat we die echt ergens nodig hebben
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // Outside the designer, any items declared in markup are removed, so only nodes
                // built by the Add… methods appear, and drag/drop and the item click handler are
                // wired up.
                tvw1.Items.Clear();
                tvw1.Drop += new DragEventHandler(tv1_Drop);
                // Registered as a tunnelling preview handler on the tree, so it sees a left press
                // on any item before the item's own handling of that press.
                tvw1.AddHandler(TreeViewItem.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(MouseLeftButtonDownx));
                tvw1.AllowDrop = true;
            }
        }

        private void MouseLeftButtonDownx(object sender, MouseButtonEventArgs e)
        {
            // Only a press on a header TextBlock starts anything; the cast chain assumes the
            // TextBlock sits in the header StackPanel that TreeviewAddNode puts directly inside a
            // TreeViewItem.
            System.Windows.DependencyObject clickSource = tvw1.InputHitTest(e.GetPosition(tvw1)) as System.Windows.DependencyObject;
            if (clickSource is System.Windows.Controls.TextBlock)
            {
                System.Windows.Controls.TreeViewItem tvi = (System.Windows.Controls.TreeViewItem)(((System.Windows.Controls.StackPanel)(e.Source as System.Windows.Controls.TextBlock).Parent).Parent);
                // This selection is not guarded by m_skipEvents, so SelectedEntityChangedByUI is
                // raised for the clicked entity before any drag begins.
                tvi.IsSelected = true;
                if (SelectedEntity is KostenPostEntity || SelectedEntity is KostenGroepEntity)
                {
                    // DoDragDrop runs until the drag ends, so every press on a post or group text
                    // starts a drag; if a drop is reported at the same point, the recorded
                    // position lets tv1_Drop treat it as a click and ignore it.
                    m_dragstartMuisPositie = e.GetPosition(tvw1);
                    DragDrop.DoDragDrop(tvw1, (EntityBase)tvi.Tag, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Exact comparison: any difference in either coordinate, however small, counts as
        /// movement.
        /// </summary>
        private bool HasMoved(Point huidigeMuisPositie)
        {
            return m_dragstartMuisPositie != huidigeMuisPositie;
        }

        /// <summary>
        /// Verwerkt een drop-event op de boomstructuur.
        /// </summary>
        private void tv1_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // A drop at the very point where the drag started is a plain click on the item; it
                // is ignored without a message and without setting Handled.
                if (!HasMoved(e.GetPosition(tvw1))) return; //De muis was niet verplaatst

                EntityBase sourceEntity = null;
                EntityBase targetEntity = null;

                // Every data format whose name contains "Entity" is read, and the last one wins; a
                // format that doesn't hold an EntityBase makes the cast throw, which the catch
                // below reports.
                foreach (string format in e.Data.GetFormats())
                {
                    if (format.Contains("Entity")) sourceEntity = (EntityBase)e.Data.GetData(format);
                }

                if (sourceEntity == null) //geen van de herkende entiteiten
                {
                    MessageBox.Show("Het type van het op de boomstructuur versleepte item is niet herkend.", "Drap/Drop bewerking", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else if (sourceEntity is ORMKENTALLEN.EntityClasses.KentalEntity || sourceEntity is KostenPostEntity || sourceEntity is KostenGroepEntity)
                {
                    // A drop on empty tree space has the TreeView itself as source and is ignored
                    // without a message.
                    if (e.Source is TreeView) return;

                    //bepaal eerst het doel (bestemming)
                    if (e.Source is TextBlock)
                        targetEntity = (EntityBase)(((TreeViewItem)(((StackPanel)(e.Source as TextBlock).Parent).Parent)).Tag);
                    else if (e.Source is TreeViewItem)
                        targetEntity = (EntityBase)((TreeViewItem)e.Source).Tag;
                    else
                        targetEntity = null;

                    // Only a header TextBlock or a TreeViewItem yields a target; dropping an
                    // entity onto its own node passes this check but raises no event.
                    if (targetEntity == null)
                    {
                        System.Windows.MessageBox.Show("Het item in de boomstructuur kan niet herkend worden.", "Drap/Drop bewerking", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }
                    else if (targetEntity != sourceEntity)
                    {
                        // Drags from this tree start only for posts and groups, so a KentalEntity
                        // here comes from elsewhere; it is passed on together with the node it
                        // landed on.
                        if (sourceEntity is ORMKENTALLEN.EntityClasses.KentalEntity)
                        {
                            ApplyKentalRequested(targetEntity, (ORMKENTALLEN.EntityClasses.KentalEntity)sourceEntity);
                        }
                        else if (sourceEntity is KostenPostEntity || sourceEntity is KostenGroepEntity)
                        {
                            // Both sides are cast to IKostengroepChild, so a drop onto a node
                            // whose entity doesn't implement it throws and ends in the error
                            // message below.
                            this.MoveSortRequested((IKostengroepChild)targetEntity, (IKostengroepChild)sourceEntity);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Het op de boomstructuur versleepte item is niet van het goede type.", "Drap/Drop bewerking", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                // Reached only for drops that were evaluated; the early returns above leave the
                // event unhandled.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Displays the entity in tree view.
        /// </summary>
        /// <param name="raming">The raming to display.</param>
        public void DisplayEntity(KostenGroepEntity raming)
        {
            // The group becomes a top-level node and is selected without raising
            // SelectedEntityChangedByUI.
            AddKostenGroepNode(null, raming, false);
            // SelectEntity then finds the new top-level node, selects and expands it and scrolls
            // it into view.
            SelectEntity(raming);
        }

        /// <summary>
        /// Geeft de entiteit van het geselecteerde item in de boomstructuur
        /// </summary>
        public EntityBase SelectedEntity
        {
            get
            {
                if (tvw1.SelectedItem == null)
                    return null;

                // Every node's Tag is expected to be an EntityBase; a tag of any other type makes
                // this cast throw.
                return (EntityBase)((TreeViewItem)tvw1.SelectedItem).Tag;
            }
        }

        /// <summary>
        /// Selecteert het gewenste item zonder de SelectedEntityChangedByUI-event te raisen
        /// </summary>
        public void SelectEntity(EntityBase entity)
        {
            TreeViewItem selectedNode = null;
            // The search starts under the parent of the current selection, covering its siblings
            // and their subtrees; a top-level selection has the TreeView as parent and skips this
            // step.
            if (tvw1.SelectedItem != null && ((TreeViewItem)tvw1.SelectedItem).Parent != null
                && ((TreeViewItem)tvw1.SelectedItem).Parent is TreeViewItem)
            {
                //kijk eerst bij de parent van de geselecteerde node
                selectedNode = FindNode((TreeViewItem)((TreeViewItem)tvw1.SelectedItem).Parent, entity);
            }
            
            if (selectedNode == null) //anders helemaal op zoek
                selectedNode= FindNode(entity);

            // Unlike FindNode, which returns null, a missing node is an error here.
            if (selectedNode == null)
                throw new RnBExceptionOverig(entity.ToString() + " is niet gevonden in de boomstructuur");

            // The flag is set before IsSelected changes, so tvw1_SelectedItemChanged returns
            // without raising SelectedEntityChangedByUI.
            m_skipEvents = true;
            selectedNode.IsSelected = true;
            selectedNode.IsExpanded = true;
            selectedNode.BringIntoView();
            
            m_skipEvents = false;
        }

        /// <summary>
        /// Returns the entities of the top-level nodes only, in display order; each top-level Tag
        /// is cast to KostenGroepEntity, so the call throws if any other entity sits at that level.
        /// </summary>
        public KostenGroepCollection GetGeopendeRamingen()
        {
            KostenGroepCollection projecten = new KostenGroepCollection(); ;
            foreach (TreeViewItem item in tvw1.Items)
            {
                projecten.Add((KostenGroepEntity)item.Tag);
            }
            return projecten;
        }

        /// <summary>
        /// Set while code selects nodes itself (SelectEntity, TreeviewAddNode), so that
        /// tvw1_SelectedItemChanged can tell those changes from user ones.
        /// </summary>
        bool m_skipEvents;

        ScrollViewer m_scrollViewer; //zie comment hieronder
        /// <summary>
        /// -1 means no offset is waiting to be restored; any other value is applied once by
        /// tvw1_LayoutUpdated and then reset to -1.
        /// </summary>
        double m_horizontalOffsetBeforeUserClick=-1; //dit zorgt ervoor dat een .net bug ondervangen wordt

        /// <summary>
        /// Verwerkt het wijzigen van het geselecteerde item
        /// </summary>
        private void tvw1_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (m_skipEvents)
                return;

            // The horizontal offset is recorded here, before SelectedEntityChangedByUI runs, so that
            // tvw1_LayoutUpdated can restore it after the layout change that follows the
            // selection.
            try
            {
                //door onderstaand Insider-topic bleek dit een .net bug te zijn die voorkomt bij gebruik van horizontale 
                //en verticale scrollbar. Deze stuit je nogal tegen de haren in bij gebruik van de tool. De oplossing in 
                //dit topic ging wel erg ver, maar in sommige gevallen helpt het. althans, naast dit hieronder. 
                //Vandaar bewaren we de toestand bij de user-input
                //http://sdn.microsoft.com/nl-nl/netframework_forum/default.aspx?ThreadID=0e99ab46-764b-421f-a362-61871eb2c80c 
                m_horizontalOffsetBeforeUserClick = Tvw1ScrollViewer.HorizontalOffset;

                // With no subscriber nothing is raised, but the offset above is still recorded.
                if (SelectedEntityChangedByUI != null)
                {
                    // A cleared selection is passed on as a null entity.
                    if (tvw1.SelectedItem == null)
                    {
                        SelectedEntityChangedByUI(null);
                    }
                    else
                    {
                        EntityBase entity = (EntityBase)((TreeViewItem)tvw1.SelectedItem).Tag;
                        SelectedEntityChangedByUI(entity);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Geeft de kostengroep van het geselecteerde object
        /// </summary>
        public KostenGroepEntity SelectedKostengroep
        {
            get
            {
                // Delegates to KostenGroep, so an empty selection gives null.
                return this.KostenGroep(this.SelectedEntity);
            }
        }

        public KostenGroepEntity KostenGroep(EntityBase entity)
        {
            // Any entity that is not a group must implement IKostengroepChild; any other type
            // makes the cast below throw InvalidCastException.
            if (entity == null)
                return null;
            else if (entity is KostenGroepEntity)
                return (KostenGroepEntity)entity; //dit was zelf een kostengroep
            
            //dit moet een kostenpost, kostengroepkental of setting zijn die allemaal tot een kostengroep behoren
            return ((IKostengroepChild)entity).KostenGroep;
        }

        private void TreeViewItem_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // One shared context menu resource is reconfigured on every right-click; its Tag
                // carries the clicked entity to ContextmenuItem_Click.
                System.Windows.Controls.ContextMenu cm = (ContextMenu)this.Resources["contextMenu1"];

                // Adding and loading are offered whether the click hit a node or the empty tree.
                System.Windows.Controls.MenuItem mi = UIMain.GetMenuItem(cm, "AddRaming");
                mi.IsEnabled = true;

                System.Windows.Controls.MenuItem miLoadRaming = UIMain.GetMenuItem(cm, "LoadRaming");
                miLoadRaming.IsEnabled = true;

                System.Windows.Controls.MenuItem miPaste = UIMain.GetMenuItem(cm, "Paste");

                // Click on empty tree space: with no node there is nothing to close, add to,
                // delete, copy or fold, so only the project-level actions stay.
                if (sender is TreeView)
                {
                    cm.Tag = null;

                    UIMain.GetMenuItem(cm, "CloseRaming").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddKostenGroep").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddKostenPost").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddKostenPostAggr").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddKostenPostNCW").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "AddSettingFasering").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "Delete").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "Cut").Visibility = Visibility.Hidden;
                    UIMain.GetMenuItem(cm, "Copy").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "NodeKlapUit").IsEnabled = false;
                    UIMain.GetMenuItem(cm, "NodeKlapIn").IsEnabled = false;

                    // At the top level of the tree, only a project group on the clipboard can be
                    // pasted.
                    bool isProject = RnbEntityClipboard.HasData && RnbEntityClipboard.EntityOnClipboard is KostenGroepEntity && 
                        ((KostenGroepEntity)RnbEntityClipboard.EntityOnClipboard).IsProject;

                    miPaste.IsEnabled = isProject;
                }
                else if (sender is TreeViewItem)
                {
                    TreeViewItem tvi = (TreeViewItem)sender;
                    EntityBase entity = (EntityBase)tvi.Tag;

                    // Stored so that ContextmenuItem_Click knows which entity the chosen item
                    // applies to.
                    cm.Tag = tvi.Tag;
                    // Selecting here raises SelectedEntityChangedByUI, because m_skipEvents is not
                    // set.
                    tvi.IsSelected = true;

                    // The group whose IsVergrendeld flag governs the edit actions below: the
                    // node's own group, or the group that a child entity belongs to.
                    KostenGroepEntity kostengroep = null;
                    if (entity is KostenGroepEntity)
                        kostengroep = (KostenGroepEntity)entity;
                    else if (entity is IKostengroepChild)
                        kostengroep = ((IKostengroepChild)entity).KostenGroep;
                    else
                        kostengroep = null;


                    // UIMain decides from the group whether AddKostenPostAggr and
                    // AddSettingFasering are shown at all; the enabling below matters only when
                    // they are visible.
                    Visibility zichtbaarheidComplexEenvoudig;
                    zichtbaarheidComplexEenvoudig = UIMain.GetComplexEenvoudigVisibility(kostengroep);
                    UIMain.GetMenuItem(cm, "AddKostenPostAggr").Visibility = zichtbaarheidComplexEenvoudig;
                    UIMain.GetMenuItem(cm, "AddSettingFasering").Visibility = zichtbaarheidComplexEenvoudig;

                    // AddSettingFasering is enabled only while the group's SettingFasering
                    // collection is empty and the group is not IsVergrendeld; AddKostenGroepNode
                    // shows only the first entry of that collection anyway.
                    if (kostengroep != null && kostengroep.SettingFasering.Count == 0)
                    {
                        UIMain.GetMenuItem(cm, "AddSettingFasering").IsEnabled = !kostengroep.IsVergrendeld;
                    }
                    else
                    {
                        UIMain.GetMenuItem(cm, "AddSettingFasering").IsEnabled = false;
                    }

                    // A node can always be closed; every add action follows the IsVergrendeld flag
                    // of the node's group, also when the clicked node is a post or a setting.
                    UIMain.GetMenuItem(cm, "CloseRaming").IsEnabled = true;
                    UIMain.GetMenuItem(cm, "AddKostenGroep").IsEnabled = !kostengroep.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "AddKostenPost").IsEnabled = !kostengroep.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "AddKostenPostAggr").IsEnabled = !kostengroep.IsVergrendeld;
                    UIMain.GetMenuItem(cm, "AddKostenPostNCW").IsEnabled = !kostengroep.IsVergrendeld;

                    // SettingAlgemeen and SettingFinancieel nodes can never be deleted from here;
                    // other entities only when their group isn't IsVergrendeld.
                    UIMain.GetMenuItem(cm, "Delete").IsEnabled = !(entity is SettingAlgemeenEntity || entity is SettingFinancieelEntity) && !kostengroep.IsVergrendeld;

                    // Cut stays hidden in both branches; moving goes through drag/drop or through
                    // copy and paste.
                    UIMain.GetMenuItem(cm, "Cut").Visibility = Visibility.Hidden;

                    UIMain.GetMenuItem(cm, "Copy").IsEnabled = !kostengroep.IsVergrendeld;
                    // The Copy header names the entity only for group children; for other nodes it
                    // keeps whatever header it had before.
                    if (entity is IKostengroepChild)
                        UIMain.GetMenuItem(cm, "Copy").Header = "Kopiëer '" + ((IKostengroepChild)entity).Naam + "'";

                    if (tvi.Items.Count > 0)
                    {
                        UIMain.GetMenuItem(cm, "NodeKlapUit").IsEnabled = true;
                        UIMain.GetMenuItem(cm, "NodeKlapIn").IsEnabled = true;
                    }

                    if (RnbEntityClipboard.HasData)
                    {
                        EntityBase entityOnClipboard = RnbEntityClipboard.EntityOnClipboard;

                        // Paste rules, checked in order: projects never inside a node, the two
                        // project-wide settings only into a project group, other group children
                        // into any group that isn't IsVergrendeld. The setting checks come before
                        // the IKostengroepChild branch, so a setting that implements that
                        // interface isn't let through by the general rule.
                        bool cbIsProject = entityOnClipboard is KostenGroepEntity && ((KostenGroepEntity)entityOnClipboard).IsProject;
                        if (cbIsProject) //alle projecten inplakken IN een bestaande node
                        {
                            miPaste.IsEnabled = false;
                        }
                        else if (entityOnClipboard is SettingAlgemeenEntity && !kostengroep.IsProject)
                        {
                            miPaste.IsEnabled = false; // je kunt een algemene setting alleen plakken in een project;
                        }
                        else if (entityOnClipboard is SettingFinancieelEntity && !kostengroep.IsProject)
                        {
                            miPaste.IsEnabled = false; // je kunt een financiële setting alleen plakken in een project;
                        }
                        else if (entityOnClipboard is IKostengroepChild)
                        {
                            //items kunnen ook door middel van kopiëren en plakken verplaatst worden
                            miPaste.IsEnabled = !kostengroep.IsVergrendeld;
                        }
                        else
                        {
                            miPaste.IsEnabled = false;
                        }
                    }
                    else
                    {
                        //nothing on clipboard
                        miPaste.IsEnabled = false;
                        miPaste.Header = "Plakken";
                    }
                }
                else
                {
                    // The handler expects only the TreeView or a TreeViewItem as sender.
                    throw new RnBExceptionOverig("onbekende conditie");
                }

                // Whenever the clipboard holds data, this overrides the Paste header set above
                // with a description of the clipboard entity, in both branches.
                if (RnbEntityClipboard.HasData)
                    miPaste.Header = "Plak '" + RnbEntityClipboard.EntityDescription + "'";

                // Marking the event handled stops ordinary handlers on enclosing elements from
                // running for the same click, so an outer node can't reconfigure the menu over the
                // inner one's settings.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ContextmenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.ContextMenu cm = (ContextMenu)this.Resources["contextMenu1"];
                // The menu item's Name is the action key: the two fold names are handled here, and
                // every other name goes to MutatieRequested unchanged.
                string name = ((System.Windows.Controls.MenuItem)sender).Name;

                EntityBase entity = null;
                KostenGroepEntity kg = null;

                // cm.Tag was set by the last right-click: null for empty tree space, which also
                // leaves kg null, otherwise the clicked node's entity.
                entity = (EntityBase)cm.Tag;
                if (entity is KostenGroepEntity)
                    kg = (KostenGroepEntity)entity;
                else if (entity != null)
                    kg = ((IKostengroepChild)entity).KostenGroep;

                // -1 folds or unfolds every level below the node.
                if (name == "NodeKlapUit")
                    ExpandNode(FindNode(entity), -1, true);
                else if (name == "NodeKlapIn")
                    ExpandNode(FindNode(entity), -1, false);
                else
                    MutatieRequested(name, kg, entity);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void AddEntityToGroup(IEntityCollection collection, EntityBase entity)
        {
            SelectedEntity.GetAllRelations();
            KostenGroepEntity kg = new KostenGroepEntity();
        }

        private void AddEditNode(object tag, string naam, string resourceUri)
        {
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Return or Tab writes the typed name to the group and swaps the TextBox for a plain
            // TextBlock; the TextBox must sit in a header StackPanel directly inside a
            // TreeViewItem whose Tag is a KostenGroepEntity.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                TextBox txt = (TextBox)sender;
                StackPanel sp = (StackPanel)txt.Parent;
                TreeViewItem tvi = (TreeViewItem)sp.Parent;
                KostenGroepEntity kg = (KostenGroepEntity)tvi.Tag;
                kg.Naam = ((TextBox)sender).Text;

                TextBlock tb = new TextBlock();
                tb.Text = kg.Naam;

                sp.Children.Remove(txt);
                sp.Children.Add(tb);
            }
            else if (e.Key == Key.Escape)
            {
                TextBox txt = (TextBox)sender;
                StackPanel sp = (StackPanel)txt.Parent;
                TreeViewItem tvi = (TreeViewItem)sp.Parent;
                KostenGroepEntity kg = (KostenGroepEntity)tvi.Tag;

                // Escape deletes the entity through the ORM and removes its node from the tree's
                // top-level items.
                kg.Delete();
                tvw1.Items.Remove(tvi);
            }
        }

        public void RefreshKostenposten(KostenGroepEntity kostenGroepToSort)
        {
            // The group must already have a node; the loop below reads its Items.
            TreeViewItem curr = this.FindNode(kostenGroepToSort);

            //verwijder alle kostenposten
            for (int i = curr.Items.Count - 1; i >= 0; i--)
            {
                // Walking from the end keeps the indices of not-yet-visited items valid while
                // RemoveAt shifts later ones: with posts at 2 and 3, removing 3 and then 2 leaves
                // items 0 and 1 untouched. Group and setting nodes stay, with their expansion.
                if (((TreeViewItem)curr.Items[i]).Tag is KostenPostEntity)
                {
                    curr.Items.RemoveAt(i);
                }
            }

            //Nu nodes anders opbouwen
            foreach (KostenPostEntity kp in kostenGroepToSort.KostenPost)
            {
                // Posts are appended after all other children in the current order of the
                // KostenPost collection; unlike in AddKostenGroepNode, the collection is not
                // sorted here.
                AddKostenpostNode(curr, kp, false);
            }
        }

        /// <summary>
        /// Builds the node for a group and, recursively, its whole subtree: the two project
        /// settings, the fasering setting, child groups, then posts. Only the top node honours
        /// select; all descendants are added unselected.
        /// </summary>
        public void AddKostenGroepNode(TreeViewItem parentTreeviewitem, KostenGroepEntity kostenGroepToAdd, bool select)
        {
            
            // Groups are the only nodes written in bold.
            TreeViewItem tviKostenGroep = TreeviewAddNode(parentTreeviewitem,
                                                        kostenGroepToAdd,
                                                        kostenGroepToAdd.Naam,
                                                        true,
                                                        Tasks.EntityIcons.GetImageFilepath(kostenGroepToAdd),
                                                        select, Visibility.Visible);

            // SettingAlgemeen and SettingFinancieel get nodes only under project groups, and only
            // their first entry gets a node.
            if (kostenGroepToAdd.IsProject && kostenGroepToAdd.SettingAlgemeen != null && kostenGroepToAdd.SettingAlgemeen.Count != 0)
            {
                AddSettingAlgemeenNode(tviKostenGroep, kostenGroepToAdd.SettingAlgemeen[0], false);
            }

            if (kostenGroepToAdd.IsProject && kostenGroepToAdd.SettingFinancieel != null && kostenGroepToAdd.SettingFinancieel.Count != 0)
            {
                AddSettingFinancieelNode(tviKostenGroep, kostenGroepToAdd.SettingFinancieel[0], false);
            }

            if (kostenGroepToAdd.SettingFasering != null && kostenGroepToAdd.SettingFasering.Count != 0)
            {
                AddSettingFaseringNode(tviKostenGroep, kostenGroepToAdd.SettingFasering[0], false);
            }

            // Child groups and then posts are sorted on SortNr before their nodes are made, so
            // groups always precede posts within a parent.
            kostenGroepToAdd.KostenGroepChildren.SortOnSortNr();
            foreach (KostenGroepEntity kg in kostenGroepToAdd.KostenGroepChildren)
            {
                AddKostenGroepNode(tviKostenGroep, kg, false);
            }

            kostenGroepToAdd.KostenPost.SortOnSortNr();
            foreach (KostenPostEntity kp in kostenGroepToAdd.KostenPost)
            {
                AddKostenpostNode(tviKostenGroep, kp, false);
            }
        }

        public void AddKostenGroepNode2(KostenGroepEntity parentKostengroep, KostenGroepEntity kostenGroepToAdd, bool select)
        {
            // A project whose parent node isn't found becomes a top-level node, because a null
            // parent means top level in AddKostenGroepNode; any other group must have a parent
            // node.
            TreeViewItem curr = this.FindNode(parentKostengroep);

            if (!kostenGroepToAdd.IsProject && curr == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");

            AddKostenGroepNode(curr, kostenGroepToAdd, select);
        }
        
        /// <summary>
        /// Post nodes are leaves with no child nodes; DeleteNode maps a KostenPeriodeEntity to its
        /// post's node for that reason.
        /// </summary>
        public void AddKostenpostNode(TreeViewItem parentTreeviewitem, KostenPostEntity kostenPostToAdd, bool setSelected)
        {
            string naam = kostenPostToAdd.Naam;
            TreeviewAddNode(parentTreeviewitem, kostenPostToAdd, naam, false,
                Tasks.EntityIcons.GetImageFilepath(kostenPostToAdd), setSelected, Visibility.Visible);
        }

        public void AddKostenpostNode(KostenGroepEntity parentKostengroep, KostenPostEntity kostenPostToAdd, bool setSelected)
        {
            // The new post is appended after any existing children, not placed by SortNr.
            TreeViewItem curr = this.FindNode(parentKostengroep);
            if (curr == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            
            AddKostenpostNode(curr, kostenPostToAdd, setSelected);
        }

        public void AddSettingFinancieelNode(TreeViewItem parentTreeviewitem, SettingFinancieelEntity settingToAdd, bool setSelected)
        {
            // Settings nodes get a fixed caption instead of an entity name.
            TreeviewAddNode(parentTreeviewitem, settingToAdd, "Instellingen financieel", false,
                Tasks.EntityIcons.GetImageFilepath(settingToAdd), setSelected, Visibility.Visible);
        }
        public void AddSettingFinancieelNode(KostenGroepEntity parentKostengroep, SettingFinancieelEntity settingToAdd)
        {
            TreeViewItem curr = this.FindNode(parentKostengroep);
            if (curr == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            
            // Settings added under an existing group are always selected, unlike with the
            // TreeViewItem overload, where the caller chooses.
            AddSettingFinancieelNode(curr, settingToAdd, true);
        }

        public void AddSettingAlgemeenNode(TreeViewItem parentTreeviewitem, SettingAlgemeenEntity settingToAdd, bool setSelected)
        {
            TreeviewAddNode(parentTreeviewitem, settingToAdd, "Instellingen algemeen", false,
                Tasks.EntityIcons.GetImageFilepath(settingToAdd), setSelected, Visibility.Visible);
        }
        public void AddSettingAlgemeenNode(KostenGroepEntity parentKostengroep, SettingAlgemeenEntity settingToAdd)
        {
            TreeViewItem curr = this.FindNode(parentKostengroep);
            if (curr == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            
            AddSettingAlgemeenNode(curr, settingToAdd, true);
        }
        public void AddSettingFaseringNode(TreeViewItem parentTreeviewitem, SettingFaseringEntity settingToAdd, bool setSelected)
        {
            // The fasering node may be hidden, depending on UIMain's view of the setting; FindNode
            // still finds it, because it searches Items regardless of visibility.
            Visibility visibility = UIMain.GetComplexEenvoudigVisibility(settingToAdd);
            TreeviewAddNode(parentTreeviewitem, settingToAdd, "Instellingen fasering", false,
                Tasks.EntityIcons.GetImageFilepath(settingToAdd), setSelected, visibility);
        }
        public void AddSettingFaseringNode(KostenGroepEntity parentKostengroep, SettingFaseringEntity settingToAdd)
        {
            TreeViewItem curr = this.FindNode(parentKostengroep);
            if (curr == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");
            
            AddSettingFaseringNode(curr, settingToAdd, true);
        }

        /// <summary>
        /// Voegt een item toe aan de boomstructuur
        /// </summary>
        /// <param name="parentNode">null voor een node op het eerste niveau</param>
        /// <param name="tag">het EntityObject dat gekoppeld moet worden aan dit item</param>
        /// <param name="text">de tekst die getoond moet worden</param>
        /// <param name="fontBold">de tekst moet in vet of normaal geprint worden?</param>
        /// <param name="imageResourceUri">de uri van het icoon</param>
        /// <returns>het toegevoegde item</returns>
        private TreeViewItem TreeviewAddNode(TreeViewItem parentNode, object tag, string text, bool fontBold, string imageResourceUri, bool setSelected, Visibility visibility)
        {
            try
            {
                // Suppresses SelectedEntityChangedByUI when setSelected selects the new node. The
                // finally block clears the flag even if the image URI fails.
                m_skipEvents = true;

                TreeViewItem tvi = new TreeViewItem();
                // Tag holds the entity; FindNode, SelectedEntity and the mouse and menu handlers
                // all read it back.
                tvi.Tag = tag;
                tvi.Visibility = visibility;
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;

                // new Uri(string) needs an absolute URI such as a pack URI; a relative string
                // throws UriFormatException.
                BitmapImage bi = new BitmapImage(new Uri(imageResourceUri));
                Image img = new Image();
                // The names Icon and TxtBlock are what ChangeTreeviewItem looks up with
                // LogicalTreeHelper.FindLogicalNode, while GetTreeviewImage relies on the image
                // being the first panel child.
                img.Name = "Icon";
                img.Source = bi;

                TextBlock tb = new TextBlock();
                tb.Text = text;
                tb.Name = "TxtBlock";
                if (fontBold)
                    tb.FontWeight = FontWeights.Bold;

                sp.Children.Add(img);
                sp.Children.Add(tb);

                // The click, drop and rename handlers climb from the TextBlock to this StackPanel
                // and then to the TreeViewItem, so the header must stay a StackPanel held directly
                // by the item.
                tvi.Header = sp;


                if (parentNode == null)
                    tvw1.Items.Add(tvi);
                else
                    parentNode.Items.Add(tvi);

                if (setSelected)
                {
                    // Selecting while m_skipEvents is set updates the tree's selection without
                    // notifying SelectedEntityChangedByUI subscribers.
                    tvi.IsSelected = true;
                    tvi.IsExpanded = true;
                }


                return tvi;
            }
            finally
            {
                m_skipEvents = false;
            }
        }

        /// <param name="levelsToDigDown">-1 om alle levels uit te klappen</param>
        public void ExpandNode(TreeViewItem node, int levelsToDigDown, bool expand)
        {
            // Both arguments go unchanged to UIMain.ExpandNode.
            UIMain.ExpandNode(node, levelsToDigDown, expand);
        }

        /// <param name="levelsToDigDown">-1 om alle levels uit te klappen</param>
        public void ExpandTree(int levelsToDigDown, bool expand)
        {
            // Applies the same expansion to each top-level node.
            foreach (TreeViewItem node in tvw1.Items)
                ExpandNode(node, levelsToDigDown, expand);
        }

        public string GetTreeviewImage(TreeViewItem treeviewItem)
        {
            StackPanel sp = (StackPanel)treeviewItem.Header;
            // Assumes the header layout from TreeviewAddNode, with the icon first and its Source a
            // BitmapImage; returns the URI string that image was created from.
            Image img = (Image)(sp.Children[0]);
            BitmapImage bi = (BitmapImage)img.Source;

            return bi.UriSource.ToString();
        }



        public void ChangeTreeviewItemImage(TreeViewItem treeviewItem, string newImageResourceUri)
        {
            StackPanel sp = (StackPanel)treeviewItem.Header;
            Image img = (Image)(sp.Children[0]);
            // A new BitmapImage is built for the URI; the caption and Tag stay as they are.
            BitmapImage bi = new BitmapImage(new Uri(newImageResourceUri));

            img.Source = bi;
        }

        public void UpdateTreeviewItem(EntityBase entity)
        {
            // Refreshes the caption and icon from the entity's current state and keeps the Tag;
            // the entity must implement IKostengroepChild to supply Naam.
            ChangeTreeviewItem(entity, ((IKostengroepChild)entity).Naam, null,
                Tasks.EntityIcons.GetImageFilepath(entity));
        }

        public void ChangeTreeviewItem(EntityBase entity, string newText, object newTag, string newImageResourceUri)
        {
            // A null value for any of the three new values leaves that part unchanged; the node
            // itself must exist.
            TreeViewItem item = FindNode(entity);
            if (item == null)
                throw new RnBExceptionOverig("Geen item gevonden in boomstructuur voor entiteit " + entity.ToString());

            if (newText != null)
            {
                // Found by name in the item's logical tree, relying on the names that
                // TreeviewAddNode gives.
                TextBlock txtBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(item, "TxtBlock");
                txtBlock.Text = newText;
            }

            if (newImageResourceUri != null)
            {
                Image img = (Image)LogicalTreeHelper.FindLogicalNode(item, "Icon");
                BitmapImage bi = new BitmapImage(new Uri(newImageResourceUri));

                img.Source = bi;
            }

            if (newTag != null)
            {
                item.Tag = newTag;
            }
        }

        public void ChangeTreeviewItemImage(string newImageResourceUri)
        {
            // Works on the selected node, so a selection must exist.
            ChangeTreeviewItemImage((TreeViewItem)tvw1.SelectedItem, newImageResourceUri);
        }

        /// <summary>
        /// Focust het geselecteerde item in de treeview (bij het heropenen van het form)
        /// </summary>
        public void FocusSelectedItem()
        {
            // Does nothing when no node is selected.
            if (tvw1.SelectedItem != null)
            {
                ((TreeViewItem)tvw1.SelectedItem).BringIntoView();
                ((TreeViewItem)tvw1.SelectedItem).Focus();
            }
        }



        public TreeViewItem FindNode(TreeViewItem parentNode, EntityBase entity)
        {
            // Depth-first search under parentNode, excluding parentNode itself; the first match in
            // pre-order is returned. Tag is typed object, so == compares references, and only the
            // very instance stored in the node matches, not another entity object for the same
            // row.
            TreeViewItem selectedNode = null;
            foreach (TreeViewItem node in parentNode.Items)
            {
                if (node.Tag == entity)
                {
                    return node;
                }
                else if (node.HasItems)
                {
                    selectedNode = FindNode(node, entity);
                    if (selectedNode != null)
                        return selectedNode;
                }
            }

            return null;
        }

        /// <returns>null als de node niet is gevonden</returns>
        public TreeViewItem FindNode(EntityBase entity)
        {
            // The selected node is checked first as a shortcut; then the same depth-first search
            // runs over every top-level node.
            if (tvw1.SelectedItem != null && ((TreeViewItem)tvw1.SelectedItem).Tag == entity)
                return (TreeViewItem)tvw1.SelectedItem;

            TreeViewItem selectedNode = null;
            foreach (TreeViewItem node in tvw1.Items)
            {
                if (node.Tag == entity)
                {
                    return node;
                }
                else if (node.HasItems)
                {
                    selectedNode = FindNode(node, entity);
                    if (selectedNode != null)
                        return selectedNode;
                }
            }

            return null;
        }

        /// <param name="selectAdjacentItemAfterDelete">Selecteer het vorige of het volgende item in de treeview.</param>
        public void DeleteNode(EntityBase entity, bool selectAdjacentItemAfterDelete)
        {
            // A KostenPeriodeEntity has no node of its own, so its post's node is looked up
            // instead.
            TreeViewItem node = FindNode(entity is KostenPeriodeEntity ? ((KostenPeriodeEntity)entity).KostenPost : entity);
            if (node == null)
                throw new RnBExceptionOverig("Treeview-item niet gevonden");

            if (entity is KostenPeriodeEntity)
            {
                // Removing a period only recomputes the post's icon from the post; the node itself
                // stays in place.
                ChangeTreeviewItemImage(node, Tasks.EntityIcons.GetImageFilepath(((KostenPeriodeEntity)entity).KostenPost));
            }
            else
            {
                // The neighbour must be picked before removal, because GetNextSelectedNode reads
                // the node's index and sibling count from its parent.
                TreeViewItem next = GetNextSelectedNode(node);

                // A top-level node's Parent is the TreeView itself; any other node's Parent is the
                // enclosing TreeViewItem.
                if (node.Parent is TreeView)
                    ((TreeView)node.Parent).Items.Remove(node);
                else
                    ((TreeViewItem)node.Parent).Items.Remove(node);

                if (next != null)
                {
                    // The neighbour is selected through SelectEntity, so SelectedEntityChangedByUI
                    // is not raised for it.
                    if (selectAdjacentItemAfterDelete)
                        SelectEntity((EntityBase)next.Tag);
                }
                
            }
        }

        private TreeViewItem GetNextSelectedNode(TreeViewItem itemToDelete)
        {
            // Picks the node to select after itemToDelete goes: the next sibling, the previous one
            // when the item is last, the parent when it has no siblings, or null for a lone
            // top-level node. With three siblings at 0 to 2, deleting 2 gives 1, deleting 0 gives
            // 1 and deleting 1 gives 2.
            TreeViewItem fItemFound = null;
            ItemContainerGenerator icg;
            int count = 0;

            if (itemToDelete.Parent is TreeView)
            {
                icg = tvw1.ItemContainerGenerator;
                count = ((TreeView)itemToDelete.Parent).Items.Count;
            }
            else
            {
                icg = ((TreeViewItem)itemToDelete.Parent).ItemContainerGenerator;
                count = ((TreeViewItem)itemToDelete.Parent).Items.Count;
            }

            if (count == 1)
            {
                //no more siblings, return item's parent
                if (itemToDelete.Parent is TreeView)
                {
                    fItemFound = null;
                }
                else
                {
                    fItemFound = (TreeViewItem)itemToDelete.Parent;
                }
            }
            else
            {
                // The items are TreeViewItems added directly, so each is its own container and
                // IndexFromContainer gives its position in Items.
                int idx = icg.IndexFromContainer(itemToDelete);
                if (idx == count - 1)
                {
                    //When the last item is selected, return the item before it
                    fItemFound = (TreeViewItem)icg.ContainerFromIndex(idx - 1);
                }
                else
                {
                    //return the item after it
                    fItemFound = (TreeViewItem)icg.ContainerFromIndex(idx + 1);
                }
            }

            return fItemFound;
        }


        /// <summary>
        /// Haalt de ScrollViewer object van de tvw1 op
        /// </summary>
        private ScrollViewer Tvw1ScrollViewer
        {
            get
            {
                //uit http://www.codeproject.com/KB/WPF/controltemplating.aspx
                if (m_scrollViewer == null)
                {
                    DependencyObject border = VisualTreeHelper.GetChild(tvw1, 0);
                    if (border != null)
                        m_scrollViewer = VisualTreeHelper.GetChild(border, 0) as ScrollViewer;
                }
                return m_scrollViewer;
            }
        }

        private void ScrollVertical(Point mouseLocation)
        {
            //http://social.microsoft.com/forums/en-US/wpf/thread/40db928d-d7fe-4c45-897b-69cad24dba63/
            if (Tvw1ScrollViewer == null)
                return;

            double verticalScrollChange;
            // Scrolls while a drag is near an edge; mouseLocation is relative to the user control
            // and is compared with the viewport height. Within 20 units of the bottom, the step is
            // 10 minus half the distance to the edge: viewport 300 and Y 290 gives 10 - 10/2 = 5
            // down. Within 20 of the top, the step is -10 + Y/2: Y 4 gives -8. The bottom check
            // comes first.
            if (Tvw1ScrollViewer.ViewportHeight - mouseLocation.Y < 20)
            {
                verticalScrollChange = 10 - (Tvw1ScrollViewer.ViewportHeight - mouseLocation.Y) / 2;
            }
            else if (mouseLocation.Y < 20)
            {
                verticalScrollChange = -10 + mouseLocation.Y / 2;
            }
            else
            {
                return;
            }
            verticalScrollChange += Tvw1ScrollViewer.VerticalOffset;
            // The new offset is clamped to 0..ScrollableHeight, so a step past either end stops
            // there.
            if (verticalScrollChange < 0)
                verticalScrollChange = 0;
            else if (verticalScrollChange > Tvw1ScrollViewer.ScrollableHeight)
                verticalScrollChange = Tvw1ScrollViewer.ScrollableHeight;

            Tvw1ScrollViewer.ScrollToVerticalOffset(verticalScrollChange);
        }

        private void tvw1_DragOver(object sender, DragEventArgs e)
        {
          // DragOver fires repeatedly during a drag, so holding the pointer in an edge zone keeps
          // scrolling; nothing scrolls while the pointer is still at the drag-start point.
          if (HasMoved(e.GetPosition(tvw1)))
            ScrollVertical(e.GetPosition(this));
        }

        private void tvw1_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires often, so without a pending offset it returns at once.
            if (m_horizontalOffsetBeforeUserClick == -1)
                return;

            // The saved offset stays pending until a layout pass finds a different horizontal
            // offset; that pass restores it once and resets it to -1.
            if (Tvw1ScrollViewer.HorizontalOffset != m_horizontalOffsetBeforeUserClick)
            {
                Tvw1ScrollViewer.ScrollToHorizontalOffset(m_horizontalOffsetBeforeUserClick);
                m_horizontalOffsetBeforeUserClick = -1;
            }
            
        }
        
    }
    
}
