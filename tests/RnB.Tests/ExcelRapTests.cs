// Tests of the Excel report (TaskOpstellenExcelRap) on the raming of RamingBestand, saved through the Excel stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ORMRAMING.EntityClasses;
using RnBCommon;
using Tasks;
using Xunit;

namespace RnB.Tests
{
    /// <summary>
    /// Shares the ORMRAMING collection with the other classes that set the static ORMRAMING
    /// connection string, so xUnit never runs them in parallel with this one.
    /// </summary>
    [Collection("ORMRAMING")]
    public class ExcelRapTests : RamingBestand
    {
        private readonly string m_dir = Path.GetTempPath();

        /// <summary>Runs the report as WinMainRaming does (on its own thread) and reads the sheets back: sheet name, then rows of cells.</summary>
        private Dictionary<string, List<string[]>> Rapport(bool ncw, bool begroting, int? start, int? aantal, enmPrijsPeiltype prijspeil, enmJaarTypeRapportage jaarType)
        {
            string bestand = "rapport_" + Guid.NewGuid().ToString("N") + ".xls";
            // The arguments after the folder are: NCW part, budget part, first report year, number
            // of years, price level and year type. Threaded returns the outcome, and the assertion
            // fails the test when the report was not written.
            Assert.True(Threaded(cb => new TaskOpstellenExcelRap(cb, null).Run(m_raming, bestand, m_dir, ncw, begroting, start, aantal, prijspeil, jaarType)));
            Dictionary<string, List<string[]>> bladen = new Dictionary<string, List<string[]>>();
            List<string[]> blad = null;
            // The written file holds a bracketed sheet name such as "[Algemeen]", followed by that
            // sheet's tab-separated rows. Each row goes into the sheet opened last, so the first
            // line must be a sheet header.
            foreach (string regel in File.ReadAllLines(Path.Combine(m_dir, bestand)))
            {
                // Trim turns "[Algemeen]" into "Algemeen". Dictionary.Add throws if two sheets
                // carry the same name.
                if (regel.StartsWith("[")) { bladen.Add(regel.Trim('[', ']'), blad = new List<string[]>()); }
                else { blad.Add(regel.Split('\t')); }
            }
            File.Delete(Path.Combine(m_dir, bestand));
            return bladen;
        }

        private static string[] Rij(List<string[]> blad, string naam)
        {
            // Finds the row with a cell exactly equal to naam, not one that merely contains it.
            // Single throws when no row or more than one row matches, so the names asserted on
            // must be unique within a sheet.
            return blad.Single(r => r.Contains(naam));
        }

        private static string Euro(double bedrag)
        {
            // Uses the current culture for the separators. Under nl-NL, 1000 gives "€ 1.000,00",
            // which is the form the report cells are compared against.
            return string.Format("€ {0:#,##0.00}", bedrag);
        }

