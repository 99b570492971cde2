// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: the error raised by the data provider.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Error of the data provider. NativeError carries the SQL Server CE number that callers test:
    /// 25016 for a duplicate value in a unique index or primary key.
    /// </summary>
    public class SqlCeException : DbException
    {
        /// <summary>A duplicate value cannot be inserted into a unique index.</summary>
        internal const int DuplicateKey = 25016;

        private readonly int nativeError;

        internal SqlCeException(string message, int nativeError = 0, Exception innerException = null)
            : base(message, innerException)
        {
            this.nativeError = nativeError;
        }

        public int NativeError { get { return nativeError; } }

        /// <summary>Gives DuplicateKey for an SQLite unique or primary key violation, 0 for any other error.</summary>
        internal static SqlCeException From(SqliteException e)
        {
            bool duplicate = e.ErrorCode == SQLiteErrorCode.Constraint && (e.Message.Contains("UNIQUE") || e.Message.Contains("PRIMARY KEY"));
            return new SqlCeException(e.Message, duplicate ? DuplicateKey : 0, e);
        }
    }
}
