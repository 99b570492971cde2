/*
 * Runs a sensitivity analysis on the net present value (NCW) results of one cost group. OnExecute
 * first runs a default NCW calculation and takes a snapshot of its cost list. It then reruns the
 * calculation once for each of interest, inflation and frequency whose delta is set.
 * ExecuteScenario pairs each rerun row with its default row and stores both results plus their
 * difference on the new row. The NCW task instance is created in OnExecute and reused by every
 * scenario, and all scenario rows collect in one output list exposed by Result.
 */
using System;
using System.Collections.Generic;
using RnBCommon;
using ORMRAMING.EntityClasses;

namespace Tasks
{
	public class TaskBerekenGevAna : TaskBase
    {
        /// <summary>
        /// Cost group whose NCW calculation is rerun for the default case and for every scenario.
        /// </summary>
        private KostenGroepEntity m_kostenGroep;
        private GevAnaInfo m_gevAnaInfo;
        /// <summary>
        /// Collects one row per default row for each scenario that runs, in the order the scenarios
        /// run.
        /// </summary>
        private List<KostenListRow> m_kostenListOutput;
        /// <summary>
        /// Snapshot of the cost list after the default calculation; every scenario row is compared
        /// against it.
        /// </summary>
        private List<KostenListRow> m_kostenListDefault;
        /// <summary>
        /// Created in OnExecute and reused by ExecuteScenario, so ExecuteScenario can only run
        /// after the default calculation.
        /// </summary>
        private TaskBerekenenNCW m_taskBerekenNCW;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="showUserInformer"></param>
        /// <param name="callBackMethod"></param>
        /// <param name="callingThreadDispatcher"></param>
        public TaskBerekenGevAna(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, System.Windows.Threading.Dispatcher callingThreadDispatcher)
            : base(showUserInformer, callBackMethod, callingThreadDispatcher)
		{
		}

        /// <summary>
        /// main service to calling method
        /// </summary>
        /// <param name="kostenGroep"></param>
        /// <param name="gevAnaInfo"></param>
        public bool Run(KostenGroepEntity kostenGroep, GevAnaInfo gevAnaInfo)
        {
            // set overload of execute
            SetRunMethodOverload(1);

            // fill local vars
            m_gevAnaInfo = gevAnaInfo;
            // Both fields are stored before Validate and Execute because OnExecute reads them
            // rather than taking parameters.
            m_kostenGroep = kostenGroep;

            // validate and execute 
            return Validate() && Execute();
        }

        //-------------------------------------------------------------------------

        #region Taken-interface methods

        public override string TaskDescription
        {
            get { return "Taak Gevoeligheidsanalyse"; }
        }

        protected override bool OnValidate(ref string errorTekst)
        {
            return true; // always possible to run, is validated enough bec of FormGevoeligheid.Enabled only then valid.
        }

