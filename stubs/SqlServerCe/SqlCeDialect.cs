// Stand-in for SQL Server CE (System.Data.SqlServerCe) over SQLite: turns the T-SQL forms this project
// sends into SQLite, and carries out the ALTER TABLE forms that SQLite lacks.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// T-SQL to SQLite. Each statement is matched on a mask of itself (the same text with the insides of
    /// literals, quoted names and comments blanked out), so no form is ever found inside a literal.
    /// </summary>
    internal static class SqlCeDialect
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private const string Name = @"(?:\[_*\]|""_*""|\w+)";

        private static readonly Regex Top = new Regex(@"\bSELECT\s+(?<top>TOP\s*\(\s*(?<n>\d+)\s*\))", Opt);
        private static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+" + Name + @"\s*\(", Opt);
        private static readonly Regex AlterTable = new Regex(@"^\s*ALTER\s+TABLE\s+(?<t>" + Name + @")\s+(?<op>ADD|DROP\s+COLUMN)\s+(?<rest>.*)$", Opt);
        private static readonly Regex ConstraintItem = new Regex(@"^\s*(?:CONSTRAINT\s+" + Name + @"\s+)?(?<kind>PRIMARY\s+KEY|FOREIGN\s+KEY)\b", Opt);
        private static readonly Regex ColumnType = new Regex(@"^\s*" + Name + @"\s+(?<type>\w+)(?<size>\s*\([^()]*\))?", Opt);
        private static readonly Regex NumberDefault = new Regex(@"\bDEFAULT\s+(?<n>\d+)\b", Opt);

        #region splitting and masking

        /// <summary>The text with the insides of '..', "..", [..] and comments replaced by '_'.</summary>
        internal static string Mask(string sql)
        {
            char[] m = sql.ToCharArray();
            for (int i = 0; i < m.Length; i++)
            {
                string close = m[i] == '\'' ? "'" : m[i] == '"' ? "\"" : m[i] == '[' ? "]"
                    : m[i] == '-' && i + 1 < m.Length && m[i + 1] == '-' ? "\n"
                    : m[i] == '/' && i + 1 < m.Length && m[i + 1] == '*' ? "*/" : null;
                if (close == null)
                    continue;
                int j = sql.IndexOf(close, i + close.Length, StringComparison.Ordinal);
                // A doubled quote or bracket stands for itself inside the literal or name.
                while (j >= 0 && "'\"]".IndexOf(close[0]) >= 0 && j + 1 < sql.Length && sql[j + 1] == close[0])
                    j = sql.IndexOf(close, j + 2, StringComparison.Ordinal);
                if (j < 0)
                    j = m.Length;
                for (int k = i + 1; k < j && k < m.Length; k++)
                    m[k] = '_';
                i = j + close.Length - 1;
            }
            return new string(m);
        }

        /// <summary>The statements of a text, split at each ';' outside literals; blank ones are left out.</summary>
        internal static List<string> Split(string sql)
        {
            return SplitTopLevel(sql, ';');
        }

        /// <summary>Splits at each separator outside literals and parentheses; blank pieces are left out.</summary>
        private static List<string> SplitTopLevel(string sql, char separator)
        {
            var pieces = new List<string>();
            string mask = Mask(sql);
            int depth = 0, start = 0;
            for (int i = 0; i <= mask.Length; i++)
            {
                char c = i < mask.Length ? mask[i] : separator;
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == separator && depth <= 0)
                {
                    string piece = sql.Substring(start, i - start);
                    if (piece.Trim().Length > 0)
                        pieces.Add(piece);
                    start = i + 1;
                }
            }
            return pieces;
        }

        /// <summary>Index of the ')' that closes the scope at position start, or the text's length.</summary>
        private static int ScopeEnd(string mask, int start)
        {
            int depth = 0;
            for (int i = start; i < mask.Length; i++)
            {
                if (mask[i] == '(') depth++;
                else if (mask[i] == ')' && depth-- == 0) return i;
            }
            return mask.Length;
        }

        #endregion

        #region translation of one statement

        /// <summary>
        /// One T-SQL statement in SQLite: SELECT TOP (n) becomes LIMIT n at the end of that SELECT, and in
        /// CREATE TABLE the column definitions are turned as in Column.
        /// </summary>
        internal static string Translate(string sql)
        {
            for (Match m = Top.Match(Mask(sql)); m.Success; m = Top.Match(Mask(sql)))
            {
                Group top = m.Groups["top"];
                int after = top.Index + top.Length, end = ScopeEnd(Mask(sql), after);
                sql = sql.Substring(0, top.Index) + sql.Substring(after, end - after)
                    + " LIMIT " + sql.Substring(m.Groups["n"].Index, m.Groups["n"].Length) + " " + sql.Substring(end);
            }
            Match create = CreateTable.Match(Mask(sql));
            if (create.Success)
            {
                int end = ScopeEnd(Mask(sql), create.Length);
                List<string> items = SplitTopLevel(sql.Substring(create.Length, end - create.Length), ',');
                sql = sql.Substring(0, create.Length) + string.Join(",", items.ConvertAll(Column)) + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// One column definition in SQLite. Text columns compare without regard to case, as in SQL Server
        /// CE; a number as DEFAULT of a datetime column is that many days after 1 January 1900, as SQL
        /// Server reads it.
        /// </summary>
        private static string Column(string definition)
        {
            string mask = Mask(definition);
            Match m = ColumnType.Match(mask);
            if (!m.Success)
                return definition;
            string type = m.Groups["type"].Value.ToLowerInvariant();
            int typeEnd = m.Index + m.Length;
            string head = definition.Substring(0, typeEnd), rest = definition.Substring(typeEnd);
            string restMask = mask.Substring(typeEnd);

            if (type == "datetime")
            {
                Match d = NumberDefault.Match(restMask);
                if (d.Success)
                {
                    string day = new DateTime(1900, 1, 1).AddDays(int.Parse(d.Groups["n"].Value, CultureInfo.InvariantCulture)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    rest = rest.Substring(0, d.Index) + "DEFAULT '" + day + "'" + rest.Substring(d.Index + d.Length);
                }
            }
            else if (type == "nvarchar" || type == "ntext")
            {
                head += " COLLATE NOCASE";
            }
            return head + rest;
        }

        #endregion

        #region ALTER TABLE

        /// <summary>
        /// Carries out the ALTER TABLE forms SQLite lacks, and tells whether the statement was one:
        /// ADD of several columns, ADD CONSTRAINT ... PRIMARY KEY / FOREIGN KEY, and DROP COLUMN. Each
        /// runs within a savepoint, so it happens whole or not at all.
        /// </summary>
        internal static bool TryAlterTable(SqlCeCommand cmd, string statement)
        {
            string mask = Mask(statement);
            Match m = AlterTable.Match(mask);
            if (!m.Success)
                return false;
            string table = statement.Substring(m.Groups["t"].Index, m.Groups["t"].Length);
            string rest = statement.Substring(m.Groups["rest"].Index);
            bool drop = m.Groups["op"].Value.StartsWith("DROP", StringComparison.OrdinalIgnoreCase);

            Exec(cmd, "SAVEPOINT sqlce_alter");
            try
            {
                foreach (string item in SplitTopLevel(rest, ','))
                {
                    Match c = ConstraintItem.Match(Mask(item));
                    if (drop)
                        Exec(cmd, "ALTER TABLE " + table + " DROP COLUMN " + item);
                    else if (!c.Success)
                        Exec(cmd, "ALTER TABLE " + table + " ADD COLUMN " + Column(item));
                    else if (c.Groups["kind"].Value.StartsWith("FOREIGN", StringComparison.OrdinalIgnoreCase))
                        AddForeignKey(cmd, table, item);
                    else
                        AddPrimaryKey(cmd, table, item);
                }
                Exec(cmd, "RELEASE sqlce_alter");
            }
            catch
            {
                Exec(cmd, "ROLLBACK TO sqlce_alter");
                Exec(cmd, "RELEASE sqlce_alter");
                throw;
            }
            return true;
        }

        /// <summary>
        /// A foreign key changes nothing in how SQLite stores the rows, so it is written into the table's
        /// CREATE TABLE text in the schema (SQLite's own way for such changes); the rows present are then
        /// checked against it. The table keeps its rows, and the rows of tables that refer to it.
        /// </summary>
        private static void AddForeignKey(SqlCeCommand cmd, string table, string constraint)
        {
            string sql = TableSql(cmd, table);
            long version = Convert.ToInt64(Scalar(cmd, "PRAGMA schema_version"));
            Exec(cmd, "PRAGMA writable_schema = ON");
            try
            {
                using (SqliteCommand u = cmd.Sqlite("UPDATE sqlite_master SET sql = @sql WHERE type = 'table' AND name = @name COLLATE NOCASE", false))
                {
                    u.Parameters.Add(new SqliteParameter("@sql", WithConstraint(sql, constraint)));
                    u.Parameters.Add(new SqliteParameter("@name", Unquote(table)));
                    u.ExecuteNonQuery();
                }
                Exec(cmd, "PRAGMA schema_version = " + (version + 1));
            }
            finally
            {
                // RESET also makes this connection read the changed schema again.
                Exec(cmd, "PRAGMA writable_schema = RESET");
            }
            if (Scalar(cmd, "PRAGMA foreign_key_check(" + table + ")") != null)
                throw new SqlCeException("The constraint cannot be added: rows of " + table + " refer to rows that do not exist.");
        }

        /// <summary>
        /// A primary key changes how SQLite stores the rows, so the table is rebuilt: a new table with the
        /// key gets the rows, the old one is dropped, the new one takes its name and its indexes. Rebuilding
        /// a table that other tables refer to would cascade the drop into their rows, so that is refused.
        /// </summary>
        private static void AddPrimaryKey(SqlCeCommand cmd, string table, string constraint)
        {
            string sql = TableSql(cmd, table), name = Unquote(table);
            if (Scalar(cmd, "SELECT 1 FROM sqlite_master m, pragma_foreign_key_list(m.name) f WHERE m.type = 'table' AND f.\"table\" = '" + name.Replace("'", "''") + "' COLLATE NOCASE") != null)
                throw new SqlCeException("The primary key cannot be added: other tables refer to " + table + ".");
            var columns = new List<string>();
            var others = new List<string>();
            using (SqliteCommand c = cmd.Sqlite("PRAGMA table_info(" + table + ")", false))
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read())
                    columns.Add("\"" + r.GetString(1).Replace("\"", "\"\"") + "\"");
            using (SqliteCommand c = cmd.Sqlite("SELECT sql FROM sqlite_master WHERE type IN ('index', 'trigger') AND sql IS NOT NULL AND tbl_name = '" + name.Replace("'", "''") + "' COLLATE NOCASE", false))
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read())
                    others.Add(r.GetString(0));

            string temp = "\"sqlce_rebuild_" + name.Replace("\"", "") + "\"";
            string list = string.Join(", ", columns);
            Exec(cmd, "CREATE TABLE " + temp + " " + WithConstraint(sql, constraint).Substring(sql.IndexOf('(')));
            Exec(cmd, "INSERT INTO " + temp + " (" + list + ") SELECT " + list + " FROM " + table);
            Exec(cmd, "DROP TABLE " + table);
            Exec(cmd, "ALTER TABLE " + temp + " RENAME TO " + table);
            foreach (string other in others)
                Exec(cmd, other);
        }

        private static string TableSql(SqlCeCommand cmd, string table)
        {
            using (SqliteCommand c = cmd.Sqlite("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @name COLLATE NOCASE", false))
            {
                c.Parameters.Add(new SqliteParameter("@name", Unquote(table)));
                object sql = c.ExecuteScalar();
                if (sql == null || sql is DBNull)
                    throw new SqlCeException("The specified table does not exist. [ " + table + " ]");
                return (string)sql;
            }
        }

        /// <summary>The CREATE TABLE text with a table constraint added before its closing ')'.</summary>
        private static string WithConstraint(string createTable, string constraint)
        {
            int close = createTable.LastIndexOf(')');
            return createTable.Substring(0, close).TrimEnd() + ",\n    " + constraint.Trim() + "\n" + createTable.Substring(close);
        }

        private static string Unquote(string name)
        {
            return name.Length > 1 && (name[0] == '[' || name[0] == '"') ? name.Substring(1, name.Length - 2) : name;
        }

        private static void Exec(SqlCeCommand cmd, string sql)
        {
            using (SqliteCommand c = cmd.Sqlite(sql, false))
                c.ExecuteNonQuery();
        }

        private static object Scalar(SqlCeCommand cmd, string sql)
        {
            using (SqliteCommand c = cmd.Sqlite(sql, false))
                return c.ExecuteScalar();
        }

        #endregion
    }
}
