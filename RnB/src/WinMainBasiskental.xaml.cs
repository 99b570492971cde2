/*
 * Shows one shared window for browsing and editing kental lists, with a tree, a list and a detail
 * control that are kept in step. Show creates the instance or reactivates it. For a new instance
 * it connects to the data file, or lets the user pick one, and loads the top-level groups. It can
 * then look up a kental by id and set the apply mode. Selection changes, tree mutation requests
 * and edit actions from the detail control or command bindings each end by pushing the affected
 * entity into the other controls. The static instance field and the apply flag are shared by
 * static and instance members. Window_Closing only hides the window unless CloseForm has cleared
 * the field first.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using ORMKENTALLEN;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.HelperClasses;
using RnB;
using Tasks;
using System.Windows;
using RnBCommon;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace RnB
{
    /// <summary>
    /// Standaard info basiskental selecteren
    /// </summary>
    /// <param name="kental">Het geselecteerde kental</param>
    public delegate void RnBApplyKentalRequested(KentalEntity kental);

    /// <summary>
    /// Interactie logica voor WinMainBasiskental.xaml
    /// </summary>
    public partial class WinMainBasiskental : Window
    {
    	//
        //  Member vars
        //

        private static WinMainBasiskental m_winBasisKentalInstance;

        //modus
        private static bool m_isApplyModus;

        /// <summary>
        /// Top-level groups (IsProject true) loaded by FetchKentallenlijsten. It stays null until
        /// the first fetch, and LookupKental checks for that before searching it.
        /// </summary>
        private KentalGroepCollection m_basiskentallenLijsten;

        /// <summary>
        /// Used only by ConnectToDb to open the linked data file.
        /// </summary>
        private DBManagerKentallenFile m_dbManagerKentallenFile;

        /// <summary>
        /// Raised from ucDetail1_ApplyKentalRequested in apply mode. Subscribers receive the chosen
        /// kental and the window then hides itself.
        /// </summary>
        public static event RnBApplyKentalRequested ApplyKentalRequestedSTATIC;
        //
        //  Ctor.        
        //
        public WinMainBasiskental()
        {
            InitializeComponent();
            m_dbManagerKentallenFile = new DBManagerKentallenFile();
            // TextBoxEx raises a routed event that bubbles up to the window, so one handler here
            // serves every such text box inside the detail control.
            AddHandler(TextBoxEx.OngedaanClickRoutedEvent, new RoutedEventHandler(TextBoxExOngedaanClick));
            // Hidden by default, so the import handler further down cannot be reached through the
            // UI unless this visibility is changed.
            btnDEBUG_RefreshIPOChecklist.Visibility = Visibility.Hidden;
        }
        public static void Show(bool isApplyModus, Guid? lookupKentalId)
        {
            // Stored before the new-or-reuse branch so the mode also holds for a window that is
            // being reused.
            m_isApplyModus = isApplyModus;
            // IsLoaded is false for a window that was never shown or has really been closed. Such
            // an instance is replaced rather than reused.
            if (m_winBasisKentalInstance == null ||
                !m_winBasisKentalInstance.IsLoaded)
            {
                m_winBasisKentalInstance = new WinMainBasiskental();
                // If the connection fails and the user cancels the file manager, the method
                // returns without showing the window. The field still points at that unloaded
                // window, so the next Show builds a new one.
                if (!m_winBasisKentalInstance.ConnectToDb())
                {
                    return;
                }
                //als winBasisKental ingeladen wordt bij dragenter van het zijpaneel van een de andere venster(ven), 
                //dan wordt het focus wellicht niet goed gezet
                m_winBasisKentalInstance.DragEnter += new System.Windows.DragEventHandler(m_winBasisKentalInstance_DragEnter);
                // Show is called only after loading succeeds, so the tree is already filled when
                // the window first appears.
                m_winBasisKentalInstance.Show();
            }
            else
            {
                // A window hidden by Window_Closing or by an apply request is still loaded and
                // only needs to be made visible again.
                if (m_winBasisKentalInstance.Visibility != Visibility.Visible)
                {
                    m_winBasisKentalInstance.Show();
                }
                if (m_winBasisKentalInstance.WindowState == WindowState.Minimized)
                {
                    m_winBasisKentalInstance.WindowState = System.Windows.WindowState.Normal;
                }
                if (!m_winBasisKentalInstance.IsActive)
                {
                    m_winBasisKentalInstance.Focus();
                }
            }
            // The lookup runs after the instance exists and its lists are fetched, so it searches
            // the lists of the current data file.
            if (lookupKentalId.HasValue)
            {
                m_winBasisKentalInstance.LookupKental(lookupKentalId);
            }
            // The two modes differ only in height, 700 versus 800. The detail panel, the 3-pixel
            // splitter row and the auto-sized detail row are the same in both.
            if (m_isApplyModus)
            {
                m_winBasisKentalInstance.Height = 700;
                m_winBasisKentalInstance.Width = 1000;
                m_winBasisKentalInstance.ucDetail1.Visibility = Visibility.Visible;
                m_winBasisKentalInstance.rowSplitter.Height = new GridLength(3);
                m_winBasisKentalInstance.rowDetail.Height = GridLength.Auto;
            }
            else
            {
                
                m_winBasisKentalInstance.Height = 800;
                m_winBasisKentalInstance.Width = 1000;
                m_winBasisKentalInstance.ucDetail1.Visibility = Visibility.Visible;
                m_winBasisKentalInstance.rowSplitter.Height = new GridLength(3);
                m_winBasisKentalInstance.rowDetail.Height = GridLength.Auto;
            }
            // A reused window keeps its detail control, so the (new) mode is passed on here too,
            // not only on the next selection (e.g. the kental found by the lookup above).
            m_winBasisKentalInstance.SetDetailcontrolApplyMode();
        }

        public static void CloseForm()
        {
            // A window that is not loaded is left alone and the field is not reset. The field is
            // reset before Close, so Window_Closing lets this close through.
            if (m_winBasisKentalInstance != null && m_winBasisKentalInstance.IsLoaded)
            {
                WinMainBasiskental winBasisKental = m_winBasisKentalInstance;
                m_winBasisKentalInstance = null;
                winBasisKental.Close();
            }
        }
        /// <summary>
        /// Adds one group to the tree, shows it in the list and detail controls, then expands the
        /// tree. It is called once per project by DisplayAllEntities and for the single
        /// file-manager choice.
        /// </summary>
        private void DisplayEntity(KentalGroepEntity kentalGroep)
        {
            ucTree1.DisplayEntity(kentalGroep);
            ucList1.Display(kentalGroep);
            ucDetail1.EntityToUI(kentalGroep);
            ucTree1.ExpandTree(-1, true);
        }

        //
        //  Events
        //

        static void m_winBasisKentalInstance_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // The static handler works on the shared instance field, not on sender. Any exception
            // from focusing is shown to the user instead of escaping the drag operation.
            try
            {
                //focus instellen
                if (!m_winBasisKentalInstance.IsActive)
                {
                    m_winBasisKentalInstance.Focus();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Gekoppelde basiskentallen-datafile inlezen
        /// </summary>
        /// <returns></returns>
        private Boolean ConnectToDb()
        {
            String message = "";
            // On failure the user picks a list in the file manager. On OK only that list is put in
            // the tree (inside OpenFilemanagerRnbK), while m_basiskentallenLijsten still gets
            // every project for lookups.
            if (m_dbManagerKentallenFile.ConnectToDb(out message) == false)
            {
                //krijg filemanager te zien
                if (OpenFilemanagerRnbK(false))
                {
                    FetchKentallenlijsten();
                }
                else
                {
                    // The false return makes Show stop before the window is shown.
                    System.Windows.MessageBox.Show("Koppeling aan datafile basiskentallen mislukt.", "Koppeling aan datafile", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            else
            {
                // The fetch must come first, because DisplayAllEntities walks the collection it
                // fills.
                FetchKentallenlijsten();
                DisplayAllEntities();
            }
            return true;
        }
        /// <summary>
        /// Toon Rnb Bestandsbeheer
        /// </summary>
        /// <param name="excludeReedsGeopendeRamingen">if set to <c>true</c> [exclude reeds geopende ramingen].</param>
        /// <returns></returns>
        private Boolean OpenFilemanagerRnbK(Boolean excludeReedsGeopendeRamingen)
        {
            FilemanagerRnbK winFilemanager = new FilemanagerRnbK();
            winFilemanager.Owner = System.Windows.Application.Current.MainWindow;

            // With true the file manager lists the lists already open in the tree. With false it
            // reads them from the default data file.
            if (excludeReedsGeopendeRamingen)
            {
                winFilemanager.EntityToUI(ucTree1.GetGeopendeBasiskentallenlijsten(), winFilemanager.lvwEntities);
            }
            else
            {
                //standaard
                winFilemanager.FetchFromDefaultDatafile_And_EntityToUI();
            }
            winFilemanager.ShowDialog();
            RnbCursor.WaitOff(this);
            // Only an OK result puts the chosen entity in the tree. Cancel leaves the tree as it
            // was and returns false.
            if (winFilemanager.MessageBoxResult == MessageBoxResult.OK)
            {
                DisplayEntity(winFilemanager.SelectedEntity);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Kentallenlijsten ophalen
        /// </summary>
        private void FetchKentallenlijsten()
        {
            PredicateExpression predicate = new PredicateExpression();
            // Only groups flagged IsProject count as kental lists. Their subgroups and kentallen
            // are reached through these entities.
            predicate.Add(KentalGroepFields.IsProject == true);
            SortExpression sortExp = new SortExpression(KentalGroepFields.SortNr | SortOperator.Ascending);

            m_basiskentallenLijsten = new KentalGroepCollection();
            // In LLBLGen a maximum of 0 means no limit, so every matching group is fetched,
            // ordered by SortNr ascending.
            m_basiskentallenLijsten.GetMulti(predicate, 0, sortExp);
        }

        /// <summary>
        /// Kentallenlijsten weergeven
        /// </summary>
        private void DisplayAllEntities()
        {
            //alle projecten weergeven
            foreach (KentalGroepEntity project in m_basiskentallenLijsten)
            {
                // Each project is added as its own root in the tree. With an empty collection the
                // tree stays empty and no first selection is made below.
                DisplayEntity(project);
            }
            //bij wijze van startpositie naar eerste project gaan
            if (m_basiskentallenLijsten.Count != 0)
            {
                // The first project in SortNr order becomes the start selection, and the list and
                // detail controls are pointed at it to match.
                ucTree1.SelectEntity(m_basiskentallenLijsten[0]);
                ucList1.Display(m_basiskentallenLijsten[0]);
                ucDetail1.EntityToUI(m_basiskentallenLijsten[0]);
            }
        }
        /// <summary>
        /// Het meegegeven kental volgens Id opzoeken in de ingeladen kentallenlijsten
        /// </summary>
        /// <param name="lookupKentalId">The lookup kental id.</param>
        private void LookupKental(Guid? lookupKentalId)
        {
            KentalEntity kental = null;
            if (m_basiskentallenLijsten == null)
            {
                // The id is put in the caption so the user can see which lookup failed.
                System.Windows.MessageBox.Show("Er zijn geen kentallenlijsten ingeladen.", "Opzoeken basiskental " + lookupKentalId.ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (lookupKentalId.HasValue)
            {
                //lookup
                foreach (KentalGroepEntity basiskentalLijst in m_basiskentallenLijsten)
                {
                    // Each list is searched in SortNr order and the first list that returns a
                    // kental wins. Later lists are not searched.
                    kental = basiskentalLijst.GetKental(lookupKentalId.Value);
                    if (kental != null)
                    {
                        break;
                    }
                }
                if (kental != null)
                {
                    // The found kental is pushed into all three controls so tree, list and detail
                    // show the same item.
                    ucTree1.SelectEntity(kental);
                    ucList1.Display(kental);
                    ucDetail1.EntityToUI(kental);
                }
                else
                {
                    // The user is told when the id is not in the current file. Nothing is selected
                    // and the earlier selection stays.
                    System.Windows.MessageBox.Show("Het kental dat in een vorige sessie werd gebruikt voor deze kostenpost, " + 
                        "kan niet worden gevonden in het momenteel gekoppelde basiskentallenbestand. " +
                        "Mogelijk is het kental afkomstig uit een ander databestand of is het verwijderd.", "Opzoeken basiskental " + lookupKentalId.ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }


        /// <summary>
        /// Entity verwijderen uit db en tree
        /// </summary>
        /// <param name="entity">De te verwijderen entiteit.</param>
        private void DeleteEntity(EntityBase entity)
        {
            string message;
            // The validation message is reused: if validation fails it is shown, and if it passes
            // it receives the outcome of the delete call.
            if (TaskMuteerData.ValidateDeleteEntity(entity, out message))
            {
                if (System.Windows.MessageBox.Show("'" + entity.ToString() + "' wordt volledig verwijderd. Dit kan niet worden ongedaan gemaakt.", "Verwijderen item", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    // The entity must implement IKentalgroepChild, because its owning group is
                    // needed to remove it from that group's collection as well as from the
                    // database.
                    TaskMuteerData.DeleteAndRemoveItemFromCollection(((IKentalgroepChild)entity).KentalGroep, entity, out message);
                    // After the node is removed, the list and detail controls follow whatever the
                    // tree selects next.
                    ucTree1.DeleteNode(entity, true);
                    ucList1.Display(ucTree1.SelectedEntity);
                    ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(message, "Verwijderen item", MessageBoxButton.OK, MessageBoxImage.Exclamation);

            }
        }


        private void ucList1_SelectedEntityChangedByUI(EntityBase entity)
        {
            // The list control only raises kentallen here, which is why the cast to KentalEntity
            // is made.
            ucTree1.SelectEntity((KentalEntity)entity);
            ucDetail1.EntityToUI(entity);
            // Reapplied after every EntityToUI, because the flag is set on whatever detail control
            // is current at that moment.
            SetDetailcontrolApplyMode();
        }

        private void ucTree1_SelectedEntityChangedByUI(EntityBase entity)
        {
            ucList1.Display(entity);
            ucDetail1.EntityToUI(entity);
            SetDetailcontrolApplyMode();
        }
        /// <summary>
        /// ui instellen volgens modus
        /// </summary>
        private void SetDetailcontrolApplyMode()
        {
            // Only UC_DetailBasiskental carries the apply flag. Other detail controls are left as
            // they are. This reads the static instance, not this.
            if (m_winBasisKentalInstance.ucDetail1.DetailControl is UC_DetailBasiskental)
            {
                ((UC_DetailBasiskental)m_winBasisKentalInstance.ucDetail1.DetailControl).KentalApplyModus = m_isApplyModus;
            }
        }

        /// <summary>
        /// een mutatie verzoek
        /// </summary>
        /// <param name="mutation">Het mutatie commando</param>
        /// <param name="objBaseKentalgroep">De betrokken kentalgroep</param>
        /// <param name="currentEntity">De huidige entiteit</param>
        private void ucTree1_MutatieRequested(String mutation, EntityBase objBaseKentalgroep, EntityBase currentEntity)
        {
            // The tree passes the group that the mutation concerns. It may be null, for example
            // when pasting on the empty tree area.
            KentalGroepEntity kentalGroep = (KentalGroepEntity)objBaseKentalgroep;
            string name = "";

            switch (mutation)
            {
                case "AddLijst":
                    name = "Nieuwe basiskentallenlijst";
                    // A null parent makes the new group a top-level list. It is added as a root
                    // node through the null TreeViewItem.
                    KentalGroepEntity lijst = TaskMuteerData.AddKentalGroep((KentalGroepEntity)null, name);
                    ucTree1.AddKentalGroepNode((TreeViewItem)null, lijst, true);
                    ucList1.Display(ucTree1.SelectedEntity);
                    ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                    break;
                case "AddKentalGroep":
                    name = "Nieuwe groep";
                    KentalGroepEntity newgroep = TaskMuteerData.AddKentalGroep(kentalGroep, name);
                    // The new group goes under the group passed in and becomes the tree selection
                    // that the list and detail controls then show.
                    ucTree1.AddKentalGroepNode(newgroep, true);
                    ucList1.Display(ucTree1.SelectedEntity);
                    ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                    break;
                case "AddKental":
                    name = "Nieuw basiskental";
                    try
                    {
                        KentalEntity newKental = TaskMuteerData.AddKental(kentalGroep, name);
                        ucTree1.AddKentalNode(newKental, true);
                        ucList1.Display(ucTree1.SelectedEntity);
                        ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    break;
                case "CloseLijst":
                    KentalGroepEntity kgLijst = kentalGroep;
                    // Only top-level lists may be closed. For any other group the exception
                    // propagates to the caller of this handler.
                    if (!kgLijst.IsProject)
                        throw new Exception("Sluiten alleen toegestaan bij kentallenlijst");
                    // Closing removes the list from the tree only. TaskMuteerData is not called,
                    // so nothing is deleted from the data file.
                    CloseProject(kgLijst);
                    break;
                case "Cut":
                    // Cut and Copy only put a reference on the shared clipboard and differ in the
                    // Copy flag. All work is done at Paste time.
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = false;
                    break;
                case "Copy":
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = true;
                    break;
                case "Paste":
                    if (RnbEntityClipboard.EntityOnClipboard is KentalGroepEntity)
                    {
                        KentalGroepEntity kg = (KentalGroepEntity)RnbEntityClipboard.EntityOnClipboard;
                        // A list is only pasted on the empty tree area: it becomes a new list, not a
                        // group under the node that happens to be selected.
                        if (kg.IsProject) kentalGroep = null;
                        // Cutting and pasting a whole list is refused, so a list can only be
                        // duplicated, never moved.
                        if (kg.IsProject && RnbEntityClipboard.Copy == false)
                        {
                            MessageBox.Show("Kentallenlijsten kunnen niet verplaatst worden in deze versie van het rekenmodel.", "Verplaatsen lijst", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        }
                        else
                        {
                            if (RnbEntityClipboard.Copy)
                            {
                                // A copy is cloned under the target group, which is null for a
                                // list. The clone is what gets added to the tree below.
                                kg = kg.GetClone(kentalGroep, true, true);
                                
                            }
                            else
                            {
                                // A cut group is moved only by changing its parent id. Paste does
                                // not save it here.
                                kg.KentalGroepParentId = kentalGroep.KentalGroepId;
                            }
                        }
                        // With no target group the pasted group becomes a root node, and otherwise
                        // it is added under the target group.
                        if (kentalGroep == null)
                            ucTree1.AddKentalGroepNode((TreeViewItem)null, kg, true);
                        else
                            ucTree1.AddKentalGroepNode2(kentalGroep, kg, true);
                    }
                    else if (RnbEntityClipboard.EntityOnClipboard is KentalEntity)
                    {
                        KentalEntity kent = (KentalEntity)RnbEntityClipboard.EntityOnClipboard;
                        if (RnbEntityClipboard.Copy)
                        {
                            // A copied kental is cloned and added to the target group. A cut
                            // kental is only moved to the target group by changing its group id.
                            kent = kent.GetClone(true, true);
                            TaskMuteerData.AddKental(kentalGroep, kent);

                        }
                        else
                        {
                            kent.KentalGroepId = kentalGroep.KentalGroepId;
                        }
                        ucTree1.AddKentalNode(kentalGroep, kent, true);

                    }
                    else
                    {
                        // Raised for anything else on the clipboard, including an empty clipboard.
                        throw new RnBExceptionOverig("onbekende conditie mbt " + currentEntity.ToString());
                    }
                    ucList1.Display(ucTree1.SelectedEntity);
                    ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                    break;
                case "Delete":
                    DeleteEntity(currentEntity);
                    break;
                default:
                    throw new RnBCommon.RnBExceptionOverig("nog niet geïmplementeerd");
            }

            // Runs after every mutation case that does not throw, because most of them replace the
            // entity shown in the detail control.
            SetDetailcontrolApplyMode();
        }

        private void CloseProject(KentalGroepEntity kentallenLijst)
        {
            // Used both by CloseLijst and by the lock handler, which re-adds the list right after
            // closing it.
            ucTree1.DeleteNode(kentallenLijst, true);
            ucList1.Display(ucTree1.SelectedEntity);
            ucDetail1.EntityToUI(ucTree1.SelectedEntity);
        }


        /// <summary>
        /// Detailinformatie bewerken van de huidige entity, (opslaan, ongedaan of kopieren)
        /// </summary>
        /// <param name="editActie">De edit actie.</param>
        private void DoEditActie(enmEditActie editActie)
        {
            EntityBase currentEntity = null;
            enmEditOperationOutcome editOutcome;
            String message;
            switch (editActie)
            {
                case enmEditActie.save:
                    // Takes the entity that the detail control is showing.
                    currentEntity = ucDetail1.GetDisplayEntity(true);  // resultaat bevat recies object dat op UI wordt getoond
                    // The outcome is worked out before Save because a successful LLBLGen save
                    // clears IsNew. Afterwards every entity would look like an update.
                    editOutcome = (currentEntity.IsNew ? enmEditOperationOutcome.InsertPersisted : enmEditOperationOutcome.UpdatePersisted);
                    bool isValid = TaskMuteerData.Save(currentEntity, true, out message);
                    if (isValid)
                    {
                        if (editOutcome == enmEditOperationOutcome.InsertPersisted)
                        {
                            // After an insert the list is refreshed as well so the new item
                            // appears there. After an update only the tree text needs refreshing.
                            ucTree1.UpdateTreeviewItem(currentEntity);
                            ucList1.Display(currentEntity);
                        }
                        else if (editOutcome == enmEditOperationOutcome.UpdatePersisted)
                        {
                            ucTree1.UpdateTreeviewItem(currentEntity);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                        // Cleared only after a successful save. On failure the detail stays dirty,
                        // so the tree stays disabled (see ucDetail1_DirtyChanged) until the user
                        // saves or undoes.
                        ucDetail1.IsDirty = false;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(message, "Opslaan " + ((IGroupChild)currentEntity).UserFriendlyTypeName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    break;
                case enmEditActie.undo:
                    currentEntity = ucDetail1.GetDisplayEntity(false);
                    // An unsaved new entity is undone by removing it from its group's collection
                    // and from the tree. A saved one is refetched from the database instead.
                    if (currentEntity.IsNew)
                    {
                        if (currentEntity is IKentalgroepChild)
                        {
                            TaskMuteerData.RemoveItemFromCollection(((IKentalgroepChild)currentEntity).KentalGroep, currentEntity, false);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                        ucTree1.DeleteNode(currentEntity, true);
                        // The list selection is set to the tree's new selection rather than
                        // redisplayed, so the list keeps its current contents.
                        ucList1.SelectedEntity = ucTree1.SelectedEntity;
                        ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                    }
                    else
                    {
                        // LLBLGen Refetch reloads the stored values and drops unsaved edits before
                        // they are shown again.
                        currentEntity.Refetch();
                        ucDetail1.EntityToUI(currentEntity);
                    }
                    ucDetail1.IsDirty = false;
                    break;
                case enmEditActie.copy:
                    currentEntity = ucDetail1.GetDisplayEntity(false);
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = true;
                    break;
                case enmEditActie.cut:
                    currentEntity = ucDetail1.GetDisplayEntity(false);
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = false;
                    break;
                case enmEditActie.add:
                    currentEntity = ucDetail1.GetDisplayEntity(false);
                    // New adds a kental to the shown group, or to the group that owns the shown
                    // child. For any other entity type nothing happens.
                    if (currentEntity is KentalGroepEntity)
                    {
                        AddKental((KentalGroepEntity)currentEntity);
                    }
                    else if (currentEntity is IKentalgroepChild)
                    {
                        AddKental(((IKentalgroepChild)currentEntity).KentalGroep);
                    }
                    break;
                case enmEditActie.delete:
                    currentEntity = ucDetail1.GetDisplayEntity(false);
                    if (TaskMuteerData.ValidateDeleteEntity(currentEntity, out message))
                    {
                        if (System.Windows.MessageBox.Show("'" + currentEntity.ToString() + "' wordt volledig verwijderd. Dit kan niet worden ongedaan gemaakt.", "Verwijderen item", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                        {
                            // Same steps as DeleteEntity, for the entity in the detail control:
                            // validate, confirm, delete from the group and the database, then let
                            // the list and detail follow the tree.
                            TaskMuteerData.DeleteAndRemoveItemFromCollection(((IKentalgroepChild)currentEntity).KentalGroep, currentEntity, out message);
                            this.ucTree1.DeleteNode(currentEntity, true);
                            ucList1.Display(ucTree1.SelectedEntity);
                            ucDetail1.EntityToUI(ucTree1.SelectedEntity);
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(message, "Verwijderen item", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    }
                    break;
                default:
                    throw new RnBCommon.RnBExceptionOverig("nog niet geïmplementeerd");
            }

        }


        private void AddKental(KentalGroepEntity kentalGroep)
        {
            try
            {
                // Every new kental starts with a fixed name. The tree selects the new node, and
                // the list and detail controls then show it.
                KentalEntity newkental = TaskMuteerData.AddKental(kentalGroep, "Nieuw basiskental");
                this.ucTree1.AddKentalNode(kentalGroep, newkental, true);
                ucList1.Display(ucTree1.SelectedEntity);
                ucDetail1.EntityToUI(ucTree1.SelectedEntity);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Kental via standalone zoekfunctie geselecteerd
        /// </summary>
        private void ucDetail1_KentalSelected(object sender, EventArgs e)
        {
            // The detail control passes the found kental as sender. Setting it on the list lets
            // the list's own selection handling take over.
            this.ucList1.SelectedEntity = ((KentalEntity)sender);
        }
        /// <summary>
        /// Toepassen van het kental is aangevraagd
        /// </summary>
        private void ucDetail1_ApplyKentalRequested(KentalEntity kental)
        {
            //verzendt boodschap naar eventsubscriptors
            ApplyKentalRequestedSTATIC(kental);
            // The window is hidden rather than closed, so the next Show reuses it with its tree
            // and selection.
            Hide();
        }

        private void ucDetail1_DirtyChanged(object sender, EventArgs e)
        {
            // The detail control passes the new dirty state as sender. While it is dirty, the tree
            // is disabled and the list is read-only, so the selection cannot move away from
            // unsaved edits.
            Boolean isDirty = (Boolean)sender;
            ucTree1.IsEnabled = !isDirty;
            ucList1.IsReadOnly = isDirty;
        }
        /// <summary>
        /// verzoek van detailcontrol ter afhandeling van opslaan/ongedaan/toevoegen etc.
        /// </summary>
        /// <param name="editActie">De edit actie.</param>
        private void ucDetail1_EditActieRequested(enmEditActie editActie)
        {
            DoEditActie(editActie);
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The detail control decides every command's availability, so toolbar and keyboard
            // states follow its edit state.
            e.CanExecute = ucDetail1.CanCommandExecute(e.Command);
        }
        /// <summary>
        /// Save, Undo, Delete, Copy and New map onto the edit actions. Any other bound command
        /// throws. The exception is caught below, so it ends in a message box and e.Handled stays
        /// false.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (e.Command == ApplicationCommands.Save)
                {
                    DoEditActie(enmEditActie.save);
                }
                else if (e.Command == ApplicationCommands.Undo)
                {
                    DoEditActie(enmEditActie.undo);
                }
                else if (e.Command == ApplicationCommands.Delete)
                {
                    DoEditActie(enmEditActie.delete);
                }
                else if (e.Command == ApplicationCommands.Copy)
                {
                    DoEditActie(enmEditActie.copy);
                }
                else if (e.Command == ApplicationCommands.New)
                {
                    DoEditActie(enmEditActie.add);
                }
                else
                {
                    throw new System.NotImplementedException();
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TextBoxExOngedaanClick(object sender, RoutedEventArgs e)
        {
            // The undo click only works when the detail control would also allow the Undo command.
            if (ucDetail1.CanCommandExecute(ApplicationCommands.Undo))
            {
                DoEditActie(enmEditActie.undo);
            }
        }

        private void btnBestandsBeheerKentallen_Click(object sender, RoutedEventArgs e)
        {
            // Passes true so the file manager lists the lists already open in this tree.
            OpenFilemanagerRnbK(true);
        }

        //tijdelijk, synchroniseren met IPO-checklist
        private void btnDEBUG_RefreshIPOChecklist_Click(object sender, RoutedEventArgs e)
        {
            // The import is allowed only when the selected group's id string equals the constant
            // in Common.
            if (ucTree1.SelectedKentalgroep.KentalGroepId.ToString() != Common.BASISKENTALLENLIJST_IPO2008_v1)
            {
                MessageBox.Show("Selecteer de ipo-checklist basiskentallennode");
                return;
            }
            TaskImportIPOChecklist task = new TaskImportIPOChecklist();
            // Per its own note, mode 2 both reads and saves the imported data.
            int applyMode = 2; //inlezen en opslaan

            //ms-access
            string startLocation = @"D:\Projects\opdr RnB\Importeren IPO Checklist\"; //acces v2008
            string sourcefile = startLocation + @"dbIPOCL2008GeenWw.mdb";

            // Imports the file into the selected group.
            task.Run(ucTree1.SelectedKentalgroep, sourcefile, applyMode);
        }

        private void ucDetail1_VergrendelingRequested(object sender, EventArgs e)
        {
            try
            {
                // The detail control passes the list to lock or unlock as sender.
                KentalGroepEntity kentallenLijst = (KentalGroepEntity)sender;

                winVergrendeling winVergrendeling = new winVergrendeling();
                winVergrendeling.VergrendelbareEntity = kentallenLijst;
                winVergrendeling.Owner = System.Windows.Application.Current.MainWindow;
                winVergrendeling.ShowDialog();
                if (winVergrendeling.MessageBoxResult == MessageBoxResult.OK)
                {
                    // After OK, a list unlocked for this session only needs its detail
                    // redisplayed. Otherwise the list is removed from the tree and added again so
                    // that it shows its new state.
                    if (kentallenLijst.SessieOntgrendeld == true)
                    {
                        //herdisplay omdat vergrendeld-icon weg is
                        ucDetail1.EntityToUI(kentallenLijst);
                    }
                    else
                    {
                        //wordt afgesloten en opnieuw geladen
                        CloseProject(kentallenLijst);
                        DisplayEntity(kentallenLijst);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }


        //eventhandlers

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The main window is set as owner each time the window is closed or hidden.
            Owner = Application.Current.MainWindow;
            if (ucDetail1.IsDirty)
            {
                // This check comes before the instance check, so a dirty detail control also
                // cancels a close started by CloseForm.
                System.Windows.MessageBox.Show("Afsluiten is niet mogelijk omdat het detailvenster nog in edit-modus verkeert.", "Afsluiten " + this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                e.Cancel = true;
                return;
            }
            // Unless CloseForm closes it, the close is cancelled and the window only hidden, so the
            // instance stays loaded and the next Show call reuses it with its tree and selection intact.
            if (m_winBasisKentalInstance != this)
                return;
            e.Cancel = true;
            this.Hide();
        }

        
    }
}
