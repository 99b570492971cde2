/*
 * A WPF list control that shows the rows of one cost group (KostenGroep) and keeps its selection
 * in step with an entity chosen elsewhere. Display maps a supported entity to the group that owns
 * it, and BindListview1 builds that group's rows through TaskCreateKostenlist using the
 * include-children and NCW-sort flags. The SelectedEntity setter then finds the matching row by
 * id. m_skipEvents is raised while the code itself rebinds or selects, so only user-made
 * selections reach SelectedEntityChangedByUI. Changing either flag rebuilds the list for the last
 * displayed group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Tasks;
using ORMKENTALLEN.HelperClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING;

namespace RnB
{
    public partial class UC_KostenList : UserControl
    {
        public event RnBEntityEventHandler SelectedEntityChangedByUI;
        public event RnBEntityEventHandler KostengroepDrillDownRequested;
        public UC_KostenList()
        {
            // In design mode InitializeComponent is skipped, so the designer shows an empty
            // control.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.InitializeComponent();
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while ItemsSource or the selection is changed from code, so those programmatic
            // changes are not reported as user choices.
            if (m_skipEvents)
                return;
            // An exception thrown by a subscriber is caught below and shown in a message box
            // instead of propagating.
            try
            {
                if (this.SelectedEntity == null)
                    return;

                SelectedEntityChangedByUI(this.SelectedEntity);
            }
            catch (Exception caught)
            {
                MessageBox.Show(caught.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// A group is shown as is, an IKostengroepChild through its KostenGroep, and a
        /// KostenPeriodeEntity through KostenPost.KostenGroep. The passed entity then becomes the
        /// selection. Null clears both the list and the selection. Any other type leaves them
        /// unchanged.
        /// </summary>
        public void Display(EntityBase entity)
        {
            try
            {
                if (entity == null)
                {
                    this.BindListview1(null);
                    this.SelectedEntity = null;
                }
                else if (entity is KostenGroepEntity)
                {
                    this.BindListview1((KostenGroepEntity)entity);
                    this.SelectedEntity = entity;
                }
                else if (entity is IKostengroepChild)
                {
                    this.BindListview1(((IKostengroepChild)entity).KostenGroep);
                    this.SelectedEntity = entity;
                }
                else if (entity is KostenPeriodeEntity)
                {
                    this.BindListview1(((KostenPeriodeEntity)entity).KostenPost.KostenGroep);
                    this.SelectedEntity = entity;
                }


            }
            catch (Exception caught)
            {
                MessageBox.Show(caught.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return;
        }
        public EntityBase SelectedEntity
        {
            get
            {
                // Returns null until row containers exist, for example just after ItemsSource has
                // been replaced.
                if (ListView1.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    return null;

                if (ListView1.Items.CurrentItem == null)
                    return null;

                // Reads the collection view's current item. The cast relies on every item being a
                // KostenListRow, which is what BindListview1 supplies.
                return ((KostenListRow)ListView1.Items.CurrentItem).Entity;
            }
            set
            {
                // Suppresses SelectionChanged for the whole lookup and is cleared at the end. If
                // no row matches, SelectedIndex is left as it was.
                m_skipEvents = true;

                if (value == null)
                {
                    this.listView1.SelectedIndex = -1;
                }
                else if (value is KostenPostEntity)
                {
                    // A post matches either its own row or a period row belonging to that post,
                    // whichever comes first in the list.
                    Guid kostenPostId = ((KostenPostEntity)value).KostenPostId;

                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        EntityBase e = this.GetEntityAtRow(i);

                        if (e is KostenPostEntity &&
                            ((KostenPostEntity)e).KostenPostId == kostenPostId)
                        {
                            this.listView1.SelectedIndex = i;
                            break;
                        }
                        else if (e is KostenPeriodeEntity &&
                            ((KostenPeriodeEntity)e).KostenPostId == kostenPostId)
                        {
                            this.listView1.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else if (value is KostenPeriodeEntity)
                {
                    // A period matches only its own row, by KostenPeriodeId.
                    Guid kostenPeriodeId = ((KostenPeriodeEntity)value).KostenPeriodeId;

                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        EntityBase e = this.GetEntityAtRow(i);

                        if (e is KostenPeriodeEntity &&
                            ((KostenPeriodeEntity)e).KostenPeriodeId == kostenPeriodeId)
                        {
                            this.listView1.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else if (value is KostenGroepEntity)
                {
                    Guid kostenGroepId = ((KostenGroepEntity)value).KostenGroepId;

                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        EntityBase e = this.GetEntityAtRow(i);

                        if (e is KostenGroepEntity &&
                            ((KostenGroepEntity)e).KostenGroepId == kostenGroepId)
                        {
                            this.listView1.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    // Any other entity type clears the selection.
                    this.listView1.SelectedIndex = -1;
                }
                m_skipEvents = false;
            }
        }

        /// <summary>
        /// Compares by reference, not by id, and returns -1 when no row holds the entity.
        /// </summary>
        private int GetRowIndexContainingEntity(EntityBase entity)
        {
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (this.GetEntityAtRow(i) == entity)
                {
                    return i;
                }
            }
            return -1;
        }

        private EntityBase GetEntityAtRow(int i)
        {
            return ((KostenListRow)listView1.Items[i]).Entity;
        }

        
        /// <summary>
        /// The group last passed to BindListview1. The flag setters redisplay it after a change.
        /// </summary>
        private KostenGroepEntity m_displayedKostenGroep;
        public enum enmListMode { defaultMode, gevoeligheidsanalyseMode, };

        private void BindListview1(KostenGroepEntity kostenGroep)
        {
            m_displayedKostenGroep = kostenGroep;
            // Builds the rows for the group using the flag values current at this call.
            TaskCreateKostenlist task = new TaskCreateKostenlist();
            task.Run(m_displayedKostenGroep, m_includeAllChildKostenposten, m_sortOnNCW);
            List<KostenListRow> rows = task.Result;

            // Replacing ItemsSource can raise SelectionChanged, and the flag keeps that change
            // from reaching subscribers.
            m_skipEvents = true;
            listView1.ItemsSource = rows;
            m_skipEvents = false;
        }

        public System.Windows.Controls.ListView ListView1
        {
            get { return listView1; }
        }

        public bool IsReadOnly
        {
            get { return !this.IsHitTestVisible; }
            // Read-only disables both hit testing and focus. The getter reports only the hit-test
            // state.
            set
            {
                this.IsHitTestVisible = !value;
                this.Focusable = !value;
            }
        }

        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only group rows request drill-down. Post and period rows ignore double-clicks.
            if (SelectedEntity is KostenGroepEntity)
                this.KostengroepDrillDownRequested(SelectedEntity);
        }

        private bool m_includeAllChildKostenposten = false;
        public bool IncludeAllChildKostenposten
        {
            get { return m_includeAllChildKostenposten; }
            set
            {
                // The list is rebuilt at once for the last displayed group. If none was shown,
                // Display(null) clears the list.
                m_includeAllChildKostenposten = value;
                this.Display(m_displayedKostenGroep);
            }
        }

        private bool m_sortOnNCW = false;
        private bool m_skipEvents = false;
        public bool SortOnNCW
        {
            get { return m_sortOnNCW; }
            set
            {
                // Same immediate rebuild as IncludeAllChildKostenposten, now with the new sort
                // order.
                m_sortOnNCW = value;
                this.Display(m_displayedKostenGroep);
            }

        }
    }
}