        protected override bool OnExecute()
        {
            // The default run passes null as the scenario info, giving the baseline that every
            // scenario is measured against.
            ExtraMessage("\n\nDefault NCW-berekening uitvoeren:\n\n", (byte)TaskMsgType.Normal);
            m_taskBerekenNCW = new TaskBerekenenNCW(true, null, null);
            m_taskBerekenNCW.Run(m_kostenGroep, true, false, null);

            TaskCreateKostenlist taskCreateKostenlist = new TaskCreateKostenlist(true, null, this.CallingThreadDispatcher);
            taskCreateKostenlist.Run(this.m_kostenGroep, true, true);
            m_kostenListDefault = taskCreateKostenlist.Result;
            
            // A new list for each execution, so Result only holds the rows of the latest Execute.
            m_kostenListOutput = new List<KostenListRow>();
            
            // Each scenario gets a fresh GevAnaInfo with only one value set, so the if-chain in
            // ExecuteScenario picks exactly that scenario. The scenarios run in the order rente,
            // inflatie, frequentie.
            if (m_gevAnaInfo.deltaRente != null)
            {
                ExtraMessage("\n\nNCW-berekening uitvoeren voor gevoeligheidsanalyse op rente:\n\n", (byte)TaskMsgType.Normal);
                GevAnaInfo localInfo = new GevAnaInfo();
                localInfo.deltaRente = m_gevAnaInfo.deltaRente;
                ExecuteScenario(localInfo);
            }
            if (m_gevAnaInfo.deltaInfl != null)
            {
                ExtraMessage("\n\nNCW-berekening uitvoeren voor gevoeligheidsanalyse op inflatie:\n\n", (byte)TaskMsgType.Normal);
                GevAnaInfo localInfo = new GevAnaInfo();
                localInfo.deltaInfl = m_gevAnaInfo.deltaInfl;
                ExecuteScenario(localInfo);
            }
            if (m_gevAnaInfo.factorFreq != null)
            {
                ExtraMessage("\n\nNCW-berekening uitvoeren voor gevoeligheidsanalyse op frequentie:\n\n", (byte)TaskMsgType.Normal);
                GevAnaInfo localInfo = new GevAnaInfo();
                localInfo.factorFreq = m_gevAnaInfo.factorFreq;
                ExecuteScenario(localInfo);
            }
            return true;
        }
        /// <summary>
        /// Reruns NCW with one scenario, rebuilds the cost list and finds, by reference, the new
        /// row matching each default row. It moves the new result into the GevAna fields, restores
        /// the default result into the NCW fields, and stores the difference in euro and percent
        /// plus a scenario label.
        /// </summary>
        private void ExecuteScenario(GevAnaInfo gevAnaInfo)
        {
            m_taskBerekenNCW.Run(m_kostenGroep, true, false, gevAnaInfo);

            TaskCreateKostenlist c = new TaskCreateKostenlist(false, null, this.CallingThreadDispatcher);
            c.Run(this.m_kostenGroep, true, true);
            List<KostenListRow> newKostenList = c.Result;

            // PAS OP !!!! ALLES WORDT HIER BEREKEND OP BASIS VAN DE WISENIS TUSSEN KOSTENLISTROW_DEFAULT << >> KOSTENLISTROW_DEFAULT & KOSTENLISTROW_GEVANA

            foreach (KostenListRow klrDefault in m_kostenListDefault)
            {
                // bepaal corresponderende rows in lijsten oud-nieuw
                KostenListRow klrGevAna = newKostenList.Find(KostenListRow.FindByRefPredicate(klrDefault));
                // store row
                m_kostenListOutput.Add(klrGevAna);
                // attach default differences into the new list
                klrGevAna.GevAnaNCWcalcResult = klrGevAna.NCWcalcResult;
                // The GevAna fields are copied from the new row before the NCW fields are
                // overwritten with the default values; reversing the order would lose the scenario
                // result.
                klrGevAna.GevAnaNCWcalcResultText = klrGevAna.NCWcalcResultText;
                klrGevAna.GevAnaNCWcalcResultRelText = klrGevAna.NCWcalcResultRelText;
                klrGevAna.NCWcalcResult = klrDefault.NCWcalcResult;
                klrGevAna.NCWcalcResultText = klrDefault.NCWcalcResultText;
                klrGevAna.NCWcalcResultRelText = klrDefault.NCWcalcResultRelText;
                
                // calculate difference
                klrGevAna.GevAnaToenameNCWEuro = klrGevAna.GevAnaNCWcalcResult.Value - klrGevAna.NCWcalcResult.Value;
                
                // A zero default result gives an infinite percentage instead of a division by
                // zero. Otherwise, for example, default 1000 and scenario 1100 give 100 euro and
                // 10 percent.
                if (klrDefault.NCWcalcResult == 0)
                    klrGevAna.GevAnaToenameNCWproc = float.PositiveInfinity;
                else
                    klrGevAna.GevAnaToenameNCWproc = 100f* (float)(klrGevAna.GevAnaToenameNCWEuro / klrDefault.NCWcalcResult.Value);

                // The plus sign is added only for non-negative deltas, because negative values
                // print their own minus sign. An inflation delta of 0.5 gives "Infl: +0.5 %pnt"
                // and -1 gives "Infl: -1.0 %pnt".
                if (gevAnaInfo.deltaInfl != null)
                    klrGevAna.GevAnaScenario = string.Format("Infl: {0}{1:0.0} %pnt", ((float)gevAnaInfo.deltaInfl < 0 && gevAnaInfo.deltaInfl != null ? "" : "+"), gevAnaInfo.deltaInfl);
                else if (gevAnaInfo.deltaRente != null)
                    klrGevAna.GevAnaScenario = string.Format("Rente: {0}{1:0.0} %pnt", ((float)gevAnaInfo.deltaRente < 0 && gevAnaInfo.deltaRente != null ? "" : "+"), gevAnaInfo.deltaRente);
                else if (gevAnaInfo.factorFreq != null)
                    klrGevAna.GevAnaScenario = string.Format("Freq: * {0:0.0}", gevAnaInfo.factorFreq);
                else
                    throw new NotImplementedException();                
            }
        }

        // EIGENSCHAPPEN

        public List<KostenListRow> Result
        {
            get { return m_kostenListOutput; }
        }


        #endregion
	}
}
