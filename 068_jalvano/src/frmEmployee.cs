/*
 * Edits one employee record inside an MDI child form. LoadData fetches the employee's Employees
 * and TaskSetups rows into one DataSet, or builds a new employee row, and adds the follower and
 * location tables with relations to it; BindData then copies the row values into the controls. On
 * save, UpdateData validates the controls and writes them back into the rows, and SaveDataSet
 * persists the whole DataSet. The role node, identity user, whitelabel closures and scheduled
 * event edits are then pushed through API clients, each waited on synchronously. A WPF
 * role-assignment view is hosted through a Caliburn bootstrapper created in Load; when that view
 * loads, it receives the employee id and the closed flag.
 */
using System;
using Events;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using IdentityService.DTO;
using IdentityService.DTO.Enums;
using jalvoTra;
using jalvoTra.ApiClients;
using elbeLix;
using RoleSystem.ViewModels;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WpfWinforms;
using Translations;
using ErpService.Contracts.DTO;
using ApiClients.RoleNodeAPI;
using ApiClients.IdentityAPI;
using IEmployeeClient = ApiClients.IdentityAPI.IEmployeeClient;
using ApiClients.IdentityEventClient;
using Authentication;
using IdentityService.DTO;

namespace jalvano
{
    /// <summary>
    /// Reads and writes EmployeeRow and TaskSetupRow through the shared ds field, so every loader
    /// must run after LoadData has set those rows.
    /// </summary>
    public class frmEmployee : mdiChild
    { 
        /// <summary>
        /// These API clients are resolved from the IOC container in the constructor and are used
        /// only after the record has been saved or when the user presses a button.
        /// </summary>
        private readonly IRoleNodeApiClient roleNodeApiClient;
        private readonly IIdentityApiClient identityApiClient;
        private readonly IErpServiceApiClient erpServiceApiClient;
        private readonly IEmployeeClient employeeClient;
        private readonly IIdentityEventClient eventClient;

        /// <summary>
        /// Whitelabel copies of this employee shown in radGridWLEmployees; the user can edit their
        /// Closed dates in the grid, and HandleCloseWLUsers sends those dates on save.
        /// </summary>
        private List<EmployeeInformation> EmployeeInformations;
        /// <summary>
        /// Unhandled events bound to gridEvents, with times converted to local time; the user edits
        /// these objects directly through the grid.
        /// </summary>
        private List<EmployeeEvent> EmployeeEvents;
        /// <summary>
        /// Raw event DTOs from the server; HandleSaveEvents compares the grid objects against them
        /// by Id and updates them in place before sending.
        /// </summary>
        private List<EventDTO> EventDTOs;

        /// <summary>
        /// The three follower tables are added to ds by BindRadGridView, so rows added by Follow
        /// are persisted by SaveDataSet together with the employee.
        /// </summary>
        DataTable employeeTaskFollowers;
        DataTable employeeTaskGroupFollowers;
        DataTable employeeFirmaFollowers;
        /// <summary>
        /// Set in Load from the login result before any query that filters by WLOperatorID runs.
        /// </summary>
        int wlOperatorId;
        /// <summary>
        /// Replaced by the DataSet that SaveDataSet returns, so row references taken before a save
        /// point into the old set.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Either the first fetched Employees row or a new row that LoadData adds to the table at
        /// once.
        /// </summary>
        private DataRow EmployeeRow = null;
        /// <summary>
        /// A new TaskSetups row stays detached until OnSave adds it to its table.
        /// </summary>
        private DataRow TaskSetupRow = null;

        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Created in Load rather than in the constructor, so EventSender and ViewModel return null
        /// until the form has loaded.
        /// </summary>
        protected WinformsCaliburnBootstrapper<RoleAssignmentViewModel> bootStrapper;
        int employeeCompanyId;
        /// <summary>
        /// Taken from column 0 of EmployeeRow in Load and read again from the saved row after
        /// OnSave, so the role and event calls use the stored id.
        /// </summary>
        int employeeID;
        private Boolean _isNewEmployee;
        private ErrorProvider ErrProvider = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Returns null before Load; PublishEvent checks for this so that theme and save events are
        /// dropped quietly instead of throwing.
        /// </summary>
        protected IEventAggregator EventSender
        {
            get
            {
                if (bootStrapper != null)
                {
                    return bootStrapper.EventAggregator;
                }
                return null;
            }
        }

        /// <summary>
        /// Null until the bootstrapper exists; BootStrapperViewLoaded and OnFormClosed both guard
        /// against that.
        /// </summary>
        public RoleAssignmentViewModel ViewModel
        {
            get
            {
                if (bootStrapper != null)
                {
                    return bootStrapper.ViewModel;
                }
                return null;
            }
        }

        /// <summary>
        /// StyleManager.ApplicationTheme is a static Telerik WPF setting, so this sets the theme of
        /// every Telerik WPF control in the process to match the main window's WinForms theme.
        /// </summary>
        public frmEmployee() : base()
        {
            Telerik.Windows.Controls.StyleManager.ApplicationTheme = Telerik.Windows.Controls.ThemeManager.FromName(jalvoTra.WPF.Themes.GetTelerikWpfThemeName(RadMain.Instance.Theme));
            InitializeComponent();
            // Captured at construction; a new employee row and all company-filtered queries use
            // this company, not the one stored on an existing row.
            employeeCompanyId =  Helper.company.Id;

            roleNodeApiClient = IOC.diContainer.Resolve<IRoleNodeApiClient>();
            identityApiClient = IOC.diContainer.Resolve<IIdentityApiClient>();
            tokenManager = IOC.diContainer.Resolve<ITokenManager>();
            employeeClient = IOC.diContainer.Resolve<IEmployeeClient>();
            erpServiceApiClient = IOC.diContainer.Resolve<IErpServiceApiClient>();
            eventClient = IOC.diContainer.Resolve<IIdentityEventClient>();

            // The lists start empty rather than null, so the save handlers can run even if the
            // async loaders never fill them.
            EmployeeInformations = new List<EmployeeInformation>();
            EmployeeEvents = new List<EmployeeEvent>();
            EventDTOs = new List<EventDTO>();
        }

        /// <summary>
        /// Load order matters: wlOperatorId must be set before the queries, the combos must be
        /// filled before LoadData binds values into them, and EmployeeRow must exist before its Id
        /// and Closed are read.
        /// </summary>
        private void frmEmployee_Load(object sender, EventArgs e)
        {
            //Closing event needs to have access on client to be able to be scheduled
            radPageView1.Pages.Remove(radPageWLUsers);

            // Key presses in the WPF host are routed to the form's shared key handler;
            // OnFormClosed removes this subscription.
            elementHostWithKeyDown1.KeyDown += mdiChild_KeyDown;

            // The bootstrapper puts the RoleAssignmentViewModel view into elementHostWithKeyDown1
            // and supplies the event aggregator that PublishEvent uses.
            bootStrapper = new WinformsCaliburnBootstrapper<RoleAssignmentViewModel>(elementHostWithKeyDown1, IOC.diContainer);
            wlOperatorId = Helper.loginResult.System.WLOperatorId;
            SetupImageEditor();

            // The closed date can be edited only when either the general close permission or the
            // employee close function is granted.
            if (!Helper.IsCloseAllowed() && !Helper.ValidateEmployeeFunction(EmployeeFunctions.IsCloseEmployeeAllowed))
            {
                dtpClosedDate.Enabled = false;
                BtnClear.Visible = false;
            }

            SetTaskGroupAndFirmaFollow();
            // LoadDataLists runs first because BindData, reached through LoadData, selects the
            // stored DepartmentID and TaskGroupID in these combos.
            LoadDataLists();
            LoadData();
            TranslateNow();
            radCopyWL.Text = Translations.Translation.GetTranslation(radCopyWL.Text);
            // The copy-to-whitelabels button requires both the admin claim and the
            // employee-manager claim.
            if (tokenManager.ValidateEmployeeAccessToFunction(FunctionClaims.ValidateIsAdmin) 
                && tokenManager.ValidateEmployeeAccessToFunction(FunctionClaims.ValidateIsEmployeeManager))
            {
                radCopyWL.Visible = true;

            }
            else
            {
                radCopyWL.Visible = false;
            }
            
            txtName.Focus();

            //txtLogin field is set to ReadOnly from LoadData. To make it validate on save we have to reactivate it
            if ((!chkNoLogin.Checked && string.IsNullOrWhiteSpace(txtLogin.Text.Trim()) && !_isNewEmployee && EmployeeRow.IsNull("Closed")))
            {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Login cannot be empty!"),Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK,
                        RadMessageIcon.Error);
                    // ActivateLoginTextField subscribes txtLogin_Validating, so focus cannot leave
                    // an empty login field while No login is unticked.
                    ActivateLoginTextField();
            }
            // The password button needs a login and at least two non-blank characters; for
            // example, "ab" enables it and "a" does not.
            btnPassword.Enabled = !chkNoLogin.Checked && txtLogin.Text.Trim().Length >= 2 ? true : false;
            GroupBoxLogin.Enabled = !chkNoLogin.Checked;
            GroupBoxRolesConfiguration.Enabled = !chkNoLogin.Checked;

            // The roles group box is shown only to users with the EmployeeAdmin function;
            // chkNoLogin decides separately whether it is enabled.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.EmployeeAdmin))
            {
                GroupBoxRolesConfiguration.Visible = true;
            }
            else
            {
                GroupBoxRolesConfiguration.Visible = false;
            }
            // Column 0 of the employee row is taken as the id; the role view later receives it as
            // LinkedID.
            employeeID = (int)EmployeeRow[0];

            // The subscription comes after employeeID is set, so BootStrapperViewLoaded passes the
            // real id to the view model.
            bootStrapper.ViewLoaded += BootStrapperViewLoaded;
            // Cleared again after all the control changes Load has made, so the form opens without
            // pending edits.
            HasChanges = false;
        
            // DateTime(1,1,1) is DateTime.MinValue and is used here as the value of an unset
            // picker.
            var mindate = new DateTime(1, 1, 1);

            // With no closed date, or one no older than 30 days, the earliest choosable date
            // becomes 30 days ago. For example, a closed date 10 days ago gives MinDate = now − 30
            // days; a closed date 60 days ago leaves MinDate alone, so the stored value can still
            // be shown.
            if (dtpClosedDate.Value >= DateTime.Now.AddDays(-30) || dtpClosedDate.Value == mindate) { dtpClosedDate.MinDate = DateTime.Now.AddDays(-30); }
            // Any stored closed date locks the picker; only BtnClear_Click enables it again.
            if (dtpClosedDate.Value != mindate)
            {
                dtpClosedDate.Enabled = false;
            }
        }

        /// <summary>
        /// Empty hook that subclasses can override to act when the WPF view has loaded.
        /// </summary>
        protected virtual void OnBootStrapperViewLoaded() { }
        /// <summary>
        /// Runs when the hosted view finishes loading; the view model receives the employee id,
        /// whether the Closed column is set, and the current function claims.
        /// </summary>
        private void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            OnBootStrapperViewLoaded();

            if (ViewModel != null)
            {
                ViewModel.LinkedID = employeeID;
                ViewModel.LinkedNodeClosed = !EmployeeRow.IsNull("Closed");
                ViewModel.LinkedNodeType = LinkedNodeType.Employee;
                ViewModel.FunctionClaims = tokenManager.AuthTokenFunctions;
            }

