/*
 * Calculates the net present value (NCW) of cost periods and stores it on each period as a result,
 * a status and a run id. One of three Run overloads records what was passed (a single period,
 * every period of a cost item, or a cost group with optional recursion and saving), keeps it in
 * fields, then calls Validate and Execute. OnExecute dispatches on that recorded overload and
 * builds one inflation-correction calculator from that entity's financial settings. It then sends
 * each period through RefreshKostenperiode, which has TaskBepaalCashflowIncidenten build cashflow
 * incidents and discounts those inside the aftercare period with the period's own interest rate.
 * Calculation failures are written to the period as error statuses with result 0 instead of being
 * thrown, while a failed group save throws.
 */
using System;
using RnBCommon;
using ORM.CustomClasses;
using ORMRAMING.EntityClasses;

namespace Tasks
{
    public class TaskBerekenenNCW : TaskBase
    {
        #region member vars

        KostenPostEntity m_kostenPost;
        KostenGroepEntity m_kostenGroep;
        KostenPeriodeEntity m_kostenPeriode;
        /// <summary>
        /// Built anew in each OnExecute from the financial settings of the entity passed to Run,
        /// and shared by every period refreshed in that execution, including periods of child
        /// groups and of linked aggregate items.
        /// </summary>
        InflatieCorrectieCalculator m_inflCorrCalculator;
        /// <summary>
        /// Only read in group runs: when true, RefreshKostenpostenInGroep also descends into child
        /// groups.
        /// </summary>
        bool m_recurse;
        /// <summary>
        /// Only read in group runs: when true, the whole group is saved after all of its periods
        /// have been refreshed.
        /// </summary>
        bool m_save;
        /// <summary>
        /// A fresh Guid for each execution, stamped on every period written in that run, so all
        /// periods from one run share the same id.
        /// </summary>
        Guid? m_ncwRunId;
        GevAnaInfo? m_gevAnaInfo;
        decimal m_ncwResult;

        #endregion

        #region properties

        public override string TaskDescription
        {
            get { return "Berekenen netto contante waarde (NCW)"; }
        }

        #endregion

        #region nonvirtual methods

        /// <summary>
        /// Routine om validatie van instellingen bij initialisatie uit te voeren, zodat een overgenomen task snel zou kunnen worden uitgevoerd.
        /// </summary>
        protected override bool OnValidate(ref string errorTekst)
        {
            // Accepts every configuration and leaves errorTekst untouched.
            return true;
        }

        #endregion

        #region ctor

        /// <summary>
        /// The parameterless form passes false to the base constructor, while the other form passes
        /// its three arguments on unchanged.
        /// </summary>
        public TaskBerekenenNCW()
            : base(false)
        {
        }

        public TaskBerekenenNCW(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, System.Windows.Threading.Dispatcher callingThreadDispatcher)
            : base(showUserInformer, callBackMethod, callingThreadDispatcher)
        { }

        #endregion

        #region Run methods

        public bool Run(KostenPeriodeEntity kostenperiode)
        {
            // OnExecute uses only this overload number to decide which stored field to work on, so
            // it must be set before Execute runs.
            SetRunMethodOverload(1);
            m_kostenPeriode = kostenperiode;
            return Validate() && Execute();
        }

        public bool Run(KostenPostEntity kostenpost)
        {
            SetRunMethodOverload(2);
            m_kostenPost = kostenpost;
            return Validate() && Execute();
        }

        public bool Run(KostenGroepEntity kostenGroep, bool recurse, bool save, GevAnaInfo? gevAnaInfo = null)
        {
            SetRunMethodOverload(3);
            m_kostenGroep = kostenGroep;
            m_recurse = recurse;
            m_save = save;
            m_gevAnaInfo = gevAnaInfo;
            return Validate() && Execute();
        }

        /// <summary>
        /// De feitelijke uitvoering van de taak
        /// </summary>
        protected override bool OnExecute()
        {
            m_ncwResult = 0M;
            m_ncwRunId = System.Guid.NewGuid();

            if (RunMethodOverload == 1)
            {
                m_inflCorrCalculator = new InflatieCorrectieCalculator(m_kostenPeriode.GetSettingFinancieel(), m_gevAnaInfo);
                RefreshKostenperiode(m_kostenPeriode);
            }
            else if (RunMethodOverload == 2)
            {
                m_inflCorrCalculator = new InflatieCorrectieCalculator(m_kostenPost.GetSettingFinancieel(), m_gevAnaInfo);
                // Every period of the item is refreshed in turn, and all of them use the
                // calculator built from the item's settings.
                foreach (KostenPeriodeEntity k in m_kostenPost.KostenPeriode)
                {
                    RefreshKostenperiode(k);
                }
            }
            else if (RunMethodOverload == 3)
            {
                m_inflCorrCalculator = new InflatieCorrectieCalculator(m_kostenGroep.GetSettingFinancieel(), m_gevAnaInfo);
                // The refresh covers the whole tree first, so the save below persists all results
                // in one call.
                RefreshKostenpostenInGroep(m_kostenGroep);
                if (m_save)
                {
                    ExtraMessage("Opslaan " + m_kostenGroep.ToString(), (byte)TaskMsgType.Normal);
                    string statusmeling;
                    // A failed save becomes an exception that carries the status message. By then
                    // the results have already been written to the entities in memory.
                    bool ok = TaskMuteerData.Save(m_kostenGroep, false, out statusmeling);
                    if (!ok)
                    {
                        throw new RnBExceptionOverig("Opslaan van NCW-resultaten aan " + m_kostenGroep.ToString() + " is mislukt: " + statusmeling);
                    }
                }
            }
            return true;
        }

