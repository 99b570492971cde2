// Tests of the tasks (Tasks) on a raming in a copy of the empty .rnbR file, called as RnB calls them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ORM.CustomClasses;
using ORMKENTALLEN.EntityClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;
using RnBCommon;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Tasks;
using Xunit;

namespace RnB.Tests
{
    /// <summary>Stands in for the program's progress window: keeps what the tasks report.</summary>
    public class MeldingenRecorder : IUserInformer
    {
        /// <summary>
        /// Each message is stored as "kind: text", the form Bevat searches.
        /// </summary>
        public readonly List<string> Meldingen = new List<string>();
        public readonly List<Exception> Fouten = new List<Exception>();
        public void StartTask(string taskName) { }
        /// <summary>
        /// Tasks report from their own thread, so each access locks on the Meldingen list.
        /// Exceptions are kept apart in Fouten under that same lock.
        /// </summary>
        public void SetExtraMessage(string tekst, int soort) { lock (Meldingen) Meldingen.Add(soort + ": " + tekst); }
        public void EndTask(string taskName) { }
        public void HandleException(Exception ex) { lock (Meldingen) Fouten.Add(ex); }
        public void EnableCloseButton() { }
        public void SetProgress(int progress) { }
        public void CreateNewTabInvocation(string tabHeaderText) { }
        /// <summary>
        /// True when a message of the given kind contains the text. The "kind: " prefix keeps kind
        /// 1 from matching messages of kind 11.
        /// </summary>
        public bool Bevat(int soort, string deel) { lock (Meldingen) return Meldingen.Any(m => m.StartsWith(soort + ": ") && m.Contains(deel)); }
    }

    /// <summary>
    /// A raming made through TaskMuteerData as the windows make it, saved in a copy of the empty data file:
    /// project "Stortplaats" (price level 2020, aftercare from 2030, 5% interest, 2% inflation) with phases
    /// "actief" (5 years) and "eeuwig"; post "Maaien" (1000 euro, 2 times a year in aftercare years 1..3), NCW post
    /// "Risico" (5000), and subgroup "Bovenafdichting" with "Controle", phased: 100 euro yearly in "actief", 500 euro
    /// every 10 years in "eeuwig".
    /// </summary>
    public abstract class RamingBestand : IDisposable
    {
        protected readonly string m_file;
        protected readonly MeldingenRecorder m_melder = new MeldingenRecorder();
        /// <summary>
        /// The entities built in the constructor stay in memory for the tests. Opnieuw reads the
        /// raming back from the file when a test must check what was saved.
        /// </summary>
        protected readonly KostenGroepEntity m_raming, m_sub;
        protected readonly KostenPostEntity m_maaien, m_risico, m_controle;
        protected readonly FaseEntity m_actief, m_eeuwig;

        protected RamingBestand()
        {
            // nl-NL gives formula text such as "0,1 * {Maaien}" and scenario names such as "Rente:
            // +1,0 %pnt" their decimal commas.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            m_file = Path.Combine(Path.GetTempPath(), "taken_" + Guid.NewGuid().ToString("N") + ".rnbR");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RamingBestand).Assembly.Location), "File_Ramingen_Empty.rnbR"), m_file);
            DbUtils.ActualConnectionString = "data source=" + m_file + ";";
            // This is static, like the connection string, so the tasks of this test report to this
            // test's recorder. The ORMRAMING collection keeps tests from overwriting each other's
            // values.
            TaskBase.UserInformer = m_melder;

            // The price level of 2020 is passed at creation. The NCW start year is then set to
            // 2030, so aftercare year 1 is calendar year 2030.
            m_raming = TaskMuteerData.AddKostenGroep(null, "Stortplaats", enmKostenGroepType.projectEenvoudig, 2020);
            m_raming.SettingFinancieel[0].AanvangsjaarNcwcalc = 2030;
            // The new project already has one phasing at index 0. Phases added to it in turn get
            // SortNr 0 and 1, as the reload test shows.
            m_actief = TaskMuteerData.AddFase(m_raming.SettingFasering[0], "actief");
            m_actief.Duur = 5;
            m_eeuwig = TaskMuteerData.AddFase(m_raming.SettingFasering[0], "eeuwig");
            m_eeuwig.Duur = Common.EEUWIGDURENDE_FASE;
            // 2 times a year in aftercare years 1 to 3, at 1000 euro each time, so 2000 a year.
            m_maaien = Post(m_raming, "Maaien", enmFreqType.keerperjaar, 2, 1, 3, 1000m);
            m_risico = TaskMuteerData.AddKostenpost(m_raming, "Risico", enmKostenpostType.ncwPost);
            m_risico.Ncwinvoer = 5000m;
            m_sub = TaskMuteerData.AddKostenGroep(m_raming, "Bovenafdichting", enmKostenGroepType.kostengroep, null);
            m_controle = TaskMuteerData.AddKostenpost(m_sub, "Controle", enmKostenpostType.standaardPost);
            // The post is made phased before a period is added per phase. Vul leaves the years
            // null, so they come from the phases.
            TaskMuteerData.KostenpostSetGefaseerd(m_controle);
            Vul(TaskMuteerData.AddKostenperiodeGefaseerd(m_controle, m_actief), enmFreqType.keerperjaar, 1, null, null, 100m);
            Vul(TaskMuteerData.AddKostenperiodeGefaseerd(m_controle, m_eeuwig), enmFreqType.jaarperkeer, 10, null, null, 500m);
            // One save of the raming stores everything built above. On failure Opslaan fails the
            // test with the save's own message.
            Opslaan(m_raming);
        }

        public void Dispose()
        {
            try { File.Delete(m_file); } catch (IOException) { }
        }

        /// <summary>
        /// AddKostenpost gives the new post one period, and Vul fills that period. start and eind
        /// are aftercare years.
        /// </summary>
        protected static KostenPostEntity Post(KostenGroepEntity groep, string naam, enmFreqType freq, int? freqValue, int start, int eind, decimal bedrag)
        {
            KostenPostEntity post = TaskMuteerData.AddKostenpost(groep, naam, enmKostenpostType.standaardPost);
            Vul(post.KostenPeriode[0], freq, freqValue, start, eind, bedrag);
            return post;
        }

