// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: compacts (and creates) data files.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine
    {
        public SqlCeEngine() { }

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Compacts the file of LocalConnectionString. With no destination, or one naming the same file,
        /// the file is compacted in place; otherwise a compacted copy is written to the destination file,
        /// which must not exist yet. Password and encryption mode of the destination are not applied.
        /// </summary>
        public void Compact(string destConnectionString)
        {
            string source = new SqlCeConnectionString(LocalConnectionString).DataSource;
            string dest = new SqlCeConnectionString(destConnectionString).DataSource;
            if (!File.Exists(source))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + source + " ]", SqlCeException.FileNotFound);
            bool inPlace = dest.Length == 0 || string.Equals(Path.GetFullPath(dest), Path.GetFullPath(source), StringComparison.OrdinalIgnoreCase);
            if (!inPlace && File.Exists(dest))
                throw new SqlCeException("The database file already exists. [ Data Source = " + dest + " ]", 25114);
            using (SqliteConnection conn = SqlCeConnection.OpenFile(source))
            using (var cmd = new SqliteCommand(inPlace ? "VACUUM" : "VACUUM INTO @dest", conn))
            {
                if (!inPlace)
                    cmd.Parameters.Add(new SqliteParameter("@dest", dest));
                try { cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw SqlCeException.From(e); }
            }
        }

        /// <summary>Creates an empty data file at the data source of LocalConnectionString.</summary>
        public void CreateDatabase()
        {
            string file = new SqlCeConnectionString(LocalConnectionString).DataSource;
            if (File.Exists(file))
                throw new SqlCeException("The database file already exists. [ Data Source = " + file + " ]", 25114);
            using (SqlCeConnection.OpenFile(file)) { }
        }
    }
}
