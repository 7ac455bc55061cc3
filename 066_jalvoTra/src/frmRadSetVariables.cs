/*
 * Edits one SetVariables database row in an MDI child form. On load it reads the row by
 * SelectedRowId through MDIMain.GetDataset and copies its columns into the text boxes. It then
 * asks the company anonymous-calls client whether anonymous inbound calls are enabled for the
 * current company. When saving with that flag set, a value containing ${PAI} must match a
 * FILTER/SHA1 expression and is cut down to that match; otherwise the pattern label shows the
 * expected form and nothing is saved. SaveData writes the boxes into the loaded row, or a new one,
 * sends the dataset to MDIMain.SaveDataSet, and then the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Telerik.WinControls.UI;

namespace jalvoTra
{

    public class frmRadSetVariables : mdiChild
    {
        /// <summary>
        /// Holds the SetVariables table loaded by StartDataThread and is replaced by whatever
        /// SaveDataSet returns, so SaveData needs the load to have run first.
        /// </summary>
        DataSet ds;

        #region Controls
        private global::ApiClients.CompanyServiceAPI.ICompanyAnonymousCallsClient companyAnonymousCallsClient;

        private RadLabel radLblExtension;
        private RadLabel radLblName;
        private RadLabel radLblValue;
        private RadTextBox radTxtExtension;
        private RadTextBox radTxtName;
        private RadLabel radLblContentHolder;
        private RadTextBoxControl radTxtValue;
        private RadTextBoxControl radTextBoxControl2;
        private RadTextBoxControl radTxtContentHolder;
        private RadLabel radLblGoToExtension;
        private RadTextBoxControl radTextBoxControl4;
        private RadLabel radLblLastEdit;
        private RadTextBoxControl radTextBoxControl5;
        private RadLabel radLblLastEditUser;
        private RadTextBoxControl radTextBoxControl6;
        private RadLabel radLblCreated;
        private RadLabel radLabel9;
        private RadTextBoxControl radTextBoxControl8;
        private RadTextBoxControl radTextBoxControl7;
        private RadLabel radLblCreatedUser;
        private RadTextBoxControl radTextBoxControl9;
        private RadTextBox radTxtGoToExtension;
        private RadTextBox radTxtLastEdit;
        private RadTextBox radTxtLastEditUser;
        private RadTextBox radTxtCreated;
        private RadTextBox radTxtCreatedUser;
        private RadButton radBtnSave;
        private RadLabel radLblPattern;

        /// <summary>
        /// Stays false unless the lookup succeeds with non-null data; while false, saving skips the
        /// pattern check entirely.
        /// </summary>
        private bool anonymousCalls = false;

        #endregion

        public bool ChangeCompany = true;
        /// <summary>
        /// Set to true by SaveData once a row has been written.
        /// </summary>
        private bool refreshMainWindow = false;

        public frmRadSetVariables()
        {
            InitializeComponent();
            // Runs alongside the designer-wired frmRadSetVariables_Load, which does nothing.
            this.Load += frmSetVariables_Load;
            this.companyAnonymousCallsClient = IOC.diContainer.Resolve<global::ApiClients.CompanyServiceAPI.ICompanyAnonymousCallsClient>();
        }


        private async void frmSetVariables_Load(object sender, EventArgs e)
        {
            try
            {
                // The row is bound before the remote call, so the fields fill even if the lookup
                // fails; an exception from either step is logged and swallowed, leaving
                // anonymousCalls false.
                await StartDataThread();
                var response = await this.companyAnonymousCallsClient.GetCompanyAnonymousCalls(Helper.company.Id);

                if (response.Success)
                {
                    if(response.Data != null)
                    {
                        anonymousCalls = response.Data.AnonymousInboundCalls;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Error(ex, "Error in frmSetVariables_Load");
            }
            finally
            {
            }
        }

        private async Task StartDataThread()
        {

            List<string> tableNames = new List<string>() {"SetVariables"};
            List<string> sqls = new List<string>() {"SELECT * FROM SetVariables WITH (NOLOCK) WHERE ID=@Id"};
            // Parameters go as a flat name/value array, here "@Id" followed by its value.
            ds = MDIMain.GetDataset(tableNames.ToArray(), sqls.ToArray(), new object[] { "@Id", SelectedRowId});
            await BindData();
        }

        private async Task BindData()
        {

            // With SelectedRowId 0 nothing is bound and the boxes stay empty, giving a new record;
            // otherwise Rows[0] assumes the query returned a row.
            if (SelectedRowId != 0)
            {
                DataRow setVariablesRow = ds.Tables["SetVariables"].Rows[0];
                SelectedRow = setVariablesRow;
                SelectedRowId = (int)ds.Tables["SetVariables"].Rows[0]["Id"];

                radTxtExtension.Text = setVariablesRow["Extension"].ToString();
                radTxtName.Text = setVariablesRow["Name"].ToString();
                radTxtValue.Text = setVariablesRow["Value"].ToString();
                radTxtContentHolder.Text = setVariablesRow["ContentHolder"].ToString();
                radTxtGoToExtension.Text = setVariablesRow["GoToExtension"].ToString();
                radTxtLastEdit.Text = setVariablesRow["LastEdit"].ToString();
                radTxtLastEditUser.Text = setVariablesRow["LastEditUser"].ToString();
                radTxtCreatedUser.Text = setVariablesRow["CreatedUser"].ToString();
                radTxtCreated.Text = setVariablesRow["Created"].ToString();
            }
        }

        private void radBtnSave_Click(object sender, EventArgs e)
        {
            // Contains is case-sensitive, so a lowercase ${pai} bypasses the check.
            if (anonymousCalls && radTxtValue.Text.Contains("${PAI}"))
            {
                // Requires one or more letters or digits after ${PAI}, with no spaces. Example:
                // "${FILTER(a-f,${SHA1(${PAI}Key1)})}" matches, but "${FILTER(a-f,${SHA1(${PAI}
                // Key1)})}" does not.
                var pattern = @"(\$\{FILTER\(a\-f,\$\{SHA1\(\$\{PAI\}[a-zA-Z0-9]+\)\}\)\})";

                var match = System.Text.RegularExpressions.Regex.Match(radTxtValue.Text, pattern);

                if (!match.Success)
                {
                    radLblPattern.Text = "Does not match pattern ${FILTER(a-f,${SHA1(${PAI} Value )})}";
                    return;
                }

                // Keeps only the first match. For example, "x ${FILTER(a-f,${SHA1(${PAI}Key1)})}
                // y" is saved without the "x " and " y".
                radTxtValue.Text = match.Value;
            }

            SaveData();
            this.Close();
        }

        private void SaveData()
        {
            DataTable dt = ds.Tables["SetVariables"];
            DataRow dr;
            // An empty table means a new record, so only then are Company, Created and CreatedUser
            // stamped.
            if (dt.Rows.Count > 0)
            {
                dr = dt.Rows[0];
            }
            else
            {
                dr = dt.NewRow();
                dr["Company"] = Helper.company.Id;
                dr["Created"] = DateTime.UtcNow;
                dr["CreatedUser"] = Helper.Username;
            }

            dr["Extension"] = this.radTxtExtension.Text;
            dr["Name"] =  this.radTxtName.Text;
            dr["Value"] = this.radTxtValue.Text;
            dr["ContentHolder"] = this.radTxtContentHolder.Text;
            dr["GoToExtension"] = this.radTxtGoToExtension.Text;
            dr["LastEdit"] = DateTime.UtcNow;
            dr["LastEditUser"] = Helper.Username;
            // A row from NewRow stays detached until it is added, while a loaded row is already in
            // the table and adding it again would throw.
            if (dr.RowState == DataRowState.Detached)
                dt.Rows.Add(dr);
            this.refreshMainWindow = true;

            // The returned dataset replaces ds.
            ds = MDIMain.SaveDataSet(Program.ID, ds);

        }

        private void frmRadSetVariables_Load(object sender, EventArgs e)
        {

        }

        #region Windows Forms Designer generated code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The LastEdit, LastEditUser, Created and CreatedUser boxes are read-only because SaveData
        /// stamps those columns itself; radLblPattern starts empty and gets text only when a save
        /// is refused.
        /// </summary>
        private void InitializeComponent()
        {
            this.radLblExtension = new Telerik.WinControls.UI.RadLabel();
            this.radLblName = new Telerik.WinControls.UI.RadLabel();
            this.radLblValue = new Telerik.WinControls.UI.RadLabel();
            this.radTxtExtension = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtName = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtValue = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblContentHolder = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl2 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radTxtContentHolder = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblGoToExtension = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl4 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblLastEdit = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl5 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblLastEditUser = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl6 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblCreated = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl8 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radTextBoxControl7 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLblCreatedUser = new Telerik.WinControls.UI.RadLabel();
            this.radTextBoxControl9 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radTxtGoToExtension = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtLastEdit = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtLastEditUser = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtCreated = new Telerik.WinControls.UI.RadTextBox();
            this.radTxtCreatedUser = new Telerik.WinControls.UI.RadTextBox();
            this.radBtnSave = new Telerik.WinControls.UI.RadButton();
            this.radLblPattern = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblContentHolder)).BeginInit();
            this.radLblContentHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtContentHolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblGoToExtension)).BeginInit();
            this.radLblGoToExtension.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblLastEdit)).BeginInit();
            this.radLblLastEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblLastEditUser)).BeginInit();
            this.radLblLastEditUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblCreated)).BeginInit();
            this.radLblCreated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            this.radLabel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblCreatedUser)).BeginInit();
            this.radLblCreatedUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtGoToExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblPattern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 278);
            this.radStatusStrip1.Size = new System.Drawing.Size(483, 26);
            // 
            // radLblExtension
            // 
            this.radLblExtension.Location = new System.Drawing.Point(12, 12);
            this.radLblExtension.Name = "radLblExtension";
            this.radLblExtension.Size = new System.Drawing.Size(74, 18);
            this.radLblExtension.TabIndex = 0;
            this.radLblExtension.Text = "Lokalnummer";
            // 
            // radLblName
            // 
            this.radLblName.Location = new System.Drawing.Point(12, 36);
            this.radLblName.Name = "radLblName";
            this.radLblName.Size = new System.Drawing.Size(32, 18);
            this.radLblName.TabIndex = 1;
            this.radLblName.Text = "Navn";
            // 
            // radLblValue
            // 
            this.radLblValue.Location = new System.Drawing.Point(12, 60);
            this.radLblValue.Name = "radLblValue";
            this.radLblValue.Size = new System.Drawing.Size(36, 18);
            this.radLblValue.TabIndex = 2;
            this.radLblValue.Text = "Værdi";
            // 
            // radTxtExtension
            // 
            this.radTxtExtension.Location = new System.Drawing.Point(120, 12);
            this.radTxtExtension.Name = "radTxtExtension";
            this.radTxtExtension.Size = new System.Drawing.Size(100, 20);
            this.radTxtExtension.TabIndex = 3;
            // 
            // radTxtName
            // 
            this.radTxtName.Location = new System.Drawing.Point(120, 38);
            this.radTxtName.Name = "radTxtName";
            this.radTxtName.Size = new System.Drawing.Size(100, 20);
            this.radTxtName.TabIndex = 4;
            // 
            // radTxtValue
            // 
            this.radTxtValue.Location = new System.Drawing.Point(12, 84);
            this.radTxtValue.Name = "radTxtValue";
            this.radTxtValue.Size = new System.Drawing.Size(208, 22);
            this.radTxtValue.TabIndex = 5;
            // 
            // radLblContentHolder
            // 
            this.radLblContentHolder.Controls.Add(this.radTextBoxControl2);
            this.radLblContentHolder.Location = new System.Drawing.Point(12, 112);
            this.radLblContentHolder.Name = "radLblContentHolder";
            this.radLblContentHolder.Size = new System.Drawing.Size(80, 18);
            this.radLblContentHolder.TabIndex = 6;
            this.radLblContentHolder.Text = "ContentHolder";
            // 
            // radTextBoxControl2
            // 
            this.radTextBoxControl2.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl2.Name = "radTextBoxControl2";
            this.radTextBoxControl2.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl2.TabIndex = 7;
            // 
            // radTxtContentHolder
            // 
            this.radTxtContentHolder.Location = new System.Drawing.Point(12, 136);
            this.radTxtContentHolder.Name = "radTxtContentHolder";
            this.radTxtContentHolder.Size = new System.Drawing.Size(208, 22);
            this.radTxtContentHolder.TabIndex = 7;
            // 
            // radLblGoToExtension
            // 
            this.radLblGoToExtension.Controls.Add(this.radTextBoxControl4);
            this.radLblGoToExtension.Location = new System.Drawing.Point(12, 164);
            this.radLblGoToExtension.Name = "radLblGoToExtension";
            this.radLblGoToExtension.Size = new System.Drawing.Size(101, 18);
            this.radLblGoToExtension.TabIndex = 8;
            this.radLblGoToExtension.Text = "Gå til lokalnummer";
            // 
            // radTextBoxControl4
            // 
            this.radTextBoxControl4.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl4.Name = "radTextBoxControl4";
            this.radTextBoxControl4.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl4.TabIndex = 7;
            // 
            // radLblLastEdit
            // 
            this.radLblLastEdit.Controls.Add(this.radTextBoxControl5);
            this.radLblLastEdit.Location = new System.Drawing.Point(12, 191);
            this.radLblLastEdit.Name = "radLblLastEdit";
            this.radLblLastEdit.Size = new System.Drawing.Size(84, 18);
            this.radLblLastEdit.TabIndex = 9;
            this.radLblLastEdit.Text = "Sidste editering";
            // 
            // radTextBoxControl5
            // 
            this.radTextBoxControl5.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl5.Name = "radTextBoxControl5";
            this.radTextBoxControl5.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl5.TabIndex = 7;
            // 
            // radLblLastEditUser
            // 
            this.radLblLastEditUser.Controls.Add(this.radTextBoxControl6);
            this.radLblLastEditUser.Location = new System.Drawing.Point(12, 218);
            this.radLblLastEditUser.Name = "radLblLastEditUser";
            this.radLblLastEditUser.Size = new System.Drawing.Size(90, 18);
            this.radLblLastEditUser.TabIndex = 10;
            this.radLblLastEditUser.Text = "Sidste editeret af";
            // 
            // radTextBoxControl6
            // 
            this.radTextBoxControl6.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl6.Name = "radTextBoxControl6";
            this.radTextBoxControl6.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl6.TabIndex = 7;
            // 
            // radLblCreated
            // 
            this.radLblCreated.Controls.Add(this.radLabel9);
            this.radLblCreated.Controls.Add(this.radTextBoxControl7);
            this.radLblCreated.Location = new System.Drawing.Point(12, 243);
            this.radLblCreated.Name = "radLblCreated";
            this.radLblCreated.Size = new System.Drawing.Size(49, 18);
            this.radLblCreated.TabIndex = 11;
            this.radLblCreated.Text = "Oprettet";
            // 
            // radLabel9
            // 
            this.radLabel9.Controls.Add(this.radTextBoxControl8);
            this.radLabel9.Location = new System.Drawing.Point(0, 24);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(80, 18);
            this.radLabel9.TabIndex = 12;
            this.radLabel9.Text = "ContentHolder";
            // 
            // radTextBoxControl8
            // 
            this.radTextBoxControl8.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl8.Name = "radTextBoxControl8";
            this.radTextBoxControl8.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl8.TabIndex = 7;
            // 
            // radTextBoxControl7
            // 
            this.radTextBoxControl7.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl7.Name = "radTextBoxControl7";
            this.radTextBoxControl7.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl7.TabIndex = 7;
            // 
            // radLblCreatedUser
            // 
            this.radLblCreatedUser.Controls.Add(this.radTextBoxControl9);
            this.radLblCreatedUser.Location = new System.Drawing.Point(12, 271);
            this.radLblCreatedUser.Name = "radLblCreatedUser";
            this.radLblCreatedUser.Size = new System.Drawing.Size(61, 18);
            this.radLblCreatedUser.TabIndex = 12;
            this.radLblCreatedUser.Text = "Oprettet af";
            // 
            // radTextBoxControl9
            // 
            this.radTextBoxControl9.Location = new System.Drawing.Point(0, 24);
            this.radTextBoxControl9.Name = "radTextBoxControl9";
            this.radTextBoxControl9.Size = new System.Drawing.Size(196, 22);
            this.radTextBoxControl9.TabIndex = 7;
            // 
            // radTxtGoToExtension
            // 
            this.radTxtGoToExtension.Location = new System.Drawing.Point(120, 162);
            this.radTxtGoToExtension.Name = "radTxtGoToExtension";
            this.radTxtGoToExtension.Size = new System.Drawing.Size(100, 20);
            this.radTxtGoToExtension.TabIndex = 13;
            // 
            // radTxtLastEdit
            // 
            this.radTxtLastEdit.Location = new System.Drawing.Point(120, 189);
            this.radTxtLastEdit.Name = "radTxtLastEdit";
            this.radTxtLastEdit.ReadOnly = true;
            this.radTxtLastEdit.Size = new System.Drawing.Size(100, 20);
            this.radTxtLastEdit.TabIndex = 5;
            // 
            // radTxtLastEditUser
            // 
            this.radTxtLastEditUser.Location = new System.Drawing.Point(120, 216);
            this.radTxtLastEditUser.Name = "radTxtLastEditUser";
            this.radTxtLastEditUser.ReadOnly = true;
            this.radTxtLastEditUser.Size = new System.Drawing.Size(100, 20);
            this.radTxtLastEditUser.TabIndex = 5;
            // 
            // radTxtCreated
            // 
            this.radTxtCreated.Location = new System.Drawing.Point(120, 241);
            this.radTxtCreated.Name = "radTxtCreated";
            this.radTxtCreated.ReadOnly = true;
            this.radTxtCreated.Size = new System.Drawing.Size(100, 20);
            this.radTxtCreated.TabIndex = 14;
            // 
            // radTxtCreatedUser
            // 
            this.radTxtCreatedUser.Location = new System.Drawing.Point(120, 268);
            this.radTxtCreatedUser.Name = "radTxtCreatedUser";
            this.radTxtCreatedUser.ReadOnly = true;
            this.radTxtCreatedUser.Size = new System.Drawing.Size(100, 20);
            this.radTxtCreatedUser.TabIndex = 5;
            // 
            // radBtnSave
            // 
            this.radBtnSave.Location = new System.Drawing.Point(12, 309);
            this.radBtnSave.Name = "radBtnSave";
            this.radBtnSave.Size = new System.Drawing.Size(110, 24);
            this.radBtnSave.TabIndex = 15;
            this.radBtnSave.Text = "Save";
            this.radBtnSave.Click += new System.EventHandler(this.radBtnSave_Click);
            // 
            // radLblPattern
            // 
            this.radLblPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.radLblPattern.ForeColor = System.Drawing.Color.Red;
            this.radLblPattern.Location = new System.Drawing.Point(54, 60);
            this.radLblPattern.Name = "radLblPattern";
            this.radLblPattern.Size = new System.Drawing.Size(2, 2);
            this.radLblPattern.TabIndex = 3;
            // 
            // frmRadSetVariables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.radLblPattern);
            this.Controls.Add(this.radBtnSave);
            this.Controls.Add(this.radTxtCreatedUser);
            this.Controls.Add(this.radTxtCreated);
            this.Controls.Add(this.radTxtLastEditUser);
            this.Controls.Add(this.radTxtLastEdit);
            this.Controls.Add(this.radTxtGoToExtension);
            this.Controls.Add(this.radLblCreatedUser);
            this.Controls.Add(this.radLblCreated);
            this.Controls.Add(this.radLblLastEditUser);
            this.Controls.Add(this.radLblLastEdit);
            this.Controls.Add(this.radLblGoToExtension);
            this.Controls.Add(this.radTxtContentHolder);
            this.Controls.Add(this.radLblContentHolder);
            this.Controls.Add(this.radTxtValue);
            this.Controls.Add(this.radTxtName);
            this.Controls.Add(this.radTxtExtension);
            this.Controls.Add(this.radLblValue);
            this.Controls.Add(this.radLblName);
            this.Controls.Add(this.radLblExtension);
            this.Name = "frmRadSetVariables";
            this.Text = "frmRadSetVariables";
            this.Load += new System.EventHandler(this.frmRadSetVariables_Load);
            this.Controls.SetChildIndex(this.radLblExtension, 0);
            this.Controls.SetChildIndex(this.radLblName, 0);
            this.Controls.SetChildIndex(this.radLblValue, 0);
            this.Controls.SetChildIndex(this.radTxtExtension, 0);
            this.Controls.SetChildIndex(this.radTxtName, 0);
            this.Controls.SetChildIndex(this.radTxtValue, 0);
            this.Controls.SetChildIndex(this.radLblContentHolder, 0);
            this.Controls.SetChildIndex(this.radTxtContentHolder, 0);
            this.Controls.SetChildIndex(this.radLblGoToExtension, 0);
            this.Controls.SetChildIndex(this.radLblLastEdit, 0);
            this.Controls.SetChildIndex(this.radLblLastEditUser, 0);
            this.Controls.SetChildIndex(this.radLblCreated, 0);
            this.Controls.SetChildIndex(this.radLblCreatedUser, 0);
            this.Controls.SetChildIndex(this.radTxtGoToExtension, 0);
            this.Controls.SetChildIndex(this.radTxtLastEdit, 0);
            this.Controls.SetChildIndex(this.radTxtLastEditUser, 0);
            this.Controls.SetChildIndex(this.radTxtCreated, 0);
            this.Controls.SetChildIndex(this.radTxtCreatedUser, 0);
            this.Controls.SetChildIndex(this.radBtnSave, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radLblPattern, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblContentHolder)).EndInit();
            this.radLblContentHolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtContentHolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblGoToExtension)).EndInit();
            this.radLblGoToExtension.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblLastEdit)).EndInit();
            this.radLblLastEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblLastEditUser)).EndInit();
            this.radLblLastEditUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblCreated)).EndInit();
            this.radLblCreated.ResumeLayout(false);
            this.radLblCreated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            this.radLabel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblCreatedUser)).EndInit();
            this.radLblCreatedUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTextBoxControl9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtGoToExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTxtCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblPattern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