        /// <summary>
        /// Only frequency, years and amount are overwritten; every other field keeps what
        /// AddKostenpost or AddKostenperiodeGefaseerd set.
        /// </summary>
        protected static KostenPeriodeEntity Vul(KostenPeriodeEntity p, enmFreqType freq, int? freqValue, int? start, int? eind, decimal bedrag)
        {
            p.FreqType = (int)freq;
            p.FreqValue = freqValue;
            p.Startjaar = start;
            p.Eindjaar = eind;
            p.BedragEuro = bedrag;
            return p;
        }

        protected static void Opslaan(EntityBase entity)
        {
            string fout;
            // The out message becomes the assertion's failure text, so a failed save shows why it
            // failed.
            Assert.True(TaskMuteerData.Save(entity, false, out fout), fout);
        }

        /// <summary>Runs a task on its own thread, as RnB does with a callback, and waits for the result.</summary>
        protected static bool Threaded(Func<TaskThreadedRunCallbackDeleg, bool> start)
        {
            // ok is written on the task's thread. Set and WaitOne on the event order that write
            // before it is read and returned here.
            bool ok = false;
            ManualResetEvent klaar = new ManualResetEvent(false);
            // In threaded mode Run itself returns false at once. The real result arrives through
            // the callback, which also sets the event.
            Assert.False(start(resultaat => { ok = resultaat; klaar.Set(); }));
            // Waits at most 60 seconds, so a task that never calls back fails the test instead of
            // hanging it.
            Assert.True(klaar.WaitOne(60000), "geen callback");
            return ok;
        }

        protected bool BerekenNcw()
        {
            // The result reaches the test only through the callback that Threaded passes in.
            return Threaded(cb => new TaskBerekenenNCW(true, cb, null).Run(m_raming, true, true, null));
        }

        protected KostenGroepEntity Opnieuw()
        {
            // Building the entity by id reads the raming back from the file, not from the
            // in-memory tree.
            return new KostenGroepEntity(m_raming.KostenGroepId);
        }

        protected static double Inflatie(int vanaf, int tot)
        {
            // 1.02f is widened to double, so the factor carries float rounding rather than the
            // exact double 1.02. For example, Inflatie(2020, 2030) = 1.02^10, about 1.219.
            return Math.Pow((double)1.02f, tot - vanaf);
        }

        /// <summary>Yearly amount 2000 of "Maaien" in aftercare year t, at the price level of the year it is spent (half-year corrected).</summary>
        protected static double MaaienJaarVanUitgave(int t)
        {
            // Aftercare starts in 2030, so year t is calendar year 2029 + t. For t = 1: 2000 ×
            // 1.02^10 × √1.02, about 2000 × 1.219 × 1.010, which is about 2462.
            return 2000 * Inflatie(2020, 2029 + t) * Math.Sqrt((double)1.02f);
        }

        protected static void Dicht(double verwacht, decimal werkelijk)
        {
            // The amounts are decimal and the expected values double, so they are compared to
            // within one cent either way.
            Assert.InRange((double)werkelijk, verwacht - 0.01, verwacht + 0.01);
        }
    }

    [Collection("ORMRAMING")]
    public class TasksTests : RamingBestand
    {
        [Fact]
        public void Ncw_VanDeRaming_VolgensDeFormule_EnOpgeslagen()
        {
            Assert.True(BerekenNcw());

            // NCW = sum over the incidents of the amount in the year it is spent, discounted from mid-year to the start.
            double verwacht = 0;
            for (int t = 1; t <= 3; t++)
            {
                // Discounting at 5% from the middle of each year: year 1 is divided by 1.05^0.5
                // and year 3 by 1.05^2.5.
                verwacht += MaaienJaarVanUitgave(t) / Math.Pow((double)1.05f, t - 0.5);
            }
            KostenPeriodeEntity periode = m_maaien.KostenPeriode[0];
            Dicht(verwacht, periode.NcwcalcResult);
            Assert.Equal(enmNCWcalcResultType.calculatieSuccesvol, periode.NcwCalcResultTypeST);
            // "(1-3)" in the message is the post's range of aftercare years. This success message
            // is reported with kind 0.
            Assert.True(m_melder.Bevat(0, "Maaien (1-3): berekening NCW OK"));

            KostenGroepEntity opnieuw = Opnieuw();
            KostenPostEntity maaien = opnieuw.KostenPost.GetKostenPostByNaam("Maaien");
            Dicht((double)periode.NcwcalcResult, maaien.KostenPeriode[0].NcwcalcResult);
            // The NCW post's result is just its entered 5000, without any discounting.
            Assert.Equal(5000m, opnieuw.KostenPost.GetKostenPostByNaam("Risico").NcwcalcResult);
            Assert.Equal(enmNCWcalcResultType.calculatieSuccesvol, opnieuw.NcwCalcResultTypeST);
            // The raming's total, read back from the file, is the sum of its posts and its
            // subgroup.
            Dicht((double)(periode.NcwcalcResult + 5000m + m_sub.NcwcalcResult), opnieuw.NcwcalcResult);
        }

        [Fact]
        public void Ncw_OngeldigeInvoerEnFoutInFormule_GevenFoutstatus()
        {
            // The amount is cleared to null, so the period fails input validation before any
            // calculation.
            KostenPostEntity leeg = Post(m_raming, "Leeg", enmFreqType.keerperjaar, 1, 1, 3, 0m);
            leeg.KostenPeriode[0].BedragEuro = null;
            KostenPostEntity aggr = TaskMuteerData.AddKostenpost(m_raming, "Onvoorzien", enmKostenpostType.aggregatiePost);
            // A formula that ends in "+" cannot be evaluated. The task reports this as an
            // RnBExceptionAggrFormule through HandleException instead of throwing.
            aggr.KostenPeriode[0].AggregatieFormule = "{" + m_maaien.KostenPostId + "} +";
            // Clearing the NCW post's input also gives its period a pre-calculation error.
            m_risico.Ncwinvoer = null;

            // The run still reports true. Errors are kept per period, and "Maaien" is calculated
            // normally.
            Assert.True(BerekenNcw());

            Assert.Equal(enmNCWcalcResultType.preCalculationError, leeg.KostenPeriode[0].NcwCalcResultTypeST);
            Assert.True(m_melder.Bevat(1, "Leeg (1-3): validatie invoer niet geslaagd"));
            Assert.Equal(enmNCWcalcResultType.preCalculationError, aggr.KostenPeriode[0].NcwCalcResultTypeST);
            Assert.Contains(m_melder.Fouten, e => e is RnBExceptionAggrFormule);
            Assert.Equal(enmNCWcalcResultType.preCalculationError, m_risico.KostenPeriode[0].NcwCalcResultTypeST);
            Assert.Equal(enmNCWcalcResultType.calculatieSuccesvol, m_maaien.KostenPeriode[0].NcwCalcResultTypeST);
            Assert.Equal(enmNCWcalcResultType.preCalculationError, m_raming.NcwCalcResultTypeST);
            Assert.Equal(Common.NCWFOUT, m_raming.NCWCalcResultText);

            // A save that fails on the task's thread: the error is reported and the callback still comes, with false.
            m_raming.Naam = "";
            Assert.False(BerekenNcw());
            Assert.Contains(m_melder.Fouten, e => e is RnBExceptionOverig && e.Message.Contains("Invullen naam/omschrijving is verplicht"));
        }

