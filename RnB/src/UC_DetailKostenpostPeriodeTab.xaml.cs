/*
 * A WPF tab control that shows and edits one KostenPeriodeEntity, the period record of a cost
 * post. EntityToUI stores the entity in m_kostenPeriode, puts a header on the parent tab, clears
 * every input and then fills them according to the post type; UItoEntity later writes the inputs
 * back into that same instance. A Checked handler, attached in the constructor to every
 * RadiobuttonEx in the logical tree, keeps each group box and the one-off layout in step with the
 * user's choices. The aggregation region lists posts that can be inserted into the formula box and
 * checks the stored formula; inserts are blocked while the project is locked. Nearly every member
 * reads m_kostenPeriode, so EntityToUI must run before any of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Tasks;
using RnBCommon;
using ORMRAMING.HelperClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailKostenpostPeriodeTab.xaml
    /// </summary>
    public partial class UC_DetailKostenpostPeriodeTab : UserControl, IDisplayDetail   
    {
        /// <summary>
        /// The entity being shown, set only by EntityToUI; it is null until then, so handlers,
        /// UItoEntity and the helpers would throw NullReferenceException if used before the first
        /// EntityToUI call.
        /// </summary>
        private KostenPeriodeEntity m_kostenPeriode;
        public UC_DetailKostenpostPeriodeTab()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the walk needs the logical tree that
            // the XAML creates; radio buttons added later would not get the handler.
            RegisterEventRadiobuttonChecked(this);
        }

        /// <summary>
        /// Resets the standard-post inputs, the basiskental info and the NCW label to empty
        /// defaults, so that fields of an option the loaded entity does not use are not left over
        /// from an earlier entity.
        /// </summary>
        private void ClearUI()
        {
            radJaarPerKeer.IsCheckedEx = false;
            radKeerPerJaar.IsCheckedEx = false;

            txtKeerPerJaar.Text = "";
            txtJaarPerKeer.Text = "";

            radVastbedrag.IsCheckedEx = false;
            radAlsPerc.IsCheckedEx = false;
            radPerEenheid.IsCheckedEx = false;

            txtBedragEuroPerEenheid.Text = "";
            txtBedragAantalPerEenheid.Text = "";
            txtBedragEenheid.Text = "";
            txtBedragAantalAlsPerc.Text = "";
            txtBedragEuroAlsPerc.Text = "";
            txtBedragEuroVastbedrag.Text = "";

            radStartjaarNazorgjaar.IsCheckedEx = false;
            radStartjaarKalenderjaar.IsCheckedEx = false;
            txtStartjaarNazorgjaar.Text = "";
            txtStartjaarKalenderjaar.Text = "";

            radEindjaarNazorgjaar.IsCheckedEx = false;
            radEindjaarKalenderjaar.IsCheckedEx = false;
            radEindjaarEeuwigdurend.IsCheckedEx = false;
            txtEindjaarNazorgjaar.Text = "";
            txtEindjaarKalenderjaar.Text = "";

            lblKentalInfoShort.Content = "";
            txtKentalInfoLong.Text = "";
            lblNCWresult.Content = "geen resultaat beschikbaar";

            // Placeholder header; EntityToUI replaces it straight after ClearUI with the real
            // price-level year.
            grpKostenPerKeer.Header = string.Format("Kosten per keer (prijspeil {0})", "onbekend");
        }

        public void EntityToUI(EntityBase entity)
        {
            m_kostenPeriode = (KostenPeriodeEntity)entity;
            // The tab header is built before the inputs are filled; it depends only on FaseId and
            // the NCW result type, not on any control.
            SetTabHeader();
            ClearUI();

            // The header combines the JaarPrijspeil value from the financial settings with the
            // text "ex. BTW", replacing the "onbekend" placeholder set by ClearUI.
            grpKostenPerKeer.Header = string.Format("Kosten per keer (prijspeil {0}), {1}", m_kostenPeriode.GetSettingFinancieel().JaarPrijspeil, "ex. BTW");

            // Aggregation and standard posts get their own fields. An NCW post is accepted but fills
            // nothing beyond the cleared defaults. Any other type throws NotSupportedException.
            // Each switch below also throws on an unknown stored enum value.
            if (m_kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost)
            {
                pnlMainContentAggregatie.Visibility = Visibility.Visible;
                pnlMainContentStandaard.Visibility = Visibility.Collapsed;
                grpKental.Visibility = Visibility.Collapsed;

                String displayText;
                // The formula is evaluated from the stored AggregatieFormule value, not from the
                // text box; the success flag returned is not used here, only the display text and
                // the result label and icon it sets.
                ProcessAggrFormula(out displayText);
                txtAggrFormule.Text = displayText;
                // Fills the list of insertable posts and sets the paste button state for the
                // current selection.
                FillAggrPastables();
                lblNCWresult.Content = string.Format("NCW: {0} ({1})", m_kostenPeriode.NCWCalcResultText, m_kostenPeriode.NcwCalcResultRelText);
                // These two were possibly disabled by txtAggrFormule_IsDirtyfied after an earlier
                // edit; a fresh load matches the stored formula again, so both are enabled.
                btnAggrPostInzage.IsEnabled = true;
                imgAggrFormuleResult.IsEnabled = true;
            }
            else if (m_kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.standaardPost)
            {
                pnlMainContentAggregatie.Visibility = Visibility.Collapsed;
                pnlMainContentStandaard.Visibility = Visibility.Visible;
                grpKental.Visibility = Visibility.Visible;

                switch ((enmFreqType)m_kostenPeriode.FreqType)
                {
                    case enmFreqType.keerperjaar:
                        radKeerPerJaar.IsCheckedEx = true;
                        txtKeerPerJaar.Text = m_kostenPeriode.FreqValue.ToString();
                        break;
                    case enmFreqType.jaarperkeer:
                        radJaarPerKeer.IsCheckedEx = true;
                        txtJaarPerKeer.Text = m_kostenPeriode.FreqValue.ToString();
                        break;
                    case enmFreqType.eenmalig:
                        radEenmalig.IsCheckedEx = true;
                        break;
                    default:
                        throw new NotSupportedException();
                }

                switch ((enmBedragType)m_kostenPeriode.BedragType)
                {
                    case enmBedragType.pereenheid:
                        radPerEenheid.IsCheckedEx = true;
                        // "#.00" always prints two decimals but suppresses a leading zero, using
                        // the current culture's decimal separator: 1234.5 shows as 1234.50, 0.5
                        // shows as .50 and 0 shows as .00.
                        txtBedragEuroPerEenheid.Text = string.Format("{0:#.00}", m_kostenPeriode.BedragEuro);
                        txtBedragAantalPerEenheid.Text = m_kostenPeriode.BedragAantal.ToString();
                        txtBedragEenheid.Text = m_kostenPeriode.BedragEenheid.ToString();
                        break;
                    case enmBedragType.alsPerc:
                        radAlsPerc.IsCheckedEx = true;
                        // For a percentage amount BedragAantal holds the percentage and BedragEuro
                        // the base amount; both are written back by UItoEntity in the alsPerc
                        // branch.
                        txtBedragAantalAlsPerc.Text = m_kostenPeriode.BedragAantal.ToString();
                        txtBedragEuroAlsPerc.Text = string.Format("{0:#.00}", m_kostenPeriode.BedragEuro);
                        break;
                    case enmBedragType.vastbedrag:
                        radVastbedrag.IsCheckedEx = true;
                        txtBedragEuroVastbedrag.Text = string.Format("{0:#.00}", m_kostenPeriode.BedragEuro);
                        break;
                    default:
                        throw new NotSupportedException();
                }

                switch ((enmJaarType)m_kostenPeriode.StartjaarType)
                {
                    case enmJaarType.nazorgjaar:
                        radStartjaarNazorgjaar.IsCheckedEx = true;
                        txtStartjaarNazorgjaar.Text = m_kostenPeriode.Startjaar.ToString();
                        break;
                    case enmJaarType.kalenderjaar:
                        radStartjaarKalenderjaar.IsCheckedEx = true;
                        txtStartjaarKalenderjaar.Text = m_kostenPeriode.Startjaar.ToString();
                        break;
                    default:
                        throw new NotSupportedException();
                }

                switch ((enmJaarType)m_kostenPeriode.EindJaarType)
                {
                    case enmJaarType.nazorgjaar:
                        radEindjaarNazorgjaar.IsCheckedEx = true;
                        txtEindjaarNazorgjaar.Text = m_kostenPeriode.Eindjaar.ToString();
                        break;
                    case enmJaarType.kalenderjaar:
                        radEindjaarKalenderjaar.IsCheckedEx = true;
                        txtEindjaarKalenderjaar.Text = m_kostenPeriode.Eindjaar.ToString();
                        break;
                    // A perpetual end has no year, so its text box stays empty; UItoEntity stores
                    // null for Eindjaar in this case.
                    case enmJaarType.eeuwigdurend:
                        radEindjaarEeuwigdurend.IsCheckedEx = true;
                        break;
                    default:
                        throw new NotSupportedException();
                }

                lblNCWresult.Content = string.Format("NCW: {0} ({1})", m_kostenPeriode.NCWCalcResultText, m_kostenPeriode.NcwCalcResultRelText);
            }
            else if (m_kostenPeriode.KostenPost.KostenpostType != (int)enmKostenpostType.ncwPost)
            {
                throw new NotSupportedException();
            }

            // Runs for every post type, after the radio buttons have been set, so the dependent
            // inputs in the standard panel follow the loaded choices; the same flags are used per
            // group box in radiobuttonChecked.
            UIMain.CascadeDependingControlStates(pnlMainContentStandaard, false, false, true, true);
            // When the period belongs to a phase, its start and end year cannot be edited here.
            grpStartjaar.IsEnabled = !this.IsGefaseerd;
            grpEindjaar.IsEnabled = !this.IsGefaseerd;
            txtOpmerking.Text = m_kostenPeriode.Opmerking;

            // Standard and NCW posts show the basiskental group; an aggregation post keeps it
            // collapsed as set above.
            if (m_kostenPeriode.KostenPost.KostenpostType != (int)enmKostenpostType.aggregatiePost)
                grpKental.Visibility = Visibility.Visible;
            if (m_kostenPeriode.KentalId.HasValue)
            {
                expanderBasiskental.IsEnabled = true;
                // KentalInfo must hold at least three '~'-separated parts (file, group, short
                // text); fewer parts throw IndexOutOfRangeException. KentalApplied must also have
                // a value, because .Value throws InvalidOperationException on null.
                string[] k = m_kostenPeriode.KentalInfo.Split('~');                
                lblKentalInfoShort.Content = k[2];
                txtKentalInfoLong.Text =
                    "Bestand: " + k[0] + "\n" +
                    "Groep: " + k[1] + "\n" +
                    "Toegekend: " + m_kostenPeriode.KentalApplied.Value.ToString("d-MMM-yy HH:mm") + "\n" +
                    "ID: " + m_kostenPeriode.KentalId;
            }
            else
            {
                // The expander stays enabled without a kental too, so the hint to apply one can be
                // read.
                expanderBasiskental.IsEnabled = true;
                lblKentalInfoShort.Content = "<geen basiskental toegepast>";
                txtKentalInfoLong.Text = "klik op de knop rechts om een basiskental toe te passen";
            }

            // Called last so that the one-off layout (end-year group hidden, start-year header
            // text) matches the loaded frequency type.
            EnableControls();
        }



        /// <summary>
        /// Writes the UI back into the same entity instance that EntityToUI received and returns
        /// it. For an aggregation post only the formula is taken. For a standard post, each group
        /// needs exactly one checked radio button, otherwise NotSupportedException is thrown. Fields belonging to an
        /// unchecked option keep their previous values.
        /// </summary>
        public EntityBase UItoEntity
        {
            get
            {
                // An NCW post falls through both branches, so only Opmerking below is written back
                // for it.
                if (m_kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost)
                {
                    m_kostenPeriode.AggregatieFormule = txtAggrFormule.GetRawFormulaFromText();
                }
                else if (m_kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.standaardPost)
                {
                    if (radKeerPerJaar.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.FreqType = (int)enmFreqType.keerperjaar;
                        // ValueInteger is read only from the text box that belongs to the checked
                        // option; the other frequency box is ignored.
                        m_kostenPeriode.FreqValue = txtKeerPerJaar.ValueInteger;
                    }
                    else if (radJaarPerKeer.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.FreqType = (int)enmFreqType.jaarperkeer;
                        m_kostenPeriode.FreqValue = txtJaarPerKeer.ValueInteger;
                    }
                    else if (radEenmalig.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.FreqType = (int)enmFreqType.eenmalig;
                        // A one-off cost has no frequency value, so null is stored instead of
                        // keeping the previous number.
                        m_kostenPeriode.FreqValue = null;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }



                    if (radPerEenheid.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.BedragType = (int)enmBedragType.pereenheid;
                        m_kostenPeriode.BedragEuro = txtBedragEuroPerEenheid.ValueDecimal;
                        // The per-unit option stores three values: price per unit, quantity as a
                        // float and the free-text unit name.
                        m_kostenPeriode.BedragAantal = txtBedragAantalPerEenheid.ValueSingle;
                        m_kostenPeriode.BedragEenheid = txtBedragEenheid.Text;
                    }
                    else if (radAlsPerc.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.BedragType = (int)enmBedragType.alsPerc;
                        m_kostenPeriode.BedragAantal = txtBedragAantalAlsPerc.ValueSingle;
                        m_kostenPeriode.BedragEuro = txtBedragEuroAlsPerc.ValueDecimal;
                    }
                    else if (radVastbedrag.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.BedragType = (int)enmBedragType.vastbedrag;
                        m_kostenPeriode.BedragEuro = txtBedragEuroVastbedrag.ValueDecimal;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }

                    if (radStartjaarNazorgjaar.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.StartjaarType = (int)enmJaarType.nazorgjaar;
                        m_kostenPeriode.Startjaar = txtStartjaarNazorgjaar.ValueInteger;
                    }
                    else if (radStartjaarKalenderjaar.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.StartjaarType = (int)enmJaarType.kalenderjaar;
                        m_kostenPeriode.Startjaar = txtStartjaarKalenderjaar.ValueInteger;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }

                    if (radEindjaarNazorgjaar.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.EindJaarType = (int)enmJaarType.nazorgjaar;
                        m_kostenPeriode.Eindjaar = txtEindjaarNazorgjaar.ValueInteger;
                    }
                    else if (radEindjaarKalenderjaar.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.EindJaarType = (int)enmJaarType.kalenderjaar;
                        m_kostenPeriode.Eindjaar = txtEindjaarKalenderjaar.ValueInteger;
                    }
                    else if (radEindjaarEeuwigdurend.IsCheckedEx.Value)
                    {
                        m_kostenPeriode.EindJaarType = (int)enmJaarType.eeuwigdurend;
                        // A perpetual period has no end year; null is stored so that an earlier
                        // year is not left behind.
                        m_kostenPeriode.Eindjaar = null;
                    }
                    else
                    {
                        throw new NotSupportedException();
                    }
                }

                // Written for every post type, including NCW posts, which set no other field.
                m_kostenPeriode.Opmerking = txtOpmerking.Text;
                return m_kostenPeriode;
            }
        }

        /// <summary>
        /// True when the period is tied to a phase; EntityToUI then disables the start and end year
        /// groups.
        /// </summary>
        private bool IsGefaseerd
        {
            get
            {
                return m_kostenPeriode.FaseId.HasValue;
            }
        }

        void itm_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //Select item before dragging will start
            ((ListViewItem)sender).IsSelected = true;
        }

        /// <summary>
        /// Builds the parent tab's header as a horizontal panel: for a phased period the entity
        /// icon (18 high) and the phase name, otherwise the text "Details", then an error marker
        /// when the NCW calculation failed. The control must sit directly in a TabItem; any other
        /// parent makes the cast below throw.
        /// </summary>
        private StackPanel SetTabHeader()
        {
            StackPanel spnl = new StackPanel();
            spnl.Orientation = Orientation.Horizontal;

            if (m_kostenPeriode.FaseId.HasValue)
            {
                BitmapImage bi = EntityIcons.GetBitmapImage(m_kostenPeriode);

                Image img = new Image();
                img.Height = 18;
                img.Source = bi;
                spnl.Children.Add(img);
            }

            TextBlock lbl = new TextBlock();
            lbl.Margin = new Thickness(2, 0, 0, 0);
            lbl.VerticalAlignment = VerticalAlignment.Center;
            if (m_kostenPeriode.FaseId.HasValue)
            {
                lbl.Text = m_kostenPeriode.GetFase().ToString();
                spnl.Children.Add(lbl);
            }
            else
            {
                lbl.Text = "Details";
                spnl.Children.Add(lbl);
            }
            if (m_kostenPeriode.NcwCalcResultTypeST == enmNCWcalcResultType.calculationError)
            {
                Control imageNCWCalcResultIsValid = new Control();
                imageNCWCalcResultIsValid.Margin = new Thickness(4, 0, 0, 0);
                // The marker is a plain Control whose look comes from the named template returned
                // by UIMain.GetControlTemplate.
                imageNCWCalcResultIsValid.Template = UIMain.GetControlTemplate("imgNCWCalcResultIsValidFALSE");
                spnl.Children.Add(imageNCWCalcResultIsValid);
            }

            ((TabItem)this.Parent).Header = spnl;

            return spnl;
        }

        private void radiobuttonChecked(object sender, RoutedEventArgs e)
        {
            // Handles Checked for every RadiobuttonEx registered in the constructor. Each radio
            // button must sit in a StackPanel that sits directly in a GroupBox, otherwise these
            // casts throw InvalidCastException.
            RadiobuttonEx r = (RadiobuttonEx)sender;
            GroupBox p = (GroupBox)((StackPanel)r.Parent).Parent;
            // Only the group box of the clicked option is updated, with the same flags EntityToUI
            // uses for the whole standard panel.
            UIMain.CascadeDependingControlStates(p, false, false, true, true);
            EnableControls();
        }

        /// <summary>
        /// Adapts the year groups to the frequency choice. With one-off checked the end-year group
        /// is hidden; a phased period labels the one-off as year 1 of its phase and keeps the
        /// "Startjaar" header, while an unphased period renames the start-year group to the year of
        /// the single expense. Any other choice restores the default texts and shows the end-year
        /// group.
        /// </summary>
        private void EnableControls()
        {
            if (radEenmalig.IsChecked.Value)
            {
                if (m_kostenPeriode.FaseId.HasValue)
                {
                    lblEenmalig.Content = "eenmalig, in jaar 1 van deze fase";
                    grpStartjaar.Header = "Startjaar";
                }
                else
                {
                    grpStartjaar.Header = "Jaar eenmalige uitgave";
                    lblEenmalig.Content = "eenmalig";
                }
                grpEindjaar.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblEenmalig.Content = "eenmalig";
                grpStartjaar.Header = "Startjaar";
                grpEindjaar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Walks the logical tree depth first from parentItem and attaches radiobuttonChecked to
        /// each RadiobuttonEx found. It does not descend into a RadiobuttonEx itself, and children
        /// that are not FrameworkElements, such as plain strings, are skipped.
        /// </summary>
        private void RegisterEventRadiobuttonChecked(FrameworkElement parentItem)
        {
            foreach (object o in LogicalTreeHelper.GetChildren(parentItem))
            {
                if (o is RadiobuttonEx)
                    ((RadiobuttonEx)o).Checked += new RoutedEventHandler(radiobuttonChecked);
                else if (o is FrameworkElement)
                    RegisterEventRadiobuttonChecked((FrameworkElement)o);
            }
        }

        /// <summary>
        /// Lets the host turn the kental lookup button on or off without reaching into the control.
        /// </summary>
        public bool LookupKentalEnabled
        {
            get
            {
                return this.btnLookupKental.IsEnabled;
            }
            set
            {
                this.btnLookupKental.IsEnabled = value;
            }
        }

        private void btnLookupKental_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current KentalId is passed and may be null when no kental has been applied;
                // any error is reported in a message box instead of being passed on.
                WinMainBasiskental.Show(true, m_kostenPeriode.KentalId);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        #region Aggregatie

        private void btnAggrPostInzage_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal window, owned by the main window, for the aggregation post this period
            // belongs to.
            winAggrPostInzage win = new winAggrPostInzage();
            win.Aggregatiepost = m_kostenPeriode.KostenPost;
            win.Owner = Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// Once the formula text changes, the result icon and the inspect button no longer match
        /// the stored formula that EntityToUI evaluated, so both are disabled until the next load.
        /// </summary>
        private void txtAggrFormule_IsDirtyfied(object sender, EventArgs e)
        {
            btnAggrPostInzage.IsEnabled = false;
            imgAggrFormuleResult.IsEnabled = false;
        }

        private void FillAggrPastables()
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Content = "ALLE KOSTENPOSTEN IN DEZE KOSTENGROEP";
            lvi.Tag = new KostenPostEntity(new Guid(AggrFormula.ALLEKOSTENPOSTENINGROEP_GUID)) { Naam = AggrFormula.ALLEKOSTENPOSTENINGROEP_NAAM };
            lvi.MouseLeftButtonDown += new MouseButtonEventHandler(itm_MouseLeftButtonDown);
            this.lstAggrPastables.Items.Add(lvi);

            foreach (KostenPostEntity k in m_kostenPeriode.KostenPost.KostenGroep.KostenPost.GetKostenpostenVoorAggregatie())
            {
                lvi = new ListViewItem();
                lvi.Content = k.Naam;
                lvi.Tag = k;
                lvi.MouseLeftButtonDown += new MouseButtonEventHandler(itm_MouseLeftButtonDown);
                this.lstAggrPastables.Items.Add(lvi);
            }

            EnableAggrMemberPasteButton();
        }

        private void txtAggrFormule_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                ContextMenu m = (ContextMenu)this.Resources["contextMenuAggr"];
                MenuItem mDelete = UIMain.GetMenuItem(m, "mnuAggrMemberDelete");
                // Delete is offered only when the project is not locked and the caret lies inside
                // a post name in the formula.
                mDelete.IsEnabled = !m_kostenPeriode.KostenPost.GetProject().IsVergrendeld && txtAggrFormule.CaretIsInsideKostenpostName();

                MenuItem mPaste = UIMain.GetMenuItem(m, "mnuAggrMemberPaste");
                // With nothing selected, paste stays disabled and the header is left unchanged;
                // SelectedAggrPastable would throw on an empty selection.
                if (lstAggrPastables.SelectedIndex == -1)
                {
                    mPaste.IsEnabled = false;
                }
                else
                {
                    mPaste.IsEnabled = !m_kostenPeriode.KostenPost.GetProject().IsVergrendeld;
                    mPaste.Header = "Invoegen: '" + this.SelectedAggrPastable.Naam + "'";
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void contextMenuAggr_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Menu items are told apart by their Name, which must match the names used in
                // txtAggrFormule_ContextMenuOpening; any other name throws NotSupportedException,
                // which the catch below shows as a message.
                switch (((MenuItem)sender).Name)
                {
                    case "mnuAggrMemberPaste":
                        InsertAggregatiemember();
                        break;
                    case "mnuAggrMemberDelete":
                        // Deletes the post reference at the caret position, the same position that
                        // enabled this item in the context menu.
                        this.txtAggrFormule.DeleteAggregatieMemberPost(this.txtAggrFormule.CaretIndex);
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnAggrMemberPaste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InsertAggregatiemember();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void lstAggrItemsForDragging_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Keeps the paste button's enabled state and tooltip in step with the selected
                // item.
                EnableAggrMemberPasteButton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void itm_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only a left double-click inserts; the mouse-down handler has already selected
                // the item, so SelectedAggrPastable refers to it.
                if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                {
                    InsertAggregatiemember();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fout: " + ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Inserts the selected post into the formula, returns focus to the formula box and marks
        /// the parent as dirty. On a locked project nothing happens and no message is shown. The
        /// caller must make sure an item is selected.
        /// </summary>
        private void InsertAggregatiemember()
        {
            if (!m_kostenPeriode.KostenPost.GetProject().IsVergrendeld)
            {
                this.txtAggrFormule.InsertAggregatiemember(this.SelectedAggrPastable);
                this.txtAggrFormule.Focus();
                UIMain.SetParentDirty(this);
            }
        }

        /// <summary>
        /// No selection disables the button; otherwise it is enabled unless the project is locked,
        /// and the tooltip names the post that would be inserted.
        /// </summary>
        private void EnableAggrMemberPasteButton()
        {
            if (this.lstAggrPastables.SelectedIndex == -1)
            {
                btnAggrMemberPaste.IsEnabled = false;
            }
            else
            {
                btnAggrMemberPaste.IsEnabled = !m_kostenPeriode.KostenPost.GetProject().IsVergrendeld;
                btnAggrMemberPaste.ToolTip = "Invoegen '" + this.SelectedAggrPastable.Naam + "'";
            }
        }

        private KostenPostEntity SelectedAggrPastable
        {
            get
            {
                // Throws NullReferenceException when nothing is selected; callers check
                // SelectedIndex against -1 or rely on a click that has just selected an item.
                return (KostenPostEntity)(((ListViewItem)(this.lstAggrPastables.SelectedItem)).Tag);
            }
        }

        /// <summary>
        /// Resolves a post name from the formula against the posts of this post's own cost group.
        /// </summary>
        private KostenPostEntity txtAggrFormule_KostenPostRequestedByNaam(string naam)
        {
            return m_kostenPeriode.KostenPost.KostenGroep.KostenPost.GetKostenPostByNaam(naam);
        }

        private KostenPostEntity txtAggrFormule_KostenPostRequestedByGuid(Guid id)
        {
            // Same lookup as by name, but by post id, also limited to this cost group.
            return m_kostenPeriode.KostenPost.KostenGroep.KostenPost.GetKostenPostById(id);
        }

        /// <summary>
        /// Each pass parses the stored formula into the text shown to the user and a test formula,
        /// then evaluates the test formula with a new AggrFormula. No error message means success:
        /// a black "in orde" label, the accept icon and true. An error sets a red label with the
        /// message and the exclamation icon. Every pass parses the same stored formula; after three
        /// failing passes false is returned with the error display and the last parsed display text
        /// left in place.
        /// </summary>
        private bool ProcessAggrFormula(out String displayText)
        {
            displayText = "";
            string testFormula = "";
            for (int i = 0; i < 3; i++)
            {
                this.txtAggrFormule.ParseRawFormula(m_kostenPeriode.AggregatieFormule, out displayText, out testFormula);
                AggrFormula f = new AggrFormula();
                decimal result;
                string errMsg;
                f.EvalFormula(testFormula, out result, out errMsg);
                if (string.IsNullOrEmpty(errMsg))
                {
                    lblAggrFormuleResult.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                    lblAggrFormuleResult.Content = "Formule is in orde.";
                    imgAggrFormuleResult.Source = EntityIcons.GetBitmapImage("accept.png");
                    return true;
                }
                else
                {
                    lblAggrFormuleResult.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                    lblAggrFormuleResult.Content = "Fout: " + errMsg;
                    imgAggrFormuleResult.Source = EntityIcons.GetBitmapImage("exclamation.png");
                }
            }
            return false;
        }

        #endregion
    }
}
