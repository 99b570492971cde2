/*
 * Adapts DBManagerBase to the project data file in the same way as the kentallen manager. It
 * supplies schema version 11, one upgrade script per version, a probe query on KostenGroep,
 * ORMRAMING connection-string hooks and the SdfFileRamingen setting. VerifyAndUpdate stands apart
 * from these hooks. Given a project, it fills in a price-level year and a default inflation row
 * where the financial settings lack them, saves each change at once and reports what it did in a
 * message box.
 */
using System;

using ORMRAMING;
using ORMRAMING.DaoClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.HelperClasses;

using Tasks;

namespace RnB
{
    public class DBManagerRamingenFile : DBManagerBase<RnBsettingEntity>
    {
        protected override int PrescribedDbVersion { get { return 11; } }
        protected override string EmptyFilename { get { return RnBCommon.Common.EMPTY_RAMINGEN_FILE; } }
        protected override string FileOmschrijving { get { return "R&B Projecten"; } }

        /// <summary>
        /// Returns the script for reaching the given version, for versions 2 to 11; 4, 5 and 6
        /// return an empty script, while 1 and any other number throw ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetUpgradeCommandText(int upgradeToDBVersion)
        {
            switch (upgradeToDBVersion)
            {
                // Each AlgInvoerItem belongs to a SettingAlgemeen row; the cascade means deleting
                // or rekeying that row carries over to its items.
                case 2: return @"
                        CREATE TABLE AlgInvoerItem
                        (
	                        AlgInvoerItem_ID    uniqueidentifier            NOT NULL,
	                        SettingAlgemeen_ID  uniqueidentifier            NOT NULL,
	                        Sleutel             nvarchar(100)               NOT NULL,
	                        Waarde              ntext                       NOT NULL
                        )
                        ;
                        ALTER TABLE AlgInvoerItem ADD CONSTRAINT PK_AlgInvoerItem PRIMARY KEY (AlgInvoerItem_ID)
                        ;
                        ALTER TABLE AlgInvoerItem ADD CONSTRAINT FK_AlgInvoerItem_SettingAlgemeen FOREIGN KEY (SettingAlgemeen_ID) REFERENCES SettingAlgemeen (SettingAlgemeen_ID) ON UPDATE CASCADE ON DELETE CASCADE
                        ";
                // Same pattern for participants: a cascading foreign key to SettingAlgemeen, and
                // only Rol and Naam are required.
                case 3: return @"
                        CREATE TABLE AlgParticipant
                        (
							AlgParticipant_ID   uniqueidentifier	NOT NULL,
							SettingAlgemeen_ID	uniqueidentifier	NOT NULL,
							Rol					nvarchar(100)		NOT NULL,
							Naam				nvarchar(100)		NOT NULL,
							Cp					nvarchar(100)		NULL,
							Tel					nvarchar(30)		NULL,	
							Email				nvarchar(150)		NULL,	
							Adres				ntext				NULL,
							Referentiecode		ntext				NULL,
							Dossiernr			ntext				NULL
                        )
                        ;
                        ALTER TABLE AlgParticipant ADD CONSTRAINT PK_AlgParticipant PRIMARY KEY (AlgParticipant_ID)
                        ;
                        ALTER TABLE AlgParticipant ADD CONSTRAINT FK_AlgParticipant_SettingAlgemeen FOREIGN KEY (SettingAlgemeen_ID) REFERENCES SettingAlgemeen (SettingAlgemeen_ID) ON UPDATE CASCADE ON DELETE CASCADE
                        ";
                case 4: return "";
                case 5: return "";
                case 6: return "";
                // Saved is NOT NULL with DEFAULT 0 so existing rows can take the column; the three
                // kental columns on KostenPeriode are nullable and start empty on existing rows.
                case 7: return @"ALTER TABLE KostenPeriode ADD 
                                Saved           datetime            NOT NULL CONSTRAINT DF_KostenPeriode_saved DEFAULT 0,
                                Kental_ID       uniqueidentifier    NULL,
                                KentalInfo		ntext			    NULL,
                                KentalApplied   datetime            NULL
                             ;
                             ALTER TABLE KostenPost ADD 
                                Saved           datetime            NOT NULL CONSTRAINT DF_KostenPost_saved DEFAULT 0
                             ;
                             ALTER TABLE KostenGroep ADD 
                                Saved           datetime            NOT NULL CONSTRAINT DF_KostenGroep_saved DEFAULT 0
                             ";
                // Both new columns default to 0 on existing rows; VerifyAndUpdate treats a
                // JaarPrijspeil of 0 as unset.
                case 8: return @"ALTER TABLE KostenPeriode ADD 
                                NCWcalcResultType   int             NOT NULL DEFAULT 0
                             ;
                             ALTER TABLE SettingFinancieel ADD 
                                JaarPrijspeil       int             NOT NULL DEFAULT 0
                             ";
                // Replaces the single Inflatie column with a child table holding one percentage
                // per starting calendar year. The column is dropped without copying its values,
                // and the unique index allows at most one row per SettingFinancieel and
                // KalJaarVanaf.
                case 9: return @" 
                        ALTER TABLE SettingFinancieel DROP COLUMN Inflatie
                        ;
                        CREATE TABLE Inflatie
                        (
							Inflatie_ID                 uniqueidentifier	NOT NULL,
							SettingFinancieel_ID	    uniqueidentifier	NOT NULL,
							KalJaarVanaf			    int         		NOT NULL,
							InflatiePerc			    real       		    NOT NULL
                        )
                        ;
                        ALTER TABLE Inflatie ADD CONSTRAINT PK_Inflatie PRIMARY KEY (Inflatie_ID)
                        ;
                        ALTER TABLE Inflatie ADD CONSTRAINT FK_Inflatie_SettingFinancieel FOREIGN KEY (SettingFinancieel_ID) 
                                REFERENCES SettingFinancieel (SettingFinancieel_ID) ON UPDATE CASCADE ON DELETE CASCADE
                        ;
                        CREATE UNIQUE INDEX IX_Inflatie_UniqueJaar ON Inflatie (SettingFinancieel_ID, KalJaarVanaf)
                        ";
                // The enum values are written into the script as numbers, so renumbering
                // KostenGroepType changes what upgraded files contain. Existing groups default to
                // kostengroep, and former projects become projectEenvoudig. The
                // UPDATE must run before IsProject is dropped because it reads that column.
                case 10: return @"
                    ALTER TABLE KostenGroep ADD
	                    KostenGroepType     int         NOT NULL    
                            CONSTRAINT DF_KostenGroep_KostenGroepType DEFAULT "
                              + (int)(RnBCommon.enmKostenGroepType.kostengroep)
                              + @" ,
                        Geopend             datetime    NULL
                    ;
                    UPDATE KostenGroep SET KostenGroepType = " + (int) RnBCommon.enmKostenGroepType.projectEenvoudig + @" WHERE IsProject = 1
                    ;
                    ALTER TABLE KostenGroep DROP COLUMN IsProject
                    ";
                // Adds the same nullable PasswordHash column that the kentallen file adds to
                // KentalGroep at its version 5.
                case 11: return @"
                    ALTER TABLE KostenGroep ADD
                          PasswordHash      nvarchar(50)      NULL
                    ";
            }
            throw new ArgumentOutOfRangeException("upgradeToDBVersion");
        }

