/*
 * Shows one KentalEntity for editing, with min/max pairs for frequency, cost per time, start year
 * and end year, plus name, circumstances and remark. EntityToUI stores the entity in m_kental,
 * clears every field and fills the checkboxes, radio buttons and text boxes from it. The
 * UItoEntity getter writes the current UI state back into that same entity and returns it, so
 * EntityToUI must have run first. Each block is switched on by a "Has" checkbox, and toggling a
 * checkbox or picking a radio button calls UIMain helpers for the dependent controls. In apply
 * mode an extra button raises ApplyKentalRequested with the held entity.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using SD.LLBLGen.Pro.ORMSupportClasses;

using RnBCommon;
using ORMKENTALLEN;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.HelperClasses;
using ORMKENTALLEN.RelationClasses; 

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailBasiskental.xaml
    /// </summary>
    public partial class UC_DetailBasiskental : UserControl, IDisplayDetail
    {
        /// <summary>
        /// Raised only by btnApplyKental_Click, with m_kental as the argument.
        /// </summary>
        public event RnBApplyKentalRequested ApplyKentalRequested;

        /// <summary>
        /// The entity last passed to EntityToUI. UItoEntity writes into this same object and
        /// returns it, and the apply button passes it on, so all three share one instance. It stays
        /// null until EntityToUI runs.
        /// </summary>
        private KentalEntity m_kental;

        public UC_DetailBasiskental()
        {
            InitializeComponent();
            // Handlers are wired after InitializeComponent because only then does the logical tree
            // hold the radio buttons to find. Running the registration a second time would
            // subscribe every radio button twice.
            RegisterEventRadiobuttonChecked(this);
        }



        #region    set- en gets


        /// <summary>
        /// Als KentalApplyModus = true dan is deze uc speciaal ingericht om kentallen toe te passen (op een kentalgroup, scenario, project, RAMINGregel, gebruikerskental)
        /// </summary>
        public Boolean KentalApplyModus
        {
            // Set-only. Hiding uses Collapsed rather than Hidden, so the hidden button also gives
            // up its layout space.
            set
            {
                if (value == true)
                {
                    btnApplyKental.Visibility = Visibility.Visible;
                }
                else
                {
                    btnApplyKental.Visibility = Visibility.Collapsed;
                }
            }
        }



        /// <summary>
        /// Unchecks every checkbox and radio button and empties every text box of the four min/max
        /// blocks. EntityToUI calls it before filling, so no value from a previously shown entity
        /// stays where the new one has none. Name, circumstances and remark are left alone because
        /// EntityToUI overwrites them later.
        /// </summary>
        private void ClearUI()
        {
            #region      clear details
            this.chkHasFrequentieMin.IsCheckedEx = false;
            this.radJaarPerKeerMin.IsCheckedEx = false;
            this.radKeerPerJaarMin.IsCheckedEx = false;
            this.radEenmaligMin.IsCheckedEx = false;
            this.txtKeerPerJaarMin.Text = "";
            this.txtJaarPerKeerMin.Text = "";

            this.chkHasFrequentieMax.IsCheckedEx = false;
            this.radJaarPerKeerMax.IsCheckedEx = false;
            this.radKeerPerJaarMax.IsCheckedEx = false;
            this.radEenmaligMax.IsCheckedEx = false;
            this.txtKeerPerJaarMax.Text = "";
            this.txtJaarPerKeerMax.Text = "";

            this.chkHasKostenPerKeerMin.IsCheckedEx = false;
            this.radVastbedragMin.IsCheckedEx = false;
            this.radAlsPercMin.IsCheckedEx = false;
            this.radPerEenheidMin.IsCheckedEx = false;
            this.txtBedragEuroPerEenheidMin.Text = "";
            this.txtBedragEenheidMin.Text = "";
            this.txtBedragAantalAlsPercMin.Text = "";
            this.txtBedragEuroAlsPercMin.Text = "";
            this.txtBedragEuroVastbedragMin.Text = "";

            this.chkHasKostenPerKeerMax.IsCheckedEx = false;
            this.radVastbedragMax.IsCheckedEx = false;
            this.radAlsPercMax.IsCheckedEx = false;
            this.radPerEenheidMax.IsCheckedEx = false;
            this.txtBedragEuroPerEenheidMax.Text = "";
            this.txtBedragEenheidMax.Text = "";
            this.txtBedragAantalAlsPercMax.Text = "";
            this.txtBedragEuroAlsPercMax.Text = "";
            this.txtBedragEuroVastbedragMax.Text = "";

            this.chkHasStartjaarMin.IsCheckedEx = false;
            this.txtStartjaarNazorgjaarMin.Text = "";

            this.chkHasStartjaarMax.IsCheckedEx = false;
            this.txtStartjaarNazorgjaarMax.Text = "";

            this.chkHasEindjaarMin.IsCheckedEx = false;
            this.radEindjaarNazorgjaarMin.IsCheckedEx = false;
            this.radEindjaarEeuwigdurendMin.IsCheckedEx = false;
            this.txtEindjaarNazorgjaarMin.Text = "";

            this.chkHasEindjaarMax.IsCheckedEx = false;
            this.radEindjaarNazorgjaarMax.IsCheckedEx = false;
            this.radEindjaarEeuwigdurendMax.IsCheckedEx = false;
            this.txtEindjaarNazorgjaarMax.Text = "";
            #endregion
        }
        


        /// <summary>
        /// In principe wordt je voor update/delete/new op deze user control gedirigeerd. Voor update/delete blijt tevens
        /// de keyattribute vastgelegd.
        /// 
        /// In geval van new is het gereed maken van een nieuw obj voor CRUD, de responsibility die dit doen
        /// dus eerst reseten, dan fris vullen.
        /// 
        /// </summary>
        public void EntityToUI(EntityBase entity)
        {
            // The cast fails with InvalidCastException for any other entity type, before m_kental
            // or any control is changed.
            this.m_kental = (KentalEntity)entity;
            // Clearing comes before filling because the blocks below only set controls whose Has
            // flag is true. Everything else must already be empty.
            this.ClearUI();

            #region      1/ Frequentie
            // The checkbox is checked only when the flag is set; otherwise it keeps the unchecked
            // state from ClearUI. For example, keerperjaar with FreqValueMin 4 checks
            // radKeerPerJaarMin and shows "4", while eenmalig checks its radio button and shows no
            // number.
            if (m_kental.HasFrequentieMin == true)
            {
                this.chkHasFrequentieMin.IsCheckedEx = true;

                // UItoEntity stores the enmFreqType value of the chosen option. Any other value,
                // such as the 0 written when the box was off, takes the default branch and
                // unchecks the box.
                switch ((enmFreqType)this.m_kental.FreqTypeMin)
                {
                    case enmFreqType.keerperjaar:
                        this.radKeerPerJaarMin.IsCheckedEx = true;

                        // FreqValueMin is nullable, since UItoEntity can write null to it, and a
                        // nullable without a value turns into an empty string here.
                        this.txtKeerPerJaarMin.Text = m_kental.FreqValueMin.ToString();

                        break;
                    case enmFreqType.jaarperkeer:
                        this.radJaarPerKeerMin.IsCheckedEx = true;
                        this.txtJaarPerKeerMin.Text = m_kental.FreqValueMin.ToString();
                        break;
                    case enmFreqType.eenmalig:
                        this.radEenmaligMin.IsCheckedEx = true;
                        break;
                    default:
                        this.chkHasFrequentieMin.IsCheckedEx = false;
                        break;
                }
            }

            // Same mapping as the min block, applied to the max fields and controls.
            if (m_kental.HasFrequentieMax == true)
            {
                this.chkHasFrequentieMax.IsCheckedEx = true;

                switch ((enmFreqType)this.m_kental.FreqTypeMax)
                {
                    case enmFreqType.keerperjaar:
                        this.radKeerPerJaarMax.IsCheckedEx = true;

                        this.txtKeerPerJaarMax.Text = m_kental.FreqValueMax.ToString();

                        break;
                    case enmFreqType.jaarperkeer:
                        this.radJaarPerKeerMax.IsCheckedEx = true;
                        this.txtJaarPerKeerMax.Text = m_kental.FreqValueMax.ToString();
                        break;
                    case enmFreqType.eenmalig:
                        this.radEenmaligMax.IsCheckedEx = true;
                        break;
                    default:
                        this.chkHasFrequentieMax.IsCheckedEx = false;
                        break;
                }
            }
            #endregion

            #region      2/  Kosten
            // The label is rebuilt on every call from the project's JaarPrijspeil, reached through
            // KentalGroep. The entity must therefore have a group that leads to a project before
            // it can be shown.
            this.chkHasKostenPerKeerMin.Content = string.Format("Kosten/keer min (prijspeil {0}), {1}", this.m_kental.KentalGroep.GetProject().JaarPrijspeil, "ex. BTW");

            if (m_kental.HasKostenPerKeerMin == true)
            {
                this.chkHasKostenPerKeerMin.IsCheckedEx = true;

                switch ((enmBedragType)this.m_kental.BedragTypeMin)
                {
                    case enmBedragType.pereenheid:
                        this.radPerEenheidMin.IsCheckedEx = true;

                        // The "#.00" format always shows two decimals and drops a leading zero:
                        // 1234.5 shows "1234.50", 0.5 shows ".50" and 0 shows ".00".
                        this.txtBedragEuroPerEenheidMin.Text = string.Format("{0:#.00}", m_kental.BedragEuroMin);
                        this.txtBedragEenheidMin.Text = m_kental.BedragEenheidMin.ToString();
                        break;
                    case enmBedragType.alsPerc:
                        // The percentage option restores two values: the number in BedragAantalMin
                        // and the euro amount in BedragEuroMin.
                        this.radAlsPercMin.IsCheckedEx = true;

                        this.txtBedragAantalAlsPercMin.Text = m_kental.BedragAantalMin.ToString();
                        this.txtBedragEuroAlsPercMin.Text = string.Format("{0:#.00}", this.m_kental.BedragEuroMin);
                        break;
                    case enmBedragType.vastbedrag:
                        this.radVastbedragMin.IsCheckedEx = true;
                        this.txtBedragEuroVastbedragMin.Text = string.Format("{0:#.00}", m_kental.BedragEuroMin);
                        break;
                    default:
                        this.chkHasKostenPerKeerMin.IsCheckedEx = false;
                        break;
                }
            }

            // Built the same way as the min label, from the same project value.
            this.chkHasKostenPerKeerMax.Content = string.Format("Kosten/keer max (prijspeil {0}), {1}", this.m_kental.KentalGroep.GetProject().JaarPrijspeil, "ex. BTW");

            if (m_kental.HasKostenPerKeerMax == true)
            {
                this.chkHasKostenPerKeerMax.IsCheckedEx = true;

                switch ((enmBedragType)this.m_kental.BedragTypeMax)
                {
                    // Same three options as the min block, read from the max fields.
                    case enmBedragType.pereenheid:
                        this.radPerEenheidMax.IsCheckedEx = true;
                        
                        this.txtBedragEuroPerEenheidMax.Text = string.Format("{0:#.00}", m_kental.BedragEuroMax);
                        this.txtBedragEenheidMax.Text = m_kental.BedragEenheidMax.ToString();
                        break;
                    case enmBedragType.alsPerc:
                        this.radAlsPercMax.IsCheckedEx = true;

                        this.txtBedragAantalAlsPercMax.Text = m_kental.BedragAantalMax.ToString();
                        this.txtBedragEuroAlsPercMax.Text = string.Format("{0:#.00}", this.m_kental.BedragEuroMax);
                        break;
                    case enmBedragType.vastbedrag:
                        this.radVastbedragMax.IsCheckedEx = true;
                        this.txtBedragEuroVastbedragMax.Text = string.Format("{0:#.00}", m_kental.BedragEuroMax);
                        break;
                    default:
                        this.chkHasKostenPerKeerMax.IsCheckedEx = false;
                        break;
                }
            }
            #endregion

            #region      3/  Startjaar en Eindjaar.
            // Start years have no type choice, so only the checkbox and the year are restored.
            // Whether the text box is enabled is decided further down by the direct call to
            // chkHasXXX_Changed.
            if (m_kental.HasStartjaarMin == true)
            {
                this.chkHasStartjaarMin.IsCheckedEx = true;
                this.txtStartjaarNazorgjaarMin.Text = m_kental.StartjaarMin.ToString();
            }

            if (m_kental.HasStartjaarMax == true)
            {
                this.chkHasStartjaarMax.IsCheckedEx = true;
                this.txtStartjaarNazorgjaarMax.Text = m_kental.StartjaarMax.ToString();
            }

            // End years have two forms: nazorgjaar restores a year, while eeuwigdurend only checks
            // its radio button, because UItoEntity stores no year for it.
            if (m_kental.HasEindjaarMin == true)
            {
                this.chkHasEindjaarMin.IsCheckedEx = true;
                // UItoEntity stores the enmJaarType value of the chosen option.
                switch ((enmJaarType)this.m_kental.EindJaarTypeMin)
                {
                    case enmJaarType.nazorgjaar:
                        this.radEindjaarNazorgjaarMin.IsCheckedEx = true;
                        this.txtEindjaarNazorgjaarMin.Text = m_kental.EindjaarMin.ToString();
                        break;
                    case enmJaarType.eeuwigdurend:
                        this.radEindjaarEeuwigdurendMin.IsCheckedEx = true;

                        break;
                    default:
                        this.chkHasEindjaarMin.IsCheckedEx = false;
                        break;
                }
            }

            // Same mapping as the min end year, for the max fields.
            if (m_kental.HasEindjaarMax == true)
            {
                this.chkHasEindjaarMax.IsCheckedEx = true;
                switch ((enmJaarType)this.m_kental.EindJaarTypeMax)
                {
                    case enmJaarType.nazorgjaar:
                        this.radEindjaarNazorgjaarMax.IsCheckedEx = true;
                        this.txtEindjaarNazorgjaarMax.Text = m_kental.EindjaarMax.ToString();
                        break;
                    case enmJaarType.eeuwigdurend:
                        this.radEindjaarEeuwigdurendMax.IsCheckedEx = true;

                        break;
                    default:
                        this.chkHasEindjaarMax.IsCheckedEx = false;
                        break;
                }
            }
            #endregion

            // These three texts are copied whatever the Has flags are.
            this.txtNaam.Text = m_kental.Naam;
            this.txtOmstandigheden.Text = m_kental.Omstandigheden;
            this.txtOpmerking.Text = m_kental.Opmerking;
            
            // Each radio-button group is passed to UIMain.ResetRadioButtonGroep together with the
            // entity's Has flag. This runs after all checkboxes and radio buttons already hold
            // their values.
            UIMain.ResetRadioButtonGroep(this.grpFrequentieMin, m_kental.HasFrequentieMin);
            UIMain.ResetRadioButtonGroep(this.grpFrequentieMax, m_kental.HasFrequentieMax);
            UIMain.ResetRadioButtonGroep(this.grpKostenPerKeerMin, m_kental.HasKostenPerKeerMin);
            UIMain.ResetRadioButtonGroep(this.grpKostenPerKeerMax, m_kental.HasKostenPerKeerMax);
            UIMain.ResetRadioButtonGroep(this.grpEindjaarMin, m_kental.HasEindjaarMin);
            UIMain.ResetRadioButtonGroep(this.grpEindjaarMax, m_kental.HasEindjaarMax);

            // The start-year boxes have no radio group. The checkbox handler is called directly,
            // and with only the sender used it enables the year text box or disables and empties
            // it, to match the restored checkbox.
            chkHasXXX_Changed(this.chkHasStartjaarMin, null);
            chkHasXXX_Changed(this.chkHasStartjaarMax, null);

            // For a new entity the cursor goes to the name with its text selected, so typing
            // replaces it at once.
            if (entity.IsNew == true)
            {
                this.txtNaam.SetKeyboardFocus();
                this.txtNaam.SelectAll();
            }
        }

        /// <summary>
        /// Enabled-ness van de apply knop mag/moet gezet kunnen worden
        /// </summary>
        public Boolean IsApplyKentalEnabled
        {
            // Only the enabled state of the button; its visibility is set separately through
            // KentalApplyModus.
            get
            {
                return this.btnApplyKental.IsEnabled;
            }
            set
            {
                this.btnApplyKental.IsEnabled = value;
            }
        }


        /// <summary>
        /// De momentopname van de user control press naar entity vertalen
        /// </summary>
        public EntityBase UItoEntity
        {
            // This getter has side effects. It writes into m_kental, can uncheck checkboxes in the
            // UI when a block is on but has no option chosen, and returns the same instance
            // EntityToUI received. Reading it before EntityToUI has run fails on the null
            // m_kental.
            get
            {
                #region    Frequentie
                // A checkbox that is off stores type 0, which matches none of the options
                // EntityToUI knows.
                if (chkHasFrequentieMin.IsCheckedEx == false)
                {
                    this.m_kental.FreqTypeMin = 0;
                }
                else
                {
                    // The first checked radio button decides the type. For example,
                    // radJaarPerKeerMin with "3" stores jaarperkeer as the type and 3 as the
                    // value.
                    if (this.radKeerPerJaarMin.IsCheckedEx == true)
                    {
                        this.m_kental.FreqTypeMin = (int)enmFreqType.keerperjaar;
                        m_kental.FreqValueMin = this.txtKeerPerJaarMin.ValueInteger;
                    }
                    else if (this.radJaarPerKeerMin.IsCheckedEx == true)
                    {
                        this.m_kental.FreqTypeMin = (int)enmFreqType.jaarperkeer;
                        this.m_kental.FreqValueMin = this.txtJaarPerKeerMin.ValueInteger;
                    }
                    else if (this.radEenmaligMin.IsCheckedEx == true)
                    {
                        // Once only (eenmalig) has no count, so the value is set to null.
                        this.m_kental.FreqTypeMin = (int)enmFreqType.eenmalig;
                        this.m_kental.FreqValueMin = null;
                    }
                    else
                    {
                        // The box is on but no option is chosen, so the checkbox is unchecked in
                        // the UI. Because the Has flags are read from the checkboxes at the end,
                        // HasFrequentieMin is then stored as false.
                        this.chkHasFrequentieMin.IsCheckedEx = false;
                    }
                }
                // Same rules as the min frequency, for the max fields.
                if (this.chkHasFrequentieMax.IsCheckedEx == false)
                {
                    this.m_kental.FreqTypeMax = 0;
                }
                else
                {
                    if (this.radKeerPerJaarMax.IsCheckedEx == true)
                    {
                        this.m_kental.FreqTypeMax = (int)enmFreqType.keerperjaar;
                        m_kental.FreqValueMax = this.txtKeerPerJaarMax.ValueInteger;
                    }
                    else if (this.radJaarPerKeerMax.IsCheckedEx == true)
                    {
                        this.m_kental.FreqTypeMax = (int)enmFreqType.jaarperkeer;
                        this.m_kental.FreqValueMax = this.txtJaarPerKeerMax.ValueInteger;
                    }
                    else if (this.radEenmaligMax.IsCheckedEx == true)
                    {
                        this.m_kental.FreqTypeMax = (int)enmFreqType.eenmalig;
                        this.m_kental.FreqValueMax = null;
                    }
                    else
                    {
                        this.chkHasFrequentieMax.IsCheckedEx = false;
                    }
                }
                #endregion

                #region   Kosten
                // With the box off, the type becomes 0 and both the euro amount and the unit
                // become null.
                if (this.chkHasKostenPerKeerMin.IsCheckedEx == false)
                {
                    m_kental.BedragTypeMin = 0;
                    m_kental.BedragEuroMin = null;
                    m_kental.BedragEenheidMin = null;
                }
                else
                {
                    if (this.radPerEenheidMin.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMin = (int)enmBedragType.pereenheid;
                        // The text box gives the amount as Decimal? with all its digits, and null
                        // stays null.
                        m_kental.BedragEuroMin = this.txtBedragEuroPerEenheidMin.ValueDecimal;
                        // The unit is stored as the raw text, without parsing or checking.
                        m_kental.BedragEenheidMin = this.txtBedragEenheidMin.Text;
                    }
                    else if (this.radAlsPercMin.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMin = (int)enmBedragType.alsPerc;
                        // The percentage number is read as a single-precision value, next to the
                        // euro amount it applies to.
                        m_kental.BedragAantalMin = this.txtBedragAantalAlsPercMin.ValueSingle;
                        m_kental.BedragEuroMin = this.txtBedragEuroAlsPercMin.ValueDecimal;
                    }
                    else if (this.radVastbedragMin.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMin = (int)enmBedragType.vastbedrag;
                        m_kental.BedragEuroMin = this.txtBedragEuroVastbedragMin.ValueDecimal;
                    }
                    else
                    {
                        // Same rule as for frequency: with no option chosen, the checkbox is
                        // unchecked and the stored flag ends up false.
                        this.chkHasKostenPerKeerMin.IsCheckedEx = false;
                    }
                }

                // Same rules as the min cost block, for the max fields.
                if (this.chkHasKostenPerKeerMax.IsCheckedEx == false)
                {
                    m_kental.BedragTypeMax = 0;
                    m_kental.BedragEuroMax = null;
                    m_kental.BedragEenheidMax = null;
                }
                else
                {
                    if (this.radPerEenheidMax.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMax = (int)enmBedragType.pereenheid;
                        m_kental.BedragEuroMax = this.txtBedragEuroPerEenheidMax.ValueDecimal;
                        m_kental.BedragEenheidMax = this.txtBedragEenheidMax.Text;
                    }
                    else if (this.radAlsPercMax.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMax = (int)enmBedragType.alsPerc;
                        m_kental.BedragAantalMax = this.txtBedragAantalAlsPercMax.ValueSingle;
                        m_kental.BedragEuroMax = this.txtBedragEuroAlsPercMax.ValueDecimal;
                    }
                    else if (this.radVastbedragMax.IsCheckedEx == true)
                    {
                        m_kental.BedragTypeMax = (int)enmBedragType.vastbedrag;
                        m_kental.BedragEuroMax = this.txtBedragEuroVastbedragMax.ValueDecimal;
                    }
                    else
                    {
                        this.chkHasKostenPerKeerMax.IsCheckedEx = false;
                    }
                }
                #endregion

                #region   Startjaar en eindjaar
                // Here the checkbox follows the text. If the year box gives no integer, the
                // checkbox is unchecked. For example, "5" stores StartjaarMin 5 and keeps the
                // flag, while an empty box, which chkHasXXX_Changed produces whenever the box is
                // off, ends with HasStartjaarMin false.
                if (this.txtStartjaarNazorgjaarMin.ValueInteger == null)
                {
                    this.chkHasStartjaarMin.IsCheckedEx = false;
                }
                else
                {
                    this.m_kental.StartjaarMin = this.txtStartjaarNazorgjaarMin.ValueInteger;
                }
                // A start year only has the nazorgjaar form, so the type is always nazorgjaar,
                // whether or not a year was given.
                this.m_kental.StartjaarTypeMin = (int)enmJaarType.nazorgjaar;

                // Same rule for the max start year.
                if (this.txtStartjaarNazorgjaarMax.ValueInteger == null)
                {
                    this.chkHasStartjaarMax.IsCheckedEx = false;
                }
                else
                {
                    this.m_kental.StartjaarMax = this.txtStartjaarNazorgjaarMax.ValueInteger;
                }
                this.m_kental.StartjaarTypeMax = (int)enmJaarType.nazorgjaar;

                // With the box off, the type becomes 0 and the year becomes null.
                if (chkHasEindjaarMin.IsCheckedEx == false)
                {
                    this.m_kental.EindJaarTypeMin = 0;
                    this.m_kental.EindjaarMin = null;
                }
                else
                {
                    if (this.radEindjaarNazorgjaarMin.IsCheckedEx == true)
                    {
                        this.m_kental.EindJaarTypeMin = (int)enmJaarType.nazorgjaar;
                        this.m_kental.EindjaarMin = this.txtEindjaarNazorgjaarMin.ValueInteger;
                    }
                    else if (this.radEindjaarEeuwigdurendMin.IsCheckedEx == true)
                    {
                        // Eeuwigdurend has no end year, so the stored year is null.
                        this.m_kental.EindJaarTypeMin = (int)enmJaarType.eeuwigdurend;
                        this.m_kental.EindjaarMin = null;
                    }
                    else
                    {
                        // No form chosen, so the checkbox is unchecked and HasEindjaarMin is
                        // stored as false below.
                        this.chkHasEindjaarMin.IsCheckedEx = false;
                    }
                }
                // Same rules as the min end year, for the max fields.
                if (chkHasEindjaarMax.IsCheckedEx == false)
                {
                    this.m_kental.EindJaarTypeMax = 0;
                    this.m_kental.EindjaarMax = null;
                }
                else
                {
                    if (this.radEindjaarNazorgjaarMax.IsCheckedEx == true)
                    {
                        this.m_kental.EindJaarTypeMax = (int)enmJaarType.nazorgjaar;
                        this.m_kental.EindjaarMax = this.txtEindjaarNazorgjaarMax.ValueInteger;
                    }
                    else if (this.radEindjaarEeuwigdurendMax.IsCheckedEx == true)
                    {
                        this.m_kental.EindJaarTypeMax = (int)enmJaarType.eeuwigdurend;
                        this.m_kental.EindjaarMax = null;
                    }
                    else
                    {
                        this.chkHasEindjaarMax.IsCheckedEx = false;
                    }
                }
                #endregion

                // The flags are read last, after every block above may have unchecked its
                // checkbox. This way each stored Has flag agrees with the type and value fields
                // just written.
                this.m_kental.HasFrequentieMin = this.chkHasFrequentieMin.IsCheckedEx.Value;
                this.m_kental.HasFrequentieMax = this.chkHasFrequentieMax.IsCheckedEx.Value;
                this.m_kental.HasKostenPerKeerMin = this.chkHasKostenPerKeerMin.IsCheckedEx.Value;
                this.m_kental.HasKostenPerKeerMax = this.chkHasKostenPerKeerMax.IsCheckedEx.Value;
                this.m_kental.HasStartjaarMin = this.chkHasStartjaarMin.IsCheckedEx.Value;
                this.m_kental.HasStartjaarMax = this.chkHasStartjaarMax.IsCheckedEx.Value;
                this.m_kental.HasEindjaarMin = this.chkHasEindjaarMin.IsCheckedEx.Value;
                this.m_kental.HasEindjaarMax = this.chkHasEindjaarMax.IsCheckedEx.Value;
                // The texts are stored as typed, with no trimming or checks.
                this.m_kental.Naam = this.txtNaam.Text;
                this.m_kental.Omstandigheden = this.txtOmstandigheden.Text;
                this.m_kental.Opmerking = this.txtOpmerking.Text;

                return this.m_kental;
         
            }
        }



        #endregion
         

        #region    event handlers

        /// <summary>
        /// Expects the radio button to sit in a StackPanel that is the content of a GroupBox; any
        /// other layout makes a cast throw here. The group box is passed to
        /// UIMain.CascadeDependingControlStates with fixed flags.
        /// </summary>
        private void radiobuttonChecked(object sender, RoutedEventArgs e)
        {
            RadiobuttonEx rb = (RadiobuttonEx)sender;
            GroupBox gbx = (GroupBox)((StackPanel)rb.Parent).Parent;
            UIMain.CascadeDependingControlStates(gbx, false, false, true, true);
        }


        /// <summary>
        /// Op alle radiobuttoms een checkedchanged event opzetten
        /// </summary>
        /// <param name="parentItem"></param>
        private void RegisterEventRadiobuttonChecked(FrameworkElement parentItem)
        {
            // Walks the logical tree depth first. A RadiobuttonEx is subscribed and not searched
            // further, any other FrameworkElement is searched, and anything else, such as plain
            // content strings, is skipped.
            foreach (Object o in LogicalTreeHelper.GetChildren(parentItem))
            {
                if (o is RadiobuttonEx)
                {
                    ((RadiobuttonEx)o).Checked += new RoutedEventHandler(radiobuttonChecked);
                }
                else if (o is FrameworkElement)
                {
                    RegisterEventRadiobuttonChecked((FrameworkElement)o);
                }
            }
        }



        // checkbox has changed
        private void chkHasXXX_Changed(object sender, RoutedEventArgs e)
        {
            // Also called directly from EntityToUI with a null event argument; only the sender is
            // used. Any exception, such as a failed cast when the checkbox does not sit directly
            // in a GroupBox whose content is a StackPanel, is shown in an error box instead of
            // going further.
            try
            {
                GroupBox gbx = (GroupBox)((CheckBoxEx)sender).Parent;
                StackPanel sp = (StackPanel)gbx.Content;

                CheckBoxEx chk = (CheckBoxEx)sender;

                // The start-year checkboxes control a single text box rather than a radio group,
                // so they are handled by reference before the general case.
                if (chk == this.chkHasStartjaarMin)
                {
                    // Checking enables the year box. Unchecking disables and empties it, so
                    // UItoEntity later finds no year and stores the flag as false.
                    if (chk.IsChecked.Value == true)
                    {
                        this.txtStartjaarNazorgjaarMin.IsEnabled = true;
                    }
                    else
                    {
                        this.txtStartjaarNazorgjaarMin.IsEnabled = false;
                        this.txtStartjaarNazorgjaarMin.Text = "";
                    }
                }
                else if (chk == this.chkHasStartjaarMax)
                {
                    if (chk.IsChecked.Value == true)
                    {
                        this.txtStartjaarNazorgjaarMax.IsEnabled = true;
                    }
                    else
                    {
                        this.txtStartjaarNazorgjaarMax.IsEnabled = false;
                        this.txtStartjaarNazorgjaarMax.Text = "";
                    }
                }
                else
                {
                    // All other Has checkboxes hand their group box and new state to
                    // UIMain.ResetRadioButtonGroep, the same call EntityToUI makes after loading.
                    UIMain.ResetRadioButtonGroep(gbx, chk.IsCheckedEx.Value);
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// de toepas kental knop is ingedrukt
        /// </summary>
        private void btnApplyKental_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes m_kental as it is held, without reading the UI first. It holds on-screen
                // edits only as far as UItoEntity last copied them. Any exception, including one
                // from the handler, is shown in an error box.
                this.ApplyKentalRequested(m_kental);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        #endregion

    }
}
