/*
 * Turns one cost group into a flat list of display rows for a cost list. Run stores the group and
 * two flags, then runs the base Validate and Execute steps, and OnExecute builds a new list: a
 * summary row for each child group, or the child groups' own items when expanding, then the rows
 * from AddKostenposten, then a total row. When sorting is asked for, the list's default collection
 * view is sorted afterwards. Callers read the rows through Result once the run has finished, which
 * on the threaded path is when the callback fires.
 */
using System;
using System.Collections.Generic;
using ORMRAMING.EntityClasses;
using RnBCommon;
using System.Windows.Threading;



namespace Tasks
{
    /// <summary>
    /// Builds the flat rows for one cost group: child groups (when not expanded), cost items, then
    /// a closing total row.
    /// </summary>
    public class TaskCreateKostenlist : TaskBase
    {
        private KostenGroepEntity m_displayedKostenGroep;
        private List<KostenListRow> m_kostenlist;
        private bool m_includeAllChildKostenposten;
        private bool m_sortOnNCW;

        /// <summary>
        /// Passes false to the base, so no progress or errors are shown for this task, and with no
        /// callback it runs on the caller's thread.
        /// </summary>
        public TaskCreateKostenlist() : base(false) { }
        /// <summary>
        /// A non-null callback makes the base run OnExecute on a background thread; Run then
        /// returns false at once and Result should be read only after the callback.
        /// </summary>
        public TaskCreateKostenlist(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, Dispatcher callingThreadDispatcher)
            : base(showUserInformer, callBackMethod, callingThreadDispatcher)
        { }

        /// <summary>
        /// The inputs are overwritten on every call, so one instance can be run again, and each run
        /// replaces Result with a new list.
        /// </summary>
        public bool Run(KostenGroepEntity displayedKostenGroep, bool includeAllChildKostenposten, bool sortOnNCW)
        {
            // Only the first call on an instance stores the value; later runs leave it at 1
            // anyway.
            SetRunMethodOverload(1);
            m_includeAllChildKostenposten = includeAllChildKostenposten;
            m_displayedKostenGroep = displayedKostenGroep;
            m_sortOnNCW = sortOnNCW;

            return Validate() && Execute();
        }

        public override string TaskDescription
        {
            get
            {
                return "TaskCreateKostenlist";
            }
        }

        /// <summary>
        /// Nothing is checked, so a null group passes and yields an empty list in OnExecute.
        /// </summary>
        protected override bool OnValidate(ref string errorTekst)
        {
            return true;
        }

        protected override bool OnExecute()
        {

            // A fresh list on each run, so a list returned earlier by Result is left as it was.
            m_kostenlist = new List<KostenListRow>();

            // With a null group no rows and no total row are added, and the result is an empty
            // list.
            if (m_displayedKostenGroep != null)
            {
                // Items and their periods are sorted by sort number first so row order, and the
                // blank-name grouping below, follow that order.
                m_displayedKostenGroep.KostenPost.SortOnSortNr();
                // When children are expanded their items are added by AddKostenposten instead, so
                // child groups get no summary row of their own.
                if (!m_includeAllChildKostenposten)
                {
                    // Each child group becomes one row with the group's own computed present value
                    // and blank period, price and frequency columns.
                    foreach (KostenGroepEntity kostenGroep in m_displayedKostenGroep.KostenGroepChildren)
                    {
                        // NCWCalcResultIsValid is true only when the result type is
                        // calculatieSuccesvol; every other type marks the row as not valid.
                        m_kostenlist.Add(new KostenListRow()
                        {
                            Entity = kostenGroep,
                            Naam = kostenGroep.Naam,
                            PeriodeText = "",
                            PrijsPerKeerText = "",
                            FrequentieText = "",
                            NCWcalcResult = kostenGroep.NcwcalcResult,
                            NCWcalcResultText = kostenGroep.NCWCalcResultText,
                            NCWcalcResultRelText = kostenGroep.NcwCalcResultRelText,
                            NCWCalcResultIsValid = (kostenGroep.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol),
                            SamenloopText = ""
                        });
                    }
                }
                AddKostenposten(m_displayedKostenGroep);
                // The total row is always added last.
                m_kostenlist.Add(new KostenListRow()
                {
                    IsTotaalRij = true,
                    Entity = m_displayedKostenGroep,
                    Naam = "TOTAAL " + m_displayedKostenGroep.Naam.ToUpper(),
                    PeriodeText = "",
                    PrijsPerKeerText = "",
                    FrequentieText = "",
                    NCWcalcResult = m_displayedKostenGroep.NcwcalcResult,
                    NCWcalcResultText = m_displayedKostenGroep.NCWCalcResultText,
                    NCWcalcResultRelText = m_displayedKostenGroep.NcwCalcResultRelText,
                    NCWCalcResultIsValid = (m_displayedKostenGroep.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol),
                    SamenloopText = ""
                });
            }

            // Sorting goes through the default collection view, so the list itself keeps its build
            // order and only a bound view shows it sorted by descending present value, with the
            // total row sorted among the others.
            if (m_sortOnNCW)
            {
                SortDefaultView();
            }
            // Always reports success; an exception thrown while building, such as the
            // NotSupportedException for an unknown item type, is handled by the base class, and
            // the rows added before it stay in the list.
            return true;
        }

