/*
 * Builds the list of cashflow incidents (yearly expense entries) for one cost period, or for every
 * period of a cost post, and stores it on each period's CashflowIncidenten. A Run overload stores
 * its inputs in fields and records which overload was used. OnExecute then switches on that number
 * and calls Main once per period. For a standard item, Main turns the frequency and price into one
 * incident per spending year, with each amount at input price level and two inflation-converted
 * amounts. For an aggregate item, it first runs a nested task per sub-item, then evaluates the
 * aggregate formula year by year over the sub-item amounts. An optional sensitivity-analysis
 * factor rescales the frequency before incidents are made and is passed on to the nested tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ORM.CustomClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.EntityClasses;
using RnBCommon;

namespace Tasks
{
    /// <summary>
    /// Task om voor een critieke faaktor (kostenpost of -periode) te bepalen welke cashflowincidenten deze heeft.
    /// </summary>
    public class TaskBepaalCashflowIncidenten : TaskBase
    {
        #region Attributen

        /// <summary>
        /// Used only by overload 1, while m_kostenPost is used only by overload 2. Neither field is
        /// cleared, so a reused instance keeps the value from an earlier run.
        /// </summary>
        ORMRAMING.EntityClasses.KostenPeriodeEntity m_kostenPeriode;
        ORMRAMING.EntityClasses.KostenPostEntity m_kostenPost;
        /// <summary>
        /// Supplies the inflation factors that turn each input-price amount into the other two
        /// amounts of an incident.
        /// </summary>
        InflatieCorrectieCalculator m_inflCorrCalc;
        /// <summary>
        /// Backing delegate for RnBAggrpostInfo. Main tests it for null to choose between reporting
        /// an aggregate formula result and throwing on a formula error.
        /// </summary>
        RnBAggrpostInfoEventHandler m_RnBAggrpostInfo;
        /// <summary>
        /// Sensitivity-analysis settings. When null or without factorFreq, frequencies are used as
        /// entered. Passed unchanged to nested sub-item tasks.
        /// </summary>
        GevAnaInfo? m_gevAnaInfo;

        #endregion

        #region Events


        /// <summary>
        /// Raised for each year in which an aggregate's filled-in formula changes. It carries the
        /// year, the filled formula or the error message, the evaluated value, and a flag that is
        /// true for an error.
        /// </summary>
        public event RnBAggrpostInfoEventHandler RnBAggrpostInfo
        {
            add { m_RnBAggrpostInfo += value; }
            remove { m_RnBAggrpostInfo -= value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor voor uitvoering in zelfde thread, waarbij wel
        /// gebruik kan worden gemaakt van statusmelders
        /// </summary>
        /// <param name="showUserInformer">True: maak gebruik van statusmelders</param>
        public TaskBepaalCashflowIncidenten(bool showUserInformer)
            : base(showUserInformer)
        {
        }

        /// <summary>
        /// Constructor voor uitvoering in separate thread
        /// </summary>
        /// <param name="callBackMethod">Een methode aan de hand waarvan het threadresultaat kan
        /// worden gemarshald.</param>
        /// <param name="callingThreadDispatcher">De dispatcher aan de hand waarvan de callback methode kan worden gemarshald.</param>
        public TaskBepaalCashflowIncidenten(TaskThreadedRunCallbackDeleg callBackMethod, System.Windows.Threading.Dispatcher callingThreadDispatcher)
            : base(false, callBackMethod, callingThreadDispatcher)
        {
        }

        #endregion

        #region Eigenschappen

        /// <summary>
        /// omschrijving van deze taak
        /// </summary>
        public override string TaskDescription
        {
            get { return "Bepalen jaaruitgaven"; }
        }

        #endregion

        #region Publieke methods

        /// <summary>
        /// runmethode bij de periode
        /// </summary>
        public bool Run(KostenPeriodeEntity kostenPeriode, InflatieCorrectieCalculator inflCorrCalc, GevAnaInfo? gevAnaInfo)
        {
            // Number 1 is what OnExecute matches to process only m_kostenPeriode.
            SetRunMethodOverload(1);
            m_inflCorrCalc = inflCorrCalc;
            m_kostenPeriode = kostenPeriode;
            m_gevAnaInfo = gevAnaInfo;

            // Short-circuit: when Validate returns false, Execute is not called and false is
            // returned.
            return Validate() && Execute();
        }

        /// <summary>
        /// runmethode bij de post
        /// </summary>
        public bool Run(KostenPostEntity kostenPost, InflatieCorrectieCalculator inflCorrCalc, GevAnaInfo? gevAnaInfo = null)
        {
            // Number 2 makes OnExecute process every period of the post. gevAnaInfo defaults to
            // null, which switches off the frequency factor.
            SetRunMethodOverload(2);
            m_inflCorrCalc = inflCorrCalc;
            m_kostenPost = kostenPost;
            m_gevAnaInfo = gevAnaInfo;

            return Validate() && Execute();
        }

        #endregion

        #region Methods die deze TaskSpecifiek dekken: overrides van de TaskBase class

        /// <summary>
        /// Voordat de main method executed wordt, moet de invoer gevalideerd worden.
        /// </summary>
        /// <param name="errorTekst">Let op: geef een message mee.</param>
        /// <returns></returns>
        protected override bool OnValidate(ref string errorTekst)
        {
            // Always passes. Input is checked per period in Main through ValideerInvoer, where a
            // failure skips only that period, with a warning.
            return true;
        }

        protected override bool OnExecute()
        {
            // Any number other than the two set by the Run overloads throws
            // NotImplementedException.
            switch (RunMethodOverload)
            {
                case 1:
                    Main(m_kostenPeriode);
                    break;
                case 2:
                    // Periods are handled one after another, and each gets its own new incident
                    // collection.
                    foreach (KostenPeriodeEntity kpEntity in m_kostenPost.KostenPeriode)
                        Main(kpEntity);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return true;
        }

        #endregion

        #region Eigen methods

        /// <summary>
        /// Doet de uiteindelijke taak: bepaal cashflowincidenten
        /// </summary>
        private void Main(KostenPeriodeEntity kostenPeriode)
        {
            // The collection is replaced before validation, so a period that fails validation, and
            // an ncwPost, ends up with an empty collection rather than stale incidents.
            kostenPeriode.CashflowIncidenten = new CashflowIncidentcollectie();
            SettingFinancieelEntity settFin = kostenPeriode.GetSettingFinancieel();
            int aanvangsjaarNCWCalc = settFin.AanvangsjaarNcwcalc;

            if (!kostenPeriode.ValideerInvoer())
            {
                ExtraMessage("    > " + kostenPeriode.Naam + ": validatie invoer niet geslaagd, bepalen uitgavemomenten niet uitgevoerd.", (byte)TaskMsgType.Warning);
                return;
            }
            int jaarEersteUitgave = kostenPeriode.NazorgjaarEersteUitgave();
            int jaarLaatsteUitgave = kostenPeriode.NazorgjaarLaatsteUitgave();

            // Aggregate items (aggregatiePost) get their amounts from their sub-items.
            // Composite items get no incidents of their own.
            switch ((enmKostenpostType)kostenPeriode.KostenPost.KostenpostType)
            {
                case enmKostenpostType.standaardPost:
                    {
                        CashflowIncident cf = null;
                        // Haal parameters uit het periode-object
                        enmFreqType freqType = (enmFreqType)kostenPeriode.FreqType;
                        // Only eenmalig may lack a FreqValue. For the other types, Nullable.Value
                        // throws InvalidOperationException when it is null.
                        int freqValue = (freqType != enmFreqType.eenmalig ? kostenPeriode.FreqValue.Value : 0);

                        // Bepaal frequentie/momenten  invloed van gevoeligheidsanalyse
                        if (m_gevAnaInfo?.factorFreq != null)
                            ApplyFreqFactor(kostenPeriode, ref freqType, ref freqValue);
                        switch (freqType)
                        {
                            case enmFreqType.jaarperkeer: // eenmalige uitgave in aanvang/begin periode
                                // Runs every freqValue years from the first spending year and
                                // includes the last year only if the step lands on it exactly. For
                                // example, first 1, last 10 and freqValue 3 gives years 1, 4, 7
                                // and 10, each with the price for one time.
                                for (int t = jaarEersteUitgave; t <= jaarLaatsteUitgave; t += freqValue)
                                {
                                    cf = new CashflowIncident();
                                    cf.NazorgJaar = t;
                                    // Nazorg year 1 maps to the calculation start year, so nazorg
                                    // year 4 lies three calendar years later.
                                    cf.KalJaar = aanvangsjaarNCWCalc + t - 1;
                                    cf.AantalKeerInJaar = 1; //hoeft niet ingevuld te zijn
                                    cf.JaarBedragPPinvoer = kostenPeriode.PrijsPerKeerInclSamenloop;
                                    // The input amount is converted with a factor for the
                                    // incident's calendar year. The amount at the start of nazorg
                                    // uses one factor that is the same for every year.
                                    cf.JaarBedragPPjaarVanUitgave = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflatiefactorInclHalfjaarcorr(cf.KalJaar);
                                    cf.JaarBedragPPaanvangNazorg = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflCorrFactorJaarPPnaarJaarAN();
                                    kostenPeriode.CashflowIncidenten.Add(cf);
                                }
                                break;
                            case enmFreqType.keerperjaar: // x keer in jaar
                                // Creates one incident per year holding the yearly total. For
                                // example, freqValue 4 and a price of 100 give AantalKeerInJaar 4
                                // and JaarBedragPPinvoer 400 in every year.
                                for (int t = jaarEersteUitgave; t <= jaarLaatsteUitgave; t++)
                                {
                                    cf = new CashflowIncident();
                                    cf.NazorgJaar = t;
                                    cf.KalJaar = aanvangsjaarNCWCalc + t - 1;
                                    cf.AantalKeerInJaar = freqValue;
                                    cf.JaarBedragPPinvoer = freqValue * kostenPeriode.PrijsPerKeerInclSamenloop;
                                    cf.JaarBedragPPjaarVanUitgave = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflatiefactorInclHalfjaarcorr(cf.KalJaar);
                                    cf.JaarBedragPPaanvangNazorg = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflCorrFactorJaarPPnaarJaarAN();
                                    kostenPeriode.CashflowIncidenten.Add(cf);
                                }
                                break;
                            case enmFreqType.eenmalig: // eenmalige uitgave in nazorgperiode
                                // Creates a single incident in the first spending year;
                                // jaarLaatsteUitgave is not used here.
                                cf = new CashflowIncident();
                                cf.NazorgJaar = jaarEersteUitgave;
                                cf.KalJaar = aanvangsjaarNCWCalc + jaarEersteUitgave - 1;
                                cf.AantalKeerInJaar = 1; // hoeft niet ingevuld te zijn
                                cf.JaarBedragPPinvoer = kostenPeriode.PrijsPerKeerInclSamenloop;
                                cf.JaarBedragPPjaarVanUitgave = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflatiefactorInclHalfjaarcorr(cf.KalJaar);
                                cf.JaarBedragPPaanvangNazorg = cf.JaarBedragPPinvoer * (decimal)m_inflCorrCalc.GetInflCorrFactorJaarPPnaarJaarAN();
                                kostenPeriode.CashflowIncidenten.Add(cf);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                        break;
                    }
                case enmKostenpostType.aggregatiePost:
                    {
                        var aggrFormula = new AggrFormula();
                        // Called before DeelKostenposten is read. The same aggrFormula object
                        // later fills in and evaluates the formula for this period.
                        aggrFormula.DetermineDeelkostenposten(kostenPeriode);

                        if (m_gevAnaInfo?.factorFreq != null)
                            ExtraMessage("   #  " + kostenPeriode.Naam + " gevoeligheidsanalyse frequentie DEELPOSTEN:" , 3);
                        // Bepaal de jaaruitgaven voor alle deelkostenposten
                        foreach (var deelKostenpost in kostenPeriode.DeelKostenposten)
                        {
                            // Each sub-item gets a fresh task with no RnBAggrpostInfo handler, so
                            // a formula error in a nested aggregate throws instead of being
                            // reported. The return value of Run is not checked. The year loop
                            // below reads the sub-items' incidents, so they must be complete
                            // first.
                            var task = new TaskBepaalCashflowIncidenten(this.ShowUserInformer);
                            task.Run(deelKostenpost, m_inflCorrCalc, m_gevAnaInfo);
                        }

                        //Bepaal aggregatiepost voor elk jaar
                        string formulePrevYear = "";
                        // eval and slMessage live outside the year loop, so a year whose filled
                        // formula equals the previous year's reuses the last evaluation.
                        decimal eval = 0;
                        string slMessage = null;
                        
                        for (int t = jaarEersteUitgave; t <= jaarLaatsteUitgave; t++)
                        {
                            var nominaleJaaruitgavenDeelkostenposten = new Dictionary<Guid, decimal>();

                            // Distinct keeps a repeated sub-item from reaching Dictionary.Add,
                            // which throws ArgumentException on a key already present.
                            foreach (var deelKostenpost in kostenPeriode.DeelKostenposten.Distinct())
                            {
                                // arg verkrijg het bedrag per kostenpost
                                decimal nomUitgaveJaarVanUitgavebehoefte = deelKostenpost.GetCashflowJaarbedragPPinvoer(t);

                                nominaleJaaruitgavenDeelkostenposten.Add(deelKostenpost.KostenPostId,
                                    nomUitgaveJaarVanUitgavebehoefte);
                            }
                            // bepaal waarde van aggregatiepost waarbij in plaats van variabelen de bedragen staan
                            var formuleIngevuld = aggrFormula.GetFormulaIngevuld(kostenPeriode,
                                nominaleJaaruitgavenDeelkostenposten);

                            //check of formule veranderd is, zo ja: bereken evaluatie formule
                            if (string.CompareOrdinal(formulePrevYear, formuleIngevuld) != 0)
                            {
                                // Runs only when the text differs. With sub-item amounts of 100
                                // and 50 in both year 3 and year 4, the filled text is identical,
                                // so year 4 takes year 3's result. The empty initial
                                // formulePrevYear makes the first year evaluate, unless its filled
                                // text is itself empty.
                                aggrFormula.EvalFormula(formuleIngevuld, out eval, out slMessage);
                                // With a handler attached, an error is reported with flag true and
                                // processing continues with whatever eval EvalFormula returned.
                                // Without a handler, an error aborts the task with
                                // RnBExceptionAggrFormule.
                                if (m_RnBAggrpostInfo != null)
                                {
                                    if (slMessage != null) {
                                        m_RnBAggrpostInfo(t, slMessage, eval, true);
                                    } else {
                                        m_RnBAggrpostInfo(t, formuleIngevuld, eval, false); }
                                }
                                else
                                {
                                    if (slMessage != null)
                                        throw new RnBExceptionAggrFormule("Fout bij berekenen aggregatieformule van '" +
                                                                           kostenPeriode.Naam + "'.\n\n Foutbericht: " +
                                                                           slMessage);
                                }
                                // Updated only after evaluation, so a report or error happens once
                                // per distinct filled formula.
                                formulePrevYear = formuleIngevuld;
                            }

                            //indien aanvullende post toevoegen aan cashflowincidentcollectie
                            if (eval == 0) continue;
                            // eval is already at input price level, so the two converted amounts
                            // use the same factors as a standard item. The expression t +
                            // aanvangsjaarNCWCalc - 1 equals KalJaar.
                            CashflowIncident CashflowIncidentDeelUitgave = new CashflowIncident
                            {
                                NazorgJaar = t,
                                KalJaar = aanvangsjaarNCWCalc + t - 1,
                                AantalKeerInJaar = 1,
                                JaarBedragPPinvoer = eval,
                                JaarBedragPPaanvangNazorg = eval * (decimal)m_inflCorrCalc.GetInflCorrFactorJaarPPnaarJaarAN(),
                                JaarBedragPPjaarVanUitgave = eval *
                                                             (decimal)m_inflCorrCalc.GetInflatiefactorInclHalfjaarcorr(t + aanvangsjaarNCWCalc - 1)
                            };
                            kostenPeriode.CashflowIncidenten.Add(CashflowIncidentDeelUitgave);
                        }
                        break;
                    }
                case enmKostenpostType.ncwPost:
                    // Geen actie nodig
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Rescales the frequency for a sensitivity analysis and may switch between "once every n
        /// years" and "n times a year". The result is rounded with Math.Round's default, which
        /// rounds a midpoint to the even number, so 2.5 becomes 2. eenmalig is left
        /// unchanged.
        /// </summary>
        private void ApplyFreqFactor(KostenPeriodeEntity kostenPeriode, ref enmFreqType freqType, ref int freqValue)
        {
            // factorFreq is non-null here because Main calls this method only after checking it.
            float f = m_gevAnaInfo.Value.factorFreq.Value;
            switch (freqType)
            {
                case enmFreqType.jaarperkeer:
                    ExtraMessage("   #  " + kostenPeriode.Naam + " gevoeligheidsanalyse frequentie:", 3);
                    // freqValue / f is floating-point division because f is a float. A result
                    // below 1 means more than once a year, so the type becomes keerperjaar. For
                    // example, every 2 years with f 4 gives 0.5, hence 4 / 2 = 2 times a year.
                    if (freqValue / f < 1)
                    {
                        freqType = enmFreqType.keerperjaar;
                        freqValue = (int)Math.Round((f / freqValue), 0);
                        // The message prints kostenPeriode.FreqValue, the entered value, not the
                        // local freqValue.
                        ExtraMessage("   #  " + string.Format("      {0}jr/keer / {1} = {2}keer/jr -> afronden -> {3}keer/jr ",
                            kostenPeriode.FreqValue, f, (f / kostenPeriode.FreqValue), freqValue), 3);
                    }
                    else
                    {
                        // Otherwise the interval shrinks: every 6 years with f 2 becomes every 3
                        // years.
                        freqValue = (int)Math.Round((freqValue / f), 0);

                        ExtraMessage("   #  " + String.Format("      {0}jr/keer / {1} = {2}jr/keer -> afronden -> {3}jr/keer ",
                            kostenPeriode.FreqValue, f, (kostenPeriode.FreqValue / f), freqValue), 3);
                    }
                    break;
                case enmFreqType.keerperjaar:
                    // A result below once a year turns the type into jaarperkeer. For example,
                    // once a year with f 0.25 gives 0.25, so 1 / 0.25 = every 4 years.
                    if (freqValue * f < 1)
                    {
                        freqType = enmFreqType.jaarperkeer;
                        freqValue = (int)Math.Round((1 / (freqValue * f)), 0);
                        ExtraMessage("   #  " + string.Format("      {0}keer/jr * {1} = {2}jr/keer -> afronden -> {3}jr/keer ",
                            kostenPeriode.FreqValue, f, (1 / (kostenPeriode.FreqValue * f)), freqValue), 3);
                    }
                    else
                    {
                        // For example, 4 times a year with f 1.5 gives 6 times a year.
                        freqValue = (int)Math.Round((freqValue * f), 0);
                        ExtraMessage("   #  " + string.Format("      {0}keer/jr * {1} = {2}keer/jr -> afronden -> {3}keer/jr ",
                            kostenPeriode.FreqValue, f, (kostenPeriode.FreqValue * f), freqValue), 3);
                    }
                    break;
                case enmFreqType.eenmalig:
                    // eenmalig keeps freqValue 0 and its type, and Main still emits its single
                    // incident.
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion


    }
}
