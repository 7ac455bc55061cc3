/*
 * Books calendar appointments for an order. The dialog path starts in OnLoad, which fills the
 * fields from the public fields set by the caller. OK_Click then builds start and end and calls
 * SaveAppointment. SaveAppointment writes one Appointments row and then one AppointmentsResources
 * row that links it to the resource. CreateAppointmentForPortingDate takes the same saving path
 * without any UI. It first calls RemoveAppointments to clear the order's earlier appointments for
 * that resource, so each order keeps at most one such booking per resource.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Books an appointment for an order in the Appointments table, linked to one resource through
    /// AppointmentsResources (the calendar of frmSchedulerView). The dialog is pre-filled from the
    /// public fields the caller sets; CreateAppointmentForPortingDate books without the dialog.
    /// </summary>
    public class frmMakeAppointment : Form
    {
        /// <summary>
        /// When null, OnLoad picks the next working day instead.
        /// </summary>
        public DateTime? coalesceDate;
        public int orderId;
        public int company;
        public string description;
        public string companyname;
        /// <summary>
        /// Preselects a resource only when greater than 0; otherwise the combo keeps the binding's
        /// default selection.
        /// </summary>
        public int ResourceId;
        public string address;

        private readonly DateTimePicker dtpStart = new DateTimePicker { Width = 200, Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy HH:mm" };
        /// <summary>
        /// Durations run from half an hour to 24 hours in half-hour steps, so the end never equals
        /// the start.
        /// </summary>
        private readonly NumericUpDown numHours = new NumericUpDown { Width = 80, Minimum = 0.5M, Maximum = 24, Increment = 0.5M, DecimalPlaces = 1, Value = 1 };
        private readonly CheckBox chkAllDay = new CheckBox { AutoSize = true };
        private readonly ComboBox cmbResource = new ComboBox { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtSummary = new TextBox { Width = 320 };
        private readonly TextBox txtLocation = new TextBox { Width = 320 };
        private readonly TextBox txtDescription = new TextBox { Width = 320, Height = 90, Multiline = true, ScrollBars = ScrollBars.Vertical };

        public frmMakeAppointment()
        {
            Text = Translation.GetTranslation("Make appointment");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            chkAllDay.Text = Translation.GetTranslation("All day");
            // An all-day booking ignores the hours, so the field is disabled while the box is
            // ticked.
            chkAllDay.CheckedChanged += (s, e) => numHours.Enabled = !chkAllDay.Checked;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            AddRow(layout, "Start", dtpStart);
            var duration = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            duration.Controls.Add(numHours);
            duration.Controls.Add(chkAllDay);
            AddRow(layout, "Hours", duration);
            AddRow(layout, "Resource", cmbResource);
            AddRow(layout, "Summary", txtSummary);
            AddRow(layout, "Location", txtLocation);
            AddRow(layout, "Description", txtDescription);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += Ok_Click;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // After six AddRow calls RowCount is 6, so the buttons land in the seventh row, index
            // 6, below the description.
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // The post-increment returns the current count as the new row index and grows the
            // table for the next call. The first call uses row 0 and leaves RowCount at 1.
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            cmbResource.DisplayMember = "Name";
            cmbResource.ValueMember = "Id";
            // ValueMember Id makes SelectedValue the resource's Id, which Ok_Click casts to int.
            cmbResource.DataSource = MDIMain.GetDataTable("SELECT Id, Name FROM Resources WITH (NOLOCK) ORDER BY Name");
            if (ResourceId > 0)
            {
                cmbResource.SelectedValue = ResourceId;
            }
            // Without a date from the order the appointment starts at 8:00 the next working day.
            var start = coalesceDate ?? DateTime.Today.AddDays(DateTime.Today.DayOfWeek == DayOfWeek.Friday ? 3 : DateTime.Today.DayOfWeek == DayOfWeek.Saturday ? 2 : 1);
            // When today is a Friday the default lands on Monday, three days later. A date with no
            // time part is moved to 08:00, and a date that carries a time is kept as it is.
            dtpStart.Value = start.TimeOfDay == TimeSpan.Zero ? start.Date.AddHours(8) : start;
            txtSummary.Text = companyname;
            txtLocation.Text = address;
            txtDescription.Text = description;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // With no resource the appointment could not be linked, so the dialog stays open until
            // one is chosen.
            if (cmbResource.SelectedValue == null)
            {
                MessageBox.Show(this, Translation.GetTranslation("Choose a resource"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var start = chkAllDay.Checked ? dtpStart.Value.Date : dtpStart.Value;
            // An all-day booking starting 12-03 14:30 is stored from 12-03 00:00 to 13-03 00:00. A
            // timed one with 1.5 hours runs from 14:30 to 16:00.
            var end = chkAllDay.Checked ? start.AddDays(1) : start.AddHours((double)numHours.Value);
            SaveAppointment(orderId, company, (int)cmbResource.SelectedValue, start, end, chkAllDay.Checked, txtSummary.Text, txtLocation.Text, txtDescription.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Books the order's date for the resource (Adsl, Installation, MobilePorting or
        /// PortingDate, the column of the same name in the order row) as an all-day appointment.
        /// An earlier appointment of the order for that resource is replaced; a cleared date only
        /// removes it.
        /// </summary>
        public void CreateAppointmentForPortingDate(DataRow rowOrder, elbeLix.Company company, RFrmOrder.EnumResources resource)
        {
            int order = (int)rowOrder["Id"];
            int resourceId = (int)resource;
            // The old booking is removed before the date is read. A cleared date therefore leaves
            // no appointment, and a changed date replaces the old one.
            RemoveAppointments(order, resourceId);

            // The enum member's name doubles as the column name in the order row. A DBNull in that
            // column reads as null.
            var date = rowOrder.Field<DateTime?>(resource.ToString());
            if (!date.HasValue)
            {
                return;
            }
            var summary = company.name + ": " + Translation.GetTranslation(resource.ToString());
            // Stored as a whole day, from midnight to the next midnight, with the order number in
            // the description.
            SaveAppointment(order, company.Id, resourceId, date.Value.Date, date.Value.Date.AddDays(1), true, summary, null, Translation.GetTranslation("Order") + " " + order);
        }

        private static void SaveAppointment(int order, int companyId, int resourceId, DateTime start, DateTime end, bool allDay, string summary, string location, string text)
        {
            // WHERE 1 = 2 returns no rows but still gives the table's columns, so a new row can be
            // built against the real schema.
            var appointments = MDIMain.GetDataTable("SELECT * FROM Appointments WHERE 1 = 2");
            appointments.TableName = "Appointments";
            var row = appointments.NewRow();
            row["Start"] = start;
            row["End"] = end;
            row["AllDayEvent"] = allDay;
            row["Summary"] = summary ?? "";
            row["Location"] = (object)location ?? DBNull.Value;
            row["Description"] = (object)text ?? DBNull.Value;
            row["Company"] = companyId;
            // An order number of 0 or less is stored as NULL rather than as a number.
            row["OrderId"] = order > 0 ? (object)order : DBNull.Value;
            appointments.Rows.Add(row);
            var saved = MDIMain.SaveDataTable(appointments);

            // The link needs the Id of the inserted row, which is read from the table that
            // SaveDataTable returns. Without an Id, no link is written and only the appointment is
            // saved.
            var appointmentId = saved.Rows.Cast<DataRow>().Select(r => r.Field<int?>("Id")).FirstOrDefault();
            if (appointmentId.HasValue)
            {
                var links = MDIMain.GetDataTable("SELECT * FROM AppointmentsResources WHERE 1 = 2");
                links.TableName = "AppointmentsResources";
                var link = links.NewRow();
                link["AppointmentID"] = appointmentId.Value;
                link["ResourceID"] = resourceId;
                links.Rows.Add(link);
                MDIMain.SaveDataTable(links);
            }
        }

        /// <summary>
        /// Removes the order's appointments for the resource: their resource links, and then the
        /// appointments that no longer have any link.
        /// </summary>
        private static void RemoveAppointments(int order, int resourceId)
        {
            // This fetches the links of all the order's appointments for every resource, not only
            // for the one given. The wider set is needed later to see which appointments keep
            // another link.
            var links = MDIMain.GetDataTable("SELECT * FROM AppointmentsResources WHERE AppointmentID IN (SELECT Id FROM Appointments WHERE OrderId = @order)", "@order", order);
            links.TableName = "AppointmentsResources";
            var removed = links.Rows.Cast<DataRow>().Where(r => r.Field<int>("ResourceID") == resourceId).ToList();
            // When the order has no appointment for this resource, nothing is deleted.
            if (removed.Count == 0)
            {
                return;
            }
            var appointmentIds = removed.Select(r => r.Field<int>("AppointmentID")).ToList();
            removed.ForEach(r => r.Delete());
            MDIMain.SaveDataTable(links);

            // Only links that were not deleted are counted, so an appointment also linked to a
            // second resource survives.
            var stillLinked = links.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => r.Field<int>("AppointmentID")).ToList();
            var appointments = MDIMain.GetDataTable("SELECT * FROM Appointments WHERE OrderId = @order", "@order", order);
            appointments.TableName = "Appointments";
            // For example, appointment 7 is linked to resources 2 and 5. Removing resource 2
            // deletes only that link and keeps the appointment, because 7 is still in stillLinked.
            foreach (var row in appointments.Rows.Cast<DataRow>().Where(r => appointmentIds.Contains(r.Field<int>("Id")) && !stillLinked.Contains(r.Field<int>("Id"))).ToList())
            {
                row.Delete();
            }
            MDIMain.SaveDataTable(appointments);
        }
    }
}
