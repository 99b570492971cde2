/*
 * Connects the application to a SQL Server Compact data file and accepts the file only after it
 * passes a chain of checks. ConnectToDb confirms the file exists and is not the default resource
 * file, points DbUtilsActualConnectionString at it with platform-default encryption, and runs a
 * probe command supplied by the subclass. It then compares this assembly's version with the file's
 * stored MinAppVersion and upgrades the schema one step at a time up to PrescribedDbVersion. If
 * the probe or the app-version check returns false, or the upgrade throws, the previous connection
 * string is put back. On success the file is compacted into ppc2003-compatibility encryption, and
 * the path is saved if requested.
 */
using System;
using System.Data.SqlServerCe;
using RnBCommon;
using System.Data;
using System.Reflection;
using System.IO;

namespace RnB
{
    /// <summary>
    /// Besides implementing IRnBSetting, TrnbSetting needs a public constructor taking one string
    /// key, because AppVersionOK and DBVersionOK create it through Activator.CreateInstance with
    /// the key name.
    /// </summary>
    public abstract class DBManagerBase<TrnbSetting> : IDBManagerBase where TrnbSetting : IRnBSetting
    {
        /// <summary>
        /// Member names are turned into RnBKey values with ToString(), both when reading settings
        /// and in UpdateDbCore's UPDATE statements, so renaming a member changes which row is used.
        /// </summary>
        public enum enmRnBSetting
        {
            MinAppVersion,
            DBVersion
        }

        /// <summary>
        /// Target schema version. DBVersionOK upgrades the file one version at a time until its
        /// stored DBVersion equals this value.
        /// </summary>
        protected abstract int PrescribedDbVersion { get; }

        /// <summary>
        /// Returns the statements that bring the schema to the given version; an empty string means
        /// no statements. UpdateDbCore splits the text on every ';', so no statement may contain a
        /// semicolon of its own.
        /// </summary>
        protected abstract string GetUpgradeCommandText(int upgradeToDBVersion);

        protected abstract void DbUtilsSetSqlServerCompatibilityLevel(SD.LLBLGen.Pro.ORMSupportClasses.SqlServerCompatibilityLevel level);

        protected abstract string DbUtilsActualConnectionString { get; set; }

        /// <summary>
        /// Supplies the command that IsCorrectDatafile executes. Any exception when opening the
        /// file or running this command marks the file as unusable.
        /// </summary>
        protected abstract void OnCheckIsCorrectDatafile(out string commandText);

        protected abstract string AppSettingsKey { get; }

        /// <summary>
        /// Uses the configured location. CheckForFile rejects a location that is empty, has the
        /// wrong extension or does not exist, and then saveSetting is passed as true so the path is
        /// stored again.
        /// </summary>
        public bool ConnectToDb(out string error)
        {
            if (!CheckForFile(out error))
            {
                return false;
            }
            else
            {
                return ConnectToDb(CurrentAppSettingsLocation, out error, true);
            }
        }

        /// <summary>
        /// Problems the user can fix come back as false plus a Dutch message. A stored DBVersion
        /// above PrescribedDbVersion, or a failed upgrade, is thrown as RnBExceptionOverig instead.
        /// </summary>
        public bool ConnectToDb(string dbFile, out string error, bool saveSetting)
        {
            error = "";
            // This version is compared with the MinAppVersion setting stored in the data file.
            Assembly a = Assembly.GetExecutingAssembly();
            Version ver = a.GetName().Version;

            if (!File.Exists(dbFile))
            {
                error = "'" + FileOmschrijving + "' bestand " + dbFile + " is niet gevonden";
                return false;
            }

            //#3808: Uitsluiten dat het standaard resource-bestand wordt gebruikt.
            if (IsDefaultFile(dbFile))
            {
                error = "Verbinden aan '" + FileOmschrijving + "' bestand " + dbFile + " is niet toegestaan."
                    + " Dit is het standaard resource-bestand. Plaats uw bestand op een andere locatie.";
                return false;
            }

            // Kept so that a rejected file leaves the caller's existing connection in place.
            string backupConnectionString = DbUtilsActualConnectionString;
            //First, restore the compatibility level after a compaction.
            //Please refer to the PocketPC reference guide. http://go.microsoft.com/fwlink/?LinkID=25366
            DbUtilsSetSqlServerCompatibilityLevel(SD.LLBLGen.Pro.ORMSupportClasses.SqlServerCompatibilityLevel.SqlServerCE35);

            // The probe, the version reads and the upgrades all run through this connection
            // string.
            DbUtilsActualConnectionString = "data source=" + dbFile
                + ";password=" + RnBSecurity.Decrypt("Orj+6JHdHuIZNiFVO0HtpL==")
                + ";encryption mode=platform default;"
                ;

            string errorMessage = "";
            if (!IsCorrectDatafile(out errorMessage))
            {
                error = "Bestand  " + dbFile
                    + " voor '" + FileOmschrijving
                    + "' kon niet worden geopend of bevat niet het verwachte database-schema (kentallen/ramingen).";
                if (errorMessage != "")
                {
                    // The password is replaced by "xxxxx" before the connection string is shown in
                    // the message.
                    error = error
                        + System.Environment.NewLine
                        + "Error bij connectie: " + errorMessage
                        + System.Environment.NewLine + System.Environment.NewLine
                        + "connectiestring: " + DbUtilsActualConnectionString.Replace(RnBSecurity.Decrypt("Orj+6JHdHuIZNiFVO0HtpL=="), "xxxxx");
                }
                DbUtilsActualConnectionString = backupConnectionString;
                return false;
            }


            string appVersionRequiredByDb;
            if (!AppVersionOK(ver, out appVersionRequiredByDb))
            {
                DbUtilsActualConnectionString = backupConnectionString;
                // Split returns a string[], which is passed as the params array, so its first
                // three parts fill {0}-{2}. For example, "2.1.5" is shown as 2.1.5.
                error = string.Format("De database '" + FileOmschrijving + "' kan niet gekoppeld worden aan deze applicatie. Ten minste applicatieversie {0}.{1}.{2} is vereist."
                    , appVersionRequiredByDb.Split('.'));
                return false;
            }



            // DBVersionOK returns true or throws, so compaction and saving run only on a schema at
            // the prescribed version. An exception here restores the previous connection string first.
            bool dbVersionOK;
            try
            {
                dbVersionOK = DBVersionOK();
            }
            catch
            {
                DbUtilsActualConnectionString = backupConnectionString;
                throw;
            }
            if (dbVersionOK)
            {
                // The file is compacted only after the schema has been confirmed at the prescribed
                // version.
                CompactAndConvertEncryptionMode(dbFile);
                if (saveSetting)
                {
                    SaveSetting(dbFile);
                }
            }
            return true;
        }

