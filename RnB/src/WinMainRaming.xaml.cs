/*
 * Runs the main raming window. At load it upgrades settings, sets the culture and the grid
 * licence, and writes default data files. It then starts a background version check and opens the
 * raming picker modally. Three views stay in step: a tree (ucTree1), a list (ucList1) and a detail
 * panel (ucDetail1). Nearly every handler changes data through TaskMuteerData and then pushes the
 * resulting selection into all three. Tree context actions arrive as mutation strings, while
 * detail and keyboard actions go through DoEditActie. Cut, copy and paste share the static
 * RnbEntityClipboard, and applying a kental first works out a price-level correction factor. While
 * the detail panel is dirty, the tree, the menus and closing the window are blocked.
 */
namespace RnB
{
    using ORMKENTALLEN.EntityClasses;
    using ORMRAMING;
    using ORMRAMING.CollectionClasses;
    using ORMRAMING.EntityClasses;
    using RnBCommon;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Resources;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Windows.Markup;
    using Tasks;
    using Xceed.Wpf.DataGrid;

    public partial class WinMainRaming : Window
    {
        public WinMainRaming()
        {
            this.InitializeComponent();
            System.Threading.Thread.Sleep(1500);
        }

        #region Window_Loaded
        /// <summary>
        /// StartUp runs once the window is loaded. Any exception from it, including the licence
        /// failure below, is shown in an error box. The window stays open with whatever StartUp
        /// finished before the failure.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.StartUp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region StartUp
        /// <summary>
        /// The steps run in a fixed order. Settings are upgraded before anything reads them, and
        /// the culture and grid licence are set before a grid control is built. Default data files
        /// are placed before the picker can read them. The picker opens last and is modal, so this
        /// method does not return until the user has picked or cancelled.
        /// </summary>
        private void StartUp()
        {
            // reset user settings als upgrade conditie == true
            if (RnB.Properties.Settings.Default.UpdatenVereist)
            {
                // alleen na een update / nieuwe setup is het statement true.
                RnB.Properties.Settings.Default.Upgrade();
                // Clearing the flag makes Upgrade run only on the start where the flag was set.
                // The change is held in memory here and is not saved by this method.
                RnB.Properties.Settings.Default.UpdatenVereist = false;
            }

            // versienr app ophalen en tonen in titel
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;

            // locale
            FrameworkElement.LanguageProperty.OverrideMetadata(
                   typeof(FrameworkElement),
                   new FrameworkPropertyMetadata(
                       XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));

            // The language override above makes elements created after it format bound numbers and
            // dates with the current Windows culture, instead of WPF's default en-US. The grid
            // licence key is set before the DataGridControl below is constructed.
            try
            {
                Xceed.Wpf.DataGrid.Licenser.LicenseKey = "<XCEED-DATAGRID-LICENSE-KEY>";
            }
            catch (Exception)
            {
                // Any failure is replaced by a fixed message, so the original exception text is
                // lost. Window_Loaded shows that message, and no title, handlers, default files or
                // picker are set up after this point.
                throw new Exception("Fout bij verwerken license key datagrid");
            }

            // we moeten het volgende statement uitvoeren om runtime fouten wegens ontbreken van xceed.wpf.datagrid.dll te voorkomen:
            DataGridControl dataGridControl = new Xceed.Wpf.DataGrid.DataGridControl();

            // switch title-tekst
            foreach (Attribute attr in assembly.GetCustomAttributes(true))
            {
                // If several title attributes were present, the last one would win. The title
                // becomes that text followed by ", versienr: " and Major.Minor.
                if (attr is System.Reflection.AssemblyTitleAttribute)
                {
                    // altijd wel met een AssemblyTitleAttribute.
                    this.Title = ((System.Reflection.AssemblyTitleAttribute)attr).Title + ", versienr: " + string.Format("{0}.{1}", version.Major, version.Minor);
                }
            }

            //  zetten actueel koppelen aan statische events
            WinMainBasiskental.ApplyKentalRequestedSTATIC += new RnBApplyKentalRequested(WinBasiskental_ApplyKentalRequested);

            //  kies UI voor taak-lidcommando's
            TaskBase.UserInformer = new UserInformer(this);

            // The static kental event subscribed above keeps this window reachable from
            // WinMainBasiskental, and TaskBase.UserInformer routes task messages to this window.
            // The TextBoxEx undo event is a routed event, so handling it on the window catches it
            // from any nested text box.
            this.AddHandler(TextBoxEx.OngedaanClickRoutedEvent, new RoutedEventHandler(this.TextBoxExOngedaanClick));

            // focus bij slepen over het venster
            this.DragEnter += WinMainRaming_DragEnter;

            // update nodig? op de achtergrond controleren
            this.KlaarzettenDefaultBestanden();
            {
                // The BackgroundWorker has only a DoWork handler, with no completion or progress
                // handler. CheckForUpdate runs on a pool thread and its only output is a message
                // box, so the picker below opens without waiting for the check.
                BackgroundWorker bgUpdateCheck = new BackgroundWorker();
                bgUpdateCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(CheckForUpdate);
                bgUpdateCheck.RunWorkerAsync();
                // false makes the picker read the default data file, since no raming is open yet
                // at start.
                this.OpenBeheerRamingen(false);
            }
        }

