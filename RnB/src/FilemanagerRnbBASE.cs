/*
 * A WPF window base class for managing one kind of item. It lets the user open, add and delete
 * items in the application's current datafile, and copy items to and from a second exchange
 * datafile shown in a side panel that can be folded out. Subclasses supply the item-specific
 * parts: the database manager, loading a list, deleting, name checks and the connection string.
 * This class handles the checks, dialogs and connection switching. Each exchange operation saves
 * ActualConnectionString, connects the shared m_dbManager to the exchange file, and restores the
 * saved string in a finally block. A caller reads MessageBoxResult after the window hides to learn
 * whether an item was chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace RnB
{
    /// <summary>
    /// Interaction logic for FilemanagerRnbBASE.xaml
    /// </summary>
    public abstract partial class FilemanagerRnbBASE : Window
    {
        /// <summary>
        /// Set to Cancel by the cancel button and to OK by OpenEntity. If the window is hidden any
        /// other way, it keeps its default value, MessageBoxResult.None.
        /// </summary>
        private MessageBoxResult m_messageboxResult;
        /// <summary>
        /// Obtained once in the constructor from GetDBManager. Every connect call in this class,
        /// for both the main file and the exchange file, goes through this one manager.
        /// </summary>
        private IDBManagerBase m_dbManager;

        #region abstracte methods and properties
        /// <summary>
        /// Called from the base constructor, so an override runs before the derived class's
        /// constructor body. It must not rely on state that the derived constructor sets up.
        /// </summary>
        protected abstract IDBManagerBase GetDBManager();
        
        protected abstract string ItemNaam { get; }
        protected abstract string ItemsNaam { get; }
        public abstract System.Guid SelectedEntityId { get; }
        /// <summary>
        /// Fills the given ListView from whatever datafile is connected at that moment. In this
        /// class it is called with lvwEntities or lvwUitwisselEntities, and always with null as the
        /// first argument.
        /// </summary>
        public abstract bool EntityToUI(object exclude_Lijst,  ListView lvw);
        protected abstract bool EntityNaamBestaatAl(string naam);
        /// <summary>
        /// Read before and written back after every exchange-file operation. This is how the main
        /// datafile connection is put back after the manager has been pointed at the exchange file.
        /// </summary>
        protected abstract string ActualConnectionString { get; set; }
        protected abstract void AddEntity();
        /// <summary>
        /// Called on an entity before it is saved into the other datafile, both on import and on
        /// export.
        /// </summary>
        protected abstract void MarkEntityAsNew(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase source);
        /// <summary>
        /// Passed to IOController.EmitResourceToFile as the source when a new empty datafile is
        /// created. It is also the source of DefaultFileExtension.
        /// </summary>
        protected abstract string DefaultFilename { get; }
        protected abstract void DeleteEntity();
        /// <summary>
        /// When true, OpenEntity and the main delete button refuse to act.
        /// </summary>
        protected abstract bool IsAlGeladen { get; }
        /// <summary>
        /// Decides whether a newly created main datafile becomes the connected file or is only
        /// written to disk.
        /// </summary>
        protected abstract bool WisselenDatafileToegestaan { get; }
        #endregion

        /// <summary>
        /// The order matters: the controls must exist before the panel is collapsed, and
        /// m_dbManager must be set before SetLabels, because SetLabels reads
        /// CurrentAppSettingsLocation from it.
        /// </summary>
        public FilemanagerRnbBASE()
        {
            InitializeComponent();
            Width = MinWidth;
            pnlUitwisselbestandProjecten.Visibility = System.Windows.Visibility.Collapsed;
            m_dbManager = GetDBManager();
            SetLabels();
            lblBlokkadeInfo.Visibility = System.Windows.Visibility.Collapsed;
        }

        #region initialization
        protected virtual void SetLabels()
        {
            this.Title = "Bestandsbeheer " + ItemsNaam.ToLower();
            lblCurrentDataFile.Text = this.m_dbManager.CurrentAppSettingsLocation;
            colLvw1.Header = this.ItemNaam;
            colLvw2.Header = this.ItemNaam;
        }

        /// <summary>
        /// Returns everything after the first dot. "items.dat" gives "dat" (IndexOf returns 5,
        /// Substring starts at 6), "a.b.c" gives "b.c", and a name with no dot is returned whole,
        /// because -1 + 1 = 0.
        /// </summary>
        protected virtual string DefaultFileExtension
        {
            get
            {
                return DefaultFilename.Substring(DefaultFilename.IndexOf('.') + 1);
            }
        }
        #endregion

        /// <summary>
        /// Uses the ConnectToDb overload without a file name. On success it returns the result of
        /// filling lvwEntities. On failure it shows the manager's error text and returns false.
        /// </summary>
        public bool FetchFromDefaultDatafile_And_EntityToUI()
        {
            string errorMessage= "";
            if (m_dbManager.ConnectToDb(out errorMessage))
                return EntityToUI(null, lvwEntities);

            MessageBox.Show(errorMessage, "Koppeling aan datafile mislukt", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return false;
        }

        public MessageBoxResult MessageBoxResult
        {
            get { return this.m_messageboxResult; }
        }
        
        #region event handling
        private void ListViewItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.OpenEntity();
        }

        private void btnOpenEntity_Click(object sender, RoutedEventArgs e)
        {
            this.OpenEntity();
        }

        /// <summary>
        /// The window is hidden, not closed, so the instance and its MessageBoxResult stay
        /// available to the caller.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.m_messageboxResult = System.Windows.MessageBoxResult.Cancel;
            this.Hide();
        }

        private void btnAddEntity_Click(object sender, RoutedEventArgs e)
        {
            // Adding requires a connected main datafile, which is judged only by a non-empty
            // connection string.
            if (string.IsNullOrEmpty(this.ActualConnectionString))
            {
                MessageBox.Show("Er is nog niet gekoppeld aan een databestand", "Controle koppeling", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            this.AddEntity();
        }

        /// <summary>
        /// One handler serves both delete buttons, and the sender picks the target: button 1
        /// deletes from the main list after the selection and loaded-state checks, and button 2
        /// deletes from the exchange file. Any other sender does nothing.
        /// </summary>
        private void btnDeleteEntity_Click(object sender, RoutedEventArgs e)
        {
            if (sender == btnDeleteProject1)
            {
                if (this.lvwEntities.SelectedIndex == -1)
                {
                    MessageBox.Show("Er is geen " + this.ItemNaam + " geselecteerd om te verwijderen.", "Verwijderen " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (IsAlGeladen)
                {
                    MessageBox.Show("De geselecteerde " + this.ItemNaam + " is ingeladen en kan daarom niet worden verwijderd.", "Verwijderen " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                this.DeleteEntity();
            }
            else if (sender == btnDeleteProject2)
            {
                this.DeleteEntityUitUitwisselbestand();
            }
        }

        private void btnOpenFileDialog_Click(object sender, RoutedEventArgs e)
        {
            // The filter is built from ItemsNaam and DefaultFileExtension.
            // ConnectToSpecificDatafile ignores an empty file name.
            string newFileName = UIMain.BrowseDataFileOpen("Open R&B datafile " + this.ItemsNaam,
                                                "R&B datafile " + ItemsNaam + " (*." + DefaultFileExtension + ")|*." + DefaultFileExtension);

            this.ConnectToSpecificDatafile(newFileName);
        }

        private void btnOpenFileDialogUitwissel_Click(object sender, RoutedEventArgs e)
        {
            // The exchange panel's buttons are re-evaluated only when a non-empty name came back.
            string newFileName = this.BrowseForUitwisselBestand();
            if (newFileName != "")
            {
                this.ConnectUitwisselbestand(newFileName);
                this.EnableExportImportButtons();
            }
        }

        /// <summary>
        /// Removes the width of the main panel that the Expanded handler added. If that panel's
        /// width has not changed in between, the window returns to its earlier width: for example
        /// 500 becomes 900 with a 400-wide panel and then 500 again.
        /// </summary>
        private void expanderBasiskental_Collapsed(object sender, RoutedEventArgs e)
        {
            this.pnlUitwisselbestandProjecten.Visibility = System.Windows.Visibility.Collapsed;
            Width = ActualWidth - this.pnlProjectenbestandProjecten.ActualWidth;
        }

        private void expanderBasiskental_Expanded(object sender, RoutedEventArgs e)
        {
            // The exchange panel cannot be opened until a main datafile is connected. The expander
            // is forced shut again and the event is marked handled.
            if (string.IsNullOrEmpty(this.ActualConnectionString))
            {
                MessageBox.Show("Er is nog niet gekoppeld aan een databestand.", "Controle koppeling", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                expanderBasiskental.IsExpanded = false;
                e.Handled = true;
                return;
            }
            pnlUitwisselbestandProjecten.Visibility = System.Windows.Visibility.Visible;
            Width = ActualWidth + pnlProjectenbestandProjecten.ActualWidth;
            EnableExportImportButtons();
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            this.ExportEntity();
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            this.ImportEntity();
        }

        /// <summary>
        /// An empty name from the save dialog means nothing is created.
        /// </summary>
        private void btnCreateNewDatafile_Click(object sender, RoutedEventArgs e)
        {
            string newFileName = UIMain.BrowseDataFileSave("Creëren datafile " + this.ItemsNaam,
                                                        "R&B datafile " + ItemsNaam + " (*." + DefaultFileExtension + ")|*." + DefaultFileExtension);
            if (newFileName != "")
                this.CreateNewEmptyFile(sender, newFileName);
        }

        /// <summary>
        /// Copies the DefaultFilename resource to newFileName. The sender decides what happens
        /// next: button 1 treats it as a new main datafile, and button 2 connects it as the
        /// exchange file and updates the export/import buttons.
        /// </summary>
        private void CreateNewEmptyFile(object sender, string newFileName)
        {
            RnBCommon.IOController ioControl = new RnBCommon.IOController();
            if (ioControl.EmitResourceToFile(DefaultFilename, newFileName))
            {
                if (sender == btnCreateNewDatafile1)
                {
                    // If switching is not allowed, the file stays on disk unconnected and the
                    // message explains why.
                    if (this.WisselenDatafileToegestaan)
                    {
                        this.ConnectToSpecificDatafile(newFileName);
                        MessageBox.Show("Nieuwe datafile " + this.ItemsNaam + " is gemaakt en de applicatie is er aan gekoppeld.",
                                        "Creëren nieuwe datafile " + this.ItemsNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Nieuwe datafile " + this.ItemsNaam + " is gemaakt maar de applicatie is er niet aan gekoppeld. " +
                                        "Om te koppelen aan een andere datafile dient u eerst alle geopende ramingen te sluiten.",
                                        "Creëren nieuwe datafile " + this.ItemsNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                else if (sender == btnCreateNewDatafile2)
                {
                    this.ConnectUitwisselbestand(newFileName);
                    this.EnableExportImportButtons();
                }
            }
            else
            {
                MessageBox.Show("Creëren van nieuwe datafile " + this.ItemsNaam + " is mislukt.", "Creëren nieuwe datafile " + this.ItemsNaam, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The blocking hint is shown only while the mouse is over the panel, and only if some text
        /// has been put into it. The constructor starts it collapsed.
        /// </summary>
        void StackPanel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (lblBlokkadeInfo.Text.Length > 0)
                lblBlokkadeInfo.Visibility = System.Windows.Visibility.Visible;
        }

        void StackPanel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (lblBlokkadeInfo.Text.Length > 0)
                lblBlokkadeInfo.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Connects with the third argument true and, on success, shows the new location and
        /// reloads the main list. An empty name returns at once without any message.
        /// </summary>
        private void ConnectToSpecificDatafile(string fileName)
        {
            string errormessage = "";

            if (fileName == "")
                return;
            if (m_dbManager.ConnectToDb(fileName, out errormessage, true))
            {
                lblCurrentDataFile.Text = this.m_dbManager.CurrentAppSettingsLocation;
                this.EntityToUI(null, lvwEntities);
            }
            else
                MessageBox.Show(errormessage, "Koppeling aan datafile ramingen", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private bool DoConnect(string file)
        {
            string errormessage = "";

            if (m_dbManager.ConnectToDb(file, out errormessage, true))
            {
                lblCurrentDataFile.Text = this.m_dbManager.CurrentAppSettingsLocation;
                return true;
            }
            else
                MessageBox.Show(errormessage, "Koppeling aan datafile", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return false;
        }

        private string BrowseForUitwisselBestand()
        {
            return UIMain.BrowseDataFileOpen("Open R&B datafile", "R&B datafile " + ItemsNaam + " (*." + DefaultFileExtension + ")|*." + DefaultFileExtension);
        }

        /// <summary>
        /// Connects with the third argument false and does not touch lblCurrentDataFile.
        /// lblUitwisselDataFile is set only after a successful connection, so its text marks the
        /// exchange file in use. The finally block puts back the main connection string even if
        /// loading the list throws.
        /// </summary>
        private void ConnectUitwisselbestand(string file)
        {
            string errormessage = "";
            string originalConnectionString = this.ActualConnectionString;
            try
            {
                if (file != "")
                {
                    if (m_dbManager.ConnectToDb(file, out errormessage, false))
                    {
                        this.lblUitwisselDataFile.Text = file;
                        this.EntityToUI(null, this.lvwUitwisselEntities);
                    }
                    else
                        MessageBox.Show(errormessage, "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            finally
            {
                this.ActualConnectionString = originalConnectionString;
            }
        }

        /// <summary>
        /// Both buttons follow one rule: they are enabled exactly when an exchange file name is
        /// shown.
        /// </summary>
        private void EnableExportImportButtons()
        {
            btnExport.IsEnabled = !string.IsNullOrEmpty(lblUitwisselDataFile.Text);
            btnImport.IsEnabled = btnExport.IsEnabled;
        }

        /// <summary>
        /// Requires a selection and an item that is not yet loaded. It then records OK, switches on
        /// the wait cursor and hides the window; this class does not switch the cursor back.
        /// </summary>
        protected void OpenEntity()
        {
            if (lvwEntities.SelectedIndex == -1)
            {
                MessageBox.Show("Er is geen "+ ItemNaam + " geselecteerd om te openen.", "Openen " + ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (IsAlGeladen)
            {
                MessageBox.Show("Openen geannuleerd: " + ItemNaam + " is reeds ingeladen.", "Openen " + ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            m_messageboxResult = System.Windows.MessageBoxResult.OK;
            RnbCursor.WaitOn(this);
            this.Hide();
        }

        /// <summary>
        /// Copies the selected exchange item into the main datafile. The exchange file must be
        /// connected while the item is marked as new; the name check and the save come after the
        /// main connection string is restored.
        /// </summary>
        private void ImportEntity()
        {
            if (lvwUitwisselEntities.SelectedIndex == -1)
            {
                MessageBox.Show("Er is geen " + this.ItemNaam + " geselecteerd om te importeren.", "Importeer " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            string errormessage;
            string file = lblUitwisselDataFile.Text;
            // Saved before the switch so that both the early restore and the finally block return
            // to the main datafile.
            string originalConnectionString = this.ActualConnectionString;
            try
            {
                if (m_dbManager.ConnectToDb(file, out errormessage, false))
                {
                    // Reads the view's CurrentItem, not SelectedItem, as the item to copy.
                    SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity = (SD.LLBLGen.Pro.ORMSupportClasses.EntityBase)lvwUitwisselEntities.Items.CurrentItem;
                    this.MarkEntityAsNew(entity);
                    // Restored before EntityNaamBestaatAl and Save, so the duplicate-name check
                    // and the save both go to the main datafile, not the exchange file.
                    this.ActualConnectionString = originalConnectionString;
                    if (this.EntityNaamBestaatAl(((RnBCommon.IGroupChild)entity).Naam))
                    {
                        MessageBox.Show("De " + this.ItemNaam + " met naam '" + ((RnBCommon.IGroupChild)entity).Naam + "' bestaat al", "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        bool resultaat = Tasks.TaskMuteerData.Save(entity, true, out errormessage);
                        if (!resultaat)
                        {
                            MessageBox.Show(errormessage, "Fout bij opslaan in datafile", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        // The main list is reloaded after a save attempt, whether it succeeded or
                        // not.
                        this.EntityToUI(null, this.lvwEntities);
                    }
                }
                else
                    MessageBox.Show(errormessage, "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                this.ActualConnectionString = originalConnectionString;
            }
        }

        /// <summary>
        /// Copies the selected main item into the exchange file. Unlike import, the connection
        /// string stays on the exchange file during the name check and the save, so both go there;
        /// the main string is put back only in finally.
        /// </summary>
        private void ExportEntity()
        {
            string errormessage;
            string file = lblUitwisselDataFile.Text;

            if (string.IsNullOrEmpty(lblUitwisselDataFile.Text))
            {
                MessageBox.Show("Er is geen geen uitwisselbestand geselecteerd om naar toe te exporteren.", "Exporteer " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (lvwEntities.SelectedIndex == -1)
            {
                MessageBox.Show("Er is geen " + this.ItemNaam + " geselecteerd om te exporteren.", "Exporteer " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity = (SD.LLBLGen.Pro.ORMSupportClasses.EntityBase)lvwEntities.Items.CurrentItem;
            // The item is marked as new before connecting, while the main datafile is still
            // current.
            this.MarkEntityAsNew(entity);

            string originalConnectionString = this.ActualConnectionString;
            try
            {
                if (m_dbManager.ConnectToDb(file, out errormessage, false))
                {
                    if (this.EntityNaamBestaatAl(((RnBCommon.IGroupChild)entity).Naam))
                    {
                        MessageBox.Show("De " + this.ItemNaam + " met naam '" + ((RnBCommon.IGroupChild)entity).Naam + "' bestaat al", "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        bool resultaat = Tasks.TaskMuteerData.Save(entity, true, out errormessage);
                        if (!resultaat)
                        {
                            MessageBox.Show(errormessage, "Fout bij opslaan in uitwisseldatafile", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        // The exchange list is reloaded after a save attempt, whether it succeeded
                        // or not. A duplicate name skips the save and the reload.
                        this.EntityToUI(null, this.lvwUitwisselEntities);
                    }
                }
                else
                    MessageBox.Show(errormessage, "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                this.ActualConnectionString = originalConnectionString;
            }
        }

        /// <summary>
        /// Deletes the selected item from the exchange file after an OK/Cancel confirmation; any
        /// answer other than OK aborts. The main connection string is restored in finally.
        /// </summary>
        private void DeleteEntityUitUitwisselbestand()
        {
            string errormessage;
            string file = lblUitwisselDataFile.Text;

            if (string.IsNullOrEmpty(lblUitwisselDataFile.Text))
            {
                MessageBox.Show("Er is geen geen uitwisselbestand geselecteerd.", "Verwijder " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (lvwUitwisselEntities.SelectedIndex == -1)
            {
                MessageBox.Show("Er is geen " + this.ItemNaam + " geselecteerd om te verwijderen.", "Verwijder " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (MessageBox.Show("De " + this.ItemNaam + " '" + ((RnBCommon.IGroupChild)lvwUitwisselEntities.Items.CurrentItem).Naam + "' wordt volledig verwijderd uit het uitwisselbestand. Dit kan niet worden ongedaan gemaakt.",
                "Verwijderen raming", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) != MessageBoxResult.OK)
                return;
            // Taken after the confirmation from the same CurrentItem whose name was shown in the
            // dialog.
            SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity = (SD.LLBLGen.Pro.ORMSupportClasses.EntityBase)lvwUitwisselEntities.Items.CurrentItem;

            string originalConnectionString = this.ActualConnectionString;
            try
            {
                if (m_dbManager.ConnectToDb(file, out errormessage, false))
                {
                    bool resultaat = Tasks.TaskMuteerData.DeleteAndRemoveItemFromCollection(null, entity, out errormessage);
                    if (!resultaat)
                        MessageBox.Show(errormessage, "Fout bij verwijderen uit uitwisseldatafile", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // The exchange list is reloaded after the delete attempt, whether it succeeded
                    // or not.
                    this.EntityToUI(null, this.lvwUitwisselEntities);
                }
                else
                    MessageBox.Show(errormessage, "Koppeling aan datafile uitwisseling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                this.ActualConnectionString = originalConnectionString;
            }
        }
        #endregion
    }
}
