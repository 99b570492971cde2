/*
 * Collects report options: whether to include the NCW report and the budget report, a start
 * aftercare year, a number of years, a price-level type and a year display type. The Project
 * setter fills two price-level radio labels from the project's financial settings. The two check
 * boxes drive EnableControls, which enables only the options that belong to the chosen reports. OK
 * validates and hides the window, and Cancel hides it. Because the window is hidden rather than
 * closed, the caller reads MessageBoxResult and the option properties afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RnBCommon;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.HelperClasses;
using ORMKENTALLEN.RelationClasses;


namespace RnB
{
    /// <summary>
    /// Interaction logic for winRapportageDialog.xaml
    /// </summary>
    public partial class winRapportageDialog : System.Windows.Window 
    {
        /// <summary>
        /// Set only by OK (after validation passes) or by Cancel. If the window is closed another
        /// way, it keeps its default value MessageBoxResult.None.
        /// </summary>
        private MessageBoxResult m_messageboxResult;
        /// <summary>
        /// Supplied through the write-only Project property and read by SetControls.
        /// </summary>
        private ORMRAMING.EntityClasses.KostenGroepEntity m_project;

        #region Constructors
            public winRapportageDialog()
            {
                InitializeComponent();
            }
        #endregion


        #region Methods and properties

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Now that the window is loaded, the options follow the two report check boxes.
            EnableControls();
        }

        /// <summary>
        /// Zet de labels van de diverse controls zodat ze voldoen aan de verwachte presentatie, dat wil zeggen, zodat ze project specifiek zijn.
        /// </summary>
        private void SetControls()
        {
            // Reads only the first SettingFinancieel entry. For example, an AanvangsjaarNcwcalc of
            // 2020 gives the label "prijspeil aanvang nazorg (2020)".
            radPrijspeilJaarAanvangNazorg.Content = "prijspeil aanvang nazorg (" + m_project.SettingFinancieel[0].AanvangsjaarNcwcalc.ToString() + ")";
            radPrijspeilInvoer.Content = "prijspeil invoer (" + m_project.SettingFinancieel[0].JaarPrijspeil.ToString() + ")";
        }
        /// <summary>
        /// Write-only and calls SetControls at once, so it expects a project with at least one
        /// SettingFinancieel entry.
        /// </summary>
        public ORMRAMING.EntityClasses.KostenGroepEntity Project 
        { 
            set 
            {
                this.m_project = value;
                SetControls();
            }
        }

        public MessageBoxResult MessageBoxResult
        {
            get { return m_messageboxResult; }
        }

        
        /// <summary>
        /// Reads the check box state directly; the caller uses it to decide whether to build the
        /// NCW report.
        /// </summary>
        public bool IncludeNCWRap
        {
            get { return chkIncludeNCWrap.IsChecked.Value; }
        }

        public bool IncludeBegrotingsrap
        {
            get { return chkIncludeBegrotingsrap.IsChecked.Value; }
        }

        /// <summary>
        /// Null when the box holds no integer. ValidateUserInput only checks that the text is
        /// non-empty, and only when the budget report is chosen.
        /// </summary>
        public int? StartNazorgjaar
        {
            get { return this.txtStartNazorgjaar.ValueInteger;}
        }

        public int? AantalJaar
        {
            get { return this.txtAantalJaar.ValueInteger;}
        } 

        /// <summary>
        /// Tests the radio buttons in a fixed order and returns the first one that is checked.
        /// Throws NotImplementedException when none of the three is checked.
        /// </summary>
        public enmPrijsPeiltype PrijsPeiltype 
        {
            get 
            {
                if (radPrijspeilInvoer.IsChecked.Value)
                {
                    return enmPrijsPeiltype.invoer;
                }
                else
                {
                    if (radPrijspeilJaaruitgave.IsChecked.Value)
                    {
                        return enmPrijsPeiltype.jaaruitgave;
                    }
                    else if (radPrijspeilJaarAanvangNazorg.IsChecked.Value)
                    {
                        return enmPrijsPeiltype.aanvangnazorg;
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                }
            }  
        }

        /// <summary>
        /// Same pattern as PrijsPeiltype: the four year-display radios are tested in order, and it
        /// throws when none is checked.
        /// </summary>
        public enmJaarTypeRapportage JaarTypeRapportage
        {
            get 
            {
                if (radJarenDisplayInvoerformat.IsChecked.Value)
                {
                    return enmJaarTypeRapportage.conformInvoer;
                }
                else if (radJarenDisplayKalenderjaar.IsChecked.Value)
                {
                    return enmJaarTypeRapportage.kalenderjaar;
                }
                else if (radJarenDisplayNazENkaljaar.IsChecked.Value)
                {
                    return enmJaarTypeRapportage.zowelNazJrAlsKalJr;
                }
                else if (radJarenDisplayNazorgjaar.IsChecked.Value)
                {
                    return enmJaarTypeRapportage.nazorgjaar;
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }
       


        #endregion

        #region UI event handlers

        /// <summary>
        /// When validation fails, the warning has already been shown, and the window stays open
        /// with the result unchanged.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateUserInput())
            {
                m_messageboxResult = MessageBoxResult.OK;
                // Hide keeps the instance alive, so the caller can still read the chosen options
                // after the dialog returns.
                this.Hide();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            m_messageboxResult = MessageBoxResult.Cancel;
            this.Hide();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Checks only when the budget report is chosen. The start year is checked before the
        /// number of years, so at most one warning appears per click. Only empty text is rejected;
        /// the numeric content is not checked here.
        /// </summary>
        private bool ValidateUserInput()
        {
            bool rt = true;
            if (this.chkIncludeBegrotingsrap.IsChecked.Value)
            {
                
                if (this.txtStartNazorgjaar.Text == "")
                {
                    MessageBox.Show("Als u een begrotingsrapportage genereert dient u een startjaar (als nazorgjaar) in te voeren.", "Rapportage", MessageBoxButton.OK, MessageBoxImage.Warning);
                    rt = false;
                }
                else if (this.txtAantalJaar.Text == "")
                {
                    MessageBox.Show("Als u een begrotingsrapportage genereert dient u een aantal jaren in te voeren waarover gerapporteerd moet worden.", "Rapportage", MessageBoxButton.OK, MessageBoxImage.Warning);
                    rt = false;
                }

                
            }
            return rt;
        }


        #endregion

        /// <summary>
        /// All four check box handlers route to EnableControls, so checking and unchecking are
        /// handled the same way.
        /// </summary>
        private void chkIncludeNCWrap_Checked(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        private void chkIncludeNCWrap_Unchecked(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        private void chkIncludeBegrotingsrap_Checked(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        private void chkIncludeBegrotingsrap_Unchecked(object sender, RoutedEventArgs e)
        {
            EnableControls();
        }

        private void EnableControls()
        {
            // even opletten, tijdens laden (InitializeComponent) worden controls enabled op basis van events die vroegtijdig aftuigd worden.
            if (!this.IsLoaded) { return; }

            // The NCW report check box gates the four year-display radios, which only
            // JaarTypeRapportage uses.
            radJarenDisplayInvoerformat.IsEnabled = chkIncludeNCWrap.IsChecked.Value;
            radJarenDisplayKalenderjaar.IsEnabled = chkIncludeNCWrap.IsChecked.Value;
            radJarenDisplayNazorgjaar.IsEnabled = chkIncludeNCWrap.IsChecked.Value;
            radJarenDisplayNazENkaljaar.IsEnabled = chkIncludeNCWrap.IsChecked.Value;

            // The budget report check box gates the year inputs and the price-level radios,
            // matching the fields that ValidateUserInput requires for that report.
            txtAantalJaar.IsEnabled = chkIncludeBegrotingsrap.IsChecked.Value;
            txtStartNazorgjaar.IsEnabled = chkIncludeBegrotingsrap.IsChecked.Value;
            radPrijspeilInvoer.IsEnabled = chkIncludeBegrotingsrap.IsChecked.Value;
            radPrijspeilJaaruitgave.IsEnabled = chkIncludeBegrotingsrap.IsChecked.Value;
            radPrijspeilJaarAanvangNazorg.IsEnabled = chkIncludeBegrotingsrap.IsChecked.Value;
 
        }



    }
}