        /// <summary>
        /// Builds the query text only; it reads from KostenGroep, the table this file type is
        /// checked for.
        /// </summary>
        protected override void OnCheckIsCorrectDatafile(out string commandText)
        {
            commandText = @"SELECT TOP (1) * FROM KostenGroep";
        }

        /// <summary>
        /// Reads and writes the static ORMRAMING DbUtils value, shared by all code using that ORM
        /// layer.
        /// </summary>
        protected override string DbUtilsActualConnectionString
        {
            get
            {
                return ORMRAMING.HelperClasses.DbUtils.ActualConnectionString;
            }
            set
            {
                ORMRAMING.HelperClasses.DbUtils.ActualConnectionString = value;
            }
        }

        /// <summary>
        /// Passes the level to the ORMRAMING layer only; the kentallen manager sets its own layer
        /// separately.
        /// </summary>
        protected override void DbUtilsSetSqlServerCompatibilityLevel(SD.LLBLGen.Pro.ORMSupportClasses.SqlServerCompatibilityLevel level)
        {
            ORMRAMING.HelperClasses.DbUtils.SetSqlServerCompatibilityLevel(level);
        }

        protected override string AppSettingsKey { get { return "SdfFileRamingen"; } }

        /// <summary>
        /// Stores the path and saves the user settings at once, so it persists across runs.
        /// </summary>
        protected override void SaveSetting(string settingValue)
        {
            RnB.Properties.Settings.Default.SdfFileRamingen = settingValue;
            RnB.Properties.Settings.Default.Save();
        }

