/*
 * Shows company appointments in a scheduler with day, week and month views and writes the user's
 * edits back to the database. OnRefresh loads Resources, the AppointmentsResources link table and
 * a filtered Appointments table into one DataSet, links them with relations and binds that DataSet
 * to both scheduler providers. Scheduler events set HasChanges, and a refresh then saves first:
 * deletions are sent, then additions and modifications, and the data is reloaded. Whenever the
 * visible date range changes, public holidays from a cache that loads once are drawn as locked
 * temporary appointments. The Load handler must finish before the holidays are drawn.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using Telerik.WinControls.UI;
using System;
using System.Data;
using System.Windows.Forms;
using jalvoTra;

namespace jalvano
{
    public partial class frmSchedulerView : mdiChild
    {
        /// <summary>
        /// Stays false until the Load handler has set up the views and loaded the data. Until then,
        /// the navigation and view handlers do not draw holidays.
        /// </summary>
        private bool _enableEvents = false;
        /// <summary>
        /// Holds the DataSet most recently bound by OnRefresh; OnSave reads the pending changes
        /// from it.
        /// </summary>
        private DataSet dsCurrent = null;
        private DataTable dtPublicHolidays = null;

        public frmSchedulerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The query runs the first time the property is read on this form and the result is kept
        /// for the form's lifetime. Only rows with group "DK-DR" are loaded.
        /// </summary>
        private DataTable PublicHolidays
        {
            get
            {
                if (dtPublicHolidays == null)
                {
                    dtPublicHolidays = MDIMain.GetDataTable(@"SELECT HolidayName,Holiday FROM PublicHolidays WITH (NOLOCK) WHERE GroupName = 'DK-DR' ");
                }

                return dtPublicHolidays;
            }
        }

        public override void OnRefresh(ipoRefreshReason reason)
        {
            // A refresh does not throw away pending edits; it saves them instead, and OnSave
            // reloads the data afterwards.
            if (HasChanges)
            {
                OnSave();
            }
            else
            {
                string xfilter = null;
                if (RadProgram != null)
                    xfilter = RadProgram.GetFilters();

                DataSet ds = null;
                // The operator-wide mode loads the appointments of every company under the login's
                // operator; the other mode loads only the current company's appointments.
                if (Program.NoCompanyFilter.HasValue && Program.NoCompanyFilter.Value)
                {
                    ds = MDIMain.GetDataset("AppointmentsResources, AppointmentID in (select Id from Appointments with (nolock) where Company in (select Id from companies with (nolock) Where WlOperatorId = @op) )|Resources", "@op", Helper.loginResult.System.WLOperatorId);

                    if (!string.IsNullOrWhiteSpace(xfilter))
                        xfilter += " and ";

                    xfilter += "l.Company in (select Id from companies with (nolock) Where WlOperatorId = @wloperator) ";
                }
                else
                {
                    ds = MDIMain.GetDataset("AppointmentsResources, AppointmentID in (select Id from Appointments with (nolock) where Company = @company)|Resources", "@company", Helper.company.Id);
                    if (!string.IsNullOrWhiteSpace(xfilter))
                        xfilter += " and ";

                    xfilter += "l.Company = @company";
                }

                // Any filter from RadProgram is combined with the company condition in both
                // branches.
                if (!string.IsNullOrWhiteSpace(xfilter))
                    xfilter = "where " + xfilter;

                // A RadProgram filter "x = 1" combined with the company condition gives "where x =
                // 1 and l.Company = @company". The ID column is made read-only so the scheduler
                // cannot change keys.
                var apps = MDIMain.GetDataTable("select l.* from Appointments l " + xfilter, Helper.GetDefaultParameters().ToArray());
                apps.TableName = "Appointments";
                apps.Columns["ID"].ReadOnly = true;
                ds.Tables.Add(apps);

                // Link rows whose appointment was left out by the filter are removed. Without
                // this, the relation added below would throw, because adding a relation also
                // creates a constraint that every child row have a parent. ToList copies the rows
                // before any are removed, so the row collection is not changed while it is being
                // read.
                foreach (DataRow row in ds.Tables["AppointmentsResources"].Rows.Cast<DataRow>().Where(w => apps.Select("Id = " + w["AppointmentID"].ToString()).Length == 0).ToList())
                    ds.Tables["AppointmentsResources"].Rows.Remove(row);
                ds.Relations.Add(ds.Tables["Resources"].Columns["Id"], ds.Tables["AppointmentsResources"].Columns["ResourceID"]);
                ds.Relations.Add(ds.Tables["Appointments"].Columns["Id"], ds.Tables["AppointmentsResources"].Columns["AppointmentID"]);
                // Both providers share one DataSet, and RadScheduler1 is bound only after both
                // have their source.
                SchedulerBindingDataSource1.ResourceProvider.DataSource = ds;
                SchedulerBindingDataSource1.EventProvider.DataSource = ds;

                dsCurrent = ds;
                RadScheduler1.DataSource = SchedulerBindingDataSource1;
            }
        }

        private void frmSchedulerView_Load(object sender, EventArgs e)
        {
            // The weekend is hidden in month view before the week view becomes active. The week
            // view's ruler covers hours 6 to 18 with weekends hidden, and each navigation step
            // moves one week.
            RadScheduler1.GetDayView().WorkTime = TimeInterval.DefaultWorkTime;
            RadScheduler1.ActiveViewType = SchedulerViewType.Month;
            RadScheduler1.GetMonthView().ShowWeekend = false;
            RadScheduler1.ActiveViewType = SchedulerViewType.Week;
            RadSchedulerNavigator1.NavigationStepType = NavigationStepTypes.Week;

            var weekView = RadScheduler1.GetWeekView();
            weekView.RulerStartScale = 6;
            weekView.RulerEndScale = 18;
            weekView.ShowWeekend = false;

            // The data loads first and events are enabled only afterwards, so the first holiday
            // pass runs once, for the week view that is then active.
            OnRefresh();
            _enableEvents = true;
            OnCurrentDateRangeChanged();
        }

        public override void OnPrint()
        {
            RadScheduler1.PrintPreview();
        }

        /// <summary>
        /// In operator-wide mode the loaded data does not depend on the selected company, so there
        /// is nothing to reload.
        /// </summary>
        public override void OnCompanyChanged()
        {
            if (!Program.NoCompanyFilter.HasValue || !Program.NoCompanyFilter.Value)
                OnRefresh();
        }

        public override bool OnSave()
        {
            // GetChanges returns null when nothing was added, changed or deleted. In that case
            // only the flag is cleared and true is returned without reloading.
            var ds = dsCurrent.GetChanges();
            if (ds != null)
            {
                // The copy carries the read-only flag set on the loaded table, so the flag is
                // cleared here so that the copy's Id can be written.
                ds.Tables["Appointments"].Columns["Id"].ReadOnly = false;

                foreach (DataRow row in ds.Tables["Appointments"].Rows)
                {
                    // New appointments are stamped with the current company, including in
                    // operator-wide mode.
                    if (row.RowState == DataRowState.Added)
                        row["Company"] = Helper.company.Id;
                }

                // Deletions are sent in their own batch before additions and modifications.
                var x = ds.GetChanges(DataRowState.Deleted);
                if (x != null)
                    MDIMain.SaveDataSet(-1, x);

                x = ds.GetChanges(DataRowState.Added | DataRowState.Modified);
                if (x != null)
                    MDIMain.SaveDataSet(-1, x);

                HasChanges = false;
                OnRefresh();
            }

            HasChanges = false;

            return true;
        }

        private void RadScheduler1_AppointmentAdded(object sender, Telerik.WinControls.UI.AppointmentAddedEventArgs e)
        {
            HasChanges = true;
        }

        private void RadScheduler1_AppointmentDeleted(object sender, Telerik.WinControls.UI.SchedulerAppointmentEventArgs e)
        {
            HasChanges = true;
        }

        private void RadScheduler1_AppointmentDropped(object sender, Telerik.WinControls.UI.AppointmentMovedEventArgs e)
        {
            HasChanges = true;
        }

        private void RadScheduler1_AppointmentEditDialogShowing(object sender, Telerik.WinControls.UI.AppointmentEditDialogShowingEventArgs e)
        {
            // Opening the edit dialog counts as a change even if the user then cancels, so the
            // next refresh saves before reloading.
            HasChanges = true;
        }

        private void RadScheduler1_AppointmentMoved(object sender, Telerik.WinControls.UI.AppointmentMovedEventArgs e)
        {
            HasChanges = true;
        }

        private void RadSchedulerNavigator1_NavigateBackwardsClick(object sender, EventArgs e)
        {
            OnCurrentDateRangeChanged();
        }

        private void RadSchedulerNavigator1_NavigateForwardsClick(object sender, EventArgs e)
        {
            OnCurrentDateRangeChanged();
        }

        private void RadSchedulerNavigator1_ShowWeekendStateChanged(object sender, StateChangedEventArgs args)
        {
            OnCurrentDateRangeChanged();
        }

        private void RadScheduler1_ActiveViewChanged(object sender, SchedulerViewChangedEventArgs e)
        {
            OnCurrentDateRangeChanged();
        }

        private void NavigateTodayButton_Click(object sender, EventArgs e)
        {
            OnCurrentDateRangeChanged();
        }

        /// <summary>
        /// Every navigation, view change and weekend toggle redraws the holidays for the dates now
        /// visible.
        /// </summary>
        private void OnCurrentDateRangeChanged()
        {
            if (!_enableEvents) return;

            CreatePublicHoliday(PublicHolidays, RadScheduler1.ActiveView.StartDate, RadScheduler1.ActiveView.EndDate);
        }

        /// <summary>
        /// The comparison uses only the date part and includes both ends, so a holiday on the last
        /// visible day is still drawn.
        /// </summary>
        private void CreatePublicHoliday(DataTable dtPublicHoliday, DateTime fromTime, DateTime toTime)
        {
            var publicHolidays = dtPublicHoliday.Rows.Cast<DataRow>().Where(
                row => row.Field<DateTime>("Holiday").Date >= fromTime.Date && row.Field<DateTime>("Holiday").Date <= toTime.Date).ToArray();

            foreach (DataRow phRow in publicHolidays)
            {
                CreatePublicHoliday(RadScheduler1, phRow["HolidayName"].ToString(), Convert.ToDateTime(phRow["Holiday"]), RadSchedulerNavigator1.ShowWeekendCheckBox.Checked);
            }
        }

        private void CreatePublicHoliday(RadScheduler radScheduler, string holidayName, DateTime holiday, bool weekendChecked)
        {
            // A holiday on Saturday or Sunday is skipped unless the navigator's show-weekend box
            // is checked.
            if (IsWeekendDate(holiday) && !weekendChecked)
                return;

            // The label is created through the view element rather than by adding a row to
            // dsCurrent, and it cannot be deleted or edited.
            var holidayLabel = radScheduler.ViewElement.CreateTemporaryAppointment(holidayName, holiday, holiday, true, new EventId());
            holidayLabel.AllowDelete = false;
            holidayLabel.AllowEdit = false;
        }

        private bool IsWeekendDate(DateTime dateTime)
        {
            return dateTime.DayOfWeek == DayOfWeek.Saturday || dateTime.DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>
        /// Produces the date as "yyyy-MM-dd" followed by 23:59:59, which is the last second of that
        /// day.
        /// </summary>
        private string GetDateSearchFormat(DateTime dateTime)
        {
            return string.Format("{0} {1}", dateTime.ToString("yyyy-MM-dd"), "23:59:59");
        }
    }
}
