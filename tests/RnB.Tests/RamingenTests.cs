// Tests of the ramingen data layer (ORMRAMING) on a copy of the empty .rnbR file.
using System;
using System.IO;
using System.Linq;
using ORM.CustomClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;
using RnBCommon;
using Xunit;

namespace RnB.Tests
{
    /// <summary>ORMRAMING.HelperClasses.DbUtils is static: every test class that uses it is in this collection.</summary>
    [CollectionDefinition("ORMRAMING")]
    public class OrmRamingCollection { }

    /// <summary>
    /// xUnit builds a new instance of this class for each test. Each test therefore gets its own
    /// fresh copy of the empty file in the constructor and loses it in Dispose.
    /// </summary>
    [Collection("ORMRAMING")]
    public class RamingenTests : IDisposable
    {
        /// <summary>
        /// Path of this test's own copy of the empty data file. The name is unique per instance, so
        /// tests never see each other's rows.
        /// </summary>
        private readonly string m_file;

        public RamingenTests()
        {
            string dir = Path.GetDirectoryName(typeof(RamingenTests).Assembly.Location);
            // The Guid in "N" format is 32 hex digits without hyphens, which gives a unique name
            // that is valid in a path.
            m_file = Path.Combine(Path.GetTempPath(), "raming_" + Guid.NewGuid().ToString("N") + ".rnbR");
            File.Copy(Path.Combine(dir, "File_Ramingen_Empty.rnbR"), m_file);
            // The entities created afterwards in this test read and write through this connection
            // string. The reload assertions depend on it pointing at m_file.
            DbUtils.ActualConnectionString = "data source=" + m_file + ";";
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file that is still locked stays in the temp
            // folder instead of failing the test. Any other exception still propagates.
            try { File.Delete(m_file); } catch (IOException) { }
        }

        #region opbouw van een raming

        /// <summary>
        /// Holds the entities MaakRaming builds, so tests can reach the in-memory originals and
        /// compare them by id with copies reloaded from the file.
        /// </summary>
        private class Raming
        {
            public KostenGroepEntity Project, Sub;
            public FaseEntity Fase1, Fase2;
            public KostenPostEntity Gefaseerd, Ongefaseerd, Aggregatie, Ncw;
        }

        private static KostenGroepEntity NieuweGroep(string naam, enmKostenGroepType type)
        {
            // KostenGroepType is stored as the int value of the enum. A group made here has no
            // parent.
            return new KostenGroepEntity { KostenGroepId = Guid.NewGuid(), KostenGroepType = (int)type, Naam = naam, SortNr = 0, Saved = DateTime.Now };
        }

        private static KostenPostEntity NieuwePost(KostenGroepEntity groep, string naam, enmKostenpostType type, int sortNr)
        {
            // AddNew puts the post in the group's own collection, so it is saved together with the
            // group when MaakRaming saves the project.
            KostenPostEntity post = groep.KostenPost.AddNew();
            post.KostenPostId = Guid.NewGuid();
            post.Naam = naam;
            post.KostenpostType = (int)type;
            post.SortNr = sortNr;
            // Every post starts unphased; MaakRaming switches the phased one on afterwards.
            post.IsGefaseerd = false;
            post.Samenloop = 0;
            post.Saved = DateTime.Now;
            return post;
        }

        private static KostenPeriodeEntity NieuwePeriode(KostenPostEntity post, FaseEntity fase, decimal ncw)
        {
            KostenPeriodeEntity periode = post.KostenPeriode.AddNew();
            periode.KostenPeriodeId = Guid.NewGuid();
            // A null phase makes an unphased period with its own years. Otherwise FaseId links the
            // period to the phase, and its years stay null so they come from the phase.
            periode.FaseId = fase == null ? (Guid?)null : fase.FaseId;
            periode.StartjaarType = (int)enmJaarType.nazorgjaar;
            // Unphased periods run from aftercare year 3 to 8. The first test checks that 3 comes
            // back as the first expense year of "Controle".
            periode.Startjaar = fase == null ? 3 : (int?)null;
            periode.EindJaarType = (int)enmJaarType.nazorgjaar;
            periode.Eindjaar = fase == null ? 8 : (int?)null;
            periode.FreqType = (int)enmFreqType.keerperjaar;
            periode.FreqValue = 1;
            periode.BedragType = (int)enmBedragType.vastbedrag;
            periode.BedragEuro = 100m;
            // The NCW result is preset and marked successful, so the sum tests can check totals
            // without running a calculation. For example, the two "Maaien" periods get 200 and
            // 100, which gives 300.
            periode.NcwcalcResult = ncw;
            periode.NcwcalcResultType = (int)enmNCWcalcResultType.calculatieSuccesvol;
            periode.Saved = DateTime.Now;
            return periode;
        }

