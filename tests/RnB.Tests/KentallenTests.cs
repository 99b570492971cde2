// Tests of the kentallen data layer (ORMKENTALLEN) on a copy of the empty .rnbK file.
using System;
using System.Data.SqlServerCe;
using System.IO;
using ORMKENTALLEN.CollectionClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.HelperClasses;
using RnBCommon;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Xunit;

namespace RnB.Tests
{
    /// <summary>ORMKENTALLEN.HelperClasses.DbUtils is static: every test class that uses it is in this collection.</summary>
    [CollectionDefinition("ORMKENTALLEN")]
    public class OrmKentallenCollection { }

    /// <summary>
    /// Shares the collection with DataFileKentallenTests, because both set the static
    /// DbUtils.ActualConnectionString and must not run in parallel.
    /// </summary>
    [Collection("ORMKENTALLEN")]
    public class KentallenTests : IDisposable
    {
        private readonly string m_file;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test works on its own fresh copy.
        /// Setting the connection string here points every entity fetch and save in the test at
        /// that copy.
        /// </summary>
        public KentallenTests()
        {
            m_file = KopieLeegBestand();
            DbUtils.ActualConnectionString = "data source=" + m_file + ";";
        }

        public void Dispose()
        {
            // An IOException, such as the file still being in use, leaves the copy in the temp
            // folder instead of failing the test.
            try { File.Delete(m_file); } catch (IOException) { }
        }

        /// <summary>
        /// Copies the empty kentallen file from beside the test assembly to a unique temp name, so
        /// no test changes the shipped file or another test's copy.
        /// </summary>
        private static string KopieLeegBestand()
        {
            string dir = Path.GetDirectoryName(typeof(KentallenTests).Assembly.Location);
            string file = Path.Combine(Path.GetTempPath(), "kentallen_" + Guid.NewGuid().ToString("N") + ".rnbK");
            File.Copy(Path.Combine(dir, "File_Kentallen_Empty.rnbK"), file);
            return file;
        }

        /// <summary>
        /// A group without a parent is a list (IsProject). A subgroup is only added to its parent's
        /// children, and nothing is saved here.
        /// </summary>
        private static KentalGroepEntity NieuweGroep(KentalGroepEntity parent, string naam, int sortNr)
        {
            KentalGroepEntity groep = new KentalGroepEntity { KentalGroepId = Guid.NewGuid(), Naam = naam, SortNr = sortNr, Saved = DateTime.Now };
            groep.IsProject = parent == null;
            if (parent != null) { parent.KentalGroepChildren.Add(groep); }
            return groep;
        }

        private static KentalEntity NieuwKental(KentalGroepEntity groep, string naam, int sortNr)
        {
            // AddNew puts the kental into the group's collection, so a recursive save of the list
            // also inserts it.
            KentalEntity kental = groep.Kental.AddNew();
            kental.KentalId = Guid.NewGuid();
            kental.Naam = naam;
            kental.SortNr = sortNr;
            kental.Saved = DateTime.Now;
            return kental;
        }

        /// <summary>List "Lijst" (prijspeil 2010) > group "Groep" with kentallen B (SortNr 1) and A (SortNr 0); saved in one go.</summary>
        private static KentalGroepEntity MaakLijst(out KentalGroepEntity groep, out KentalEntity kentalB)
        {
            KentalGroepEntity lijst = NieuweGroep(null, "Lijst", 0);
            lijst.JaarPrijspeil = 2010;
            groep = NieuweGroep(lijst, "Groep", 0);
            kentalB = NieuwKental(groep, "B", 1);
            kentalB.HasKostenPerKeerMin = true;
            kentalB.BedragTypeMin = (int)enmBedragType.pereenheid;
            kentalB.BedragEuroMin = 12.5m;
            kentalB.BedragAantalMin = 2.5f;
            kentalB.BedragEenheidMin = "m2";
            kentalB.FreqValueMin = 4;
            NieuwKental(groep, "A", 0);
            // Save(true) saves recursively, writing the list, the group and both kentallen in one
            // call.
            Assert.True(lijst.Save(true));
            return lijst;
        }

