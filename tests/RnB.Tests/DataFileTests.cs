// Tests of the data-file management of RnB (DBManagerBase, DBManagerRamingenFile, DBManagerKentallenFile) and of
// the exchange-file copy that FilemanagerRnbBASE does through the data layer, on copies of the empty data files.
// Linking a file stops at the withheld password (RnBSecurity), so the steps behind it (the schema probe, AppVersionOK,
// DBVersionOK) are called by reflection with the part's DbUtils.ActualConnectionString pointed at the file directly.
// FilemanagerRnbBASE is a WPF window: its export, import and delete are done here as it does them, step by step.
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using RnBCommon;
using Tasks;
using Xunit;
using KentalGroepEntity = ORMKENTALLEN.EntityClasses.KentalGroepEntity;
using KostenGroepEntity = ORMRAMING.EntityClasses.KostenGroepEntity;

namespace RnB.Tests
{
    internal static class DataFile
    {
        public static string Kopie(string leeg)
        {
            string file = Path.Combine(Path.GetTempPath(), "datafile_" + Guid.NewGuid().ToString("N") + Path.GetExtension(leeg));
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DataFile).Assembly.Location), leeg), file);
            return file;
        }

        public static string Verbinding(string file) { return "data source=" + file + ";"; }

        public static string Sql(string file, string sql, params object[] waarden)
        {
            using (SqlCeConnection conn = new SqlCeConnection(Verbinding(file)))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                for (int i = 0; i < waarden.Length; i++) { cmd.Parameters.Add(new SqlCeParameter("@p" + i, waarden[i])); }
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        public static string Instelling(string file, string sleutel)
        {
            return Sql(file, "SELECT RnBValue FROM RnBSetting WHERE RnBKey = @p0", sleutel);
        }

        /// <summary>A private step of DBManagerBase (out arguments come back in args).</summary>
        public static object Stap(IDBManagerBase manager, string methode, params object[] args)
        {
            try { return manager.GetType().BaseType.GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>ConnectToDb refuses a missing file, the shipped empty file and (the withheld password) any other file.</summary>
        public static void Weigeringen(IDBManagerBase manager, string leeg, Func<string> verbinding)
        {
            // WPF registers the pack scheme at start; IsDefaultFile needs it.
            Assert.Equal("pack", System.IO.Packaging.PackUriHelper.UriSchemePack);
            string fout;
            Assert.False(manager.ConnectToDb(Path.Combine(Path.GetTempPath(), "bestaatniet" + Path.GetExtension(leeg)), out fout, true));
            Assert.Contains("niet gevonden", fout);

            // #3808: the empty file under Resources beside the program (here: the test runner; one class at a time).
            lock (typeof(DataFile))
            {
                string map = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources");
                string standaard = Path.Combine(Path.GetDirectoryName(map), @"Resources\" + leeg);
                bool nieuweMap = !Directory.Exists(map);
                Directory.CreateDirectory(map);
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DataFile).Assembly.Location), leeg), standaard, true);
                try
                {
                    Assert.False(manager.ConnectToDb(standaard, out fout, true));
                    Assert.Contains("niet toegestaan", fout);
                }
                finally
                {
                    File.Delete(standaard);
                    if (nieuweMap) { Directory.Delete(map); }
                }
            }

            // A right file: the password can't be decrypted with the withheld key; the link is left as it was.
            string voor = verbinding();
            string kopie = Kopie(leeg);
            Assert.Throws<CryptographicException>(() => manager.ConnectToDb(kopie, out fout, false));
            Assert.Equal(voor, verbinding());
            File.Delete(kopie);
        }
    }

    [Collection("ORMRAMING")]
    public class DataFileRamingenTests : IDisposable
    {
        private readonly string m_file = DataFile.Kopie("File_Ramingen_Empty.rnbR");
        private readonly DBManagerRamingenFile m_manager = new DBManagerRamingenFile();

        public DataFileRamingenTests()
        {
            ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
        }

        public void Dispose()
        {
            try { File.Delete(m_file); } catch (IOException) { }
        }

        private static string Aantallen(string file)
        {
            return DataFile.Sql(file, "SELECT (SELECT COUNT(*) FROM KostenGroep) || '/' || (SELECT COUNT(*) FROM KostenPost) || '/' || (SELECT COUNT(*) FROM KostenPeriode)"
                + " || '/' || (SELECT COUNT(*) FROM SettingFasering) || '/' || (SELECT COUNT(*) FROM Fase) || '/' || (SELECT COUNT(*) FROM SettingFinancieel)"
                + " || '/' || (SELECT COUNT(*) FROM Inflatie) || '/' || (SELECT COUNT(*) FROM SettingAlgemeen) || '/' || (SELECT COUNT(*) FROM AlgInvoerItem)");
        }

        [Fact]
        public void ConnectToDb_Weigeringen()
        {
            DataFile.Weigeringen(m_manager, "File_Ramingen_Empty.rnbR", () => ORMRAMING.HelperClasses.DbUtils.ActualConnectionString);
        }

        [Fact]
        public void DBVersionOK_WerktBestandVanVersie1Bij()
        {
            // The file at DBVersion 1: the upgrades 2..11 reverted, with a project, its settings and a period in it.
            DataFile.Sql(m_file, @"DROP TABLE AlgParticipant; DROP TABLE AlgInvoerItem; DROP TABLE Inflatie;
                ALTER TABLE SettingFinancieel DROP COLUMN JaarPrijspeil; ALTER TABLE SettingFinancieel ADD Inflatie real NOT NULL DEFAULT 0;
                ALTER TABLE KostenPeriode DROP COLUMN Saved, Kental_ID, KentalInfo, KentalApplied, NCWcalcResultType;
                ALTER TABLE KostenPost DROP COLUMN Saved; ALTER TABLE KostenGroep DROP COLUMN Saved, KostenGroepType, Geopend, PasswordHash;
                ALTER TABLE KostenGroep ADD IsProject bit NOT NULL DEFAULT 0;
                UPDATE RnBSetting SET RnBValue = '1' WHERE RnBKey = 'DBVersion'; UPDATE RnBSetting SET RnBValue = '0.1.0' WHERE RnBKey = 'MinAppVersion'");
            Guid project = Guid.NewGuid(), post = Guid.NewGuid();
            DataFile.Sql(m_file, "INSERT INTO KostenGroep (KostenGroep_ID, IsProject, Naam) VALUES (@p0, 1, 'Oud')", project);
            DataFile.Sql(m_file, "INSERT INTO SettingFinancieel (SettingFinancieel_ID, Rente, AanvangsjaarNCWcalc, KostenGroep_ID, Inflatie) VALUES (@p0, 0.05, 2030, @p1, 2.5)", Guid.NewGuid(), project);
            DataFile.Sql(m_file, "INSERT INTO KostenPost (KostenPost_ID, KostenGroep_ID, Naam, SortNr, KostenpostType) VALUES (@p0, @p1, 'Maaien', 0, 0)", post, project);
            DataFile.Sql(m_file, "INSERT INTO KostenPeriode (KostenPeriode_ID, KostenPost_ID, StartjaarType, EindJaarType, FreqType, BedragType) VALUES (@p0, @p1, 1, 1, 3, 3)", Guid.NewGuid(), post);

            Assert.True((bool)DataFile.Stap(m_manager, "DBVersionOK"));

            Version v = typeof(DBManagerRamingenFile).Assembly.GetName().Version;
            Assert.Equal("11", DataFile.Instelling(m_file, "DBVersion"));
            Assert.Equal(v.Major + "." + v.Minor + "." + v.Build, DataFile.Instelling(m_file, "MinAppVersion"));
            KostenGroepEntity raming = new KostenGroepEntity(project);
            Assert.Equal((int)enmKostenGroepType.projectEenvoudig, raming.KostenGroepType);
            Assert.Equal(new DateTime(1900, 1, 1), raming.KostenPost[0].KostenPeriode[0].Saved);
            // Left for DBManagerRamingenFile.VerifyAndUpdate when the raming is opened (no price level, no inflation rows).
            Assert.Equal(0, raming.SettingFinancieel[0].JaarPrijspeil);
            Assert.Empty(raming.SettingFinancieel[0].Inflatie);
        }

        [Fact]
        public void DBVersionOK_MislukteUpgradeWordtTeruggedraaid()
        {
            // Upgrade 8 adds NCWcalcResultType, then fails on JaarPrijspeil, which is there already.
            DataFile.Sql(m_file, "ALTER TABLE KostenPeriode DROP COLUMN NCWcalcResultType; UPDATE RnBSetting SET RnBValue = '7' WHERE RnBKey = 'DBVersion'");
            Exception ex = Assert.Throws<RnBExceptionOverig>(() => DataFile.Stap(m_manager, "DBVersionOK"));
            Assert.Contains("Fout bij actualiseren", ex.Message);
            Assert.Equal("7", DataFile.Instelling(m_file, "DBVersion"));
            Assert.Equal("0", DataFile.Sql(m_file, "SELECT COUNT(*) FROM pragma_table_info('KostenPeriode') WHERE name = 'NCWcalcResultType'"));

            DataFile.Sql(m_file, "UPDATE RnBSetting SET RnBValue = '12' WHERE RnBKey = 'DBVersion'");
            ex = Assert.Throws<RnBExceptionOverig>(() => DataFile.Stap(m_manager, "DBVersionOK"));
            Assert.Contains("hoger", ex.Message);
        }

        [Fact]
        public void Raming_NaarUitwisselbestandVerwijderdEnTeruggehaald()
        {
            // FilemanagerRnbR.AddEntity without its dialog, then a subgroup with a period in a phase of the raming.
            KostenGroepEntity r = TaskMuteerData.AddKostenGroep(null, "Stort", enmKostenGroepType.projectComplex, 2020);
            ORMRAMING.EntityClasses.FaseEntity fase = TaskMuteerData.AddFase(r.SettingFasering[0], "actief");
            fase.Duur = 5;
            TaskMuteerData.AddAlgInvoerItem(r.SettingAlgemeen[0], "Locatie").Waarde = "Noord";
            ORMRAMING.EntityClasses.KostenPostEntity post = TaskMuteerData.AddKostenpost(TaskMuteerData.AddKostenGroep(r, "Sub", enmKostenGroepType.kostengroep, null), "Controle", enmKostenpostType.standaardPost);
            TaskMuteerData.KostenpostSetGefaseerd(post);
            TaskMuteerData.AddKostenperiodeGefaseerd(post, fase).BedragEuro = 100m;
            string fout;
            Assert.True(TaskMuteerData.Save(r, true, out fout), fout);
            string aantallen = Aantallen(m_file);
            string uitwissel = DataFile.Kopie("File_Ramingen_Empty.rnbR");
            try
            {
                // ExportEntity: marked new in the data file (this loads the tree), saved in the exchange file.
                KostenGroepEntity entity = new KostenGroepEntity(r.KostenGroepId);
                entity.MarkeerTreeAsNew();
                ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(uitwissel);
                Assert.True(TaskMuteerData.Save(entity, true, out fout), fout);
                ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
                Assert.Equal(aantallen, Aantallen(uitwissel));

                // DeleteEntity: the raming and all under it leave the data file.
                Assert.True(TaskMuteerData.DeleteAndRemoveItemFromCollection(null, new KostenGroepEntity(r.KostenGroepId), out fout), fout);
                Assert.DoesNotMatch("[1-9]", Aantallen(m_file));

                // ImportEntity: marked new while the exchange file is linked, saved in the data file.
                ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(uitwissel);
                entity = new KostenGroepEntity(r.KostenGroepId);
                entity.MarkeerTreeAsNew();
                ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
                Assert.True(TaskMuteerData.Save(entity, true, out fout), fout);
                Assert.Equal(aantallen, Aantallen(m_file));
            }
            finally
            {
                File.Delete(uitwissel);
            }
        }
    }

    [Collection("ORMKENTALLEN")]
    public class DataFileKentallenTests : IDisposable
    {
        private readonly string m_file = DataFile.Kopie("File_Kentallen_Empty.rnbK");
        private readonly DBManagerKentallenFile m_manager = new DBManagerKentallenFile();

        public DataFileKentallenTests()
        {
            ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
        }

        public void Dispose()
        {
            try { File.Delete(m_file); } catch (IOException) { }
        }

        private static string Aantallen(string file)
        {
            return DataFile.Sql(file, "SELECT (SELECT COUNT(*) FROM KentalGroep) || '/' || (SELECT COUNT(*) FROM Kental)");
        }

        [Fact]
        public void ConnectToDb_Weigeringen()
        {
            DataFile.Weigeringen(m_manager, "File_Kentallen_Empty.rnbK", () => ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString);

            // The schema probe behind the password: a ramingen file is not a kentallen file.
            string ramingen = DataFile.Kopie("File_Ramingen_Empty.rnbR");
            ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(ramingen);
            object[] args = { null };
            Assert.False((bool)DataFile.Stap(m_manager, "IsCorrectDatafile", args));
            Assert.Contains("KentalGroep", (string)args[0]);
            File.Delete(ramingen);
        }

        [Fact]
        public void DBVersionOK_WerktBestandVanVersie0BijEnAppVersionOK()
        {
            // The file at DBVersion 0: the upgrades 1..5 reverted, with a list and a group in it.
            DataFile.Sql(m_file, @"ALTER TABLE KentalGroep DROP COLUMN Saved, JaarPrijspeil, Bron, PasswordHash;
                ALTER TABLE Kental DROP COLUMN Saved, Omstandigheden, Bron; UPDATE RnBSetting SET RnBValue = '0' WHERE RnBKey = 'DBVersion'");
            Guid lijst = Guid.NewGuid(), groep = Guid.NewGuid();
            DataFile.Sql(m_file, "INSERT INTO KentalGroep (KentalGroep_ID, Naam, IsProject) VALUES (@p0, 'Lijst', 1)", lijst);
            DataFile.Sql(m_file, "INSERT INTO KentalGroep (KentalGroep_ID, Naam, KentalGroepParent_ID) VALUES (@p0, 'Groep', @p1)", groep, lijst);

            Assert.True((bool)DataFile.Stap(m_manager, "DBVersionOK"));

            Assert.Equal("5", DataFile.Instelling(m_file, "DBVersion"));
            Assert.Equal(2009, new KentalGroepEntity(lijst).JaarPrijspeil);
            Assert.Null(new KentalGroepEntity(groep).JaarPrijspeil);

            // MinAppVersion is now this build's Major.Minor.Build: an older program is refused.
            Version v = typeof(DBManagerKentallenFile).Assembly.GetName().Version;
            Assert.True((bool)DataFile.Stap(m_manager, "AppVersionOK", v, null));
            Assert.False((bool)DataFile.Stap(m_manager, "AppVersionOK", new Version(v.Major - 1, 99, 99), null));
        }

        [Fact]
        public void Kentallenlijst_NaarUitwisselbestandVerwijderdEnTeruggehaald()
        {
            // FilemanagerRnbK.AddEntity, then a group with a kental.
            KentalGroepEntity lijst = TaskMuteerData.AddKentalGroep(null, "Nieuwe basiskentallenlijst");
            TaskMuteerData.AddKental(TaskMuteerData.AddKentalGroep(lijst, "Groep"), "Maaien");
            string fout;
            Assert.True(TaskMuteerData.Save(lijst, true, out fout), fout);
            string uitwissel = DataFile.Kopie("File_Kentallen_Empty.rnbK");
            try
            {
                // ExportEntity, DeleteEntity and ImportEntity as for a raming.
                KentalGroepEntity entity = new KentalGroepEntity(lijst.KentalGroepId);
                entity.MarkeerTreeAsNew();
                ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(uitwissel);
                Assert.True(TaskMuteerData.Save(entity, true, out fout), fout);
                ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
                Assert.Equal("2/1", Aantallen(uitwissel));

                Assert.True(TaskMuteerData.DeleteAndRemoveItemFromCollection(null, new KentalGroepEntity(lijst.KentalGroepId), out fout), fout);
                Assert.Equal("0/0", Aantallen(m_file));

                ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(uitwissel);
                entity = new KentalGroepEntity(lijst.KentalGroepId);
                entity.MarkeerTreeAsNew();
                ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = DataFile.Verbinding(m_file);
                Assert.True(TaskMuteerData.Save(entity, true, out fout), fout);
                Assert.Equal("2/1", Aantallen(m_file));
            }
            finally
            {
                File.Delete(uitwissel);
            }
        }
    }
}
