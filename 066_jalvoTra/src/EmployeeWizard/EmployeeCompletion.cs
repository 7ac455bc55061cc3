/*
 * Final step of an employee wizard as a WinForms user control: it turns a list of EmployeeData
 * entries into new rows of an Employees DataSet, shows them in a grid for review, and saves them
 * together with their function and location link rows. BindData runs on Load and must come before
 * everything else, since it creates the DataSet and gives each entry the local Id 1, 2, 3 that
 * validation, cell clicks, export and saving use to pair entries with rows. OnSave and the e-mail
 * button both pass OnValidation first, and a successful save sets savedThisSession so no later
 * call saves again. The e-mail button then schedules password reset mails through the identity
 * API, and the two export buttons write a filled-in copy of the table to xlsx, csv or pdf and open
 * it.
 */
using ApiClients;
using ApiClients.IdentityAPI;
using ApiClients.RoleNodeAPI;
using Authentication;
using Autofac;
using CommonDTO;
using DocumentHelper;
using DocumentHelper.DevEx;
using IdentityService.DTO;
using jalvoTra.DocumentGenerator;
using Serilog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TranslationsWinForm;
using Translations;
using WebOrderModel;
using WCFServiceClasses = WebOrderModel.WCFServiceClasses;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeCompletion : UserControl
    {
        #region Fields
        private readonly IRoleNodeApiClient roleNodeApiClient;
        private readonly IIdentityApiClient identityApiClient;
        private readonly ITokenManager tokenManager;
        /// <summary>
        /// Entries passed in by the wizard; the list reference is kept, not copied, and BindData
        /// overwrites each entry's Id with its local row number, while the grid dialogs replace its
        /// location and function id lists.
        /// </summary>
        private readonly List<EmployeeData> employeeData = null;
        /// <summary>
        /// Created by BindData on Load; every other method reads it, so none of them may run before
        /// the control has loaded.
        /// </summary>
        private DataSet dsEmployees = null;
        /// <summary>
        /// Set only after a successful SaveEmployees; it blocks a second save from OnSave and turns
        /// the e-mail button into a notice.
        /// </summary>
        private bool savedThisSession = false;
        /// <summary>
        /// Columns that may show outside no-login mode; BindData shows each only if HasGridValue
        /// finds it filled, and empties all but Name on no-login rows.
        /// </summary>
        private readonly string[] extendedVisibleColumns = { "Name", "Login", "EmailAddress", "Extension", "JobTitle", "PrivatePhone", "Phone", "PrivateMobile" };
        /// <summary>
        /// Columns that are always shown, and also the fields OnValidation requires for each login
        /// employee.
        /// </summary>
        private readonly string[] visibleColumns = { "Name", "Login", "EmailAddress", "Extension" };

        private System.ComponentModel.IContainer components = null;
        private RadGridView dtgEmployees;
        private Panel panel1;
        private RadButton btnExportToPdf;
        private RadButton btnSendEmail;
        private RadButton btnExportToExcel;
        private RadDateTimePicker dtpScheduledResetDate;
        private RadLabel radLabel2;
        private RadLabel radLabel1;
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the two API clients and the token manager from the application's Autofac
        /// container; the grid stays empty until Load runs BindData.
        /// </summary>
        public EmployeeCompletion(List<EmployeeData> employeeData)
        {
            InitializeComponent();
            this.employeeData = employeeData;
            roleNodeApiClient = IOC.diContainer.Resolve<IRoleNodeApiClient>();
            identityApiClient = IOC.diContainer.Resolve<IIdentityApiClient>();
            tokenManager = IOC.diContainer.Resolve<ITokenManager>();
        }
        #endregion

        /// <summary>
        /// Returns false without saving when validation fails, after it has shown its message.
        /// Otherwise it saves unless that was already done, asks the main window to refresh open
        /// windows for the three tables touched, and returns true; a failed save throws out before
        /// any refresh.
        /// </summary>
        public bool OnSave()
        {
            if (OnValidation())
            {
                if (!savedThisSession)
                {
                    SaveEmployees();
                }
                RadMain.Instance.RefreshAllWindowsBySQLName("Employees");
                RadMain.Instance.RefreshAllWindowsBySQLName("Functions_Employee");
                RadMain.Instance.RefreshAllWindowsBySQLName("Employee_CompanyLocations");
                return true;
            }
            else
            {
                return false;
            }
        }

        private List<DataRow> SaveEmployees()
        {
            // Commits a cell still being edited so its value reaches the DataSet, then locks the
            // grid so nothing more is edited after saving.
            dtgEmployees.EndEdit();
            dtgEmployees.ReadOnly = true;
            foreach (var data in employeeData)
            {
                // Finds the row by the local Id BindData gave the entry; Select with this filter
                // skips rows marked deleted, so such entries get no link rows.
                var row = dsEmployees.Tables["Employees"].Select("Id = '" + data.Id.ToString() + "' ").FirstOrDefault();
                if (row == null)
                {
                    continue;
                }
                if (data.EmployeeFunctionKeysId != null)
                {
                    foreach (var functionId in data.EmployeeFunctionKeysId)
                    {
                        var funcEmp = dsEmployees.Tables["Functions_Employee"].NewRow();
                        // The row is added before its fields are set; the relation built in
                        // BindData then checks EmployeeID against an existing Employees Id, which
                        // data.Id is here because its row was just found.
                        dsEmployees.Tables["Functions_Employee"].Rows.Add(funcEmp);
                        funcEmp["FunctionID"] = functionId;
                        funcEmp["EmployeeID"] = data.Id;
                    }
                }
                if (data.EmployeeLocationsId != null)
                {
                    foreach (var locationId in data.EmployeeLocationsId)
                    {
                        var location = dsEmployees.Tables["Employee_CompanyLocations"].NewRow();
                        dsEmployees.Tables["Employee_CompanyLocations"].Rows.Add(location);
                        // Each location link also carries the logged-in system's WLOperatorId and
                        // the current company Id from Helper.
                        location["WLOperatorId"] = Helper.loginResult.System.WLOperatorId;
                        location["Company"] = Helper.company.Id;
                        location["CompanyLocationId"] = locationId;
                        location["EmployeeID"] = data.Id;
                    }
                }
            }
            DataSet ds;
            try
            {
                // Sends the whole DataSet, employees plus the link rows just added, in one
                // SaveDataSet call, and the code below works on the DataSet it returns.
                ds = MDIMain.SaveDataSet((int)WCFServiceClasses.EnumSelectDB.prolocdtmConnectionString, dsEmployees);
            }
            catch
            {
                // Nothing was stored: the function and location rows added above are taken out
                // again, as the next OnSave or e-mail click adds them anew.
                dsEmployees.Tables["Functions_Employee"].RejectChanges();
                dsEmployees.Tables["Employee_CompanyLocations"].RejectChanges();
                throw;
            }
            // The flag is set once SaveDataSet has stored the employees, so later OnSave or
            // e-mail clicks will not save them again; a failed save leaves it unset.
            savedThisSession = true;
            // The saved employee rows, read below for the ID each employee received and returned
            // to the caller for the e-mail step.
            var empRows = ds.Tables["Employees"].Rows.Cast<DataRow>().ToList();
            var extensionUpdate = new List<string>();
            foreach (var item in employeeData)
            {
                // Saved rows come back in the order BindData added them, one per entry, so entry i
                // is matched to saved row i; neither the local Id from BindData nor the Login (blank
                // for no-login employees, editable in the grid) identifies the saved row.
                var empData = empRows.ElementAtOrDefault(employeeData.IndexOf(item));
                if (empData != null)
                {
                    int empId = (int)empData["ID"];
                    // An entry links either a SIP extension or, only when it has none, a mobile
                    // extension, with 0 meaning none; the IS NULL condition leaves an extension
                    // that already belongs to an employee untouched.
                    if (item.SIPExtensionId != 0)
                    {
                        string sipSql = $"UPDATE SIPExtensions SET EmployeeID = {empId.ToString()} " +
                             $" WHERE EmployeeID IS NULL AND Id  = {item.SIPExtensionId.ToString()}";
                        extensionUpdate.Add(sipSql);
                    }
                    else if (item.MobileExtensionId != 0)
                    {
                        string mobileSql = $"UPDATE Mobile SET EmployeeID = {empId.ToString()} " +
                            $" WHERE EmployeeId IS NULL AND Id  = {item.MobileExtensionId.ToString()}";
                        extensionUpdate.Add(mobileSql);
                    }
                    // The role node update is made only when an identity token is present; without
                    // one the employee stays saved and no role node call is made.
                    if (tokenManager.HasIdentityToken())
                    {
                        roleNodeApiClient.UpdateEmployeeRoleNode(empId);
                    }
                }
            }
            // All extension updates go to the database in one ExecuteNonQuery call, which is
            // skipped when no entry had an extension.
            if (extensionUpdate.Count > 0)
            {
                MDIMain.ExecuteNonQuery(WCFServiceClasses.EnumSelectDB.prolocdtmConnectionString, extensionUpdate.ToArray());
            }
            return empRows;
        }
        /// <summary>
        /// Column fitting needs the columns that BindData creates by setting the data source, so it
        /// comes after binding.
        /// </summary>
        private void EmployeeCompletion_Load(object sender, EventArgs e)
        {
            BindData();
            FormTranslations.TranslateForm(this.Controls);
            dtgEmployees.BestFitColumns(BestFitColumnMode.AllCells);
        }
        /// <summary>
        /// Handles clicks on the two button columns: Locations opens a checklist of company
        /// locations, any other button column opens function keys, which no-login employees never
        /// get. Nothing opens when the chosen list is empty; on OK the new selection replaces the
        /// entry's list and the cell shows names or a count caption.
        /// </summary>
        private void DtgEmployees_CommandCellClick(object sender, EventArgs e)
        {
            if (dtgEmployees.CurrentRow != null)
            {
                int employeeId = (int)dtgEmployees.CurrentRow.Cells["ID"].Value;
                // Single relies on the unique local Ids from BindData and throws if the row's ID
                // matches no entry.
                var employee = employeeData.Where(emp => emp.Id == employeeId).Single();
                List<int> selectedItemIds = null;
                List<Item> list = null;
                string columnName = (sender as GridCommandCellElement).ColumnInfo.FieldName;
                if (columnName.IsEquals("Locations"))
                {
                    list = EmployeeWizardHelper.CompanyLocations;
                    selectedItemIds = employee.EmployeeLocationsId;
                }
                else
                {
                    if (employee.IsNoLogin)
                    {
                        return;
                    }
                    list = EmployeeWizardHelper.FunctionKeys;
                    selectedItemIds = employee.EmployeeFunctionKeysId;
                }

                if (list.Count > 0)
                {
                    frmCheckItems frm = new frmCheckItems(list);
                    // Seeds the dialog with the entry's current selection, which is null for an
                    // entry that never had one.
                    frm.SelectedItems = selectedItemIds;
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        selectedItemIds = frm.SelectedItems;
                        if (columnName.IsEquals("Locations"))
                        {
                            employeeData.Where(emp => emp.Id == employeeId)
                                .Single().EmployeeLocationsId = selectedItemIds;
                            dtgEmployees.CurrentRow.Cells["Locations"].Value = GetLocationNames(selectedItemIds);
                        }
                        else
                        {
                            employeeData.Where(emp => emp.Id == employeeId)
                                .Single().EmployeeFunctionKeysId = selectedItemIds;
                            dtgEmployees.CurrentRow.Cells["Employee Functions"].Value = GetFunctionCountCaption(selectedItemIds);
                        }
                        dtgEmployees.BestFitColumns(BestFitColumnMode.AllCells);
                    }
                }
            }
        }
        /// <summary>
        /// Exports only after OnValidation passes, then asks for a target; a cancelled dialog or a
        /// locked file yields no name and nothing is written.
        /// </summary>
        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            if (OnValidation())
            {
                string excelFilter = "Excel Workbook (*.xlsx)|*.xlsx";
                string csvFilter = "Csv File (*.csv)|*.csv";
                string fileName = ShowSaveFileDialog(excelFilter + "|" + csvFilter);
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        var dtble = GetDataSetToExport();
                        // The chosen extension picks the format: any extension containing csv, in
                        // any letter case, writes CSV, anything else an xlsx workbook; New
                        // Employees.CSV therefore becomes a CSV file.
                        if (Path.GetExtension(fileName).ToLower().Contains("csv"))
                        {
                            ExcelService.DataTableToCSV(dtble, fileName, true, true);
                        }
                        else
                        {
                            // The exported table is a fresh copy that belongs to no DataSet, which
                            // is what lets it be added to this new one.
                            DataSet ds = new DataSet();
                            ds.Tables.Add(dtble);
                            ExcelService.ConvertDataSetToExcel("Employee wizard", ds, fileName, true, default(string));
                        }
                        Process.Start(fileName);
                    }
                    finally
                    {
                        // The wait cursor is reset even when the export throws; the exception
                        // still leaves the handler.
                        Cursor = Cursors.Default;
                    }
                }
            }
        }
        private void BtnExportToPdf_Click(object sender, EventArgs e)
        {
            if (OnValidation())
            {
                string fileName = ShowSaveFileDialog("Pdf (*.pdf)|*.pdf");
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        var dtble = GetDataSetToExport();
                        EmployeeWizardGenerator generator = new EmployeeWizardGenerator();
                        // PrintInternal renders the table with the EmployeeWizard document for the
                        // current company and returns the path it wrote, which is the one opened.
                        fileName = generator.PrintInternal((int)ErpDocuments.EmployeeWizard, Helper.company.Id, dtble, DocumentFormatExt.PDF, fileName);
                        Process.Start(fileName);
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the employees and schedules password reset e-mails for the saved ones with a valid
        /// address; this works only on the first save of the session, and after that the button
        /// only explains that the wizard must be closed first.
        /// </summary>
        private async void BtnSendEmail_Click(object sender, EventArgs e)
        {

            if (OnValidation())
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Saving happens before any e-mail check, so even when no mail can be sent the
                    // employees are stored and a later click shows the saved-before notice.
                    if (!savedThisSession)
                    {
                        var savedEmployees = SaveEmployees();
                        DateTime scheduledDate = dtpScheduledResetDate.Value.Date;
                        // Only a day after today passes this test, since today's date at midnight
                        // is never later than now: picking tomorrow gives tomorrow at 07:00, while
                        // picking today keeps midnight, which is sent as is and reported as
                        // sending now.
                        if (scheduledDate > DateTime.Now)
                        {
                            // Set dispatch time to 07:00:00..
                            scheduledDate = scheduledDate.AddHours(7);
                        }
                        List<EmployeeData> employeeDataForEmail = new List<EmployeeData>();
                        // Uses the rows returned by the save, so each mail request carries the ID
                        // of the saved row rather than the local Id from BindData.
                        foreach (DataRow dr in savedEmployees)
                        {
                            if (dr.RowState != DataRowState.Deleted)
                            {
                                // Employees whose address fails Helper.IsValidEmail are left out
                                // silently; only the count of those included is reported.
                                if (Helper.IsValidEmail(dr.Field<string>("EmailAddress")))
                                {
                                    employeeDataForEmail.Add(new EmployeeData()
                                    {
                                        Id = dr.GetInt("ID"),
                                        Login = dr.GetText("Login"),
                                        Name = dr.GetText("Name"),
                                        EmailAddress = dr.GetText("EmailAddress")
                                    });
                                }
                            }
                        }
                        if (employeeDataForEmail.Count == 0)
                        {
                            RadMessageBox.Show(Translation.GetTranslation("No valid email(s) are defined for these employees"), Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.OK, RadMessageIcon.Info);
                            return;
                        }
                        List<UserResetDetails> userResetDetails = new List<UserResetDetails>();
                        foreach (var employee in employeeDataForEmail)
                        {
                            // Each request asks for delivery by e-mail only, with the
                            // SendResetToken document as its template.
                            userResetDetails.Add(new UserResetDetails()
                            {
                                EmployeeID = employee.Id,
                                ByEmail = true,
                                EmailDocumentTemplate = (IdentityService.DTO.DocumentTemplate)ErpDocuments.SendResetToken,
                                BySMS = false
                            });
                        }
                        // Awaited on the UI thread's context, so the message boxes after it run on
                        // the UI thread and the wait cursor stays until the finally block.
                        ResponseResult<bool> responseResult = await identityApiClient.SendResetTokenAsync(userResetDetails, scheduledDate);
                        if (responseResult.Result)
                        {
                            RadMessageBox.Show(
                            $"({employeeDataForEmail.Count}) {Translation.GetTranslation("emails have been scheduled for")} " +
                            $"{(scheduledDate > DateTime.Now ? scheduledDate.ToString("dd-MM-yyyy HH:mm") : Translation.GetTranslation("sending now"))}.", Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        else
                        {
                            // A false result is reported by wrapping the status code in an
                            // HttpRequestException that is shown, not thrown.
                            var webex = new HttpRequestException(responseResult.StatusCode.ToString());
                            Helper.ShowException(webex);
                        }
                    }
                    else
                    {
                        RadMessageBox.Show(Translation.GetTranslation("Employees have been saved before in this Wizard session, " +
                            "please close the wizard and select them from the list to schedule password reset emails."), Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                }
                finally
                {
                    // Also runs on the early return when no valid address was found.
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Builds the DataSet from three queries, appends one new Employees row per entry, binds it
        /// to the grid and decides which columns show.
        /// </summary>
        private void BindData()
        {
            // The reset date cannot be set before today's UTC date.
            dtpScheduledResetDate.MinDate = DateTime.UtcNow.Date;
            var tablesetname = new string[] { "Employees", "Functions_Employee", "Employee_CompanyLocations" };
            var sql = new List<string> { "SELECT * FROM Employees WITH (NOLOCK) WHERE Id=@Id",
                                       "SELECT * FROM Functions_Employee WITH (NOLOCK) WHERE EmployeeID=@Id ",
                                       "SELECT * FROM Employee_CompanyLocations WITH (NOLOCK) WHERE EmployeeID=@Id "};
            // Fills the three tables named in tablesetname, in the order of the queries, with @Id
            // bound to -1; these tables supply the columns that the new rows and the save use.
            dsEmployees = MDIMain.GetDataset(tablesetname, sql.ToArray(), "@Id", -1);
            // Each relation ties child EmployeeID to Employees.Id and, by DataSet default, adds a
            // unique constraint on Id and a foreign key on the child, so a link row must name an
            // existing employee row.
            dsEmployees.Relations.Add(dsEmployees.Tables["Employees"].Columns["Id"], dsEmployees.Tables["Functions_Employee"].Columns["EmployeeID"]);
            dsEmployees.Relations.Add(dsEmployees.Tables["Employees"].Columns["Id"], dsEmployees.Tables["Employee_CompanyLocations"].Columns["EmployeeID"]);
            // Two display columns for the grid buttons, added only when the query result lacks
            // them.
            if (!dsEmployees.Tables["Employees"].Columns.Contains("Locations"))
            {
                dsEmployees.Tables["Employees"].Columns.Add("Locations");
            }
            if (!dsEmployees.Tables["Employees"].Columns.Contains("Employee Functions"))
            {
                dsEmployees.Tables["Employees"].Columns.Add("Employee Functions");
            }
            int counter = 0;
            foreach (var employee in employeeData)
            {
                var row = dsEmployees.Tables["Employees"].NewRow();
                dsEmployees.Tables["Employees"].Rows.Add(row);
                // Local Ids count from 1 in list order, so the third entry gets Id 3; the entry
                // receives the same value, which is how every other method pairs entries with
                // rows.
                row["Id"] = ++counter;
                row["Company"] = Helper.company.Id;
                employee.Id = counter;
                // Only non-blank values are written; blank ones leave the column's default.
                if (!string.IsNullOrWhiteSpace(employee.Name))
                {
                    row["Name"] = employee.Name;
                }
                if (!string.IsNullOrWhiteSpace(employee.Login))
                {
                    row["Login"] = employee.Login;
                }
                if (!string.IsNullOrWhiteSpace(employee.Password))
                {
                    row["Password"] = employee.Password;
                }
                if (!string.IsNullOrWhiteSpace(employee.Extension))
                {
                    row["Extension"] = employee.Extension;
                }
                if (!string.IsNullOrWhiteSpace(employee.EmailAddress))
                {
                    row["EmailAddress"] = employee.EmailAddress;
                }
                if (!string.IsNullOrWhiteSpace(employee.Title))
                {
                    row["JobTitle"] = employee.Title;
                }
                if (!string.IsNullOrWhiteSpace(employee.Phone))
                {
                    row["Phone"] = employee.Phone;
                }
                if (!string.IsNullOrWhiteSpace(employee.PrivatePhone))
                {
                    row["PrivatePhone"] = employee.PrivatePhone;
                }
                if (!string.IsNullOrWhiteSpace(employee.PrivateMobile))
                {
                    row["PrivateMobile"] = employee.PrivateMobile;
                }
                // Shows location names and the function count caption for any selection the entry
                // already holds.
                row["Locations"] = GetLocationNames(employee.EmployeeLocationsId);
                row["Employee Functions"] = GetFunctionCountCaption(employee.EmployeeFunctionKeysId);
            }
            dtgEmployees.DataMember = "Employees";
            dtgEmployees.DataSource = dsEmployees;
            // Every column starts hidden; only those chosen below are shown.
            dtgEmployees.Columns.ToList().ForEach(c => c.IsVisible = false);
            Helper.ConvertoButton(dtgEmployees, "Locations");
            // In wizard-wide no-login mode only Name and Locations show, and functions cannot be
            // picked.
            if (EmployeeLoginPage.IsNoLogin)
            {
                dtgEmployees.Columns["Name"].IsVisible = true;
            }
            else
            {
                Helper.ConvertoButton(dtgEmployees, "Employee Functions");
                // Grid row i is paired with entry i, which holds because the rows were just added
                // in list order.
                for (int i = 0; i < dtgEmployees.Rows.Count; i++)
                {
                    if (employeeData[i].IsNoLogin)
                    {
                        foreach (string columnName in extendedVisibleColumns)
                        {
                            if (columnName != "Name" && columnName != "Locations")
                            {
                                // On a no-login row every extended column except Name is emptied
                                // and locked.
                                dtgEmployees.Rows[i].Cells[columnName].ReadOnly = true;
                                dtgEmployees.Rows[i].Cells[columnName].Value = DBNull.Value;
                            }
                        }
                    }
                }
                // Runs after the no-login rows are emptied, so their old values cannot make an
                // optional column appear.
                foreach (string columnName in extendedVisibleColumns)
                {
                    if (HasGridValue(columnName))
                    {
                        dtgEmployees.Columns[columnName].IsVisible = true;
                    }
                }
                dtgEmployees.Columns["Employee Functions"].IsVisible = true;

            }
            dtgEmployees.Columns["Locations"].IsVisible = true;
        }

        /// <summary>
        /// Columns in visibleColumns always count as filled; any other column counts only if some
        /// grid row has a non-empty value, so a JobTitle column with no titles stays hidden.
        /// </summary>
        private bool HasGridValue(string columnName)
        {
            if (!visibleColumns.Any(c => c == columnName))
            {
                for (int i = 0; i < dtgEmployees.Rows.Count; i++)
                {
                    if (dtgEmployees.Rows[i].Cells[columnName].Value != null && dtgEmployees.Rows[i].Cells[columnName].Value.ToString() != string.Empty)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Caption for the functions button: three ids give 3 followed by the translated word
        /// selected, while null or an empty list gives an empty string.
        /// </summary>
        private string GetFunctionCountCaption(List<int> functionIds)
        {
            if (functionIds != null && functionIds.Count > 0)
            {
                return $"{functionIds.Count} {Translation.GetTranslation("selected")}";
            }
            return string.Empty;
        }
        private DataTable GetDataSetToExport()
        {
            // Works on a copy, so the export columns and values never reach the bound grid or the
            // save.
            DataTable tbl = dsEmployees.Tables["Employees"].Copy();
            if (tbl.PrimaryKey != null)
            {
                tbl.PrimaryKey = null;
            }
            tbl.Columns.Add("FunctionKey");
            // Each row is paired with its entry by the local Id to build the function names and
            // refresh the location names from the current selections.
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                var dr = tbl.Rows[i];
                var employee = employeeData.Where(c => c.Id == (int)dr["Id"]).Single();
                string functionString = "";
                if (employee.EmployeeFunctionKeysId != null)
                {
                    foreach (int functionId in employee.EmployeeFunctionKeysId)
                    {
                        string functionName = EmployeeWizardHelper.FunctionKeys.Where(f => f.Id == functionId).SingleOrDefault().Name;
                        if (functionString == "")
                        {
                            functionString = functionName;
                        }
                        else
                        {
                            // Names are joined with space, comma, space in id order: functions
                            // named A and B give A , B.
                            functionString = functionString + " , " + functionName;
                        }

                    }
                }
                dr["FunctionKey"] = functionString;
                dr["Locations"] = GetLocationNames(employee.EmployeeLocationsId);
            }
            // Columns are locked only after filling, since writing to a read-only column of an
            // existing row throws.
            tbl.Columns["Name"].ReadOnly = true;
            tbl.Columns["Login"].ReadOnly = true;
            tbl.Columns["Password"].ReadOnly = true;
            tbl.Columns["Extension"].ReadOnly = true;
            tbl.Columns["EmailAddress"].ReadOnly = true;
            tbl.Columns["Locations"].ReadOnly = true;
            tbl.Columns["FunctionKey"].ReadOnly = true;
            return tbl;
        }

        /// <summary>
        /// Turns location ids into names from EmployeeWizardHelper.CompanyLocations, joined with
        /// space, comma, space in the order of the ids; null or no ids give an empty string.
        /// </summary>
        private string GetLocationNames(List<int> employeeLocationsId)
        {
            string locationString = "";
            if (employeeLocationsId != null)
            {
                foreach (int locationId in employeeLocationsId)
                {
                    var locationName = EmployeeWizardHelper.CompanyLocations.Where(f => f.Id == locationId).SingleOrDefault().Name;
                    if (locationString == "")
                    {
                        locationString = locationName;
                    }
                    else
                    {
                        locationString = locationString + " , " + locationName;
                    }
                }
            }
            return locationString;
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled or the file is locked by
        /// another process, in which case an error box is shown first.
        /// </summary>
        private string ShowSaveFileDialog(string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = Translation.GetTranslation("Export new employees");
            dialog.Filter = filter;
            dialog.FileName = Translation.GetTranslation("New Employees");
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.FileName.IsFileLocked())
                {
                    RadMessageBox.Show(Translation.GetTranslation("File is already locked by another process:")
                        + Environment.NewLine + dialog.FileName, dialog.Title, MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    return dialog.FileName;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks the Employees rows for required fields and shows a message for the first problem
        /// found; an empty table fails with No Data.
        /// </summary>
        private bool OnValidation()
        {
            if (dsEmployees.Tables["Employees"].Rows.Count == 0)
            {
                RadMessageBox.Show(Translation.GetTranslation("No Data"), Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.OK, RadMessageIcon.Info);
                return false;
            }
            foreach (DataRow data in dsEmployees.Tables["Employees"].Rows)
            {
                // The first column of the row is read as the local Id to find its entry.
                int employeeId = (int)data.ItemArray[0];
                var item = employeeData.Where(emp => emp.Id == employeeId).Single();
                if (data.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                // No-login employees need no fields at all.
                if (item.IsNoLogin)
                {
                    continue;
                }
                string message = null;
                foreach (string column in visibleColumns)
                {
                    if (string.IsNullOrWhiteSpace(data[column].ToString()))
                    {
                        // In wizard-wide no-login mode only Name is required.
                        if (EmployeeLoginPage.IsNoLogin && column != "Name")
                        {
                            continue;
                        }
                        // Missing fields collect as translated names each followed by two spaces,
                        // so a row missing Login and Extension lists Login  Extension.
                        message += Translation.GetTranslation(column) + "  ";
                    }
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    RadMessageBox.Show(Translation.GetTranslation("The following field are required!")
                        + Environment.NewLine + message, Translation.GetTranslation("Employee Wizard"), MessageBoxButtons.OK, RadMessageIcon.Info);
                    // Stops at the first row with missing fields; later rows are checked on the
                    // next attempt.
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Builds the grid and the bottom panel with the date picker and buttons, and wires the
        /// command cell, button click and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            TableViewDefinition tableViewDefinition1 = new TableViewDefinition();
            this.dtgEmployees = new RadGridView();
            this.panel1 = new Panel();
            this.radLabel2 = new RadLabel();
            this.radLabel1 = new RadLabel();
            this.dtpScheduledResetDate = new RadDateTimePicker();
            this.btnSendEmail = new RadButton();
            this.btnExportToExcel = new RadButton();
            this.btnExportToPdf = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.dtgEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgEmployees.MasterTemplate)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpScheduledResetDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSendEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportToExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportToPdf)).BeginInit();
            this.SuspendLayout();
            // 
            // dtgEmployees
            // 
            this.dtgEmployees.AutoSizeRows = true;
            this.dtgEmployees.BackColor = Color.FromArgb(233, 240, 249);
            this.dtgEmployees.ColumnChooserSortOrder = RadSortOrder.Ascending;
            this.dtgEmployees.Cursor = Cursors.Default;
            this.dtgEmployees.Dock = DockStyle.Fill;
            this.dtgEmployees.Font = new Font("Segoe UI", 8.25F);
            this.dtgEmployees.ForeColor = SystemColors.ControlText;
            this.dtgEmployees.ImeMode = ImeMode.NoControl;
            this.dtgEmployees.Location = new Point(0, 0);
            this.dtgEmployees.MasterTemplate.AllowAddNewRow = false;
            this.dtgEmployees.MasterTemplate.MultiSelect = true;
            this.dtgEmployees.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dtgEmployees.Name = "dtgEmployees";
            this.dtgEmployees.RightToLeft = RightToLeft.No;
            this.dtgEmployees.ShowGroupPanel = false;
            this.dtgEmployees.Size = new Size(798, 581);
            this.dtgEmployees.TabIndex = 2;
            this.dtgEmployees.Text = "RadGridView1";
            this.dtgEmployees.CommandCellClick += new CommandCellClickEventHandler(this.DtgEmployees_CommandCellClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radLabel2);
            this.panel1.Controls.Add(this.radLabel1);
            this.panel1.Controls.Add(this.dtpScheduledResetDate);
            this.panel1.Controls.Add(this.btnSendEmail);
            this.panel1.Controls.Add(this.btnExportToExcel);
            this.panel1.Controls.Add(this.btnExportToPdf);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 581);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(798, 70);
            this.panel1.TabIndex = 1;
            // 
            // radLabel2
            // 
            this.radLabel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.radLabel2.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radLabel2.Location = new Point(513, 6);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new Size(147, 18);
            this.radLabel2.TabIndex = 30;
            this.radLabel2.Tag = "Select date for email send:";
            this.radLabel2.Text = "Select date for email send:";
            // 
            // radLabel1
            // 
            this.radLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.radLabel1.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new Point(224, 6);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new Size(44, 18);
            this.radLabel1.TabIndex = 29;
            this.radLabel1.Tag = "Export:";
            this.radLabel1.Text = "Export:";
            // 
            // dtpScheduledResetDate
            // 
            this.dtpScheduledResetDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.dtpScheduledResetDate.Location = new Point(513, 32);
            this.dtpScheduledResetDate.Name = "dtpScheduledResetDate";
            this.dtpScheduledResetDate.Size = new Size(142, 20);
            this.dtpScheduledResetDate.TabIndex = 28;
            this.dtpScheduledResetDate.TabStop = false;
            this.dtpScheduledResetDate.Text = "1. januar 2020";
            this.dtpScheduledResetDate.Value = new DateTime(2020, 1, 1, 6, 0, 0, 827);
            // 
            // btnSendEmail
            // 
            this.btnSendEmail.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSendEmail.Location = new Point(661, 30);
            this.btnSendEmail.Name = "btnSendEmail";
            this.btnSendEmail.Size = new Size(134, 24);
            this.btnSendEmail.TabIndex = 3;
            this.btnSendEmail.Tag = "schedule emails";
            this.btnSendEmail.Text = "schedule emails";
            this.btnSendEmail.Click += new EventHandler(this.BtnSendEmail_Click);
            // 
            // btnExportToExcel
            // 
            this.btnExportToExcel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExportToExcel.Location = new Point(224, 30);
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Size = new Size(134, 24);
            this.btnExportToExcel.TabIndex = 2;
            this.btnExportToExcel.Text = "Export to Excel";
            this.btnExportToExcel.Click += new EventHandler(this.BtnExportToExcel_Click);
            // 
            // btnExportToPdf
            // 
            this.btnExportToPdf.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExportToPdf.Location = new Point(364, 30);
            this.btnExportToPdf.Name = "btnExportToPdf";
            this.btnExportToPdf.Size = new Size(134, 24);
            this.btnExportToPdf.TabIndex = 0;
            this.btnExportToPdf.Text = "Export to PDF";
            this.btnExportToPdf.Click += new EventHandler(this.BtnExportToPdf_Click);
            // 
            // EmployeeCompletion
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dtgEmployees);
            this.Controls.Add(this.panel1);
            this.Name = "EmployeeCompletion";
            this.Size = new Size(798, 651);
            this.Load += new EventHandler(this.EmployeeCompletion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtgEmployees.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgEmployees)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpScheduledResetDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSendEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportToExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExportToPdf)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