        /// <summary>
        /// Kept apart from OnExecute: it is the only WPF (PresentationFramework) call, so the rows are
        /// built first even where WPF can't load.
        /// </summary>
        private void SortDefaultView()
        {
            // The view is the default view of this particular list, so a control bound to Result
            // that uses that view shows this sort.
            System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(m_kostenlist);
            view.SortDescriptions.Clear();
            // The property name must match KostenListRow.NCWcalcResult exactly. For example, rows
            // with 120, 300 and 50 are shown as 300, 120, 50.
            System.ComponentModel.SortDescription s = new System.ComponentModel.SortDescription("NCWcalcResult", System.ComponentModel.ListSortDirection.Descending);
            view.SortDescriptions.Add(s);
            // Refresh applies the new sort to the view at once.
            view.Refresh();
        }

        /// <summary>
        /// Adds rows for each item of the group: one per period for aggregate and normal items, one
        /// for present-value items. Any other type throws.
        /// </summary>
        private void AddKostenposten(KostenGroepEntity kostenGroep)
        {
            foreach (KostenPostEntity kostenpost in kostenGroep.KostenPost)
            {
                // KostenpostType is cast to the enum, so a stored value that none of the cases
                // below lists ends in the default branch.
                switch ((enmKostenpostType)kostenpost.KostenpostType)
                {
                    case enmKostenpostType.aggregatiePost:
                        // Sorting changes the order of the entity's own period collection, so the
                        // rows follow the periods' sort numbers.
                        kostenpost.KostenPeriode.SortOnSortNr();
                        for (int i = 0; i < kostenpost.KostenPeriode.Count; i++)
                        {
                            KostenPeriodeEntity kostenPeriode = kostenpost.KostenPeriode[i];
                            m_kostenlist.Add(new KostenListRow()
                            {
                                Entity = kostenPeriode,
                                Naam = (i == 0 || m_sortOnNCW) ? kostenPeriode.KostenPost.Naam : "",
                                PeriodeText = kostenPeriode.PeriodeText,
                                PrijsPerKeerText = "",
                                FrequentieText = "",
                                NCWcalcResult = kostenPeriode.NcwcalcResult,
                                NCWcalcResultText = kostenPeriode.NCWCalcResultText,
                                NCWcalcResultRelText = kostenPeriode.NcwCalcResultRelText,
                                NCWCalcResultIsValid = (kostenPeriode.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol),
                                SamenloopText = kostenPeriode.KostenPost.SamenloopText
                            });
                        };
                        break;
                    // Like the aggregate case, but these rows also fill the price-per-time and
                    // frequency columns from the period.
                    case enmKostenpostType.standaardPost:
                        kostenpost.KostenPeriode.SortOnSortNr();
                        for (int i = 0; i < kostenpost.KostenPeriode.Count; i++)
                        {
                            KostenPeriodeEntity kostenPeriode = kostenpost.KostenPeriode[i];
                            m_kostenlist.Add(new KostenListRow()
                            {
                                Entity = kostenPeriode,
                                Naam = (i == 0 || m_sortOnNCW) ? kostenPeriode.KostenPost.Naam : "",
                                PeriodeText = kostenPeriode.PeriodeText,
                                PrijsPerKeerText = kostenPeriode.PrijsPerKeerText,
                                FrequentieText = kostenPeriode.FrequentieText,
                                NCWcalcResult = kostenPeriode.NcwcalcResult,
                                NCWcalcResultText = kostenPeriode.NCWCalcResultText,
                                NCWcalcResultRelText = kostenPeriode.NcwCalcResultRelText,
                                NCWCalcResultIsValid = (kostenPeriode.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol),
                                SamenloopText = kostenPeriode.KostenPost.SamenloopText
                            });
                        };
                        break;
                    // A present-value item gives one row whose Entity is the item itself, and its
                    // periods are not listed.
                    case enmKostenpostType.ncwPost:
                        m_kostenlist.Add(new KostenListRow()
                        {
                            Entity = kostenpost,
                            Naam = kostenpost.Naam,
                            PeriodeText = "",
                            PrijsPerKeerText = "",
                            FrequentieText = "",
                            NCWcalcResult = kostenpost.NcwcalcResult,
                            NCWcalcResultText = kostenpost.NCWCalcResultText,
                            NCWcalcResultRelText = kostenpost.NcwCalcResultRelText,
                            NCWCalcResultIsValid = (kostenpost.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol),
                            SamenloopText = kostenpost.SamenloopText
                        });
                        break;
                    default:
                        // The exception leaves OnExecute, so the run fails and the remaining items
                        // and groups get no rows.
                        throw new NotSupportedException();
                }
            }
            // Children are taken depth first after the group's own items.
            if (m_includeAllChildKostenposten)
            {
                // Each child's items are listed in full, including its own children, before the
                // next sibling is visited.
                foreach (KostenGroepEntity childKostenGroep in kostenGroep.KostenGroepChildren)
                {
                    // Sorted like the displayed group's items in OnExecute.
                    childKostenGroep.KostenPost.SortOnSortNr();
                    AddKostenposten(childKostenGroep);
                }
            }
        }
        /// <summary>
        /// Null until the first run has built a list.
        /// </summary>
        public List<KostenListRow> Result
        {
            get { return m_kostenlist; }
        }
    }
}
