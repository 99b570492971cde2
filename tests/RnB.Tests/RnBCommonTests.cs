/*
 * Checks the text helpers of Common and the merging of cashflow incidents, using plain in-memory
 * values and no data file. The constructor sets the thread culture to nl-NL before each test. As a
 * result, amounts use a decimal comma and a dot between thousands, as in "€ 1.234,50", and the
 * expected strings below depend on that.
 */
using System.Globalization;
using System.Threading;
using ORM.CustomClasses;
using RnBCommon;
using Xunit;

namespace RnB.Tests
{
    public class RnBCommonTests
    {
        public RnBCommonTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
        }

        [Fact]
        public void FrequentieTekstPerSoort()
        {
            Assert.Equal("eenmalig", Common.GetFrequencyText(enmFreqType.eenmalig, null));
            Assert.Equal("iedere 5 jr", Common.GetFrequencyText(enmFreqType.jaarperkeer, 5));
            Assert.Equal("2 keer/jr", Common.GetFrequencyText(enmFreqType.keerperjaar, 2));
            // A missing count gives the placeholder "..." instead of an exception. An unknown
            // frequency type gives the same, even with a count.
            Assert.Equal("...", Common.GetFrequencyText(enmFreqType.keerperjaar, null));
            Assert.Equal("...", Common.GetFrequencyText(enmFreqType.onbekend, 3));
        }

        [Fact]
        public void PrijsPerKeerTekstPerBedragsoort()
        {
            Assert.Equal("...", Common.GetPrijsPerKeerText(enmBedragType.vastbedrag, null, 1f, "m2"));
            // With vastbedrag the count and the unit are ignored, and only the amount is shown in
            // euro format.
            Assert.Equal("€ 1.234,50", Common.GetPrijsPerKeerText(enmBedragType.vastbedrag, 1234.5m, null, null));
            Assert.Equal("€ 2,00 per m2 * 3", Common.GetPrijsPerKeerText(enmBedragType.pereenheid, 2m, 3f, "m2"));
            Assert.Equal("€ 2,00 per m2", Common.GetPrijsPerKeerText(enmBedragType.pereenheid, 2m, null, "m2"));
            // With alsPerc the factor comes first, and 0.5 is written "0,5" under nl-NL; the
            // amount follows it.
            Assert.Equal("0,5 * € 10,00", Common.GetPrijsPerKeerText(enmBedragType.alsPerc, 10m, 0.5f, null));
            Assert.Equal("...", Common.GetPrijsPerKeerText(enmBedragType.onbekend, 10m, 1f, null));
        }

        [Fact]
        public void JaarTekstPerJaarsoort()
        {
            Assert.Equal("eeuwigdurend", Common.GetJaarText(enmJaarType.eeuwigdurend, null));
            Assert.Equal("2020", Common.GetJaarText(enmJaarType.kalenderjaar, 2020));
            Assert.Equal("nazorgjaar 3", Common.GetJaarText(enmJaarType.nazorgjaar, 3));
            Assert.Equal("...", Common.GetJaarText(enmJaarType.nazorgjaar, null));
            Assert.Equal("...", Common.GetJaarText(enmJaarType.onbekend, 1));
        }

        [Fact]
        public void OngeldigeTekensInBestandsnaamWordenVervangen()
        {
            // Each of < > : | * becomes an underscore. Dots, spaces and digits stay as they are.
            Assert.Equal("a_b_c_d_e_.rnbR", Common.GetLegalFilename("a<b>c:d|e*.rnbR"));
            Assert.Equal("plan 2020.rnbR", Common.GetLegalFilename("plan 2020.rnbR"));
        }

        [Fact]
        public void SamenvoegenTeltBedragenPerNazorgjaarOp()
        {
            CashflowIncidentcollectie basis = new CashflowIncidentcollectie();
            basis.Add(new CashflowIncident { NazorgJaar = 1, JaarBedragPPinvoer = 10m, JaarBedragPPjaarVanUitgave = 11m });
            CashflowIncidentcollectie ander = new CashflowIncidentcollectie();
            ander.Add(new CashflowIncident { NazorgJaar = 1, JaarBedragPPinvoer = 5m, JaarBedragPPjaarVanUitgave = 6m });
            ander.Add(new CashflowIncident { NazorgJaar = 2.5, JaarBedragPPinvoer = 7m });

            // Incidents are matched on NazorgJaar. Year 1 is in both collections, so its amounts
            // add up: 10 + 5 = 15 and 11 + 6 = 17. Year 2.5 is only in the other collection, so it
            // is added, which gives 2 incidents.
            basis.SamenvoegenMet(ander);

            Assert.Equal(2, basis.Count);
            Assert.Equal(15m, basis.GetCashflowIncidentByNazorgJaar(1).JaarBedragPPinvoer);
            Assert.Equal(17m, basis.GetCashflowIncidentByNazorgJaar(1).JaarBedragPPjaarVanUitgave);
            Assert.Equal(7m, basis.GetCashflowIncidentByNazorgJaar(2.5).JaarBedragPPinvoer);
        }
    }
}
