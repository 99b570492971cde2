// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: a command runs its T-SQL on the
// SQLite connection, statement by statement, after SqlCeDialect has turned it into SQLite.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();
        private string commandText = "";

        public SqlCeCommand() { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
        public override int CommandTimeout { get; set; } = 30;
        /// <summary>
        /// The command type is stored but never read, so TableDirect, which SQL Server CE supports,
        /// is run as plain text here.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection { get; set; }
        public new SqlCeTransaction Transaction { get; set; }
        public new SqlCeParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (SqlCeConnection)value; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (SqlCeTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }

        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, whereas SQL Server CE's Prepare creates a compiled
        /// version of the command on the data source.
        /// </summary>
        public override void Prepare() { }

        /// <summary>Runs every statement of the text and returns the rows changed by them together.</summary>
        public override int ExecuteNonQuery()
        {
            try
            {
                int rows = 0;
                // A text with several statements is run one statement at a time, and their row
                // counts are added up; SQL Server CE itself takes a single statement per command.
                foreach (string statement in Statements())
                    rows += NonQuery(statement);
                return rows;
            }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
                return reader.Read() ? reader.GetValue(0) : null;
        }

        /// <summary>Runs the statements before the last one, and reads the last one.</summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                List<string> statements = Statements();
                for (int i = 0; i < statements.Count - 1; i++)
                    NonQuery(statements[i]);
                string last = statements[statements.Count - 1];
                return new SqlCeDataReader(Sqlite(SqlCeDialect.Translate(last), true).ExecuteReader(behavior));
            }
            catch (SqliteException e) { throw SqlCeException.From(e); }
        }

        private List<string> Statements()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            List<string> statements = SqlCeDialect.Split(commandText);
            if (statements.Count == 0)
                statements.Add(commandText);
            return statements;
        }

        private int NonQuery(string statement)
        {
            string sql = SqlCeDialect.Translate(statement);
            if (SqlCeDialect.TryAlterTable(this, sql))
                return 0;
            using (SqliteCommand cmd = Sqlite(sql, true))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// An SQLite command on this command's connection and transaction, with this command's
        /// parameters when asked for.
        /// </summary>
        internal SqliteCommand Sqlite(string sql, bool withParameters)
        {
            var cmd = new SqliteCommand(sql, Connection.Inner, Transaction != null ? Transaction.Inner : null);
            cmd.CommandTimeout = CommandTimeout;
            if (withParameters)
                foreach (SqlCeParameter p in parameters)
                {
                    string name = p.ParameterName;
                    if (name.Length == 0 || "@:$".IndexOf(name[0]) < 0)
                        name = "@" + name;
                    cmd.Parameters.Add(new SqliteParameter(name, p.Value ?? DBNull.Value));
                }
            return cmd;
        }
    }
}