        /// <summary>Raming with its three settings, inflation, two phases (5 years, endless), a subgroup with
        /// a phased, an unphased, an aggregation and an NCW post; saved in one go.</summary>
        private static Raming MaakRaming()
        {
            Raming r = new Raming();
            r.Project = NieuweGroep("Stortplaats", enmKostenGroepType.projectEenvoudig);

            SettingFinancieelEntity fin = r.Project.SettingFinancieel.AddNew();
            fin.SettingFinancieelId = Guid.NewGuid();
            fin.Rente = 0.05f;
            fin.AanvangsjaarNcwcalc = 2010;
            fin.JaarPrijspeil = 2010;
            // Two inflation rows, from 1980 and 2020, both at 2%. The reload test counts them.
            foreach (int jaar in new[] { 1980, 2020 })
            {
                InflatieEntity inflatie = fin.Inflatie.AddNew();
                inflatie.InflatieId = Guid.NewGuid();
                inflatie.KalJaarVanaf = jaar;
                inflatie.InflatiePerc = 2;
            }

            SettingAlgemeenEntity alg = r.Project.SettingAlgemeen.AddNew();
            alg.SettingAlgemeenId = Guid.NewGuid();
            alg.LocatieNaam = "Locatie";
            AlgInvoerItemEntity item = alg.AlgInvoerItem.AddNew();
            item.AlgInvoerItemId = Guid.NewGuid();
            item.Sleutel = "sleutel";
            item.Waarde = "waarde";
            AlgParticipantEntity deelnemer = alg.AlgParticipant.AddNew();
            deelnemer.AlgParticipantId = Guid.NewGuid();
            deelnemer.Rol = "Eigenaar";
            deelnemer.Naam = "Provincie";

            SettingFaseringEntity fasering = r.Project.SettingFasering.AddNew();
            fasering.SettingFaseringId = Guid.NewGuid();
            // Only the project's phasing is concrete. The subgroup gets no phasing of its own, so
            // it reports virtueel and falls back on this one.
            fasering.FaseringOptie = (int)enmFaseringsType.concreet;
            // Added in reverse order: the years follow SortNr, not the order in the collection.
            r.Fase2 = fasering.Fase.AddNew();
            r.Fase2.FaseId = Guid.NewGuid();
            r.Fase2.Naam = "eeuwig";
            r.Fase2.Duur = Common.EEUWIGDURENDE_FASE;
            r.Fase2.SortNr = 1;
            r.Fase1 = fasering.Fase.AddNew();
            r.Fase1.FaseId = Guid.NewGuid();
            r.Fase1.Naam = "actief";
            r.Fase1.Duur = 5;
            r.Fase1.SortNr = 0;

            r.Sub = r.Project.KostenGroepChildren.AddNew();
            r.Sub.KostenGroepId = Guid.NewGuid();
            r.Sub.KostenGroepType = (int)enmKostenGroepType.kostengroep;
            r.Sub.Naam = "Bovenafdichting";
            r.Sub.SortNr = 0;
            r.Sub.Saved = DateTime.Now;

            r.Gefaseerd = NieuwePost(r.Sub, "Maaien", enmKostenpostType.standaardPost, 0);
            r.Gefaseerd.IsGefaseerd = true;
            // Periods are added with Fase2 first. The reload test still expects them in phase
            // order, "actief" then "eeuwig", after SortOnSortNr.
            NieuwePeriode(r.Gefaseerd, r.Fase2, 200m);
            NieuwePeriode(r.Gefaseerd, r.Fase1, 100m);
            r.Ongefaseerd = NieuwePost(r.Sub, "Controle", enmKostenpostType.standaardPost, 1);
            NieuwePeriode(r.Ongefaseerd, null, 30m);
            r.Aggregatie = NieuwePost(r.Sub, "Onvoorzien", enmKostenpostType.aggregatiePost, 2);
            // The aggregation's formula refers to "Controle" by its id in braces. The copy test
            // checks that copying the group rewrites this id to the id of the copied post.
            NieuwePeriode(r.Aggregatie, null, 7m).AggregatieFormule = "0.1 * {" + r.Ongefaseerd.KostenPostId + "}";
            // The NCW post sits directly under the project, not the subgroup. The subgroup total
            // of 337 therefore leaves out its 1000, while the project total includes it.
            r.Ncw = NieuwePost(r.Project, "Risico", enmKostenpostType.ncwPost, 0);
            r.Ncw.Ncwinvoer = 1000m;
            NieuwePeriode(r.Ncw, null, 1000m);

            // One Save on the project stores the whole tree built above: settings, phases,
            // subgroup, posts and periods. The test stops here if that save returns false.
            Assert.True(r.Project.Save(true));
            return r;
        }

