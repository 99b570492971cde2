// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: command parameters, bound by name
// (@name) to the SQLite statement when the command runs.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The SQL Server CE parameter also has a SqlDbType property, which this stub lacks, so the
    /// type can be set here only through DbType.
    /// </summary>
    public sealed class SqlCeParameter : DbParameter
    {
        private string parameterName = "";

        public SqlCeParameter() { }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.Object;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return parameterName; } set { parameterName = value ?? ""; } }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    /// <summary>
    /// The SQL Server CE collection also has AddWithValue and Add overloads that take a name with a
    /// value or a type. This stub has only Add of a parameter object, so code that calls those
    /// others won't build against it.
    /// </summary>
    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            items.Add((SqlCeParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values)
                Add(v);
        }

        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return IndexOf(value) >= 0; }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOfExisting(parameterName)]; }
        public override int IndexOf(object value) { return items.IndexOf(value as SqlCeParameter); }

        /// <summary>Finds a parameter by name, with or without its '@'.</summary>
        public override int IndexOf(string parameterName)
        {
            string name = (parameterName ?? "").TrimStart('@');
            return items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), name, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { items.Insert(index, (SqlCeParameter)value); }
        public override void Remove(object value) { items.Remove((SqlCeParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOfExisting(parameterName)); }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (SqlCeParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOfExisting(parameterName)] = (SqlCeParameter)value; }

        private int IndexOfExisting(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
                throw new IndexOutOfRangeException("The parameter " + parameterName + " is not in this collection.");
            return i;
        }
    }
}
