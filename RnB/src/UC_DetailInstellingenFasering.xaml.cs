/*
 * Edits the phasing settings of one cost group: no phasing, the phasing of a parent cost group, or
 * the group's own list of phases shown in an editable grid. EntityToUI loads a
 * SettingFaseringEntity, sorts its phases, offers to renumber duplicate sort numbers, then fills
 * the controls. UItoEntity writes the radio choice and remark back and returns that same entity.
 * Button and grid handlers change the shared m_setting phase collection in place through
 * TaskMuteerData and mark the parent dirty, and EnableButtons recomputes which buttons apply after
 * each change.
 */
using ORMRAMING.CollectionClasses;
using ORMRAMING.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Markup;
using Xceed.Wpf.DataGrid.ValidationRules;
using Tasks;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RnB
{
	public partial class UC_DetailInstellingenFasering : System.Windows.Controls.UserControl, IDisplayDetail
	{
        /// <summary>
        /// Entity being edited, set by EntityToUI; the handlers that dereference it need EntityToUI
        /// to have run first.
        /// </summary>
        private SettingFaseringEntity m_setting;
        #region Constructor
        public UC_DetailInstellingenFasering()
		{
			this.InitializeComponent();
		}

		#endregion

        #region IDisplayDetail Members
        public void EntityToUI(EntityBase entity)
        {
            // A pending cell edit is closed before the grid is rebound, so it is committed to the
            // entity currently shown before the control switches to the new one.
            if (dataGridControl1.IsBeingEdited)
                this.EndGridEditState();
            this.m_setting = (SettingFaseringEntity)entity;
            // Sorting first matters: CheckSortNummers only compares neighbours, so duplicates are
            // found only when equal numbers sit next to each other.
            this.m_setting.Fase.SortOnSortNr();

            CheckSortNummers();

            this.txtOpmerking.Text = m_setting.Opmerking;
            // Binding after the sort and any renumbering makes the grid show the phases in their
            // final order.
            dataGridControl1.ItemsSource = m_setting.Fase;

            this.SetFaseringsControls();
        }
        /// <summary>
        /// Walks adjacent pairs of the sorted phases; for SortNr values 0, 1, 1, 2 the pair at
        /// index 1 and 2 matches. A Yes answer stops the scan and renumbers the whole collection
        /// once; a No shows a reminder and the scan continues, so each further duplicate pair asks
        /// again. With fewer than two phases the loop does not run.
        /// </summary>
        private void CheckSortNummers()
        {
            bool needCorrection = false;
            for (int i = 1; i < m_setting.Fase.Count; i++)
            {
                if (m_setting.Fase[i].SortNr == m_setting.Fase[i - 1].SortNr)
                {
                    string vraag = string.Format(
                        "Fase '{0}' en '{1}' hebben hetzelfde sorteernummer ({2})."
                        + " Dit kan leiden tot verkeerde sorteerresultaten in overige schermen."
                        + " Wilt u nu de sorteernummers opnieuw laten berekenen?",
                        m_setting.Fase[i - 1].Naam,
                        m_setting.Fase[i].Naam,
                        m_setting.Fase[i].SortNr);
                    if (MessageBox.Show(vraag, "Correctie sorteernummers", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        needCorrection = true;
                        break;
                    }
                    else
                        MessageBox.Show("U kunt later de sorteernummers alsnog laten herberekenen.", "Correctie sorteernummers", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            if (needCorrection)
                TaskMuteerData.SortNrNormalize(m_setting.Fase, true);
        }
        public EntityBase UItoEntity
        {
            get
            {
                // Commits any open grid edit so cell changes are in the phases before the entity
                // is returned.
                this.EndGridEditState();

                // FaseringOptie is written only here; the radio handlers just toggle controls. If
                // no option is checked the getter throws NotImplementedException.
                if (this.radFaseringVirtueel.IsCheckedEx.Value)
                    m_setting.FaseringOptie = (int)RnBCommon.enmFaseringsType.virtueel;
                else if (this.radFaseringGeen.IsCheckedEx.Value)
                    m_setting.FaseringOptie = (int)RnBCommon.enmFaseringsType.ongefaseerd;
                else if (this.radFaseringConcreet.IsCheckedEx.Value)
                    m_setting.FaseringOptie = (int)RnBCommon.enmFaseringsType.concreet;
                else throw new NotImplementedException();

                m_setting.Opmerking = this.txtOpmerking.Text;
                return this.m_setting;
            }
        }
        #endregion
        #region UIControls/ UC controls
        /// <summary>
        /// Rebuilds the radio buttons and grid state purely from m_setting, which is why
        /// radFasering_Changed calls it to undo a refused choice.
        /// </summary>
        private void SetFaseringsControls()
        {
            // For a project group the inherit option is disabled and names no group; for other
            // groups the label names the group that GetSettingFaseringConcreet returns for the
            // parent.
            if (m_setting.KostenGroep.IsProject)
            {
                this.radFaseringVirtueel.Content = "Gebruik fasering van bovenliggende kostengroep";
                this.radFaseringVirtueel.IsEnabled = false;
            }
            else
            {
                this.radFaseringVirtueel.Content = "Gebruik fasering van bovenliggende kostengroep '"
                    + m_setting.KostenGroep.KostenGroepParent.GetSettingFaseringConcreet().KostenGroep.Naam + "';";
                this.radFaseringVirtueel.IsEnabled = true;
            }
            this.radFaseringConcreet.IsCheckedEx = (m_setting.FaseringOptie == (int)RnBCommon.enmFaseringsType.concreet);
            this.radFaseringGeen.IsCheckedEx = (m_setting.FaseringOptie == (int)RnBCommon.enmFaseringsType.ongefaseerd);
            this.radFaseringVirtueel.IsCheckedEx = (m_setting.FaseringOptie == (int)RnBCommon.enmFaseringsType.virtueel);

            // Phases can be edited only under the concrete option, and not at all while the
            // project is locked.
            this.dataGridControl1.IsEnabled = (m_setting.FaseringOptie == (int)RnBCommon.enmFaseringsType.concreet);

            this.dataGridControl1.ReadOnly = m_setting.GetProject().IsVergrendeld;
            this.EnableButtons();
        }
        /// <summary>
        /// Handles all three radio buttons. When the cost group holds phase-dependent cost items,
        /// any switch is refused: the warning is shown and SetFaseringsControls restores the radios
        /// from the unchanged FaseringOptie. Otherwise only the grid's enabled state follows the
        /// choice. A sender other than the three radios throws.
        /// </summary>
        private void radFasering_Changed(object sender, RoutedEventArgs e)
        {
            KostenGroepEntity kgSource = m_setting.KostenGroep;
            string waarschuwing = "Deze keuze is ongeldig, want er zijn items in deze kostengroep of onderliggende kostengroepen die gebaseerd"
                + " zijn op fasering van kostengroep '" + kgSource.GetSettingFaseringConcreet().KostenGroep.Naam + "'";

            if (sender == this.radFaseringGeen ||
               sender == this.radFaseringVirtueel)
            {
                if (m_setting.KostenGroep.BevatFaseAfhankelijkeKostenposten())
                {
                    MessageBox.Show(waarschuwing, "Fasering instellen", MessageBoxButton.OK, MessageBoxImage.Information);
                    this.SetFaseringsControls();
                }
                else
                    this.dataGridControl1.IsEnabled = false;
            }
            else if (sender == this.radFaseringConcreet)
            {
                if (m_setting.KostenGroep.BevatFaseAfhankelijkeKostenposten())
                {
                    MessageBox.Show(waarschuwing, "Fasering instellen", MessageBoxButton.OK, MessageBoxImage.Information);
                    this.SetFaseringsControls();
                }
                else
                    this.dataGridControl1.IsEnabled = true;
            }
            else throw new NotImplementedException();

            this.EnableButtons();
        }
        /// <summary>
        /// Moving requires an unlocked project and a current phase; the bounds treat SortNr as
        /// running from 0 to Count - 1, so with three phases the one numbered 0 cannot move up and
        /// the one numbered 2 cannot move down.
        /// </summary>
        private void EnableButtons()
        {
            bool isVergrendeld = m_setting.GetProject().IsVergrendeld;
            FaseEntity entity = (FaseEntity)this.dataGridControl1.CurrentItem;
            this.btnSortMoveUp.IsEnabled = (!isVergrendeld && entity != null && entity.SortNr > 0);
            this.btnSortMoveDown.IsEnabled = (!isVergrendeld && entity != null && entity.SortNr < m_setting.Fase.Count - 1);

            // A phase can be deleted only when no cost period in the group refers to its FaseId;
            // the tooltip states which case applies.
            if (entity == null)
                this.btnDeleteGridRow.IsEnabled = false;
            else if (entity.SettingFasering.KostenGroep.GetAllKostenperiodes(entity.FaseId).Count == 0)
            {
                this.btnDeleteGridRow.IsEnabled = (!isVergrendeld);
                this.btnDeleteGridRow.ToolTip = "Verwijder fase '" + entity.Naam + "'.";
            }
            else
            {
                this.btnDeleteGridRow.IsEnabled = false;
                this.btnDeleteGridRow.ToolTip =
                    "Fase '" + entity.Naam + "' kan niet verwijderd worden want deze fase wordt gebruikt in een of meerdere kostenposten.";
            }
            // New phases can be added only when the concrete option is checked and the project is
            // unlocked.
            this.btnAddGridRow.IsEnabled = (!isVergrendeld && this.radFaseringConcreet.IsCheckedEx.Value);
        }
        /// <summary>
        /// Closes the grid's current edit; an ArgumentNullException from EndEdit makes it discard
        /// the edit instead, and every other exception propagates to the caller.
        /// </summary>
        public void EndGridEditState()
        {
            try
            {
                this.dataGridControl1.EndEdit();
            }
            catch (ArgumentNullException)
            {
                this.dataGridControl1.CancelEdit();
            }
            catch
            {
                throw;
            }
        }
        #endregion
        #region dataGridControl1 eventhandlers

        private void DataRow_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.EnableButtons();
        }
        
        /// <summary>
        /// Any key released in an editable grid marks the parent as changed, even keys that alter
        /// nothing; a failure is reported in a message box instead of propagating.
        /// </summary>
        private void dataGridControl1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (!this.dataGridControl1.ReadOnly)
                    UIMain.SetParentDirty(this);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region Button eventhandlers
        #region btnSortMove_
        /// <summary>
        /// Serves both move buttons; the sender decides the direction, and the current phase is
        /// moved within m_setting.Fase by TaskMuteerData.
        /// </summary>
        private void btnSortMove_Click(object sender, RoutedEventArgs e)
        {
            bool isDown = (sender == this.btnSortMoveDown);
            FaseEntity fase = (FaseEntity)dataGridControl1.CurrentItem;
            UIMain.SetParentDirty(this);

            TaskMuteerData.SortNrMoveUpDown<FaseEntity>(m_setting.Fase, fase, isDown, false);
            this.EnableButtons();
        }
        #endregion
        #region btnAddGridRow, btnDeleteGridRow
        private void btnAddGridRow_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridControl1.IsBeingEdited)
                this.EndGridEditState();

            UIMain.SetParentDirty(this);

            // The default name counts from the current size, so a setting with three phases gets
            // 'fase 4'. Making it the current row lets EnableButtons evaluate the new phase.
            FaseEntity fase = TaskMuteerData.AddFase(m_setting, string.Format("fase {0}", m_setting.Fase.Count + 1));
            dataGridControl1.CurrentItem = fase;              
            this.EnableButtons();
        }
        private void btnDeleteGridRow_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridControl1.IsBeingEdited)
                this.EndGridEditState();

            UIMain.SetParentDirty(this);
            FaseEntity fase = (FaseEntity)dataGridControl1.CurrentItem;
            // Ensures the collection has a removed-entities tracker before the phase is taken out
            // of it.
            if (m_setting.Fase.RemovedEntitiesTracker == null)
                m_setting.Fase.RemovedEntitiesTracker = new FaseCollection();
            TaskMuteerData.RemoveItemFromCollection(m_setting, fase, false);
            
            this.EnableButtons();
        }
        #endregion
        #endregion
    }
    #region ValidatieRule1 class
    /// <summary>
    /// Cell validation rule that accepts every value: it always returns a valid result with no
    /// error content.
    /// </summary>
    public class ValidatieRule1 : CellValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, CellValidationContext cellValidationContext)
        {
            return new ValidationResult(true, null);
        }
    }
    #endregion
}