        [Fact]
        public void Jaaruitgaven_PerFrequentiesoort()
        {
            // Every 3 years from aftercare year 2 to 9 gives years 2, 5 and 8. Once in year 4
            // gives a single incident.
            KostenPostEntity perKeer = Post(m_raming, "Baggeren", enmFreqType.jaarperkeer, 3, 2, 9, 1000m);
            KostenPostEntity eenmalig = Post(m_raming, "Hekwerk", enmFreqType.eenmalig, null, 4, 4, 700m);
            // One calculator, built from the raming's financial settings, serves all three posts.
            InflatieCorrectieCalculator calc = new InflatieCorrectieCalculator(m_raming.GetSettingFinancieel());

            foreach (KostenPostEntity post in new[] { m_maaien, perKeer, eenmalig })
            {
                // Run returns its result directly here, so the incidents are in place when it
                // returns.
                Assert.True(new TaskBepaalCashflowIncidenten(false).Run(post, calc));
            }

            CashflowIncidentcollectie keerPerJaar = m_maaien.KostenPeriode[0].CashflowIncidenten;
            Assert.Equal(new double[] { 1, 2, 3 }, keerPerJaar.Select(c => c.NazorgJaar));
            // Aftercare year 1 is 2030, the NCW start year set in the constructor.
            Assert.Equal(new[] { 2030, 2031, 2032 }, keerPerJaar.Select(c => c.KalJaar));
            Assert.All(keerPerJaar, c => Assert.Equal(2000m, c.JaarBedragPPinvoer));
            Assert.All(keerPerJaar, c => Assert.Equal(2, c.AantalKeerInJaar));
            Dicht(MaaienJaarVanUitgave(2), keerPerJaar[1].JaarBedragPPjaarVanUitgave);
            // The amounts at the start of aftercare use the factor from 2020 to 2030 in every
            // year. The amounts in the year of spending grow with t instead.
            Dicht(2000 * Inflatie(2020, 2030), keerPerJaar[1].JaarBedragPPaanvangNazorg);

            CashflowIncidentcollectie jaarPerKeer = perKeer.KostenPeriode[0].CashflowIncidenten;
            Assert.Equal(new double[] { 2, 5, 8 }, jaarPerKeer.Select(c => c.NazorgJaar));
            Assert.All(jaarPerKeer, c => Assert.Equal(1000m, c.JaarBedragPPinvoer));

            CashflowIncident eenmaal = eenmalig.KostenPeriode[0].CashflowIncidenten.Single();
            Assert.Equal(4, eenmaal.NazorgJaar);
            Assert.Equal(700m, eenmaal.JaarBedragPPinvoer);
        }

        [Fact]
        public void Jaaruitgaven_FrequentiefactorVanDeGevoeligheidsanalyse()
        {
            // Every 5 years from year 1 to 20, at 1000 euro each time.
            KostenPostEntity perKeer = Post(m_raming, "Baggeren", enmFreqType.jaarperkeer, 5, 1, 20, 1000m);
            InflatieCorrectieCalculator calc = new InflatieCorrectieCalculator(m_raming.GetSettingFinancieel());

            // Every 5 years at factor 2 becomes every round(2.5) = 2 years; at factor 10 it becomes 2 times a year.
            new TaskBepaalCashflowIncidenten(false).Run(perKeer, calc, new GevAnaInfo { factorFreq = 2 });
            Assert.Equal(new double[] { 1, 3, 5, 7, 9, 11, 13, 15, 17, 19 }, perKeer.KostenPeriode[0].CashflowIncidenten.Select(c => c.NazorgJaar));
            // Factor 10 gives 10 / 5 = 2 times a year, so there is an incident in each of the 20
            // years, each 2 × 1000 = 2000.
            new TaskBepaalCashflowIncidenten(false).Run(perKeer, calc, new GevAnaInfo { factorFreq = 10 });
            Assert.Equal(20, perKeer.KostenPeriode[0].CashflowIncidenten.Count);
            Assert.All(perKeer.KostenPeriode[0].CashflowIncidenten, c => Assert.Equal(2000m, c.JaarBedragPPinvoer));

            // 2 times a year at factor 0.1 becomes once every round(5) = 5 years.
            new TaskBepaalCashflowIncidenten(false).Run(m_maaien, calc, new GevAnaInfo { factorFreq = 0.1f });
            // "Maaien" runs only in years 1 to 3, so with a 5-year step only year 1 remains.
            Assert.Equal(new double[] { 1 }, m_maaien.KostenPeriode[0].CashflowIncidenten.Select(c => c.NazorgJaar));
        }

