/*
 * A WPF user control that shows a general setting entity: three text boxes, a grid of input items,
 * and one tab per participant placed after a fixed first tab. EntityToUI loads the entity into
 * these controls, sorting items by key and participants by role, and rebuilds the participant
 * tabs. UItoEntity ends any grid edit, writes the text boxes back and has each participant tab
 * write its own controls back, then returns the same entity. Button clicks, grid key presses and
 * tab delete requests mark the parent dirty through UIMain.SetParentDirty and change the
 * collections through Tasks.TaskMuteerData. EntityToUI has to run before the other members because
 * they all read m_setting.
 */
namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailAlgemeen.xaml
    /// </summary>
    public partial class UC_DetailAlgemeen : System.Windows.Controls.UserControl, IDisplayDetail
    {
        /// <summary>
        /// The entity shared by every member of this control; only EntityToUI assigns it.
        /// </summary>
        private ORMRAMING.EntityClasses.SettingAlgemeenEntity m_setting;

        public UC_DetailAlgemeen()
        {
            this.InitializeComponent();
        }

        // --------------------------------------------
        // IDisplayDetail interface
        // --------------------------------------------
        public void EntityToUI(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity)
        {
            // A different entity type makes this cast throw InvalidCastException.
            this.m_setting = (ORMRAMING.EntityClasses.SettingAlgemeenEntity)entity;
            // Finishing a pending grid edit before ItemsSource is replaced commits that edit into
            // the entity shown before, instead of losing it.
            if (this.dataGridControl1.IsBeingEdited)
            {
                this.EndGridEditState();
            }
            // ReadOnly
            this.dataGridControl1.ReadOnly = this.m_setting.GetProject().IsVergrendeld;
            // Setting
            this.txtLocatieNaam.Text = this.m_setting.LocatieNaam;
            this.txtGlobiscode.Text = this.m_setting.GlobisCode;
            this.txtOpmerking.Text = this.m_setting.Opmerking;
            // Invoeritems
            this.m_setting.AlgInvoerItem.Sort(ORMRAMING.HelperClasses.AlgInvoerItemFields.Sleutel.FieldIndex, System.ComponentModel.ListSortDirection.Ascending);
            // The grid is bound to the entity's own collection, so cell edits change those item
            // entities directly, in the Sleutel order set by the sort above.
            this.dataGridControl1.ItemsSource = this.m_setting.AlgInvoerItem;
            // All edit buttons follow the grid's read-only state, which is set from the project
            // lock; delete also needs a current row.
            this.btnAddGridRow.IsEnabled = !this.dataGridControl1.ReadOnly;
            this.btnDeleteGridRow.IsEnabled = (this.dataGridControl1.CurrentItem != null) && !this.dataGridControl1.ReadOnly;
            this.btnAddParticipant.IsEnabled = !this.dataGridControl1.ReadOnly;
            // Participants
            this.SetTabcontrol();
        }

        /// <summary>
        /// Each read of this getter has side effects: it ends the grid edit, overwrites three
        /// fields from the text boxes and pushes every participant tab into its participant, then
        /// returns the m_setting instance itself.
        /// </summary>
        public SD.LLBLGen.Pro.ORMSupportClasses.EntityBase UItoEntity
        {
            get
            {
                this.EndGridEditState();
                // Setting
                this.m_setting.LocatieNaam = this.txtLocatieNaam.Text;
                this.m_setting.GlobisCode = this.txtGlobiscode.Text;
                this.m_setting.Opmerking = this.txtOpmerking.Text;
                // Participants
                foreach (ORMRAMING.EntityClasses.AlgParticipantEntity participant in this.m_setting.AlgParticipant)
                {
                    // The tab is found by comparing its Tag to the participant by reference, so
                    // every participant in the collection needs a tab made by
                    // CreateParticipantTab; with none, tabitem is null and the next line throws.
                    System.Windows.Controls.TabItem tabitem = this.GetParticipantTab(participant);
                    UC_DetailAlgemeenParticipantTab ucTab = (UC_DetailAlgemeenParticipantTab)tabitem.Content;
                    // Reading the tab's UItoEntity is the step that copies that tab's controls
                    // into its participant.
                    SD.LLBLGen.Pro.ORMSupportClasses.EntityBase result = ucTab.UItoEntity;
                }
                return this.m_setting;
            }
        }
        // --------------------------------------------
        // Events
        // --------------------------------------------
        private void btnAddParticipant_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // If AddAlgParticipant throws, the parent is not marked dirty, no tab is created,
                // and the message is shown instead.
                ORMRAMING.EntityClasses.AlgParticipantEntity p = Tasks.TaskMuteerData.AddAlgParticipant(this.m_setting);
                UIMain.SetParentDirty(this);
                this.CreateParticipantTab(p);
                this.SelectParticipantTab(p);
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Fout", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Recomputes button state from the grid: delete needs a current row and an editable grid,
        /// add needs only an editable grid.
        /// </summary>
        private void SetCurrentItemRelatedControls()
        {
            ORMRAMING.EntityClasses.AlgInvoerItemEntity row = (ORMRAMING.EntityClasses.AlgInvoerItemEntity)this.dataGridControl1.CurrentItem;
            this.btnDeleteGridRow.IsEnabled = (row != null) && (!this.dataGridControl1.ReadOnly);
            this.btnAddGridRow.IsEnabled = !this.dataGridControl1.ReadOnly;
        }

        public void EndGridEditState()
        {
            // if the datagrid is in edit mode, force the edit state to end, and cause the 
            // datagrid to update the entity with data from the UI
            this.dataGridControl1.EndEdit();
        }

        /// <summary>
        /// A row taking focus is where the current item can change, so the button state is
        /// refreshed here.
        /// </summary>
        private void DataRow_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            this.SetCurrentItemRelatedControls();
        }

        /// <summary>
        /// Any key released in an editable grid marks the parent dirty, including keys that change
        /// nothing, such as arrows. A read-only grid never marks it dirty.
        /// </summary>
        private void dataGridControl1_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (!this.dataGridControl1.ReadOnly)
                {
                    UIMain.SetParentDirty(this);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Fout", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        private void btnAddGridRow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // if the datagrid is in edit mode, force the edit state to end, and cause the 
            // datagrid to update the entity with data from the UI, and return to browsing mode
            if (this.dataGridControl1.IsBeingEdited)
            {
                this.EndGridEditState();
            }
            UIMain.SetParentDirty(this);
            // The default name uses the count before adding: with 3 items the new one becomes
            // "item 4". Names can repeat, because after deleting one of three items the next add
            // is "item 3" again.
            ORMRAMING.EntityClasses.AlgInvoerItemEntity invoerItem = Tasks.TaskMuteerData.AddAlgInvoerItem(this.m_setting, "item " + (this.m_setting.AlgInvoerItem.Count + 1).ToString());
            // Maak gridrow current, dan wordt hij ook zichtbaar
            this.dataGridControl1.CurrentItem = invoerItem;
            // Refreshing after the current item changes enables delete for the new row.
            this.SetCurrentItemRelatedControls();
        }

        private void btnDeleteGridRow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // if the datagrid is in edit mode, force the edit state to end, and cause the 
            // datagrid to update the entity with data from the UI
            if (this.dataGridControl1.IsBeingEdited)
            {
                this.EndGridEditState();
            }
            UIMain.SetParentDirty(this);
            // The delete button is enabled only while a current row exists, so this is the row the
            // user selected.
            ORMRAMING.EntityClasses.AlgInvoerItemEntity invoerItem = (ORMRAMING.EntityClasses.AlgInvoerItemEntity)this.dataGridControl1.CurrentItem;
            // The tracker is created on the first delete, so the collection has somewhere to
            // record the entities removed from it.
            if (this.m_setting.AlgInvoerItem.RemovedEntitiesTracker == null)
            {
                this.m_setting.AlgInvoerItem.RemovedEntitiesTracker = new ORMRAMING.CollectionClasses.AlgInvoerItemCollection();
            }
            Tasks.TaskMuteerData.RemoveItemFromCollection(this.m_setting, invoerItem, false);
            this.SetCurrentItemRelatedControls();
        }

        // --------------------------------------------
        // Tab control
        // --------------------------------------------
        private void SetTabcontrol()
        {
            // Verwijder alle tabs behalve tabAlgemeen
            int aantalTab = this.tabControl1.Items.Count;
            // Count is read once before the loop because each removal shrinks Items. Removing
            // index 1 repeatedly leaves only the first tab: with 4 tabs, three removals run.
            for (int i = 1; i < aantalTab; i++)
            {
                this.tabControl1.Items.RemoveAt(1);
            }
            // Sorteer en maak tabs
            this.m_setting.AlgParticipant.Sort(ORMRAMING.HelperClasses.AlgParticipantFields.Rol.FieldIndex, System.ComponentModel.ListSortDirection.Ascending);
            // Tabs are added in the role order set by the sort above, so tab order follows Rol.
            foreach (ORMRAMING.EntityClasses.AlgParticipantEntity participant in this.m_setting.AlgParticipant)
            {
                this.CreateParticipantTab(participant);
            }
        }

        /// <summary>
        /// The participant is stored in Tag, which GetParticipantTab matches by reference. The new
        /// tab's control is loaded from the participant, and its delete request is routed to this
        /// control.
        /// </summary>
        private System.Windows.Controls.TabItem CreateParticipantTab(ORMRAMING.EntityClasses.AlgParticipantEntity participant)
        {
            System.Windows.Controls.TabItem tabitem = new System.Windows.Controls.TabItem();
            UC_DetailAlgemeenParticipantTab control = new UC_DetailAlgemeenParticipantTab();
            tabitem.Content = control;
            this.tabControl1.Items.Add(tabitem);
            tabitem.Tag = participant;
            control.EntityToUI(participant);
            control.DeleteTabRequested += new System.EventHandler(this.ucDetailAlgemeenParticipantTab_DeleteTabRequested);
            return tabitem;
        }

        /// <summary>
        /// A linear search over the tabs that returns null when no tab carries this participant.
        /// </summary>
        private System.Windows.Controls.TabItem GetParticipantTab(ORMRAMING.EntityClasses.AlgParticipantEntity participant)
        {
            foreach (System.Windows.Controls.TabItem tabitem in this.tabControl1.Items)
            {
                if (tabitem.Tag == participant)
                {
                    return tabitem;
                }
            }
            return null;
        }

        /// <summary>
        /// Expects the participant to already have a tab, as btnAddParticipant_Click ensures by
        /// creating it first.
        /// </summary>
        private void SelectParticipantTab(ORMRAMING.EntityClasses.AlgParticipantEntity participant)
        {
            this.GetParticipantTab(participant).IsSelected = true;
        }

        /// <summary>
        /// Reloads an existing tab's controls from the participant without rebuilding the tab.
        /// </summary>
        private void RefreshParticipantTab(ORMRAMING.EntityClasses.AlgParticipantEntity participant)
        {
            System.Windows.Controls.TabItem tabitem = this.GetParticipantTab(participant);
            UC_DetailAlgemeenParticipantTab ucTab = (UC_DetailAlgemeenParticipantTab)tabitem.Content;
            ucTab.EntityToUI(participant);
        }

        private void ucDetailAlgemeenParticipantTab_DeleteTabRequested(System.Object sender, System.EventArgs e)
        {
            // The sender is cast to the participant entity, so the tab has to raise
            // DeleteTabRequested with its participant as sender, not with itself.
            ORMRAMING.EntityClasses.AlgParticipantEntity participant = (ORMRAMING.EntityClasses.AlgParticipantEntity)sender;
            System.Windows.Controls.TabItem tabitem = this.GetParticipantTab(participant);
            // The tab is removed before the participant leaves the setting's collection, so a
            // later UItoEntity does not look for a tab of a removed participant.
            this.tabControl1.Items.Remove(tabitem);
            UIMain.SetParentDirty(this);
            Tasks.TaskMuteerData.RemoveItemFromCollection(this.m_setting, participant, false);
        }
    }
}