        protected virtual string DefaultFileExtension
        {
            get
            {
                // Takes the text after the first '.', so an EmptyFilename of "x.sdf" gives "sdf",
                // and "a.b.sdf" gives "b.sdf".
                return EmptyFilename.Substring(EmptyFilename.IndexOf('.') + 1);
            }
        }


        protected abstract void SaveSetting(string settingValue);
        protected abstract string FileOmschrijving { get; }

        public string CurrentAppSettingsLocation
        {
            get
            {
                // Returns an empty string unless the configured path ends with
                // DefaultFileExtension. The comparison is case-sensitive.
                string file = GetSdfBestandsLocatie;
                if (string.IsNullOrEmpty(file))
                    return "";
                else if (!file.EndsWith(DefaultFileExtension))
                    return "";
                else
                    return file;
            }
        }

        public bool CurrentAppSettingsLocationExists
        {
            get
            {
                return CurrentAppSettingsLocation != "" && File.Exists(GetSdfBestandsLocatie);
            }
        }

        protected abstract string GetSdfBestandsLocatie { get; }

        protected abstract string EmptyFilename { get; }

        protected abstract bool IsDefaultFile(string file);

        /// <summary>
        /// The two messages tell apart "no file configured yet" and "configured file missing". The
        /// method returns true only when no message was set.
        /// </summary>
        private bool CheckForFile(out string error)
        {
            error = "";
            if (CurrentAppSettingsLocation == "")
                error = "Er is nog geen datafile '" + FileOmschrijving + "' gekoppeld aan de applicatie. Klik op 'OK' en maak vervolgens de koppeling met de datafile.";
            else if (!CurrentAppSettingsLocationExists)
                error = "De datafile '" + FileOmschrijving + "' op locatie '" + CurrentAppSettingsLocation + "' bestaat niet. Er kon geen datafile worden gekoppeld. Klik op 'OK' en maak vervolgens de koppeling.";
            return (error == "");
        }

        /// <summary>
        /// Opens its own connection with the current connection string and runs the subclass probe.
        /// A wrong password, a file that is not a database, or a missing table all end up in the
        /// catch, which returns false with the exception text.
        /// </summary>
        private bool IsCorrectDatafile(out string error)
        {
            bool bln = false;

            string commandText;
            OnCheckIsCorrectDatafile(out commandText);

            error = "";
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(DbUtilsActualConnectionString))
                {
                    conn.Open();

                    IDbCommand cmd = new SqlCeCommand()
                    {
                        Connection = conn,
                        CommandText = commandText
                    };
                    cmd.ExecuteNonQuery();
                    bln = true;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                bln = false;
            }

            return bln;
        }

        private bool AppVersionOK(Version appVersion, out string appVersionRequiredByDb)
        {
            TrnbSetting minAppVersie = (TrnbSetting)Activator.CreateInstance(typeof(TrnbSetting), new object[] { enmRnBSetting.MinAppVersion.ToString() });

            appVersionRequiredByDb = minAppVersie.RnBvalue;

            // Compares Major, then Minor, then Build; Revision is ignored. For example, app 2.3.0
            // against a stored 2.2.9 passes on Minor, while 2.2.8 fails on Build. The stored value
            // needs at least three numeric parts, otherwise indexing or int.Parse throws.
            string[] arrayMinAppVersie = appVersionRequiredByDb.Split('.');

            if (appVersion.Major > int.Parse(arrayMinAppVersie[0]))
                return true;

            if (appVersion.Major == int.Parse(arrayMinAppVersie[0]))
            {
                if (appVersion.Minor > int.Parse(arrayMinAppVersie[1]))
                    return true;

                if (appVersion.Minor == int.Parse(arrayMinAppVersie[1]))
                    if (appVersion.Build >= int.Parse(arrayMinAppVersie[2]))
                        return true;
            }

            return false;
        }

