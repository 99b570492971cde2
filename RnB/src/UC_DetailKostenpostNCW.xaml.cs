/*
 * A WPF control that loads one cost item into its fields with EntityToUI and writes them back with
 * the UItoEntity getter, which returns that same entity. Both paths refresh the label that flags a
 * negative amount, and EntityToUI must run first because it sets the entity that UItoEntity edits.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.HelperClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING.EntityClasses;

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailKostenpostNCW.xaml
    /// </summary>
    public partial class UC_DetailKostenpostNCW : UserControl, IDisplayDetail
    {
		/// <summary>
		/// Set only in EntityToUI; UItoEntity dereferences it without a check.
		/// </summary>
		KostenPostEntity m_entity;

        public UC_DetailKostenpostNCW()
        {
            InitializeComponent();
        }

		public void EntityToUI(EntityBase entity)
		{
			//fill UI with entity values
			m_entity = (KostenPostEntity)entity;

			txtNaam.Text = m_entity.Naam;
			txtOpmerking.Text = m_entity.Opmerking;
            // Ncwinvoer is nullable, and string.Format renders null as an empty box rather than
            // failing.
            txtNCWinvoer.Text = string.Format("{0}", m_entity.Ncwinvoer);
            lblNaam.Content = "Naam risico/financiële meevaller";
            lblInstructie.Text = "Voer hieronder het (gekapitaliseerde) bedrag in, ex. BTW.";
            ShowKansRisico();

			if (entity.IsNew)
			{
				txtNaam.SetKeyboardFocus();
				txtNaam.SelectAll();
			}
		}

		public EntityBase UItoEntity
		{
			get
			{
				//fill entity with UI values
				m_entity.Naam = txtNaam.Text;
				m_entity.Opmerking = txtOpmerking.Text;
                m_entity.Ncwinvoer = txtNCWinvoer.ValueDecimal;
                // Re-run after the write-back so the label reflects the edited amount.
                ShowKansRisico();
				return m_entity;
			}
		}

        private void ShowKansRisico()
        {
            // For example, -5000 shows " (meevaller)", while null, 0 or 5000 clear the label.
            lblKansRisico.Content = m_entity.Ncwinvoer.HasValue && m_entity.Ncwinvoer < 0 ? " (meevaller)" : "";
        }
    }
}