        [Fact]
        public void Rapport_NcwEnBegroting_VolgtDeRaming()
        {
            // An aggregation post whose single period sums to Maaien's amount divided by 10, by
            // the post id written in braces.
            KostenPostEntity aggr = TaskMuteerData.AddKostenpost(m_raming, "Onvoorzien", enmKostenpostType.aggregatiePost);
            aggr.KostenPeriode[0].AggregatieFormule = "{" + m_maaien.KostenPostId + "} / 10";
            // A phased post that gets no phase periods, so its row holds only its name (checked
            // further down by its length of 3).
            TaskMuteerData.KostenpostSetGefaseerd(Post(m_sub, "Zonder fasen", enmFreqType.eenmalig, null, 1, 1, 1m));

            // Report years 1 to 6, with both year types, at the price level of the year of
            // spending. With the aftercare start in 2030, year t is calendar year 2029 + t, so the
            // columns run from "1 (2030)" to "6 (2035)".
            Dictionary<string, List<string[]>> bladen = Rapport(true, true, 1, 6, enmPrijsPeiltype.jaaruitgave, enmJaarTypeRapportage.zowelNazJrAlsKalJr);

            Assert.Equal(new[] { "Algemeen", "Rapportage berekeningen" }, bladen.Keys);
            List<string[]> alg = bladen["Algemeen"];
            Assert.Equal(new[] { "Softwareversie", "1.0" }, Rij(alg, "Softwareversie"));
            Assert.Equal(new[] { "Raming", "Stortplaats" }, Rij(alg, "Raming"));
            Assert.Equal(new[] { "Aanvangsjaar nazorg", "2030" }, Rij(alg, "Aanvangsjaar nazorg"));
            Assert.Equal(new[] { "Rente", "5,00%" }, Rij(alg, "Rente"));
            Assert.Equal(new[] { "Inflatie", "vanaf 1980: 2,00%" }, Rij(alg, "Inflatie"));

            List<string[]> blad = bladen["Rapportage berekeningen"];
            Assert.Equal("Bedragen zijn gerapporteerd in prijspeil van het jaar van uitgave, ex. BTW", blad[2].Last());
            List<string> kop = blad[3].ToList();
            // Columns are located by their header text, so the assertions need not count the
            // leading columns.
            int start = kop.IndexOf("Start (nzjr)"), ncw = kop.IndexOf("NCW (€)"), jaar1 = kop.IndexOf("1 (2030)");
            Assert.Equal(new[] { "Start (nzjr)", "Start (kaljr)", "Eind (nzjr)", "Eind (kaljr)", "Kosten per keer", "Frequentie", "Samenloop", "NCW (€)", "NCW (%)", "" }, kop.Skip(start).Take(10));
            Assert.Equal("6 (2035)", kop.Last());

            // A standard post: its years both ways, price, frequency, NCW, and per year the amount in the year it is spent.
            string[] maaien = Rij(blad, "Maaien");
            Assert.Equal(new[] { "1", "2030", "3", "2032", "€ 1.000,00", "2 keer/jr" }, maaien.Skip(start).Take(6));
            Assert.Equal(m_maaien.KostenPeriode[0].NCWCalcResultText, maaien[ncw]);
            // Equal compares the whole tail of the row. The Maaien row must therefore end after
            // its third year cell, with no cells for years 4 to 6.
            Assert.Equal(Enumerable.Range(1, 3).Select(t => Euro(MaaienJaarVanUitgave(t))), maaien.Skip(jaar1));

            // The aggregation post has no years, price or frequency of its own; the NCW post has no budget.
            string[] onvoorzien = Rij(blad, "Onvoorzien");
            Assert.All(onvoorzien.Skip(start).Take(6), c => Assert.Equal("", c));
            Assert.Equal(Euro(MaaienJaarVanUitgave(2) / 10), onvoorzien[jaar1 + 1]);
            // The row stops right after its NCW (%) cell at ncw + 1, so it has no cells for the
            // budget years.
            Assert.Equal(ncw + 2, Rij(blad, "Risico").Length);

            // A phased post: a row per phase, then its subtotal; the group's subtotal; a post without periods only has its name.
            Assert.Equal("∞", Rij(blad, "▪ eeuwig")[start + 2]);
            // jaar1 + 5 is the column for year 6 (2035).
            Assert.Equal(Euro(500 * Inflatie(2020, 2035) * Math.Sqrt((double)1.02f)), Rij(blad, "▪ eeuwig")[jaar1 + 5]);
            Assert.Equal(m_controle.NCWCalcResultText, Rij(blad, "subtotaal")[ncw]);
            Assert.Equal(m_sub.NCWCalcResultText, Rij(blad, "SUBTOTAAL Bovenafdichting")[ncw]);
            Assert.Equal(3, Rij(blad, "Zonder fasen").Length);

            // The total: the raming's NCW, and per year its whole cash flow.
            string[] totaal = Rij(blad, "TOTAAL");
            Assert.Equal(m_raming.NCWCalcResultText, totaal[ncw]);
            Assert.Equal("100,0%", totaal[ncw + 1]);
            // For each year t, column jaar1 + t - 1 must show the spending that GetCashflowTotaal
            // returns in its second ref argument.
            for (int t = 1; t <= 6; t++)
            {
                decimal invoer = 0, uitgave = 0, aanvang = 0;
                int aantal = 0;
                m_raming.GetCashflowTotaal(t, ref invoer, ref uitgave, ref aanvang, ref aantal);
                Assert.Equal(string.Format("€ {0:#,##0.00}", uitgave), totaal[jaar1 + t - 1]);
            }
        }