        #endregion

        [Fact]
        public void Raming_InEenKeerOpgeslagen_WordtTeruggehaaldEnLazyDoorlopen()
        {
            Raming r = MaakRaming();

            Assert.Equal("11", new RnBsettingEntity("DBVersion").RnBvalue);
            // Reloading by id reads the raming back from the file, so the assertions below check
            // what was stored, not the objects MaakRaming built.
            KostenGroepEntity project = new KostenGroepEntity(r.Project.KostenGroepId);
            Assert.False(project.IsNew);
            Assert.True(project.IsProject);
            Assert.Equal(2, project.SettingFinancieel[0].Inflatie.Count);
            Assert.Equal("Provincie", project.SettingAlgemeen[0].AlgParticipant[0].Naam);
            Assert.Equal("waarde", project.SettingAlgemeen[0].AlgInvoerItem[0].Waarde);
            Assert.Equal(1000m, project.KostenPost[0].Ncwinvoer);

            KostenGroepEntity sub = project.KostenGroepChildren.Single();
            Assert.Equal(project.KostenGroepId, sub.KostenGroepParent.KostenGroepId);
            Assert.Equal("Stortplaats > Bovenafdichting", sub.GetFullName());
            sub.KostenPost.SortOnSortNr();
            Assert.Equal(new[] { "Maaien", "Controle", "Onvoorzien" }, sub.KostenPost.Select(p => p.Naam));
            // 4 is the three posts in the subgroup plus "Risico" directly under the project, so
            // the count includes the posts of subgroups.
            Assert.Equal(4, project.GetAllKostenpostenCount());

            // Phases: 5 years from aftercare year 1, then endless (year 500); the phased periods take their years from them.
            KostenPostEntity gefaseerd = sub.KostenPost.GetKostenPostByNaam("Maaien");
            gefaseerd.KostenPeriode.SortOnSortNr();
            Assert.Equal(new[] { "actief", "eeuwig" }, gefaseerd.KostenPeriode.Select(p => p.GetFase().Naam));
            KostenPeriodeEntity tweede = gefaseerd.KostenPeriode[1];
            // "actief" lasts 5 years from aftercare year 1, that is years 1 to 5, so the "eeuwig"
            // period starts in year 6.
            Assert.Equal(6, tweede.NazorgjaarEersteUitgave());
            Assert.Equal(500, tweede.NazorgjaarLaatsteUitgave());
            Assert.Equal(5, gefaseerd.KostenPeriode[0].NazorgjaarLaatsteUitgave());
            Assert.Equal(3, sub.KostenPost.GetKostenPostByNaam("Controle").KostenPeriode[0].NazorgjaarEersteUitgave());

            // What uses a phase, and under which phasing a group falls.
            FaseEntity fase = project.SettingFasering[0].Fase.GetById(r.Fase2.FaseId);
            // Only the "Maaien" period linked to "eeuwig" uses that phase, so exactly one related
            // period comes back.
            Assert.Equal(tweede.KostenPeriodeId, fase.GetPeriodenRelated().Single().KostenPeriodeId);
            // The subgroup has no phasing of its own, so its type is virtueel and its concrete
            // phasing is the one found on the project.
            Assert.Equal(enmFaseringsType.virtueel, sub.GetFaseringsType());
            Assert.Equal(r.Project.SettingFasering[0].SettingFaseringId, sub.GetSettingFaseringConcreet().SettingFaseringId);
            Assert.Equal(project.KostenGroepId, fase.GetProject().KostenGroepId);
        }