        private static KentalGroepCollection HaalLijsten()
        {
            // As FilemanagerRnbK: the lists are the project groups without parent.
            KentalGroepCollection lijsten = new KentalGroepCollection();
            // Lists are the rows with IsProject true and a null parent. Both predicates must hold,
            // because a subgroup has IsProject false and a parent.
            IPredicateExpression filter = new PredicateExpression(KentalGroepFields.IsProject == true);
            filter.Add(new FieldCompareNullPredicate(KentalGroepFields.KentalGroepParentId));
            lijsten.GetMulti(filter);
            return lijsten;
        }

        [Fact]
        public void LijstOpslaanEnLazyTeruglezen()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            MaakLijst(out groep, out kentalB);

            KentalGroepCollection lijsten = HaalLijsten();
            Assert.Single(lijsten);
            KentalGroepEntity lijst = lijsten[0];
            Assert.Equal(2010, lijst.JaarPrijspeil);
            Assert.Single(lijst.KentalGroepChildren);
            // GetKental searches the list's tree by id and returns null for an id that is not in
            // it, as the last assertion shows.
            KentalEntity b = lijst.GetKental(kentalB.KentalId);
            Assert.Equal(12.5m, b.BedragEuroMin);
            Assert.Equal(2.5f, b.BedragAantalMin);
            Assert.Equal("m2", b.BedragEenheidMin);
            Assert.True(b.HasKostenPerKeerMin);
            // StartjaarMin was never set, so it reads back as null.
            Assert.Null(b.StartjaarMin);
            Assert.Null(lijst.GetKental(Guid.NewGuid()));

            // A kental fetched alone finds its group, list and path through lazy m:1 loading.
            KentalEntity los = new KentalEntity(kentalB.KentalId);
            Assert.Equal("Groep", los.KentalGroep.Naam);
            Assert.Equal(lijst.KentalGroepId, los.GetProject().KentalGroepId);
            Assert.Equal("Lijst > Groep", los.GetPath());
            Assert.Equal("Kentalgroep", los.KentalGroep.UserFriendlyTypeName);
        }

        [Fact]
        public void WijzigenEnSorteren()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            MaakLijst(out groep, out kentalB);
            kentalB.Naam = "B2";
            // SortNr -1 sorts below A's 0, which makes B2 first after SortOnSortNr.
            kentalB.SortNr = -1;
            Assert.True(kentalB.Save());