        #endregion
        #region CheckForUpdate
        /// <summary>
        /// Reads the update server's reply and takes the text after the first '|' as a dotted
        /// version. It compares that version field by field with the running assembly's version.
        /// For the running version 2.3.9, the reply "x|2.4.0" triggers the Minor step and
        /// "x|2.3.10" triggers the Build step, while "x|2.3.9" gives no message. Any failure ends
        /// in the empty catch with no message: a timeout, a reply without '|', a non-numeric field,
        /// or too few fields for the comparison reached.
        /// </summary>
        private void CheckForUpdate(object sender, DoWorkEventArgs e)
        {
            WebResponse response = null;
            try
            {
                HttpWebRequest request = HttpWebRequest.Create("http://www.rnb-updates.example/RnB/index.asp?CallId=50") as HttpWebRequest;
                request.Method = "GET";
                // Three seconds bound the wait for a response. After that GetResponse throws, and
                // the catch absorbs it.
                request.Timeout = 3000;
                // The check is plain HTTP to an outside server, so the user's Windows network
                // credentials are not offered with it.
                request.UseDefaultCredentials = false;
                response = request.GetResponse();
                // A ContentLength of -1 (length unknown) or 0 skips the whole comparison, so the
                // reply must carry a length.
                if (response != null && response.ContentLength > 0)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                    string line;
                    string regel = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are joined without separators, so a version split across lines
                        // would be glued together before the split on '|'.
                        regel = regel + line;
                    };
                    // Index 1 is the part between the first and second '|'. Text before the first
                    // '|' is ignored, and a reply without '|' throws here.
                    string regeltjes = regel.Split(new char[] { '|' })[1];
                    string[] regelversie = regeltjes.Split(new char[] { '.' });
                    // Int32.Parse throws on any non-numeric field, such as a trailing space, which
                    // ends the check silently through the catch.
                    int[] versie = Array.ConvertAll<string, int>(regelversie, delegate (string i) { return Int32.Parse(i); });
                    Version mijnversie = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    bool updateNodig = false;
                    // Only three fields are compared, so a fourth (Revision) field is ignored. A
                    // lower server Major ends in the else branch even when its Minor is higher:
                    // server 1.9.0 against 2.0.0 gives no message.
                    if (versie[0] > mijnversie.Major)
                    {
                        updateNodig = true;
                    }
                    else if (versie[0] == mijnversie.Major && versie[1] > mijnversie.Minor)
                    {
                        updateNodig = true;
                    }
                    else if (versie[0] == mijnversie.Major && versie[1] == mijnversie.Minor && versie[2] > mijnversie.Build)
                    {
                        updateNodig = true;
                    }
                    else
                    {
                        updateNodig = false;
                    }
                    if (updateNodig)
                    {
                        MessageBox.Show("Er is een update van deze applicatie beschikbaar. Ga naar de website voor meer informatie en downloads.", "Update beschikbaar", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // geen foutmelding: gewoon klaar
            }
            finally
            {
                // Closing the response releases the connection. The inner catch keeps a failing
                // Close from escaping the worker thread.
                try
                {
                    if (response != null) response.Close();
                }
                catch { }
            }
        }
        #endregion
        #region KlaarzettenDefaultBestanden
        /// <summary>
        /// Each of the two data file settings is checked on its own. When a setting is empty, the
        /// embedded resource named in Common is written into the Documents folder and the setting
        /// is pointed at that file. The setting is saved only when EmitResourceToFile reports
        /// success. A failed write leaves it empty, so the next StartUp tries again.
        /// </summary>
        private void KlaarzettenDefaultBestanden()
        {
            // stel dat er geen kentallenbestand opgegeven is, neem dan het standaard bestand in de mijndocumenten map.
            if (String.IsNullOrEmpty(DBManagerKentallenFile.GetSdfBestandsLocatieEx))
            {
                string docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string bestandspad = System.IO.Path.Combine(docpath, "Standaard kentallenbestand RnB.rnbK");
                RnBCommon.IOController ioController = new RnBCommon.IOController();
                if (ioController.EmitResourceToFile(Common.DEFAULT_KENTALLEN_FILE, bestandspad))
                {
                    DBManagerKentallenFile.SaveSettingEx(bestandspad);
                }
            }
            // stel dat er geen ramingenbestand opgegeven is, neem dan het standaard bestand in de mijndocumenten map.
            if (String.IsNullOrEmpty(DBManagerRamingenFile.GetSdfBestandsLocatieEx))
            {
                // Same steps as for the kentallen file, with its own resource, file name and
                // setting.
                string docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string bestandspad = System.IO.Path.Combine(docpath, "Voorbeeldbestand RnB.rnbR");
                RnBCommon.IOController ioController = new RnBCommon.IOController();
                if (ioController.EmitResourceToFile(Common.DEFAULT_RAMINGEN_FILE, bestandspad))
                {
                    DBManagerRamingenFile.SaveSettingEx(bestandspad);
                }
            }
        }
        #endregion
        #region LoadResourceStream
        /// <summary>
        /// Looks up a compiled WPF resource. These are stored in a resource set named after the
        /// module plus ".g", keyed by lowercase paths with forward slashes. Module "RnB.exe" with
        /// resId "Data\\File.rnbK" gives set "RnB.g" and key "data/file.rnbk". The as-cast returns
        /// null when the object found is not a Stream.
        /// </summary>
        private static Stream LoadResourceStream(System.Reflection.Assembly assembly, string resId)
        {
            // http://stackoverflow.com/questions/558237/cant-open-embedded-file-assembly-referenced-etc/558247#558247
            string name = System.IO.Path.GetFileNameWithoutExtension(assembly.ManifestModule.Name) + ".g";
            ResourceManager rm = new ResourceManager(name, assembly);
            return rm.GetObject(resId.ToLower().Replace('\\', '/')) as Stream;
        }
        #endregion 
     
        #region OpenBeheerRamingen
        /// <summary>
        /// Shows the raming picker modally. With the flag set, the picker is filled from the
        /// ramingen already open in the tree (GetGeopendeRamingen); without it, the picker fetches
        /// from the default data file itself. On OK the chosen id is loaded and displayed. On
        /// cancel the method returns before the wait cursor is switched off.
        /// </summary>
        private void OpenBeheerRamingen(bool excludeReedsGeopendeRamingen)
        {
            FilemanagerRnbR f = new FilemanagerRnbR();
            // Making the main window the owner keeps the dialog above it and ties the dialog's
            // lifetime to it.
            f.Owner = App.Current.MainWindow;
            if (excludeReedsGeopendeRamingen)
            {
                f.EntityToUI(this.ucTree1.GetGeopendeRamingen(), f.lvwEntities);
            }
            else
            {
                f.FetchFromDefaultDatafile_And_EntityToUI();
            }
            f.ShowDialog();
            if (f.MessageBoxResult == MessageBoxResult.OK)
            {
                // SelectedEntityId is only read after ShowDialog has returned, so the picker is
                // already closed when loading starts.
                this.DisplayEntity(f.SelectedEntityId);
            }
            else
            {
                // gebruiker heeft niets geselecteerd maar op "Cancel" geklikt
                return;
            }
            RnbCursor.WaitOff(this);
        }
        #endregion
        #region DisplayEntity
        /// <summary>
        /// Creates an entity that holds only the key and hands it to TaskDeepFetchRaming. The
        /// callback captures the same object, so whatever the task fills into it is what gets
        /// displayed.
        /// </summary>
        private void DisplayEntity(Guid ramingId)
        {
            KostenGroepEntity raming = new KostenGroepEntity(ramingId);
            // The window's Dispatcher is passed to the task, and the callback still marshals
            // through DisplayRamingMainThread. It therefore works whichever thread calls it.
            TaskDeepFetchRaming task = new TaskDeepFetchRaming(true, delegate(bool ok)
            {
                this.DisplayRamingMainThread(raming);
            }, this.Dispatcher);
            task.Run(raming);
        }
        #endregion
        #region DisplayRamingMainThread
        private void DisplayRamingMainThread(KostenGroepEntity raming)
        {
            // Invoke is synchronous, so the calling thread waits until the tree, list and detail
            // view are filled.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate()
            {
                // crossthread-vrij, dus nu in main thread beelden
                // eerst de ramingbestanden updaten indien nodig
                DBManagerRamingenFile.VerifyAndUpdate(raming);

                // verder met tonen nav inladen
                this.ucTree1.DisplayEntity(raming);
                // ExpandTree runs after DisplayEntity so that the freshly built nodes exist when
                // they are expanded.
                this.ucTree1.ExpandTree(-1, true);
                // List and detail are both filled with the raming itself, not with the tree's
                // selection.
                this.ucList1.Display(raming);
                this.ucDetail1.EntityToUI(raming);
            });

        }
        #endregion

        #region Hoofmenu Visiblity
        /// <summary>
        /// Menu items are told apart by header text for close and help, and by reference for the
        /// raming picker. Editing a header in the markup therefore changes which branch runs.
        /// Afsluiten closes only the windows that are active at that moment, and the main window's
        /// Closing handler can still cancel its own close.
        /// </summary>
        private void HoofdmenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem hoofdmenu = (MenuItem)sender;
                if (hoofdmenu.Header.ToString() == "Afsluiten")
                {
                    foreach (Window f in App.Current.Windows)
                    {
                        // actieve vensters sluiten
                        if (f.IsActive)
                        {
                            f.Close();
                        }
                    }
                }
                else if (hoofdmenu == this.mnuBtnBeheerRamingen)
                {
                    this.OpenBeheerRamingen(true);
                }
                else if (hoofdmenu.Header.ToString() == "Help")
                {
                    // Help toont het infovenster met de website van de applicatie.
                    this.btnShowAbout_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    

        #region Button Handlers


        #region btnBasisKentallen_Click : Opstarten Basiskentallen vanuit Button op Hoofdscherm
        /// <summary>
        /// WinMainBasiskental.Show is static. The wait cursor wraps the call and is reset in
        /// finally, also when opening fails.
        /// </summary>
        private void btnBasisKentallen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RnbCursor.WaitOn(this);
                WinMainBasiskental.Show(false, null);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                RnbCursor.WaitOff(this);
            }
        }
        #endregion
        #region btnBeheerRamingen_Click
        private void btnBeheerRamingen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When ramingen are already open, the picker is filled from those; when none are
                // open, it reads the default data file instead.
                bool excludeReedsGeopendeRamingen = this.ucTree1.GetGeopendeRamingen().Count > 0;
                this.OpenBeheerRamingen(excludeReedsGeopendeRamingen);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Custom Events


        #region ucList1_SelectedEntityChangedByUI 
        /// <summary>
        /// Keeps the tree in step with navigation in the list. For a KostenPeriode the tree selects
        /// its KostenPost, and posts and groups are selected directly. Other types leave the tree
        /// as it is. The detail view always shows the entity picked in the list, so for a period
        /// the detail differs from the tree's selection.
        /// </summary>
        private void ucList1_SelectedEntityChangedByUI(EntityBase entity)
        {
            // Tijdens het navigeren mbv uc_list moeten we in uc_tree dezelfde entity selecteren.
            if (entity is KostenPeriodeEntity)
            {
                this.ucTree1.SelectEntity(((KostenPeriodeEntity)entity).KostenPost);
            }
            else if (entity is KostenPostEntity)
            {
                this.ucTree1.SelectEntity(entity);
            }
            else if (entity is KostenGroepEntity)
            {
                this.ucTree1.SelectEntity(entity);
            }
            this.ucDetail1.EntityToUI(entity);
        }
        #endregion

        #region ucList1_KostengroepDrillDownRequested
        /// <summary>
        /// Unlike a plain selection, a drill-down also rebuilds the list around the entity, so the
        /// list then shows that group's rows.
        /// </summary>
        private void ucList1_KostengroepDrillDownRequested(EntityBase entity)
        {
            // Tijdens het navigeren mbv uc_list 'child' naar 'parent' doen we de volgende dingen:
            // 1. entity selecteren in treeview
            // 2. datadetails erbij tonen
            // 3. lvw hierna t.a.v. de grid-rows terug opbouwen
            this.ucTree1.SelectEntity(entity);
            this.ucDetail1.EntityToUI(entity);
            this.ucList1.Display(entity);
        }
        #endregion


