// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: compacts (and creates) data files.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string localConnectionString;

        public SqlCeEngine(string connectionString)
        {
            localConnectionString = connectionString;
        }

        /// <summary>
        /// Compacts the file of the engine's connection string in place. The destination must name the
        /// same file (or none); its password and encryption mode are not applied.
        /// </summary>
        public void Compact(string destConnectionString)
        {
            string source = SqlCeConnection.DataSourceOf(localConnectionString);
            string dest = SqlCeConnection.DataSourceOf(destConnectionString);
            if (!File.Exists(source))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + source + " ]");
            if (dest.Length > 0 && !string.Equals(Path.GetFullPath(dest), Path.GetFullPath(source), StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("This stand-in compacts a data file in place only.");
            using (SqliteConnection conn = SqlCeConnection.OpenFile(source))
            using (var cmd = new SqliteCommand("VACUUM", conn))
            {
                try { cmd.ExecuteNonQuery(); }
                catch (SqliteException e) { throw SqlCeException.From(e); }
            }
        }

        /// <summary>
        /// Creates an empty data file at the data source of the engine's connection string. No code
        /// calls it; File_Ramingen.sql names it as the first step of making the shipped data files.
        /// </summary>
        public void CreateDatabase()
        {
            string file = SqlCeConnection.DataSourceOf(localConnectionString);
            if (File.Exists(file))
                throw new SqlCeException("The database file already exists. [ Data Source = " + file + " ]");
            using (SqlCeConnection.OpenFile(file)) { }
        }

        /// <summary>The engine holds no open file between calls, so there is nothing to release.</summary>
        public void Dispose() { }
    }
}
