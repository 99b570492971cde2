/*
 * Adapts DBManagerBase to the kentallen data file. It supplies schema version 5, the SQL for each
 * upgrade step, a probe query on KentalGroep, the ORMKENTALLEN connection-string hooks and the
 * user setting that stores the file path. IsDefaultFile tells whether a path points at the empty
 * template file beside the executable.
 */
using System;

using ORMKENTALLEN;
using ORMKENTALLEN.DaoClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.HelperClasses;

namespace RnB
{
    public class DBManagerKentallenFile : DBManagerBase<ORMKENTALLEN.EntityClasses.RnBsettingEntity>
    {
        protected override int PrescribedDbVersion { get { return 5; } }
        protected override string EmptyFilename { get { return RnBCommon.Common.EMPTY_KENTALLEN_FILE; } }
        protected override string FileOmschrijving { get { return "R&B Basiskentallen"; } }

        /// <summary>
        /// Returns the script for reaching the given version; version 1 has an empty script and any
        /// number outside 1 to 5 throws ArgumentOutOfRangeException.
        /// </summary>
        protected override string GetUpgradeCommandText(int upgradeToDBVersion)
        {
            switch (upgradeToDBVersion)
            {
                case 1: return "";
                // The new NOT NULL Saved columns carry DEFAULT 0 so rows already in the tables get
                // a value when the column is added.
                case 2: return @"ALTER TABLE Kental ADD 
                                Saved               datetime        NOT NULL CONSTRAINT DF_Kental_saved DEFAULT 0
                             ;
                             ALTER TABLE KentalGroep ADD 
                                Saved               datetime        NOT NULL CONSTRAINT DF_KentalGroep_saved DEFAULT 0
                             ";
                // Only KentalGroep rows with IsProject = 1 get JaarPrijspeil 2009; the rest keep
                // NULL.
                case 3: return @"ALTER TABLE KentalGroep ADD
	                            JaarPrijspeil       int             NULL 
                            ;
                            ALTER TABLE Kental ADD	        
                                Omstandigheden      ntext           NULL
                            ;
                            UPDATE KentalGroep SET JaarPrijspeil = 2009 WHERE IsProject = 1
                            ";
                case 4: return @"ALTER TABLE Kental ADD
	                            Bron            nvarchar(50)        NULL
                            ;
                            ALTER TABLE KentalGroep ADD 
                                Bron            nvarchar(50)        NULL
                            ";
                case 5: return @"
                    ALTER TABLE KentalGroep ADD
                          PasswordHash      nvarchar(50)         NULL
                    ";
            }
            throw new ArgumentOutOfRangeException("upgradeToDBVersion");
        }

        /// <summary>
        /// Builds the query text only; it reads from KentalGroep, so it can only succeed against a
        /// file holding that table.
        /// </summary>
        protected override void OnCheckIsCorrectDatafile(out string commandText)
        {
            commandText = @"SELECT TOP (1) * FROM KentalGroep";
        }

        /// <summary>
        /// Reads and writes the static ORMKENTALLEN DbUtils value, so the string is shared by all
        /// code using that ORM layer.
        /// </summary>
        protected override string DbUtilsActualConnectionString
        {
            get
            {
                return ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString;
            }
            set
            {
                ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = value;
            }
        }

        protected override void DbUtilsSetSqlServerCompatibilityLevel(SD.LLBLGen.Pro.ORMSupportClasses.SqlServerCompatibilityLevel level)
        {
            ORMKENTALLEN.HelperClasses.DbUtils.SetSqlServerCompatibilityLevel(level);
        }
        
        protected override string AppSettingsKey { get { return "SdfFileKentallen"; } }

        protected override void SaveSetting(string settingValue)
        {
            RnB.Properties.Settings.Default.SdfFileKentallen = settingValue;
            RnB.Properties.Settings.Default.Save();
        }

        protected override string GetSdfBestandsLocatie { get { return RnB.Properties.Settings.Default.SdfFileKentallen; } }

        /// <summary>
        /// Static counterpart of GetSdfBestandsLocatie, backed by the same SdfFileKentallen setting
        /// and usable without an instance.
        /// </summary>
        public static string GetSdfBestandsLocatieEx
        {
            get { return RnB.Properties.Settings.Default.SdfFileKentallen; }
        }

        public static void SaveSettingEx(string settingValue)
        {
            RnB.Properties.Settings.Default.SdfFileKentallen = settingValue;
            RnB.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Builds the template path from a pack URI: for an EmptyFilename of a.sdf, AbsolutePath is
        /// /Resources/a.sdf, which becomes Resources\a.sdf under the executable folder. Both paths
        /// go through GetFullPath and ToLower, so relative paths and letter case do not affect the
        /// match.
        /// </summary>
        protected override bool IsDefaultFile(string file)
        {
            string exePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            Uri resUri = new Uri("pack://application:,,,/Resources/" + EmptyFilename);
            string std = System.IO.Path.Combine(exePath, resUri.AbsolutePath.Replace(@"/", @"\").Substring(1));
            return System.IO.Path.GetFullPath(std).ToLower() == System.IO.Path.GetFullPath(file).ToLower();
        }



    }
}
