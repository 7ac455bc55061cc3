using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jint;
using Jint.Native;
using JavaScriptValidation.Domain;

namespace JavaScriptValidation
{
    /// <summary>
    /// Checks field values against validation rules written as JavaScript functions.
    /// <para>
    /// The rules table names, for a table and a column, the function that checks it: columns
    /// TableName, ColumnName, FunctionName, ErrorMessage and IsConfirm (a warning the user may
    /// accept rather than an error). The functions table holds the script text that defines each
    /// function: columns FunctionName and Script. A rule function is called as
    /// <c>name(value, row)</c>, where row holds the other fields of the record by column name,
    /// and passes the value by returning a true value. DBNull reaches the scripts as null.
    /// </para>
    /// </summary>
    public class JScript
    {
        private readonly bool checkConfirmRules;
        private readonly object engineLock = new object();
        private Engine engine;

        /// <param name="checkConfirmRules">False skips the rules flagged IsConfirm, for callers
        /// that cannot ask the user to accept a warning.</param>
        public JScript(DataTable fieldValidationRulesDataSource, DataTable fieldValidationJScriptFunctionsDataSource, bool checkConfirmRules)
        {
            FieldValidationRulesDataSource = fieldValidationRulesDataSource;
            FieldValidationJScriptFunctionsDataSource = fieldValidationJScriptFunctionsDataSource;
            this.checkConfirmRules = checkConfirmRules;
        }

        public DataTable FieldValidationRulesDataSource { get; }

        public DataTable FieldValidationJScriptFunctionsDataSource { get; }

        /// <summary>
        /// Runs the rules of one field in the order of the rules table and returns the first that
        /// fails, or Empty when all pass or the field has no rule. Table and column names match
        /// without regard to case.
        /// </summary>
        public JScriptFunctionResult Check(string tableName, string columnName, object value, Dictionary<string, object> row)
        {
            if (FieldValidationRulesDataSource == null)
                return JScriptFunctionResult.Empty;

            foreach (DataRow rule in FieldValidationRulesDataSource.Rows)
            {
                if (rule.RowState == DataRowState.Deleted)
                    continue;
                if (!IsEquals(rule["TableName"], tableName) || !IsEquals(rule["ColumnName"], columnName))
                    continue;

                bool isConfirm = !rule.IsNull("IsConfirm") && Convert.ToBoolean(rule["IsConfirm"]);
                if (isConfirm && !checkConfirmRules)
                    continue;

                if (!Run(rule["FunctionName"].ToString(), value, row))
                {
                    return new JScriptFunctionResult
                    {
                        IsValidated = false,
                        ErrorMessage = rule["ErrorMessage"].ToString(),
                        IsConfirm = isConfirm,
                        ColumnName = columnName
                    };
                }
            }

            return JScriptFunctionResult.Empty;
        }

        /// <summary>
        /// Checks one field of a data row; the row's own fields are what the rule sees as row.
        /// </summary>
        public JScriptFunctionResult Check(string tableName, string columnName, object value, DataRow row)
        {
            return Check(tableName, columnName, value, ToDictionary(row));
        }

        /// <summary>
        /// Checks every field of every row that is not deleted against the rules of the table
        /// (matched by its TableName) and returns the failed results, each with the row's ID.
        /// </summary>
        public List<JScriptFunctionResult> GetJScriptCheckingResult(DataTable table)
        {
            var results = new List<JScriptFunctionResult>();
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;

                var fields = ToDictionary(row);
                int rowId = table.Columns.Contains("ID") && !row.IsNull("ID") ? Convert.ToInt32(row["ID"]) : 0;
                foreach (DataColumn column in table.Columns)
                {
                    var result = Check(table.TableName, column.ColumnName, row[column], fields);
                    if (!result.IsValidated)
                    {
                        result.RowId = rowId;
                        results.Add(result);
                    }
                }
            }
            return results;
        }

        private bool Run(string functionName, object value, Dictionary<string, object> row)
        {
            lock (engineLock)
            {
                Engine e = GetEngine();
                var jsRow = new JsObject(e);
                if (row != null)
                {
                    foreach (var field in row)
                        jsRow.Set(field.Key, ToJsValue(e, field.Value));
                }
                JsValue result = e.Invoke(functionName, ToJsValue(e, value), jsRow);
                return Jint.Runtime.TypeConverter.ToBoolean(result);
            }
        }

        /// <summary>
        /// The scripts of the functions table are run once, on the first check.
        /// </summary>
        private Engine GetEngine()
        {
            if (engine == null)
            {
                var e = new Engine();
                if (FieldValidationJScriptFunctionsDataSource != null)
                {
                    foreach (DataRow function in FieldValidationJScriptFunctionsDataSource.Rows)
                    {
                        if (function.RowState != DataRowState.Deleted && !function.IsNull("Script"))
                            e.Execute(function["Script"].ToString());
                    }
                }
                engine = e;
            }
            return engine;
        }

        private static JsValue ToJsValue(Engine e, object value)
        {
            if (value == null || value == DBNull.Value)
                return JsValue.Null;
            return JsValue.FromObject(e, value);
        }

        private static Dictionary<string, object> ToDictionary(DataRow row)
        {
            if (row == null)
                return new Dictionary<string, object>();
            return row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]);
        }

        private static bool IsEquals(object a, string b)
        {
            return string.Equals(a?.ToString().Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
