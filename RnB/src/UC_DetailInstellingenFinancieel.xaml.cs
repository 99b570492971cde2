using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ORMRAMING.CollectionClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Tasks;

namespace RnB
{
    /// <summary>
    /// Interaction logic for UC_DetailInstellingenFinancieel.xaml
    /// </summary>
    public partial class UC_DetailInstellingenFinancieel : UserControl, IDisplayDetail
    {
        private SettingFinancieelEntity m_setting;

        public UC_DetailInstellingenFinancieel()
        {
            InitializeComponent();
        }

        public void EntityToUI(EntityBase entity)
        {
            m_setting = (SettingFinancieelEntity)entity;

            // A pending cell edit is closed before the grid is bound to a new source, so it is not
            // left open on the old rows.
            if (dataGridControl1.IsBeingEdited)
            {
                EndGridEditState();
            }

            txtRente.Text = String.Format("{0:0.00}", m_setting.Rente * 100);
            txtAanvangsjaarInflatie.Text = String.Format("{0:0}", m_setting.AanvangsjaarNcwcalc);
            lblPrijspeilInvoer.Content = String.Format("{0:0}", m_setting.JaarPrijspeil);
            txtOpmerking.Text = m_setting.Opmerking;

            // The rows are sorted by starting year before binding, so the grid lists the inflation
            // periods in chronological order.
            m_setting.Inflatie.Sort(InflatieFields.KalJaarVanaf.FieldIndex, ListSortDirection.Ascending);
            dataGridControl1.ItemsSource = m_setting.Inflatie;
            // A locked project makes the grid read-only and disables every button that could
            // change data.
            dataGridControl1.ReadOnly = m_setting.GetProject().IsVergrendeld;
            btnAddGridRow.IsEnabled = !dataGridControl1.ReadOnly;
            btnDeleteGridRow.IsEnabled = !dataGridControl1.ReadOnly && dataGridControl1.CurrentItem != null;
            btnWijzigPrijspeil.IsEnabled = !m_setting.GetProject().IsVergrendeld;

            // inflatie unvisible mits nog geen kostenglemma bestaat bij startjaar
            btnWijzigPrijspeil.Visibility = UIMain.GetComplexEenvoudigVisibility(m_setting);
            // The simple panel is shown exactly when the change-price-level button is hidden.
            pnlPrijspeilEenvoudig.Visibility = (btnWijzigPrijspeil.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }

        public EntityBase UItoEntity
        {
            get
            {
                // commit (intentional) changes
                EndGridEditState();

                // The rate is stored as a fraction but edited as a percentage, so 3.50 typed here
                // is stored as 0.035. This mirrors the multiplication by 100 in EntityToUI.
                m_setting.Rente = (Single)txtRente.ValueSingle / 100;
                m_setting.AanvangsjaarNcwcalc = txtAanvangsjaarInflatie.ValueInteger.Value;
                // The price level year is read back from the label, which only EntityToUI fills
                // with a whole-number year. It is changed only through the price level dialog,
                // which refreshes the label afterwards.
                m_setting.JaarPrijspeil = int.Parse(lblPrijspeilInvoer.Content.ToString());
                // geen inflatie, was al gedaan tijdens EntityToUI
                m_setting.Opmerking = txtOpmerking.Text;

                return m_setting;
            }
        }

        private void SetCurrentItemRelatedControls()
        {
            var entity = (InflatieEntity)dataGridControl1.CurrentItem;

            // Delete needs a current row; CurrentItem is null when no row is selected.
            btnDeleteGridRow.IsEnabled = (!dataGridControl1.ReadOnly && entity != null);
            btnAddGridRow.IsEnabled = !dataGridControl1.ReadOnly;
        }

        public void EndGridEditState () 
        {
            // Editing data only occurs at the grid level, so this will work
            dataGridControl1.EndEdit();
        }

        #region event handlers

        private void DataRow_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetCurrentItemRelatedControls();
        }

        private void dataGridControl1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // ok, the grid signaled a change in the data, now perform checks and consequences
                if (!dataGridControl1.ReadOnly)
                {
                    // Any key released in an editable grid marks the parent dirty, whether or not
                    // a value actually changed.
                    UIMain.SetParentDirty(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void btnAddGridRow_Click(object sender, RoutedEventArgs e)
        {
            // kijk of er iets in de grid onverlegd is gebleven
            try
            {
                // Editing data only occurs at the grid level, so this will work
                if (dataGridControl1.IsBeingEdited)
                {
                    EndGridEditState();
                }
                
                // iets op UI veranderd
                UIMain.SetParentDirty(this);
                
                // item toevoegen, niet automatisch met grid mee veranderen
                InflatieEntity entity = TaskMuteerData.AddInflatie(m_setting);

                // current item veranderen -> hiermee wordt de UI automatisch updated
                dataGridControl1.CurrentItem = entity;
                SetCurrentItemRelatedControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnDeleteGridRow_Click(object sender, RoutedEventArgs e)
        {
            // kijk of er iets in de grid onverlegd is gebleven
            try
            {
                // Editing data only occurs at the grid level, so this will work
                if (dataGridControl1.IsBeingEdited)
                {
                    EndGridEditState();
                }
                
                var entity = (InflatieEntity)dataGridControl1.CurrentItem;
                // The 1980 row is the lower bound for price level corrections and present-value
                // calculations. It is refused here, before the control is marked dirty, so a
                // refused delete leaves nothing to save.
                if (entity.KalJaarVanaf == RnBCommon.Common.INFLATIE_VERPLICHTJAAR)
                {
                    MessageBox.Show("Dit jaar mag niet verwijderd worden, dient als ondergrensjaar voor prijspeilcorrecties en NCW-berekeningen", "Verwijderen inflatie", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                
                // iets op UI veranderd
                UIMain.SetParentDirty(this);
                
                // The tracker must exist before the removal so the removed row is collected for
                // deletion rather than just dropped from the list.
                if (m_setting.Inflatie.RemovedEntitiesTracker == null)
                    m_setting.Inflatie.RemovedEntitiesTracker = new InflatieCollection();
                
                // veranderen entity object, nog niet automatisch met grid mee veranderen
                TaskMuteerData.RemoveItemFromCollection(m_setting, entity, false);
                
                // current item veranderen -> hiermee wordt de UI automatisch updated (in dit geval enkel de buttons)
                SetCurrentItemRelatedControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnWijzigPrijspeil_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // edit state beeindigen
                EndGridEditState();
                // window laden
                var win = new winWijzigPrijspeilInvoer();
                
                // het hoofdwindow als owner instellen, anders klapt hij niet naar voren
                win.Owner = System.Windows.Application.Current.MainWindow;
                win.SettingFinancieel = m_setting;
                win.ShowDialog();
                
                // wijzigingen enkel in databank opslaan bij click OK
                if (win.MessageBoxResult == MessageBoxResult.OK)
                {
                    // doorvoeren nieuw prijspeil (vorige invoer)
                    TaskWijzigenPrijspeilInvoer task = new TaskWijzigenPrijspeilInvoer(true, null, null);
                    // The task changes the price level on the cost group, so the panel is reloaded
                    // from m_setting afterwards to show the new year and prices.
                    task.Run(m_setting.KostenGroep, win.NieuwPrijspeil.Value, win.GetPPCorrectieFactor(), win.CorrigeerBestaandePrijzen);
                    // geef templates door in UI
                    EntityToUI(m_setting);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }
        

        #endregion

    }
}
