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
        /// <summary>A foreign key value has no primary key, or a referenced key is still in use.</summary>
        internal const int ForeignKey = 25025;
        /// <summary>The database file cannot be found.</summary>
        internal const int FileNotFound = 25046;

        private readonly int nativeError;

        internal SqlCeException(string message, int nativeError, Exception innerException = null)
            : base(message, innerException)
        {
            this.nativeError = nativeError;
        }

        public int NativeError { get { return nativeError; } }

        /// <summary>Gives the SQL Server CE number of an SQLite constraint error, 0 for any other.</summary>
        internal static SqlCeException From(SqliteException e)
        {
            int native = 0;
            if (e.ErrorCode == SQLiteErrorCode.Constraint)
            {
                if (e.Message.Contains("UNIQUE") || e.Message.Contains("PRIMARY KEY"))
                    native = DuplicateKey;
                else if (e.Message.Contains("FOREIGN KEY"))
                    native = ForeignKey;
            }
            return new SqlCeException(e.Message, native, e);
        }
    }
}
