/*
 * Shows the kentallen of one kentalgroep in a WPF list, sorted by sort number, and reports
 * selections the user makes through SelectedEntityChangedByUI. Display accepts either a group,
 * which is shown with nothing selected, or a single kental, whose group is bound before that
 * kental is selected by KentalId. The m_skipEvents flag is set around programmatic rebinding and
 * selection, so ListView_SelectionChanged only raises the event for user actions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.RelationClasses;

namespace RnB
{
	public partial class UC_BasiskentalList : UserControl
	{
        public event RnBEntityEventHandler SelectedEntityChangedByUI;   

		public UC_BasiskentalList()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		// event handlers

			
		/// <summary>
		/// occurs when user changes listview selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Set while the code itself changes ItemsSource or SelectedIndex, so those changes are
			// not reported back as user selections.
			if (m_skipEvents) return;

			try
			{
				if (SelectedEntity == null) return;
                // Subscribers get the entity read from the list's current item rather than from
                // e.AddedItems.
                SelectedEntityChangedByUI(SelectedEntity);

                if (e.AddedItems.Count == 0) return;                        
			}
			catch (Exception ex)
			{
                MessageBox.Show (ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}  

        // methods

		/// <summary>
		/// gets, sets the selected entity
		/// selection must be cleared before called with a kentalgroepentity, because process handles it
        ///			
		/// </summary>
		public EntityBase SelectedEntity
		{
			// Returns null until the item containers have been generated or when there is no
			// current item.
			get
			{
				// note: this fails if default template is modified, then selectedItem can't be converted into entity
				if (listView1.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) return null;
		        if (listView1.Items.CurrentItem == null) return null;  
				ListViewItem lvi = (ListViewItem) listView1.ItemContainerGenerator.ContainerFromItem(listView1.Items.CurrentItem);
				return (KentalEntity) lvi.Content;
			}
			set
			{
				// Covers the whole setter, so assigning SelectedIndex here does not raise
				// SelectedEntityChangedByUI.
				m_skipEvents = true;				
				if (value == null) listView1.SelectedIndex = -1;
				else if (value is KentalEntity)
				{
					// Matches on KentalId rather than reference; if no item matches, the previous
					// selection stays as it was.
					for (int i = 0; i < listView1.Items.Count; i++)
					{
						if (((KentalEntity) listView1.Items[i]).KentalId == ((KentalEntity) value).KentalId) 
						{
							listView1.SelectedIndex = i;
							break;
						}
					}
				}
				else listView1.SelectedIndex = -1;
				
				m_skipEvents = false;
			}
		}

        public void Display(EntityBase entity)
        {
            try
            {
                if (entity is KentalGroepEntity)
                {
                    BindListview((KentalGroepEntity)entity);
                    SelectedEntity = null;
                }
                else if (entity is KentalEntity)
                {
                    // A kental is shown inside its own group, and the group must be bound before
                    // the kental can be selected.
                    BindListview(((KentalEntity)entity).KentalGroep);
                    SelectedEntity = entity;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BindListview(KentalGroepEntity kentalGroep)
        {
            m_displayedKentalGroep = kentalGroep;

            // Sorts the group's collection in place, then copies it into a plain list that becomes
            // the ItemsSource.
            m_displayedKentalGroep.Kental.SortOnSortNr();
            List<KentalEntity> kentalen = new List<KentalEntity>();
            foreach (KentalEntity kental in this.m_displayedKentalGroep.Kental)
            {
                kentalen.Add(kental);
            }
            // Rebinding can clear the selection, which would otherwise fire SelectionChanged.
            m_skipEvents = true;
            listView1.ItemsSource = kentalen;
            m_skipEvents = false;
        }

        public Boolean IsReadOnly
        {
            // Read-only state is derived from hit testing, so it blocks mouse input and also
            // removes focusability.
            get { return !IsHitTestVisible; }
            set
            {
                IsHitTestVisible = !value;
                Focusable = !value;
            }
        }

        // fields

        private KentalGroepEntity m_displayedKentalGroep;
        private Boolean m_skipEvents;
    }
}
