// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: a transaction on the SQLite connection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

        /// <summary>
        /// SQL Server CE also has Commit(CommitMode), which this stub lacks; only the parameterless
        /// Commit is here.
        /// </summary>
        public override void Commit()
        {
            try { Inner.Commit(); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        public override void Rollback()
        {
            try { Inner.Rollback(); }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
