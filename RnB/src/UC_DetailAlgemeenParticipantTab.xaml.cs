using System;
using System.Windows;
using System.Windows.Controls;
using ORMRAMING.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailAlgemeenParticipantTab.xaml: één participant van de
    /// algemene instellingen, als tab in UC_DetailAlgemeen.
    /// </summary>
    public partial class UC_DetailAlgemeenParticipantTab : UserControl, IDisplayDetail
    {
        /// <summary>
        /// Sender is de participant; UC_DetailAlgemeen verwijdert dan tab en participant.
        /// </summary>
        public event EventHandler DeleteTabRequested;

        private AlgParticipantEntity m_participant;

        public UC_DetailAlgemeenParticipantTab()
        {
            InitializeComponent();
        }

        #region IDisplayDetail
        /// <summary>
        /// The control must already sit in its TabItem: the tab header shows the role.
        /// </summary>
        public void EntityToUI(EntityBase entity)
        {
            m_participant = (AlgParticipantEntity)entity;
            txtRol.Text = m_participant.Rol;
            txtNaam.Text = m_participant.Naam;
            txtCp.Text = m_participant.Cp;
            txtTel.Text = m_participant.Tel;
            txtEmail.Text = m_participant.Email;
            txtAdres.Text = m_participant.Adres;
            txtReferentiecode.Text = m_participant.Referentiecode;
            txtDossiernr.Text = m_participant.Dossiernr;
            ((TabItem)this.Parent).Header = string.IsNullOrEmpty(m_participant.Rol) ? "Participant" : m_participant.Rol;
        }

        public EntityBase UItoEntity
        {
            get
            {
                m_participant.Rol = txtRol.Text;
                m_participant.Naam = txtNaam.Text;
                m_participant.Cp = txtCp.Text;
                m_participant.Tel = txtTel.Text;
                m_participant.Email = txtEmail.Text;
                m_participant.Adres = txtAdres.Text;
                m_participant.Referentiecode = txtReferentiecode.Text;
                m_participant.Dossiernr = txtDossiernr.Text;
                return m_participant;
            }
        }
        #endregion

        private void btnDeleteTab_Click(object sender, RoutedEventArgs e)
        {
            // Een vergrendelde raming maakt de invoervakken alleen-lezen (UC_DetailContainer);
            // dan wordt er ook niets verwijderd.
            if (!txtRol.IsUndirtyable && MessageBox.Show("Participant '" + m_participant.Naam + "' verwijderen?", "Verwijderen participant", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                this.DeleteTabRequested(m_participant, EventArgs.Empty);
        }
    }
}
