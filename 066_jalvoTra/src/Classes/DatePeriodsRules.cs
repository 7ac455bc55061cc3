/*
 * Applies per-program date-period rules to grid edits and per-column date formatting, both driven
 * by Helper.loginResult (DatePeriods and ColumnFormattings, filtered by program ID). For
 * validation, IsDatePeriodRulesValid takes the grid's DataTable. CanApplyDatePeriodRules checks
 * that there are pending changes containing both date columns, GetInvalidDatePeriodRowId walks the
 * changed rows looking for start after end or overlaps, and the first bad row is reported in a
 * message box and marked on the grid. For formatting, the ApplyColumnFormatting overloads turn a
 * FormattingType into a custom format for pickers, cell editors and columns, and
 * GetDateLevelFormat snaps values to the start of a year or month, or to its end for end-date
 * columns.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra.Classes
{
    public  class DatePeriodsRules
    {
        #region Private Methods

        /// <summary>
        /// Returns null for any FormattingType other than the three levels. Callers test with
        /// IsNullOrWhiteSpace and then skip custom formatting. The separator comes from the current
        /// culture: with "." the day level gives "dd.MM.yyyy".
        /// </summary>
        private static string GetDateCustomFormat(FormattingType formatType)
        {
            string formattingString = null;
            string dateSeperator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            if (formatType == FormattingType.YearLevel)
            {
                formattingString = "yyyy";
            }
            else if (formatType == FormattingType.MonthLevel)
            {
                formattingString = string.Format("MM{0}yyyy",dateSeperator);
            }
            else if (formatType == FormattingType.DayLevel)
            {
                formattingString = string.Format("dd{0}MM{0}yyyy", dateSeperator);
            }
            return formattingString;
        }

        /// <summary>
        /// Moves the date back to January of the same year and keeps the day and the time. The
        /// pre-decrement makes month 5 give AddMonths(-4). Because January has 31 days, the day is
        /// never clamped.
        /// </summary>
        private static DateTime GetMonthLevelFormat(DateTime dateTime)
        {
            int month = dateTime.Month;
            if(month != 1)
            {
                dateTime = dateTime.AddMonths(-(--month));
            }
            return dateTime;
        }

        /// <summary>
        /// Moves the date to the first of its month and keeps the time: day 15 gives AddDays(-14).
        /// </summary>
        private static DateTime GetDayLevelFormat(DateTime dateTime)
        {
            int day = dateTime.Day;
            if(day != 1)
            {
                dateTime = dateTime.AddDays(-(--day));
            }
            return dateTime;
        }

        /// <summary>
        /// At year level a start date becomes 1 January with its time kept. An end date becomes 31
        /// December at midnight, because it is rebuilt with new DateTime. At month level a start
        /// date becomes the 1st, and an end date becomes the last day at midnight; for February of
        /// a leap year DaysInMonth returns 29. Day level and any other type return the value
        /// unchanged.
        /// </summary>
        private static DateTime GetDateLevelFormat(DateTime dateTime, FormattingType formatType, bool isEndDate)
        {
            if (formatType == FormattingType.YearLevel)
            {
                dateTime = GetMonthLevelFormat(dateTime);
                dateTime = GetDayLevelFormat(dateTime);
                if (isEndDate)
                {
                    dateTime = new DateTime(dateTime.Year, 12, DateTime.DaysInMonth(dateTime.Year, 12));
                }
            }
            else if (formatType == FormattingType.MonthLevel)
            {
                dateTime = GetDayLevelFormat(dateTime);
                if (isEndDate)
                {
                    dateTime = new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month));
                }
            }
            return dateTime;
        }

        /// <summary>
        /// Returns null when there is no login result, no formatting list, or no entry for this
        /// program and column name. Otherwise the first match wins.
        /// </summary>
        private static MyjalvoTraColumnFormatting GetDateTimeFormatting(int programId, string columnName)
        {
            if (Helper.loginResult == null || Helper.loginResult.ColumnFormattings == null)
            {
                return null;
            }
            else
            {
                return Helper.loginResult.ColumnFormattings.Where(c => c.jalvoTraID == programId && c.ColumnName.IsEquals(columnName)).FirstOrDefault();
            }
        }

        /// <summary>
        /// True when any DatePeriods entry for the program names this column as its end date. That
        /// choice decides whether GetDateLevelFormat snaps to the end of the period instead of the
        /// start.
        /// </summary>
        private static bool IsEndDateColumn(int programId, string columnName)
        {
            return Helper.loginResult.DatePeriods != null && Helper.loginResult.DatePeriods.Where
                                                (c => c.jalvoTraID == programId &&
                                                 c.EndDateColumn.IsEquals(columnName))
                                                 .Any();
        }

        /// <summary>
        /// Returns null when the DataSource is neither a DataTable nor a DataSet. For a DataSet
        /// only the first table is used.
        /// </summary>
        private static DataTable GetDataSource(RadGridView radGridView)
        {
            DataTable dataSource = null;
            if (radGridView.DataSource is DataTable)
            {
                dataSource = (DataTable)radGridView.DataSource;
            }
            else if (radGridView.DataSource is DataSet)
            {
                dataSource = ((DataSet)radGridView.DataSource).Tables[0];
            }
            return dataSource;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Only the first DatePeriods entry for the program is used. The rules apply only when the
        /// table has an "ID" column and pending changes whose schema includes both the start and
        /// the end column.
        /// </summary>
        private static bool CanApplyDatePeriodRules(DataTable dataSource, int jalvoTraID)
        {
            bool canValidate = false;

            if (Helper.loginResult.DatePeriods == null || !dataSource.Columns.Contains("ID"))
                return canValidate; // if the application "Navn" has no Date Periods / ID column not found rules do not apply

            MyjalvoTraDatePeriods datePeriod = Helper.loginResult.DatePeriods.Where
                                                           (d => d.jalvoTraID == jalvoTraID)
                                                           .FirstOrDefault();

            if (datePeriod == null)
                return canValidate; //if the "Navn" has no date period rows, rules do not apply


            // DataTable.GetChanges copies the added, modified and deleted rows since the last
            // AcceptChanges, and returns null when there are none.
            DataTable changedRows = dataSource.GetChanges();

            if (!(changedRows != null
                  && changedRows.Columns.Contains(datePeriod.StartDateColumn)
                  && changedRows.Columns.Contains(datePeriod.EndDateColumn))) 
            {
                return canValidate; //if insert/update rows have no date peorid columns then rules do not apply
            }
            return true;
        }

        /// <summary>
        /// Expects CanApplyDatePeriodRules to have returned true, because DatePeriods, the matching
        /// entry and the change set are used here without null checks. The walk stops at the first
        /// invalid row, and errorMsg is set only for that row. Deleted rows and rows where either
        /// date is null are skipped.
        /// </summary>
        private static int? GetInvalidDatePeriodRowId(DataTable dataSource, int jalvoTraID, ref string errorMsg)
        {
            MyjalvoTraDatePeriods datePeriod = Helper.loginResult.DatePeriods.Where
                                                     (d => d.jalvoTraID == jalvoTraID)
                                                     .FirstOrDefault();

            DataTable changedRows = dataSource.GetChanges();

            int? errorRowId = null;
            foreach(DataRow dr in changedRows.Rows)
            {
                if (errorRowId != null)
                    break;

                if (dr.RowState != DataRowState.Deleted &&
                    !dr.IsNull(datePeriod.StartDateColumn) &&
                    !dr.IsNull(datePeriod.EndDateColumn) )
                {

                    // Equal start and end pass. A row is rejected only when its end is earlier
                    // than its start by a negative number of seconds.
                    DateTime startDate = (DateTime)dr[datePeriod.StartDateColumn];

                    //start date must be less than end date
                    if (((DateTime)dr[datePeriod.EndDateColumn]).Subtract( startDate).TotalSeconds < 0)
                    {
                        // The ID is read from the GetChanges copy, which carries the same ID as
                        // the row in the grid's table.
                        errorRowId = (int)dr["ID"];
                        errorMsg = "Startdate is greater than enddate";
                    }
                    else if (datePeriod.CheckForOverlapping != null && (bool)datePeriod.CheckForOverlapping)
                    {
                        // A null CheckForOverlapping counts as off, so the overlap scan runs only
                        // when the flag is explicitly true.
                        if (IsOverlapExist(dataSource, dr, datePeriod))
                        {
                            errorRowId = (int)dr["ID"];
                            errorMsg = "Dates are overlapping each other";
                        }
                    }
                }
            }
            return errorRowId;
        }

        /// <summary>
        /// Compares the changed row with every row of the full table except itself, which is
        /// matched by ID. The intervals are closed: a period ending at midnight on day 10 and
        /// another starting at midnight on day 10 count as overlapping. The first overlap found
        /// returns true.
        /// </summary>
        private static bool IsOverlapExist(DataTable dataSource, DataRow drChanges, MyjalvoTraDatePeriods datePeriod)
        {

            DateTime fromDate = (DateTime)drChanges[datePeriod.StartDateColumn];
            DateTime toDate = (DateTime)drChanges[datePeriod.EndDateColumn];

            foreach (DataRow dr in dataSource.Rows)
            {
                //Do not check deleted rows, same row or rows missing a date
                if (dr.RowState == DataRowState.Deleted || (int)dr["ID"] == (int)drChanges["ID"] ||
                    dr.IsNull(datePeriod.StartDateColumn) || dr.IsNull(datePeriod.EndDateColumn))
                {
                    continue;
                }

                // fromValue is true when the changed period starts no later than the other row
                // ends. toValue is true when the other row starts no later than the changed period
                // ends. Both together mean the periods share at least one instant.
                bool fromValue = fromDate.Subtract((DateTime)dr[datePeriod.EndDateColumn]).TotalSeconds <= 0;
                bool toValue = ((DateTime)dr[datePeriod.StartDateColumn]).Subtract(toDate).TotalSeconds <= 0;
                bool overlapping = fromValue && toValue;
                
                if (overlapping)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the rules do not apply or no invalid row is found. Otherwise it shows
        /// errorMsg with mdiChildText as the caption, sets ErrorText on the grid row with that ID,
        /// makes that row current, and returns false. Error texts are cleared only after the early
        /// return, so a call that skips the rules leaves earlier marks in place.
        /// </summary>
        public static bool IsDatePeriodRulesValid(RadGridView radGridView, 
            int programId, 
            string mdiChildText = null)
        {
            DataTable dataSource = GetDataSource(radGridView);

            if (!CanApplyDatePeriodRules(dataSource,programId))
            {
                return true; //if changes are not detected in DataSource rules do not apply.
            }

            string errorMsg = string.Empty;
            int? invalidRowId = GetInvalidDatePeriodRowId(dataSource, programId, ref errorMsg);

            //Every time validation method is called, clear all previous error messages.
            radGridView.Rows.ToList().ForEach(r => r.ErrorText = string.Empty);

            if (invalidRowId != null)
            {
                // The grid row is found by comparing its "ID" cell with the ID taken from the
                // DataTable change set.
                GridViewRowInfo errorRow =  radGridView.Rows
                                            .Where(row => (int)row.Cells["ID"].Value == invalidRowId)
                                            .FirstOrDefault();

                RadMessageBox.Show(RadMain.Instance, errorMsg, mdiChildText,
                                   MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);

                errorRow.ErrorText = errorMsg;
                radGridView.CurrentRow = errorRow;

                return false;
            }
            return true;
        } 

        #endregion

        #region Date Time Picker Column Formatting

        /// <summary>
        /// The format is always switched to Custom. A column formatting entry takes precedence over
        /// dateType: clearing dateType stops the short-date pattern below from overwriting the
        /// level format. Without an entry, "date" gives the culture's short date pattern.
        /// </summary>
        public static void ApplyColumnFormatting(RadDateTimePicker radCalender, string columnName, int programId, string dateType)
        {
            radCalender.Format = DateTimePickerFormat.Custom;
            radCalender.MinDate = new DateTime(1900, 1, 1, 1, 1, 1, 1); // Date.Time min date
            
            MyjalvoTraColumnFormatting datePeriodFormatting = GetDateTimeFormatting(programId, columnName);
            if (datePeriodFormatting != null)
            {
                string formattingString = GetDateCustomFormat((FormattingType)datePeriodFormatting.FormattingID);
                
                if (!string.IsNullOrWhiteSpace(formattingString))
                {
                    // ShowUpDown replaces the drop-down calendar with spin buttons.
                    radCalender.ShowUpDown = true;
                    radCalender.CustomFormat = formattingString;
                    dateType = null; // You cant change to short date for custom format columns
                }
            }

            // Make Shortdate
            if (dateType == "date")
            {
                radCalender.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }

            // For the "Closed" column with program ID 266 the picker is disabled whatever the
            // formatting.
            if (columnName == "Closed" && programId == 266)
            {
                radCalender.Enabled = false;
            }
        }

        /// <summary>
        /// While the editor is initialising, only its display (up-down buttons and custom format)
        /// is set. Later calls rewrite the cell value. It becomes DBNull when the column allows
        /// nulls and the value is null or has today's date with non-zero seconds. Otherwise it
        /// becomes the editor's value snapped by GetDateLevelFormat. A null columnAllowDBNull
        /// counts as false.
        /// </summary>
        public static void ApplyColumnFormatting(GridViewCellEventArgs e, int programId, bool? columnAllowDBNull= false)
        {
            RadDateTimeEditor dateEditor = e.ActiveEditor as RadDateTimeEditor;
            if (dateEditor != null)
            {
                MyjalvoTraColumnFormatting datePeriodFormatting = GetDateTimeFormatting(programId, e.Column.FieldName);
                if (datePeriodFormatting != null)
                {
                    string formattingString = GetDateCustomFormat((FormattingType)datePeriodFormatting.FormattingID);
                    if (!string.IsNullOrWhiteSpace(formattingString))
                    {
                        RadDateTimeEditorElement dateElement = (RadDateTimeEditorElement)dateEditor.EditorElement;

                        if(dateEditor.IsInitalizing)
                        {
                            dateElement.ShowUpDown    = true;
                            dateElement.Format        = DateTimePickerFormat.Custom;
                            dateElement.CustomFormat  = formattingString;
                        }
                        else
                        {
                            DateTime? dateValue = null;

                            // The DBNull check is needed because casting DBNull.Value to DateTime?
                            // throws an InvalidCastException.
                            if (e.Row.Cells[e.ColumnIndex].Value != DBNull.Value)
                            {
                                dateValue = (DateTime?)e.Row.Cells[e.ColumnIndex].Value;
                            }

                            //Default date time 01.01.0001 00:00:00 is seen while creating new rows
                            bool resetDateTimeToNull = columnAllowDBNull != null && (bool)columnAllowDBNull &&
                                                       (dateValue == null || (dateValue.Value.Date == DateTime.Now.Date && dateValue.Value.Second != 0));

                            //No Value is added manually and Grid Refreshed so default time for new rows is ouput otherwise it becomes NULL
                            if (dateElement.Value != null)
                            {
                                if (resetDateTimeToNull)
                                {
                                    e.Row.Cells[e.ColumnIndex].Value = DBNull.Value;
                                }
                                else
                                { 
                                    // The snap uses the editor's value, not the old cell value,
                                    // and goes to the period end when this column is a configured
                                    // end-date column.
                                    e.Row.Cells[e.ColumnIndex].Value = GetDateLevelFormat(dateElement.Value.Value, 
                                                                                  (FormattingType)datePeriodFormatting.FormattingID,
                                                                                  IsEndDateColumn(programId,e.Column.FieldName));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null columns are ignored. For day level with "." as the separator, FormatString becomes
        /// "{0:dd.MM.yyyy}".
        /// </summary>
        public static void ApplyColumnFormatting(GridViewDateTimeColumn col, int programId)
        {
            if (col == null)
                return;

            MyjalvoTraColumnFormatting datePeriodFormatting = GetDateTimeFormatting(programId, col.FieldName);
            if (datePeriodFormatting != null)
            {
                string formattingString = GetDateCustomFormat((FormattingType)datePeriodFormatting.FormattingID);
                if (!string.IsNullOrWhiteSpace(formattingString))
                {
                    col.MinWidth = 80; // prevents formatted columns text to cut off in grid view
                    ((GridViewDataColumn)col).FormatString = "{0:" + formattingString + "}";
                }
            }
        }
        
        /// <summary>
        /// The picker's value is snapped whenever a formatting entry exists. For day level,
        /// GetDateLevelFormat leaves it unchanged.
        /// </summary>
        public static void SetDateLevelFormat(RadDateTimePicker radCalender, string columnName, int programId)
        {
            MyjalvoTraColumnFormatting datePeriodFormatting = GetDateTimeFormatting(programId, columnName);
            if (datePeriodFormatting != null)
            {
                //Clear out days
                radCalender.Value = GetDateLevelFormat(radCalender.Value, 
                                                       (FormattingType)datePeriodFormatting.FormattingID,
                                                       IsEndDateColumn(programId, columnName));

            }
        }
        #endregion
    }
}
