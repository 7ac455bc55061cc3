// Stand-in for the company's WCF order/data service: the database it queries is replaced by the
// tables saved through this stand-in, kept in memory.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace OrderService
{
    /// <summary>
    /// Keeps the rows saved through the service, one DataTable per table name (case-insensitive),
    /// and answers the screens' SQL from them: the table after FROM, the WHERE's "column =
    /// @param" and "column = literal" conditions as filters (and, in a WHERE of AND-ed conditions
    /// only, "column IS NULL" and "column BETWEEN number AND number"), the select list as columns (with
    /// CONVERT's type and ROW_NUMBER() OVER (ORDER BY column)); a common table expression
    /// ("WITH name AS (SELECT ...) SELECT ... FROM name") is read as its query's rows.
    /// INSERT, UPDATE and DELETE given to ExecuteNonQuery change the rows the same way.
    /// </summary>
    public class TableStore
    {
        private readonly Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        private static readonly Regex FromTable = new Regex(@"\bFROM(?:\s+|(?=\[))((?:\[?\w+\]?\.)*)\[?(?<t>\w+)\]?", RegexOptions.IgnoreCase);
        private static readonly Regex SelectList = new Regex(@"^\s*SELECT\s+(?:DISTINCT\s+)?(?:TOP\s*\(?(?<top>\d+)\)?\s+)?(?<cols>.*?)\s+FROM\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex WhereCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s*=\s*(?:CAST\s*\(\s*)?(?:(?<p>@\w+)|(?<n>-?\d+(?:\.\d+)?)\b|'(?<s>(?:[^']|'')*)')", RegexOptions.IgnoreCase);
        private static readonly Regex InCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s+IN\s*\((?<v>\s*-?\d+(?:\s*,\s*-?\d+)*\s*)\)", RegexOptions.IgnoreCase);
        private static readonly Regex IsNullCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s+IS\s+NULL\b", RegexOptions.IgnoreCase);
        private static readonly Regex BetweenCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s+BETWEEN\s+(?<a>@\w+|-?\d+(?:\.\d+)?|'[^']*')\s+AND\s+(?<b>@\w+|-?\d+(?:\.\d+)?|'[^']*')", RegexOptions.IgnoreCase);
        private static readonly Regex CommonTable = new Regex(@"^\s*WITH\s+\[?(?<n>\w+)\]?\s+AS\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex InsertInto = new Regex(@"^\s*INSERT\s+INTO\s+((?:\[?\w+\]?\.)*)\[?(?<t>\w+)\]?\s*\((?<cols>[^)]*)\)\s*VALUES\s*\((?<vals>.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex UpdateSet = new Regex(@"^\s*UPDATE\s+((?:\[?\w+\]?\.)*)\[?(?<t>\w+)\]?\s+SET\s+(?<set>.*?)(?:\s+WHERE\s+(?<where>.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DeleteFrom = new Regex(@"^\s*DELETE\s+(?:FROM\s+)?((?:\[?\w+\]?\.)*)\[?(?<t>\w+)\]?(?:\s+WHERE\s+(?<where>.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// The service's calls give parameters either as all names then all values
        /// ("@a", "@b", 1, 2) or as pairs ("@a", 1, "@b", 2).
        /// </summary>
        public static Dictionary<string, object> ReadParameters(object[] parameters)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (parameters == null || parameters.Length == 0 || parameters.Length % 2 != 0)
            {
                return result;
            }
            var half = parameters.Length / 2;
            if (parameters.Take(half).All(IsName))
            {
                for (int i = 0; i < half; i++)
                {
                    result[(string)parameters[i]] = parameters[half + i];
                }
            }
            else
            {
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    if (IsName(parameters[i]))
                    {
                        result[(string)parameters[i]] = parameters[i + 1];
                    }
                    else if (parameters[i] is string name && Regex.IsMatch(name, @"^\w+$"))
                    {
                        // A name given without its "@" is the same parameter (SqlClient adds the "@").
                        result["@" + name] = parameters[i + 1];
                    }
                }
            }
            return result;
        }

        private static bool IsName(object o) => o is string s && s.StartsWith("@");

        /// <summary>
        /// Answers a SELECT (or an EXEC, from the rows stored under the procedure's name).
        /// </summary>
        public DataTable Query(string sql, object[] parameters, string resultName = null) => Query(sql, parameters, resultName, null);

        /// <summary>A SELECT; a table named as the common table is that table's rows, not a stored table's.</summary>
        private DataTable Query(string sql, object[] parameters, string resultName, DataTable common)
        {
            var values = ReadParameters(parameters);
            // "WITH name AS (inner) outer": the outer query reads the inner query's rows as the table "name".
            var with = CommonTable.Match(sql ?? string.Empty);
            if (with.Success)
            {
                int depth = 1, end = with.Index + with.Length;
                for (; end < sql.Length && depth > 0; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')') depth--;
                }
                if (depth == 0)
                {
                    var inner = Query(sql.Substring(with.Index + with.Length, end - 1 - with.Index - with.Length), parameters, with.Groups["n"].Value, common);
                    return Query(sql.Substring(end), parameters, resultName, inner);
                }
            }
            // A subquery in the select list ("(SELECT count(*) FROM ... WHERE ...) AS x") names no
            // table or condition of the outer query: it is read as a column without a value.
            sql = Subqueries(sql);
            var from = FromTable.Match(sql ?? string.Empty);
            // A stored procedure answers with the rows stored under its name.
            var exec = Regex.Match(sql ?? string.Empty, @"^\s*EXEC(?:UTE)?\s+(?:\[?\w+\]?\.)*\[?(?<t>\w+)\]?", RegexOptions.IgnoreCase);
            var tableName = exec.Success ? exec.Groups["t"].Value : from.Success ? from.Groups["t"].Value : "Table";
            lock (_lock)
            {
                DataTable stored = null;
                if (common != null && string.Equals(common.TableName, tableName, StringComparison.OrdinalIgnoreCase)) stored = common;
                else _tables.TryGetValue(tableName, out stored);
                var source = stored ?? new DataTable(tableName);
                var where = WherePart(sql ?? string.Empty);
                var filters = Conditions(where, values);
                var rows = source.Rows.Cast<DataRow>().Where(r => Matches(r, filters)).ToList();
                var columns = SelectedColumns(sql ?? string.Empty, source);
                // ROW_NUMBER() OVER (ORDER BY column): each row's place in that order, from 1.
                var numbers = new Dictionary<string, Dictionary<DataRow, long>>(StringComparer.OrdinalIgnoreCase);
                foreach (var by in (columns ?? new List<(string Source, string Name, Type Type, string RowNumberBy, object Fallback)>()).Select(c => c.RowNumberBy).Where(b => b != null).Distinct())
                {
                    var column = by.TrimStart('-');
                    var key = (Func<DataRow, object>)(r => source.Columns.Contains(column) && !r.IsNull(column) ? r[column] : null);
                    var ordered = by.StartsWith("-") ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default);
                    numbers[by] = ordered.Select((r, i) => (r, i)).ToDictionary(p => p.r, p => (long)p.i + 1);
                }
                // "SELECT TOP n": the first n rows ("TOP 0" for the columns only).
                var top = SelectList.Match(sql ?? string.Empty).Groups["top"];
                if (top.Success) rows = rows.Take(int.Parse(top.Value, CultureInfo.InvariantCulture)).ToList();

                DataTable result;
                if (columns == null)
                {
                    result = source.Clone();
                    foreach (var r in rows) result.ImportRow(r);
                }
                else
                {
                    result = new DataTable(tableName);
                    foreach (var (name, alias, converted, by, fallback) in columns)
                    {
                        var type = converted ?? (by != null ? typeof(long) : name != null && source.Columns.Contains(name) ? source.Columns[name].DataType : fallback?.GetType() ?? typeof(string));
                        if (!result.Columns.Contains(alias)) result.Columns.Add(alias, type);
                    }
                    foreach (var r in rows)
                    {
                        var row = result.NewRow();
                        foreach (var (name, alias, converted, by, fallback) in columns)
                        {
                            if (by != null) row[alias] = numbers[by][r];
                            else if (name != null && source.Columns.Contains(name) && !r.IsNull(name))
                            {
                                // CONVERT(type, column): the value as that type (left empty when it isn't one).
                                try { row[alias] = converted == null ? r[name] : Convert.ChangeType(r[name], converted, CultureInfo.InvariantCulture); }
                                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
                            }
                            else if (fallback != null) try { row[alias] = Convert.ChangeType(fallback, result.Columns[alias].DataType, CultureInfo.InvariantCulture); } catch (FormatException) { }
                        }
                        result.Rows.Add(row);
                    }
                }
                result.TableName = resultName ?? tableName;
                // As the database's answer: a selected ID column is the result's key (callers use Rows.Find),
                // numbered for new rows as an identity column is (the save gives them their number).
                var id = result.Columns.Contains("ID") ? result.Columns["ID"] : null;
                if (result.PrimaryKey.Length == 0 && id != null && (id.DataType == typeof(int) || id.DataType == typeof(long))
                    && result.Rows.Cast<DataRow>().All(r => !r.IsNull(id)) && result.Rows.Cast<DataRow>().Select(r => r[id]).Distinct().Count() == result.Rows.Count)
                {
                    id.AutoIncrement = true;
                    id.AutoIncrementSeed = -1;
                    id.AutoIncrementStep = -1;
                    result.PrimaryKey = new[] { id };
                }
                result.AcceptChanges();
                return result;
            }
        }

        /// <summary>The first column of the first row; COUNT(...) gives the number of rows, CAST(COUNT(...) AS BIT) whether there are any.</summary>
        public object Scalar(string sql, object[] parameters)
        {
            var dt = Query(sql, parameters);
            if (Regex.IsMatch(sql ?? string.Empty, @"^\s*SELECT\s+COUNT\s*\(", RegexOptions.IgnoreCase))
            {
                return dt.Rows.Count;
            }
            if (Regex.IsMatch(sql ?? string.Empty, @"^\s*SELECT\s+CAST\s*\(\s*COUNT\s*\([^)]*\)\s+AS\s+BIT\s*\)", RegexOptions.IgnoreCase))
            {
                return dt.Rows.Count > 0;
            }
            // A NULL value comes back as null: the service's reply can't carry DBNull.
            var value = dt.Rows.Count > 0 && dt.Columns.Count > 0 ? dt.Rows[0][0] : null;
            return value is DBNull ? null : value;
        }

        /// <summary>Runs INSERT, UPDATE or DELETE; returns the rows affected.</summary>
        public int Execute(string sql, object[] parameters)
        {
            var values = ReadParameters(parameters);
            lock (_lock)
            {
                var m = InsertInto.Match(sql ?? string.Empty);
                if (m.Success)
                {
                    var cols = m.Groups["cols"].Value.Split(',').Select(c => c.Trim().Trim('[', ']')).ToArray();
                    var vals = SplitValues(m.Groups["vals"].Value);
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < cols.Length && i < vals.Count; i++)
                    {
                        row[cols[i]] = Value(vals[i], values);
                    }
                    AddRow(m.Groups["t"].Value, row);
                    return 1;
                }
                m = UpdateSet.Match(sql ?? string.Empty);
                if (m.Success)
                {
                    if (!_tables.TryGetValue(m.Groups["t"].Value, out var table)) return 0;
                    var filters = Conditions(m.Groups["where"].Value, values);
                    var sets = SplitValues(m.Groups["set"].Value).Select(s => s.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                        .Select(p => (Column: p[0].Trim().Trim('[', ']'), Value: Value(p[1].Trim(), values))).ToList();
                    var count = 0;
                    foreach (DataRow r in table.Rows)
                    {
                        if (!Matches(r, filters)) continue;
                        foreach (var (column, value) in sets)
                        {
                            EnsureColumn(table, column, value);
                            r[column] = value ?? DBNull.Value;
                        }
                        count++;
                    }
                    table.AcceptChanges();
                    return count;
                }
                m = DeleteFrom.Match(sql ?? string.Empty);
                if (m.Success)
                {
                    if (!_tables.TryGetValue(m.Groups["t"].Value, out var table)) return 0;
                    var filters = Conditions(m.Groups["where"].Value, values);
                    var doomed = table.Rows.Cast<DataRow>().Where(r => Matches(r, filters)).ToList();
                    foreach (var r in doomed) table.Rows.Remove(r);
                    return doomed.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Saves a table as the order service's saves do: added rows are inserted (an empty ID
        /// column gets the next number), modified and unchanged rows replace the stored row with
        /// the same ID (or are inserted), deleted rows are removed. Returns the saved rows.
        /// </summary>
        public DataTable Save(DataTable dt)
        {
            lock (_lock)
            {
                var table = GetOrCreate(dt.TableName, dt);
                var key = KeyColumn(dt);
                var result = dt.Clone();
                foreach (DataRow r in dt.Rows)
                {
                    if (r.RowState == DataRowState.Deleted)
                    {
                        if (key != null) RemoveById(table, key, r[key, DataRowVersion.Original]);
                        continue;
                    }
                    var existing = key != null && r.RowState != DataRowState.Added && !r.IsNull(key) ? FindById(table, key, r[key]) : null;
                    bool inserted = existing == null;
                    if (existing == null)
                    {
                        existing = table.NewRow();
                        table.Rows.Add(existing);
                    }
                    foreach (DataColumn c in dt.Columns)
                    {
                        EnsureColumn(table, c.ColumnName, null, c.DataType);
                        existing[c.ColumnName] = r[c];
                    }
                    // As the database's defaults (getdate()) do: an inserted row's empty Created and LastEdit get the time of the save.
                    foreach (var stamp in new[] { "Created", "LastEdit" })
                    {
                        if (inserted && table.Columns.Contains(stamp) && table.Columns[stamp].DataType == typeof(DateTime) && existing.IsNull(stamp)) existing[stamp] = DateTime.Now;
                    }
                    if (key != null && (existing.IsNull(key) || IsZero(existing[key])))
                    {
                        existing[key] = Convert.ChangeType(NextId(table, key), table.Columns[key].DataType, CultureInfo.InvariantCulture);
                    }
                    result.ImportRow(existing);
                }
                table.AcceptChanges();
                foreach (DataRow r in result.Rows)
                {
                    // ImportRow keeps the stored row's state; the answer carries saved rows.
                    if (r.RowState == DataRowState.Added) r.AcceptChanges();
                }
                result.AcceptChanges();
                return result;
            }
        }

        /// <summary>Adds one row given as column values, numbering its ID column when absent.</summary>
        public DataRow AddRow(string tableName, IDictionary<string, object> values)
        {
            lock (_lock)
            {
                var table = GetOrCreate(tableName, null);
                foreach (var kv in values) EnsureColumn(table, kv.Key, kv.Value);
                var row = table.NewRow();
                foreach (var kv in values) row[kv.Key] = kv.Value ?? DBNull.Value;
                var key = KeyColumn(table);
                if (key == null)
                {
                    table.Columns.Add("ID", typeof(int));
                    key = "ID";
                }
                if (row.IsNull(key) || IsZero(row[key]))
                {
                    row[key] = Convert.ChangeType(NextId(table, key), table.Columns[key].DataType, CultureInfo.InvariantCulture);
                }
                table.Rows.Add(row);
                table.AcceptChanges();
                return row;
            }
        }

        /// <summary>Copies of the stored tables, optionally only those named.</summary>
        public DataSet Snapshot(IEnumerable<string> names = null)
        {
            lock (_lock)
            {
                var ds = new DataSet("Data");
                foreach (var t in _tables.Values)
                {
                    if (names == null || names.Contains(t.TableName, StringComparer.OrdinalIgnoreCase)) ds.Tables.Add(t.Copy());
                }
                return ds;
            }
        }

        public DataTable Schema(string tableName)
        {
            lock (_lock)
            {
                return _tables.TryGetValue(tableName ?? string.Empty, out var t) ? t.Clone() : null;
            }
        }

        public static string KeyColumn(DataTable table)
        {
            foreach (DataColumn c in table.PrimaryKey) return c.ColumnName;
            return table.Columns.Contains("ID") ? table.Columns["ID"].ColumnName : null;
        }

        private DataTable GetOrCreate(string tableName, DataTable shape)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("A saved table needs a table name.");
            }
            if (!_tables.TryGetValue(tableName, out var table))
            {
                table = shape != null ? shape.Clone() : new DataTable(tableName);
                table.TableName = tableName;
                table.PrimaryKey = new DataColumn[0];
                foreach (DataColumn c in table.Columns)
                {
                    c.AutoIncrement = false;
                    c.ReadOnly = false;
                    c.AllowDBNull = true;
                }
                table.Constraints.Clear();
                _tables.Add(tableName, table);
            }
            return table;
        }

        private static void EnsureColumn(DataTable table, string column, object value, Type type = null)
        {
            if (!table.Columns.Contains(column))
            {
                table.Columns.Add(column, type ?? (value == null || value is DBNull ? typeof(string) : value.GetType()));
            }
        }

        private static bool IsZero(object o)
        {
            try { return Convert.ToDecimal(o, CultureInfo.InvariantCulture) <= 0; } catch { return false; }
        }

        private static long NextId(DataTable table, string key)
        {
            long max = 0;
            foreach (DataRow r in table.Rows)
            {
                if (r.RowState == DataRowState.Deleted || r.IsNull(key)) continue;
                try { max = Math.Max(max, Convert.ToInt64(r[key], CultureInfo.InvariantCulture)); } catch { }
            }
            return max + 1;
        }

        private static DataRow FindById(DataTable table, string key, object id)
        {
            return table.Rows.Cast<DataRow>().FirstOrDefault(r => r.RowState != DataRowState.Deleted && Same(r[key], id));
        }

        private static void RemoveById(DataTable table, string key, object id)
        {
            var row = FindById(table, key, id);
            if (row != null) table.Rows.Remove(row);
        }

        private static string WherePart(string sql)
        {
            var m = Regex.Match(sql, @"\bWHERE\b(?<w>.*?)(?:\bGROUP\s+BY\b|\bORDER\s+BY\b|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return m.Success ? m.Groups["w"].Value : string.Empty;
        }

        /// <summary>The "column = value" conditions of a WHERE part, with parameters resolved.</summary>
        private static List<(string Column, object Value)> Conditions(string where, Dictionary<string, object> values)
        {
            var list = new List<(string, object)>();
            foreach (Match c in WhereCondition.Matches(where ?? string.Empty))
            {
                object value;
                if (c.Groups["p"].Success)
                {
                    if (!values.TryGetValue(c.Groups["p"].Value, out value)) continue;
                }
                else if (c.Groups["n"].Success) value = c.Groups["n"].Value;
                else value = c.Groups["s"].Value.Replace("''", "'");
                // "1 = 2" (a query for the columns only) holds for no row; "1 = 1" for every row.
                if (Regex.IsMatch(c.Groups["c"].Value, @"^\d+$"))
                {
                    if (!Same(c.Groups["c"].Value, value)) list.Add((null, null));
                    continue;
                }
                list.Add((c.Groups["c"].Value, value));
            }
            // "column IN (1, 2, 3)": one of the numbers.
            foreach (Match c in InCondition.Matches(where ?? string.Empty))
            {
                list.Add((c.Groups["c"].Value, c.Groups["v"].Value.Split(',').Select(v => v.Trim()).ToArray()));
            }
            // Where the conditions are all AND-ed: "column IS NULL" (an empty value) and
            // "column BETWEEN a AND b" (a number from a to b).
            if (!Regex.IsMatch(where ?? string.Empty, @"\bOR\b", RegexOptions.IgnoreCase))
            {
                foreach (Match c in IsNullCondition.Matches(where ?? string.Empty))
                {
                    list.Add((c.Groups["c"].Value, DBNull.Value));
                }
                foreach (Match c in BetweenCondition.Matches(where ?? string.Empty))
                {
                    // Numbers only: a bound that is not one (a date given as text, a parameter not sent) filters nothing.
                    if (Number(Value(c.Groups["a"].Value, values)) is decimal low && Number(Value(c.Groups["b"].Value, values)) is decimal high) list.Add((c.Groups["c"].Value, new Range(low, high)));
                }
            }
            return list;
        }

        private static bool Matches(DataRow row, List<(string Column, object Value)> filters)
        {
            foreach (var (column, value) in filters)
            {
                if (column == null) return false;
                // A condition on a column the saved rows do not have (a joined table's) filters nothing.
                if (!row.Table.Columns.Contains(column)) continue;
                if (value is Range range ? !range.Holds(row[column]) : value is string[] any ? !any.Any(v => Same(row[column], v)) : !Same(row[column], value)) return false;
            }
            return true;
        }

        /// <summary>The numbers from Low to High, both included.</summary>
        private sealed class Range
        {
            private readonly decimal low, high;
            public Range(decimal low, decimal high) { this.low = low; this.high = high; }
            public bool Holds(object value) => Number(value) is decimal n && n >= low && n <= high;
        }

        private static decimal? Number(object o) =>
            o == null || o is DBNull || o is DateTime || o is bool || !decimal.TryParse(Text(o), NumberStyles.Number, CultureInfo.InvariantCulture, out var n) ? (decimal?)null : n;

        private static bool Same(object a, object b)
        {
            if ((a == null || a is DBNull) && (b == null || b is DBNull)) return true;
            if (a == null || a is DBNull || b == null || b is DBNull) return false;
            return string.Equals(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(object o)
        {
            if (o is bool b) return b ? "1" : "0";
            if (o is IFormattable f && !(o is DateTime)) return f.ToString(null, CultureInfo.InvariantCulture);
            if (o is DateTime d) return d.ToString("o", CultureInfo.InvariantCulture);
            return o.ToString();
        }

        /// <summary>
        /// The select list as (source column, result name, CONVERT's type, ROW_NUMBER's order column
        /// with "-" for DESC, ISNULL's literal), "*" standing for every column of the source; null for
        /// "*" alone or a list this reading cannot follow (then all columns are given).
        /// </summary>
        private static List<(string Source, string Name, Type Type, string RowNumberBy, object Fallback)> SelectedColumns(string sql, DataTable table)
        {
            var m = SelectList.Match(sql);
            if (!m.Success) return null;
            var list = new List<(string, string, Type, string, object)>();
            var parts = SplitValues(m.Groups["cols"].Value);
            foreach (var part in parts)
            {
                var p = part.Trim();
                if (p == "*" || p.EndsWith(".*"))
                {
                    if (parts.Count == 1) return null;
                    foreach (DataColumn c in table.Columns) list.Add((c.ColumnName, c.ColumnName, null, null, null));
                    continue;
                }
                // "name = expression" names it as "expression AS name" does.
                var named = Regex.Match(p, @"^\[?(?<a>\w+)\]?\s*=\s*(?<e>.+)$", RegexOptions.Singleline);
                var alias = named.Success ? named : Regex.Match(p, @"^(?<e>.+?)\s+(?:AS\s+)?(?:\[(?<a>[^\]]+)\]|(?<a>\w+))$", RegexOptions.IgnoreCase);
                var expression = alias.Success ? alias.Groups["e"].Value.Trim() : p;
                Type type = null;
                var convert = Regex.Match(expression, @"^CONVERT\s*\(\s*(?<t>\w+)\s*(?:\([^)]*\))?\s*,\s*(?<x>.+?)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (convert.Success)
                {
                    type = SqlType(convert.Groups["t"].Value);
                    expression = convert.Groups["x"].Value;
                    if (string.Equals(expression, "NULL", StringComparison.OrdinalIgnoreCase) && alias.Success)
                    {
                        list.Add((null, alias.Groups["a"].Value, type, null, null));
                        continue;
                    }
                }
                var rowNumber = Regex.Match(expression, @"^ROW_NUMBER\s*\(\s*\)\s*OVER\s*\(\s*ORDER\s+BY\s+(?:\w+\.)?\[?(?<c>\w+)\]?(?:\s+(?<d>ASC|DESC))?\s*\)$", RegexOptions.IgnoreCase);
                if (rowNumber.Success && alias.Success)
                {
                    list.Add((null, alias.Groups["a"].Value, null, (rowNumber.Groups["d"].Value.ToUpperInvariant() == "DESC" ? "-" : "") + rowNumber.Groups["c"].Value, null));
                    continue;
                }
                var column = Regex.Match(expression, @"^(?:\w+\.)?\[?(?<c>\w+)\]?$");
                var func = Regex.Match(expression, @"^\w+\s*\(\s*(?:\w+\.)?\[?(?<c>\w+)\]?\s*[,)]");
                var source = column.Success ? column.Groups["c"].Value : func.Success ? func.Groups["c"].Value : null;
                var name = alias.Success ? alias.Groups["a"].Value : source;
                if (name == null) return null;
                // "ISNULL(column, 0)" / "ISNULL(column, '')": the literal where the column holds no value.
                var isNull = Regex.Match(expression, @"^ISNULL\s*\(\s*(?:\w+\.)?\[?\w+\]?\s*,\s*(?:(?<n>-?\d+)|'(?<s>(?:[^']|'')*)')\s*\)$", RegexOptions.IgnoreCase);
                object fallback = !isNull.Success ? null : isNull.Groups["n"].Success ? (object)int.Parse(isNull.Groups["n"].Value, CultureInfo.InvariantCulture) : isNull.Groups["s"].Value.Replace("''", "'");
                list.Add((source ?? name, name, type, null, fallback));
            }
            return list;
        }

        /// <summary>The .NET type of a SQL type name (text for one not known here).</summary>
        private static Type SqlType(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "bit": return typeof(bool);
                case "tinyint": return typeof(byte);
                case "smallint": return typeof(short);
                case "int": return typeof(int);
                case "bigint": return typeof(long);
                case "decimal": case "numeric": case "money": return typeof(decimal);
                case "float": return typeof(double);
                case "date": case "datetime": case "datetime2": case "smalldatetime": return typeof(DateTime);
                default: return typeof(string);
            }
        }

        /// <summary>The SQL with each "(SELECT ...)" of the select list (before the outer FROM) replaced by "(NULL)".</summary>
        private static string Subqueries(string sql)
        {
            if (sql == null) return null;
            var m = Regex.Match(sql, @"\(\s*SELECT\b", RegexOptions.IgnoreCase);
            while (m.Success)
            {
                int depth = 0, end = m.Index;
                for (; end < sql.Length; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')' && --depth == 0) break;
                }
                // Only a subquery that comes before the outer FROM (the FROM outside any brackets).
                var before = sql.Substring(0, m.Index);
                if (end >= sql.Length || OuterFrom(before)) break;
                sql = before + "(NULL)" + sql.Substring(end + 1);
                m = Regex.Match(sql, @"\(\s*SELECT\b", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        /// <summary>Whether the text has a FROM outside brackets.</summary>
        private static bool OuterFrom(string sql)
        {
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')') depth--;
                else if (depth == 0 && string.Compare(sql, i, "FROM", 0, 4, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !char.IsLetterOrDigit(sql[i - 1])) && (i + 4 == sql.Length || !char.IsLetterOrDigit(sql[i + 4]))) return true;
            }
            return false;
        }

        /// <summary>Splits on commas outside brackets and quotes.</summary>
        private static List<string> SplitValues(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                var ch = s[i];
                if (ch == '\'') quoted = !quoted;
                else if (!quoted && ch == '(') depth++;
                else if (!quoted && ch == ')') depth--;
                else if (!quoted && depth == 0 && ch == ',')
                {
                    parts.Add(s.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start).Trim());
            return parts;
        }

        private static object Value(string expression, Dictionary<string, object> values)
        {
            var e = expression.Trim();
            if (e.StartsWith("@")) return values.TryGetValue(e, out var v) ? v : null;
            if (e.StartsWith("'") && e.EndsWith("'") && e.Length >= 2) return e.Substring(1, e.Length - 2).Replace("''", "'");
            if (string.Equals(e, "NULL", StringComparison.OrdinalIgnoreCase)) return null;
            if (long.TryParse(e, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (decimal.TryParse(e, NumberStyles.Number, CultureInfo.InvariantCulture, out var d)) return d;
            if (string.Equals(e, "GETDATE()", StringComparison.OrdinalIgnoreCase)) return DateTime.Now;
            return e;
        }
    }
}