        #region ucTree1_SelectedEntityChangedByUI
        /// <summary>
        /// A tree selection drives the other two views; the tree itself is not touched here.
        /// </summary>
        private void ucTree1_SelectedEntityChangedByUI(EntityBase entity)
        {
            this.ucList1.Display(entity);
            this.ucDetail1.EntityToUI(entity);
        }
        #endregion
        #region ucTree1_MutatieRequested
        /// <summary>
        /// Dispatches tree context actions by name. objBaseKostengroep is cast to KostenGroepEntity
        /// before the switch, so every mutation needs a KostenGroepEntity or null there.
        /// currentEntity is only used by Cut, Copy and the paste error text. Most branches change
        /// data through TaskMuteerData, add or change the tree node, then show the tree's current
        /// selection in list and detail. An unknown name throws RnBExceptionOverig.
        /// </summary>
        private void ucTree1_MutatieRequested(string mutation, EntityBase objBaseKostengroep, EntityBase currentEntity)
        {
            KostenGroepEntity huidigeKostengroep = (KostenGroepEntity)objBaseKostengroep;
            string omschrijving = "";
            switch (mutation)
            {

                #region LoadRaming
                case "LoadRaming":
                    // Opens the picker filled with the ramingen already open, as the picker button
                    // does when one is open.
                    this.OpenBeheerRamingen(true);
                    break;
                #endregion
                #region CloseRaming
                case "CloseRaming":
                    // The group that GetProject returns for the clicked group is the one passed
                    // on, so CloseRaming removes that node and not necessarily the clicked one.
                    KostenGroepEntity project = huidigeKostengroep.GetProject();
                    this.CloseRaming(project);
                    break;
                #endregion
                #region AddRaming
                case "AddRaming":
                    // The dialog supplies NaamProject, KostengroepType and JaarPrijspeil. A new
                    // raming has no parent (null) and is saved immediately. Its tree node is added
                    // only after a successful save. A failed save adds nothing to the tree and
                    // shows the error text with the entity's type name.
                    winAddNewRaming w = new winAddNewRaming();
                    w.Owner = System.Windows.Application.Current.MainWindow;
                    w.ShowDialog();
                    if (w.MessageBoxResult == MessageBoxResult.OK)
                    {
                        KostenGroepEntity kostengroep = TaskMuteerData.AddKostenGroep(null, w.NaamProject, w.KostengroepType, w.JaarPrijspeil);
                        string errorString;
                        bool success = TaskMuteerData.Save(kostengroep, true, out errorString);
                        if (success)
                        {
                            this.ucTree1.AddKostenGroepNode(null, kostengroep, true);
                            ucList1.Display(this.ucTree1.SelectedEntity);
                            ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                        }
                        else
                        {
                            MessageBox.Show(errorString, "Opslaan " + kostengroep.UserFriendlyTypeName + " mislukt.", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    break;
                #endregion
                #region AddKostenGroep
                case "AddKostenGroep":
                    omschrijving = "Nieuwe kostengroep";
                    
                    // A new child kostengroep is a plain subgroup (not a raming), has no price level
                    // of its own, and is not saved here.
                    KostenGroepEntity child = TaskMuteerData.AddKostenGroep(huidigeKostengroep, omschrijving, enmKostenGroepType.kostengroep, null);
                    
                    // After the node is added, list and detail follow the tree's SelectedEntity,
                    // whatever the tree has selected at that point.
                    this.ucTree1.AddKostenGroepNode2(huidigeKostengroep, child, true);
                    ucList1.Display(this.ucTree1.SelectedEntity);
                    ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    break;
                #endregion
                #region AddKostenPost
                case "AddKostenPost":
                    AddKostenPost(huidigeKostengroep);
                    break;
                #endregion
                #region AddKostenPostAggr
                case "AddKostenPostAggr":
                    omschrijving = "Nieuwe aggregatiepost";
                    try
                    {
                        // Same pattern as a standard post but with the aggregatiePost type. The
                        // catch only rethrows, so errors reach whoever raised the tree event.
                        KostenPostEntity child2 = TaskMuteerData.AddKostenpost(huidigeKostengroep, omschrijving, enmKostenpostType.aggregatiePost);
                        this.ucTree1.AddKostenpostNode(huidigeKostengroep, child2, true);
                        ucList1.Display(this.ucTree1.SelectedEntity);
                        ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                    break;
                #endregion
                #region AddKostenPostNCW
                case "AddKostenPostNCW":
                    omschrijving = "risico";
                    try
                    {
                        // An ncwPost starts with the description "risico" instead of a "Nieuwe
                        // ..." text.
                        KostenPostEntity child3 = TaskMuteerData.AddKostenpost(huidigeKostengroep, omschrijving, enmKostenpostType.ncwPost);
                        this.ucTree1.AddKostenpostNode(huidigeKostengroep, child3, true);
                        ucList1.Display(this.ucTree1.SelectedEntity);
                        ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                    break;
                #endregion
                #region AddSettingFasering
                case "AddSettingFasering":
                    try
                    {
                        // The new fasering setting is created under the group and gets a tree
                        // node. List and detail then show the tree's SelectedEntity. Nothing is
                        // saved in this branch.
                        SettingFaseringEntity settingFasering = TaskMuteerData.AddSettingFasering(huidigeKostengroep); 
                        this.ucTree1.AddSettingFaseringNode(huidigeKostengroep, settingFasering);
                        ucList1.Display(this.ucTree1.SelectedEntity);
                        ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    }
                    catch (System.Exception)
                    {
                        throw;
                    }
                    break;
                #endregion
                #region Cut
                case "Cut":
                    // Cut and Copy only record the entity and the mode in the static clipboard,
                    // and nothing changes until Paste. The clipboard holds the live object, so
                    // edits made to it before pasting are part of what gets cloned.
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = false;
                    break;
                #endregion
                #region Copy
                case "Copy":
                    RnbEntityClipboard.EntityOnClipboard = currentEntity;
                    RnbEntityClipboard.Copy = true;
                    break;
                #endregion
                #region Paste
                case "Paste":
                    #region PasteKostenGroep
                    // Paste branches on the type of the clipboard entity. In copy mode each branch
                    // clones the entity and attaches the clone to huidigeKostengroep. A refusal
                    // shows a message and ends without changing data. A break inside a branch
                    // leaves the switch and also skips the shared list and detail refresh at the
                    // end.
                    if (RnbEntityClipboard.EntityOnClipboard is KostenGroepEntity)
                    {
                        KostenGroepEntity kostenGroepToPaste = (KostenGroepEntity)RnbEntityClipboard.EntityOnClipboard;

                        // A cut raming is refused with a message. A copied raming goes on to the
                        // same validation as any group.
                        if (kostenGroepToPaste.IsProject && !(RnbEntityClipboard.Copy))
                        {
                            MessageBox.Show("Ramingen kunnen niet verplaatst worden in deze versie van het rekenmodel.", "Verplaatsen raming", MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        }
                        else
                        {
                            // Validation walks every post in the copied group and in all its
                            // sub-groups. The first phased post whose fasering differs from the
                            // target's stops the paste, after one warning.
                            if (ValidateKostengroepPaste(huidigeKostengroep, kostenGroepToPaste))
                            {
                                // kopie van de kostengroep aan de doelkostengroep toevoegen
                                if (RnbEntityClipboard.Copy)
                                {
                                    // AppendClone returns the new copy. Reassigning the local
                                    // variable makes the tree receive the clone, not the source
                                    // group.
                                    kostenGroepToPaste = kostenGroepToPaste.AppendClone(huidigeKostengroep, true);
                                }
                                else
                                {
                                    // verplaatsen
                                    throw new NotImplementedException();
                                }

                                // de kopie aan de UI toevoegen.
                                this.ucTree1.AddKostenGroepNode2(huidigeKostengroep, kostenGroepToPaste, true);
                            }
                        }
                    }
                    #endregion
                    #region PasteKostenPost
                    else if (RnbEntityClipboard.EntityOnClipboard is KostenPostEntity)
                    {
                        KostenPostEntity kostenPostToPaste = (KostenPostEntity)RnbEntityClipboard.EntityOnClipboard;
                        // A single post goes through the same fasering check used for a group's
                        // posts.
                        if (ValidateKostenpostPaste(huidigeKostengroep, kostenPostToPaste))
                        {
                            // We need to make a clone of the kostenpost.
                            if (RnbEntityClipboard.Copy)
                            {
                                // The clone is added to the target group through TaskMuteerData
                                // before it gets its own tree node.
                                kostenPostToPaste = kostenPostToPaste.GetClone(null, true);
                                TaskMuteerData.AddKostenpost(huidigeKostengroep, kostenPostToPaste);
                            }
                            else
                            {
                                // verplaatsen
                                throw new NotImplementedException();
                            }

                            // de kopie aan de UI toevoegen.
                            this.ucTree1.AddKostenpostNode(huidigeKostengroep, kostenPostToPaste, true);
                        }
                    }
                    #endregion
                    #region PasteSettingFasering
                    else if (RnbEntityClipboard.EntityOnClipboard is SettingFaseringEntity)
                    {
                        SettingFaseringEntity settingFaseringToPaste = (SettingFaseringEntity)RnbEntityClipboard.EntityOnClipboard;
                        // A group takes at most one fasering setting by paste. Pasting is refused
                        // when one already exists. It is also refused when any post in the group
                        // or below it already points to another fasering setting.
                        if (huidigeKostengroep.SettingFasering.Count > 0)
                        {
                            MessageBox.Show("De faseringsinstelling kan niet geplakt worden naar kostengroep '" + huidigeKostengroep.Naam + "' want deze kostengroep bevat al een faseringsinstelling.",
                                "Plakken instelling fasering", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else if (huidigeKostengroep.BevatFaseAfhankelijkeKostenposten())
                        {
                            MessageBox.Show("De faseringsinstelling kan niet geplakt worden naar kostengroep '" + huidigeKostengroep.Naam + "' want deze kostengroep \n (of onderliggende kostengroepen) bevat een of meer kostenposten die reeds verwijzen naar een ándere faseringsinstelling.",
                                "Plakken instelling fasering", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            // We need to make a clone of the settingfasering.
                            if (RnbEntityClipboard.Copy)
                            {
                                // The clone gets the target's key before it joins the collection.
                                // Nothing is saved in this branch.
                                settingFaseringToPaste = settingFaseringToPaste.GetClone();

                                // Now attach to the huidigeKostengroep
                                settingFaseringToPaste.KostenGroepId = huidigeKostengroep.KostenGroepId;
                                huidigeKostengroep.SettingFasering.Add(settingFaseringToPaste);
                            }
                            else
                            {
                                // verplaatsen
                                throw new NotImplementedException();
                            }

                            // We need to add the clone to the UI. 
                            this.ucTree1.AddSettingFaseringNode(huidigeKostengroep, settingFaseringToPaste);
                        }
                    }
                    #endregion
                    #region PasteSettingFinancieel
                    else if (RnbEntityClipboard.EntityOnClipboard is SettingFinancieelEntity)
                    {
                        // A financial setting is pasted only on a raming (IsProject) and replaces
                        // the one already there. The clone is made before the IsProject check, so
                        // a refused paste simply drops it.
                        SettingFinancieelEntity settingFinancieelToPaste = (SettingFinancieelEntity)RnbEntityClipboard.EntityOnClipboard;
                        SettingFinancieelEntity previousSettingFinancieel = null;
                        SettingFinancieelEntity nieuweSettingFinancieel = null;

                        if (RnbEntityClipboard.Copy)
                        {
                            // We need to make a clone of the settingfinancieel.
                            nieuweSettingFinancieel = settingFinancieelToPaste.GetClone();
                        }
                        else
                        {
                            // verplaatsen
                            throw new NotImplementedException();
                        }
                        if (!huidigeKostengroep.IsProject)
                        {
                            throw new RnBCommon.RnBExceptionOverig("Plakken kan alleen op ramingniveau");
                        }

                        // Pasting onto the raming whose first setting is that same entity does
                        // nothing at all, not even the shared refresh after the branches.
                        if (huidigeKostengroep.SettingFinancieel.Count == 0 || huidigeKostengroep.SettingFinancieel[0] != settingFinancieelToPaste)
                        {
                            // With one existing setting the user must confirm the overwrite.
                            // Cancel leaves the switch before any data changes.
                            if (huidigeKostengroep.SettingFinancieel.Count == 1)
                            {
                                previousSettingFinancieel = huidigeKostengroep.SettingFinancieel[0];
                                MessageBoxResult message1 = MessageBox.Show("De bestaande instelling wordt overschreven", "Plakken instellingen financieel", MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                                if (message1 != MessageBoxResult.OK)
                                {
                                    break;
                                }
                            }
                            // The order is fixed. The clone joins the collection and takes over
                            // the old tree item before the old setting is deleted, and the clone
                            // is saved last. If deleting the old setting fails, its error is shown
                            // and the save and refresh are skipped.
                            nieuweSettingFinancieel.KostenGroepId = huidigeKostengroep.KostenGroepId;
                            huidigeKostengroep.SettingFinancieel.Add(nieuweSettingFinancieel);
                            if (previousSettingFinancieel == null)
                            {
                                this.ucTree1.AddSettingFinancieelNode(huidigeKostengroep, nieuweSettingFinancieel);
                            }
                            else
                            {
                                this.ucTree1.ChangeTreeviewItem(previousSettingFinancieel, null, nieuweSettingFinancieel, null);
                                string errorString;
                                if (!TaskMuteerData.DeleteAndRemoveItemFromCollection(huidigeKostengroep, previousSettingFinancieel, out errorString))
                                {
                                    MessageBox.Show("Fout: " + errorString, "Plakken instellingen financieel", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                }
                            }
                            string errorString2;
                            // A failed save is reported, but the views are still moved to the new
                            // setting.
                            if (!TaskMuteerData.Save(nieuweSettingFinancieel, true, out errorString2))
                            {
                                MessageBox.Show("Fout: " + errorString2, "Plakken instellingen financieel", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            if (this.ucTree1.SelectedEntity != nieuweSettingFinancieel)
                            {
                                this.ucTree1.SelectEntity(nieuweSettingFinancieel);
                            }
                            this.ucList1.Display(nieuweSettingFinancieel);
                            this.ucDetail1.EntityToUI(nieuweSettingFinancieel);
                        }
                    }
                    #endregion
                    #region PasteSettingAlgemeen
                    else if (RnbEntityClipboard.EntityOnClipboard is SettingAlgemeenEntity)
                    {
                        // Same replace flow as the financial setting, applied to SettingAlgemeen.
                        // It works on ramingen only and asks for confirmation when a setting
                        // exists. The tree item is swapped, the old setting is deleted, and the
                        // clone is saved.
                        SettingAlgemeenEntity settingAlgemeenToPaste = (SettingAlgemeenEntity)RnbEntityClipboard.EntityOnClipboard;
                        SettingAlgemeenEntity previousSettingAlgemeen = null;
                        SettingAlgemeenEntity nieuweSettingAlgemeen = null;

                        if (RnbEntityClipboard.Copy)
                        {
                            // We need to make a clone of the settingalgemeen.
                            nieuweSettingAlgemeen = settingAlgemeenToPaste.GetClone();
                        }
                        else
                        {
                            // verplaatsen
                            throw new NotImplementedException();
                        }

                        if (!huidigeKostengroep.IsProject)
                        {
                            throw new RnBCommon.RnBExceptionOverig("Plakken kan alleen op ramingniveau");
                        }

                        if (huidigeKostengroep.SettingAlgemeen.Count == 0 || huidigeKostengroep.SettingAlgemeen[0] != settingAlgemeenToPaste)
                        {
                            if (huidigeKostengroep.SettingAlgemeen.Count == 1)
                            {
                                previousSettingAlgemeen = huidigeKostengroep.SettingAlgemeen[0];
                                MessageBoxResult message1 = MessageBox.Show("De bestaande instelling wordt overschreven", "Plakken instellingen algemeen", MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                                if (message1 != MessageBoxResult.OK)
                                {
                                    break;
                                }
                            }
                            nieuweSettingAlgemeen.KostenGroepId = huidigeKostengroep.KostenGroepId;
                            huidigeKostengroep.SettingAlgemeen.Add(nieuweSettingAlgemeen);
                            if (previousSettingAlgemeen == null)
                            {
                                this.ucTree1.AddSettingAlgemeenNode(huidigeKostengroep, nieuweSettingAlgemeen);
                            }
                            else
                            {
                                this.ucTree1.ChangeTreeviewItem(previousSettingAlgemeen, null, nieuweSettingAlgemeen, null);
                                string errorString;
                                if (!TaskMuteerData.DeleteAndRemoveItemFromCollection(huidigeKostengroep, previousSettingAlgemeen, out errorString))
                                {
                                    MessageBox.Show("Fout: " + errorString, "Plakken instellingen algemeen", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    break;
                                }
                            }
                            string errorString2;
                            if (!TaskMuteerData.Save(nieuweSettingAlgemeen, true, out errorString2))
                            {
                                MessageBox.Show("Fout: " + errorString2, "Plakken instellingen algemeen", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            if (this.ucTree1.SelectedEntity != nieuweSettingAlgemeen)
                            {
                                this.ucTree1.SelectEntity(nieuweSettingAlgemeen);
                            }
                            this.ucList1.Display(nieuweSettingAlgemeen);
                            this.ucDetail1.EntityToUI(nieuweSettingAlgemeen);
                        }
                    }
                    #endregion
                    #region PasteError
                    else
                    {
                        // Any other clipboard content throws, including an empty clipboard,
                        // because null fails every is-check. The message names currentEntity, not
                        // the clipboard entity.
                        throw new RnBCommon.RnBExceptionOverig("onbekende conditie mbt " + currentEntity);
                    }
                    #endregion

                    // Shared refresh after every paste branch that did not break out early,
                    // including the financial and general settings after their own refresh.
                    this.ucList1.Display(this.ucTree1.SelectedEntity);
                    this.ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    break;
                #endregion
                #region Delete
                case "Delete":
                    // Delete ignores currentEntity. It deletes whatever the detail view shows,
                    // through the same path as the Delete command.
                    this.DoEditActie(enmEditActie.delete);
                    break;
                #endregion
                #region ThrowError
                default:
                    throw new RnBCommon.RnBExceptionOverig("nog niet geïmplementeerd");
                #endregion
            }
        }

        /// <summary>
        /// Removes the raming's node from the tree. List and detail then show whatever the tree has
        /// selected afterwards.
        /// </summary>
        private void CloseRaming(KostenGroepEntity raming)
        {
            ucTree1.DeleteNode(raming, true);
            ucList1.Display(this.ucTree1.SelectedEntity);
            ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
        }
        #endregion


        #region Clipboard

        #region ValidateKostengroepPaste

        /// <summary>
        /// Checks if there are FaseGefaseerd kostenposts that might not be pasted to the targetKostenGroep
        /// </summary>
        /// <returns></returns>
        private bool ValidateKostengroepPaste(KostenGroepEntity targetKostenGroep, KostenGroepEntity kostenGroepToPaste)
        {
            // A raming pasted with no target group has nothing to compare fasering against, so it
            // passes unchecked.
            if (kostenGroepToPaste.IsProject && targetKostenGroep == null)
            {
                return true;
            }
            
            // check kostenposten eerst
            foreach (KostenPostEntity kp in kostenGroepToPaste.KostenPost)
            {
                if (!ValidateKostenpostPaste(targetKostenGroep, kp))
                {
                    return false;
                }
            }
            // recursieve controle
            foreach (KostenGroepEntity sub in kostenGroepToPaste.KostenGroepChildren)
            {
                // The recursion covers every descendant group, each compared against the same
                // target group rather than against its own parent.
                if (!ValidateKostengroepPaste(targetKostenGroep, sub))
                {
                    return false;
                }
            }

            // algemeen: klaar 
            return true;
        }

        #endregion
        #region ValidateKostenpostPaste

        /// <summary>
        /// Checks if the kostenpost can be pasted to the targetKostenGroep. Only FaseGefaseerd kostenposts need validation.
        /// </summary>
        /// <param name="targetKostenGroep"></param>
        /// <param name="kostenPostToPaste"></param>
        /// <returns></returns>
        private bool ValidateKostenpostPaste(KostenGroepEntity targetKostenGroep, KostenPostEntity kostenPostToPaste)
        {
            // Non-phased posts always pass. A phased post passes only when
            // GetSettingFaseringConcreet returns the same setting for the post and for the target
            // group. On failure a warning names both sides: the post, the target's full name in
            // capitals, and the two settings.
            bool result = false;

            // default value gaat alleen over non-FaseGefaseerd kostenposts, dit gaat altijd goed.
            if (!kostenPostToPaste.IsGefaseerd)
            {
                result = true;
            }          
            else {
                result = (kostenPostToPaste.GetSettingFaseringConcreet() == targetKostenGroep.GetSettingFaseringConcreet());
            }
            if (!result)
            {
                string msg = string.Format("Gefaseerde kostenpost '{0}' kan niet toegekend worden aan kostengroep '{1}'." +
                    "\n\nOorzaak: verschillende faseringsinstellingen: \n\n" +
                    "Kostenpost '{0}' is gefaseerd o.b.v. '{2}', terwijl kostengroep '{1}' een andere faseringsinstelling gebruikt, " +
                    "nl: '{3}'.", kostenPostToPaste, targetKostenGroep.GetFullName().ToUpper(), kostenPostToPaste.GetSettingFaseringConcreet().ToString(), 
                    targetKostenGroep.GetSettingFaseringConcreet().ToString());
                MessageBox.Show(msg, "Valideren fasering", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return result;
        }
        #endregion

        #endregion
        #region AddKostenPost
        /// <summary>
        /// Adds a post of type standaardPost named "Nieuwe kostenpost" and gives it a tree node.
        /// List and detail then show the tree's SelectedEntity. The post is not saved here. Both
        /// the tree action and the add command come here.
        /// </summary>
        private void AddKostenPost(KostenGroepEntity kostenGroep)
        {
            try
            {
                KostenPostEntity kp = TaskMuteerData.AddKostenpost(kostenGroep, "Nieuwe kostenpost", enmKostenpostType.standaardPost);
                this.ucTree1.AddKostenpostNode(kostenGroep, kp, true);
                ucList1.Display(this.ucTree1.SelectedEntity);
                ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        #endregion
        #region Detailview
        /// <summary>
        /// The event's sender is the raming itself. After RamingMaakComplex the raming is closed
        /// and fetched again by its id, so tree, list and detail are rebuilt from the reloaded
        /// data.
        /// </summary>
        private void ucDetail1_KostengroepTypeComplexRequested(object sender, EventArgs e)
        {
            KostenGroepEntity raming = (KostenGroepEntity)sender;
            TaskMuteerData.RamingMaakComplex(raming);
            this.CloseRaming(raming);
            this.DisplayEntity(raming.KostenGroepId);
        }
        #endregion
        #region ucDetail1_VergrendelingRequested
        /// <summary>
        /// Sender is the raming, and the lock dialog works on it directly. After OK, an unlocked
        /// session (SessieOntgrendeld) only redraws the detail view. Otherwise the raming is closed
        /// and loaded again by id, so every view reflects its new state. Cancel changes nothing
        /// here.
        /// </summary>
        private void ucDetail1_VergrendelingRequested(object sender, EventArgs e)
        {
            KostenGroepEntity raming = (KostenGroepEntity)sender;
            winVergrendeling w = new winVergrendeling();
            w.VergrendelbareEntity = raming;
            w.Owner = System.Windows.Application.Current.MainWindow;
            w.ShowDialog();
            if (w.MessageBoxResult == System.Windows.MessageBoxResult.OK)
            {
                if (raming.SessieOntgrendeld)
                {
                    ucDetail1.EntityToUI(raming);
                }
                else
                {
                    this.CloseRaming(raming);
                    this.DisplayEntity(raming.KostenGroepId);
                }
            }
        }
        #endregion
        #region ucDetail1_EditActieRequested
        private void ucDetail1_EditActieRequested(RnBCommon.enmEditActie editActie)
        {
            this.DoEditActie(editActie);
        }
        #endregion
        #region ucDetail1_KostenperiodeSelected
        private void ucDetail1_KostenperiodeSelected(object sender, EventArgs e)
        {
            // The sender carries the period. Setting it as the list's selection lets the list
            // follow a period chosen in the detail view.
            this.ucList1.SelectedEntity = (KostenPeriodeEntity)sender;
        }
        #endregion

        #region ucDetail1_DirtyChanged
        /// <summary>
        /// The event passes the new dirty flag as a boxed bool in sender. While the detail is
        /// dirty, the tree, main menu and button bar are disabled and the list is read-only, so the
        /// user cannot move away from unsaved edits. Window_Closing blocks closing for the same
        /// reason.
        /// </summary>
        private void ucDetail1_DirtyChanged(object sender, EventArgs e)
        {
            bool isDirty = (bool)sender;
            this.ucTree1.IsEnabled = !isDirty;
            this.ucList1.IsReadOnly = isDirty;

            // Hoofdmenu en buttonbar staan ook uit als details dirty is.
            this.mnuMainVenstermenu.IsEnabled = !isDirty;
            this.mnuMainButtonbar.IsEnabled = !isDirty;
        }
        #endregion
        #region ucDetail1_EntityLoaded
        private void ucDetail1_EntityLoaded(object sender, EventArgs e)
        {
            // A null sender is ignored. The raming is found through the period's post, or through
            // IKostengroepChild. UIMain uses it to decide whether btnGevAna is visible. Any other
            // entity type throws.
            EntityBase entity = (EntityBase)sender;

            if (entity != null)
            {
                KostenGroepEntity project = null;
                if (entity is KostenPeriodeEntity)
                {
                    bool projectVergrendeld = ((KostenPeriodeEntity)entity).KostenPost.GetProject().IsVergrendeld;
                    project = ((KostenPeriodeEntity)entity).KostenPost.GetProject();
                }
                else if (entity is IKostengroepChild)
                {
                    bool projectVergrendeld = ((IKostengroepChild)entity).GetProject().IsVergrendeld;
                    project = ((IKostengroepChild)entity).GetProject();
                }
                else
                {
                    throw new NotImplementedException();
                }

                Visibility visi = UIMain.GetComplexEenvoudigVisibility(project);
                this.btnBasisKentallen.Visibility = Visibility.Visible;     // altijd zichtbaar
                this.btnGevAna.Visibility = visi;
            }
        }
        #endregion

        #region DoEditActie
        /// <summary>
        /// Central edit handler, reached from detail events, keyboard commands, the tree's Delete
        /// mutation and the TextBoxEx undo button. Each branch takes its entity from
        /// ucDetail1.GetDisplayEntity: save passes true, every other action false.
        /// </summary>
        private void DoEditActie(enmEditActie editActie)
        {
            EntityBase entity = null;
            switch (editActie)
            {
                case enmEditActie.save:
                    entity = this.ucDetail1.GetDisplayEntity(true);
                    // IsNew is read before Save, so the outcome reflects the state the entity had
                    // when the save was requested.
                    enmEditOperationOutcome editOutcome = (entity.IsNew ? enmEditOperationOutcome.InsertPersisted : enmEditOperationOutcome.UpdatePersisted);

                    // entity opslaan.
                    string errorString;
                    // On failure the detail view stays dirty and the error is shown with the
                    // entity's type name. The IGroupChild cast expects every saved entity to
                    // implement it.
                    bool success = TaskMuteerData.Save(entity, true, out errorString);
                    if (success)
                    {
                        if (editOutcome == enmEditOperationOutcome.InsertPersisted)
                        {
                            // Entity insert gelukt dus nav opnieuw opbouwen.
                            this.ucTree1.UpdateTreeviewItem(entity);
                            ucList1.Display(entity);
                        }
                        else if (editOutcome == enmEditOperationOutcome.UpdatePersisted)
                        {
                            // Entity Update gelukt
                            this.ucTree1.UpdateTreeviewItem(entity);
                            ucList1.Display(entity);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                        this.ucDetail1.IsDirty = false;
                        entity.Refetch();
                        this.ucDetail1.EntityToUI(entity);
                    }
                    else
                    {
                        MessageBox.Show(errorString, "Opslaan " + ((IGroupChild)entity).UserFriendlyTypeName, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    break;

                case enmEditActie.undo:
                    entity = this.ucDetail1.GetDisplayEntity(false);

                    // For a post, PullALLPeriodeFromKostenperiodeRET runs first, for new and
                    // existing posts alike.
                    if (entity is KostenPostEntity) 
                    {
                      TaskMuteerData.PullALLPeriodeFromKostenperiodeRET((KostenPostEntity)entity);
                    }

                    // Undo on a never-saved entity removes it instead of reloading it. It leaves
                    // its parent collection, either a kostengroep or a kentalgroep, and its tree
                    // node is deleted. List and detail then move to the tree's current selection.
                    if (entity.IsNew)
                    {
                        if (entity is IKostengroepChild)
                        {
                            TaskMuteerData.RemoveItemFromCollection(((IKostengroepChild)entity).KostenGroep, entity, false);
                        }
                        else if(entity is ORMKENTALLEN.IKentalgroepChild)
                        {
                            TaskMuteerData.RemoveItemFromCollection(((ORMKENTALLEN.IKentalgroepChild)entity).KentalGroep, entity, false);
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }

                        this.ucTree1.DeleteNode(entity, true);

                        // En met selectie naar huidige treeview-item leiden
                        this.ucList1.SelectedEntity = this.ucTree1.SelectedEntity;
                        ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    }
                    else
                    {
                        // For existing settings, the related collections are fetched again first
                        // and their RemovedEntitiesTracker is cleared. Rows removed during the
                        // edit are then no longer tracked as removals. After that the entity
                        // itself is refetched and redrawn.
                        if (entity is SettingFaseringEntity) 
                        {
                            // Hernieuwd ophalen
                            ((SettingFaseringEntity)entity).Fase.GetMultiManyToOne((SettingFaseringEntity)entity);
                            ((SettingFaseringEntity)entity).Fase.RemovedEntitiesTracker = null;
                        }
                        else if (entity is SettingAlgemeenEntity)
                        {
                            // Hernieuwd ophalen
                            ((SettingAlgemeenEntity)entity).AlgInvoerItem.GetMultiManyToOne((SettingAlgemeenEntity)entity);
                            ((SettingAlgemeenEntity)entity).AlgInvoerItem.RemovedEntitiesTracker = null;

                            // Hernieuwd ophalen
                            ((SettingAlgemeenEntity)entity).AlgParticipant.GetMultiManyToOne((SettingAlgemeenEntity)entity);
                            ((SettingAlgemeenEntity)entity).AlgParticipant.RemovedEntitiesTracker = null;
                        }
                        else if (entity is SettingFinancieelEntity)
                        {
                            // Hernieuwd ophalen
                            ((SettingFinancieelEntity)entity).Inflatie.GetMultiManyToOne((SettingFinancieelEntity)entity);
                            ((SettingFinancieelEntity)entity).Inflatie.RemovedEntitiesTracker = null;
                        }
                        entity.Refetch();
                        ucDetail1.EntityToUI(entity);
                    }
                    // Both undo paths end with the detail view no longer dirty.
                    this.ucDetail1.IsDirty = false;
                    break;
                // Cut and copy from the detail view fill the same static clipboard as the tree's
                // Cut and Copy.
                case enmEditActie.cut:
                    entity = this.ucDetail1.GetDisplayEntity(false);
                    RnbEntityClipboard.EntityOnClipboard = entity;
                    RnbEntityClipboard.Copy = false;
                    break;
                case enmEditActie.copy:
                    entity = this.ucDetail1.GetDisplayEntity(false);
                    RnbEntityClipboard.EntityOnClipboard = entity;
                    RnbEntityClipboard.Copy = true;
                    break;
                // Add always creates a standard post: inside the shown group, or in the group of
                // the shown group child. Other entities add nothing.
                case enmEditActie.add:
                    entity = this.ucDetail1.GetDisplayEntity(false);

                    if (entity is KostenGroepEntity)
                    {
                        this.AddKostenPost((KostenGroepEntity)entity);
                    }
                    else if (entity is IKostengroepChild)
                    {
                        this.AddKostenPost(((IKostengroepChild)entity).KostenGroep);
                    }
                    break;
                // errorString here is the variable declared in the save section; all sections of a
                // switch share one scope, and the out argument assigns it. A period is deleted as
                // its whole post. After validation and OK, the entity leaves its group through
                // IKostengroepChild, its node is removed, and list and detail follow the tree's
                // selection.
                case enmEditActie.delete:
                    entity = this.ucDetail1.GetDisplayEntity(false);
                    if (entity is KostenPeriodeEntity)
                    {
                        // entity wordt verwijderd want we gaan altijd met kostenpost.
                        entity = ((KostenPeriodeEntity)entity).KostenPost;
                    }
                    if (TaskMuteerData.ValidateDeleteEntity(entity, out errorString))
                    {
                        MessageBoxResult result = MessageBox.Show(((IGroupChild)entity).UserFriendlyTypeName + " '" + entity.ToString() + "' wordt volledig verwijderd. Dit kan niet worden ongedaan gemaakt.", "Verwijderen item", MessageBoxButton.OKCancel, MessageBoxImage.Information);
                        if (result == MessageBoxResult.OK)
                        {
                            TaskMuteerData.DeleteAndRemoveItemFromCollection(((IKostengroepChild)entity).KostenGroep, entity, out errorString);
                            this.ucTree1.DeleteNode(entity, true);
                            ucList1.Display(this.ucTree1.SelectedEntity);
                            ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                        }
                    }
                    else
                    {
                        MessageBox.Show(errorString, "Verwijderen item", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    break;
                default:
                    // Any other enmEditActie value throws.
                    throw new RnBCommon.RnBExceptionOverig("nog niet geïmplementeerd");
            }
        }
        #endregion
        #endregion

        #region UCTree Custom

        #region ucTree1_MoveSortRequested
        /// <summary>
        /// MoveBefore/After
        /// </summary>
        /// <param name="targetEntity"></param>
        /// <param name="postOfGroepToMove"></param>
        private void ucTree1_MoveSortRequested(IKostengroepChild targetEntity, IKostengroepChild postOfGroepToMove)
        {
            // Handles reordering by drag and drop in the tree. Only posts move; groups are ignored
            // and other types throw. The target decides the destination. A group means that
            // group's posts with no reference post, and a post means that post's group with the
            // post as reference. Any other child means its group, with no reference post.
            if (postOfGroepToMove is KostenPostEntity)
            {
                KostenPostEntity sourceEntity = (KostenPostEntity)postOfGroepToMove;
                KostenPostEntity kostenPostToMoveAfter = null;
                KostenGroepEntity targetKostenGroep = null;

                if (targetEntity is KostenGroepEntity)
                {
                    targetKostenGroep = (KostenGroepEntity)targetEntity;
                    kostenPostToMoveAfter = null;
                }
                else if (targetEntity is KostenPostEntity)
                {
                    kostenPostToMoveAfter = (KostenPostEntity)targetEntity;
                    targetKostenGroep = kostenPostToMoveAfter.KostenGroep;
                }
                else
                {
                    targetKostenGroep = targetEntity.KostenGroep;
                    kostenPostToMoveAfter = null;
                }

                // Bij verplaatsen naar een andere kostengroep eerst valideren.
                if (sourceEntity.KostenGroep.KostenGroepId != targetKostenGroep.KostenGroepId)
                {
                    // A move into another group is checked like a paste. If it passes, the post
                    // leaves its old group's collection and joins the target group under the new
                    // key. A failed check shows the warning and leaves everything as it was.
                    if (this.ValidateKostenpostPaste(targetKostenGroep, sourceEntity))
                    {
                        TaskMuteerData.RemoveItemFromCollection(sourceEntity.KostenGroep, sourceEntity, true);
                        // Terug naar nieuwe parent
                        sourceEntity.KostenGroepId = targetKostenGroep.KostenGroepId;
                        targetKostenGroep.KostenPost.Add(sourceEntity);
                    }
                    else
                    {
                        return;
                    }
                }
                // Sort numbers are recalculated among the target group's posts relative to the
                // reference post, which is null when the target was not a post. The old node is
                // then removed and the group's post nodes rebuilt. Finally the moved post is
                // selected and shown.
                TaskMuteerData.SortNrMoveBefore<KostenPostEntity>(targetKostenGroep.KostenPost, sourceEntity, kostenPostToMoveAfter, true);
                this.ucTree1.DeleteNode(sourceEntity, false);
                this.ucTree1.RefreshKostenposten(targetKostenGroep);
                this.ucTree1.SelectEntity(sourceEntity);
                ucList1.Display(sourceEntity);
                ucDetail1.EntityToUI(sourceEntity);
            }
            else if (postOfGroepToMove is KostenGroepEntity)
            {
                // kostengroepen worden niet verplaatst
            }
            else
            {
              throw new NotImplementedException();
            }
        }
        #endregion
        #region ucTree1_ApplyKentalRequested
        /// <summary>
        /// Selecting the drop target first makes list and detail show it. The period and post
        /// branches of ApplyBasiskental then refresh the views from the list's selection.
        /// </summary>
        private void ucTree1_ApplyKentalRequested(EntityBase targetEntity, KentalEntity kental)
        {
            if (this.ucTree1.SelectedEntity != targetEntity)
            {
                this.ucTree1.SelectEntity(targetEntity);
                ucList1.Display(targetEntity);
                ucDetail1.EntityToUI(targetEntity);
            }
            this.ApplyBasiskental(targetEntity, kental);
        }

        /// <summary>
        /// Handles the static event from the kentallen window, subscribed in StartUp. It acts only
        /// when the list's selection is a KostenPeriode; otherwise the request is dropped without a
        /// message.
        /// </summary>
        void WinBasiskental_ApplyKentalRequested(KentalEntity kental)
        {
            // kental is VIA MENU opgevraagd
            if (this.ucList1.SelectedEntity is KostenPeriodeEntity)
            {
              this.ApplyBasiskental(this.ucList1.SelectedEntity, kental);
              // best mogelijk focus
              this.Focus();
            }
        }

        /// <summary>
        /// Applies a kental to a period, post or group after working out a correction factor and
        /// asking the user to confirm. The project of the kental's group must have a JaarPrijspeil,
        /// and the target must supply a SettingFinancieel. The factor is 1 when the kental has
        /// neither HasKostenPerKeerMin nor HasKostenPerKeerMax, or when both years match. Otherwise
        /// it comes from InflatieCorrectieCalculator, from the kental's year to the setting's year.
        /// </summary>
        private void ApplyBasiskental(EntityBase targetEntity, KentalEntity kental)
        {
            // waarschuwing indien de prijspeilen van de bestanden niet overeenkomen.
            string prijspeilCorrectieInfo;
            double prijspeilCorrectiefactor;
            int prijspeilKental;
            int? prijspeilKentallenlijst = kental.KentalGroep.GetProject().JaarPrijspeil;
            if (prijspeilKentallenlijst == null)
            {
                MessageBox.Show("De basiskentallenlijst '" + kental.KentalGroep + "' heeft geen prijspeil. " +
                                "Kental kan niet toegepast worden. Vul eerst in de daartoe bestemde tekstvak van de basiskentallenlijst een prijspeil in.", "Fout", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            else
            {
                // The null case has already returned above, so this cast always has a value.
                prijspeilKental = (int)kental.KentalGroep.GetProject().JaarPrijspeil;
            }

            #region DetermineEntity
            SettingFinancieelEntity sfin;
            // The SettingFinancieel comes from the target itself: from the period, the post or the
            // group. Other targets stop with one of two messages, depending on whether they are at
            // least an IKostengroepChild.
            if (targetEntity is KostenPeriodeEntity)
            {
                // Audit: Setting gebruiken van de rekenperiode i.p.v. kostenpost zie TFS-3244
                sfin = ((KostenPeriodeEntity)targetEntity).GetSettingFinancieel();
            }
            else if (targetEntity is KostenPostEntity)
            {
                sfin = ((KostenPostEntity)targetEntity).GetSettingFinancieel();
            }
            else if (targetEntity is KostenGroepEntity)
            {
                sfin = ((KostenGroepEntity)targetEntity).GetSettingFinancieel();
            }
            else
            {
                if (targetEntity is IKostengroepChild)
                {
                    MessageBox.Show("U kunt basiskentallen alleen toepassen op kostenposten of kostengroepen, niet op een item van het type '" + ((IGroupChild)targetEntity).UserFriendlyTypeName + "'",
                        "Toepassen basiskental", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                MessageBox.Show("Bewerking is niet mogelijk. Versleep een basiskental naar een kostengroep of kostenpost.", "Toepassen basiskental", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            #endregion

            // The factor is shown with four decimals in the current culture. For example, 1.08503
            // is shown as "1.0850", or as "1,0850" under a Dutch culture.
            if (!kental.HasKostenPerKeerMin && !kental.HasKostenPerKeerMax)
            {
                prijspeilCorrectiefactor = 1d;
                prijspeilCorrectieInfo = "";
            }
            else if (sfin.JaarPrijspeil == prijspeilKental)
            {
                prijspeilCorrectiefactor = 1d;
                prijspeilCorrectieInfo = "\n\nInformatie prijspeilcorrectie:\nHet basiskental en de kostenposten in de raming staan beide in prijspeil " +
                    prijspeilKental + ". Er is geen prijspeilcorrectie nodig.";
            }
            else
            {
                InflatieCorrectieCalculator calc = new InflatieCorrectieCalculator(sfin, null);
                prijspeilCorrectiefactor = calc.GetInflatiefactor(prijspeilKental, sfin.JaarPrijspeil);
                prijspeilCorrectieInfo = "\n\nInformatie prijspeilcorrectie:\nHet basiskental staat in prijspeil " + prijspeilKental +
                    ", de kostenposten in de raming in prijspeil " + sfin.JaarPrijspeil + ". \nBij toepassing van het basiskental zullen de bedragen omgerekend worden naar prijspeil " +
                    sfin.JaarPrijspeil + " (factor: " + String.Format("{0:#,##0.0000}", prijspeilCorrectiefactor) + ").";
            }

            string bericht = "";
            // The kentallen file path is passed to every apply call, together with the factor.
            string kentalbestand = DBManagerKentallenFile.GetSdfBestandsLocatieEx;

            #region ApplyToKostenperiode
            if (targetEntity is KostenPeriodeEntity)
            {
                bool result = false;
                // A period with a FaseId belongs to a phased post. With more than one period the
                // user chooses. Yes applies to the whole post, No to this period's phase only, and
                // Cancel shows a cancelled note. With a single period, a Yes/No question covers
                // just that phase.
                if (((KostenPeriodeEntity)targetEntity).FaseId != null)
                {
                    KostenPostEntity kostenPost = ((KostenPeriodeEntity)targetEntity).KostenPost;
                    if (kostenPost.KostenPeriode.Count > 1)
                    {
                        bericht = "Wilt u basiskental '" + kental.Naam + "' toepassen op ALLE fasen van kostenpost '" + kostenPost.Naam + "' ?" +
                                                "\n\n(Kies 'nee' om het basiskental toe te passen op alleen fase '" + ((KostenPeriodeEntity)targetEntity).GetFase().Naam + "')";
                        bericht += prijspeilCorrectieInfo;
                        bericht += "\n\nOpmerking: start- en eindjaren uit het basiskental kunnen niet worden toegepast op een gefaseerde kostenpost.";

                        MessageBoxResult message1 = MessageBox.Show(bericht, "Toepassen basiskental", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                        if (message1 == MessageBoxResult.Cancel)
                        {
                            MessageBox.Show("Bewerking geannuleerd", "Toepassen basiskental", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else if (message1 == MessageBoxResult.Yes)
                        {
                            result = TaskMuteerData.ApplyBasisKental(kostenPost, kental, kentalbestand, prijspeilCorrectiefactor);
                        }
                        else if (message1 == MessageBoxResult.No)
                        {
                            result = TaskMuteerData.ApplyBasisKental((KostenPeriodeEntity)targetEntity, kental, kentalbestand, prijspeilCorrectiefactor);
                        }
                    }
                    else
                    {
                        bericht = "Wilt u basiskental '" + kental.Naam + "' toepassen op fase '" + ((KostenPeriodeEntity)targetEntity).GetFase().Naam + "' van kostenpost '" +
                            kostenPost.Naam + "' ?";
                        bericht += prijspeilCorrectieInfo;
                        bericht += "\n\nOpmerking: start- en eindjaren uit het basiskental kunnen niet worden toegepast op een gefaseerde kostenpost.";

                        if (MessageBox.Show(bericht, "Toepassen basiskental", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                        {
                            result = TaskMuteerData.ApplyBasisKental((KostenPeriodeEntity)targetEntity, kental, kentalbestand, prijspeilCorrectiefactor);
                        }
                    }
                    // Views are refreshed only when the apply reported success. Declining or
                    // cancelling leaves result false.
                    if (result)
                    {
                        ucList1.Display(ucList1.SelectedEntity);
                        ucDetail1.EntityToUI(ucList1.SelectedEntity);
                    }
                }
                else
                {
                    // Without a FaseId, the message names the post, while the apply call still
                    // receives the period.
                    bericht = "Basiskental '" + kental.Naam + "' zal worden toegepast op kostenpost '" + ((KostenPeriodeEntity)targetEntity).KostenPost.Naam + "'.";
                    bericht += prijspeilCorrectieInfo;

                    if (MessageBox.Show(bericht, "Toepassen basiskental", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                    {
                        if (TaskMuteerData.ApplyBasisKental((KostenPeriodeEntity)targetEntity, kental, kentalbestand, prijspeilCorrectiefactor))
                        {
                            ucList1.Display(ucList1.SelectedEntity);
                            ucDetail1.EntityToUI(ucList1.SelectedEntity);
                        }
                    }
                }
            }
            #endregion
            #region ApplyToKostenpost
            else if (targetEntity is KostenPostEntity)
            {
                string append = "\n\n(Sleep een basiskental naar de kostenGROEP als u een nieuwe post wilt aanmaken)";
                // Only the message differs for phased and non-phased posts; both use the same
                // apply call.
                if (((KostenPostEntity)targetEntity).IsGefaseerd)
                {
                    bericht = "Basiskental '" + kental.Naam + "' zal worden toegepast op alle fasen van kostenpost '" + ((KostenPostEntity)targetEntity).Naam + "'.";
                }
                else
                {
                    bericht = "Basiskental '" + kental.Naam + "' zal worden toegepast op kostenpost '" + ((KostenPostEntity)targetEntity).Naam + "'.";
                }
                bericht += append;
                bericht += prijspeilCorrectieInfo;

                if (MessageBox.Show(bericht, "Toepassen basiskental", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                {
                    if (TaskMuteerData.ApplyBasisKental((KostenPostEntity)targetEntity, kental, kentalbestand, prijspeilCorrectiefactor))
                    {
                        ucList1.Display(this.ucList1.SelectedEntity);
                        ucDetail1.EntityToUI(ucList1.SelectedEntity);
                    }
                }
            }
            #endregion
            #region ApplyToKostengroep
            else if (targetEntity is KostenGroepEntity)
            {
                // Dropping on a group creates a new standard post named after the kental and
                // applies the kental to it. Its node is added, and list and detail are refreshed.
                // DoEditActie(save) then saves whatever entity the detail view is showing.
                KostenGroepEntity kostenGroep = (KostenGroepEntity)targetEntity;

                bericht = "In kostengroep '" + kostenGroep.Naam + "' zal een nieuwe kostenpost worden aangemaakt o.b.v. basiskental '" + kental.Naam + "'.";
                bericht += prijspeilCorrectieInfo;

                if (MessageBox.Show(bericht, "Toepassen basiskental", MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                {
                    KostenPostEntity kostenpost = TaskMuteerData.AddKostenpost(kostenGroep, "post o.b.v." + kental.Naam, enmKostenpostType.standaardPost);

                    TaskMuteerData.ApplyBasisKental(kostenpost, kental, kentalbestand, prijspeilCorrectiefactor);
                    this.ucTree1.AddKostenpostNode(kostenGroep, kostenpost, true);
                    this.ucList1.Display(this.ucTree1.SelectedEntity);
                    this.ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                    this.DoEditActie(enmEditActie.save);
                }
            }
            #endregion
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion
        #endregion

        #region Extra

        #region CommandBinding_CanExecute
        /// <summary>
        /// Command availability is decided entirely by the detail view, so keyboard shortcuts
        /// follow its state.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ucDetail1.CanCommandExecute(e.Command);
        }
        #endregion
        #region CommandBinding_Executed
        /// <summary>
        /// Maps the standard Save, Undo, Delete, Copy and New commands onto DoEditActie. Any other
        /// command throws. Like any edit error, it ends in the error box with e.Handled left false.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (e.Command == ApplicationCommands.Save)
                {
                    this.DoEditActie(enmEditActie.save);
                }
                else if (e.Command == ApplicationCommands.Undo)
                {
                    this.DoEditActie(enmEditActie.undo);
                }
                else if (e.Command == ApplicationCommands.Delete)
                {
                    this.DoEditActie(enmEditActie.delete);
                }
                else if (e.Command == ApplicationCommands.Copy)
                {
                    this.DoEditActie(enmEditActie.copy);
                }
                else if (e.Command == ApplicationCommands.New)
                {
                    this.DoEditActie(enmEditActie.add);
                }
                else
                {
                    throw new NotImplementedException();
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region TextBoxExOngedaanClick
        /// <summary>
        /// The TextBoxEx undo button undoes the whole detail edit, and only when the detail view
        /// allows Undo at that moment.
        /// </summary>
        private void TextBoxExOngedaanClick(object sender, RoutedEventArgs e)
        {
            if (ucDetail1.CanCommandExecute(ApplicationCommands.Undo))
            {
                DoEditActie(enmEditActie.undo);
            }
        }
        #endregion

        #region CheckRamingGeopend
        /// <summary>
        /// Guard for the report, calculation and GevAna buttons. Each needs a selected kostengroep
        /// to reach its raming through GetProject.
        /// </summary>
        private bool CheckRamingGeopend()
        {
            if (ucTree1.SelectedKostengroep == null)
            {
                MessageBox.Show("Er is geen raming ingeladen", this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region btnOpstellenExcelRap_Click
        private void btnOpstellenExcelRap_Click(object sender, RoutedEventArgs e)
        {
            if (this.CheckRamingGeopend())
            {
                TaskThreadedRunCallbackDeleg myCallback = null;
                winRapportageDialog w = new winRapportageDialog();
                KostenGroepEntity raming = this.ucTree1.SelectedKostengroep.GetProject();
                w.Owner = App.Current.MainWindow;
                w.Project = this.ucTree1.SelectedKostengroep.GetProject();
                w.ShowDialog();
                if (w.MessageBoxResult == MessageBoxResult.OK)
                {
                    // The callback ignores ok and refreshes the views through the dispatcher once
                    // the report task calls back.
                    if (myCallback == null) { myCallback = new TaskThreadedRunCallbackDeleg( (bool ok) => { this.UpdateUIonMainThread(); } ); }
                    TaskOpstellenExcelRap  o = new TaskOpstellenExcelRap(myCallback, null);
                    o.Run(this.ucTree1.SelectedKostengroep.GetProject(), string.Empty, string.Empty, w.IncludeNCWRap, w.IncludeBegrotingsrap,
                                            w.StartNazorgjaar, w.AantalJaar, w.PrijsPeiltype, w.JaarTypeRapportage);
                }
            }
        }
        #endregion
        #region btnBerekenenNCW_Click
        private void btnBerekenenNCW_Click(object sender, RoutedEventArgs e)
        {
            if (this.CheckRamingGeopend())
            {
                KostenGroepEntity raming = this.ucTree1.SelectedKostengroep.GetProject();
                TaskThreadedRunCallbackDeleg myCallback = new TaskThreadedRunCallbackDeleg( (bool ok) => {
                    this.UpdateUIonMainThread();
                } );
                // Aanroep
                TaskBerekenenNCW t = new TaskBerekenenNCW(true, myCallback, this.Dispatcher);
                // A locked raming passes false, so the lock state is handed to the run.
                bool allowRequestGevAnsControlForWaardes = (!raming.IsVergrendeld);
                t.Run(raming, true, allowRequestGevAnsControlForWaardes, null);
            }
        }

        private void UpdateUIonMainThread()
        {
            // Invoke blocks the task's calling thread until list, detail and tree have been
            // refreshed with the current selection.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate()
            {
                // crossthread-vrij, dus nu in main thread beelden
                this.ucList1.Display(this.ucTree1.SelectedEntity);
                this.ucDetail1.EntityToUI(this.ucTree1.SelectedEntity);
                this.ucTree1.SelectEntity(this.ucTree1.SelectedEntity);
            });

        }
        #endregion
        #region btnGevAna_Click
        private void btnGevAna_Click(object sender, RoutedEventArgs e)
        {
            if (this.CheckRamingGeopend())
            {
                // The window is modeless, so the main window stays usable while it is open. Owning
                // it by the main window keeps it above that window.
                winGevoelighAna gevAnaWin = new winGevoelighAna();
                gevAnaWin.Kostengroep = this.ucTree1.SelectedKostengroep;
                gevAnaWin.Owner = App.Current.MainWindow;
                gevAnaWin.Show();
            }
        }
        #endregion
        #region chkToonOnderliggenKostenposten_CheckedChanged
        private void chkToonOnderliggenKostenposten_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, and the cast expects a two-state box; the indeterminate state
            // would throw.
            this.ucList1.IncludeAllChildKostenposten = (bool)chkToonOnderliggenKostenposten.IsChecked;
        }
        #endregion
        #region chkSortOnNCW_CheckedChanged
        private void chkSortOnNCW_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.ucList1.SortOnNCW = (bool)chkSortOnNCW.IsChecked;
        }
        #endregion
        #region btnShowAbout_Click
        private void btnShowAbout_Click(object sender, RoutedEventArgs e)
        {
            // No owner is set and Show is modeless, so each click opens a new about window that
            // does not depend on the main window.
            winAbout w = new winAbout();
            w.Show();
        }
        #endregion
        #region WinMainRaming_DragEnter
        private void WinMainRaming_DragEnter(object sender, DragEventArgs e)
        {
            // focus niet op form, dus niet klaar voor muteren ==> setfocus op formulier
            try 
            {
                // A drag entering from another window activates this one, so it is active and
                // ready when the drop arrives.
                if (!this.IsActive)
                {
                    this.Focus();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region Session Management
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused while the detail view is dirty. Otherwise the kentallen window is
            // closed through its static CloseForm, so it does not outlive the main window.
            if (this.ucDetail1.IsDirty)
            {
                MessageBox.Show("Afsluiten is niet mogelijk omdat het detailvenster nog in edit-modus verkeert.", "Afsluiten " + this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                e.Cancel = true;
            }
            else
            {
                WinMainBasiskental.CloseForm();
            }
        }
        #endregion 
        #endregion

        #endregion
    }
}