        [Fact]
        public void NcwResultaat_TeltOp_EnVolgtHetResultaattype()
        {
            Raming r = MaakRaming();

            Assert.Equal(300m, r.Gefaseerd.NcwcalcResult);
            Assert.Equal(1000m, r.Ncw.NcwcalcResult);
            // Worked sums from the preset results: the subgroup is 200 + 100 + 30 + 7 = 337 and
            // the project is 337 + 1000 = 1337.
            Assert.Equal(337m, r.Sub.NcwcalcResult);
            Assert.Equal(1337m, r.Project.NcwcalcResult);
            Assert.Equal(enmNCWcalcResultType.calculatieSuccesvol, r.Project.NcwCalcResultTypeST);
            // 337 / 1337 = 0.2520..., shown to one decimal. Replace makes the check hold whether
            // the culture writes a decimal comma or a point.
            Assert.Equal("25.2%", r.Sub.NcwCalcResultRelText.Replace(',', '.'));

            // One period not yet calculated: the group and the raming report that and sum nothing.
            r.Ongefaseerd.KostenPeriode[0].NcwcalcResultType = (int)enmNCWcalcResultType.nognietberekend;
            Assert.Equal(enmNCWcalcResultType.nognietberekend, r.Sub.NcwCalcResultTypeST);
            Assert.Equal(0m, r.Sub.NcwcalcResult);
            Assert.Equal(enmNCWcalcResultType.nognietberekend, r.Project.NcwCalcResultTypeST);
            Assert.Equal(Common.NCWFOUT, r.Project.NCWCalcResultText);
        }

        [Fact]
        public void CashflowTotaal_TeltDeIncidentenVanHetJaarOp()
        {
            Raming r = MaakRaming();
            // The incidents are set directly on the periods instead of being calculated, so the
            // totals below depend only on these numbers.
            KostenPeriodeEntity periode = r.Ongefaseerd.KostenPeriode[0];
            periode.CashflowIncidenten = new CashflowIncidentcollectie
            {
                new CashflowIncident { NazorgJaar = 3, AantalKeerInJaar = 1, JaarBedragPPinvoer = 100m, JaarBedragPPjaarVanUitgave = 110m, JaarBedragPPaanvangNazorg = 105m }
            };
            // The "actief" period of the phased post gets two incidents, and only the one in year
            // 3 counts.
            r.Gefaseerd.GetPeriodeForFase(r.Fase1.FaseId).CashflowIncidenten = new CashflowIncidentcollectie
            {
                new CashflowIncident { NazorgJaar = 3, AantalKeerInJaar = 2, JaarBedragPPinvoer = 50m, JaarBedragPPjaarVanUitgave = 55m, JaarBedragPPaanvangNazorg = 52m },
                new CashflowIncident { NazorgJaar = 4, AantalKeerInJaar = 2, JaarBedragPPinvoer = 50m, JaarBedragPPjaarVanUitgave = 56m, JaarBedragPPaanvangNazorg = 53m }
            };

            decimal invoer = 0, uitgave = 0, aanvang = 0;
            int aantal = 0;
            // Worked for year 3: input 100 + 50 = 150, year of spending 110 + 55 = 165, start of
            // aftercare 105 + 52 = 157, and 1 + 2 = 3 times. The year-4 incident is left out. The
            // totals come back through the ref arguments, which start at 0.
            Assert.True(r.Project.GetCashflowTotaal(3, ref invoer, ref uitgave, ref aanvang, ref aantal));
            Assert.Equal(new object[] { 150m, 165m, 157m, 3 }, new object[] { invoer, uitgave, aanvang, aantal });
        }

