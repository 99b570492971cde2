/*
 * A WPF user control that shows one cost item (KostenPost) with a fixed first tab and one extra
 * tab per cost period, plus radio buttons and per-phase checkboxes that switch phasing. EntityToUI
 * loads a post or a period into the fields, then rebuilds the phase checkboxes
 * (SetFaseringControls) and the period tabs (SetTabcontrol). UItoEntity writes the fields back
 * into the same post and makes each period tab write its own period. Phasing changes go through
 * TaskMuteerData and then refresh the checkboxes and tabs. Each period's tab position follows its
 * index in the sorted KostenPeriode collection, and m_skipEvents mutes tab-selection events while
 * the tabs are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ORMKENTALLEN.EntityClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.CollectionClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;
using Tasks;

namespace RnB
{
	/// <summary>
	/// Interaction logic for UC_DetailKostenpost.xaml
	/// </summary>
    public partial class UC_DetailKostenpost : UserControl, IDisplayDetail
    {
        /// <summary>
        /// Raised from tabControl1_SelectionChanged with the selected period as sender, only for
        /// periods that have a FaseId; it is invoked without a null check, so a handler must be
        /// attached first.
        /// </summary>
        public event EventHandler KostenperiodeSelectedByUI;
        
        /// <summary>
        /// The post being shown; EntityToUI sets it and every other method reads it.
        /// </summary>
        private KostenPostEntity m_kostenPost;
        /// <summary>
        /// The period passed to EntityToUI, or null when a post was passed.
        /// </summary>
        private KostenPeriodeEntity m_kostenPeriode;

        /// <summary>
        /// True while SetTabcontrol removes and inserts tabs, so the SelectionChanged events those
        /// changes fire do not raise KostenperiodeSelectedByUI.
        /// </summary>
        private bool m_skipEvents;

        #region Construction

        public UC_DetailKostenpost()
		{
			this.InitializeComponent();
		}

		#endregion

        #region Implementation of IDisplayDetail

        /// <summary>
        /// Given a period, its post is loaded and that period's tab is selected; given a post, the
        /// tab that was selected before is reselected if its period still has a tab after the
        /// rebuild. Any other entity type leaves the previous m_kostenPost in place.
        /// </summary>
        public void EntityToUI(EntityBase entity)
        {
            KostenPeriodeEntity kostenPeriodeWas = null;

            if (entity is KostenPeriodeEntity)
            {
                m_kostenPeriode = (KostenPeriodeEntity)entity;
                m_kostenPost = m_kostenPeriode.KostenPost;
                kostenPeriodeWas = null;
            }
            else if (entity is KostenPostEntity)
            {
                m_kostenPost = (KostenPostEntity)entity;
                m_kostenPeriode = null;
                // Read here because SetTabcontrol below clears the tabs and with them the current
                // selection.
                kostenPeriodeWas = SelectedKostenperiode;
            }

			txtNaam.Text = m_kostenPost.Naam;
			txtSamenloop.Text = m_kostenPost.Samenloop.ToString();
			txtOpmerking.Text = m_kostenPost.Opmerking;
            SetFaseringControls();
			SetTabcontrol();


            // SelectPeriodeTab uses the found tab without a null check, so the period must belong
            // to the post's KostenPeriode collection.
            if (m_kostenPeriode != null)
            {
                SelectPeriodeTab(m_kostenPeriode);
            }
            else
            {
                tabAlgemeen.IsSelected = true;
            }

           
            if (entity.IsNew)
            {
                txtNaam.SetKeyboardFocus();
                txtNaam.SelectAll();
            }

            lblNCWresult.Content = String.Format("NCW: {0} ({1})", m_kostenPost.NCWCalcResultText, m_kostenPost.NcwCalcResultRelText);

            // The remembered period may no longer have a tab after the rebuild, so it is looked up
            // before selecting.
            if (kostenPeriodeWas != null && GetPeriodeTab(kostenPeriodeWas)!=null)
            {
                SelectPeriodeTab(kostenPeriodeWas);
            }
        }

        /// <summary>
        /// A getter with side effects: it copies the fields into m_kostenPost and calls each period
        /// tab's UItoEntity, discarding the result. Every period in the collection must have a tab,
        /// because GetPeriodeTab's result is used without a null check.
        /// </summary>
        public EntityBase UItoEntity
        {
            get
            {
                m_kostenPost.Naam = txtNaam.Text;
				// Both .Value calls throw InvalidOperationException when the field or radio button
				// holds no value.
				m_kostenPost.Samenloop = txtSamenloop.ValueSingle.Value;
                m_kostenPost.IsGefaseerd = radFaseringOn.IsCheckedEx.Value;
                m_kostenPost.Opmerking = txtOpmerking.Text;

                UC_DetailKostenpostPeriodeTab periodeTab;
                foreach (KostenPeriodeEntity kostenPeriode in m_kostenPost.KostenPeriode)
                {
                    periodeTab = (UC_DetailKostenpostPeriodeTab)GetPeriodeTab(kostenPeriode).Content;
                    EntityBase dummy = periodeTab.UItoEntity;
                }

                return m_kostenPost;
            }
        }
        #endregion

      

        #region richtige fasering van kostenpost
        #region events
        /// <summary>
        /// Shared by both radio buttons. Turning phasing off needs confirmation; on Cancel both
        /// buttons are put back as they were.
        /// </summary>
        private void radFasering_Changed(object sender, RoutedEventArgs e)
        {
            if (sender == radFaseringOff)
            {
                if (MessageBox.Show("U gaat van deze kostenpost een ongefaseerde kostenpost maken.", "Fasering opheffen", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.Cancel)
                {
                    radFaseringOn.IsCheckedEx = true;
                    radFaseringOff.IsCheckedEx = false;
                }
                else
                {
                    TaskMuteerData.KostenpostSetOngefaseerd(m_kostenPost);
                    SetFaseringControls();
                    SetTabcontrol();
                }
            }
            else if (sender == radFaseringOn)
            {
                TaskMuteerData.KostenpostSetGefaseerd(m_kostenPost);
             
                SetFaseringControls();
                SetTabcontrol();
            }
            else
            {
                throw new ArgumentOutOfRangeException("sender");
            }

        }

        /// <summary>
        /// Ticking a box adds a period for the phase in its Tag. Unticking removes that phase's
        /// period and tab, unless it is the post's only period: then, after confirmation, the whole
        /// post becomes unphased.
        /// </summary>
        private void chkFase_CheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBoxEx chkFase = (CheckBoxEx)sender;
            if (chkFase.IsCheckedEx.Value)
            {
                AddKostenPeriode((FaseEntity)chkFase.Tag);
            }
            else
            {
                if (m_kostenPost.KostenPeriode.Count == 1)
                {
                    if (MessageBox.Show("U staat op het punt de enige aangevinkte fase uit te vinken. Dit betekent dat u van deze kostenpost een ongefaseerde kostenpost maakt.", "Fasering opheffen", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.Cancel)
                    {
                        chkFase.IsCheckedEx = true;
                    }
                    else
                    {
                        KostenPeriodeEntity kostenperiode;
                        // The returned period is shown again in its existing tab instead of
                        // rebuilding all tabs, so it must already have a tab.
                        kostenperiode =TaskMuteerData.KostenpostSetOngefaseerd(m_kostenPost); 
                       
                        SetFaseringControls();
                        RefreshPeriodeTab(kostenperiode);
                       }
                }
                else
                {
                    RemoveKostenPeriode((FaseEntity)chkFase.Tag);
                }

            }
        }
        #endregion

        /// <summary>
        /// Syncs the radio buttons with IsGefaseerd and builds one checkbox per phase from the
        /// group's concrete phasing setting. A box is ticked when the post already has a period for
        /// that phase.
        /// </summary>
        private void SetFaseringControls()
        {
            grpFasering.Visibility = UIMain.GetComplexEenvoudigVisibility(m_kostenPost);


			radFaseringOn.IsCheckedEx = m_kostenPost.IsGefaseerd;
			radFaseringOff.IsCheckedEx = !m_kostenPost.IsGefaseerd;



            SettingFaseringEntity setting = m_kostenPost.KostenGroep.GetSettingFaseringConcreet();
            // With the ongefaseerd option, or when there are no phases, phasing cannot be switched
            // on and the phase checkboxes are hidden.
            if (setting.FaseringOptie == (int)RnBCommon.enmFaseringsType.ongefaseerd || setting.Fase.Count == 0)
            {
                faseCheckboxPanel.Visibility = Visibility.Collapsed;
                radFaseringOn.IsEnabled = false;
            }
            else
            {
                faseCheckboxPanel.Visibility = Visibility.Visible;
                radFaseringOn.IsEnabled = true;
                // The phase boxes can be used only while the post is phased.
                faseCheckboxPanel.IsEnabled = m_kostenPost.IsGefaseerd;

                // Cleared so that repeated calls do not duplicate boxes. Handlers are attached
                // after IsCheckedEx is set, so the initial state does not add or remove periods.
                faseCheckboxPanel.Children.Clear();

                setting.Fase.SortOnSortNr();
                foreach (FaseEntity fase in setting.Fase)
                {
                    CheckBoxEx chk = new CheckBoxEx();
                    chk.Tag = fase;
                    chk.Content = fase.ToString();
                    chk.IsCheckedEx = (m_kostenPost.GetPeriodeForFase(fase.FaseId) != null);
                    chk.Checked += new RoutedEventHandler(chkFase_CheckedChanged);
                    chk.Unchecked +=new RoutedEventHandler(chkFase_CheckedChanged);
                    faseCheckboxPanel.Children.Add(chk);
                }
            }

        }

        /// <summary>
        /// Uses the period returned by PullPeriodeFromKostenperiodeRET if there is one; otherwise a
        /// new phased period is created.
        /// </summary>
        private KostenPeriodeEntity AddKostenPeriode(FaseEntity fase)
        {
            KostenPeriodeEntity kostenPeriodeE;
            kostenPeriodeE = TaskMuteerData.PullPeriodeFromKostenperiodeRET(m_kostenPost, fase);
            if (kostenPeriodeE==null)
            {
                //nieuwe
               kostenPeriodeE = TaskMuteerData.AddKostenperiodeGefaseerd(m_kostenPost, fase);
            };
            // Sorting must come before CreatePeriodeTab, which places the tab by the period's
            // index in this collection.
            m_kostenPost.KostenPeriode.SortOnSortNr();  
            CreatePeriodeTab(kostenPeriodeE);
            return kostenPeriodeE;
        }
      
        /// <summary>
        /// The tab is removed first, while the period is still in the collection. Always returns
        /// true.
        /// </summary>
        private bool RemoveKostenPeriode(FaseEntity fase)
		{
			KostenPeriodeEntity periode = m_kostenPost.GetPeriodeForFase(fase.FaseId);
			TabItem tabItem = this.GetPeriodeTab(periode);
			tabControl1.Items.Remove(tabItem);
            Tasks.TaskMuteerData.RemoveItemFromCollection(m_kostenPost, periode,false);
            return true;
        }
      
        #endregion

        public bool IsLookupKentalEnabled
        {
            set
            {
                // Only tabs whose Tag is a period are updated; this skips the fixed first tab.
                foreach (TabItem item in tabControl1.Items)
                {
                    if (item.Tag is KostenPeriodeEntity)
                    {
                        ((UC_DetailKostenpostPeriodeTab)item.Content).LookupKentalEnabled = value;
                    }
                }
            }
        }

      

        /// <summary>
        /// Keeps tab 0 and recreates one tab per period in sorted order. If sorting fails, the
        /// error is shown and the tabs are still built in the current order.
        /// </summary>
        private void SetTabcontrol()
        {
            try
            {
                m_skipEvents = true;
                //first remove all items except the first one
                for (int i = 1, j = tabControl1.Items.Count; i < j; i++)
                {
                    tabControl1.Items.RemoveAt(1);
                }

                try
                {
                    m_kostenPost.KostenPeriode.SortOnSortNr();
                }
                catch(Exception err)
                {
                    MessageBox.Show("Fout: "+err.Message,"Sorteren fases kostenpost",MessageBoxButton.OK,MessageBoxImage.Error);
                }
                //add tabs for each period
                foreach (KostenPeriodeEntity periode in m_kostenPost.KostenPeriode)
                {
                    CreatePeriodeTab(periode);
                   
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                m_skipEvents = false;
            }
        }

        /// <summary>
        /// Creates the new tab with content as tabitem.Content, and periode KostenperiodeEntity as tabitem.Tag
        /// The new tab will be added to tabcontrol, depending on order of kostenperiode and existing tabs
        /// </summary>
        /// <param name="kostenperiode"></param>
        /// <returns>the tabitem</returns>
        private TabItem CreatePeriodeTab(KostenPeriodeEntity kostenperiode)
        {
            TabItem tab = new TabItem();
            UC_DetailKostenpostPeriodeTab content = new UC_DetailKostenpostPeriodeTab();
            tab.Content = content;

            // A period without a phase is appended. A phased period goes to its index plus one
            // because tab 0 is not a period tab: the period at index 2 becomes tab 3. Insert needs
            // the earlier tabs to exist, which holds when tabs are built in collection order.
            if (kostenperiode.FaseId==null)
            {
                tabControl1.Items.Add(tab);
            }
            else
            {
              
                KostenPeriodeCollection periodes = kostenperiode.KostenPost.KostenPeriode;
                int  iPerBefore = periodes.IndexOf(kostenperiode);
                tabControl1.Items.Insert(iPerBefore+1, tab);
            }
            // GetPeriodeTab finds tabs by this Tag.
            tab.Tag = kostenperiode;

            content.EntityToUI(kostenperiode);

            return tab;
        }

        private TabItem GetPeriodeTab(KostenPeriodeEntity kostenPeriode)
        {
            foreach (TabItem tab in tabControl1.Items)
            {
                // Reference comparison on object, so the same entity instance must be passed;
                // returns null when no tab matches.
                if (tab.Tag == kostenPeriode)
                {
                    return tab;
                }
            }
            return null;
        }

        private void SelectPeriodeTab(KostenPeriodeEntity kostenPeriode)
        {
            TabItem tab = GetPeriodeTab(kostenPeriode);
            tab.IsSelected = true;
        }

        private void RefreshPeriodeTab(KostenPeriodeEntity kostenPeriode)
        {
            TabItem tab = GetPeriodeTab(kostenPeriode);
            UC_DetailKostenpostPeriodeTab content = (UC_DetailKostenpostPeriodeTab)tab.Content;
            content.EntityToUI(kostenPeriode);
        }

        public KostenPeriodeEntity SelectedKostenperiode
        {
            get
            {
                // Assumes a tab is selected. Returns null when the fixed first tab or another
                // non-period tab is selected.
                if (((TabItem)tabControl1.SelectedItem).Tag is KostenPeriodeEntity)
                {
                    return (KostenPeriodeEntity)((TabItem)tabControl1.SelectedItem).Tag;
                }
                else
                {
                    return null;
                }
            }
        }

        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips events fired during a rebuild and events where nothing was selected.
            if (m_skipEvents || e.AddedItems.Count==0 )
            {
                return;
            }
            if (e.AddedItems[0] is TabItem )
            {
                object  periode = ((TabItem)e.AddedItems[0]).Tag;
                if (periode != null && periode is KostenPeriodeEntity)
                {
                    if (((KostenPeriodeEntity)periode).FaseId != null)
                    {
                        KostenperiodeSelectedByUI((KostenPeriodeEntity)periode,e);
                    }
                }
            }
            

        }
        
    }
}