        private bool DBVersionOK()
        {
            bool bln = false;
            TrnbSetting dbVersion = (TrnbSetting)Activator.CreateInstance(typeof(TrnbSetting), new object[] { enmRnBSetting.DBVersion.ToString() });

            // Each pass reads the stored version. If it equals PrescribedDbVersion the method
            // returns true, if it is higher it throws, and if it is lower it applies exactly one
            // step. For example, stored 3 and prescribed 5 runs the upgrade to 4, then to 5, then
            // stops.
            while (true)
            {
                int dbHuidigVersie = int.Parse(dbVersion.RnBvalue);

                if (dbHuidigVersie == PrescribedDbVersion)
                {
                    bln = true;
                    break;
                }
                else if (dbHuidigVersie > PrescribedDbVersion)
                {
                    //#4266
                    throw new RnBExceptionOverig("Database-versie '" + FileOmschrijving + "' is hoger dan geschikt is voor deze versie van de applicatie. Neem contact op met de helpdesk");
                }
                else if (UpdateDbCore(dbHuidigVersie + 1))
                {
                    // Refetch lets the next pass read the version that UpdateDbCore just wrote.
                    dbVersion.Refetch();
                }
                else
                {
                    bln = false;
                    //#4266
                    throw new RnBExceptionOverig("Fout bij actualiseren database '" + FileOmschrijving + "'. Neem contact op met de helpdesk;");
                }
            }

            return bln;
        }

        /// <summary>
        /// Runs the upgrade statements and both setting updates in one transaction, so the version
        /// number moves only if every statement succeeds. Any exception makes it return false,
        /// which DBVersionOK turns into an exception.
        /// </summary>
        private bool UpdateDbCore(int upgradeToDBVersion)
        {
            bool bln;
            SqlCeTransaction transaction = null;
            SqlCeConnection connection = null;
            Version a = Assembly.GetExecutingAssembly().GetName().Version;

            string commandText = GetUpgradeCommandText(upgradeToDBVersion);

            try
            {
                // conn and connection refer to the same object. The outer variable lets the catch
                // block check its State.
                using (SqlCeConnection conn = connection = new SqlCeConnection(DbUtilsActualConnectionString))
                {
                    conn.Open();
                    transaction = conn.BeginTransaction();

                    SqlCeCommand myCommand = new SqlCeCommand();
                    myCommand.Connection = connection;
                    myCommand.Transaction = transaction;

                    if (commandText != "")
                        foreach (string command in commandText.Split(';'))
                        {
                            myCommand.CommandText = command;
                            myCommand.ExecuteNonQuery();
                        }



                    IDbCommand cmd = new SqlCeCommand()
                    {
                        Connection = connection,
                        Transaction = transaction,
                        CommandText = "UPDATE RnBSetting SET RnBValue = '" + upgradeToDBVersion.ToString()
                            + "' WHERE RnBKey = '" + enmRnBSetting.DBVersion.ToString() + "'"
                    };
                    cmd.ExecuteNonQuery();

                    // Raises MinAppVersion to this build's Major.Minor.Build, so AppVersionOK will
                    // later refuse an older application on an upgraded file.
                    cmd = new SqlCeCommand()
                    {
                        Connection = connection,
                        Transaction = transaction,
                        CommandText = string.Format("UPDATE RnBSetting SET RnBValue = '{0}.{1}.{2}' WHERE RnBKey = '"
                        + enmRnBSetting.MinAppVersion.ToString() + "'"
                        , a.Major, a.Minor, a.Build),
                    };
                    cmd.ExecuteNonQuery();

                    transaction.Commit();
                    bln = true;
                }
            }
            catch (Exception)
            {
                if (transaction != null && connection != null && connection.State != ConnectionState.Closed)
                    transaction.Rollback();
                bln = false;
            }
            return bln;
        }

        /// <summary>
        /// The engine is created with the platform-default string, and Compact writes the database
        /// again using the ppc2003-compatibility string. That string stays in
        /// DbUtilsActualConnectionString afterwards for later access.
        /// </summary>
        private void CompactAndConvertEncryptionMode(string dbFile)
        {
            using (SqlCeEngine engineSqlCe = new SqlCeEngine(DbUtilsActualConnectionString))
            {
                DbUtilsActualConnectionString = "data source=" + dbFile
                    + ";password=" + RnBSecurity.Decrypt("Orj+6JHdHuIZNiFVO0HtpL==")
                    + ";encryption mode=ppc2003 compatibility;"; //pocketPC

                engineSqlCe.Compact(DbUtilsActualConnectionString);
            }
        }
    }
}