            // The theme is published again here because the aggregator only reaches the WPF view
            // once that view is loaded.
            OnThemeChanged();
        }

        /// <summary>
        /// Sends the Telerik WPF theme name that matches the main window's theme to the hosted view
        /// through the event aggregator.
        /// </summary>
        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();

            var themeName = jalvoTra.WPF.Themes.GetTelerikWpfThemeName(RadMain.Instance.Theme);

            PublishEvent(new ThemeChangedEvent { TelerikThemeName = themeName });
        }

        /// <summary>
        /// Publishes synchronously on the calling thread; without a bootstrapper the event is
        /// discarded.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventSender != null)
            {
                EventSender.PublishOnCurrentThread(eventObject);
            }
        }

        /// <summary>
        /// Returns the program parameter's DataRow dictionary, or a new empty dictionary when there
        /// is none, so callers never receive null.
        /// </summary>
        protected Dictionary<string, object> Parameters
        {
            get
            {
                if (RadProgram != null && RadProgram.Parameter != null)
                {
                    return RadProgram.Parameter.DataRow;
                }
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Overrides the designer's AutoSize = true so the editor fills panel1, and connects the
        /// clear and file-dialog events.
        /// </summary>
        void  SetupImageEditor()
        {
            imageEditor.AutoSize=false;
            imageEditor.Dock=DockStyle.Fill;
            imageEditor.OnClearImage += imageEditor_OnClearImage;
            imageEditor.Editor.DialogClosed += Editor_DialogClosed;
        
        
        }

        /// <summary>
        /// Clears the displayed picture and marks the form as changed.
        /// </summary>
        public void imageEditor_OnClearImage()
        {
            imageEditor.SetImage((byte[])null);
            HasChanges = true;
        }

        /// <summary>
        /// On OK, the editor's Value is read as a file path; its bytes are both displayed and
        /// stored in EmployeePicture. Any other result empties the editor text.
        /// </summary>
        void Editor_DialogClosed(object sender, DialogClosedEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
                imageEditor.SetImage(File.ReadAllBytes(imageEditor.Editor.Value));
                EmployeeRow["EmployeePicture"] = File.ReadAllBytes(imageEditor.Editor.Value);
                HasChanges = true;
            }
            else 
            {
                imageEditor.Editor.Text = string.Empty;
            
            }
        
        }

        /// <summary>
        /// Fills the department and task group combos with the operator's rows, using Name as the
        /// text and Id as the value.
        /// </summary>
        private void LoadDataLists()
        {
            DataTable t;

            t = MDIMain.GetDataTable("SELECT ID, Name FROM Departments WITH (NOLOCK) WHERE WLOperatorID = " + wlOperatorId);
            // A blank first row lets the user pick no department. UpdateData stores DBNull when
            // the value is null, DBNull or -1.
            t.Rows.InsertAt(t.NewRow(), 0);

            SetComboSource(cmbDepartmentID, t, "Name", "Id");

            // This list gets no blank row; UpdateData writes TaskGroupID only when a value is
            // selected.
            t = MDIMain.GetDataTable("SELECT ID, Name FROM TaskGroups WITH (NOLOCK) WHERE WLOperatorID = " + wlOperatorId);

            SetComboSource(cmbTaskGroupID, t, "Name", "Id");

        }

        /// <summary>
        /// Builds the DataSet that the form edits and saves. It holds the employee and task setup
        /// rows plus location and follower tables, each linked to Employees.Id, and it ends by
        /// filling the controls.
        /// </summary>
        private void LoadData()
        {
            // Both queries share the @Id parameter, which is bound to SelectedRowId.
            List<string> SQLList = new List<string> { "SELECT * FROM Employees WITH (NOLOCK) WHERE Id=@Id",
                                                      "SELECT * FROM TaskSetups WITH (NOLOCK) WHERE EmployeeID=@Id "
            };

            ds = MDIMain.GetDataset(new[] { "Employees", "TaskSetups" }, SQLList.ToArray(), "@Id", SelectedRowId);
            // Adding a relation also adds a unique constraint on Employees.Id and a foreign key on
            // the child column, so each TaskSetups row's EmployeeID must match the employee row.
            ds.Relations.Add(ds.Tables["Employees"].Columns["Id"], ds.Tables["TaskSetups"].Columns["EmployeeID"]);

            if (ds.Tables["Employees"].Rows.Count > 0)
            {
                _isNewEmployee = false;
                EmployeeRow = ds.Tables["Employees"].Rows[0];

                //No login is impossible because of access rights
                txtLogin.ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.IsUseEmployeeLoginAllowed);
            }
            else
            {
                // New employee: a row carrying this company, read-only access off and Minside
                // access on, plus a generated 8-character password and access level 3 when No
                // login is unticked.
                _isNewEmployee = true;
                EmployeeRow = ds.Tables["Employees"].NewRow();
                EmployeeRow["Company"] = employeeCompanyId;

                EmployeeRow["ReadOnlyAccess"] = false;
                if (!chkNoLogin.Checked)
                {
                    EmployeeRow["Password"] = Helper.CreatePassword(8);
                    EmployeeRow["AccessLevelID"] = 3;
                }
                EmployeeRow["AllowMinsideAccess"] = true;

                // The row is added to the table at once, so its Id can be copied into child rows
                // and relations before the first save.
                Helper.DefaultValues("Employees", EmployeeRow);
                ds.Tables["Employees"].Rows.Add(EmployeeRow);

            }
            if (ds.Tables["TaskSetups"].Rows.Count > 0)
            {
                TaskSetupRow = ds.Tables["TaskSetups"].Rows[0];
            }
            else
            {
                // A new task setup row is only linked to the employee's Id here; OnSave adds it to
                // the table.
                TaskSetupRow = ds.Tables["TaskSetups"].NewRow();
                TaskSetupRow["EmployeeID"] = EmployeeRow["Id"];
            }

            DataTable t;
            // Builds each location label from its parent's name and its own name. For example, a
            // parent named "North" and a child named "Floor 2" give "North Floor 2"; a location
            // with no parent shows only its own name.
            t = MDIMain.GetDataTable("SELECT cl.ID, ISNULL(c.Location + ' ', '') + cl.Location AS Location FROM CompanyLocations cl (NOLOCK) LEFT JOIN CompanyLocations c (NOLOCK) ON c.ID = cl.ParentID WHERE cl.Company = " + employeeCompanyId + " ORDER BY Location");

            // A combo column edits CompanyLocationID while showing the Location text; SortOrder
            // None keeps the SQL ordering.
            GridViewComboBoxColumn dropDownListColumn = new GridViewComboBoxColumn("Locations");
            dropDownListColumn.DataSource = t;
            dropDownListColumn.FieldName = "CompanyLocationID";
            dropDownListColumn.DisplayMember = "Location";
            dropDownListColumn.ValueMember = "ID";
            dropDownListColumn.SortOrder = RadSortOrder.None;

            t = MDIMain.GetDataTable("SELECT * FROM [Employee_CompanyLocations] (NOLOCK) WHERE WLOperatorID = " + wlOperatorId + " AND Company = " + employeeCompanyId + " AND EmployeeID = " + EmployeeRow["Id"] + " ORDER BY CompanyLocationID");
            // The locations table joins ds so that SaveDataSet persists added, edited and deleted
            // location rows.
            BindRadGridView(rgvLocations.MasterTemplate, t, true, "ID", "WLOperatorID", "EmployeeID", "CompanyLocationID");

            // The column is added after the grid is bound, so it sits next to the hidden
            // CompanyLocationID column and edits that same field.
            this.rgvLocations.Columns.Add(dropDownListColumn);
            this.rgvLocations.Columns[dropDownListColumn.Name].Width = 400;

            // Lists the employees this employee follows, leaving out closed ones; the follower
            // grids are read-only in the designer and take new rows only through Follow.
            employeeTaskFollowers = MDIMain.GetDataTable("SELECT EmployeeTaskFollowers.ID, Employees.Name, EmployeeID, FollowedEmployeeID FROM EmployeeTaskFollowers INNER JOIN Employees ON Employees.ID=EmployeeTaskFollowers.FollowedEmployeeID WHERE Employees.Closed IS NULL AND EmployeeID = " + EmployeeRow["Id"]);
            BindRadGridView(rgvEmployeeTaskFollowers.MasterTemplate, employeeTaskFollowers, true, "ID", "EmployeeID", "FollowedEmployeeID");
            this.rgvEmployeeTaskFollowers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            employeeTaskGroupFollowers = MDIMain.GetDataTable("SELECT EmployeeTaskGroupFollowers.ID, TaskGroups.Name, EmployeeID, FollowedTaskGroupID FROM EmployeeTaskGroupFollowers INNER JOIN TaskGroups ON TaskGroups.ID = EmployeeTaskGroupFollowers.FollowedTaskGroupID WHERE EmployeeID = " + EmployeeRow["Id"]);
            BindRadGridView(rgvEmployeeTaskGroupFollowers.MasterTemplate, employeeTaskGroupFollowers, true, "ID", "EmployeeID", "FollowedTaskGroupID");
            this.rgvEmployeeTaskGroupFollowers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            employeeFirmaFollowers = MDIMain.GetDataTable("SELECT EmployeeFirmaFollowers.ID, Companies.Name, EmployeeID, FollowedFirmaID FROM EmployeeFirmaFollowers INNER JOIN Companies ON Companies.ID=EmployeeFirmaFollowers.FollowedFirmaID WHERE Companies.Closed IS NULL AND EmployeeID = " + EmployeeRow["Id"]);
            BindRadGridView(rgvEmployeeFirmaFollowers.MasterTemplate, employeeFirmaFollowers, true, "ID", "EmployeeID", "FollowedFirmaID");
            this.rgvEmployeeFirmaFollowers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            // Fills the candidate combos and the grid of who follows this employee.
            LoadFollowerData((int)(EmployeeRow["Id"]));
            // Both loaders are async void and return at their first await, so BindData runs before
            // the whitelabel and event grids are filled.
            LoadWLUsers();
            LoadEvents();

            BindData();
        }

        /// <summary>
        /// Returns before touching the page unless the close-employee claim is present, so the
        /// whitelabel tab that Load removed stays hidden for other users.
        /// </summary>
        private async void LoadWLUsers()
        {
            if (!tokenManager.ValidateEmployeeAccessToFunction(FunctionClaims.ValidateCloseEmployee)) return;


            radPageView1.Pages.Add(radPageWLUsers);

            var wlUsers = await employeeClient.GetEmployeesWithWL(Helper.loginResult.System.WLOperatorId, (int)EmployeeRow["Id"]);

            // A null or empty result leaves the tab empty and keeps the previous
            // EmployeeInformations list.
            if (wlUsers == null || !wlUsers.WLUsers.Any()) { return; }

            // A new list object replaces the old one; the grid is bound to it, so Closed dates
            // edited in the grid land in the objects that HandleCloseWLUsers reads.
            EmployeeInformations = new List<EmployeeInformation>();
            wlUsers.WLUsers.ForEach(x => EmployeeInformations.Add(
                                new EmployeeInformation {   EmployeeId = x.ID,
                                                            Username = x.Login,
                                                            WLName = x.Company.WLName,
                                                            AccessLevel = x.AccessLevel,
                                                            Closed = x.Closed
                                }));

            radGridWLEmployees.DataSource = EmployeeInformations;
            
            radGridWLEmployees.Columns[0].HeaderText = Translation.GetTranslation("Employee Id");
            radGridWLEmployees.Columns[0].MinWidth = 75;
            radGridWLEmployees.Columns[0].ReadOnly = true;

            radGridWLEmployees.Columns[1].HeaderText = Translation.GetTranslation("Username");
            radGridWLEmployees.Columns[1].MinWidth = 200;
            radGridWLEmployees.Columns[1].ReadOnly = true;

            radGridWLEmployees.Columns[2].HeaderText = Translation.GetTranslation("Whitelabel");
            radGridWLEmployees.Columns[2].MinWidth = 200;
            radGridWLEmployees.Columns[2].ReadOnly = true;

            radGridWLEmployees.Columns[3].HeaderText = Translation.GetTranslation("Access Level");
            radGridWLEmployees.Columns[3].MinWidth = 200;
            radGridWLEmployees.Columns[3].ReadOnly = true;

            radGridWLEmployees.Columns[4].HeaderText = Translation.GetTranslation("Closed");
            radGridWLEmployees.Columns[4].MinWidth = 125;
            radGridWLEmployees.Columns[4].FormatString = "{0: dd/MM/yyyy}";
            // Only the Closed column can be edited.
            radGridWLEmployees.Columns[4].ReadOnly = false;

        }

        #region event handling

        /// <summary>
        /// Loads the employee's events. It disables scheduling when an unhandled close event exists
        /// and shows the unhandled events in gridEvents, where Execution and Remove WL Users can be
        /// edited.
        /// </summary>
        private async void LoadEvents()
        {   
            int employee = Helper.GetInt(EmployeeRow, "ID");

            var eventsData = await eventClient.GetEvents(employee);

            // On failure the grid stays unbound and EventDTOs keeps its previous content.
            if (!eventsData.Success) return;

            EventDTOs = eventsData.Data;
            // Only one unhandled CloseEmployee event is allowed, so scheduling another is blocked
            // while one exists.
            if (EventDTOs.Any(x => x.Type == EventType.CloseEmployee && !x.Handled))
            {
                btnCreateCloseEvent.Enabled = false;
            }

            // Handled events are hidden, and UTC times are converted to local for display;
            // HandleSaveEvents converts them back before comparing.
            EmployeeEvents = eventsData.Data.Where(x => !x.Handled).Select(x => new EmployeeEvent
            {
                Id = x.Id,
                RemoveWLUsers = x.RemoveWLUsers,
                Execution = x.Execution.ToLocalTime(),
                LastEdit = x.LastEdit.ToLocalTime(),
                LastEditUser = x.LastEditUser
            }).ToList();

            gridEvents.DataSource = EmployeeEvents;

            gridEvents.Columns[0].HeaderText = Translation.GetTranslation("Event Id");
            gridEvents.Columns[0].MinWidth = 70;
            gridEvents.Columns[0].ReadOnly = true;

            gridEvents.Columns[1].HeaderText = Translation.GetTranslation("Execution");
            gridEvents.Columns[1].MinWidth = 110;

            // The Execution column's display format and its editor's format are both set, so
            // editing shows the same day/month/year hour:minute pattern as display.
            GridViewDateTimeColumn dateColumn = gridEvents.Columns[1] as GridViewDateTimeColumn;
            RadDateTimeEditor picker = gridEvents.Columns[1].GetDefaultEditor() as RadDateTimeEditor;
            RadDateTimeEditorElement editor = picker.EditorElement as RadDateTimeEditorElement;
            dateColumn.Format = DateTimePickerFormat.Custom;
            dateColumn.CustomFormat = "dd/MM/yyyy HH:mm";
            editor.Format = DateTimePickerFormat.Custom;
            editor.CustomFormat = "dd/MM/yyyy HH:mm";
            gridEvents.Columns[1].FormatString = "{0: dd/MM/yyyy HH:mm}";
            gridEvents.Columns[1].ReadOnly = false;

            // The Remove WL Users flag is visible only to admins, though the value is still
            // carried on every row.
            gridEvents.Columns[2].IsVisible = tokenManager.ValidateEmployeeAccessToFunction(FunctionClaims.ValidateIsAdmin);
            gridEvents.Columns[2].HeaderText = Translation.GetTranslation("Remove WL Users");
            gridEvents.Columns[2].MinWidth = 100;

            gridEvents.Columns[3].HeaderText = Translation.GetTranslation("Last Edit");
            gridEvents.Columns[3].MinWidth = 110;
            gridEvents.Columns[3].FormatString = "{0: dd/MM/yyyy HH:mm}";
            gridEvents.Columns[3].ReadOnly = true;

            gridEvents.Columns[4].HeaderText = Translation.GetTranslation("Edited By");
            gridEvents.Columns[4].MinWidth = 200;
            gridEvents.Columns[4].ReadOnly = true;
        }
        #endregion

        /// <summary>
        /// When the company has no WLOperators row, the task-group and firma follow controls are
        /// hidden; they are still loaded and bound.
        /// </summary>
        private void SetTaskGroupAndFirmaFollow()
        {
            DataTable t;
            t = MDIMain.GetDataTable("SELECT wl.ID FROM WLOperators wl (NOLOCK) where wl.CompanyID = @company", "company", employeeCompanyId);

            if (t.Rows.Count < 1)
            {
                cmbTaskGroupFollow.Visible = false;
                radLabelTaskGroup.Visible = false;
                radButtonFollowTaskGroup.Visible = false;
                rgvEmployeeTaskGroupFollowers.Visible = false;

                radLabelFirma.Visible = false;
                radCompanyCombo1.Visible = false;
                radButtonFollowfirma.Visible = false;
                rgvEmployeeFirmaFollowers.Visible = false;
            }
        }
        /// <summary>
        /// Adds the table to ds with a relation from Employees.Id to its EmployeeID column, so
        /// every table passed in needs an EmployeeID column and must not already belong to another
        /// DataSet.
        /// </summary>
        private void BindRadGridView(GridViewTemplate gridViewTemplate, DataTable dataSource, bool hideDefaultColumns, params string[] colnames)
        {
            ds.Tables.Add(dataSource);
            ds.Relations.Add(ds.Tables["Employees"].Columns["Id"], dataSource.Columns["EmployeeID"]);
            gridViewTemplate.DataSource = dataSource;

            if (hideDefaultColumns)
            {
                // The default audit columns are hidden together with the given id columns.
                colnames = colnames.Concat(new string[] { "Created", "CreatedUser", "LastEdit", "LastEditUser" }).ToArray();
                Helper.HideDefaultColumns(gridViewTemplate, colnames);
            }
            else
            {
                Helper.HideColumns(gridViewTemplate, colnames);
            }
        }
        /// <summary>
        /// Copies the employee and task setup rows into the controls; it must run after
        /// LoadDataLists because it selects combo values by id.
        /// </summary>
        private void BindData()
        {
            txtCompany.Text = Helper.GetCompanyName(Helper.GetInt(EmployeeRow, "Company"));
            txtName.Text = Helper.GetText(EmployeeRow, "Name");
            SetTitle(txtName.Text);
            txtPrivateMobile.Text = Helper.GetText(EmployeeRow, "PrivateMobile");
            txtAddress.Text = Helper.GetText(EmployeeRow, "Address");
            txtPhone.Text = Helper.GetText(EmployeeRow, "Phone");
            txtPostalCode.Text = Helper.GetText(EmployeeRow, "PostalCode");
            txtJobTitle.Text = Helper.GetText(EmployeeRow, "Jobtitle");
            txtEmailAddress.Text = Helper.GetText(EmployeeRow, "EmailAddress");
            txtCity.Text = Helper.GetText(EmployeeRow, "City");
            txtExtension.Text = Helper.GetText(EmployeeRow, "Extension");
            txtPrivatePhone.Text = Helper.GetText(EmployeeRow, "PrivatePhone");
            txtExtensionIP.Text = Helper.GetText(EmployeeRow, "ExtensionIP");
            txtMetaData.Text = Helper.GetText(EmployeeRow, "MetaData");
            // A null SynchronizeCalendar is shown as checked.
            chkSyncCalendar.Checked = EmployeeRow.Field<bool?>("SynchronizeCalendar") ?? true;


            // A blank login on an existing employee ticks No login, and that toggle handler then
            // disables and clears the login controls. A new employee keeps the box unticked.
            string login = Helper.GetText(EmployeeRow, "Login");
            if (string.IsNullOrWhiteSpace(login) && !_isNewEmployee)
            {
                chkNoLogin.Checked = true;
            }
            else
            {
                txtLogin.Text = login;
            }

            // Null dates are shown as empty pickers instead of the designer's default dates.
            if (EmployeeRow.IsNull("LastLogin"))
            {
                dtpLastLogin.SetToNullValue();
            }
            else
            {
                dtpLastLogin.Value = Helper.GetDate(EmployeeRow, "LastLogin");
            }
            if (EmployeeRow.IsNull("Birthday"))
            {
                dtpBirthday.SetToNullValue(); ;
            }
            else
            {
                dtpBirthday.Value = Helper.GetDate(EmployeeRow, "Birthday");
            }
            if (EmployeeRow.IsNull("Closed"))
            {
                dtpClosedDate.DateTimePickerElement.SetToNullValue();
            }
            else
            {
                dtpClosedDate.Value = Helper.GetDate(EmployeeRow, "Closed");
            }

            Helper.SetCheckBox(chkReadOnlyAccess, EmployeeRow, "ReadOnlyAccess");
            Helper.SetCheckBox(chkAllowMinsideAccess, EmployeeRow, "AllowMinsideAccess");

            // The call popup option is shown only when wlOperatorId equals 4 and the employee has
            // an extension.
            chkOnCallShowPopUp.Visible = wlOperatorId == 4 && !string.IsNullOrWhiteSpace(Helper.GetText(EmployeeRow, "Extension"));
            Helper.SetCheckBox(chkOnCallShowPopUp, EmployeeRow, "OnCallShowPopUp");
            Helper.SetCombo(cmbDepartmentID, EmployeeRow, "DepartmentID");
            txtSenderForTask.Text = Helper.GetText(TaskSetupRow, "SenderForTask");
            Helper.SetCombo(cmbTaskGroupID, TaskSetupRow, "TaskGroupID");
            Helper.SetCheckBox(chkNoTaskEmail, TaskSetupRow, "NoTaskEmail");
            Helper.SetCheckBox(chkAutoCloseOnSave, TaskSetupRow, "AutoCloseOnSave");
            Helper.SetCheckBox(chkIsGroup, TaskSetupRow, "GroupEmployee");


            // The button caption becomes the access level's name; without an AccessLevelID it
            // keeps its designer text.
            if (!EmployeeRow.IsNull("AccessLevelID"))
            {
                btnAccessLevel.Text = UserAccessLevel.FindById(Helper.GetInt(EmployeeRow, "AccessLevelID")).Name;
            }

            imageEditor.SetImage(Helper.GetImage(EmployeeRow, "EmployeePicture"));


            // Cleared last, so values loaded into the controls do not count as user edits.
            HasChanges = false;


        }

        /// <summary>
        /// Moves to the Login page and unlocks the login field so the Validating handler can stop
        /// an empty login.
        /// </summary>
        private void ActivateLoginTextField()
        {
            txtLogin.Validating += new CancelEventHandler(txtLogin_Validating);
            radPageView1.SelectedPage = radPageViewLogin;
            txtLogin.ReadOnly = false;
            txtLogin.Focus();
        }

        /// <summary>
        /// Cancelling keeps focus in the field until a login is typed or No login is ticked.
        /// </summary>
        private void txtLogin_Validating(object sender, CancelEventArgs e)
        {
            if (!chkNoLogin.Checked && string.IsNullOrWhiteSpace(txtLogin.Text))
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Login cannot be empty!"), Text, MessageBoxButtons.OK,
                        RadMessageIcon.Error);
                e.Cancel = true;
            }
         }

        /// <summary>
        /// Sets the form title from the name, for example "Employee : (New*)" for a blank name,
        /// with " (CLOSED)" appended when the row has a closed date.
        /// </summary>
        private void SetTitle(string employeeName)
        {
            if (!string.IsNullOrWhiteSpace(employeeName))
                Text = Translation.GetTranslation("Employee") + " : " + employeeName;
            else
                Text = Translation.GetTranslation("Employee") + " : (" + Translation.GetTranslation("New") + "*)";

            if (!EmployeeRow.IsNull("Closed"))
                Text += " (" + Translation.GetTranslation("CLOSED").ToUpper() + ")";
        }

        /// <summary>
        /// Checks name, email and login, gathers every failure into one message box, and marks each
        /// failing field. The last failing check decides the selected page and focus.
        /// </summary>
        private Boolean ValidateFields()
        {
            Boolean result = true;

            // The error provider is created on first use and cleared on each call, so errors from
            // an earlier attempt disappear.
            if (ErrProvider == null)
            {
                ErrProvider = new ErrorProvider();
                ErrProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            ErrProvider.Clear();

            var AlertMessage = "";

            // Passes when the trimmed name has any character; an empty or all-space name fails.
            if (string.IsNullOrWhiteSpace(txtName.Text.Trim()) && txtName.Text.Trim().Length < 3)
            {
                txtName.NullText = "<" + Translation.GetTranslation("Employee name cannot be empty!") + ">";
                ErrProvider.SetError(txtName, txtName.NullText);
                radPageView1.SelectedPage = radPageViewEmployeeInformation;

                txtName.Focus();

                AlertMessage +=  txtName.NullText + Environment.NewLine;

                result = false;
            }

            // Any email passes when No login is ticked; otherwise Helper.IsValidEmail decides.
            bool valMail = (chkNoLogin.Checked || Helper.IsValidEmail(txtEmailAddress.Text.Trim()));

            if (!chkNoLogin.Checked && !String.IsNullOrWhiteSpace(txtEmailAddress.Text.Trim())
                && txtEmailAddress.Text.Any(char.IsUpper) && _isNewEmployee || !valMail
                || (!chkNoLogin.Checked && String.IsNullOrWhiteSpace(txtEmailAddress.Text.Trim())))
            {
                // The lower-case message is shown only for a valid email on a new employee; every
                // other failure shows "not valid".
                txtEmailAddress.NullText = valMail && _isNewEmployee ? "<" + Translation.GetTranslation("Email should only include small letters!") + ">" : "<" + Translation.GetTranslation("Email Address not valid!") + ">";
                ErrProvider.SetError(txtEmailAddress, txtEmailAddress.NullText);
                radPageView1.SelectedPage = radPageViewEmployeeInformation;

                txtEmailAddress.Focus();

                AlertMessage += txtEmailAddress.NullText + Environment.NewLine;
                

                result = false;
            }

            // Fails when login is on and the login is blank, or when a new employee's login
            // contains capital letters.
            if ((!chkNoLogin.Checked &&
                (String.IsNullOrWhiteSpace(txtLogin.Text)
                || (!chkNoLogin.Checked && !String.IsNullOrWhiteSpace(txtLogin.Text) 
                && txtLogin.Text.Any(char.IsUpper) && _isNewEmployee))))
            {
                txtLogin.NullText = string.IsNullOrWhiteSpace(txtLogin.Text) ? "<" + Translation.GetTranslation("Login cannot be empty!") + ">"
                    : "<" + Translation.GetTranslation("Login should only include small letters!") + ">";
                ErrProvider.SetError(txtLogin, txtLogin.NullText);
                radPageView1.SelectedPage = radPageViewLogin;

                txtLogin.Focus();

                AlertMessage += txtLogin.NullText + Environment.NewLine;

                result = false;
            }

            if (!string.IsNullOrWhiteSpace(AlertMessage.Trim()))
            {
                RadMessageBox.Show(AlertMessage, Text, MessageBoxButtons.OK,
                        RadMessageIcon.Error );       
            }

            return result;
        }

        /// <summary>
        /// Returns false without touching the rows when validation fails; otherwise it writes every
        /// control into EmployeeRow, TaskSetupRow and the location rows.
        /// </summary>
        private Boolean UpdateData()
        {
            if (!ValidateFields())
            {
                return false;
            }

            EmployeeRow["Name"] = txtName.Text.Trim();
            EmployeeRow["Address"] = txtAddress.Text.Trim();
            EmployeeRow["Phone"] = txtPhone.Text.Trim();
            EmployeeRow["PostalCode"] = txtPostalCode.Text.Trim();
            EmployeeRow["JobTitle"] = txtJobTitle.Text.Trim();
            EmployeeRow["EmailAddress"] = txtEmailAddress.Text.Trim();
            EmployeeRow["City"] = txtCity.Text.Trim();
            EmployeeRow["Extension"] = txtExtension.Text.Trim();
            EmployeeRow["PrivatePhone"] = txtPrivatePhone.Text.Trim();
            EmployeeRow["PrivateMobile"] = txtPrivateMobile.Text.Trim();
            EmployeeRow["ExtensionIP"] = txtExtensionIP.Text.Trim();
            // With No login ticked, the Login column becomes DBNull, which OnSave later treats as
            // having no login.
            if (!chkNoLogin.Checked)
            {
                EmployeeRow["Login"] = txtLogin.Text.Trim();
            }
            else
            {
                EmployeeRow["Login"] = DBNull.Value;
            }
            EmployeeRow["SynchronizeCalendar"] = chkSyncCalendar.Checked;

            EmployeeRow["MetaData"] = txtMetaData.Text.Trim();

            // An empty closed picker stores DBNull, reopening the employee.
            if (dtpClosedDate.NullableValue.HasValue)
            {
                EmployeeRow["Closed"] = dtpClosedDate.Value;
            }
            else
            {
                EmployeeRow["Closed"] = DBNull.Value;
            }
            // The birthday is written only when the picker holds a value.
            if (dtpBirthday.NullableValue.HasValue)
            {
                EmployeeRow["Birthday"] = dtpBirthday.Value;
            }
            EmployeeRow["ReadOnlyAccess"] = chkReadOnlyAccess.Checked;
            EmployeeRow["OnCallShowPopUp"] = chkOnCallShowPopUp.Checked;
            EmployeeRow["AllowMinsideAccess"] = chkAllowMinsideAccess.Checked;

            // A null, DBNull or -1 selection stores no department; the blank row from
            // LoadDataLists gives one of these.
            if (cmbDepartmentID.SelectedValue != null && !(cmbDepartmentID.SelectedValue is DBNull) && (int)(cmbDepartmentID.SelectedValue) != -1)
            {
                EmployeeRow["DepartmentID"] = cmbDepartmentID.SelectedValue;
            }
            else
            {
                EmployeeRow["DepartmentID"] = DBNull.Value;
            }
            TaskSetupRow["SenderForTask"] = txtSenderForTask.Text.Trim();
            TaskSetupRow["NoTaskEmail"] = chkNoTaskEmail.Checked;
            TaskSetupRow["AutoCloseOnSave"] = chkAutoCloseOnSave.Checked;
            TaskSetupRow["GroupEmployee"] = chkIsGroup.Checked;

            if (cmbTaskGroupID.SelectedValue != null)
            {
                TaskSetupRow["TaskGroupID"] = cmbTaskGroupID.SelectedValue;
            }

            // Commits any cell still being edited so that the loop below sees its value.
            rgvLocations.EndEdit();

            foreach (DataRow locationRow in ds.Tables["Employee_CompanyLocations"].Rows)
            {
                // Deleted rows are skipped because reading or writing their fields throws
                // DeletedRowInaccessibleException.
                if (locationRow.RowState == DataRowState.Deleted) continue;

                locationRow["WLOperatorID"] = Helper.loginResult.System.WLOperatorId;
                locationRow["Company"] = employeeCompanyId;
                locationRow["EmployeeID"] = (int)EmployeeRow["Id"];
            }

            return true;
        }

        /// <summary>
        /// Saves the DataSet, syncs the identity-related services, closes the form and refreshes
        /// other windows. Returns false when validation fails or any step throws.
        /// </summary>
        public override Boolean OnSave()
        {
            if (!UpdateData()) return false;

            // EmployeeRow was already added in LoadData, so this mostly adds a new TaskSetupRow.
            if (EmployeeRow.RowState == DataRowState.Detached) ds.Tables["Employees"].Rows.Add(EmployeeRow);
            if (TaskSetupRow.RowState == DataRowState.Detached) ds.Tables["TaskSetups"].Rows.Add(TaskSetupRow);
            try
            {
                // SaveDataSet returns a new DataSet; EmployeeRow is re-read from it only inside
                // the identity-token branch.
                ds = MDIMain.SaveDataSet(Program.ID, ds);

                if (tokenManager.HasIdentityToken())
                {
                    EmployeeRow = ds.Tables["Employees"].Rows[0];
                    employeeID = Helper.GetInt(EmployeeRow, "ID");

                    // The async calls run on the thread pool and the UI thread blocks on Wait;
                    // their continuations therefore do not need the blocked UI thread.
                    var roleNodeTask = Task.Run(async () => {
                        await roleNodeApiClient.UpdateEmployeeRoleNode(employeeID);

                        var login = Helper.GetText(EmployeeRow, "Login");

                        if (!string.IsNullOrWhiteSpace(login))
                        {
                            var emailaddress = Helper.GetText(EmployeeRow, "EmailAddress");
                            await identityApiClient.UpdateIdentityUser(employeeID, login, emailaddress);
                        }

                        var Closed = Helper.GetNullableDate(EmployeeRow, "Closed");

                        // The role node and identity user are removed when the closed date is in
                        // the past or there is no login. For example, a closed date of yesterday
                        // removes them; tomorrow keeps them.
                        if ((Closed.HasValue && Closed < DateTime.Now) || string.IsNullOrWhiteSpace(login))
                        {
                            await roleNodeApiClient.DeleteEmployeeRoleNode(employeeID);
                            await identityApiClient.DeleteIdentityUser(employeeID);
                        }
                    });

                    roleNodeTask.Wait();

                    // Only admins push the whitelabel closures, using the Closed dates edited in
                    // radGridWLEmployees.
                    if (tokenManager.ValidateEmployeeAccessToFunction(FunctionClaims.ValidateIsAdmin))
                    {
                        if (EmployeeInformations != null)
                        {
                            var handleClose = Task.Run(async () =>
                            {
                                await HandleCloseWLUsers();
                            });

                            handleClose.Wait();
                        }
                    }


                    // Sends event edits made in gridEvents; runs whenever an identity token
                    // exists.
                    var eventTask = Task.Run(async () => {
                        await HandleSaveEvents();
                    });

                    eventTask.Wait();
                }

                PublishEvent(new SaveEvent());

                if (RadMain.Instance != null)
                {
                    // Asks open windows of program id 1234 to refresh because this record changed.
                    RadMain.Instance.RefreshAllWindowsByProgramId(1234, ipoRefreshReason.EditedSomewhereElse);
                }

                // HasChanges is cleared before Close(), and the refresh calls follow.
                HasChanges = false;
                Close();
                Helper.RefreshAllWindows(this);
                OnRefresh();

                RadMain.Instance.RefreshAllWindowsBySQLName("Employees");

                return true;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            return false;
        }

        /// <summary>
        /// For each unhandled event, finds its DTO by Id and sends an update only when the UTC
        /// execution time or the RemoveWLUsers flag differs; events without a DTO are skipped.
        /// </summary>
        private async Task HandleSaveEvents()
        {
            if (EmployeeEvents == null || EventDTOs == null) { return; }
            if (!EmployeeEvents.Any()) { return; }

            foreach (var eventInfo in EmployeeEvents)
            {
                var existingData = EventDTOs.Where(x => x.Id == eventInfo.Id).FirstOrDefault();
                if (existingData == null) { continue; }
                // Converts back to UTC for comparison; for example, 14:00 local at UTC+1 becomes
                // 13:00 UTC.
                var newExecution = eventInfo.Execution.ToUniversalTime();
                if (newExecution != existingData.Execution || eventInfo.RemoveWLUsers != existingData.RemoveWLUsers) {
                    existingData.Execution = newExecution;
                    existingData.RemoveWLUsers = eventInfo.RemoveWLUsers;
                    await eventClient.UpdateEvent(existingData);
                }
            }

        }             


        /// <summary>
        /// Removes the key and view-loaded subscriptions, lets the view model close through
        /// Caliburn's IClose, and unsubscribes this form from the aggregator.
        /// </summary>
        public override void OnFormClosed()
        {
            elementHostWithKeyDown1.KeyDown -= mdiChild_KeyDown;

            if (ViewModel != null)
            {
                IClose closable = ViewModel;
                if (closable != null)
                {
                    closable.TryClose();
                }
            }

            bootStrapper.ViewLoaded -= BootStrapperViewLoaded;

            if (EventSender != null)
            {
                EventSender.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Public, and accepts any row with an AccessLevelID column. It refuses when
        /// Helper.IsEnoughAccessLevel fails, preselects the current level, takes the dialog title
        /// from Name or MenuName, and writes the new level on OK.
        /// </summary>
        public void HandleAccessLevelClick(DataRow currow)
        {
            if (currow == null)
            {
                return;
            }

            if (!Helper.IsEnoughAccessLevel(currow))
            {
                RadMessageBox.Show(Translation.GetTranslation("You don't have right to change Accesslevel!"), Text, MessageBoxButtons.OK,
                        RadMessageIcon.Error);
                return;
            }

            var ufrmAccesslevel = new frmChangeAccessLevel();

            if (!currow.IsNull("AccessLevelID"))
            {
                ufrmAccesslevel.selectedvalue = (int)currow["AccessLevelID"];
            }

            if (currow.Table.Columns.Contains("Name"))
            {
                ufrmAccesslevel.Text = currow["Name"].ToString();
            }
            else if (currow.Table.Columns.Contains("MenuName"))
            {
                ufrmAccesslevel.Text = currow["MenuName"].ToString();
            }

            if (ufrmAccesslevel.ShowDialog() == DialogResult.OK)
            {
                currow["AccessLevelID"] = ufrmAccesslevel.selectedvalue;
                btnAccessLevel.Text = UserAccessLevel.FindById(ufrmAccesslevel.selectedvalue).Name;
                HasChanges = true;
            }
        }
        /// <summary>
        /// Opens the password reset dialog for this one employee, passing the row's Company as the
        /// whitelabel id; null rows and insufficient access are rejected first.
        /// </summary>
        private void HandlePasswordReset(DataRow employeeRow)
        {
            if (employeeRow == null)
            {
                return;
            }

            //Password reset
            if (!Helper.IsEnoughAccessLevel(employeeRow))
            {
                RadMessageBox.Show(Translation.GetTranslation("You do not have the accesslevel to request this!"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                    RadMessageIcon.Error);
                return;
            }

            List<DataRow> rows = new List<DataRow>();
            rows.Add(employeeRow);
            int wlId = employeeRow.Field<int>("Company");

            using (var passwordReset = new FrmResetEmployeePasswords(rows, wlId, Helper.WLOperatorID))
            {
                passwordReset.ShowDialog();
            }
        }

        private void BtnAccessLevel_Click(object sender, EventArgs e)
        {
            HandleAccessLevelClick(EmployeeRow);
        }

        /// <summary>
        /// Password reset requires an identity token; without one, only an error is shown.
        /// </summary>
        private void BtnPassword_Click(object sender, EventArgs e)
        {
            if (tokenManager.HasIdentityToken())
            {
                HandlePasswordReset(EmployeeRow);
            }
            else
            {
                RadMessageBox.Show(Translation.GetTranslation("You don't have right to change passwords!"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Cancels adding a new location row whose value matches an existing CompanyLocationID,
        /// comparing as strings, so 7 and "7" count as duplicates.
        /// </summary>
        private void rgvLocations_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            if (rgvLocations.CurrentCell.Value == null) { return; }

            foreach (var row in rgvLocations.Rows)
            {
                if (row.Cells["CompanyLocationID"].Value == null) { continue; }
                if (row.Cells["CompanyLocationID"].Value.ToString() == rgvLocations.CurrentCell.Value.ToString())
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Cancels changing a cell to a location id that any row already holds, so each location
        /// appears once.
        /// </summary>
        private void rgvLocations_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (e.NewValue == null) { return; }
            foreach (var row in rgvLocations.Rows)
            {
                if (row.Cells["CompanyLocationID"].Value == null) { continue; }
                if (row.Cells["CompanyLocationID"].Value.ToString() == e.NewValue.ToString())
                {
                    e.Cancel = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Unlocks the closed date, limits it to the last 30 days and empties it; unless a date is
        /// then picked, UpdateData stores DBNull in Closed.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            dtpClosedDate.Enabled = true;
            dtpClosedDate.DateTimePickerElement.Calendar.SelectedDate = DateTime.Now;
            dtpClosedDate.MinDate = DateTime.Now.AddDays(-30);
            dtpClosedDate.DateTimePickerElement.SetToNullValue();
            dtpClosedDate.NullDate = DateTime.Now.AddSeconds(1);

        }

        /// <summary>
        /// Ticking No login clears and disables the login controls and the roles view; unticking
        /// enables them again but leaves the password button disabled.
        /// </summary>
        private void chkNoLogin_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            bool enableLoginFields = true;

            if (chkNoLogin.CheckState == CheckState.Checked)
            {
                enableLoginFields = false;
                btnPassword.Enabled = false;
            }
            if (!enableLoginFields)
            {
                txtLogin.Clear();
            }
            txtLogin.Enabled = enableLoginFields;
            btnAccessLevel.Enabled = enableLoginFields;
            GroupBoxLogin.Enabled = enableLoginFields;
            GroupBoxRolesConfiguration.Enabled = enableLoginFields;
        }

        #region Task Setup

        /// <summary>
        /// Fills the follow candidates: open employees of the company (closed ones count as open
        /// until their closed date passes) other than this one and not yet followed, and task
        /// groups not yet followed.
        /// </summary>
        private void LoadFollowerData(int employeeID)
        {

            DataTable t;

            t = MDIMain.GetDataTable(@"SELECT e.ID, e.Name FROM Employees AS e 
                                                            WHERE e.Company = @company
                                                            AND (e.Closed IS NULL or e.Closed > getdate())
                                                            AND e.ID != @employeeID
                                                            AND e.ID NOT IN (SELECT e.ID FROM Employees AS e 
                                                                            INNER JOIN EmployeeTaskFollowers f on e.ID = f.FollowedEmployeeID
                                                                            WHERE f.EmployeeID = @employeeID)
                                                            ORDER BY e.Name",
                                                            "@employeeID", "@company", employeeID, employeeCompanyId);
            SetComboSource(cmbEmployeeTaskFollow, t, "Name", "Id");

            // Shows who follows this employee; it is bound directly and not added to ds, so it is
            // display-only.
            DataTable employeeFollowers = MDIMain.GetDataTable(@"SELECT EmployeeTaskFollowers.ID, Employees.Name, EmployeeID, FollowedEmployeeID FROM EmployeeTaskFollowers 
                                                                INNER JOIN Employees ON Employees.ID=EmployeeTaskFollowers.EmployeeID 
                                                                WHERE FollowedEmployeeID = @employeeID AND Employees.Closed is NULL", "@employeeID", employeeID);
            GridViewTemplate gridViewTemplate = rgvFollowers.MasterTemplate;
            gridViewTemplate.DataSource = employeeFollowers;
            Helper.HideColumns(gridViewTemplate, "ID", "EmployeeID", "FollowedEmployeeID");
            this.rgvFollowers.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

            t = MDIMain.GetDataTable(@"SELECT t.ID, t.Name FROM TaskGroups t
                                                                    WHERE t.WLOperatorID = @wloperatorID
                                                                    AND t.ID NOT IN (SELECT t.ID FROM TaskGroups t
                                                                                    INNER JOIN EmployeeTaskGroupFollowers f on t.ID = f.FollowedTaskGroupID
                                                                                    WHERE f.EmployeeID = @employeeID)
                                                                    ORDER BY t.ID", "@wloperatorID", "@employeeID", wlOperatorId, employeeID);
            SetComboSource(cmbTaskGroupFollow, t, "Name", "Id");

            Helper.LoadCompanyCombo(radCompanyCombo1);
            radCompanyCombo1.SetCompany(-1);
        }

        /// <summary>
        /// Appends a follower row in memory, with both ID and the follow column set to the selected
        /// id; the row is saved with ds on OnSave. Company names count as duplicates when the combo
        /// text contains a listed name, so "North" in the list blocks "North East".
        /// </summary>
        void Follow(DataTable dataTable, RadDropDownList dropDownList, string columnName, RadGridView radGridView, string item, RadCompanyCombo radCompanyCombo = null)
        {
            if (radCompanyCombo != null)
            {
                if (radCompanyCombo.SelectedItem != null)
                {
                    var allNames = radGridView.Rows.Select(x => x.Cells["Name"].Value).ToList();
                    foreach (var name in allNames)
                    {
                        if (radCompanyCombo.Text.Contains((string)name))
                        {
                            RadMessageBox.Show(item + Translation.GetTranslation(" is already on the list"));
                            return;
                        }
                    }
                    DataRow newRow;
                    newRow = dataTable.NewRow();
                    newRow["ID"] = (radCompanyCombo.SelectedItem as elbeLix.Company).Id;
                    newRow["Name"] = radCompanyCombo.Text;
                    newRow["EmployeeID"] = (int)EmployeeRow["Id"];
                    newRow[columnName] = (radCompanyCombo.SelectedItem as elbeLix.Company).Id;
                    dataTable.Rows.Add(newRow);
                }
            }
            else if (dropDownList.SelectedItems.Count > 0)
            {
                var allNames = radGridView.Rows.Select(x => x.Cells["Name"].Value).ToList();
                // In the drop-down path, only an exact text match with an existing name counts as
                // a duplicate.
                if (allNames.Contains(dropDownList.Text))
                {
                    RadMessageBox.Show(item + Translation.GetTranslation(" is already on the list"));
                    return;
                }

                DataRow newRow;
                newRow = dataTable.NewRow();
                newRow["ID"] = (int)dropDownList.SelectedValue;
                newRow["Name"] = dropDownList.Text;
                newRow["EmployeeID"] = (int)EmployeeRow["Id"];
                newRow[columnName] = dropDownList.SelectedValue;
                dataTable.Rows.Add(newRow);
            }
        }

        private void RadButtonFollowEmployee_Click(object sender, EventArgs e)
        {
            Follow(employeeTaskFollowers, cmbEmployeeTaskFollow, "FollowedEmployeeID", rgvEmployeeTaskFollowers, "Employee", null);
        }

        private void RadButtonFollowTaskGroup_Click(object sender, EventArgs e)
        {
            Follow(employeeTaskGroupFollowers, cmbTaskGroupFollow, "FollowedTaskGroupID", rgvEmployeeTaskGroupFollowers, "Task group", null);
        }

        private void RadButtonFollowfirma_Click(object sender, EventArgs e)
        {
            Follow(employeeFirmaFollowers, null, "FollowedFirmaID", rgvEmployeeFirmaFollowers, "Firma", radCompanyCombo1);
        }

        #endregion Task Setup

        /// <summary>
        /// Lets the user pick whitelabel operators, copies the employee to them, and for each copy
        /// updates the role node and, if it has a login, the identity user. Such copies are also
        /// sent an email password reset at the chosen date.
        /// </summary>
        private async Task CopyEmployees()
        {
            var wlOperators = await erpServiceApiClient.GetWLOperators();
            
            FrmCopyEmployeeWL pickWLs = new FrmCopyEmployeeWL(wlOperators);
            pickWLs.Text = Text;
            pickWLs.ShowDialog();

            if (pickWLs.DialogResult != DialogResult.OK)
            {
                return;
            }

            // An OK result with no operator selected only shows an error.
            if (!pickWLs.SelectedWLOperators.Any())
            {
                RadMessageBox.Show(Translation.GetTranslation("You need to pick atleast one whitelabel!"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                    RadMessageIcon.Error);
                return;
            }

            var employees = await employeeClient.CopyEmployeeWL(employeeID, pickWLs.SelectedWLOperators);

            // A null result means the copy failed, and nothing further is updated.
            if (employees == null)
            {
                RadMessageBox.Show(Translation.GetTranslation("Could not copy employees to white labels!"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                    RadMessageIcon.Error);
                return;
            }

            foreach (var employee in employees)
            {
                await roleNodeApiClient.UpdateEmployeeRoleNode(employee.ID);

                if (!string.IsNullOrWhiteSpace(employee.Login))
                {
                    await identityApiClient.UpdateIdentityUser(employee.ID, employee.Login, employee.EmailAddress);

                    List<UserResetDetails> resetList = new List<UserResetDetails>() { new UserResetDetails { 
                        EmployeeID=employee.ID, 
                        ByEmail=true, 
                        EmailDocumentTemplate = DocumentTemplate.RequestPasswordReset, 
                        BySMS=false, 
                        SmSDocumentTemplate = DocumentTemplate.RequestPasswordResetSMS} };
                    await identityApiClient.SendResetTokenAsync(resetList, pickWLs.SelectedDate);
                }
            }

            RadMessageBox.Show(Translation.GetTranslation("Employees have been copied to white labels!"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                    RadMessageIcon.Info);
        }

        /// <summary>
        /// Sends every whitelabel copy that has a Closed date, whether changed or not, then removes
        /// the role node and identity user of each returned copy that is already closed or has no
        /// login.
        /// </summary>
        private async Task HandleCloseWLUsers()
        {
            if (EmployeeInformations != null)
            {
                var employees = new List<CloseEmployee>();

                foreach (var employee in EmployeeInformations?.Where(x => x.Closed.HasValue).ToList())
                {
                    employees.Add(new CloseEmployee { EmployeeId = employee.EmployeeId, CloseDate = employee.Closed.Value });
                }

                var closed = await employeeClient.CloseEmployees(employees);

                if (closed == null || !closed.Any()) { return; }

                foreach (var employee in closed)
                {
                    if (employee.Closed < DateTime.Now || string.IsNullOrWhiteSpace(employee.Login))
                    {
                        await roleNodeApiClient.DeleteEmployeeRoleNode(employee.ID);
                        await identityApiClient.DeleteIdentityUser(employee.ID);
                    }
                }

            }
        }
        /// <summary>
        /// The button is disabled while the copy runs, so a second click cannot start another copy.
        /// </summary>
        private async void radCopyWL_Click(object sender, EventArgs e)
        {
            radCopyWL.Enabled = false;
            await CopyEmployees();
            radCopyWL.Enabled = true;
        }

        /// <summary>
        /// Asks for a close date and the remove-WL flag, creates a CloseEmployee event, reports the
        /// scheduled local time, and reloads the event grid.
        /// </summary>
        private async Task HandlePlanCloseEvent()
        {
            frmEmployeePlanEvent closeForm = new frmEmployeePlanEvent(tokenManager);
            closeForm.Text = Text;
            closeForm.ShowDialog();

            if (closeForm.DialogResult != DialogResult.OK) { return; }

            var created = await eventClient.CreateEvent(employeeID, EventType.CloseEmployee, closeForm.CloseDate, closeForm.RemoveWLUsers);

            if (!created.Success)
            {
                RadMessageBox.Show(Translation.GetTranslation(created.ErrorMessage), Translation.GetTranslation(Text), MessageBoxButtons.OK,
                    RadMessageIcon.Error);

                return;
            }

            RadMessageBox.Show(Translation.GetTranslation("Closing event have been scheduled to") + ": " + created.Data.Execution.ToLocalTime().ToString("dd/MM/yyyy HH:mm"), Translation.GetTranslation(Text), MessageBoxButtons.OK,
               RadMessageIcon.Info);
            // LoadEvents returns at its first await, so the caller re-enables the button first;
            // the reload then disables it again once the new unhandled close event arrives.
            LoadEvents();
        }

        private async void btnCreateCloseEvent_Click(object sender, EventArgs e)
        {
            btnCreateCloseEvent.Enabled = false;
            await HandlePlanCloseEvent();
            btnCreateCloseEvent.Enabled = true;
        }

        /// <summary>
        /// The grid deletes the rows at once because the handler never cancels; each removal is
        /// then sent by the id in cell 0, and only events the server accepted are dropped from
        /// EventDTOs.
        /// </summary>
        private async void gridEvents_UserDeletingRow(object sender, GridViewRowCancelEventArgs e)
        {
            foreach (var row in e.Rows)
            {
                if (!int.TryParse(row.Cells[0].Value.ToString(), out int id)) { continue; }

                var response = await eventClient.RemoveEvent(id);

                if (response.Success)
                {
                    var dto = EventDTOs.Where(x => x.Id == id).First();
                    EventDTOs.Remove(dto);
                }
            }

            // Scheduling becomes available again only when no unhandled close event remains.
            if (EventDTOs.Any(x => x.Type == EventType.CloseEmployee && !x.Handled))
            {
                btnCreateCloseEvent.Enabled = false;
            }
            else
            {
                btnCreateCloseEvent.Enabled = true;
            }
        }

        #region Designer
        /// <summary>
        /// Disposes the designer component container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tabbed layout. The WL Employees page is created here but removed in Load and
        /// re-added only for users with the close claim.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition3 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition4 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition5 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition6 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition7 = new Telerik.WinControls.UI.TableViewDefinition();
            this.radPageViewTaskSetup = new Telerik.WinControls.UI.RadPageViewPage();
            this.GroupBoxFollowTaskSetup = new Telerik.WinControls.UI.RadGroupBox();
            this.radCompanyCombo1 = new elbeLix.RadCompanyCombo();
            this.radButtonFollowfirma = new Telerik.WinControls.UI.RadButton();
            this.rgvEmployeeFirmaFollowers = new Telerik.WinControls.UI.RadGridView();
            this.radLabelFirma = new Telerik.WinControls.UI.RadLabel();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.radButtonFollowTaskGroup = new Telerik.WinControls.UI.RadButton();
            this.rgvEmployeeTaskFollowers = new Telerik.WinControls.UI.RadGridView();
            this.radButtonFollowEmployee = new Telerik.WinControls.UI.RadButton();
            this.rgvEmployeeTaskGroupFollowers = new Telerik.WinControls.UI.RadGridView();
            this.rgvFollowers = new Telerik.WinControls.UI.RadGridView();
            this.cmbEmployeeTaskFollow = new elbeLix.iRadDropDownList();
            this.radLabelTaskGroup = new Telerik.WinControls.UI.RadLabel();
            this.cmbTaskGroupFollow = new elbeLix.iRadDropDownList();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.GroupBoxGeneralTaskSetup = new Telerik.WinControls.UI.RadGroupBox();
            this.chkIsGroup = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.label17 = new Telerik.WinControls.UI.RadLabel();
            this.txtSenderForTask = new Telerik.WinControls.UI.RadTextBox();
            this.cmbTaskGroupID = new elbeLix.iRadDropDownList();
            this.chkNoTaskEmail = new Telerik.WinControls.UI.RadCheckBox();
            this.chkAutoCloseOnSave = new Telerik.WinControls.UI.RadCheckBox();
            this.radPageViewEmployeeInformation = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.gridEvents = new Telerik.WinControls.UI.RadGridView();
            this.chkSyncCalendar = new Telerik.WinControls.UI.RadCheckBox();
            this.dtpClosedDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.BtnClear = new Telerik.WinControls.UI.RadButton();
            this.txtExtensionIP = new Telerik.WinControls.UI.RadTextBox();
            this.chkOnCallShowPopUp = new Telerik.WinControls.UI.RadCheckBox();
            this.txtExtension = new Telerik.WinControls.UI.RadTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.imageEditor = new jalvoTra.ImageEditor();
            this.txtAddress = new Telerik.WinControls.UI.RadTextBox();
            this.txtCompany = new Telerik.WinControls.UI.RadTextBox();
            this.dtpBirthday = new Telerik.WinControls.UI.RadDateTimePicker();
            this.cmbDepartmentID = new elbeLix.iRadDropDownList();
            this.txtName = new Telerik.WinControls.UI.RadTextBox();
            this.txtPrivateMobile = new Telerik.WinControls.UI.RadTextBox();
            this.txtEmailAddress = new Telerik.WinControls.UI.RadTextBox();
            this.txtMetaData = new Telerik.WinControls.UI.RadTextBox();
            this.txtPrivatePhone = new Telerik.WinControls.UI.RadTextBox();
            this.chkReadOnlyAccess = new Telerik.WinControls.UI.RadCheckBox();
            this.txtJobTitle = new Telerik.WinControls.UI.RadTextBox();
            this.txtCity = new Telerik.WinControls.UI.RadTextBox();
            this.txtPhone = new Telerik.WinControls.UI.RadTextBox();
            this.txtPostalCode = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.Label2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.Label6 = new Telerik.WinControls.UI.RadLabel();
            this.label28 = new Telerik.WinControls.UI.RadLabel();
            this.Label21 = new Telerik.WinControls.UI.RadLabel();
            this.Label20 = new Telerik.WinControls.UI.RadLabel();
            this.Label22 = new Telerik.WinControls.UI.RadLabel();
            this.Label3 = new Telerik.WinControls.UI.RadLabel();
            this.Label1 = new Telerik.WinControls.UI.RadLabel();
            this.Label4 = new Telerik.WinControls.UI.RadLabel();
            this.Label5 = new Telerik.WinControls.UI.RadLabel();
            this.Label14 = new Telerik.WinControls.UI.RadLabel();
            this.Label15 = new Telerik.WinControls.UI.RadLabel();
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewLogin = new Telerik.WinControls.UI.RadPageViewPage();
            this.GroupBoxRolesConfiguration = new Telerik.WinControls.UI.RadGroupBox();
            this.elementHostWithKeyDown1 = new WpfWinforms.ElementHostWithKeyDown();
            this.GroupBoxLogin = new Telerik.WinControls.UI.RadGroupBox();
            this.btnCreateCloseEvent = new Telerik.WinControls.UI.RadButton();
            this.radCopyWL = new Telerik.WinControls.UI.RadButton();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.chkAllowMinsideAccess = new Telerik.WinControls.UI.RadCheckBox();
            this.dtpLastLogin = new Telerik.WinControls.UI.RadDateTimePicker();
            this.txtLogin = new Telerik.WinControls.UI.RadTextBox();
            this.btnAccessLevel = new Telerik.WinControls.UI.RadButton();
            this.btnPassword = new Telerik.WinControls.UI.RadButton();
            this.chkNoLogin = new Telerik.WinControls.UI.RadCheckBox();
            this.radPageViewLocations = new Telerik.WinControls.UI.RadPageViewPage();
            this.rgvLocations = new Telerik.WinControls.UI.RadGridView();
            this.radPageWLUsers = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGridWLEmployees = new Telerik.WinControls.UI.RadGridView();
            this.radScrollablePanel1 = new Telerik.WinControls.UI.RadScrollablePanel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.radPageViewTaskSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxFollowTaskSetup)).BeginInit();
            this.GroupBoxFollowTaskSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowfirma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeFirmaFollowers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeFirmaFollowers.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelFirma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowTaskGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskFollowers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskFollowers.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowEmployee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskGroupFollowers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskGroupFollowers.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvFollowers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvFollowers.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmployeeTaskFollow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelTaskGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroupFollow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxGeneralTaskSetup)).BeginInit();
            this.GroupBoxGeneralTaskSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderForTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroupID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoTaskEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoCloseOnSave)).BeginInit();
            this.radPageViewEmployeeInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSyncCalendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpClosedDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtensionIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnCallShowPopUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtension)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartmentID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrivateMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMetaData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrivatePhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnlyAccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            this.radPageViewLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxRolesConfiguration)).BeginInit();
            this.GroupBoxRolesConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxLogin)).BeginInit();
            this.GroupBoxLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateCloseEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCopyWL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowMinsideAccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpLastLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAccessLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoLogin)).BeginInit();
            this.radPageViewLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgvLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvLocations.MasterTemplate)).BeginInit();
            this.radPageWLUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGridWLEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridWLEmployees.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).BeginInit();
            this.radScrollablePanel1.PanelContainer.SuspendLayout();
            this.radScrollablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // radPageViewTaskSetup
            // 
            this.radPageViewTaskSetup.Controls.Add(this.GroupBoxFollowTaskSetup);
            this.radPageViewTaskSetup.Controls.Add(this.GroupBoxGeneralTaskSetup);
            this.radPageViewTaskSetup.ItemSize = new System.Drawing.SizeF(89F, 137F);
            this.radPageViewTaskSetup.Location = new System.Drawing.Point(98, 10);
            this.radPageViewTaskSetup.Name = "radPageViewTaskSetup";
            this.radPageViewTaskSetup.Size = new System.Drawing.Size(1091, 679);
            this.radPageViewTaskSetup.Text = "Task Setup";
            // 
            // GroupBoxFollowTaskSetup
            // 
            this.GroupBoxFollowTaskSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radCompanyCombo1);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radButtonFollowfirma);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.rgvEmployeeFirmaFollowers);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radLabelFirma);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radLabel13);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radButtonFollowTaskGroup);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.rgvEmployeeTaskFollowers);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radButtonFollowEmployee);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.rgvEmployeeTaskGroupFollowers);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.rgvFollowers);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.cmbEmployeeTaskFollow);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radLabelTaskGroup);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.cmbTaskGroupFollow);
            this.GroupBoxFollowTaskSetup.Controls.Add(this.radLabel3);
            this.GroupBoxFollowTaskSetup.HeaderText = "Follow task setup";
            this.GroupBoxFollowTaskSetup.Location = new System.Drawing.Point(3, 180);
            this.GroupBoxFollowTaskSetup.Name = "GroupBoxFollowTaskSetup";
            this.GroupBoxFollowTaskSetup.Size = new System.Drawing.Size(535, 346);
            this.GroupBoxFollowTaskSetup.TabIndex = 191;
            this.GroupBoxFollowTaskSetup.TabStop = false;
            this.GroupBoxFollowTaskSetup.Text = "Follow task setup";
            // 
            // radCompanyCombo1
            // 
            this.radCompanyCombo1.AllowResizeDropDown = true;
            this.radCompanyCombo1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.radCompanyCombo1.ControlSize = new System.Drawing.Size(1, 1);
            this.radCompanyCombo1.DropDownAnimationEnabled = true;
            this.radCompanyCombo1.DropDownControl = null;
            this.radCompanyCombo1.DropSize = new System.Drawing.Size(310, 350);
            this.radCompanyCombo1.EnableMouseWheel = false;
            this.radCompanyCombo1.Location = new System.Drawing.Point(277, 208);
            this.radCompanyCombo1.MinimumSize = new System.Drawing.Size(45, 20);
            this.radCompanyCombo1.Name = "radCompanyCombo1";
            this.radCompanyCombo1.SelectedItem = null;
            this.radCompanyCombo1.Size = new System.Drawing.Size(167, 20);
            this.radCompanyCombo1.TabIndex = 202;
            this.radCompanyCombo1.Text = "radCompanyCombo1";
            // 
            // radButtonFollowfirma
            // 
            this.radButtonFollowfirma.Location = new System.Drawing.Point(450, 208);
            this.radButtonFollowfirma.Name = "radButtonFollowfirma";
            this.radButtonFollowfirma.Size = new System.Drawing.Size(72, 20);
            this.radButtonFollowfirma.TabIndex = 200;
            this.radButtonFollowfirma.Text = "Follow";
            this.radButtonFollowfirma.Click += new System.EventHandler(this.RadButtonFollowfirma_Click);
            // 
            // rgvEmployeeFirmaFollowers
            // 
            this.rgvEmployeeFirmaFollowers.Location = new System.Drawing.Point(277, 240);
            // 
            // 
            // 
            this.rgvEmployeeFirmaFollowers.MasterTemplate.AllowAddNewRow = false;
            this.rgvEmployeeFirmaFollowers.MasterTemplate.AllowDragToGroup = false;
            this.rgvEmployeeFirmaFollowers.MasterTemplate.AllowEditRow = false;
            this.rgvEmployeeFirmaFollowers.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgvEmployeeFirmaFollowers.Name = "rgvEmployeeFirmaFollowers";
            this.rgvEmployeeFirmaFollowers.ShowGroupPanel = false;
            this.rgvEmployeeFirmaFollowers.Size = new System.Drawing.Size(245, 93);
            this.rgvEmployeeFirmaFollowers.TabIndex = 201;
            // 
            // radLabelFirma
            // 
            this.radLabelFirma.Location = new System.Drawing.Point(277, 185);
            this.radLabelFirma.Name = "radLabelFirma";
            this.radLabelFirma.Size = new System.Drawing.Size(34, 18);
            this.radLabelFirma.TabIndex = 199;
            this.radLabelFirma.Text = "Firma";
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(11, 31);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Size = new System.Drawing.Size(55, 18);
            this.radLabel13.TabIndex = 188;
            this.radLabel13.Text = "Employee";
            // 
            // radButtonFollowTaskGroup
            // 
            this.radButtonFollowTaskGroup.Location = new System.Drawing.Point(450, 54);
            this.radButtonFollowTaskGroup.Name = "radButtonFollowTaskGroup";
            this.radButtonFollowTaskGroup.Size = new System.Drawing.Size(72, 20);
            this.radButtonFollowTaskGroup.TabIndex = 195;
            this.radButtonFollowTaskGroup.Text = "Follow";
            this.radButtonFollowTaskGroup.Click += new System.EventHandler(this.RadButtonFollowTaskGroup_Click);
            // 
            // rgvEmployeeTaskFollowers
            // 
            this.rgvEmployeeTaskFollowers.Location = new System.Drawing.Point(11, 86);
            // 
            // 
            // 
            this.rgvEmployeeTaskFollowers.MasterTemplate.AllowAddNewRow = false;
            this.rgvEmployeeTaskFollowers.MasterTemplate.AllowDragToGroup = false;
            this.rgvEmployeeTaskFollowers.MasterTemplate.AllowEditRow = false;
            this.rgvEmployeeTaskFollowers.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.rgvEmployeeTaskFollowers.Name = "rgvEmployeeTaskFollowers";
            this.rgvEmployeeTaskFollowers.ShowGroupPanel = false;
            this.rgvEmployeeTaskFollowers.Size = new System.Drawing.Size(245, 93);
            this.rgvEmployeeTaskFollowers.TabIndex = 190;
            // 
            // radButtonFollowEmployee
            // 
            this.radButtonFollowEmployee.Location = new System.Drawing.Point(184, 55);
            this.radButtonFollowEmployee.Name = "radButtonFollowEmployee";
            this.radButtonFollowEmployee.Size = new System.Drawing.Size(72, 20);
            this.radButtonFollowEmployee.TabIndex = 196;
            this.radButtonFollowEmployee.Text = "Follow";
            this.radButtonFollowEmployee.Click += new System.EventHandler(this.RadButtonFollowEmployee_Click);
            // 
            // rgvEmployeeTaskGroupFollowers
            // 
            this.rgvEmployeeTaskGroupFollowers.Location = new System.Drawing.Point(277, 86);
            // 
            // 
            // 
            this.rgvEmployeeTaskGroupFollowers.MasterTemplate.AllowAddNewRow = false;
            this.rgvEmployeeTaskGroupFollowers.MasterTemplate.AllowDragToGroup = false;
            this.rgvEmployeeTaskGroupFollowers.MasterTemplate.AllowEditRow = false;
            this.rgvEmployeeTaskGroupFollowers.MasterTemplate.ViewDefinition = tableViewDefinition3;
            this.rgvEmployeeTaskGroupFollowers.Name = "rgvEmployeeTaskGroupFollowers";
            this.rgvEmployeeTaskGroupFollowers.ShowGroupPanel = false;
            this.rgvEmployeeTaskGroupFollowers.Size = new System.Drawing.Size(245, 93);
            this.rgvEmployeeTaskGroupFollowers.TabIndex = 197;
            // 
            // rgvFollowers
            // 
            this.rgvFollowers.Location = new System.Drawing.Point(11, 240);
            // 
            // 
            // 
            this.rgvFollowers.MasterTemplate.AllowAddNewRow = false;
            this.rgvFollowers.MasterTemplate.AllowDragToGroup = false;
            this.rgvFollowers.MasterTemplate.AllowEditRow = false;
            this.rgvFollowers.MasterTemplate.ViewDefinition = tableViewDefinition4;
            this.rgvFollowers.Name = "rgvFollowers";
            this.rgvFollowers.ShowGroupPanel = false;
            this.rgvFollowers.Size = new System.Drawing.Size(245, 93);
            this.rgvFollowers.TabIndex = 191;
            // 
            // cmbEmployeeTaskFollow
            // 
            this.cmbEmployeeTaskFollow.AutoCompleteDisplayMember = null;
            this.cmbEmployeeTaskFollow.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbEmployeeTaskFollow.AutoCompleteValueMember = null;
            this.cmbEmployeeTaskFollow.DropDownAnimationEnabled = true;
            this.cmbEmployeeTaskFollow.EnableMouseWheel = false;
            this.cmbEmployeeTaskFollow.Location = new System.Drawing.Point(11, 56);
            this.cmbEmployeeTaskFollow.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbEmployeeTaskFollow.Name = "cmbEmployeeTaskFollow";
            this.cmbEmployeeTaskFollow.Size = new System.Drawing.Size(165, 20);
            this.cmbEmployeeTaskFollow.TabIndex = 189;
            // 
            // radLabelTaskGroup
            // 
            this.radLabelTaskGroup.Location = new System.Drawing.Point(277, 31);
            this.radLabelTaskGroup.Name = "radLabelTaskGroup";
            this.radLabelTaskGroup.Size = new System.Drawing.Size(63, 18);
            this.radLabelTaskGroup.TabIndex = 194;
            this.radLabelTaskGroup.Text = "Task Group";
            // 
            // cmbTaskGroupFollow
            // 
            this.cmbTaskGroupFollow.AutoCompleteDisplayMember = null;
            this.cmbTaskGroupFollow.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbTaskGroupFollow.AutoCompleteValueMember = null;
            this.cmbTaskGroupFollow.DropDownAnimationEnabled = true;
            this.cmbTaskGroupFollow.EnableMouseWheel = false;
            this.cmbTaskGroupFollow.Location = new System.Drawing.Point(277, 55);
            this.cmbTaskGroupFollow.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbTaskGroupFollow.Name = "cmbTaskGroupFollow";
            this.cmbTaskGroupFollow.Size = new System.Drawing.Size(165, 20);
            this.cmbTaskGroupFollow.TabIndex = 193;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(11, 211);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(66, 18);
            this.radLabel3.TabIndex = 192;
            this.radLabel3.Text = "Followed by";
            // 
            // GroupBoxGeneralTaskSetup
            // 
            this.GroupBoxGeneralTaskSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.chkIsGroup);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.radLabel4);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.label17);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.txtSenderForTask);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.cmbTaskGroupID);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.chkNoTaskEmail);
            this.GroupBoxGeneralTaskSetup.Controls.Add(this.chkAutoCloseOnSave);
            this.GroupBoxGeneralTaskSetup.HeaderText = "General task setup";
            this.GroupBoxGeneralTaskSetup.Location = new System.Drawing.Point(3, 3);
            this.GroupBoxGeneralTaskSetup.Name = "GroupBoxGeneralTaskSetup";
            this.GroupBoxGeneralTaskSetup.Size = new System.Drawing.Size(535, 170);
            this.GroupBoxGeneralTaskSetup.TabIndex = 192;
            this.GroupBoxGeneralTaskSetup.TabStop = false;
            this.GroupBoxGeneralTaskSetup.Text = "General task setup";
            // 
            // chkIsGroup
            // 
            this.chkIsGroup.Location = new System.Drawing.Point(172, 101);
            this.chkIsGroup.Name = "chkIsGroup";
            this.chkIsGroup.Size = new System.Drawing.Size(114, 18);
            this.chkIsGroup.TabIndex = 172;
            this.chkIsGroup.Text = "Is Group Employee";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(11, 28);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(63, 18);
            this.radLabel4.TabIndex = 174;
            this.radLabel4.Text = "Task Group";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(11, 76);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(79, 18);
            this.label17.TabIndex = 173;
            this.label17.Text = "SenderForTask";
            // 
            // txtSenderForTask
            // 
            this.txtSenderForTask.Location = new System.Drawing.Point(11, 100);
            this.txtSenderForTask.Name = "txtSenderForTask";
            this.txtSenderForTask.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSenderForTask.Size = new System.Drawing.Size(152, 20);
            this.txtSenderForTask.TabIndex = 172;
            // 
            // cmbTaskGroupID
            // 
            this.cmbTaskGroupID.AutoCompleteDisplayMember = null;
            this.cmbTaskGroupID.AutoCompleteValueMember = null;
            this.cmbTaskGroupID.DropDownAnimationEnabled = true;
            this.cmbTaskGroupID.EnableMouseWheel = false;
            this.cmbTaskGroupID.Location = new System.Drawing.Point(11, 50);
            this.cmbTaskGroupID.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbTaskGroupID.Name = "cmbTaskGroupID";
            this.cmbTaskGroupID.Size = new System.Drawing.Size(152, 20);
            this.cmbTaskGroupID.TabIndex = 170;
            // 
            // chkNoTaskEmail
            // 
            this.chkNoTaskEmail.Location = new System.Drawing.Point(172, 50);
            this.chkNoTaskEmail.Name = "chkNoTaskEmail";
            this.chkNoTaskEmail.Size = new System.Drawing.Size(84, 18);
            this.chkNoTaskEmail.TabIndex = 171;
            this.chkNoTaskEmail.Text = "NoTaskEmail";
            // 
            // chkAutoCloseOnSave
            // 
            this.chkAutoCloseOnSave.Location = new System.Drawing.Point(11, 138);
            this.chkAutoCloseOnSave.Name = "chkAutoCloseOnSave";
            this.chkAutoCloseOnSave.Size = new System.Drawing.Size(119, 18);
            this.chkAutoCloseOnSave.TabIndex = 175;
            this.chkAutoCloseOnSave.Text = "Auto Close On Save";
            // 
            // radPageViewEmployeeInformation
            // 
            this.radPageViewEmployeeInformation.Controls.Add(this.radGroupBox1);
            this.radPageViewEmployeeInformation.Controls.Add(this.chkSyncCalendar);
            this.radPageViewEmployeeInformation.Controls.Add(this.dtpClosedDate);
            this.radPageViewEmployeeInformation.Controls.Add(this.BtnClear);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtExtensionIP);
            this.radPageViewEmployeeInformation.Controls.Add(this.chkOnCallShowPopUp);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtExtension);
            this.radPageViewEmployeeInformation.Controls.Add(this.panel1);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtAddress);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtCompany);
            this.radPageViewEmployeeInformation.Controls.Add(this.dtpBirthday);
            this.radPageViewEmployeeInformation.Controls.Add(this.cmbDepartmentID);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtName);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtPrivateMobile);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtEmailAddress);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtMetaData);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtPrivatePhone);
            this.radPageViewEmployeeInformation.Controls.Add(this.chkReadOnlyAccess);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtJobTitle);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtCity);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtPhone);
            this.radPageViewEmployeeInformation.Controls.Add(this.txtPostalCode);
            this.radPageViewEmployeeInformation.Controls.Add(this.radLabel2);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label2);
            this.radPageViewEmployeeInformation.Controls.Add(this.radLabel1);
            this.radPageViewEmployeeInformation.Controls.Add(this.radLabel9);
            this.radPageViewEmployeeInformation.Controls.Add(this.radLabel8);
            this.radPageViewEmployeeInformation.Controls.Add(this.radLabel5);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label6);
            this.radPageViewEmployeeInformation.Controls.Add(this.label28);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label21);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label20);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label22);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label3);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label1);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label4);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label5);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label14);
            this.radPageViewEmployeeInformation.Controls.Add(this.Label15);
            this.radPageViewEmployeeInformation.ItemSize = new System.Drawing.SizeF(89F, 137F);
            this.radPageViewEmployeeInformation.Location = new System.Drawing.Point(98, 10);
            this.radPageViewEmployeeInformation.Name = "radPageViewEmployeeInformation";
            this.radPageViewEmployeeInformation.Size = new System.Drawing.Size(1091, 679);
            this.radPageViewEmployeeInformation.Text = "Employee";
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.radGroupBox1.Controls.Add(this.gridEvents);
            this.radGroupBox1.HeaderText = "Scheduled Events ";
            this.radGroupBox1.Location = new System.Drawing.Point(12, 442);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(645, 234);
            this.radGroupBox1.TabIndex = 181;
            this.radGroupBox1.TabStop = false;
            this.radGroupBox1.Text = "Scheduled Events ";
            // 
            // gridEvents
            // 
            this.gridEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEvents.Location = new System.Drawing.Point(2, 18);
            // 
            // 
            // 
            this.gridEvents.MasterTemplate.AllowAddNewRow = false;
            this.gridEvents.MasterTemplate.AllowDragToGroup = false;
            this.gridEvents.MasterTemplate.ViewDefinition = tableViewDefinition5;
            this.gridEvents.Name = "gridEvents";
            this.gridEvents.Size = new System.Drawing.Size(641, 214);
            this.gridEvents.TabIndex = 1;
            this.gridEvents.UserDeletingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.gridEvents_UserDeletingRow);
            // 
            // chkSyncCalendar
            // 
            this.chkSyncCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSyncCalendar.Location = new System.Drawing.Point(455, 47);
            this.chkSyncCalendar.Name = "chkSyncCalendar";
            this.chkSyncCalendar.Size = new System.Drawing.Size(128, 18);
            this.chkSyncCalendar.TabIndex = 13;
            this.chkSyncCalendar.Text = "Synchronize Calendar";
            this.chkSyncCalendar.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // dtpClosedDate
            // 
            this.dtpClosedDate.CustomFormat = "yyyy.MM.dd";
            this.dtpClosedDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpClosedDate.Location = new System.Drawing.Point(454, 209);
            this.dtpClosedDate.Name = "dtpClosedDate";
            this.dtpClosedDate.Size = new System.Drawing.Size(108, 20);
            this.dtpClosedDate.TabIndex = 167;
            this.dtpClosedDate.TabStop = false;
            this.dtpClosedDate.Text = "2020.01.01";
            this.dtpClosedDate.Value = new System.DateTime(2020, 1, 1, 0, 0, 0, 0);
            // 
            // BtnClear
            // 
            this.BtnClear.Location = new System.Drawing.Point(569, 209);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(24, 20);
            this.BtnClear.TabIndex = 166;
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // txtExtensionIP
            // 
            this.txtExtensionIP.Location = new System.Drawing.Point(284, 24);
            this.txtExtensionIP.Name = "txtExtensionIP";
            this.txtExtensionIP.Size = new System.Drawing.Size(152, 20);
            this.txtExtensionIP.TabIndex = 6;
            // 
            // chkOnCallShowPopUp
            // 
            this.chkOnCallShowPopUp.Location = new System.Drawing.Point(454, 71);
            this.chkOnCallShowPopUp.Name = "chkOnCallShowPopUp";
            this.chkOnCallShowPopUp.Size = new System.Drawing.Size(106, 18);
            this.chkOnCallShowPopUp.TabIndex = 12;
            this.chkOnCallShowPopUp.Text = "Show Call PopUp";
            this.chkOnCallShowPopUp.Visible = false;
            // 
            // txtExtension
            // 
            this.txtExtension.Location = new System.Drawing.Point(284, 70);
            this.txtExtension.Name = "txtExtension";
            this.txtExtension.Size = new System.Drawing.Size(152, 20);
            this.txtExtension.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.imageEditor);
            this.panel1.Location = new System.Drawing.Point(454, 301);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(108, 135);
            this.panel1.TabIndex = 18;
            // 
            // imageEditor
            // 
            this.imageEditor.AutoSize = true;
            this.imageEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.imageEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageEditor.Location = new System.Drawing.Point(0, 0);
            this.imageEditor.Margin = new System.Windows.Forms.Padding(0);
            this.imageEditor.Name = "imageEditor";
            this.imageEditor.Size = new System.Drawing.Size(106, 133);
            this.imageEditor.TabIndex = 20;
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(12, 117);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(256, 20);
            this.txtAddress.TabIndex = 1;
            // 
            // txtCompany
            // 
            this.txtCompany.Enabled = false;
            this.txtCompany.Location = new System.Drawing.Point(12, 24);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.ReadOnly = true;
            this.txtCompany.Size = new System.Drawing.Size(256, 20);
            this.txtCompany.TabIndex = 20;
            this.txtCompany.TabStop = false;
            // 
            // dtpBirthday
            // 
            this.dtpBirthday.CustomFormat = "yyyy.MM.dd";
            this.dtpBirthday.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBirthday.Location = new System.Drawing.Point(454, 254);
            this.dtpBirthday.MinDate = new System.DateTime(1920, 1, 1, 0, 0, 0, 0);
            this.dtpBirthday.Name = "dtpBirthday";
            this.dtpBirthday.Size = new System.Drawing.Size(108, 20);
            this.dtpBirthday.TabIndex = 16;
            this.dtpBirthday.TabStop = false;
            this.dtpBirthday.Text = "2000.01.01";
            this.dtpBirthday.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // cmbDepartmentID
            // 
            this.cmbDepartmentID.AutoCompleteDisplayMember = null;
            this.cmbDepartmentID.AutoCompleteValueMember = null;
            this.cmbDepartmentID.DropDownAnimationEnabled = true;
            this.cmbDepartmentID.EnableMouseWheel = false;
            radListDataItem1.Text = "en";
            radListDataItem2.Text = "ListItem 2";
            this.cmbDepartmentID.Items.Add(radListDataItem1);
            this.cmbDepartmentID.Items.Add(radListDataItem2);
            this.cmbDepartmentID.Location = new System.Drawing.Point(144, 255);
            this.cmbDepartmentID.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbDepartmentID.Name = "cmbDepartmentID";
            this.cmbDepartmentID.Size = new System.Drawing.Size(124, 20);
            this.cmbDepartmentID.TabIndex = 5;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 70);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(256, 20);
            this.txtName.TabIndex = 0;
            // 
            // txtPrivateMobile
            // 
            this.txtPrivateMobile.Location = new System.Drawing.Point(284, 255);
            this.txtPrivateMobile.Name = "txtPrivateMobile";
            this.txtPrivateMobile.Size = new System.Drawing.Size(152, 20);
            this.txtPrivateMobile.TabIndex = 11;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Location = new System.Drawing.Point(284, 117);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(152, 20);
            this.txtEmailAddress.TabIndex = 8;
            // 
            // txtMetaData
            // 
            this.txtMetaData.AutoSize = false;
            this.txtMetaData.Location = new System.Drawing.Point(12, 301);
            this.txtMetaData.Multiline = true;
            this.txtMetaData.Name = "txtMetaData";
            this.txtMetaData.Size = new System.Drawing.Size(424, 135);
            this.txtMetaData.TabIndex = 17;
            // 
            // txtPrivatePhone
            // 
            this.txtPrivatePhone.Location = new System.Drawing.Point(284, 209);
            this.txtPrivatePhone.Name = "txtPrivatePhone";
            this.txtPrivatePhone.Size = new System.Drawing.Size(152, 20);
            this.txtPrivatePhone.TabIndex = 10;
            // 
            // chkReadOnlyAccess
            // 
            this.chkReadOnlyAccess.Location = new System.Drawing.Point(454, 118);
            this.chkReadOnlyAccess.Name = "chkReadOnlyAccess";
            this.chkReadOnlyAccess.Size = new System.Drawing.Size(108, 18);
            this.chkReadOnlyAccess.TabIndex = 13;
            this.chkReadOnlyAccess.Text = "Read Only Access";
            // 
            // txtJobTitle
            // 
            this.txtJobTitle.Location = new System.Drawing.Point(12, 209);
            this.txtJobTitle.Name = "txtJobTitle";
            this.txtJobTitle.Size = new System.Drawing.Size(256, 20);
            this.txtJobTitle.TabIndex = 4;
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(86, 163);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(182, 20);
            this.txtCity.TabIndex = 3;
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(284, 163);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(152, 20);
            this.txtPhone.TabIndex = 9;
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(12, 163);
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new System.Drawing.Size(68, 20);
            this.txtPostalCode.TabIndex = 2;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(284, 3);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(63, 18);
            this.radLabel2.TabIndex = 164;
            this.radLabel2.Text = "ExtensionIP";
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(9, 96);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(46, 18);
            this.Label2.TabIndex = 3;
            this.Label2.Text = "Address";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(9, 3);
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(9, 3, 100, 18);
            this.radLabel1.Size = new System.Drawing.Size(54, 18);
            this.radLabel1.TabIndex = 157;
            this.radLabel1.Text = "Company";
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(452, 235);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(48, 18);
            this.radLabel9.TabIndex = 155;
            this.radLabel9.Text = "Birthday";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(452, 189);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(40, 18);
            this.radLabel8.TabIndex = 153;
            this.radLabel8.Text = "Closed";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(452, 281);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(93, 18);
            this.radLabel5.TabIndex = 148;
            this.radLabel5.Text = "Employee Picture";
            // 
            // Label6
            // 
            this.Label6.Location = new System.Drawing.Point(142, 235);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(77, 18);
            this.Label6.TabIndex = 142;
            this.Label6.Text = "DepartmentID";
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(284, 235);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(78, 18);
            this.label28.TabIndex = 139;
            this.label28.Text = "Private Mobile";
            // 
            // Label21
            // 
            this.Label21.Location = new System.Drawing.Point(9, 189);
            this.Label21.Name = "Label21";
            this.Label21.Size = new System.Drawing.Size(48, 18);
            this.Label21.TabIndex = 63;
            this.Label21.Text = "Job Title";
            // 
            // Label20
            // 
            this.Label20.Location = new System.Drawing.Point(9, 143);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(66, 18);
            this.Label20.TabIndex = 62;
            this.Label20.Text = "Postal Code";
            // 
            // Label22
            // 
            this.Label22.Location = new System.Drawing.Point(284, 143);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(38, 18);
            this.Label22.TabIndex = 65;
            this.Label22.Text = "Phone";
            // 
            // Label3
            // 
            this.Label3.Location = new System.Drawing.Point(86, 143);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(25, 18);
            this.Label3.TabIndex = 68;
            this.Label3.Text = "City";
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(9, 50);
            this.Label1.Name = "Label1";
            // 
            // 
            // 
            this.Label1.RootElement.ControlBounds = new System.Drawing.Rectangle(9, 50, 100, 18);
            this.Label1.Size = new System.Drawing.Size(36, 18);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "Name";
            // 
            // Label4
            // 
            this.Label4.Location = new System.Drawing.Point(284, 50);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(54, 18);
            this.Label4.TabIndex = 70;
            this.Label4.Text = "Extension";
            // 
            // Label5
            // 
            this.Label5.Location = new System.Drawing.Point(284, 189);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(75, 18);
            this.Label5.TabIndex = 72;
            this.Label5.Text = "Private Phone";
            // 
            // Label14
            // 
            this.Label14.Location = new System.Drawing.Point(9, 281);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(58, 18);
            this.Label14.TabIndex = 94;
            this.Label14.Text = "Meta Data";
            // 
            // Label15
            // 
            this.Label15.Location = new System.Drawing.Point(284, 96);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(76, 18);
            this.Label15.TabIndex = 96;
            this.Label15.Text = "Email Address";
            // 
            // radPageView1
            // 
            this.radPageView1.Controls.Add(this.radPageViewEmployeeInformation);
            this.radPageView1.Controls.Add(this.radPageViewLogin);
            this.radPageView1.Controls.Add(this.radPageViewTaskSetup);
            this.radPageView1.Controls.Add(this.radPageViewLocations);
            this.radPageView1.Controls.Add(this.radPageWLUsers);
            this.radPageView1.DefaultPage = this.radPageViewEmployeeInformation;
            this.radPageView1.Location = new System.Drawing.Point(1, 1);
            this.radPageView1.MinimumSize = new System.Drawing.Size(1100, 550);
            this.radPageView1.Name = "radPageView1";
            // 
            // 
            // 
            this.radPageView1.RootElement.MinSize = new System.Drawing.Size(1100, 550);
            this.radPageView1.SelectedPage = this.radPageViewLogin;
            this.radPageView1.Size = new System.Drawing.Size(1200, 700);
            this.radPageView1.TabIndex = 0;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripButtons = ((Telerik.WinControls.UI.StripViewButtons)(-1));
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ItemFitMode = Telerik.WinControls.UI.StripViewItemFitMode.Fill;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Left;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ItemContentOrientation = Telerik.WinControls.UI.PageViewContentOrientation.Horizontal;
            // 
            // radPageViewLogin
            // 
            this.radPageViewLogin.Controls.Add(this.GroupBoxRolesConfiguration);
            this.radPageViewLogin.Controls.Add(this.GroupBoxLogin);
            this.radPageViewLogin.Controls.Add(this.chkNoLogin);
            this.radPageViewLogin.ItemSize = new System.Drawing.SizeF(89F, 137F);
            this.radPageViewLogin.Location = new System.Drawing.Point(98, 10);
            this.radPageViewLogin.Name = "radPageViewLogin";
            this.radPageViewLogin.Size = new System.Drawing.Size(1091, 679);
            this.radPageViewLogin.Text = "Login";
            // 
            // GroupBoxRolesConfiguration
            // 
            this.GroupBoxRolesConfiguration.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.GroupBoxRolesConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GroupBoxRolesConfiguration.Controls.Add(this.elementHostWithKeyDown1);
            this.GroupBoxRolesConfiguration.HeaderText = "Configure Roles";
            this.GroupBoxRolesConfiguration.Location = new System.Drawing.Point(181, 27);
            this.GroupBoxRolesConfiguration.Name = "GroupBoxRolesConfiguration";
            this.GroupBoxRolesConfiguration.Size = new System.Drawing.Size(907, 649);
            this.GroupBoxRolesConfiguration.TabIndex = 180;
            this.GroupBoxRolesConfiguration.TabStop = false;
            this.GroupBoxRolesConfiguration.Text = "Configure Roles";
            // 
            // elementHostWithKeyDown1
            // 
            this.elementHostWithKeyDown1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostWithKeyDown1.Location = new System.Drawing.Point(2, 18);
            this.elementHostWithKeyDown1.Name = "elementHostWithKeyDown1";
            this.elementHostWithKeyDown1.Size = new System.Drawing.Size(903, 629);
            this.elementHostWithKeyDown1.TabIndex = 0;
            this.elementHostWithKeyDown1.Text = "elementHostKeyDown1";
            this.elementHostWithKeyDown1.Child = null;
            // 
            // GroupBoxLogin
            // 
            this.GroupBoxLogin.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.GroupBoxLogin.Controls.Add(this.btnCreateCloseEvent);
            this.GroupBoxLogin.Controls.Add(this.radCopyWL);
            this.GroupBoxLogin.Controls.Add(this.radLabel6);
            this.GroupBoxLogin.Controls.Add(this.radLabel7);
            this.GroupBoxLogin.Controls.Add(this.chkAllowMinsideAccess);
            this.GroupBoxLogin.Controls.Add(this.dtpLastLogin);
            this.GroupBoxLogin.Controls.Add(this.txtLogin);
            this.GroupBoxLogin.Controls.Add(this.btnAccessLevel);
            this.GroupBoxLogin.Controls.Add(this.btnPassword);
            this.GroupBoxLogin.HeaderText = "Login";
            this.GroupBoxLogin.Location = new System.Drawing.Point(3, 27);
            this.GroupBoxLogin.Name = "GroupBoxLogin";
            this.GroupBoxLogin.Size = new System.Drawing.Size(172, 317);
            this.GroupBoxLogin.TabIndex = 179;
            this.GroupBoxLogin.TabStop = false;
            this.GroupBoxLogin.Text = "Login";
            // 
            // btnCreateCloseEvent
            // 
            this.btnCreateCloseEvent.Location = new System.Drawing.Point(8, 120);
            this.btnCreateCloseEvent.Name = "btnCreateCloseEvent";
            this.btnCreateCloseEvent.Size = new System.Drawing.Size(152, 20);
            this.btnCreateCloseEvent.TabIndex = 24;
            this.btnCreateCloseEvent.Text = "Schedule Closure";
            this.btnCreateCloseEvent.Click += new System.EventHandler(this.btnCreateCloseEvent_Click);
            // 
            // radCopyWL
            // 
            this.radCopyWL.Location = new System.Drawing.Point(8, 146);
            this.radCopyWL.Name = "radCopyWL";
            this.radCopyWL.Size = new System.Drawing.Size(152, 20);
            this.radCopyWL.TabIndex = 23;
            this.radCopyWL.Text = "Copy to Whitelabels";
            this.radCopyWL.Visible = false;
            this.radCopyWL.Click += new System.EventHandler(this.radCopyWL_Click);
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(5, 21);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(56, 18);
            this.radLabel6.TabIndex = 160;
            this.radLabel6.Text = "Username";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(5, 268);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(57, 18);
            this.radLabel7.TabIndex = 161;
            this.radLabel7.Text = "Last Login";
            // 
            // chkAllowMinsideAccess
            // 
            this.chkAllowMinsideAccess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAllowMinsideAccess.Location = new System.Drawing.Point(8, 184);
            this.chkAllowMinsideAccess.Name = "chkAllowMinsideAccess";
            this.chkAllowMinsideAccess.Size = new System.Drawing.Size(121, 18);
            this.chkAllowMinsideAccess.TabIndex = 178;
            this.chkAllowMinsideAccess.Text = "AllowMinsideAccess";
            this.chkAllowMinsideAccess.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // dtpLastLogin
            // 
            this.dtpLastLogin.Enabled = false;
            this.dtpLastLogin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpLastLogin.Location = new System.Drawing.Point(8, 292);
            this.dtpLastLogin.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpLastLogin.Name = "dtpLastLogin";
            this.dtpLastLogin.ReadOnly = true;
            this.dtpLastLogin.Size = new System.Drawing.Size(152, 20);
            this.dtpLastLogin.TabIndex = 24;
            this.dtpLastLogin.TabStop = false;
            this.dtpLastLogin.Text = "01-01-2000 00:00";
            this.dtpLastLogin.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(8, 42);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(152, 20);
            this.txtLogin.TabIndex = 21;
            // 
            // btnAccessLevel
            // 
            this.btnAccessLevel.Location = new System.Drawing.Point(8, 94);
            this.btnAccessLevel.Name = "btnAccessLevel";
            this.btnAccessLevel.Size = new System.Drawing.Size(152, 20);
            this.btnAccessLevel.TabIndex = 23;
            this.btnAccessLevel.Text = "Access Level";
            this.btnAccessLevel.Click += new System.EventHandler(this.BtnAccessLevel_Click);
            // 
            // btnPassword
            // 
            this.btnPassword.Enabled = false;
            this.btnPassword.Location = new System.Drawing.Point(8, 68);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(152, 20);
            this.btnPassword.TabIndex = 22;
            this.btnPassword.Text = "Password";
            this.btnPassword.Click += new System.EventHandler(this.BtnPassword_Click);
            // 
            // chkNoLogin
            // 
            this.chkNoLogin.Location = new System.Drawing.Point(3, 3);
            this.chkNoLogin.Name = "chkNoLogin";
            this.chkNoLogin.Size = new System.Drawing.Size(64, 18);
            this.chkNoLogin.TabIndex = 177;
            this.chkNoLogin.Text = "No login";
            this.chkNoLogin.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkNoLogin_ToggleStateChanged);
            // 
            // radPageViewLocations
            // 
            this.radPageViewLocations.Controls.Add(this.rgvLocations);
            this.radPageViewLocations.ItemSize = new System.Drawing.SizeF(89F, 137F);
            this.radPageViewLocations.Location = new System.Drawing.Point(98, 10);
            this.radPageViewLocations.Name = "radPageViewLocations";
            this.radPageViewLocations.Size = new System.Drawing.Size(1091, 679);
            this.radPageViewLocations.Text = "Locations";
            // 
            // rgvLocations
            // 
            this.rgvLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgvLocations.Location = new System.Drawing.Point(3, 3);
            // 
            // 
            // 
            this.rgvLocations.MasterTemplate.AllowDragToGroup = false;
            this.rgvLocations.MasterTemplate.ViewDefinition = tableViewDefinition6;
            this.rgvLocations.Name = "rgvLocations";
            this.rgvLocations.Size = new System.Drawing.Size(1085, 673);
            this.rgvLocations.TabIndex = 0;
            this.rgvLocations.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.rgvLocations_ValueChanging);
            this.rgvLocations.UserAddingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.rgvLocations_UserAddingRow);
            // 
            // radPageWLUsers
            // 
            this.radPageWLUsers.Controls.Add(this.radGridWLEmployees);
            this.radPageWLUsers.ItemSize = new System.Drawing.SizeF(89F, 137F);
            this.radPageWLUsers.Location = new System.Drawing.Point(98, 10);
            this.radPageWLUsers.Name = "radPageWLUsers";
            this.radPageWLUsers.Size = new System.Drawing.Size(1091, 679);
            this.radPageWLUsers.Text = "WL Employees";
            // 
            // radGridWLEmployees
            // 
            this.radGridWLEmployees.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radGridWLEmployees.Location = new System.Drawing.Point(3, 3);
            // 
            // 
            // 
            this.radGridWLEmployees.MasterTemplate.AllowAddNewRow = false;
            this.radGridWLEmployees.MasterTemplate.AllowDeleteRow = false;
            this.radGridWLEmployees.MasterTemplate.AllowDragToGroup = false;
            this.radGridWLEmployees.MasterTemplate.ViewDefinition = tableViewDefinition7;
            this.radGridWLEmployees.Name = "radGridWLEmployees";
            this.radGridWLEmployees.Size = new System.Drawing.Size(1085, 673);
            this.radGridWLEmployees.TabIndex = 1;
            // 
            // radScrollablePanel1
            // 
            this.radScrollablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radScrollablePanel1.Location = new System.Drawing.Point(0, 0);
            this.radScrollablePanel1.Name = "radScrollablePanel1";
            // 
            // 
            // 
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radPageView1);
            this.radScrollablePanel1.PanelContainer.Size = new System.Drawing.Size(1205, 706);
            this.radScrollablePanel1.Size = new System.Drawing.Size(1207, 708);
            this.radScrollablePanel1.TabIndex = 15;
            // 
            // frmEmployee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1207, 708);
            this.Controls.Add(this.radScrollablePanel1);
            this.Name = "frmEmployee";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmEmployee";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmEmployee_Load);
            this.Controls.SetChildIndex(this.radScrollablePanel1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.radPageViewTaskSetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxFollowTaskSetup)).EndInit();
            this.GroupBoxFollowTaskSetup.ResumeLayout(false);
            this.GroupBoxFollowTaskSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowfirma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeFirmaFollowers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeFirmaFollowers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelFirma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowTaskGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskFollowers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskFollowers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonFollowEmployee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskGroupFollowers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvEmployeeTaskGroupFollowers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvFollowers.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvFollowers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEmployeeTaskFollow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelTaskGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroupFollow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxGeneralTaskSetup)).EndInit();
            this.GroupBoxGeneralTaskSetup.ResumeLayout(false);
            this.GroupBoxGeneralTaskSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSenderForTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskGroupID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoTaskEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoCloseOnSave)).EndInit();
            this.radPageViewEmployeeInformation.ResumeLayout(false);
            this.radPageViewEmployeeInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSyncCalendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpClosedDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtensionIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnCallShowPopUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtension)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBirthday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartmentID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrivateMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMetaData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrivatePhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnlyAccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostalCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            this.radPageViewLogin.ResumeLayout(false);
            this.radPageViewLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxRolesConfiguration)).EndInit();
            this.GroupBoxRolesConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBoxLogin)).EndInit();
            this.GroupBoxLogin.ResumeLayout(false);
            this.GroupBoxLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateCloseEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCopyWL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowMinsideAccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpLastLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAccessLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoLogin)).EndInit();
            this.radPageViewLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgvLocations.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvLocations)).EndInit();
            this.radPageWLUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radGridWLEmployees.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridWLEmployees)).EndInit();
            this.radScrollablePanel1.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).EndInit();
            this.radScrollablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        /// <summary>
        /// These designer fields hold the page controls; the form code refers to them by these
        /// names.
        /// </summary>
        private RadPageViewPage radPageViewTaskSetup;
        internal RadCheckBox chkNoTaskEmail;
        private iRadDropDownList cmbTaskGroupID;
        internal RadLabel radLabel4;
        internal RadTextBox txtSenderForTask;
        internal RadLabel label17;
        private RadPageViewPage radPageViewEmployeeInformation;
        internal RadLabel radLabel9;
        internal RadDateTimePicker dtpBirthday;
        internal RadLabel radLabel8;
        internal RadLabel radLabel5;
        private iRadDropDownList cmbDepartmentID;
        internal RadLabel Label6;
        internal RadTextBox txtName;
        internal RadLabel label28;
        internal RadTextBox txtPrivateMobile;
        internal RadLabel Label21;
        internal RadLabel Label20;
        internal RadLabel Label22;
        internal RadLabel Label2;
        internal RadLabel Label3;
        internal RadTextBox txtEmailAddress;
        internal RadLabel Label1;
        internal RadTextBox txtMetaData;
        internal RadLabel Label4;
        internal RadLabel Label5;
        internal RadTextBox txtPrivatePhone;
        internal RadCheckBox chkReadOnlyAccess;
        internal RadTextBox txtJobTitle;
        internal RadLabel Label14;
        internal RadLabel Label15;
        internal RadTextBox txtAddress;
        internal RadTextBox txtCity;
        internal RadTextBox txtPhone;
        internal RadTextBox txtPostalCode;
        /// <summary>
        /// The tab control; ValidateFields and ActivateLoginTextField switch its selected page to
        /// show the failing field.
        /// </summary>
        private RadPageView radPageView1;
        internal RadTextBox txtCompany;
        internal RadLabel radLabel1;
        private System.Windows.Forms.Panel panel1;
        internal RadTextBox txtExtension;
        private RadPageViewPage radPageViewLogin;
        private RadButton btnAccessLevel;
        internal RadLabel radLabel7;
        internal RadLabel radLabel6;
        internal RadTextBox txtLogin;
        private RadButton btnPassword;
        internal RadDateTimePicker dtpLastLogin;
        internal RadTextBox txtExtensionIP;
        internal RadLabel radLabel2;
        internal RadCheckBox chkOnCallShowPopUp;
        private RadPageViewPage radPageViewLocations;
        /// <summary>
        /// Bound to the Employee_CompanyLocations table in ds; the duplicate checks read its
        /// CompanyLocationID cells.
        /// </summary>
        private RadGridView rgvLocations;
        private ImageEditor imageEditor;
        private RadButton BtnClear;
        /// <summary>
        /// Limited to the last 30 days in Load and BtnClear_Click; a stored value locks it.
        /// </summary>
        private RadDateTimePicker dtpClosedDate;
        /// <summary>
        /// Its toggle handler clears and disables the login controls, and BindData ticks it for
        /// existing employees without a login.
        /// </summary>
        private RadCheckBox chkNoLogin;
        internal RadCheckBox chkAutoCloseOnSave;
        internal RadCheckBox chkSyncCalendar;
        internal RadCheckBox chkAllowMinsideAccess;
        private iRadDropDownList cmbTaskGroupFollow;
        private iRadDropDownList cmbEmployeeTaskFollow;
        private RadGridView rgvFollowers;
        private RadGridView rgvEmployeeTaskGroupFollowers;
        private RadGridView rgvEmployeeTaskFollowers;
        internal RadLabel radLabel13;
        internal RadLabel radLabelTaskGroup;
        internal RadLabel radLabel3;
        private RadGroupBox GroupBoxGeneralTaskSetup;
        private RadButton radButtonFollowEmployee;
        private RadButton radButtonFollowTaskGroup;
        private RadGroupBox GroupBoxFollowTaskSetup;
        private RadButton radButtonFollowfirma;
        private RadGridView rgvEmployeeFirmaFollowers;
        internal RadLabel radLabelFirma;
        private elbeLix.RadCompanyCombo radCompanyCombo1;
        private RadGroupBox GroupBoxLogin;
        private RadGroupBox GroupBoxRolesConfiguration;
        /// <summary>
        /// Hosts the WPF role-assignment view that the bootstrapper creates in Load.
        /// </summary>
        private WpfWinforms.ElementHostWithKeyDown elementHostWithKeyDown1;
        private RadScrollablePanel radScrollablePanel1;
        internal RadCheckBox chkIsGroup;
        /// <summary>
        /// Removed in Load and re-added by LoadWLUsers only for users with the close-employee
        /// claim.
        /// </summary>
        private RadPageViewPage radPageWLUsers;
        private RadGridView radGridWLEmployees;
        private RadButton radCopyWL;
        /// <summary>
        /// Disabled while an unhandled close event exists, as decided by LoadEvents and
        /// gridEvents_UserDeletingRow.
        /// </summary>
        private RadButton btnCreateCloseEvent;
        private RadGroupBox radGroupBox1;
        /// <summary>
        /// Bound to EmployeeEvents; edits to Execution and RemoveWLUsers are sent by
        /// HandleSaveEvents on save.
        /// </summary>
        private RadGridView gridEvents;
        #endregion Designer
    }
}
