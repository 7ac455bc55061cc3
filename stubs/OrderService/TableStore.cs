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
    /// only, "column IS NULL", "column <> value", "column BETWEEN number AND number" and "column [NOT] IN
    /// (SELECT ...)", its subquery read as a query of its own), the select list as columns (with
    /// CONVERT's type and ROW_NUMBER() OVER (ORDER BY column)); a common table expression
    /// ("WITH name AS (SELECT ...) SELECT ... FROM name") is read as its query's rows.
    /// A query with GROUP BY or UNION [ALL], or whose joins are all LEFT JOINs, is read whole and
    /// evaluated as the database does (SqlReader): its tables joined on their ON conditions (INNER
    /// and LEFT), qualified and aliased columns, a WHERE of any AND/OR/NOT of comparisons, IS NULL,
    /// IN (a list or a SELECT), BETWEEN and LIKE, expressions with + - * / % under SQL's NULL rules (+ joins text),
    /// CASE, ISNULL/COALESCE, CAST/CONVERT and GETDATE(), GROUP BY with COUNT, SUM, AVG, MIN and
    /// MAX and HAVING, DISTINCT, TOP, ORDER BY, and UNION named by its first SELECT. One it cannot
    /// read (a subquery elsewhere, a derived table, another function) is answered as above.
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
        private static readonly Regex InSelect = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s+(?<not>NOT\s+)?IN\s*(?=\(\s*SELECT\b)", RegexOptions.IgnoreCase);
        private static readonly Regex IsNullCondition = new Regex(@"(?<![\w\[.])(?<!\bNOT\s+)(?:\w+\.)?\[?(?<c>\w+)\]?\s+IS\s+NULL\b", RegexOptions.IgnoreCase);
        private static readonly Regex NotEqualCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s*(?:<>|!=)\s*(?<v>@\w+|-?\d+(?:\.\d+)?|'(?:[^']|'')*')", RegexOptions.IgnoreCase);
        private static readonly Regex BetweenCondition = new Regex(@"(?:\w+\.)?\[?(?<c>\w+)\]?\s+BETWEEN\s+(?<a>@\w+|-?\d+(?:\.\d+)?|'[^']*')\s+AND\s+(?<b>@\w+|-?\d+(?:\.\d+)?|'[^']*')", RegexOptions.IgnoreCase);
        private static readonly Regex CommonTable = new Regex(@"^\s*;?\s*WITH\s+\[?(?<n>\w+)\]?\s*(?:\([^)]*\)\s*)?AS\s*\(", RegexOptions.IgnoreCase);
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
                int open = with.Index + with.Length - 1, end = Closing(sql, open);
                if (end < sql.Length)
                {
                    var inner = Query(sql.Substring(open + 1, end - open - 1), parameters, with.Groups["n"].Value, common);
                    return Query(sql.Substring(end + 1), parameters, resultName, inner);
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
                // Grouping, UNION and LEFT joins: the whole query evaluated (one it cannot read is answered as below).
                if (Relational(sql ?? string.Empty))
                {
                    try { return Answer(new SqlReader(sql, values, name => common != null && string.Equals(common.TableName, name, StringComparison.OrdinalIgnoreCase) ? common : _tables.TryGetValue(name, out var t) ? t : new DataTable(name)).Run(tableName), resultName ?? tableName); }
                    catch (NotSupportedException) { }
                }
                DataTable stored = null;
                if (common != null && string.Equals(common.TableName, tableName, StringComparison.OrdinalIgnoreCase)) stored = common;
                else _tables.TryGetValue(tableName, out stored);
                var source = stored ?? new DataTable(tableName);
                var among = InSubqueries(ref sql, parameters);
                var where = WherePart(sql ?? string.Empty);
                var filters = Conditions(where, values);
                if (!Regex.IsMatch(where, @"\bOR\b", RegexOptions.IgnoreCase)) filters.AddRange(among);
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
                return Answer(result, resultName ?? tableName);
            }
        }

        /// <summary>
        /// As the database's answer: a selected ID column is the result's key (callers use Rows.Find),
        /// numbered for new rows as an identity column is (the save gives them their number).
        /// </summary>
        private static DataTable Answer(DataTable result, string name)
        {
            result.TableName = name;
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

        /// <summary>
        /// Whether the query is read whole: one with GROUP BY or UNION, one whose joins are all LEFT
        /// JOINs, or one that selects all columns ("*", "alias.*") of joined tables. Any other with
        /// INNER JOINs is answered from its first table's rows, as before.
        /// </summary>
        private static bool Relational(string sql) => Regex.IsMatch(sql, @"\b(?:UNION|GROUP\s+BY)\b", RegexOptions.IgnoreCase)
            || Regex.IsMatch(sql, @"^\s*SELECT\s+(?:\[?\w+\]?\.)?\*\s+FROM\b.*\bJOIN\b", RegexOptions.IgnoreCase | RegexOptions.Singleline)
            || Regex.Matches(sql, @"\bJOIN\b", RegexOptions.IgnoreCase).Count is int joins && joins > 0 && Regex.Matches(sql, @"\bLEFT\s+(?:OUTER\s+)?JOIN\b", RegexOptions.IgnoreCase).Count == joins;

        /// <summary>The first column of the first row; COUNT(...) gives the number of rows, CAST(COUNT(...) AS BIT) whether there are any.</summary>
        public object Scalar(string sql, object[] parameters)
        {
            var dt = Query(sql, parameters);
            if (Regex.IsMatch(sql ?? string.Empty, @"^\s*SELECT\s+COUNT\s*\(", RegexOptions.IgnoreCase) && !Relational(sql))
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
        /// the same ID (or are inserted), deleted rows are removed; the stored table gains the
        /// columns it lacks. Returns the saved rows.
        /// </summary>
        public DataTable Save(DataTable dt)
        {
            lock (_lock)
            {
                var table = GetOrCreate(dt.TableName, dt);
                var key = KeyColumn(dt);
                var result = dt.Clone();
                foreach (DataColumn c in dt.Columns)
                {
                    EnsureColumn(table, c.ColumnName, null, c.DataType);
                }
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

        /// <summary>
        /// Each "column [NOT] IN (SELECT ...)" of the query's WHERE, its subquery read as a query of its own
        /// with the same parameters and replaced by "(NULL)" (its conditions are not the outer
        /// query's): the condition that the column's value is [not] among the subquery's answers.
        /// </summary>
        private List<(string Column, object Value)> InSubqueries(ref string sql, object[] parameters)
        {
            var list = new List<(string, object)>();
            var where = Outer(sql ?? string.Empty, "WHERE");
            for (var m = where < 0 ? Match.Empty : InSelect.Match(sql, where); m.Success; m = InSelect.Match(sql, where))
            {
                int start = m.Index + m.Length, end = Closing(sql, start);
                if (end >= sql.Length) break;
                var answer = Query(sql.Substring(start + 1, end - start - 1), parameters);
                list.Add((m.Groups["c"].Value, new Among(answer.Rows.Cast<DataRow>().Select(r => r[0]).ToArray(), m.Groups["not"].Success)));
                sql = sql.Substring(0, start) + "(NULL)" + sql.Substring(end + 1);
            }
            return list;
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
                list.Add((c.Groups["c"].Value, new Among(c.Groups["v"].Value.Split(',').Select(v => v.Trim()).ToArray(), false)));
            }
            // Where the conditions are all AND-ed: "column IS NULL" (an empty value),
            // "column <> value" (any other value, or none) and "column BETWEEN a AND b" (a number from a to b).
            if (!Regex.IsMatch(where ?? string.Empty, @"\bOR\b", RegexOptions.IgnoreCase))
            {
                foreach (Match c in IsNullCondition.Matches(where ?? string.Empty))
                {
                    list.Add((c.Groups["c"].Value, DBNull.Value));
                }
                foreach (Match c in NotEqualCondition.Matches(where ?? string.Empty))
                {
                    // A parameter not sent filters nothing.
                    if (!c.Groups["v"].Value.StartsWith("@") || values.ContainsKey(c.Groups["v"].Value)) list.Add((c.Groups["c"].Value, new Other(Value(c.Groups["v"].Value, values))));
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
                if (value is Range range ? !range.Holds(row[column]) : value is Other other ? Same(row[column], other.Value) : value is Among among ? !among.Holds(row[column]) : !Same(row[column], value)) return false;
            }
            return true;
        }

        /// <summary>Any value but this one ("column <> value").</summary>
        private sealed class Other
        {
            public object Value { get; }
            public Other(object value) { Value = value; }
        }

        /// <summary>A value [not] among a list's values ("column IN (1, 2)") or a subquery's answers ("column [NOT] IN (SELECT ...)").</summary>
        private sealed class Among
        {
            private readonly object[] values;
            private readonly bool not;
            public Among(object[] values, bool not) { this.values = values; this.not = not; }
            public bool Holds(object value) => !(value is DBNull) && values.Any(v => Same(value, v)) != not;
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
                var convert = Regex.Match(expression, @"^(?:CONVERT\s*\(\s*(?<t>\w+)\s*(?:\([^)]*\))?\s*,\s*(?<x>.+?)|CAST\s*\(\s*(?<x>.+?)\s+AS\s+(?<t>\w+)\s*(?:\([^)]*\))?)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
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
                var end = Closing(sql, m.Index);
                // Only a subquery that comes before the outer FROM (the FROM outside any brackets).
                var before = sql.Substring(0, m.Index);
                if (end >= sql.Length || Outer(before, "FROM") >= 0) break;
                sql = before + "(NULL)" + sql.Substring(end + 1);
                m = Regex.Match(sql, @"\(\s*SELECT\b", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        /// <summary>Where the bracket opened at the given place closes (the text's length where it doesn't).</summary>
        private static int Closing(string sql, int open)
        {
            int depth = 0, end = open;
            for (; end < sql.Length; end++)
            {
                if (sql[end] == '(') depth++;
                else if (sql[end] == ')' && --depth == 0) break;
            }
            return end;
        }

        /// <summary>Where the text has the word outside brackets (-1 where it hasn't).</summary>
        private static int Outer(string sql, string word)
        {
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')') depth--;
                else if (depth == 0 && string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !char.IsLetterOrDigit(sql[i - 1])) && (i + word.Length == sql.Length || !char.IsLetterOrDigit(sql[i + word.Length]))) return i;
            }
            return -1;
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

        /// <summary>
        /// A SELECT with joins, grouping or UNION, read whole: its sources joined on their ON
        /// conditions (INNER, LEFT, CROSS or a comma), then the WHERE, GROUP BY with its aggregates
        /// and HAVING, the select list's expressions, UNION [ALL] (named by the first SELECT),
        /// ORDER BY and TOP, as the database evaluates them (NULL makes a condition unknown and a
        /// sum or concatenation NULL; integers divide as integers).
        /// </summary>
        private sealed class SqlReader
        {
            private static readonly Regex Token = new Regex(@"\G(?:\s|--[^\n]*)*(?:\[(?<q>[^\]]*)\]|N?'(?<s>(?:[^']|'')*)'|(?<n>\d+(?:\.\d+)?)|(?<p>@@?\w+)|(?<i>[A-Za-z_#][\w$#]*)|(?<o><=|>=|<>|!=|[-+*/%=<>(),.;]))", RegexOptions.Singleline);
            private static readonly HashSet<string> Reserved = new HashSet<string>("FROM WHERE GROUP ORDER HAVING UNION ON JOIN INNER LEFT RIGHT FULL CROSS OUTER WITH AS AND OR NOT IS IN LIKE BETWEEN THEN ELSE END WHEN ASC DESC".Split(' '), StringComparer.OrdinalIgnoreCase);
            private static readonly Type[] Numeric = { typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(decimal), typeof(float), typeof(double) };
            private readonly List<(char Kind, string Text)> tokens = new List<(char, string)>();
            private readonly Dictionary<string, object> values;
            private readonly Func<string, DataTable> table;
            private int at, aggregates;

            /// <summary>The rows joined so far, one per source (null where a LEFT JOIN found none); a group's rows; the result's values by name (for ORDER BY).</summary>
            private sealed class Env
            {
                public List<(string Alias, DataTable Table)> From;
                public DataRow[] Rows;
                public List<Env> Group;
                public Dictionary<string, object> Out;

                public object Column(string qualifier, string name)
                {
                    if (qualifier == null && Out != null && Out.TryGetValue(name, out var o)) return o;
                    for (int i = 0; i < From.Count; i++)
                    {
                        if ((qualifier == null || Named(From[i], qualifier)) && From[i].Table.Columns.Contains(name)) return Rows[i] == null || Rows[i].IsNull(name) ? null : Rows[i][name];
                    }
                    return Out != null && Out.TryGetValue(name, out o) ? o : null;
                }
            }

            private sealed class Select
            {
                public bool Distinct, Aggregate;
                public int? Top;
                public List<(string Name, Func<Env, object> Value, string Star, string Qualifier, string Column)> Items = new List<(string, Func<Env, object>, string, string, string)>();
                public List<(string Alias, DataTable Table)> From = new List<(string, DataTable)>();
                public List<(bool Left, Func<Env, object> On)> Joins = new List<(bool, Func<Env, object>)>();
                public Func<Env, object> Where, Having;
                public List<Func<Env, object>> GroupBy = new List<Func<Env, object>>();
                public List<string> Names;
                public List<Type> Hints;
            }

            public SqlReader(string sql, Dictionary<string, object> values, Func<string, DataTable> table)
            {
                this.values = values;
                this.table = table;
                var end = 0;
                for (var m = Token.Match(sql); m.Success; m = Token.Match(sql, end = m.Index + m.Length))
                {
                    var kind = "qsnpio".First(k => m.Groups[k.ToString()].Success);
                    tokens.Add((kind, m.Groups[kind.ToString()].Value));
                }
                if (!string.IsNullOrWhiteSpace(sql.Substring(end))) throw new NotSupportedException("The order service stand-in cannot read this SQL at '" + sql.Substring(end).Trim() + "'.");
            }

            private static bool Named((string Alias, DataTable Table) source, string name) =>
                string.Equals(source.Alias, name, StringComparison.OrdinalIgnoreCase) || string.Equals(source.Table.TableName, name, StringComparison.OrdinalIgnoreCase);
            private char Kind(int ahead = 0) => at + ahead < tokens.Count ? tokens[at + ahead].Kind : '\0';
            private bool Is(string word, int ahead = 0) => (Kind(ahead) == 'i' || Kind(ahead) == 'o') && string.Equals(tokens[at + ahead].Text, word, StringComparison.OrdinalIgnoreCase);
            private bool Take(string word) => Is(word) && ++at > 0;
            private void Need(string word) { if (!Take(word)) throw Fault("'" + word + "'"); }
            private NotSupportedException Fault(string wanted) =>
                new NotSupportedException("The order service stand-in cannot read this SQL: " + wanted + " expected at '" + string.Join(" ", tokens.Skip(at).Take(8).Select(t => t.Text)) + "'.");

            public DataTable Run(string name)
            {
                var branches = new List<Select> { ReadSelect() };
                var distinct = false;
                while (Take("UNION"))
                {
                    distinct |= !Take("ALL");
                    branches.Add(ReadSelect());
                }
                var order = new List<(Func<Env, object> Key, int Position, bool Descending)>();
                if (Take("ORDER"))
                {
                    Need("BY");
                    do
                    {
                        // "ORDER BY 2": the result's second column.
                        var position = Kind() == 'n' && (at + 1 == tokens.Count || Is(",", 1) || Is("ASC", 1) || Is("DESC", 1)) ? int.Parse(tokens[at++].Text, CultureInfo.InvariantCulture) : 0;
                        var key = position == 0 ? Expression() : null;
                        var descending = Take("DESC");
                        if (!descending) Take("ASC");
                        order.Add((key, position, descending));
                    } while (Take(","));
                }
                Take(";");
                if (at < tokens.Count) throw Fault("the end");
                var rows = branches.SelectMany(Execute).ToList();
                var names = branches[0].Names;
                foreach (var (env, row) in rows)
                {
                    env.Out = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < names.Count && i < row.Length; i++) if (names[i] != null && !env.Out.ContainsKey(names[i])) env.Out[names[i]] = row[i];
                }
                if (distinct) rows = rows.GroupBy(r => Key(r.Values)).Select(g => g.First()).ToList();
                var comparer = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : Compare(a, b) ?? 0);
                IOrderedEnumerable<(Env Env, object[] Values)> ordered = null;
                foreach (var (key, position, descending) in order)
                {
                    Func<(Env Env, object[] Values), object> by = r => position > 0 ? r.Values[position - 1] : key(r.Env);
                    ordered = ordered == null ? (descending ? rows.OrderByDescending(by, comparer) : rows.OrderBy(by, comparer)) : descending ? ordered.ThenByDescending(by, comparer) : ordered.ThenBy(by, comparer);
                }
                if (ordered != null) rows = ordered.ToList();
                if (branches.Count == 1 && branches[0].Top is int top) rows = rows.Take(top).ToList();

                // The columns typed by their values (the widest number where they differ), else as their source column.
                var result = new DataTable(name);
                for (int i = 0; i < names.Count; i++)
                {
                    var type = rows.Select(r => r.Values[i]).Where(v => v != null).Aggregate((Type)null, (t, v) => t == null || t == v.GetType() ? v.GetType()
                        : Array.IndexOf(Numeric, t) >= 0 && Array.IndexOf(Numeric, v.GetType()) >= 0 ? Numeric[Math.Max(Array.IndexOf(Numeric, t), Array.IndexOf(Numeric, v.GetType()))] : typeof(string));
                    // Unnamed and repeated names are numbered as the database's data adapter numbers them ("Column1", "Name1").
                    var column = names[i] ?? "Column1";
                    for (int n = 1; result.Columns.Contains(column); n++) column = (names[i] ?? "Column") + n;
                    result.Columns.Add(column, type ?? branches[0].Hints[i] ?? typeof(string));
                }
                foreach (var (_, row) in rows)
                {
                    result.Rows.Add(row.Select((v, i) => Fit(v, result.Columns[i].DataType)).ToArray());
                }
                return result;
            }

            private static object Fit(object value, Type type)
            {
                if (value == null) return DBNull.Value;
                if (type.IsInstanceOfType(value)) return value;
                if (type == typeof(string)) return Text(value);
                try { return Convert.ChangeType(value, type, CultureInfo.InvariantCulture); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return DBNull.Value; }
            }

            private static string Key(IEnumerable<object> values) => string.Join("\u0001", values.Select(v => v == null ? "\u0000" : Text(v).TrimEnd().ToUpperInvariant()));

            private Select ReadSelect()
            {
                var s = new Select();
                Need("SELECT");
                s.Distinct = Take("DISTINCT");
                if (Take("TOP"))
                {
                    var bracketed = Take("(");
                    s.Top = int.Parse(tokens[at++].Text, CultureInfo.InvariantCulture);
                    if (bracketed) Need(")");
                }
                var before = aggregates;
                do s.Items.Add(ReadItem()); while (Take(","));
                s.Aggregate = aggregates > before;
                if (Take("FROM"))
                {
                    s.From.Add(ReadSource());
                    while (true)
                    {
                        bool left = Take("LEFT") | Take("OUTER"), inner = Take("INNER"), cross = Take("CROSS");
                        if (Take(","))
                        {
                            s.From.Add(ReadSource());
                            s.Joins.Add((false, null));
                            continue;
                        }
                        if (!Take("JOIN"))
                        {
                            if (left || inner || cross) throw Fault("JOIN");
                            break;
                        }
                        s.From.Add(ReadSource());
                        if (cross) s.Joins.Add((false, null));
                        else
                        {
                            Need("ON");
                            s.Joins.Add((left, Expression()));
                        }
                    }
                }
                if (Take("WHERE")) s.Where = Expression();
                if (Take("GROUP"))
                {
                    Need("BY");
                    do s.GroupBy.Add(Expression()); while (Take(","));
                }
                if (Take("HAVING")) s.Having = Expression();
                return s;
            }

            /// <summary>"[db].[dbo].[Table] [AS] alias [WITH (NOLOCK)]".</summary>
            private (string Alias, DataTable Table) ReadSource()
            {
                string name = null;
                do
                {
                    if (Kind() == 'i' || Kind() == 'q') name = tokens[at++].Text;
                } while (Take("."));
                if (name == null) throw Fault("a table");
                var alias = name;
                if (Take("AS") || Kind() == 'q' || Kind() == 'i' && !Reserved.Contains(tokens[at].Text)) alias = tokens[at++].Text;
                // Table hints: "WITH (NOLOCK)", "(NOLOCK)".
                if (Take("WITH") || Is("(") && Kind(1) == 'i' && Is(")", 2))
                {
                    Need("(");
                    while (!Take(")")) at++;
                }
                return (alias, table(name));
            }

            private (string, Func<Env, object>, string, string, string) ReadItem()
            {
                if (Take("*")) return (null, null, "", null, null);
                if ((Kind() == 'i' || Kind() == 'q') && Is(".", 1) && Is("*", 2))
                {
                    at += 3;
                    return (null, null, tokens[at - 3].Text, null, null);
                }
                // "name = expression" names it as "expression AS name" does.
                string alias = null;
                if ((Kind() == 'i' || Kind() == 'q') && Is("=", 1))
                {
                    alias = tokens[at].Text;
                    at += 2;
                }
                var start = at;
                var value = Expression();
                // A bare column ("t.Column") is named after its column.
                string column = null, qualifier = null;
                if ((at - start) % 2 == 1 && Enumerable.Range(start, at - start).All(k => (k - start) % 2 == 0 ? tokens[k].Kind == 'i' || tokens[k].Kind == 'q' : tokens[k].Text == "."))
                {
                    column = tokens[at - 1].Text;
                    qualifier = at - start >= 3 ? tokens[at - 3].Text : null;
                }
                if (alias == null && (Take("AS") || Kind() == 'q' || Kind() == 's' || Kind() == 'i' && !Reserved.Contains(tokens[at].Text))) alias = tokens[at++].Text;
                return (alias ?? column, value, null, qualifier, column);
            }

            private List<(Env Env, object[] Values)> Execute(Select s)
            {
                // The select list, "*" and "alias.*" read as the sources' columns.
                var items = new List<(string Name, Func<Env, object> Value, Type Hint)>();
                foreach (var (name, value, star, qualifier, column) in s.Items)
                {
                    if (star == null)
                    {
                        var source = column == null ? default : s.From.FirstOrDefault(f => (qualifier == null || Named(f, qualifier)) && f.Table.Columns.Contains(column));
                        items.Add((name, value, source.Table?.Columns[column].DataType));
                        continue;
                    }
                    foreach (var f in s.From.Where(f => star == "" || Named(f, star)))
                    {
                        foreach (DataColumn c in f.Table.Columns) items.Add((c.ColumnName, e => e.Column(f.Alias, c.ColumnName), c.DataType));
                    }
                }
                s.Names = items.Select(i => i.Name).ToList();
                s.Hints = items.Select(i => i.Hint).ToList();

                var envs = new List<Env> { new Env { From = s.From, Rows = new DataRow[s.From.Count] } };
                for (int k = 0; k < s.From.Count; k++)
                {
                    var next = new List<Env>();
                    foreach (var env in envs)
                    {
                        var found = false;
                        foreach (DataRow row in s.From[k].Table.Rows)
                        {
                            var rows = (DataRow[])env.Rows.Clone();
                            rows[k] = row;
                            var joined = new Env { From = s.From, Rows = rows };
                            if (k > 0 && s.Joins[k - 1].On != null && !True(s.Joins[k - 1].On(joined))) continue;
                            next.Add(joined);
                            found = true;
                        }
                        // LEFT JOIN: the row kept, the joined table's columns NULL.
                        if (!found && k > 0 && s.Joins[k - 1].Left) next.Add(env);
                    }
                    envs = next;
                }
                if (s.Where != null) envs = envs.Where(e => True(s.Where(e))).ToList();
                if (s.GroupBy.Count > 0 || s.Aggregate)
                {
                    envs = envs.GroupBy(e => Key(s.GroupBy.Select(g => g(e)))).Select(g => new Env { From = s.From, Rows = g.First().Rows, Group = g.ToList() }).ToList();
                    // Aggregates without GROUP BY: one row, also for no rows.
                    if (s.GroupBy.Count == 0 && envs.Count == 0) envs.Add(new Env { From = s.From, Rows = new DataRow[s.From.Count], Group = new List<Env>() });
                    if (s.Having != null) envs = envs.Where(e => True(s.Having(e))).ToList();
                }
                var result = envs.Select(e => (e, items.Select(i => i.Value(e)).ToArray())).ToList();
                return s.Distinct ? result.GroupBy(r => Key(r.Item2)).Select(g => g.First()).ToList() : result;
            }

            // Expressions, by precedence: OR, AND, NOT, comparisons, + -, * / %, unary minus, terms.
            // Conditions give true, false or null (unknown).
            private Func<Env, object> Expression() => Chain(Conjunction, new[] { "OR" }, (op, x, y) => True(x) || True(y) ? true : x == null || y == null ? null : (object)false);
            private Func<Env, object> Conjunction() => Chain(Negation, new[] { "AND" }, (op, x, y) => x is false || y is false ? false : x == null || y == null ? null : (object)true);
            private Func<Env, object> Sum() => Chain(Product, new[] { "+", "-" }, (op, x, y) => Arithmetic(op[0], x, y));
            private Func<Env, object> Product() => Chain(Term, new[] { "*", "/", "%" }, (op, x, y) => Arithmetic(op[0], x, y));

            /// <summary>Operands of one precedence, joined left to right by its operators.</summary>
            private Func<Env, object> Chain(Func<Func<Env, object>> operand, string[] operators, Func<string, object, object, object> apply)
            {
                var left = operand();
                for (string next; (next = operators.FirstOrDefault(w => Is(w))) != null;)
                {
                    at++;
                    var (a, op, b) = (left, next, operand());
                    left = e => apply(op, a(e), b(e));
                }
                return left;
            }

            private Func<Env, object> Negation()
            {
                if (!Take("NOT")) return Predicate();
                var a = Negation();
                return e => a(e) is bool b ? !b : (object)null;
            }

            private Func<Env, object> Predicate()
            {
                var left = Sum();
                foreach (var op in new[] { "=", "<>", "!=", "<=", ">=", "<", ">" })
                {
                    if (!Take(op)) continue;
                    var right = Sum();
                    return e => Compare(left(e), right(e)) is int c ? op == "=" ? c == 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : op == ">=" ? c >= 0 : c != 0 : (object)null;
                }
                if (Take("IS"))
                {
                    var not = Take("NOT");
                    Need("NULL");
                    return e => (left(e) == null) != not;
                }
                var negated = Take("NOT");
                Func<Env, object> test;
                if (Take("IN"))
                {
                    Need("(");
                    Func<Env, IEnumerable<object>> list;
                    if (Is("SELECT"))
                    {
                        // "IN (SELECT ...)": the values of the subquery's first column, read once.
                        var sub = ReadSelect();
                        var answer = new Lazy<List<object>>(() => Execute(sub).Select(r => r.Values[0]).ToList());
                        list = e => answer.Value;
                    }
                    else
                    {
                        var items = new List<Func<Env, object>>();
                        do items.Add(Sum()); while (Take(","));
                        list = e => items.Select(v => v(e));
                    }
                    Need(")");
                    test = e => { var x = left(e); var found = list(e).Select(v => Compare(x, v)).ToList(); return found.Contains(0) ? true : found.Contains(null) ? null : (object)false; };
                }
                else if (Take("BETWEEN"))
                {
                    var low = Sum();
                    Need("AND");
                    var high = Sum();
                    test = e => Compare(left(e), low(e)) is int a && Compare(left(e), high(e)) is int b ? a >= 0 && b <= 0 : (object)null;
                }
                else if (Take("LIKE"))
                {
                    var pattern = Sum();
                    test = e => left(e) is object x && pattern(e) is object p
                        ? Regex.IsMatch(Text(x), "^" + Regex.Replace(Regex.Escape(Text(p)), @"%|_|\\\[(.*?)]", m => m.Value == "%" ? ".*" : m.Value == "_" ? "." : "[" + m.Groups[1].Value + "]") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                        : (object)null;
                }
                else if (negated) throw Fault("IN, BETWEEN or LIKE");
                else return left;
                return negated ? e => test(e) is bool b ? !b : (object)null : test;
            }

            private Func<Env, object> Term()
            {
                var (kind, text) = at < tokens.Count ? tokens[at++] : throw Fault("a value");
                if (kind == 'n') { var n = int.TryParse(text, out var i) ? i : (object)decimal.Parse(text, CultureInfo.InvariantCulture); return e => n; }
                if (kind == 's') { var s = text.Replace("''", "'"); return e => s; }
                if (kind == 'p') return e => values.TryGetValue(text, out var v) && !(v is DBNull) ? v : null;
                if (kind == 'o' && text == "-") { var a = Term(); return e => Arithmetic('-', 0, a(e)); }
                if (kind == 'o' && text == "(")
                {
                    var inner = Expression();
                    Need(")");
                    return inner;
                }
                if (kind == 'i' && text.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return e => null;
                if (kind == 'i' && text.Equals("CASE", StringComparison.OrdinalIgnoreCase)) return Case();
                if (kind == 'i' && Take("(")) return Function(text.ToUpperInvariant());
                if (kind != 'i' && kind != 'q') throw Fault("a value");
                // A column, "[db].[dbo].table.column" read as "table.column".
                string qualifier = null, name = text;
                while (Take("."))
                {
                    qualifier = name;
                    name = Kind() == 'i' || Kind() == 'q' ? tokens[at++].Text : throw Fault("a column");
                }
                return e => e.Column(qualifier, name);
            }

            /// <summary>"CASE WHEN condition THEN value ... [ELSE value] END" and "CASE value WHEN value THEN value ... END".</summary>
            private Func<Env, object> Case()
            {
                var subject = Is("WHEN") ? null : Sum();
                var cases = new List<(Func<Env, object> When, Func<Env, object> Then)>();
                while (Take("WHEN"))
                {
                    var when = subject == null ? Expression() : Sum();
                    Need("THEN");
                    cases.Add((when, Expression()));
                }
                var otherwise = Take("ELSE") ? Expression() : e => null;
                Need("END");
                return e =>
                {
                    foreach (var (when, then) in cases)
                    {
                        if (subject == null ? True(when(e)) : Compare(subject(e), when(e)) == 0) return then(e);
                    }
                    return otherwise(e);
                };
            }

            /// <summary>After "name(": CAST, CONVERT, ISNULL/COALESCE, GETDATE and the aggregates COUNT, SUM, AVG, MIN, MAX.</summary>
            private Func<Env, object> Function(string name)
            {
                if (name == "CAST" || name == "CONVERT")
                {
                    Func<Env, object> value = null;
                    if (name == "CAST")
                    {
                        value = Expression();
                        Need("AS");
                    }
                    var type = Kind() == 'i' ? tokens[at++].Text : throw Fault("a type");
                    if (Take("(")) while (!Take(")")) at++;
                    if (name == "CONVERT")
                    {
                        Need(",");
                        value = Expression();
                        if (Take(",")) Sum(); // the style of a date's text
                    }
                    Need(")");
                    return e => Cast(value(e), type);
                }
                if (new[] { "COUNT", "SUM", "AVG", "MIN", "MAX" }.Contains(name))
                {
                    aggregates++;
                    var distinct = Take("DISTINCT");
                    Func<Env, object> value = Take("*") ? e => 1 : Expression();
                    Need(")");
                    return e =>
                    {
                        var all = (e.Group ?? new List<Env> { e }).Select(value).Where(v => v != null);
                        var list = (distinct ? all.GroupBy(v => Key(new[] { v })).Select(g => g.First()) : all).ToList();
                        var comparer = Comparer<object>.Create((a, b) => Compare(a, b) ?? 0);
                        switch (name)
                        {
                            case "COUNT": return list.Count;
                            case "MIN": return list.OrderBy(v => v, comparer).FirstOrDefault();
                            case "MAX": return list.OrderBy(v => v, comparer).LastOrDefault();
                        }
                        var sum = list.Count == 0 ? null : list.Aggregate((a, b) => Arithmetic('+', a, b));
                        return name == "SUM" || sum == null ? sum : Arithmetic('/', sum, list.Count);
                    };
                }
                var args = new List<Func<Env, object>>();
                if (!Take(")"))
                {
                    do args.Add(Expression()); while (Take(","));
                    Need(")");
                }
                switch (name)
                {
                    case "ISNULL": case "COALESCE": return e => args.Select(a => a(e)).FirstOrDefault(v => v != null);
                    case "GETDATE": return e => DateTime.Now;
                    default: throw Fault("a function it knows, not " + name);
                }
            }

            private static bool True(object condition) => condition is true;

            /// <summary>Compares as numbers, dates or text (case-insensitive, trailing spaces ignored); null when either is NULL.</summary>
            private static int? Compare(object a, object b)
            {
                if (a == null || b == null) return null;
                if (a is bool x) a = x ? 1 : 0;
                if (b is bool y) b = y ? 1 : 0;
                if (a is DateTime || b is DateTime)
                {
                    return DateTime.Compare(Convert.ToDateTime(a, CultureInfo.InvariantCulture), Convert.ToDateTime(b, CultureInfo.InvariantCulture));
                }
                if ((!(a is string) || !(b is string)) && Number(a) is decimal m && Number(b) is decimal n) return m.CompareTo(n);
                return string.Compare(Text(a).TrimEnd(), Text(b).TrimEnd(), StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>+ - * / % with NULL giving NULL; + of text joins it; whole numbers stay whole (7 / 2 = 3).</summary>
            private static object Arithmetic(char op, object a, object b)
            {
                if (a == null || b == null) return null;
                if (op == '+' && (a is string || b is string)) return Text(a) + Text(b);
                if (a is DateTime d) return d.AddDays((double)(Number(b) ?? 0) * (op == '-' ? -1 : 1));
                if (a is bool x) a = x ? 1 : 0;
                if (b is bool y) b = y ? 1 : 0;
                if (Array.IndexOf(Numeric, a.GetType()) is int i && i > 0 && i < 5 && Array.IndexOf(Numeric, b.GetType()) is int j && j > 0 && j < 5)
                {
                    long l = Convert.ToInt64(a, CultureInfo.InvariantCulture), r = Convert.ToInt64(b, CultureInfo.InvariantCulture);
                    var whole = op == '+' ? l + r : op == '-' ? l - r : op == '*' ? l * r : op == '/' ? l / r : l % r;
                    return Math.Max(i, j) <= 3 ? (object)(int)whole : whole;
                }
                if (a is double || b is double || a is float || b is float)
                {
                    double l = Convert.ToDouble(a, CultureInfo.InvariantCulture), r = Convert.ToDouble(b, CultureInfo.InvariantCulture);
                    return op == '+' ? l + r : op == '-' ? l - r : op == '*' ? l * r : op == '/' ? l / r : l % r;
                }
                decimal p = Number(a) ?? throw new FormatException("Not a number: " + a), q = Number(b) ?? throw new FormatException("Not a number: " + b);
                return op == '+' ? p + q : op == '-' ? p - q : op == '*' ? p * q : op == '/' ? p / q : p % q;
            }

            /// <summary>CAST/CONVERT to a SQL type: text, a date ("date" without its time), a number or a bit.</summary>
            private static object Cast(object value, string type)
            {
                var target = SqlType(type);
                if (value == null || target == typeof(string)) return value == null ? null : Text(value);
                if (target == typeof(DateTime))
                {
                    var d = value as DateTime? ?? DateTime.Parse(Text(value), CultureInfo.InvariantCulture);
                    return type.Equals("date", StringComparison.OrdinalIgnoreCase) ? d.Date : d;
                }
                if (target == typeof(bool)) return Number(value) is decimal n ? n != 0 : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                return Convert.ChangeType(value is bool b ? (b ? 1 : 0) : value, target, CultureInfo.InvariantCulture);
            }
        }
    }
}