        protected override string GetSdfBestandsLocatie { get { return RnB.Properties.Settings.Default.SdfFileRamingen; } }

        /// <summary>
        /// Static counterparts of GetSdfBestandsLocatie and SaveSetting, backed by the same
        /// SdfFileRamingen setting.
        /// </summary>
        public static string GetSdfBestandsLocatieEx
        {
            get { return RnB.Properties.Settings.Default.SdfFileRamingen; }
        }

        public static void SaveSettingEx(string settingValue)
        {
            RnB.Properties.Settings.Default.SdfFileRamingen = settingValue;
            RnB.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Same check as the kentallen manager: the template path is the executable folder plus
        /// Resources plus EmptyFilename, and both sides are made absolute and lowercased before
        /// comparison.
        /// </summary>
        protected override bool IsDefaultFile(string file)
        {
            string exePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            Uri resUri = new Uri("pack://application:,,,/Resources/" + EmptyFilename);
            string std = System.IO.Path.Combine(exePath, resUri.AbsolutePath.Replace(@"/", @"\").Substring(1));
            return System.IO.Path.GetFullPath(std).ToLower() == System.IO.Path.GetFullPath(file).ToLower();
        }

        /// <summary>
        /// Works only on the first SettingFinancieel of the project. An empty collection makes the
        /// index throw, and that, like the non-project check, ends in the catch block's error box
        /// instead of reaching the caller.
        /// </summary>
        public static void VerifyAndUpdate(KostenGroepEntity project)
        {
            try
            {
                string mess = "";
                if (!project.IsProject) throw new Exception(project + " is geen project.");

                // s receives a string from each Save that this method does not read.
                string s;
                // A 0 here is the default given to existing rows by the version 8 upgrade; it is
                // replaced by DateTime.Now.Year.
                if (project.SettingFinancieel[0].JaarPrijspeil == 0)
                {
                    project.SettingFinancieel[0].JaarPrijspeil = DateTime.Now.Year;
                    // Each correction is saved right away, so the first one stays stored even if
                    // the inflation step later throws.
                    TaskMuteerData.Save(project.SettingFinancieel[0], true, out s);
                    mess += "- In verband met een database-update is een default jaar prijspeil ingesteld ("
                        + project.SettingFinancieel[0].JaarPrijspeil + "). Zie " + project.SettingFinancieel[0]
                        + ". Pas aan indien nodig.\n\n";
                }

                // A file upgraded through version 9 starts with no rows here; one row is added,
                // starting at INFLATIE_VERPLICHTJAAR with 2 percent.
                if (project.SettingFinancieel[0].Inflatie.Count == 0)
                {
                    InflatieEntity inf = TaskMuteerData.AddInflatie(project.SettingFinancieel[0]);
                    inf.KalJaarVanaf = RnBCommon.Common.INFLATIE_VERPLICHTJAAR;
                    inf.InflatiePerc = 2;
                    TaskMuteerData.Save(project.SettingFinancieel[0], true, out s);

                    mess += "- In verband met een database-update is een default inflatie-setting ingesteld. Zie "
                        +project.SettingFinancieel[0]+ ". Pas aan indien nodig.\n\n";
                }

                // The box appears only when at least one correction was made, listing each one as
                // its own paragraph.
                if (mess != "")
                    System.Windows.MessageBox.Show(mess, "Automatische datacorrectie",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                // Any failure, including the non-project check, is shown as an error box and
                // swallowed, so the caller cannot tell whether the data was corrected.
                System.Windows.MessageBox.Show(ex.Message, "Fout", 
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }


    }
}