        [Fact]
        public void Aggregatiepost_RekentDeFormuleOverDeDeelposten()
        {
            KostenPostEntity aggr = TaskMuteerData.AddKostenpost(m_raming, "Onvoorzien", enmKostenpostType.aggregatiePost);
            // The two events let the formula turn names into posts and ids back into names. Here
            // both look only at the raming's own posts.
            AggrFormula formule = new AggrFormula();
            formule.KostenPostRequestedByNaam += naam => m_raming.KostenPost.GetKostenPostByNaam(naam);
            formule.KostenPostRequestedByGuid += id => m_raming.KostenPost.GetKostenPostById(id);
            // Text with names in braces becomes the raw formula with post ids in braces.
            // ParseRawFormula turns it back into the text form.
            aggr.KostenPeriode[0].AggregatieFormule = formule.GetRawFormulaFromText("0,1 * {Maaien}");
            Assert.Equal("0,1 * {" + m_maaien.KostenPostId + "}", aggr.KostenPeriode[0].AggregatieFormule);
            string tekst, test;
            formule.ParseRawFormula(aggr.KostenPeriode[0].AggregatieFormule, out tekst, out test);
            Assert.Equal("0,1 * {Maaien}", tekst);

            // As winAggrPostInzage: a listener gets the filled formula each time it changes.
            List<Tuple<int, decimal, bool>> gehoord = new List<Tuple<int, decimal, bool>>();
            TaskBepaalCashflowIncidenten task = new TaskBepaalCashflowIncidenten(false);
            // The handler receives the year, the filled formula text, the amount and an error
            // flag; only the year, amount and flag are kept.
            task.RnBAggrpostInfo += (jaar, formuleTekst, bedrag, isFout) => gehoord.Add(Tuple.Create(jaar, bedrag, isFout));
            Assert.True(task.Run(aggr, new InflatieCorrectieCalculator(m_raming.GetSettingFinancieel())));

            // 0.1 × 2000 = 200 in year 1. Years 2 and 3 give the same value, so nothing new is
            // reported. In year 4 "Maaien" stops and the value drops to 0.
            Assert.Equal(new[] { Tuple.Create(1, 200m, false), Tuple.Create(4, 0m, false) }, gehoord);
            CashflowIncidentcollectie incidenten = aggr.KostenPeriode[0].CashflowIncidenten;
            // The year worth 0 gives no incident, so only years 1 to 3 are kept.
            Assert.Equal(new double[] { 1, 2, 3 }, incidenten.Select(c => c.NazorgJaar));
            Assert.All(incidenten, c => Assert.Equal(200m, c.JaarBedragPPinvoer));
            // IsGekoppeld is true because the aggregation's formula refers to "Maaien".
            Assert.True(AggrFormula.IsGekoppeld(aggr, m_maaien));

            // The marker for all posts of the group, and the aggregation's NCW in the raming.
            aggr.KostenPeriode[0].AggregatieFormule = "{" + AggrFormula.ALLEKOSTENPOSTENINGROEP_GUID + "} / 2";
            Assert.True(BerekenNcw());
            // With the marker the result is 2000 / 2 = 1000 a year, so of the group's posts only
            // the yearly amounts of "Maaien" count here.
            Assert.Equal(new[] { 1000m, 1000m, 1000m }, aggr.KostenPeriode[0].CashflowIncidenten.Select(c => c.JaarBedragPPinvoer));
            // Half the yearly amounts in the same years gives half the NCW of "Maaien".
            Dicht((double)m_maaien.KostenPeriode[0].NcwcalcResult / 2, aggr.KostenPeriode[0].NcwcalcResult);
        }

        [Fact]
        public void Formule_OnbekendeNaamEnOngeldigeFormule()
        {
            AggrFormula formule = new AggrFormula();
            formule.KostenPostRequestedByNaam += naam => m_raming.KostenPost.GetKostenPostByNaam(naam);
            // An unknown name throws, with the name in quotes in the message.
            RnBExceptionOverig fout = Assert.Throws<RnBExceptionOverig>(() => formule.GetRawFormulaFromText("{Maaien} + {Bestaat niet}"));
            Assert.Contains("'Bestaat niet'", fout.Message);
            // A name inside another name: only the {name} itself becomes the id.
            KostenPostEntity maai = Post(m_raming, "Maai", enmFreqType.eenmalig, null, 1, 1, 1m);
            Assert.Equal("{" + maai.KostenPostId + "} + {" + m_maaien.KostenPostId + "}", formule.GetRawFormulaFromText("{Maai} + {Maaien}"));

            decimal resultaat;
            string melding;
            // Under nl-NL "1,5" means one and a half, so 1,5 × 2 = 3. The trailing line break is
            // accepted.
            Assert.True(formule.EvalFormula("1,5 * 2\r\n", out resultaat, out melding));
            Assert.Equal(3m, resultaat);
            // An empty formula counts as valid and evaluates to 0.
            Assert.True(formule.EvalFormula("", out resultaat, out melding));
            Assert.Equal(0m, resultaat);
            // An invalid formula returns false with result -1. Its message is not empty and does
            // not contain the text "Syntax error".
            Assert.False(formule.EvalFormula("2 +* 3", out resultaat, out melding));
            Assert.Equal(-1m, resultaat);
            Assert.False(string.IsNullOrEmpty(melding));
            Assert.DoesNotContain("Syntax error", melding);
        }

        [Fact]
        public void Inflatiefactoren()
        {
            SettingFinancieelEntity fin = m_raming.GetSettingFinancieel();
            // Adds a second inflation row from 2025. Setting the percentage on Inflatie[1] relies
            // on the new row coming after the 1980 row.
            TaskMuteerData.AddInflatie(fin).KalJaarVanaf = 2025;
            fin.Inflatie[1].InflatiePerc = 3;
            double f2 = (double)1.02f, f3 = (double)1.03f;
            InflatieCorrectieCalculator calc = new InflatieCorrectieCalculator(fin);

            // From 2020 to 2027: the years 2020 to 2024 at 2% and 2025 and 2026 at 3%, so 1.02^5 ×
            // 1.03^2, checked to ten decimals.
            Assert.Equal(Math.Pow(f2, 5) * Math.Pow(f3, 2), calc.GetInflatiefactor(2020, 2027), 10);
            // The factor for going back in time is the reciprocal of the forward factor.
            Assert.Equal(1 / calc.GetInflatiefactor(2020, 2027), calc.GetInflatiefactor(2027, 2020), 10);
            // Half-year correction to 2026: the full years 2020 to 2025, five at 2% and one at 3%,
            // then half of 2026 at 3%, hence √1.03.
            Assert.Equal(Math.Pow(f2, 5) * f3 * Math.Sqrt(f3), calc.GetInflatiefactorInclHalfjaarcorr(2026), 10);
            Assert.Equal(Math.Sqrt(f2), calc.GetInflatiefactorInclHalfjaarcorr(2018), 10);
            // From the price level 2020 to the aftercare start 2030: the years 2020 to 2024 at 2%
            // and 2025 to 2029 at 3%.
            Assert.Equal(Math.Pow(f2, 5) * Math.Pow(f3, 5), calc.GetInflCorrFactorJaarPPnaarJaarAN(), 10);
            // 1979 lies before the first row, which starts in 1980, and the call throws a plain
            // Exception.
            Assert.Throws<Exception>(() => calc.GetInflatiefactor(1979, 1981));

            // In an inflation scenario every percentage goes up by the delta in %-points.
            InflatieCorrectieCalculator scenario = new InflatieCorrectieCalculator(fin, new GevAnaInfo { deltaInfl = 1 });
            // deltaInfl 1 raises 2% to 3% and 3% to 4%. This is checked to six decimals only.
            Assert.Equal(Math.Pow((double)1.03f, 5) * Math.Pow((double)1.04f, 2), scenario.GetInflatiefactor(2020, 2027), 6);

            TaskMuteerData.RemoveItemFromCollection(fin, fin.Inflatie[1], false);
            TaskMuteerData.RemoveItemFromCollection(fin, fin.Inflatie[0], false);
            // With no inflation rows left, the calculator cannot be built.
            Assert.Throws<Exception>(() => new InflatieCorrectieCalculator(fin));
        }

