/*
 * Builds a fixed four-row dialog around the given phone number. The companies that already have
 * the number are listed from the lookup table, and the company list is bound only when the form
 * loads. OK inserts one CompanyPhones row for the selected company and closes the dialog with OK;
 * Cancel closes without writing anything. The caller reads DialogResult to learn whether a row was
 * stored.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// Adds a caller's phone number to a company's phone list (CompanyPhones). It shows the
    /// companies that already have the number (the lookup's table: ID and Name), and lets the user
    /// pick the company (the one worked on first) and name the number.
    /// </summary>
    public class frmAddCompanyPhone : Form
    {
        private readonly ComboBox cmbCompany = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly TextBox txtName = new TextBox { Width = 300 };
        /// <summary>
        /// Read-only: the number always comes from the caller, so the user can only name it and
        /// choose the company.
        /// </summary>
        private readonly TextBox txtPhone = new TextBox { Width = 300, ReadOnly = true };
        private readonly ListBox lstExisting = new ListBox { Width = 300, Height = 80 };

        public frmAddCompanyPhone(DataTable companiesWithPhone, string phone)
        {
            Text = Translation.GetTranslation("Add phone to company");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            txtPhone.Text = phone;

            // A null table, or one without a Name column, leaves the list of existing companies
            // empty instead of failing.
            if (companiesWithPhone != null && companiesWithPhone.Columns.Contains("Name"))
                foreach (DataRow row in companiesWithPhone.Rows)
                    lstExisting.Items.Add(Helper.GetText(row, "Name"));

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            AddRow(layout, "Phone", txtPhone, 0);
            AddRow(layout, "Company", cmbCompany, 1);
            AddRow(layout, "Name", txtName, 2);
            AddRow(layout, "Companies with this phone", lstExisting, 3);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Save();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 4);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            Load += (s, e) =>
            {
                // ToList binds the combo to a copy, so the shared Helper.companies list is not the
                // data source itself; a null list gives an empty combo.
                List<elbeLix.Company> companies = (Helper.companies ?? new List<elbeLix.Company>()).ToList();
                cmbCompany.DisplayMember = nameof(elbeLix.Company.DisplayString);
                cmbCompany.DataSource = companies;
                // The current company is preselected only when it is in the list; otherwise the
                // combo keeps whatever selection the binding gives it.
                if (Helper.company != null && companies.Contains(Helper.company))
                    cmbCompany.SelectedItem = Helper.company;
            };
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control, int row)
        {
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        /// <summary>Stores the number for the chosen company and closes; nothing without a company.</summary>
        private void Save()
        {
            var company = cmbCompany.SelectedItem as elbeLix.Company;
            // The OK button has no DialogResult, so returning here leaves the dialog open for the
            // user to choose a company.
            if (company == null || string.IsNullOrWhiteSpace(txtPhone.Text))
                return;
            // The values go in as parameters; the name is trimmed and may be empty.
            MDIMain.ExecuteNonQuery("INSERT INTO CompanyPhones (Company, Name, Phone) VALUES (@company, @name, @phone)",
                "@company", company.Id, "@name", txtName.Text.Trim(), "@phone", txtPhone.Text.Trim());
            DialogResult = DialogResult.OK;
        }
    }
}
