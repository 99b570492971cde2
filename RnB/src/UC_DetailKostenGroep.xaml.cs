/*
 * Shows one KostenGroepEntity in a WPF detail panel and writes the edited name and remark back
 * into it. EntityToUI stores the entity in m_entity and fills the labels, panels and summary;
 * UItoEntity writes into that same stored instance, so EntityToUI must run first. The two buttons
 * do no work themselves: they raise events with the entity as sender and leave the type upgrade
 * and lock toggle to subscribers. The enable setters let the host switch the buttons on and off,
 * and the upgrade setter also checks the stored entity's lock state.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RnBCommon;

using SD.LLBLGen.Pro.ORMSupportClasses;


using ORMRAMING;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING.FactoryClasses;




namespace RnB
{
    public partial class UC_DetailKostenGroep : UserControl, IDisplayDetail
    {
        #region fields
        /// <summary>
        /// Set only by EntityToUI. UItoEntity and both click handlers read it without a null check,
        /// while EnableUpgradecomplexButton tolerates null.
        /// </summary>
        private ORMRAMING.EntityClasses.KostenGroepEntity m_entity;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the current entity as sender and null event args, and only after the user
        /// confirms the dialog.
        /// </summary>
        public event System.EventHandler KostengroepTypeComplexRequested;
        public event System.EventHandler VergrendelingRequested;
        #endregion


        #region ctor
        public UC_DetailKostenGroep():base()
        {
            this.InitializeComponent();
        }
        #endregion


        #region properties



        #endregion


        #region Methods
        public void EntityToUI(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase entity)
        {
            // A direct cast, so passing any other EntityBase type throws InvalidCastException.
            this.m_entity =(ORMRAMING.EntityClasses.KostenGroepEntity) entity;


            //raming naam en pad
            DBManagerRamingenFile ap = new DBManagerRamingenFile();
            lblRamingenBestandsnaam.Text = ap.CurrentAppSettingsLocation;


            //kostengroeptype en vergrendeling
            this.txtNaam.Text = this.m_entity.Naam;
           this.txtOpmerking.Text = this.m_entity.Opmerking;

           // Project entities get the raming name label and show both the type panel and the lock
           // panel; any other entity hides both panels.
           if (m_entity.IsProject)
           {
               this.lblNaam.Content = "Naam raming";
               this.pnlKostengroepType.Visibility = Visibility.Visible;

               // Only the two handled type values display. Any other value throws
               // NotSupportedException, so the control cannot show it. The upgrade button is
               // visible only for the simple type.
               switch ((enmKostenGroepType)this.m_entity.KostenGroepType)
               {
                   case enmKostenGroepType.projectComplex:
                         lblKostengroepType.Content = "complex";
                         btnUpgradeComplex.Visibility = Visibility.Collapsed;
                       break;
                   case enmKostenGroepType.projectEenvoudig:
                        lblKostengroepType.Content = "eenvoudig";
                        btnUpgradeComplex.Visibility = Visibility.Visible;
                       break;
                   default:
                       throw new System.NotSupportedException("Onbekend kostengroeptype");
               }
             

               //vergrendeling
               this.pnlVergrendeling.Visibility = Visibility.Visible;
                // The order matters: SessieOntgrendeld is checked first, so an entity that is both
                // session-unlocked and locked shows "sessie ontgrendeld".
                if (this.m_entity.SessieOntgrendeld)
               {
                   lblVergrendeling.Content = "sessie ontgrendeld";
               }
               else if (this.m_entity.IsVergrendeld)
               {
                   lblVergrendeling.Content = "vergrendeld";
               }
               else
               {
                   lblVergrendeling.Content = "geen vergrendeling";
               }

               switch ((enmKostenGroepType)this.m_entity.KostenGroepType)
               {
                    case enmKostenGroepType.projectComplex:
                        lblKostengroepType.Content = "complex";
                        btnUpgradeComplex.Visibility = Visibility.Collapsed;
                       break;
                    case enmKostenGroepType.projectEenvoudig:
                        lblKostengroepType.Content = "eenvoudig";
                        btnUpgradeComplex.Visibility = Visibility.Visible;
                       break;
                    default:
                       throw new System.NotSupportedException("Onbekend kostengroeptype");
               }

           }
           else
           {
               this.lblNaam.Content = "Naam kostengroep";
                 this.pnlKostengroepType.Visibility = Visibility.Collapsed;
                 this.pnlVergrendeling.Visibility =  Visibility.Collapsed;
           }
          



            // A new entity gets focus and selection on the name so the user can type over it at
            // once. Its summary is a placeholder, and the upgrade button is disabled whatever the
            // type switch made visible.
            if (entity.IsNew)
            {
                this.txtNaam.SetKeyboardFocus();
                this.txtNaam.SelectAll();
                this.lblSamenvatting.Content = "Geen informatie beschikbaar";
                this.btnUpgradeComplex.IsEnabled = false;
            }
            else
            {
                // Tekst samenstellen voor de status van het element

                StringBuilder strbTemp = new StringBuilder();
                // The summary is built line by line with "\n"; each empty Append adds a blank line
                // between sections.
                strbTemp.Append("Naam inclusief pad: " + m_entity.GetFullName() + "\n");
                strbTemp.Append("\n");
                strbTemp.Append("Aantal bovenliggende kostengroepniveaus: " + m_entity.GetAfstandTotAanProjectniveau().ToString() + "\n");
                strbTemp.Append("Aantal onderliggende kostengroepniveaus: " + m_entity.GetSubChildrenDiepte().ToString() + "\n");
                strbTemp.Append("\n");
                strbTemp.Append("Aantal kostenposten in deze groep: " + m_entity.KostenPost.Count + "\n");
                strbTemp.Append("Aantal kostenposten in deze groep inclusief onderliggende kostengroepen: " + m_entity.GetAllKostenpostenCount().ToString() + "\n");
                strbTemp.Append("\n");
                // This is the last line, so it has no trailing newline.
                strbTemp.Append(string.Format("NCW: {0} ({1})", m_entity.NCWCalcResultText, m_entity.NcwCalcResultRelText));
                this.lblSamenvatting.Content = strbTemp.ToString();

            }
        }

        /// <summary>
        /// Wel of niet enablen van de upgrade button
        /// </summary>
        public bool EnableUpgradecomplexButton
        {
            // The lock state wins. For example, value true with IsVergrendeld true still gives a
            // disabled button, and before any entity is loaded the button stays disabled.
            set { btnUpgradeComplex.IsEnabled = value && m_entity != null && !m_entity.IsVergrendeld; }
        }
        public bool EnableVergrendelButton
        {
            set { btnVergrendelingToggle.IsEnabled = value; }
        }

        /// <summary>
        /// The getter has a side effect: it copies the text boxes into the stored entity and
        /// returns that same instance.
        /// </summary>
        public SD.LLBLGen.Pro.ORMSupportClasses.EntityBase UItoEntity
        {
            get
            {
                this.m_entity.Naam = this.txtNaam.Text;
                this.m_entity.Opmerking = this.txtOpmerking.Text;
                return this.m_entity;
            }
        }
        #endregion

        #region Event Handlers

        private void btnUpgradeComplex_Click(object sender, RoutedEventArgs e)
        {
            // Only OK raises the event; Cancel or closing the dialog leaves everything unchanged.
            if (MessageBox.Show("Raming '" + m_entity.Naam + "' wordt afgesloten, omgezet naar een complexe raming en weer heropend. \n\n NB: Ramingen van type 'complex' kunnen niet worden gewijzigd naar type 'eenvoudig'.", "Wijzigen type eenvoudig/complex", MessageBoxButton.OKCancel,MessageBoxImage.Asterisk) == MessageBoxResult.OK)
            {
                this.KostengroepTypeComplexRequested.Invoke(this.m_entity, null);
            }
        }


      
        private void btnVergrendelingToggle_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // No confirmation is asked; the lock change itself is left entirely to the subscriber.
            this.VergrendelingRequested.Invoke(this.m_entity, null);
        }

   
        #endregion






    }
}
