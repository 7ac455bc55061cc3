// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI scheduler): RadScheduler shows
// the appointments of its data source (through the mapping) in a ListView for the active range;
// the navigator moves that range.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Imitates the Telerik WinForms scheduler with a plain ListView instead of a drawn calendar.
    /// RadScheduler reads rows from its data source through the event provider's mapping, keeps
    /// those that overlap the active view's range, and lists them in start order. The navigator
    /// shifts that range and turns weekends on or off. Unlike Telerik, this stub never raises the
    /// moved, dropped or added events.
    /// </summary>
    public enum GroupType { None, Resource, String, Combo }
    public enum NavigationStepTypes { Day, Week, Month }
    public enum SchedulerViewType { Day, MultiDay, Week, WorkWeek, Month, Timeline, Agenda }

    public class DateTimeInterval
    {
        public DateTimeInterval() { }
        public DateTimeInterval(DateTime start, DateTime end) { Start = start; End = end; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
    public class TimeInterval
    {
        public TimeInterval(TimeSpan start, TimeSpan end) { Start = start; End = end; }
        public TimeSpan Start { get; }
        public TimeSpan End { get; }
        public static TimeInterval DefaultWorkTime => new TimeInterval(TimeSpan.FromHours(8), TimeSpan.FromHours(17));
    }
    public class EventId
    {
        public EventId() { KeyValue = Guid.NewGuid(); }
        public EventId(object key) { KeyValue = key; }
        public object KeyValue { get; }
    }

    public class SchedulerPrintStyle { public DateTime DateStartRange { get; set; } public DateTime DateEndRange { get; set; } public Font AppointmentFont { get; set; } public Font DateHeadingFont { get; set; } public Font PageHeadingFont { get; set; } }
    public class SchedulerDailyPrintStyle : SchedulerPrintStyle { }

    public class AppointmentMappingInfo
    {
        public string AllDay { get; set; }
        public string BackgroundId { get; set; }
        public string Description { get; set; }
        public string End { get; set; }
        public string Location { get; set; }
        public string MasterEventId { get; set; }
        public string RecurrenceRule { get; set; }
        public string ResourceId { get; set; }
        public string Resources { get; set; }
        public string Start { get; set; }
        public string StatusId { get; set; }
        public string Summary { get; set; }
        public string UniqueId { get; set; }
        public string Visible { get; set; }
    }
    public class ResourceMappingInfo
    {
        public string Id { get; set; }
        public string Image { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }
    public class SchedulerDataProvider<TMapping> : ISupportInitialize where TMapping : new()
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public TMapping Mapping { get; set; } = new TMapping();
        public void BeginInit() { }
        public void EndInit() { }
    }
    public class AppointmentsProvider : SchedulerDataProvider<AppointmentMappingInfo> { }
    public class ResourcesProvider : SchedulerDataProvider<ResourceMappingInfo> { }

    /// <summary>Tells the scheduler where its appointments and resources are.</summary>
    public class SchedulerBindingDataSource : Component, ISupportInitialize
    {
        public AppointmentsProvider EventProvider { get; } = new AppointmentsProvider();
        public ResourcesProvider ResourceProvider { get; } = new ResourcesProvider();
        public object DataSource { get => EventProvider.DataSource; set { EventProvider.DataSource = value; ResourceProvider.DataSource = value; } }
        /// <summary>
        /// Rebind does nothing in this stub, whereas in Telerik it reloads the scheduler's data
        /// from the providers.
        /// </summary>
        public void Rebind() { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public interface IEvent
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        string Summary { get; set; }
        string Description { get; set; }
        string Location { get; set; }
        bool AllDay { get; set; }
        EventId UniqueId { get; }
    }
    public class Appointment : IEvent
    {
        public Appointment() { UniqueId = new EventId(); }
        public Appointment(DateTime start, DateTime end, string summary) : this() { Start = start; End = end; Summary = summary; }
        public Appointment(DateTime start, TimeSpan duration, string summary) : this(start, start + duration, summary) { }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration => End - Start;
        public string Summary { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public bool AllDay { get; set; }
        public EventId UniqueId { get; internal set; }
        public object DataItem { get; internal set; }
        public bool Visible { get; set; } = true;
        public bool AllowDelete { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
    }

    public class SchedulerAppointmentEventArgs : EventArgs
    {
        public SchedulerAppointmentEventArgs(IEvent appointment) { Appointment = appointment; }
        public IEvent Appointment { get; }
    }
    public class AppointmentAddedEventArgs : EventArgs
    {
        public AppointmentAddedEventArgs(IEvent appointment) { Appointment = appointment; }
        public IEvent Appointment { get; }
    }
    public class AppointmentMovedEventArgs : EventArgs
    {
        public AppointmentMovedEventArgs(IEvent appointment) { Appointment = appointment; }
        public IEvent Appointment { get; }
        public DateTime NewDate { get; set; }
    }
    public class AppointmentEditDialogShowingEventArgs : CancelEventArgs
    {
        public AppointmentEditDialogShowingEventArgs(IEvent appointment) { Appointment = appointment; }
        public IEvent Appointment { get; }
        public object AppointmentEditDialog { get; set; }
    }
    public class SchedulerViewChangedEventArgs : EventArgs
    {
        public SchedulerViewChangedEventArgs(SchedulerView oldView, SchedulerView newView) { OldView = oldView; NewView = newView; }
        public SchedulerView OldView { get; }
        public SchedulerView NewView { get; }
    }

    public class SchedulerView
    {
        internal SchedulerView(SchedulerViewType type) { ViewType = type; }
        public SchedulerViewType ViewType { get; }
        public DateTime StartDate { get; internal set; }
        public DateTime EndDate { get; internal set; }
        public bool ShowWeekend { get; set; } = true;
        public TimeInterval WorkTime { get; set; } = TimeInterval.DefaultWorkTime;
    }
    /// <summary>
    /// DayCount is stored but ignored here, because UpdateRange always gives the day view exactly
    /// one day; Telerik's day view spans DayCount days.
    /// </summary>
    public class SchedulerDayView : SchedulerView { internal SchedulerDayView() : base(SchedulerViewType.Day) { } public int DayCount { get; set; } = 1; public int RangeFactor { get; set; } }
    public class SchedulerWeekView : SchedulerDayView { internal SchedulerWeekView() { } public int RulerStartScale { get; set; } public int RulerEndScale { get; set; } = 24; }
    public class SchedulerMonthView : SchedulerView { internal SchedulerMonthView() : base(SchedulerViewType.Month) { } }

    public class SchedulerViewElement : LightVisualElement
    {
        private readonly RadScheduler owner;
        internal SchedulerViewElement(RadScheduler owner) { this.owner = owner; }
        /// <summary>Shows an appointment that is not in the data (e.g. a holiday label).</summary>
        public Appointment CreateTemporaryAppointment(string summary, DateTime start, DateTime end, bool allDay, EventId id)
        {
            var a = new Appointment(start, end, summary) { AllDay = allDay, UniqueId = id ?? new EventId() };
            owner.temporary.Add(a);
            owner.RefreshList();
            return a;
        }
    }

    /// <summary>A calendar of appointments: the appointments of the active range, in start order.</summary>
    public class RadScheduler : RadControl
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private object dataSource;
        private SchedulerViewType viewType = SchedulerViewType.Day;
        private readonly SchedulerDayView dayView = new SchedulerDayView();
        private readonly SchedulerWeekView weekView = new SchedulerWeekView();
        private readonly SchedulerMonthView monthView = new SchedulerMonthView();
        internal readonly List<Appointment> temporary = new List<Appointment>();
        private DateTime start = DateTime.Today;
        public event EventHandler<AppointmentMovedEventArgs> AppointmentMoved;
        public event EventHandler<AppointmentMovedEventArgs> AppointmentDropped;
        public event EventHandler<SchedulerAppointmentEventArgs> AppointmentDeleted;
        public event EventHandler<AppointmentAddedEventArgs> AppointmentAdded;
        public event EventHandler<SchedulerViewChangedEventArgs> ActiveViewChanged;
        public event EventHandler<AppointmentEditDialogShowingEventArgs> AppointmentEditDialogShowing;

        public RadScheduler()
        {
            list.Columns.Add("Start", 130); list.Columns.Add("End", 130); list.Columns.Add("Summary", 260); list.Columns.Add("Location", 150);
            Controls.Add(list);
            ViewElement = new SchedulerViewElement(this);
            list.DoubleClick += (s, e) =>
            {
                if (list.SelectedItems.Count == 0) return;
                AppointmentEditDialogShowing?.Invoke(this, new AppointmentEditDialogShowingEventArgs((IEvent)list.SelectedItems[0].Tag));
            };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Delete || list.SelectedItems.Count == 0) return;
                var a = (Appointment)list.SelectedItems[0].Tag;
                if (a.DataItem is DataRowView drv) drv.Row.Delete();
                AppointmentDeleted?.Invoke(this, new SchedulerAppointmentEventArgs(a));
                RefreshList();
            };
            UpdateRange();
        }
        public DateTimeInterval AccessibleInterval { get; set; }
        public string AppointmentTitleFormat { get; set; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public GroupType GroupType { get; set; }
        public string HeaderFormat { get; set; }
        public SchedulerPrintStyle PrintStyle { get; set; }
        public bool ShowAllDayAppointmentStatus { get; set; }
        public SchedulerViewElement ViewElement { get; }
        public object DataSource { get => dataSource; set { dataSource = value; RefreshList(); } }
        public SchedulerView ActiveView => viewType == SchedulerViewType.Month ? monthView : viewType == SchedulerViewType.Week || viewType == SchedulerViewType.WorkWeek ? (SchedulerView)weekView : dayView;
        public SchedulerViewType ActiveViewType
        {
            get => viewType;
            set { var old = ActiveView; viewType = value; UpdateRange(); ActiveViewChanged?.Invoke(this, new SchedulerViewChangedEventArgs(old, ActiveView)); }
        }
        public SchedulerDayView GetDayView() => dayView;
        public SchedulerWeekView GetWeekView() => weekView;
        public SchedulerMonthView GetMonthView() => monthView;
        public DateTime StartDate { get => start; set { start = value.Date; UpdateRange(); } }

        internal void Step(int direction, NavigationStepTypes step)
        {
            start = step == NavigationStepTypes.Month ? start.AddMonths(direction) : step == NavigationStepTypes.Week ? start.AddDays(7 * direction) : start.AddDays(direction);
            UpdateRange();
        }
        private void UpdateRange()
        {
            var v = ActiveView;
            // Week and WorkWeek both start on Monday here, whatever Culture says, and both span
            // seven days. For a start on a Thursday, (4 + 6) % 7 = 3 days back gives that week's
            // Monday. Telerik takes the first day of the week from the culture and shows five days
            // in a work week.
            if (viewType == SchedulerViewType.Month) { v.StartDate = new DateTime(start.Year, start.Month, 1); v.EndDate = v.StartDate.AddMonths(1).AddTicks(-1); }
            else if (viewType == SchedulerViewType.Week || viewType == SchedulerViewType.WorkWeek) { var d = start.AddDays(-(((int)start.DayOfWeek + 6) % 7)); v.StartDate = d; v.EndDate = d.AddDays(7).AddTicks(-1); }
            else { v.StartDate = start; v.EndDate = start.AddDays(1).AddTicks(-1); }
            RefreshList();
        }

        /// <summary>The appointments of the data source (through the event provider's mapping).</summary>
        public IList<Appointment> Appointments
        {
            // This list is built anew on each read, from the data source plus the temporary
            // appointments. Adding to the returned list therefore changes nothing, unlike
            // Telerik's Appointments collection, whose additions appear in the scheduler.
            get
            {
                var result = new List<Appointment>();
                var bds = dataSource as SchedulerBindingDataSource;
                var src = bds?.EventProvider.DataSource ?? dataSource;
                var map = bds?.EventProvider.Mapping ?? new AppointmentMappingInfo { Start = "Start", End = "End", Summary = "Summary" };
                object table = src is DataSet ds && !string.IsNullOrEmpty(bds?.EventProvider.DataMember) && ds.Tables.Contains(bds.EventProvider.DataMember) ? ds.Tables[bds.EventProvider.DataMember] : src;
                foreach (var o in ListBinding.Enumerate(table))
                {
                    object M(string member) => string.IsNullOrEmpty(member) ? null : ListBinding.GetMember(o, member);
                    if (!(M(map.Start) is DateTime s)) continue;
                    var e = M(map.End) is DateTime en ? en : s;
                    result.Add(new Appointment(s, e, Convert.ToString(M(map.Summary))) { Description = Convert.ToString(M(map.Description)), Location = Convert.ToString(M(map.Location)), AllDay = M(map.AllDay) is bool b && b, DataItem = o, UniqueId = new EventId(M(map.UniqueId)) });
                }
                result.AddRange(temporary);
                return result;
            }
        }

        internal void RefreshList()
        {
            var v = ActiveView;
            list.BeginUpdate();
            list.Items.Clear();
            foreach (var a in Appointments.Where(a => a.End >= v.StartDate && a.Start <= v.EndDate && (v.ShowWeekend || (a.Start.DayOfWeek != DayOfWeek.Saturday && a.Start.DayOfWeek != DayOfWeek.Sunday))).OrderBy(a => a.Start))
                list.Items.Add(new ListViewItem(new[] { a.AllDay ? a.Start.ToString("d", Culture) : a.Start.ToString("g", Culture), a.AllDay ? "" : a.End.ToString("g", Culture), a.Summary ?? "", a.Location ?? "" }) { Tag = a });
            list.EndUpdate();
        }

        public void PrintPreview()
        {
            using (var doc = new System.Drawing.Printing.PrintDocument())
            using (var p = new PrintPreviewDialog { Document = doc })
            {
                doc.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    foreach (ListViewItem i in list.Items) { e.Graphics.DrawString(string.Join("   ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)), Font, Brushes.Black, e.MarginBounds.Left, y); y += 18; }
                };
                p.ShowDialog(this);
            }
        }
        /// <summary>
        /// This prints a document with no PrintPage handler, so no scheduler content is printed;
        /// Telerik prints the scheduler using its PrintStyle.
        /// </summary>
        public void Print() { using (var doc = new System.Drawing.Printing.PrintDocument()) doc.Print(); }
    }

    /// <summary>Moves the scheduler's range back, forward and to today.</summary>
    public class RadSchedulerNavigator : RadControl
    {
        private readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly Label range = new Label { AutoSize = true, Margin = new Padding(12, 8, 3, 3) };
        private readonly CheckBox weekend = new CheckBox { Text = "Show weekend", Checked = true, AutoSize = true, Margin = new Padding(12, 6, 3, 3) };
        public event EventHandler NavigateForwardsClick;
        public event EventHandler NavigateBackwardsClick;
        public event StateChangedEventHandler ShowWeekendStateChanged;
        public RadSchedulerNavigator()
        {
            NavigateBackwardsButton = new RadButtonElement("<"); NavigateForwardsButton = new RadButtonElement(">"); NavigateTodayButton = new RadButtonElement("Today");
            bar.Controls.Add(NavigateBackwardsButton.GetView()); bar.Controls.Add(NavigateTodayButton.GetView()); bar.Controls.Add(NavigateForwardsButton.GetView());
            bar.Controls.Add(range); bar.Controls.Add(weekend);
            Controls.Add(bar);
            NavigateBackwardsButton.Click += (s, e) => { AssociatedScheduler?.Step(-1, NavigationStepType); UpdateText(); NavigateBackwardsClick?.Invoke(this, e); };
            NavigateForwardsButton.Click += (s, e) => { AssociatedScheduler?.Step(1, NavigationStepType); UpdateText(); NavigateForwardsClick?.Invoke(this, e); };
            NavigateTodayButton.Click += (s, e) => { if (AssociatedScheduler != null) AssociatedScheduler.StartDate = DateTime.Today; UpdateText(); };
            weekend.CheckedChanged += (s, e) =>
            {
                if (AssociatedScheduler != null) { AssociatedScheduler.ActiveView.ShowWeekend = weekend.Checked; AssociatedScheduler.RefreshList(); }
                ShowWeekendStateChanged?.Invoke(this, new StateChangedEventArgs(weekend.Checked ? Enumerations.ToggleState.On : Enumerations.ToggleState.Off));
            };
        }
        public RadScheduler AssociatedScheduler { get => scheduler; set { scheduler = value; UpdateText(); } }
        private RadScheduler scheduler;
        public string DateFormat { get; set; } = "d";
        public NavigationStepTypes NavigationStepType { get; set; }
        public RadButtonElement NavigateTodayButton { get; }
        public RadButtonElement NavigateBackwardsButton { get; }
        public RadButtonElement NavigateForwardsButton { get; }
        public CheckBox ShowWeekendCheckBox => weekend;
        private void UpdateText()
        {
            if (scheduler == null) return;
            var v = scheduler.ActiveView;
            range.Text = v.StartDate.ToString(DateFormat) + " - " + v.EndDate.ToString(DateFormat);
        }
    }
}