        [Fact]
        public void Gevoeligheidsanalyse_PerScenarioTegenDeStandaard()
        {
            // The standard NCW is calculated first, because the scenario rows are compared against
            // it.
            Assert.True(BerekenNcw());
            decimal standaard = m_maaien.KostenPeriode[0].NcwcalcResult;

            TaskBerekenGevAna task = new TaskBerekenGevAna(true, null, null);
            // Two scenarios are run together: interest +1 percentage point and frequency × 2. Each
            // gets its own rows, named as below in nl-NL format.
            task.Run(m_raming, new GevAnaInfo { deltaRente = 1, factorFreq = 2 });

            List<KostenListRow> rente = task.Result.Where(r => r.GevAnaScenario == "Rente: +1,0 %pnt").ToList();
            List<KostenListRow> freq = task.Result.Where(r => r.GevAnaScenario == "Freq: * 2,0").ToList();
            // The two scenarios account for every row and have the same number of rows each.
            Assert.Equal(task.Result.Count, rente.Count + freq.Count);
            Assert.Equal(rente.Count, freq.Count);

            KostenListRow maaienRente = rente.Single(r => r.Entity == m_maaien.KostenPeriode[0]);
            // NCWcalcResult in a scenario row holds the standard result; the scenario's own result
            // is in GevAnaNCWcalcResult.
            Assert.Equal(standaard, maaienRente.NCWcalcResult);
            double verwacht = 0;
            for (int t = 1; t <= 3; t++)
            {
                // The interest scenario discounts at 6% instead of 5%.
                verwacht += MaaienJaarVanUitgave(t) / Math.Pow((double)1.06f, t - 0.5);
            }
            Dicht(verwacht, maaienRente.GevAnaNCWcalcResult.Value);
            Assert.Equal(maaienRente.GevAnaNCWcalcResult.Value - standaard, maaienRente.GevAnaToenameNCWEuro);

            // Twice as often: 4 times a year, so twice the NCW, +100 %; the NCW post does not change.
            KostenListRow maaienFreq = freq.Single(r => r.Entity == m_maaien.KostenPeriode[0]);
            Dicht(2 * (double)standaard, maaienFreq.GevAnaNCWcalcResult.Value);
            Assert.InRange(maaienFreq.GevAnaToenameNCWproc, 99.99f, 100.01f);
            // The entered value of the NCW post does not depend on frequency, so its increase is
            // 0.
            Assert.Equal(0m, freq.Single(r => r.Entity == m_risico).GevAnaToenameNCWEuro);
        }

        [Fact]
        public void Kostenlijst_RijenVanDeGroep()
        {
            Assert.True(BerekenNcw());

            // As UC_KostenList: without the posts of the subgroups a row per subgroup, then the posts, then the total.
            TaskCreateKostenlist task = new TaskCreateKostenlist();
            // With false, false the subgroup appears as one row instead of its posts.
            Assert.True(task.Run(m_raming, false, false));
            Assert.Equal(new[] { "Bovenafdichting", "Maaien", "Risico", "TOTAAL STORTPLAATS" }, task.Result.Select(r => r.Naam));
            // Each row shows the same result text as its entity.
            Assert.Equal(m_sub.NCWCalcResultText, task.Result[0].NCWcalcResultText);
            Assert.Equal(m_maaien.KostenPeriode[0].NCWCalcResultText, task.Result[1].NCWcalcResultText);
            Assert.Equal("2 keer/jr", task.Result[1].FrequentieText);
            Assert.True(task.Result[3].IsTotaalRij);
            Assert.True(task.Result.All(r => r.NCWCalcResultIsValid));

            // With all posts: a phased post has a row per phase, the name only on the first.
            task = new TaskCreateKostenlist();
            Assert.True(task.Run(m_raming, true, false));
            // "Controle" has two phased periods. Its second row has an empty name and is told
            // apart by the phase in PeriodeText.
            Assert.Equal(new[] { "Maaien", "Risico", "Controle", "", "TOTAAL STORTPLAATS" }, task.Result.Select(r => r.Naam));
            Assert.Equal("actief", task.Result[2].PeriodeText);
            Assert.Equal("eeuwig", task.Result[3].PeriodeText);
        }

        [Fact]
        public void InladenRaming_LooptDeBoomDoor()
        {
            // The task runs on its own thread on a raming just read from the file, and reports
            // each group, phase and period as it goes through them.
            Assert.True(Threaded(cb => new TaskDeepFetchRaming(true, cb, null).Run(Opnieuw())));

            // Group names appear in capitals, with " > " between levels.
            Assert.True(m_melder.Bevat(0, "- Controle kostengroep STORTPLAATS"));
            Assert.True(m_melder.Bevat(0, "- Controle kostengroep STORTPLAATS > BOVENAFDICHTING"));
            // The indentation in the messages follows the depth in the tree, and the asserted
            // texts include the leading spaces.
            Assert.True(m_melder.Bevat(0, "         - eeuwig"));
            Assert.True(m_melder.Bevat(0, "     - Maaien (1-3)"));
            Assert.True(m_melder.Bevat(0, "     - Controle (actief)"));
            // No message of kind 2 is reported during the load. The last test uses kind 2 for a
            // refused run.
            Assert.False(m_melder.Meldingen.Any(m => m.StartsWith("2: ")));
        }