            KentalGroepEntity terug = new KentalGroepEntity(groep.KentalGroepId);
            terug.Kental.SortOnSortNr();
            Assert.Equal(new[] { "B2", "A" }, new[] { terug.Kental[0].Naam, terug.Kental[1].Naam });
        }

        [Fact]
        public void KlonenInAndereLijst()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            MaakLijst(out groep, out kentalB);
            KentalGroepEntity doel = NieuweGroep(null, "Doel", 1);
            Assert.True(doel.Save());

            // As the tree does: what is cloned was read from the file.
            KentalGroepEntity kloon = new KentalGroepEntity(groep.KentalGroepId).GetClone(doel, true, true);
            Assert.True(doel.Save(true));

            KentalGroepEntity terug = new KentalGroepEntity(kloon.KentalGroepId);
            Assert.Equal("Groep (kopie)", terug.Naam);
            Assert.Equal(doel.KentalGroepId, terug.KentalGroepParentId);
            Assert.Equal(2, terug.Kental.Count);
            // The cloned kentallen have new ids, and the source group keeps its own two.
            Assert.DoesNotContain(terug.Kental, k => k.KentalId == kentalB.KentalId);
            Assert.Equal(2, new KentalGroepEntity(groep.KentalGroepId).Kental.Count);
        }

        [Fact]
        public void VerwijderenMetSubgroepenEnKentallen()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            KentalGroepEntity lijst = MaakLijst(out groep, out kentalB);
            NieuwKental(NieuweGroep(groep, "Sub", 0), "C", 0);
            Assert.True(lijst.Save(true));

            // Deletes from a freshly fetched list, which must remove every subgroup and kental.
            // GetMulti(null) below reads all rows of each table.
            new KentalGroepEntity(lijst.KentalGroepId).DeleteCascadingRecursive();

            KentalGroepCollection groepen = new KentalGroepCollection();
            groepen.GetMulti(null);
            KentalCollection kentallen = new KentalCollection();
            kentallen.GetMulti(null);
            Assert.Empty(groepen);
            Assert.Empty(kentallen);
        }

        [Fact]
        public void MarkeerTreeAsNewZetLijstInAnderBestand()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            KentalGroepEntity lijst = MaakLijst(out groep, out kentalB);
            // As FilemanagerRnbK importing a list: the whole tree, read here, is saved into the other file.
            KentalGroepEntity bron = HaalLijsten()[0];
            // Marking the tree as new makes Save insert every row rather than update rows that do
            // not exist in the other file.
            bron.MarkeerTreeAsNew();
            string ander = KopieLeegBestand();
            try
            {
                DbUtils.ActualConnectionString = "data source=" + ander + ";";
                Assert.True(bron.Save(true));
                // Fetching through the other file's connection proves that the kental, its group
                // and the list all arrived there.
                Assert.Equal("Lijst > Groep", new KentalEntity(kentalB.KentalId).GetPath());
            }
            finally
            {
                // Restores the copy's connection before the other file is deleted, so later calls
                // go back to m_file.
                DbUtils.ActualConnectionString = "data source=" + m_file + ";";
                File.Delete(ander);
            }
        }

        [Fact]
        public void VergrendeldeLijstGeldtVoorAlleGroepen()
        {
            KentalGroepEntity lijst = NieuweGroep(null, "Lijst", 0);
            KentalGroepEntity sub = NieuweGroep(NieuweGroep(lijst, "Groep", 0), "Sub", 0);
            Assert.False(sub.IsVergrendeld);

            // A hash on the list locks every group beneath it.
            lijst.PasswordHash = Common.GetMD5string("geheim");
            Assert.True(sub.IsVergrendeld);
            Assert.True(lijst.IsVergrendeld);

            lijst.SessieOntgrendeld = true;
            Assert.False(sub.IsVergrendeld);
            // Unlocking a subgroup does not unlock the list: the lock is the list's.
            lijst.SessieOntgrendeld = false;
            sub.SessieOntgrendeld = true;
            // Unlocking only the subgroup leaves it locked, since its lock is the list's.
            Assert.True(sub.IsVergrendeld);
        }

        [Fact]
        public void DubbeleSleutelGeeft25016()
        {
            KentalGroepEntity groep; KentalEntity kentalB;
            MaakLijst(out groep, out kentalB);
            // Without a new id the clone's insert reuses the primary key of the source.
            KentalEntity gelezen = new KentalEntity(kentalB.KentalId);
            // GetClone(false, false) keeps the source's KentalId, so the insert collides with the
            // saved row.
            Exception ex = Assert.ThrowsAny<Exception>(() => gelezen.GetClone(false, false).Save());
            // The SqlCe error may come directly or wrapped in another exception, so the inner one
            // is checked when the outer one is not a SqlCeException.
            SqlCeException sqlCe = (ex as SqlCeException) ?? (SqlCeException)ex.InnerException;
            Assert.Equal(25016, sqlCe.NativeError);
        }

        [Fact]
        public void InstellingenVanHetLegeBestand()
        {
            // As DBManagerBase: the setting is made by reflection with its key.
            IRnBSetting versie = (IRnBSetting)Activator.CreateInstance(typeof(RnBsettingEntity), new object[] { "DBVersion" });
            IRnBSetting minApp = (IRnBSetting)Activator.CreateInstance(typeof(RnBsettingEntity), new object[] { "MinAppVersion" });
            Assert.Equal("5", versie.RnBvalue);
            Assert.Equal("1.0.0", minApp.RnBvalue);
        }

        [Fact]
        public void GemiddeldeFrequentieVolgensOpgeslagenTypen()
        {
            // The stored numbers of UC_DetailBasiskental: 3 = keer per jaar, 2 = eens per n jaar, 1 = eenmalig.
            KentalEntity k = new KentalEntity { HasFrequentieMin = true, FreqTypeMin = 3, FreqValueMin = 4, HasFrequentieMax = true, FreqTypeMax = 2, FreqValueMax = 2 };
            enmFreqType type; int? waarde;
            // Minimum 3/4 with maximum 2/2 gives the mean frequency keerperjaar 2.
            k.GetMeanFreq(out type, out waarde);
            Assert.Equal(enmFreqType.keerperjaar, type);
            Assert.Equal(2, waarde);

            // Once the minimum is eenmalig, the mean is eenmalig and has no value.
            k.FreqTypeMin = 1;
            k.GetMeanFreq(out type, out waarde);
            Assert.Equal(enmFreqType.eenmalig, type);
            Assert.Null(waarde);
        }
    }
}
