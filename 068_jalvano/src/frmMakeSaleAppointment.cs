using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Books a sales appointment with a lead (the caller sets selectedRow, a Leads row) in the
    /// Appointments table of the user's company, linked to one resource through
    /// AppointmentsResources, so it shows in the scheduler. Summary, location and description are
    /// pre-filled from the lead.
    /// </summary>
    public class frmMakeSaleAppointment : Form
    {
        public DataRow selectedRow;

        private readonly DateTimePicker dtpStart = new DateTimePicker { Width = 200, Format = DateTimePickerFormat.Custom, CustomFormat = "dd-MM-yyyy HH:mm" };
        private readonly NumericUpDown numHours = new NumericUpDown { Width = 80, Minimum = 0.5M, Maximum = 24, Increment = 0.5M, DecimalPlaces = 1, Value = 1 };
        private readonly ComboBox cmbResource = new ComboBox { Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtSummary = new TextBox { Width = 320 };
        private readonly TextBox txtLocation = new TextBox { Width = 320 };
        private readonly TextBox txtDescription = new TextBox { Width = 320, Height = 90, Multiline = true, ScrollBars = ScrollBars.Vertical };

        public frmMakeSaleAppointment()
        {
            Text = Translation.GetTranslation("Make appointment");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            AddRow(layout, "Start", dtpStart);
            AddRow(layout, "Hours", numHours);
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
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            cmbResource.DisplayMember = "Name";
            cmbResource.ValueMember = "Id";
            cmbResource.DataSource = MDIMain.GetDataTable("SELECT Id, Name FROM Resources WITH (NOLOCK) ORDER BY Name");
            dtpStart.Value = DateTime.Today.AddDays(1).AddHours(8);
            if (selectedRow == null) return;
            txtSummary.Text = Field(selectedRow, "Name");
            txtLocation.Text = string.Join(" ", new[] { Field(selectedRow, "StreetName"), Field(selectedRow, "PostalCode"), Field(selectedRow, "City") }.Where(s => s.Length > 0));
            txtDescription.Text = string.Join(Environment.NewLine, new[] { Field(selectedRow, "ContactPerson"), Field(selectedRow, "Phone"), Field(selectedRow, "Email"), Field(selectedRow, "Comments") }.Where(s => s.Length > 0));
        }

        private static string Field(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString().Trim() : "";
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (cmbResource.SelectedValue == null)
            {
                MessageBox.Show(this, Translation.GetTranslation("Choose a resource"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var appointments = MDIMain.GetDataTable("SELECT * FROM Appointments WHERE 1 = 2");
            appointments.TableName = "Appointments";
            var row = appointments.NewRow();
            row["Start"] = dtpStart.Value;
            row["End"] = dtpStart.Value.AddHours((double)numHours.Value);
            row["AllDayEvent"] = false;
            row["Summary"] = txtSummary.Text;
            row["Location"] = txtLocation.Text;
            row["Description"] = txtDescription.Text;
            row["Company"] = Helper.company.Id;
            appointments.Rows.Add(row);
            var saved = MDIMain.SaveDataTable(appointments);

            var appointmentId = saved.Rows.Cast<DataRow>().Select(r => r.Field<int?>("Id")).FirstOrDefault();
            if (appointmentId.HasValue)
            {
                var links = MDIMain.GetDataTable("SELECT * FROM AppointmentsResources WHERE 1 = 2");
                links.TableName = "AppointmentsResources";
                var link = links.NewRow();
                link["AppointmentID"] = appointmentId.Value;
                link["ResourceID"] = (int)cmbResource.SelectedValue;
                links.Rows.Add(link);
                MDIMain.SaveDataTable(links);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