        [Fact]
        public void Toevoegen_GroepPostPeriodeFaseEnInstellingen()
        {
            SettingAlgemeenEntity alg = m_raming.SettingAlgemeen[0];
            // A key with its value and a participant are added to the general settings. Saving
            // just that entity stores them.
            TaskMuteerData.AddAlgInvoerItem(alg, "Eigenaar").Waarde = "Provincie";
            TaskMuteerData.AddAlgParticipant(alg).Naam = "Gemeente";
            Opslaan(alg);
            // A subgroup's own phasing starts as virtueel, while the raming's phasing is concrete.
            SettingFaseringEntity subFasering = TaskMuteerData.AddSettingFasering(m_sub);
            Assert.Equal((int)enmFaseringsType.virtueel, subFasering.FaseringOptie);

            KostenGroepEntity raming = Opnieuw();
            Assert.True(raming.IsProject);
            // The values checked below are the defaults that AddKostenGroep, AddFase and
            // AddKostenpost gave, since the constructor set none of them.
            SettingFinancieelEntity fin = raming.SettingFinancieel.Single();
            Assert.Equal(0.05f, fin.Rente);
            Assert.Equal(2020, fin.JaarPrijspeil);
            Assert.Equal(1980, fin.Inflatie.Single().KalJaarVanaf);
            Assert.Equal(2f, fin.Inflatie[0].InflatiePerc);
            Assert.Equal("Provincie", raming.SettingAlgemeen.Single().AlgInvoerItem.Single().Waarde);
            Assert.Equal("Gemeente", raming.SettingAlgemeen[0].AlgParticipant.Single().Naam);
            SettingFaseringEntity fasering = raming.SettingFasering.Single();
            Assert.Equal((int)enmFaseringsType.concreet, fasering.FaseringOptie);
            fasering.Fase.SortOnSortNr();
            Assert.Equal(new[] { "actief", "eeuwig" }, fasering.Fase.Select(f => f.Naam));
            Assert.Equal(new[] { 0, 1 }, fasering.Fase.Select(f => f.SortNr));

            raming.KostenPost.SortOnSortNr();
            Assert.Equal(new[] { "Maaien", "Risico" }, raming.KostenPost.Select(p => p.Naam));
            // SortNr follows the order in which the posts were added, counting from 0.
            Assert.Equal(new[] { 0, 1 }, raming.KostenPost.Select(p => p.SortNr));
            KostenPeriodeEntity nieuw = raming.KostenPost[1].KostenPeriode.Single();
            Assert.Equal((int)enmBedragType.vastbedrag, nieuw.BedragType);
            Assert.Equal((int)enmJaarType.nazorgjaar, nieuw.StartjaarType);
            Assert.Equal((int)enmFreqType.keerperjaar, nieuw.FreqType);
            KostenPostEntity controle = raming.KostenGroepChildren.Single().KostenPost.Single();
            Assert.True(controle.IsGefaseerd);
            Assert.Equal(2, controle.KostenPeriode.Count);

            // A project below a project is not supported. Passing a price level for a subgroup
            // throws, whereas null, as in the constructor, does not.
            Assert.Throws<NotImplementedException>(() => TaskMuteerData.AddKostenGroep(m_raming, "Deelproject", enmKostenGroepType.projectEenvoudig, null));
            Assert.Throws<Exception>(() => TaskMuteerData.AddKostenGroep(m_raming, "Groep", enmKostenGroepType.kostengroep, 2020));
        }

        [Fact]
        public void Plakken_KopieVanEenNetToegevoegdePost()
        {
            // As RnB's Paste: the copy of a post added and saved in this session (its defaulted columns read back).
            KostenPostEntity kopie = m_maaien.GetClone(null, true);
            TaskMuteerData.AddKostenpost(m_raming, kopie);
            Opslaan(kopie);
            // After saving and reloading, the copy is unphased, like "Maaien".
            Assert.False(Opnieuw().KostenPost.GetKostenPostByNaam("Maaien (kopie)").IsGefaseerd);
        }

        [Fact]
        public void Sorteren_OmhoogOmlaagEnVoorEenAnder()
        {
            KostenPostEntity c = Post(m_raming, "C", enmFreqType.eenmalig, null, 1, 1, 1m);
            KostenPostEntity d = Post(m_raming, "D", enmFreqType.eenmalig, null, 1, 1, 1m);
            // Four posts are saved with SortNr 0 to 3, in the order Maaien, Risico, C, D.
            Opslaan(m_raming);

            // With these arguments "Maaien" moves one place later, swapping with "Risico", and the
            // change is saved.
            Assert.True(TaskMuteerData.SortNrMoveUpDown(m_raming.KostenPost, m_maaien, true, true));
            Assert.Equal(new[] { "Risico", "Maaien", "C", "D" }, m_raming.KostenPost.Select(p => p.Naam));

            // Down: the post takes the place of the one it is dropped on; the numbers stay 0..n-1.
            Assert.True(TaskMuteerData.SortNrMoveBefore(m_raming.KostenPost, m_risico, c, true));
            KostenGroepEntity raming = Opnieuw();
            raming.KostenPost.SortOnSortNr();
            Assert.Equal(new[] { "Maaien", "C", "Risico", "D" }, raming.KostenPost.Select(p => p.Naam));
            Assert.Equal(new[] { 0, 1, 2, 3 }, raming.KostenPost.Select(p => p.SortNr));

            // Up, and to the front.
            Assert.True(TaskMuteerData.SortNrMoveBefore(m_raming.KostenPost, d, m_maaien, false));
            Assert.Equal(new[] { "D", "Maaien", "C", "Risico" }, m_raming.KostenPost.Select(p => p.Naam));
            // A null target puts C at the front: C, D, Maaien, Risico.
            Assert.True(TaskMuteerData.SortNrMoveBefore(m_raming.KostenPost, c, null, false));
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { c, d, m_maaien, m_risico }.Select(p => p.SortNr));

            // A save that fails is reported.
            m_maaien.Naam = "";
            // The move saves the posts, so the empty name makes it return false.
            Assert.False(TaskMuteerData.SortNrMoveUpDown(m_raming.KostenPost, m_maaien, true, true));
        }

