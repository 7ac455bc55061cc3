/*
 * Lets the user pick a department and then one of that department's standard mail texts, and
 * exposes the chosen text as HTML through SelectedDefaultText. LoadData reads the employee's
 * department, the operator's mail defaults and its departments on a background task, then binds
 * the department list on the UI thread. Choosing a department filters the shared mail-defaults
 * table, and choosing a text converts it. LoadData must run first, because the department handler
 * uses the table it fills.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IdentityService.DTO;
using System.Data;
using System.Threading.Tasks;

namespace jalvoTra
{
    public partial class uAddDepartmentDefaultText : UserControl
    {
        /// <summary>
        /// Null until LoadData fills it; both selection handlers share it, and its DefaultView
        /// filter decides which texts are listed.
        /// </summary>
        DataTable dtTaskMailDefaults = null;
        public uAddDepartmentDefaultText()
        {            
            InitializeComponent();
        }

        public void LoadData()
        {
            Task.Run(() =>
            {
                DataTable dtDepartments = null;

                int departmentID = 0;
                // ISNULL turns a missing department into 0, so a departmentID of 0 means no
                // department and the first department is selected instead.
                departmentID = (int)MDIMain.GetCachedDataTable("employeedepartment",
                    "SELECT ISNULL(DepartmentID,0) FROM [Employees] (NOLOCK) where ID=@EmployeeID",
                    "@EmployeeID", Helper.loginResult.UserLogin.ID).Rows[0][0];
                dtTaskMailDefaults = MDIMain.GetCachedDataTable("taskmail_defaults",
                    "SELECT ID,MailSubject, MailText, DepartmentID FROM [TaskMailDefaults] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY MailSubject",
                    "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
                dtDepartments = MDIMain.GetCachedDataTable("wldeparments", "SELECT Name,ID FROM [Departments] (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name",
                        "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

                // Controls must only be touched on the UI thread, so the binding is sent back with
                // BeginInvoke.
                this.BeginInvoke(new MethodInvoker(() =>
                    {
                        cmbDepartment.DisplayMember = "Name";
                        cmbDepartment.ValueMember = "ID";
                        cmbDepartment.DataSource = dtDepartments;

                        if (departmentID > 0)
                        {
                            // Changing the selection here leads to
                            // cmbDepartment_SelectedIndexChanged, which lists that department's
                            // texts.
                            cmbDepartment.SelectedValue = departmentID;
                        }
                        else
                        {
                            cmbDepartment.SelectedIndex = 0;
                        }
                    }));
            });
        }

        private void cmbDepartment_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // The filter is built as text, e.g. department 7 gives "DepartmentID = 7"; no selection
            // filters on 0, no department, so no texts are listed.
            dtTaskMailDefaults.DefaultView.RowFilter = "DepartmentID = " + (cmbDepartment.SelectedValue ?? 0).ToString();


            cmbTaskMailDefaults.DisplayMember = "MailSubject";
            cmbTaskMailDefaults.ValueMember = "ID";
            // Binding to the table shows its DefaultView, so only rows that pass the filter set
            // above appear.
            cmbTaskMailDefaults.DataSource = dtTaskMailDefaults;
        }

        private void cmbTaskMailDefaults_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (cmbTaskMailDefaults.SelectedValue != null)
            {
                // Finds the selected row by its ID in the bound table, e.g. ID 12 gives "ID = 12",
                // and takes its MailText.
                string mailText = ((DataTable)cmbTaskMailDefaults.DataSource).Select("ID = " + cmbTaskMailDefaults.SelectedValue.ToString()).First()["MailText"].ToString();
                if(!Helper.IsHtml(mailText))
                {
                    // Plain text gets a body tag with the form font, and each newline becomes a
                    // line break, so "A" + NewLine + "B" becomes "A<br/>B".
                    this.SelectedDefaultText = "<body style='font-size: 10pt; font-family: Microsoft Sans Serif'>" + mailText.Replace(Environment.NewLine, "<br/>");
                }
                else
                {
                    this.SelectedDefaultText = mailText;
                }
            }
        }

        /// <summary>
        /// Null until a text has been selected, and then the last chosen text in HTML form.
        /// </summary>
        public string SelectedDefaultText { get; private set; }
    }
}