        private void RefreshKostenpostenInGroep(KostenGroepEntity kg)
        {
            // Groups are processed depth-first: the periods of the group's own items come first,
            // then each child group with the same rules when m_recurse is set.
            ExtraMessage("- " + kg.ToString().ToUpper(), (byte)TaskMsgType.Normal);
            foreach (KostenPostEntity kp in kg.KostenPost)
            {
                foreach (KostenPeriodeEntity k in kp.KostenPeriode)
                {
                    RefreshKostenperiode(k);
                }
            }
            if (m_recurse)
            {
                foreach (KostenGroepEntity k in kg.KostenGroepChildren)
                {
                    RefreshKostenpostenInGroep(k);
                }
            }
        }

        private void RefreshKostenperiode(KostenPeriodeEntity kostenPeriode)
        {
            // Items of this type take their NCW straight from the entered value. No interest or
            // inflation is applied. A missing value gives preCalculationError with a result of 0.
            if (kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
            {
                decimal? ncwResultaatBijInvoer = kostenPeriode.KostenPost.Ncwinvoer;
                if (ncwResultaatBijInvoer == null)
                {
                    kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.preCalculationError;
                    kostenPeriode.NcwcalcResult = 0M;
                    kostenPeriode.NcwRunId = m_ncwRunId;
                    ExtraMessage("    > " + kostenPeriode.Naam + ": geen NCW ingevuld", (byte)TaskMsgType.Warning);
                }
                else
                {
                    kostenPeriode.NcwcalcResult = kostenPeriode.KostenPost.Ncwinvoer.Value;
                    kostenPeriode.NcwRunId = m_ncwRunId;
                    kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.calculatieSuccesvol;
                    ExtraMessage("    > " + kostenPeriode.Naam + ": geen berekening nodig want van type " + kostenPeriode.KostenPost.UserFriendlyTypeName, (byte)TaskMsgType.Normal);
                }
                return;
            }
            // consistentiecheck voor overige kostenposten, anders loop je het gevaar dat de inflatiecorrectie verkeerd doorwerkt. Ook bij verwijst naar elders gedefinieerde aggregaten met range van Nazorgjaar bijr
            else if (RunMethodOverload != 3 && kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.standaardPost)
            {
                // In single-period and single-item runs, each aggregate item in the same group
                // that AggrFormula reports as linked to this standard item is recalculated before
                // the item's own calculation. Group runs skip this because they refresh every item
                // in the group anyway.
                foreach (KostenPostEntity rekenwaardePost in kostenPeriode.KostenPost.KostenGroep.KostenPost.GetKostenPostenByType(enmKostenpostType.aggregatiePost))
                {
                    if (AggrFormula.IsGekoppeld(rekenwaardePost, kostenPeriode.KostenPost))
                    {
                        ExtraMessage("    > " + kostenPeriode.Naam + ": wordt gebruikt in " + rekenwaardePost.UserFriendlyTypeName + " '" + rekenwaardePost.Naam + "'. Laatstgenoemde post wordt nu opnieuw doorgerekend", (byte)TaskMsgType.Normal);
                        foreach (KostenPeriodeEntity k in rekenwaardePost.KostenPeriode)
                        {
                            // This call can recurse into linked items. It relies on an aggregate
                            // item not being of type standaardPost, so the loop does not
                            // run back into itself.
                            RefreshKostenperiode(k);
                        }
                    }
                }
            }

            // A validation failure is reported as preCalculationError, the same status that a
            // missing entered value gets.
            if (!kostenPeriode.ValideerInvoer())
            {
                kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.preCalculationError;
                kostenPeriode.NcwcalcResult = 0M;
                kostenPeriode.NcwRunId = m_ncwRunId;
                ExtraMessage("    > " + kostenPeriode.Naam + ": validatie invoer niet geslaagd, NCW-berekening niet uitgevoerd.", (byte)TaskMsgType.Warning);
                return;
            }

            SettingFinancieelEntity settingFin = kostenPeriode.GetSettingFinancieel();
            // rente is a fraction, since 1 + rente is the yearly discount factor below. For
            // example, a deltaRente of 0.5 turns a rate of 0.03 into 0.035.
            float rente = settingFin.Rente;
            // Als gevAnaInfo wordt meegegeven, eventuele wijzigingen op de nominale rente verdisconteren
            if (m_gevAnaInfo != null)
            {
                if (m_gevAnaInfo.Value.deltaRente != null)
                {
                    rente = rente + ((float)m_gevAnaInfo.Value.deltaRente / 100f);
                }
            }

            try
            {
                // These calls are made only to check that the first and last aftercare years can
                // be determined. If either throws, the period gets calculationError
                // instead of continuing with a bad range.
                kostenPeriode.NazorgjaarEersteUitgave();
                kostenPeriode.NazorgjaarLaatsteUitgave();
            }
            catch (Exception)
            {
                kostenPeriode.NcwcalcResult = 0M;
                kostenPeriode.NcwRunId = m_ncwRunId;
                kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.calculationError;
                ExtraMessage("    > " + kostenPeriode.Naam + ": fouten bij bepalen financiële parameters", (byte)TaskMsgType.Error);
                return;
            }

            try
            {
                decimal ncw = 0M;
                bool verwerkJaarlijksZonderInflatie = false;

                if (m_gevAnaInfo != null)
                {
                    if (m_gevAnaInfo.Value.factorFreq != null)
                    {
                        // Any non-null factorFreq sets this flag, whatever its value, and the flag
                        // only changes how TaskBepaalCashflowIncidenten is constructed.
                        verwerkJaarlijksZonderInflatie = true;
                    }
                }


                TaskBepaalCashflowIncidenten t = new TaskBepaalCashflowIncidenten(verwerkJaarlijksZonderInflatie);
                // The shared calculator and adjustments are passed on. If the task fails, the
                // period is marked preCalculationError and no discounting is attempted.
                if (!t.Run(kostenPeriode, m_inflCorrCalculator, m_gevAnaInfo))
                {
                    ExtraMessage("    >  Fout bij '" + t.TaskDescription + "' aan '" + kostenPeriode.ToString() + "'.", (byte)TaskMsgType.Error);
                    kostenPeriode.NcwcalcResult = 0M;
                    kostenPeriode.NcwRunId = m_ncwRunId;
                    kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.preCalculationError;
                    return;
                }

                // Kapitalisatie van kostenposten
                foreach (CashflowIncident ci in kostenPeriode.CashflowIncidenten)
                {
                    // Only incidents inside the aftercare period count towards the NCW. An empty
                    // list gives an NCW of 0 with status calculatieSuccesvol.
                    if (ci.ValtInNazorgperiode)
                    {
                        decimal deltaKapitaal;
                        // Each amount is divided by (1 + rente) raised to the incident's year plus
                        // constHALFJAAR minus AanvangsjaarNcwcalc. For example, with rente 0.03
                        // and that exponent equal to 2, an amount of 1000 contributes 1000 /
                        // 1.0609, about 942.60. Pow works in double, and its result is converted
                        // to decimal before the division.
                        deltaKapitaal = ci.JaarBedragPPjaarVanUitgave / ((decimal)Math.Pow(1 + rente, ci.KalJaar + Common.constHALFJAAR - settingFin.AanvangsjaarNcwcalc));
                        ncw += deltaKapitaal;                        
                    }
                }
                // The result, run id and success status are only set after the whole loop
                // completes, so an exception midway never leaves a partial sum marked as
                // successful.
                kostenPeriode.NcwcalcResult = ncw;
                kostenPeriode.NcwRunId = m_ncwRunId;
                kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.calculatieSuccesvol;
                ExtraMessage("    > " + kostenPeriode.Naam + ": berekening NCW OK, resultaat: " + kostenPeriode.NCWCalcResultText, (byte)TaskMsgType.Normal);
            }
            catch (Exception e)
            {
                // Any exception from building incidents or discounting lands here, including an
                // overflow in the decimal conversion or division. It is stored as
                // preCalculationError, unlike the calculationError used when the aftercare years
                // cannot be determined.
                kostenPeriode.NcwcalcResult = 0M;
                kostenPeriode.NcwRunId = m_ncwRunId;
                kostenPeriode.NcwcalcResultType = (int)enmNCWcalcResultType.preCalculationError;
                ExtraMessage("    > " + kostenPeriode.Naam + ": fouten bij berekenen kapitalisatie: " + e.Message, (byte)TaskMsgType.Error);
            }
        }

        #endregion

        #region AKSEN

        public decimal Result
        {
            get { return m_ncwResult; }
        }

        #endregion

    }

    public delegate KostenPostEntity KostenPostRequestedByNaamEventHandler(string Naam);
    public delegate KostenPostEntity KostenPostRequestedByGuidEventHandler(Guid Id);
    /// <summary>
    /// Signature of the callback accepted by the threaded constructor, which receives a single
    /// bool.
    /// </summary>
    public delegate void TaskThreadedRunCallbackDeleg(bool ok);
}