        [Fact]
        public void Rapport_BegrotingPerPrijspeil()
        {
            Dictionary<enmPrijsPeiltype, double> verwacht = new Dictionary<enmPrijsPeiltype, double>
            {
                { enmPrijsPeiltype.invoer, 2000 },
                { enmPrijsPeiltype.aanvangnazorg, 2000 * Inflatie(2020, 2030) },
                { enmPrijsPeiltype.jaaruitgave, MaaienJaarVanUitgave(2) },
            };
            foreach (KeyValuePair<enmPrijsPeiltype, double> peil in verwacht)
            {
                // Budget only, for years 2 and 3 in aftercare years. The header is then three
                // empty cells followed by "2 (2031)" and "3 (2032)".
                List<string[]> blad = Rapport(false, true, 2, 2, peil.Key, enmJaarTypeRapportage.nazorgjaar)["Rapportage berekeningen"];
                Assert.Equal(new[] { "", "", "", "2 (2031)", "3 (2032)" }, blad[3]);
                // Year 3 equals year 2 for the invoer and aanvangnazorg levels. Only at the level
                // of the year of spending does it grow by one more year at 1.02. Example: at
                // invoer, both cells show Euro(2000).
                Assert.Equal(new[] { "", "Maaien", "", Euro(peil.Value), Euro(peil.Value * (peil.Key == enmPrijsPeiltype.jaaruitgave ? (double)1.02f : 1)) }, Rij(blad, "Maaien"));
            }
            Assert.Contains("prijspeil aanvang nazorg (2030)", Rapport(false, true, 1, 1, enmPrijsPeiltype.aanvangnazorg, enmJaarTypeRapportage.nazorgjaar)["Rapportage berekeningen"][2][0]);
        }

        [Fact]
        public void Rapport_NcwInNazorgjarenOfKalenderjaren()
        {
            // NCW only, with no report years given. With calendar years, a single Start and a
            // single Eind column hold calendar years (2030 and 2032 for Maaien).
            List<string[]> blad = Rapport(true, false, null, null, enmPrijsPeiltype.invoer, enmJaarTypeRapportage.kalenderjaar)["Rapportage berekeningen"];
            Assert.Equal(new[] { "Start", "Eind", "Kosten per keer" }, blad[3].Skip(4).Take(3));
            Assert.Equal(new[] { "2030", "2032" }, Rij(blad, "Maaien").Skip(4).Take(2));

            blad = Rapport(true, false, null, null, enmPrijsPeiltype.invoer, enmJaarTypeRapportage.nazorgjaar)["Rapportage berekeningen"];
            Assert.Equal(new[] { "1", "3" }, Rij(blad, "Maaien").Skip(4).Take(2));
            Assert.Equal(new[] { "6", "∞" }, Rij(blad, "▪ eeuwig").Skip(4).Take(2));
        }

        [Fact]
        public void Rapport_BegrotingsjarenWordenGevalideerd()
        {
            // The callback fails the test if it runs. Failed validation must return false before
            // anything is started.
            TaskThreadedRunCallbackDeleg terug = ok => Assert.True(false, "geen callback bij gefaalde validatie");
            // Start year 0 lies outside 1..500. The second call uses 498 + 5 = 503, which is more
            // than 500.
            Assert.False(new TaskOpstellenExcelRap(terug, null).Run(m_raming, "fout.xls", m_dir, true, true, 0, 5, enmPrijsPeiltype.invoer, enmJaarTypeRapportage.nazorgjaar));
            Assert.True(m_melder.Bevat(2, "Validatie gefaald. Het startjaar (nazorgjaar) dient te liggen tussen 1 en 500."));
            Assert.False(new TaskOpstellenExcelRap(terug, null).Run(m_raming, "fout.xls", m_dir, true, true, 498, 5, enmPrijsPeiltype.invoer, enmJaarTypeRapportage.nazorgjaar));
            Assert.True(m_melder.Bevat(2, "Validatie gefaald. Het startjaar plus het aantal rapportagejaren mag niet groter zijn dan 500."));
            // Neither rejected run may leave a report file behind.
            Assert.False(File.Exists(Path.Combine(m_dir, "fout.xls")));
        }
    }
}