        [Fact]
        public void Kopie_VanPostEnGroep_KrijgtNieuweIdsEnVerwijzingen()
        {
            Raming r = MaakRaming();

            // The clone is not saved. Its periods keep the same FaseIds, because the post stays
            // under the same phasing.
            KostenPostEntity kopie = r.Gefaseerd.GetClone(null, true);
            Assert.Equal("Maaien (kopie)", kopie.Naam);
            Assert.NotEqual(r.Gefaseerd.KostenPostId, kopie.KostenPostId);
            Assert.True(kopie.IsNew && kopie.KostenPeriode.All(p => p.IsNew && p.KostenPostId == kopie.KostenPostId));
            Assert.Equal(r.Gefaseerd.KostenPeriode.Select(p => p.FaseId), kopie.KostenPeriode.Select(p => p.FaseId));

            // AppendClone places the copy under the project. The copy is then saved and reloaded,
            // so the name and formula checks run on stored data.
            KostenGroepEntity groepKopie = r.Sub.AppendClone(r.Project, true);
            Assert.True(groepKopie.Save(true));
            KostenGroepEntity terug = new KostenGroepEntity(groepKopie.KostenGroepId);
            Assert.Equal("Stortplaats > Bovenafdichting (kopie)", terug.GetFullName());
            Assert.Equal(3, terug.KostenPost.Count);
            // The aggregation formula now points at the copied post, not the original one.
            KostenPostEntity controleKopie = terug.KostenPost.GetKostenPostByNaam("Controle");
            Assert.NotEqual(r.Ongefaseerd.KostenPostId, controleKopie.KostenPostId);
            Assert.Equal("0.1 * {" + controleKopie.KostenPostId + "}", terug.KostenPost.GetKostenPostByNaam("Onvoorzien").KostenPeriode[0].AggregatieFormule);
            // The copied "Maaien" period uses the same "actief" phase as the original, so the
            // phase now has two periods.
            Assert.Equal(2, r.Fase1.GetPeriodenRelated().Count);

            // A subgroup with a phasing of its own, copied under the same parent, keeps a copy of that phasing.
            KostenGroepEntity eigen = r.Project.KostenGroepChildren.AddNew();
            eigen.KostenGroepId = Guid.NewGuid();
            eigen.KostenGroepType = (int)enmKostenGroepType.kostengroep;
            eigen.Naam = "Eigen";
            eigen.Saved = DateTime.Now;
            SettingFaseringEntity eigenFasering = eigen.SettingFasering.AddNew();
            eigenFasering.SettingFaseringId = Guid.NewGuid();
            eigenFasering.FaseringOptie = (int)enmFaseringsType.concreet;
            FaseEntity eigenFase = eigenFasering.Fase.AddNew();
            eigenFase.FaseId = Guid.NewGuid();
            eigenFase.Naam = "eigen";
            eigenFase.Duur = 10;
            eigenFase.SortNr = 0;
            KostenPostEntity eigenPost = NieuwePost(eigen, "Peilbuizen", enmKostenpostType.standaardPost, 0);
            eigenPost.IsGefaseerd = true;
            NieuwePeriode(eigenPost, eigenFase, 10m);
            // The group's own phasing, its phase, its post and the period are saved with the
            // project. The copy is then made from a fresh reload of the group.
            Assert.True(r.Project.Save(true));
            KostenGroepEntity eigenKopie = new KostenGroepEntity(eigen.KostenGroepId).AppendClone(r.Project, true);
            // Unlike the subgroup copied above, this group keeps a concrete phasing of its own.
            // The copied period points at the copied phase, not at the original one.
            Assert.Equal(enmFaseringsType.concreet, eigenKopie.GetFaseringsType());
            Guid kopieFase = eigenKopie.SettingFasering[0].Fase.Single().FaseId;
            Assert.NotEqual(eigenFase.FaseId, kopieFase);
            Assert.Equal(kopieFase, eigenKopie.KostenPost[0].KostenPeriode[0].FaseId);
            Assert.True(eigenKopie.Save(true));

            // A cloned phasing copies the phases and remembers their old ids.
            SettingFaseringEntity faseringKopie = r.Project.SettingFasering[0].GetClone();
            Assert.Equal(2, faseringKopie.Fase.Count);
            Assert.True(faseringKopie.Fase.All(f => f.IsNew && f.IdBeforeCloningTmp.HasValue && f.IdBeforeCloningTmp != f.FaseId));
        }