        [Fact]
        public void Opslaan_MeldtValidatiefouten()
        {
            string fout;
            // The out message is the validation's exact text.
            m_maaien.Naam = "";
            Assert.False(TaskMuteerData.Save(m_maaien, false, out fout));
            Assert.Equal("Invullen naam/omschrijving is verplicht", fout);

            KostenPostEntity gefaseerd = Post(m_raming, "Zonder fasen", enmFreqType.eenmalig, null, 1, 1, 1m);
            // The post is marked phased but none of its periods is linked to a phase, so the save
            // is refused.
            TaskMuteerData.KostenpostSetGefaseerd(gefaseerd);
            Assert.False(TaskMuteerData.Save(gefaseerd, false, out fout));
            Assert.Contains("is gefaseerd maar er zijn geen fasen toegekend", fout);

            SettingFaseringEntity fasering = m_raming.SettingFasering[0];
            m_actief.Duur = -1;
            Assert.False(TaskMuteerData.Save(fasering, false, out fout));
            Assert.Contains("Er zijn meer dan 1 eeuwigdurende fases", fout);
            m_actief.Duur = 0;
            Assert.False(TaskMuteerData.Save(fasering, false, out fout));
            Assert.Contains("Fase 'actief' heeft een ongeldige duur", fout);
            m_actief.Duur = 5;
            // This move leaves "eeuwig" out of last place, and the save then refuses the phasing.
            TaskMuteerData.SortNrMoveUpDown(fasering.Fase, m_eeuwig, false, false);
            Assert.False(TaskMuteerData.Save(fasering, false, out fout));
            Assert.Contains("De eeuwigdurende fase dient altijd de laatste fase te zijn", fout);

            // A key that is already used: SQL CE's unique violation (25016) becomes a message.
            SettingAlgemeenEntity alg = m_raming.SettingAlgemeen[0];
            AlgInvoerItemEntity eerste = TaskMuteerData.AddAlgInvoerItem(alg, "a");
            Opslaan(alg);
            // The second item gets the id of the first, which is already saved, so inserting it
            // violates the key.
            TaskMuteerData.AddAlgInvoerItem(alg, "b").AlgInvoerItemId = eerste.AlgInvoerItemId;
            Assert.False(TaskMuteerData.Save(alg, false, out fout));
            Assert.StartsWith("U tracht een item op te slaan met een eigenschap die uniek moet zijn", fout);

            // A kental: at least 2 to at most 4 times a year is fine, the other way round is not.
            KentalEntity kental = new KentalEntity { Naam = "Maaien", Omstandigheden = "vlak", HasFrequentieMin = true, HasFrequentieMax = true, FreqTypeMin = (int)enmFreqType.keerperjaar, FreqTypeMax = (int)enmFreqType.keerperjaar, FreqValueMin = 2, FreqValueMax = 4 };
            // ValidateSaveEntity only checks the kental; it is never saved. At 2 to 4 times a year
            // the minimum is not above the maximum.
            Assert.True(TaskMuteerData.ValidateSaveEntity(kental, out fout), fout);
            // 6 times a year is more than the maximum of 4.
            kental.FreqValueMin = 6;
            Assert.False(TaskMuteerData.ValidateSaveEntity(kental, out fout));
            Assert.Equal("De minimale frequentie mag niet hoger zijn dan de maximale frequentie", fout);
            kental.FreqTypeMax = (int)enmFreqType.eenmalig;
            Assert.False(TaskMuteerData.ValidateSaveEntity(kental, out fout));
            Assert.Contains("'eenmalig'", fout);
        }

        [Fact]
        public void Faseren_UitEnWeerAan()
        {
            // Unphased: the first period stays, from year 1 on for ever.
            KostenPeriodeEntity blijft = TaskMuteerData.KostenpostSetOngefaseerd(m_controle);
            Assert.Null(blijft.FaseId);
            Assert.Equal(1, blijft.Startjaar);
            Assert.Equal((int)enmJaarType.eeuwigdurend, blijft.EindJaarType);
            Assert.Single(m_controle.KostenPeriode);

            // Phased again before saving, as UC_DetailKostenpost does: a phase's removed period comes back, another is new.
            Assert.True(TaskMuteerData.KostenpostSetGefaseerd(m_controle));
            // Making the post phased again removes every period, including the one that stayed.
            Assert.Empty(m_controle.KostenPeriode);
            KostenPeriodeEntity eeuwig = TaskMuteerData.PullPeriodeFromKostenperiodeRET(m_controle, m_eeuwig);
            Assert.Equal(500m, eeuwig.BedragEuro);
            // Nothing comes back for "actief": the period that stayed when the post was unphased
            // has no FaseId, and the save below deletes it.
            Assert.Null(TaskMuteerData.PullPeriodeFromKostenperiodeRET(m_controle, m_actief));
            Vul(TaskMuteerData.AddKostenperiodeGefaseerd(m_controle, m_actief), enmFreqType.eenmalig, null, null, null, 50m);
            Opslaan(m_controle);

            // Saving deletes the period that was removed and not taken back.
            KostenPostEntity controle = new KostenPostEntity(m_controle.KostenPostId);
            Assert.True(controle.IsGefaseerd);
            // Sorted by amount: the new "actief" period at 50 and the pulled-back "eeuwig" period
            // at 500.
            Assert.Equal(new[] { 50m, 500m }, controle.KostenPeriode.OrderBy(p => p.BedragEuro).Select(p => p.BedragEuro.Value));
            // Building the entity by that id gives IsNew, so the kept period is no longer in the
            // file.
            Assert.True(new KostenPeriodeEntity(blijft.KostenPeriodeId).IsNew);
        }

        [Fact]
        public void Faseren_OngedaanMaken()
        {
            // Saved, then unphased and phased: both periods are removed; undo (WinMainRaming's undo) brings both back.
            Opslaan(m_controle);
            TaskMuteerData.KostenpostSetOngefaseerd(m_controle);
            TaskMuteerData.KostenpostSetGefaseerd(m_controle);
            // Both saved periods are in the tracker: one removed on unphasing, the other when the
            // post was phased again.
            Assert.Equal(2, m_controle.KostenPeriodeRemovedEntitiesTracker.Count);
            Assert.True(TaskMuteerData.PullALLPeriodeFromKostenperiodeRET(m_controle));
            Assert.Equal(2, m_controle.KostenPeriode.Count);
            Assert.Empty(m_controle.KostenPeriodeRemovedEntitiesTracker);
        }

