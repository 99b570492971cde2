// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: the data adapter that the generated DbUtils.CreateDataAdapter makes.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
    }
}