        [Fact]
        public void SettingFaseringConcreet_ZonderFaseringBovenaan_GeeftFout()
        {
            // This group is built in memory and never placed under a project. No concrete phasing
            // is found above it, so the call throws RnBExceptionOverig.
            KostenGroepEntity groep = NieuweGroep("los", enmKostenGroepType.kostengroep);
            Assert.Throws<RnBExceptionOverig>(() => groep.GetSettingFaseringConcreet());
        }

        /// <summary>Rows per table in the current file, e.g. "KostenGroep 2, KostenPost 4, ...".</summary>
        private static string Aantallen()
        {
            // Opens its own SQL Server Compact connection on the current file and counts rows with
            // plain SQL, without going through the entities. The table names are fixed literals
            // put into the query.
            using (var conn = new System.Data.SqlServerCe.SqlCeConnection(DbUtils.ActualConnectionString))
            {
                conn.Open();
                return string.Join(", ", new[] { "KostenGroep", "KostenPost", "KostenPeriode", "SettingFasering", "Fase",
                    "SettingFinancieel", "Inflatie", "SettingAlgemeen", "AlgInvoerItem", "AlgParticipant" }.Select(tabel =>
                {
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT COUNT(*) FROM " + tabel;
                    // ExecuteScalar returns the count as an object, and Convert.ToInt32 turns it
                    // into the number used in the text.
                    return tabel + " " + Convert.ToInt32(cmd.ExecuteScalar());
                }));
            }
        }

        [Fact]
        public void Verwijderen_NeemtAllesMeeWatEronderHangt()
        {
            Raming r = MaakRaming();

            // As TaskMuteerData.DeleteFromDb: the subgroup (no cascade on the self-reference), then the raming.
            Assert.True(r.Sub.Delete());
            Assert.True(r.Project.Delete());
            // Any non-zero count contains a digit from 1 to 9, and the table names contain no
            // digits. No match therefore means every listed table is empty after the two deletes.
            Assert.DoesNotMatch("[1-9]", Aantallen());
        }

        [Fact]
        public void MarkeerTreeAsNew_ZetRamingInAnderBestand()
        {
            // As FilemanagerRnbR's export: marked new in this file (which loads the whole tree), saved in another.
            Raming r = MaakRaming();
            // The counts are taken before the export. The other file starts from the same empty
            // template, so getting the same string there after the save shows that every row was
            // written.
            string aantallen = Aantallen();
            KostenGroepEntity project = new KostenGroepEntity(r.Project.KostenGroepId);
            project.MarkeerTreeAsNew();

            string ander = m_file + ".export.rnbR";
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RamingenTests).Assembly.Location), "File_Ramingen_Empty.rnbR"), ander);
            // From here on the static connection string points at the export file. The finally
            // block deletes that file, while Dispose still deletes m_file.
            DbUtils.ActualConnectionString = "data source=" + ander + ";";
            try
            {
                Assert.True(project.Save(true));
                // Equal strings mean the export produced exactly as many rows per table as the
                // original raming has.
                Assert.Equal(aantallen, Aantallen());
            }
            finally
            {
                File.Delete(ander);
            }
        }
    }
}
