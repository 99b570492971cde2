// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite. A data file is an SQLite file; this
// connection opens it through Mono.Data.Sqlite with foreign keys enforced.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Connection to a data file. The connection string is the one SQL Server CE takes,
    /// "data source=&lt;file&gt;;password=...;encryption mode=...;": data source is the file; password and
    /// encryption mode are accepted but not applied, because SQLite files carry no password.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString = "";
        private SqliteConnection inner;

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database { get { return ""; } }

        public override string DataSource { get { return DataSourceOf(connectionString); } }

        public override string ServerVersion { get { return "3.5 (SQLite " + (inner != null ? inner.ServerVersion : "") + ")"; } }

        public override ConnectionState State { get { return inner != null ? inner.State : ConnectionState.Closed; } }

        /// <summary>The open SQLite connection under this one.</summary>
        internal SqliteConnection Inner { get { return inner; } }

        /// <summary>Opens the file; like SQL Server CE it never creates a missing one.</summary>
        public override void Open()
        {
            if (inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string file = DataSource;
            if (!File.Exists(file))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + file + " ]");
            inner = OpenFile(file);
        }

        internal static SqliteConnection OpenFile(string file)
        {
            var conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ConnectionString);
            try
            {
                conn.Open();
                using (var cmd = new SqliteCommand("PRAGMA foreign_keys = ON", conn))
                    cmd.ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                conn.Dispose();
                throw SqlCeException.From(e);
            }
            return conn;
        }

        public override void Close()
        {
            if (inner != null)
            {
                inner.Dispose();
                inner = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (inner == null)
                throw new InvalidOperationException("The connection is not open.");
            // SQLite knows a deferred (read committed) and an immediate (serializable) start only.
            var level = isolationLevel == IsolationLevel.Serializable ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted;
            try
            {
                return new SqlCeTransaction(this, inner.BeginTransaction(level), isolationLevel);
            }
            catch (SqliteException e)
            {
                throw SqlCeException.From(e);
            }
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        /// <summary>The file named by "data source" in a SQL Server CE connection string ("" when none).</summary>
        internal static string DataSourceOf(string connectionString)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
            object v;
            return b.TryGetValue("data source", out v) ? Convert.ToString(v) : "";
        }
    }
}
