/*
 * Shows and edits one KentalGroepEntity, which is either a list (IsProject) or a group that
 * belongs to a list. EntityToUI copies the entity into the text boxes and switches the labels, the
 * price-level input and the lock panel depending on IsProject. UItoEntity writes the edits back
 * into the same instance that EntityToUI stored in m_entity, so EntityToUI must run first. The
 * lock button only raises VergrendelingRequested with the entity as sender. The host decides what
 * locking does and can enable or disable the button through EnableVergrendelButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SD.LLBLGen.Pro.ORMSupportClasses;
using RnBCommon;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.HelperClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.CollectionClasses;


namespace RnB
{
    public partial class UC_DetailKentalGroep : System.Windows.Controls.UserControl, IDisplayDetail
    {

        public event EventHandler VergrendelingRequested;  

        /// <summary>
        /// Entity last passed to EntityToUI; UItoEntity changes and returns this same instance
        /// rather than a new one.
        /// </summary>
        private KentalGroepEntity m_entity;

        #region IDisplayDetail
        public void EntityToUI(EntityBase entity)
        {
            m_entity = (KentalGroepEntity)entity;
            txtNaam.Text = m_entity.Naam;
            txtOpmerking.Text = m_entity.Opmerking;

            // A list owns its own price-level year and lock state. A group shows its project's
            // year read-only and hides the lock panel.
            if (m_entity.IsProject)
            {
                // The "{0:0}" format prints the year without decimals, so 2015 shows as "2015".
                txtPrijspeilInvoer.Text = string.Format("{0:0}", m_entity.JaarPrijspeil);
                txtPrijspeilInvoer.IsEnabled = true;
                lblNaam.Content = "Naam lijst";
                pnlVergrendeling.Visibility = Visibility.Visible;
                // The session unlock is checked before the stored lock flag, so a locked list that
                // is unlocked for this session reads "sessie ontgrendeld".
                if (m_entity.SessieOntgrendeld)
                {
                    lblVergrendeling.Content = "sessie ontgrendeld";
                }
                else
                {
                    if (m_entity.IsVergrendeld)
                    {
                        lblVergrendeling.Content = "vergrendeld";
                    }
                    else
                    {    
                        lblVergrendeling.Content = "geen vergrendeling";
                    }
                }
            }
            else
            {
                // A group has no year of its own here, so the year comes from the project returned
                // by GetProject().
                txtPrijspeilInvoer.Text =  string.Format("{0:0}", m_entity.GetProject().JaarPrijspeil);
                txtPrijspeilInvoer.IsEnabled = false;
                lblNaam.Content = "Naam groep";
                pnlVergrendeling.Visibility = Visibility.Hidden;
            }

            if (entity.IsNew)
            {
                // Bij een nieuwe groep ook de inhoud van de naam selecteren zodat invoer makkelijk is.
                txtNaam.SetKeyboardFocus();
                txtNaam.SelectAll();
            }
        }

        public EntityBase UItoEntity
        {
            get
            {
                m_entity.Naam = txtNaam.Text;
                // Only a list gets a changed year here, and only an existing list the warning.
                // Groups inherit the year from their project.
                if (m_entity.IsProject) 
                {
                    // Nothing is written when the year is unchanged. For example, changing an
                    // existing list from 2015 to 2018 shows the message naming both years and then
                    // stores 2018. A new list stores 2018 without a message.
                    if (m_entity.JaarPrijspeil != txtPrijspeilInvoer.ValueInteger.Value)
                    {
                        string msg = string.Format("U heeft het prijspeil aangepast van {0} naar {1}. \n\nLet op: Bedragen van eventueel reeds ingevoerde basiskentallen worden niet automatisch gewijzigd door deze aanpassing. Controleer de bedragen handmatig.", 
                                                    m_entity.JaarPrijspeil, 
                                                    txtPrijspeilInvoer.ValueInteger.Value);
                        if (!m_entity.IsNew)
                            MessageBox.Show(msg, "Aanpassen prijspeil", MessageBoxButton.OK, MessageBoxImage.Information);
                        // An existing list gets its year only after the warning is acknowledged. Amounts of
                        // cost figures already entered stay unchanged.
                        m_entity.JaarPrijspeil = txtPrijspeilInvoer.ValueInteger.Value;

                    }
                }

                m_entity.Opmerking = txtOpmerking.Text;
                

                return m_entity;
            }
        }
        #endregion

        public UC_DetailKentalGroep()
        {
            InitializeComponent();
        }

        private void btnWijzigPrijspeil_Click(object sender, RoutedEventArgs e)
        {
          
        }
        /// <summary>
        /// Write-only; the host uses it to allow or block the lock toggle.
        /// </summary>
        public bool EnableVergrendelButton
        {
            set
            {
                 this.btnVergrendelingToggle.IsEnabled = value;
            }
        }

        private void btnVergrendelingToggle_Click(object sender, RoutedEventArgs e)
        {
           // Passes the entity rather than the control as sender, so the handler receives the list
           // whose lock should change.
           this.VergrendelingRequested(this.m_entity, null);
        }
    }
}
