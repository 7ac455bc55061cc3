/*
 * A search window over companies. The typed text, the two checkboxes, the user's operator and the
 * current company are passed to a stored procedure, and its rows fill the grid. A double click
 * switches to the row's company and then tries, in order, a detail form for the hit's program and
 * table row, an order or task by number, and finally the program's list filtered by the search
 * text. WlOperatorId is set once in the constructor from the login and access level. It decides
 * both whether operator names are added to the results and which rows may be opened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Communicator.Services.DTO;
using TaldeFen.Enums;
using elbeLix;
using WebOrderModel;
using MessageBox = Telerik.WinControls.RadMessageBox;

namespace jalvoTra
{
    public class SearchCompany : mdiChild
    {
        private bool isAllCompanies; //Has access to search in all companies
        internal System.Windows.Forms.DataGridView DataGridView1;
        internal Telerik.WinControls.UI.RadButton btnSearch;
        internal Telerik.WinControls.UI.RadTextBox txtSearch;
        private Telerik.WinControls.UI.RadCheckBox radCheckBoxShowClosed;
        private Telerik.WinControls.UI.RadCheckBox radCheckBoxAllCompanies;
        /// <summary>
        /// The login's operator id, or 0 when the search spans all operators.
        /// </summary>
        private int WlOperatorId = 0;
        /// <summary>
        /// Whether the "Show closed" checkbox is shown. It becomes true only for users with
        /// AllCompanies access.
        /// </summary>
        private bool showFilterClosedCheck = false;
        /// <summary>
        /// Starts true, so closed companies stay hidden until the user ticks "Show closed". Search
        /// re-reads it from the checkbox on every run.
        /// </summary>
        private bool excludeClosedCompanies = false;
        /// <summary>
        /// Set before the form loads to run a search straight away in SearchCompany_Load.
        /// </summary>
        public string SearchText = null;
        private System.ComponentModel.IContainer components = null;
        private static readonly List<int> zenranixGroup = new List<int> { 1, 71, 74 };

        public SearchCompany()
        {
            InitializeComponent();
            // Registers the grid with the base form, which the double-click handler relies on
            // through CurrentRow.
            CurrentGrid = DataGridView1;
            WlOperatorId = Helper.loginResult.System.WLOperatorId;
            // Only users of the operators in zenranixGroup with GlobalSearch access drop the
            // operator filter. WlOperatorId 0 then means "all operators" everywhere below.
            if (zenranixGroup.Contains(Helper.loginResult.System.WLOperatorId) && UserAccessLevel.FindById(Helper.loginResult.UserLogin.AccessLevelID).GlobalSearch)
            {
                WlOperatorId = 0;
            }
            // FindById returns null for an id it does not know, so the login's access level must
            // exist in AccessLevels.
            isAllCompanies = UserAccessLevel.FindById(Helper.loginResult.UserLogin.AccessLevelID).AllCompanies;

            if (isAllCompanies)
            {
                showFilterClosedCheck = true;
            }

            excludeClosedCompanies = true;
            radCheckBoxShowClosed.Checked = !excludeClosedCompanies;
            radCheckBoxShowClosed.Visible = showFilterClosedCheck;

            // Ticked and visible only for users allowed to search all companies. Other users
            // always search with false.
            radCheckBoxAllCompanies.Checked = isAllCompanies;
            radCheckBoxAllCompanies.Visible = isAllCompanies;

            TopMost = true;
        }

        public override bool HasChanges
        {
            // The search window never reports unsaved changes.
            get { return false; }
            set { base.HasChanges = value; }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void Search()
        {
            // An empty box clears the grid instead of querying.
            if (txtSearch.Text.Length > 0)
            {
                try
                {
                    ShowWaitForm();
                    string SearchValue = txtSearch.Text;
                    int LoginId = Helper.loginResult.UserLogin.ID;
                    // Read at each search, since ticking "Show closed" does not itself rerun the
                    // search.
                    excludeClosedCompanies = !radCheckBoxShowClosed.Checked;
                    DataGridView1.DataSource = PerformSearch(SearchValue, LoginId, radCheckBoxAllCompanies.Checked, WlOperatorId, excludeClosedCompanies, Helper.CurrentCompany);
                    // Sorting by "Table", which names the kind of hit, keeps hits of one kind
                    // together.
                    DataGridView1.Sort(DataGridView1.Columns["Table"], System.ComponentModel.ListSortDirection.Ascending);
                    Helper.HideColumns(DataGridView1, new[]{"ProgramId" });

                    if (WlOperatorId == 0)
                    {
                        // In a global search PerformSearch has added operator names, so the id
                        // column is hidden.
                        DataGridView1.Columns["WLOperatorId"].Visible = false;
                    }
                    Helper.AutoResizeGrid(DataGridView1);

                    TranslateNow();
                }
                finally
                {
                    HideWaitForm();
                }
            }
            else
            {
                DataGridView1.DataSource = null;
            }
            
        }

        private static Dictionary<int, string> wloperators = null;

        private DataTable PerformSearch(string SearchValue, int LoginId, bool IsAllCompanies, int WLOperatorId, bool ExcludeClosedCompanies, int selectedCompanyID)
        {
            // Positional call: the six parameter names come first, then the six values in the same
            // order.
            var result = MDIMain.GetDataTable("EXEC [dbo].[searchCompanyGloballyToggleClosedWithCompanyID] @Search, @loginid, @allcompanies, @operatorid, @ExcludeClosedCompanies, @SelectedCompanyID", "@Search", "@loginid", "@allcompanies", "@operatorid", "@ExcludeClosedCompanies", "@SelectedCompanyID", SearchValue, LoginId, IsAllCompanies, WLOperatorId, ExcludeClosedCompanies, selectedCompanyID);

            if (WlOperatorId == 0)
            {
                // Operator names are cached in a static dictionary that is loaded once and shared
                // by every instance of this form.
                if (wloperators == null)
                {
                    wloperators = MDIMain.GetDataTable("Select ID, Name from WLOperators with (nolock) ").Rows.Cast<DataRow>().ToDictionary(t => (int)t["ID"], v => v["Name"].ToString());
                }
            
                // The procedure's WLOperator column holds ids. It is renamed to WLOperatorID, and
                // a new text column WLOperator at position 1 receives the names. DataTable matches
                // column names without regard to case, so "WLOperatorId" elsewhere refers to this
                // same column.
                result.Columns["WLOperator"].ColumnName = "WLOperatorID";
                result.Columns.Add("WLOperator");
                result.Columns["WLOperator"].SetOrdinal(1);
                foreach (DataRow row in result.Rows)
                {
                    try
                    {
                        // If the id is missing from the dictionary or is not an int, the exception
                        // is swallowed and the name cell stays empty.
                        row["WLOperator"] = wloperators[(int)row["WLOperatorId"]];
                    }
                    catch (Exception) 
                    {
                    }
                    
                }
            }
            else
            {
                // With an operator filter, the operator column is dropped from the results.
                result.Columns.Remove("WLOperator");
            }
            return result;
        }

        private void SearchCompany_Load(object sender, EventArgs e)
        {
            try
            {
                ShowWaitForm();
                TranslateNow();
                // A preset SearchText fills the box and runs the search as if the button had been
                // clicked.
                if (!string.IsNullOrWhiteSpace(SearchText))
                {
                    txtSearch.Text = SearchText;
                    btnSearch_Click(null, null);
                }
            }
            finally
            {
                HideWaitForm();
            }

            // The window is centred after the initial search has run.
            base.CenterToScreen();
        }

        private void DataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                ShowWaitForm();
                // With an operator filter, any row opens. In a global search, only rows of the
                // user's own operator open; other rows are ignored.
                if (CurrentRow != null && (WlOperatorId != 0 || (int)CurrentRow["WLOperatorId"] == Helper.loginResult.System.WLOperatorId))
                {
                    // The company is switched first, so the form or program opens in that
                    // company's context.
                    Helper.ChangeCompany((int)CurrentRow["Id"]);
                
                    // OpenForm returns false when it could not open a detail form, and the program
                    // list is tried instead.
                    bool isOpenForm = OpenForm(CurrentRow);
                    if (!isOpenForm)
                    {
                        OpenProgram(CurrentRow);
                    }
                }
            }
            finally
            {
                HideWaitForm();
            }
        }

        /// <summary>
        /// Opens the task detail form for a task id. Ids of 0 or less do nothing.
        /// </summary>
        public static void OpenTask(int taskid)
        {
            if (taskid <= 0)
            {

            }
            else
            {
                Form form = RadMain.Instance;
                // When called off the UI thread, the method re-posts itself to the main window's
                // thread and returns.
                if (form.InvokeRequired)
                {
                    form.BeginInvoke(new Action<int>(OpenTask), taskid);
                }
                else
                {
                    var taskDetailProgram = Helper.GetProgram("frmradtaskdetail"); 
                    // The join limits the lookup to tasks whose company belongs to the login's
                    // operator. A task of another operator is therefore reported as not found.
                    var dt = MDIMain.GetDataTable("select t.company from tasks t with (nolock)  inner join companies c with (nolock) on c.Id = t.company and c.WlOperatorId = @operatorid  where t.Id = @taskid", "@operatorid", "@taskid", Helper.loginResult.System.WLOperatorId, taskid);
                    if (dt.Rows.Count > 0)
                    {
                        Helper.CheckCompanyExist((int)dt.Rows[0]["company"]);
                        var frmRadTaskDetail = new frmRadTaskDetail();
                        frmRadTaskDetail.SelectedRowId = taskid;
                        frmRadTaskDetail.Program = taskDetailProgram;
                        RadMain.Instance.OpenForm(taskDetailProgram, frmRadTaskDetail);
                        // A minimised main window would hide the new form, so that form is made
                        // the active window explicitly.
                        if (RadMain.Instance.WindowState == FormWindowState.Minimized)
                        {
                            Helper.MakeActiveWindow(frmRadTaskDetail);
                        }
                    }
                    else
                    {
                        // No new message is shown while a RadMessageBox is already visible, so
                        // repeated calls do not stack dialogs.
                        if (!MessageBox.Instance.Visible)
                            MessageBox.Show(Translations.Translation.GetTranslation("Task not found"), Translations.Translation.GetTranslation("Task") + $": {taskid}", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                }
            }

        }

        /// <summary>
        /// Opens the program that matches a search hit. For some hits it opens an order or a task
        /// directly and closes this window instead.
        /// </summary>
        private void OpenProgram(DataRow dataRow)
        {
            if (dataRow != null)
            {
                WebOrderModel.MyjalvoTraSystem program = null;
                if (dataRow.Table.Columns.Contains("ProgramID") && !dataRow.IsNull("ProgramID"))
                {
                    // Looks up ProgramID among the login's programs. program stays null if none
                    // has that id.
                    program = Helper.loginResult.jalvoTras.FirstOrDefault(p => p.ID == dataRow.Field<int>("ProgramID"));
                }

                // For program 40 contract, agreement or unique-id hits, a value made only of
                // digits is treated as an order number. Other values, for example "12A", open
                // the program list.
                if (dataRow.Field<int?>("ProgramID") == 40 && (dataRow.Field<string>("Table") == "Contract Number" || dataRow.Field<string>("Table") == "AgreementNumber Number" || dataRow.Field<string>("Table") == "UniqueID"))
                {
                    var searchdata = dataRow.Field<string>("Data");
                    if (!string.IsNullOrWhiteSpace(searchdata))
                     { 
                        // Empty or blank text is excluded above, so an all-digits result here
                        // means at least one digit.
                        var shouldBeTask = searchdata.All(x => char.IsDigit(x));
                        // is a task
                        if (shouldBeTask)
                        {
                            this.Close();
                            RadMain.OpenFormHandler.OpenOrder(Convert.ToInt32(searchdata));
                            return;
                        }
                    }
                }
                if (program == null)
                {
                    // program not found by id, try to search by tablename
                    var tablepart = dataRow.Field<string>("Table").Split(' ').ToList();
                    if (tablepart.Count > 0)
                    {
                        string tableName = tablepart[0];
                        program = Helper.loginResult.jalvoTras.FirstOrDefault(p => p.SQLName.IsEquals(tableName));
                    }
                }

                if (program != null)
                {
                    // Handles program 91 hits whose Data carries a task id. For example, "TaskId:
                    // 123 Some text" loses the prefix and trims to "123 Some text", is cut at the
                    // first space to "123", and being all digits opens task 123.
                    if (dataRow.Field<int?>("ProgramID") == 91)
                    {
                        var searchdata = dataRow.Field<string>("Data");
                        if (searchdata.Contains("TaskId:"))
                        {
                            searchdata = searchdata.Replace("TaskId:", "").Trim();
                            int spaceIndex = searchdata.IndexOf(" ");
                            if (spaceIndex >= 0)
                                searchdata = searchdata.Substring(0, spaceIndex);

                            if (!string.IsNullOrWhiteSpace(searchdata))
                            {
                                var shouldBeTask = searchdata.All(x => char.IsDigit(x));

                                // is a task
                                if (shouldBeTask)
                                {
                                    this.Close();
                                    OpenTask(Convert.ToInt32(searchdata));
                                    return;
                                }
                            }

                        }

                    }

                    // Opens the program list, hands it the search text and closes this window. cps
                    // is read after OpenProgram, so it is the program just opened.
                    RadMain.Instance.ClearSearchInCompaniesTextBox();
                    RadMain.Instance.OpenProgram(program.MenuName);
                    RadMain.Instance.SearchText = txtSearch.Text;

                    Rad3Program cps = RadMain.Instance.Currentprogram;
                    cps.Search = txtSearch.Text;
                    this.Close();
                    // If the program's table editor loads later, this callback refreshes it once
                    // it has loaded.
                    cps.OnRadTableEditLoaded = () =>
                     {
                         if (cps != null && cps.MdiChild != null)
                         {
                             cps.MdiChild.OnRefresh();
                         }
                     };

                    // If the list already exists, it is filtered by the search text straight away.
                    if (cps != null && cps.MdiChild != null)
                    {
                        cps.MdiChild.OnRefreshBySearchBox(cps.Search);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the detail form for the hit's program and table row. It needs non-null ProgramID
        /// and TableRowID values and a matching program for the login; otherwise it returns false
        /// and opens nothing.
        /// </summary>
        private bool OpenForm(DataRow row)
        {
            bool successfull = false;
            bool isProgramFound = row != null && row.Table.Columns.Contains("ProgramID") && !row.IsNull("ProgramID");
            bool isSelectedRowFound = row != null && row.Table.Columns.Contains("TableRowID") && !row.IsNull("TableRowID");

            if (isProgramFound && isSelectedRowFound)
            {
                int selectedRowId = (int)row["TableRowID"];
                string tableName = row["Table"].ToString();
                int programId = (int)row["ProgramID"];

                var program = Helper.loginResult.jalvoTras.FirstOrDefault(p => p.ID == programId);
                if (program != null)
                {
                    successfull = true;
                    mdiChild form = FormLoader.CreateForm(program,
                        GetOpenFormName(program), (selectedRowId));

                    form.SelectedRow = row;
                    form.SelectedRowId = selectedRowId;
                    form.Program = program;

                    AttachedFileId attachedFileId = null;
                    // The attached-file record is carried across only when the attachment panel
                    // shows the same record id as the selected row.
                    if (RadMain.Instance.attachedFileHost1.CurrentRecordId.Id == form.SelectedRowId)
                    {
                        attachedFileId = RadMain.Instance.attachedFileHost1.CurrentRecordId.CopyForProgram();
                    }
                    this.Close();
                    RadMain.Instance.OpenForm(program, form, GetDocTarget(), attachedFileId);
                }
            }
            return successfull;
        }

        /// <summary>
        /// Fills in a form name by MenuName when FormName is blank, then swaps some names for their
        /// detail forms; for example, "frmOrder" becomes "RFrmOrder". The result may still be blank
        /// if no rule matches.
        /// </summary>
        private string GetOpenFormName(MyjalvoTraSystem program)
        {
            string formName = program.FormName;
            if (string.IsNullOrWhiteSpace(formName))
            {
                if (program.MenuName.Equals("Company")) formName = "frmCompany";
                else if (program.MenuName.IsEquals("Company Setup")) formName = "frmCompanySetup";
                else if (program.MenuName.Equals("Employees")) formName = "frmEmployee";
            }

            if (!string.IsNullOrWhiteSpace(formName))
            {
                if (formName == "frmRadTaskDetailNew")
                {
                    formName = "frmRadTaskDetail";
                }
                else if (formName == "frmOrderTasks")
                {
                    formName = "frmRadOrderTaskDetail";
                }
                else if (formName == "frmPortings")
                {
                    formName = "frmPortingDetail";
                }
                else if (formName == "frmOrder")
                {
                    formName = "RFrmOrder";
                }
            }
            return formName;
        }

        private void radCheckBoxAllCompanies_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Ticking or unticking "Search all companies" reruns the search at once.
            Search();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The search button is the AcceptButton, so pressing Enter in the text
        /// box runs a search.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchCompany));
            this.DataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnSearch = new Telerik.WinControls.UI.RadButton();
            this.txtSearch = new Telerik.WinControls.UI.RadTextBox();
            this.radCheckBoxShowClosed = new Telerik.WinControls.UI.RadCheckBox();
            this.radCheckBoxAllCompanies = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxShowClosed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxAllCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // DataGridView1
            // 
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.AllowUserToOrderColumns = true;
            this.DataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DataGridView1.Location = new System.Drawing.Point(12, 40);
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.Size = new System.Drawing.Size(868, 518);
            this.DataGridView1.TabIndex = 2;
            this.DataGridView1.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellContentDoubleClick);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(805, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 24);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(12, 12);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(559, 20);
            this.txtSearch.TabIndex = 0;
            // 
            // radCheckBoxShowClosed
            // 
            this.radCheckBoxShowClosed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radCheckBoxShowClosed.Location = new System.Drawing.Point(716, 13);
            this.radCheckBoxShowClosed.Name = "radCheckBoxShowClosed";
            this.radCheckBoxShowClosed.Size = new System.Drawing.Size(83, 18);
            this.radCheckBoxShowClosed.TabIndex = 14;
            this.radCheckBoxShowClosed.Text = "Show closed";
            // 
            // radCheckBoxAllCompanies
            // 
            this.radCheckBoxAllCompanies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radCheckBoxAllCompanies.Location = new System.Drawing.Point(577, 13);
            this.radCheckBoxAllCompanies.Name = "radCheckBoxAllCompanies";
            this.radCheckBoxAllCompanies.Size = new System.Drawing.Size(125, 18);
            this.radCheckBoxAllCompanies.TabIndex = 15;
            this.radCheckBoxAllCompanies.Text = "Search all companies";
            this.radCheckBoxAllCompanies.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radCheckBoxAllCompanies_ToggleStateChanged);
            // 
            // SearchCompany
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 570);
            this.Controls.Add(this.radCheckBoxAllCompanies);
            this.Controls.Add(this.radCheckBoxShowClosed);
            this.Controls.Add(this.DataGridView1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 150);
            this.Name = "SearchCompany";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Find in Customers";
            this.Load += new System.EventHandler(this.SearchCompany_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.txtSearch, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.DataGridView1, 0);
            this.Controls.SetChildIndex(this.radCheckBoxShowClosed, 0);
            this.Controls.SetChildIndex(this.radCheckBoxAllCompanies, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxShowClosed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxAllCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
