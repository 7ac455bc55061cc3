/*
 * Converts the mobile schedule table between its stored form and its edited form. Before binding,
 * StartTime and EndTime are typed as time. ChangeColumnType then turns StartTime into a TimeSpan
 * column, and the changes are accepted so that the conversion does not count as an edit. On save,
 * the same method turns StartTime back into HH:mm text and stamps the edit dates, and then the set
 * is saved under the program id. LastExecuteTime is shifted from UTC to the info zone on load and
 * back to UTC on save.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using TelerikDock= Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    class MobileSchedule : RibbonClass
    {
        /// <summary>
        /// Windows time zone id used for LastExecuteTime. FindSystemTimeZoneById throws if the
        /// system does not know the id.
        /// </summary>
        TimeZoneInfo info = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            
        }

        public override void OnSelectedRowChanged()
        {
            
        }

        /// <summary>
        /// Only the type metadata rows of StartTime and EndTime change; every other column keeps
        /// its data_type.
        /// </summary>
        public override void OnHandleBeforeDatabind(MyTableEditData data)
        {
			if (!data.Equals(null))
			{
				foreach (DataRow dr in data.DataTypes.Rows)
				{ 
					string columnName = dr["column_name"].ToString();
					if (columnName == "StartTime" || columnName == "EndTime")
						dr["data_type"] = "time";
				}

                ChangeColumnType(false, data.DataSource);
                data.DataSource.AcceptChanges();
            }
        }

        /// <summary>
        /// Expects a table named MobileSchedule in the changed set. Returns true once SaveDataSet
        /// returns.
        /// </summary>
        public override bool OnHandleSaveChanges(System.Data.DataSet dsChanged)
        {
            ChangeColumnType(true, dsChanged.Tables["MobileSchedule"]);

            MDIMain.SaveDataSet(RadProgram.ProgramId, dsChanged);
            return true;
        }

		/// <summary>
		/// A new column is filled row by row, moved to StartTime's ordinal and renamed, because a
		/// DataColumn's type cannot change once the table holds data. Deleted rows are skipped, so
		/// they get no value in the new column.
		/// </summary>
		private void ChangeColumnType(bool IsSave, DataTable dt)
		{
            Type type = IsSave ? typeof(string) : typeof(TimeSpan);
            dt.Columns.Add("StartTimeNew", type);

            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                    continue;

                string Time = dr["StartTime"].ToString();
                string Date = dr["StartDate"].ToString();
                // An empty StartDate gets the current UTC time, so that there is always a date to
                // combine the time with.
                if(string.IsNullOrEmpty(Date))
				{
                    dr["StartDate"] = DateTime.UtcNow;
                    Date = dr["StartDate"].ToString();
                }
                // For example, a StartTime of 08:30:00 is combined with the date, and the first
                // five characters of its TimeOfDay text, "08:30", are written to the new column.
                // An empty StartTime becomes DBNull.
                if(!string.IsNullOrEmpty(Time))
                    dr["StartTimeNew"] = GetDateTime(Date, Time).TimeOfDay.ToString().Substring(0,5);
                else
                    dr["StartTimeNew"] = System.DBNull.Value;

                var LastExecuteTime = dr.Field<DateTime?>("LastExecuteTime");
                if(LastExecuteTime.HasValue)
				{
                    // LastExecuteTime is shown as local time in the info zone on load and
                    // rewritten as UTC on save.
                    var converToEurope = IsSave
                        ? TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(LastExecuteTime.Value, DateTimeKind.Unspecified), info)
                        : TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(LastExecuteTime.Value, DateTimeKind.Unspecified), info);
                    dr.SetField("LastExecuteTime", converToEurope);
                }

                // On save only: CreatedDate is filled when it is blank, and LastEditDate is set to
                // local now on every row that is not deleted.
                if (IsSave)
                {
                    if (dr["StartTime"].ToString().Length >= 5)
                        dr["StartTime"] = dr["StartTime"].ToString().Substring(0,5);
                    if (string.IsNullOrWhiteSpace(dr["CreatedDate"].ToString()))
                        dr["CreatedDate"] = DateTime.Now;
                    dr["LastEditDate"] = DateTime.Now;
                }
            }

            dt.Columns["StartTimeNew"].SetOrdinal(dt.Columns["StartTime"].Ordinal);
            dt.Columns.Remove("StartTime");
            dt.Columns["StartTimeNew"].ColumnName = "StartTime";
        }
        /// <summary>
        /// Accepts HH:mm or HH:mm:ss, appending ":00" to the five-character form. Returns Date's
        /// day with Time's hour and minute and zero seconds; for example, 14:05:59 becomes
        /// 14:05:00. Date is parsed with the current culture, and a time in any other format
        /// throws.
        /// </summary>
        private DateTime GetDateTime(string Date, string Time)
        {
            if (Time.Length == 5) Time += ":00";
            DateTime time = DateTime.ParseExact(Time, "HH:mm:ss", CultureInfo.InvariantCulture);
            DateTime date = Convert.ToDateTime(Date);
            DateTime combined = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
            return combined;
        }
	}
}