        [Fact]
        public void Verwijderen_MetZijnRegels()
        {
            string fout;
            // The project's phasing cannot be deleted.
            Assert.False(TaskMuteerData.ValidateDeleteEntity(m_raming.SettingFasering[0], out fout));
            Assert.Contains("gerelateerd aan het projectniveau", fout);

            // A phase still used by a period stays, with a message; an unused one is deleted.
            SettingFaseringEntity fasering = m_raming.SettingFasering[0];
            FaseEntity los = TaskMuteerData.AddFase(fasering, "los");
            los.Duur = 1;
            // Moves "los" so that "eeuwig" stays the last phase, which the save requires.
            TaskMuteerData.SortNrMoveUpDown(fasering.Fase, los, false, false);
            Opslaan(fasering);
            TaskMuteerData.RemoveItemFromCollection(fasering, m_actief, false);
            TaskMuteerData.RemoveItemFromCollection(fasering, los, false);
            // The save fails on "actief" because a "Controle" period still uses it. "los" is
            // deleted all the same, as its IsNew check shows.
            Assert.False(TaskMuteerData.Save(fasering, false, out fout));
            Assert.Equal("Fase actief kan niet worden verwijderd want wordt toegepast in een of meerdere kostenposten", fout);
            Assert.False(new FaseEntity(m_actief.FaseId).IsNew);
            Assert.True(new FaseEntity(los.FaseId).IsNew);

            // Deleting "Maaien" renumbers the remaining post "Risico" to SortNr 0.
            Assert.True(TaskMuteerData.DeleteAndRemoveItemFromCollection(m_raming, m_maaien, out fout));
            Assert.True(TaskMuteerData.DeleteAndRemoveItemFromCollection(m_raming, m_sub, out fout));
            KostenGroepEntity raming = Opnieuw();
            Assert.Equal(new[] { "Risico" }, raming.KostenPost.Select(p => p.Naam));
            Assert.Equal(0, raming.KostenPost[0].SortNr);
            Assert.Empty(raming.KostenGroepChildren);
            // Deleting the subgroup takes its post "Controle" with it.
            Assert.True(new KostenPostEntity(m_controle.KostenPostId).IsNew);
        }

        [Fact]
        public void Basiskental_Toepassen()
        {
            KentalEntity kental = new KentalEntity
            {
                KentalId = Guid.NewGuid(), Naam = "Grasmaaien",
                HasFrequentieMin = true, HasFrequentieMax = true, FreqTypeMin = (int)enmFreqType.keerperjaar, FreqTypeMax = (int)enmFreqType.keerperjaar, FreqValueMin = 2, FreqValueMax = 4,
                HasKostenPerKeerMin = true, HasKostenPerKeerMax = true, BedragTypeMin = (int)enmBedragType.vastbedrag, BedragTypeMax = (int)enmBedragType.vastbedrag, BedragEuroMin = 100m, BedragEuroMax = 300m,
                HasStartjaarMin = true, StartjaarMin = 2, HasEindjaarMin = true, EindJaarTypeMin = (int)enmJaarType.nazorgjaar, EindjaarMin = 10,
            };
            kental.KentalGroep = new KentalGroepEntity { KentalGroepId = Guid.NewGuid(), Naam = "IPO" };

            // Worked: the frequency is the mean of 2 and 4, which is 3 times a year. The amount is
            // the mean of 100 and 300, 200, times 1.1 = 220. The years are the minimum start and
            // end. KentalInfo joins the file, group and kental names with "~".
            Assert.True(TaskMuteerData.ApplyBasisKental(m_maaien, kental, "lijst.rnbK", 1.1));
            KostenPeriodeEntity periode = m_maaien.KostenPeriode[0];
            Assert.Equal(3, periode.FreqValue);
            Assert.Equal((int)enmFreqType.keerperjaar, periode.FreqType);
            Assert.Equal(220m, periode.BedragEuro);
            Assert.Equal(2, periode.Startjaar);
            Assert.Equal(10, periode.Eindjaar);
            Assert.Equal(kental.KentalId, periode.KentalId);
            Assert.Equal("lijst.rnbK~IPO~Grasmaaien", periode.KentalInfo);

            // Phased periods keep the years of their phase.
            Assert.True(TaskMuteerData.ApplyBasisKental(m_controle, kental, "lijst.rnbK", 1));
            // Factor 1 leaves the amount at 200.
            Assert.All(m_controle.KostenPeriode, p => Assert.Equal(200m, p.BedragEuro));
            Assert.All(m_controle.KostenPeriode, p => Assert.Null(p.Startjaar));
        }

        [Fact]
        public void Prijspeil_Wijzigen_CorrigeertBedragenEnRekentOpnieuw()
        {
            KostenPostEntity aggr = TaskMuteerData.AddKostenpost(m_raming, "Onvoorzien", enmKostenpostType.aggregatiePost);
            aggr.KostenPeriode[0].AggregatieFormule = "{" + m_maaien.KostenPostId + "} / 10";
            Assert.True(BerekenNcw());
            decimal ncw = m_maaien.KostenPeriode[0].NcwcalcResult;

            // As UC_DetailInstellingenFinancieel, with the factor of winWijzigPrijspeilInvoer.
            double factor = new InflatieCorrectieCalculator(m_raming.GetSettingFinancieel(), null).GetInflatiefactor(2020, 2025);
            // Every entered amount is multiplied by the factor, so 1000 becomes about 1104.08.
            Assert.True(new TaskWijzigenPrijspeilInvoer(true, null, null).Run(m_raming, 2025, factor, true));

            Dicht(1000 * Inflatie(2020, 2025), m_maaien.KostenPeriode[0].BedragEuro.Value);
            // The aggregation's formula is not corrected, and both warnings are of kind 1.
            Assert.True(m_melder.Bevat(1, "controleer zelf of uw formule prijspeil-afhankelijke constanten bevat"));
            Assert.True(m_melder.Bevat(1, "geen automatische prijspeilcorrectie doorgevoerd"));
            KostenGroepEntity raming = Opnieuw();
            Assert.Equal(2025, raming.SettingFinancieel[0].JaarPrijspeil);
            KostenPeriodeEntity opgeslagen = raming.KostenPost.GetKostenPostByNaam("Maaien").KostenPeriode[0];
            Dicht((double)m_maaien.KostenPeriode[0].BedragEuro.Value, opgeslagen.BedragEuro.Value);
            // The same expenses at the new price level: the NCW stays what it was.
            Dicht((double)ncw, opgeslagen.NcwcalcResult);

            // A subgroup is refused: the task returns false and reports a kind-2 message.
            Assert.False(new TaskWijzigenPrijspeilInvoer(true, null, null).Run(m_sub, 2025, 1, true));
            Assert.True(m_melder.Bevat(2, "is geen raming, maar een (sub)kostengroep"));
        }
    }
}
