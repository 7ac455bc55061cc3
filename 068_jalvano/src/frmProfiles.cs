/*
 * Lets the user view and edit the limit rows of one profile in a grid, and creates that profile
 * first when the form opens without a selected row. On load, frmProfiles_Load either uses
 * SelectedRow or runs frmProfilesAddNew, saves a new Profiles row and re-reads it to get its ID.
 * It then wires the grid events, binds ProfileLimits rows for that profile and company, and turns
 * two ID columns into combos backed by dtServicesCodes and the in-memory dtActionTypes. OnSave
 * writes dtProfileLimits back through MDIMain.SaveDataTable unless the profile is closed, and the
 * close button stamps the profile closed and shuts the form.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvano.Properties;

namespace jalvano
{
    /// <summary>
    /// SelectedRow and SelectedRowId come from mdiChild; SelectedRow is used as a Profiles row and
    /// must carry ID, Name and Closed.
    /// </summary>
    public class frmProfiles : mdiChild
    {
        private RadLabel rlProfileLimits;
        private RadGridView rgvProfileLimits;
        /// <summary>
        /// Used only on the path that creates a new profile during load.
        /// </summary>
        private DataTable dtProfiles = null;
        /// <summary>
        /// Data source of the grid; OnSave replaces it with the table returned by SaveDataTable and
        /// rebinds.
        /// </summary>
        private DataTable dtProfileLimits = null;
        private DataTable dtServicesCodes = null;
        /// <summary>
        /// Built in memory by loadActionTypes and shared by every row's action combo, so
        /// RgvProfileLimits_CellValidated changes what all rows are offered.
        /// </summary>
        private DataTable dtActionTypes = null;
        private RadButton rbCloseProfile;
        /// <summary>
        /// remindUserofEditRows comes from the registry; sessionReminded limits the editing
        /// reminder to one showing per form instance.
        /// </summary>
        bool remindUserofEditRows = true;
        bool sessionReminded = false;
        private IContainer components = null;

        //*************************** Window Methods **********************

        #region Window Methods
        public frmProfiles()
        {
            InitializeComponent();
            using (RegEdit reg = new RegEdit())
            {
                // Read once at construction, so a later change to the setting does not affect a
                // form that is already open.
                remindUserofEditRows = reg.RemindUserofEditingProfileRow;
            }
        }

        private void frmProfiles_Load(object sender, EventArgs e)
        {
            if (SelectedRow == null)
            {
                // TOP 0 returns an empty table with the Profiles schema, so NewRow gets the right
                // columns without loading any rows.
                dtProfiles = MDIMain.GetDataTable("SELECT TOP 0 ID, ProfileTypeID, CompanyID, Name, IsStandard, Closed, Created, CreatedUser, LastEdit, LastEditUser FROM Profiles (NOLOCK)");

                frmProfilesAddNew f = new frmProfilesAddNew();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    DataRow Row = dtProfiles.NewRow();
                    // Every profile created here gets ProfileTypeID 2 and the current company's
                    // id.
                    Row["ProfileTypeID"] = 2;
                    Row["CompanyID"] = Helper.company.Id;
                    Row["Name"] = f.rtbName.Text;
                    Row["IsStandard"] = f.rcbDefault.Checked;
                    Row["Created"] = DateTime.Now;
                    Row["CreatedUser"] = Helper.loginResult.UserLogin;
                    dtProfiles.Rows.Add(Row);
                    // The first row of the returned table must hold the database-assigned ID,
                    // because the next query reads it.
                    dtProfiles = MDIMain.SaveDataTable(dtProfiles);

                    // Re-reading by ID makes SelectedRow a full database row, including Closed and
                    // the edit columns used later.
                    dtProfiles = MDIMain.GetDataTable(string.Format("SELECT ID, ProfileTypeID, CompanyID, Name, IsStandard, Closed, Created, CreatedUser, LastEdit, LastEditUser FROM Profiles (NOLOCK) WHERE ID = {0}", dtProfiles.Rows[0]["ID"].ToString()));
                    SelectedRow = dtProfiles.Rows[0];
                }
                else
                {
                    // Close is posted with BeginInvoke so it runs after the Load handler returns;
                    // the return skips all grid setup.
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }
            Text = string.Format("Profile Limits ({0})", Helper.GetText(SelectedRow, "Name"));

            rbCloseProfile.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.PhoneConfigureProfileAdmin);
            rgvProfileLimits.AllowAddNewRow = true;
            // Rows cannot be deleted; admins retire them through the Closed column instead, and
            // loadProfileLimits then leaves them out.
            rgvProfileLimits.AllowDeleteRow = false;
            rgvProfileLimits.AllowEditRow = true;
            rgvProfileLimits.UserAddingRow += new GridViewRowCancelEventHandler(rgvProfileLimits_UserAddingRow);
            rgvProfileLimits.CommandCellClick += RgvProfileLimits_CommandCellClick;

            //Service Codes
            rgvProfileLimits.CellValidated += RgvProfileLimits_CellValidated;

            dtServicesCodes = MDIMain.GetDataTable("SELECT ID, ServiceCode from PBXCommon.dbo.ServiceCodes (NOLOCK)");
            // Grid columns exist only once the data source is bound, so this call must come before
            // MakeCombo and the column hiding below.
            loadProfileLimits();
            Helper.MakeCombo(rgvProfileLimits, dtServicesCodes, "GroupServiceCodeID", "ID", "ServiceCode", null, null);

            //Action Types
            loadActionTypes();

            Helper.MakeCombo(rgvProfileLimits, dtActionTypes, "ActionTypeID", "ID", "Value", null, null);
            rgvProfileLimits.Columns["ID"].IsVisible = false;
            rgvProfileLimits.Columns["ProfileID"].IsVisible = false;
            rgvProfileLimits.Columns["Created"].IsVisible = false;
            rgvProfileLimits.Columns["CreatedUser"].IsVisible = false;
            rgvProfileLimits.Columns["LastEdit"].IsVisible = false;
            rgvProfileLimits.Columns["LastEditUser"].IsVisible = false;
            rgvProfileLimits.Columns["HasLimitlessUsage"].IsVisible = false;
            rgvProfileLimits.Columns["OverflowPrice"].IsVisible = false;


            // Admins get Closed as a clickable command column handled by
            // RgvProfileLimits_CommandCellClick; other users do not see the column.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.PhoneConfigureProfileAdmin))
            {
                var passwordColumn = new GridViewCommandColumn();
                Helper.ReplaceColumnWithThis(rgvProfileLimits.MasterTemplate, "Closed", passwordColumn);
            }
            else
            {
                rgvProfileLimits.Columns["Closed"].IsVisible = false;
            }

            rgvProfileLimits.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            TranslateNow();
        }

        /// <summary>
        /// Runs after each cell edit and ties the SpeedDrop action (ID 8) to service code 30. A row
        /// that pairs action 8 with any other service code has its action cleared, and the method
        /// returns without touching the list. Otherwise a row with code 30 adds SpeedDrop back if
        /// it is missing, and a row with, say, code 12 deletes it. Because dtActionTypes is shared,
        /// the last validated row decides whether SpeedDrop is offered.
        /// </summary>
        private void RgvProfileLimits_CellValidated(object sender, CellValidatedEventArgs e)
        {

            if (dtActionTypes != null)
            {
                if (e.Row.Cells["GroupServiceCodeID"].Value != null && e.Row.Cells["GroupServiceCodeID"].Value != DBNull.Value && e.Row.Cells["ActionTypeID"].Value != null)
                {
                    // A DBNull action value turns into an empty string here, so the
                    // IsNullOrWhiteSpace test also covers it.
                    if (!String.IsNullOrWhiteSpace(e.Row.Cells["GroupServiceCodeID"].Value.ToString()) && !String.IsNullOrWhiteSpace(e.Row.Cells["ActionTypeID"].Value.ToString()))
                    {
                        if (Convert.ToInt32(e.Row.Cells["GroupServiceCodeID"].Value) != 30 && Convert.ToInt32(e.Row.Cells["ActionTypeID"].Value) == 8)
                        {
                            e.Row.Cells["ActionTypeID"].Value = null;
                            return;
                        }
                    }
                }

                if (e.Row.Cells["GroupServiceCodeID"].Value != null && e.Row.Cells["GroupServiceCodeID"].Value != DBNull.Value)
                {
                    if (Convert.ToInt32(e.Row.Cells["GroupServiceCodeID"].Value) != 30)
                    {
                        foreach (DataRow row in dtActionTypes.Select("ID = 8"))
                        {
                            if (row.RowState != DataRowState.Deleted)
                            {
                                // The rows were never accepted, so Delete removes them from the
                                // table outright.
                                row.Delete();
                            }
                        }
                    }
                    else if (!dtActionTypes.Select("ID = 8").Any())
                    {
                        DataRow Row = dtActionTypes.NewRow();
                        Row["ID"] = "8";
                        Row["Value"] = "SpeedDrop";

                        dtActionTypes.Rows.Add(Row);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles a limit's Closed value: a click on an open row stamps the current time, and a
        /// second click clears it back to DBNull.
        /// </summary>
        private void RgvProfileLimits_CommandCellClick(object sender, EventArgs e)
        {
            GridCommandCellElement cce = sender as GridCommandCellElement;
            if (cce.ColumnInfo.FieldName == "Closed")
            {
                if (cce.Value == DBNull.Value)
                {
                    cce.Value = DateTime.Now;
                }
                else
                {
                    cce.Value = DBNull.Value;
                }

                // Commits the edit on the bound DataRowView so the toggled value is already in
                // dtProfileLimits when OnSave runs.
                var element = (IEditableObject)rgvProfileLimits.CurrentRow.DataBoundItem;
                if (element != null) element.EndEdit();
            }
        }


        /// <summary>
        /// Shows Limit with two decimals and group separators; for example 1500 becomes "1,500.00"
        /// under an English culture.
        /// </summary>
        private void rgvProfileLimits_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Negative indexes belong to non-data rows such as the header.
            if (e.RowIndex < 0) return;
            try
            {
                if (rgvProfileLimits.Columns[e.ColumnIndex].FieldName == "Limit")
                {
                    if (e.CellElement.Value != null && e.CellElement.Value != DBNull.Value)
                    {
                        e.CellElement.Text = double.Parse(e.CellElement.Value.ToString()).ToString("N2");
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks service code, then action, then limit, stopping at the first empty one with a
        /// message and cancelling the add; a valid row is then tied to the profile and stamped.
        /// </summary>
        private void rgvProfileLimits_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            if (e.Rows[0].Cells["GroupServiceCodeID"].Value == null || e.Rows[0].Cells["GroupServiceCodeID"].Value == DBNull.Value)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("ServiceCode cannot be empty"), this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                e.Cancel = true;
            }
            else if (e.Rows[0].Cells["ActionTypeID"].Value == null || e.Rows[0].Cells["ActionTypeID"].Value == DBNull.Value)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("ActionType cannot be empty"), this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                e.Cancel = true;
            }
            else if (e.Rows[0].Cells["Limit"].Value == null || e.Rows[0].Cells["Limit"].Value == DBNull.Value)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Limit cannot be empty"), this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                e.Cancel = true;
            }
            else
            {
                // Without ProfileID the new row would not match the ProfileID filter in
                // loadProfileLimits once the grid is reloaded.
                e.Rows[0].Cells["ProfileID"].Value = SelectedRow["ID"];
                e.Rows[0].Cells["LastEdit"].Value = DateTime.Now;
                e.Rows[0].Cells["LastEditUser"].Value = Helper.loginResult.UserLogin;
            }
        }

        /// <summary>
        /// Loads only open limits (Closed IS NULL) of the selected profile, and only if that
        /// profile belongs to the current company; each call rebinds the grid to a new table.
        /// </summary>
        private void loadProfileLimits()
        {
            dtProfileLimits = MDIMain.GetDataTable(string.Format("SELECT ID, ProfileID, GroupServiceCodeID, Limit, ActionTypeID, HasLimitlessUsage, OverflowPrice, MessageHeader, MessageText, Closed, Created, CreatedUser, LastEdit, LastEditUser FROM ProfileLimits WITH (NOLOCK) WHERE ProfileID IN (SELECT ID FROM Profiles WITH (NOLOCK) WHERE CompanyID = {0}) AND ProfileID = {1} AND Closed IS NULL", Helper.company.Id, SelectedRowId));
            rgvProfileLimits.DataSource = dtProfileLimits;
        }
        #endregion
        //*************************** Template Methods **********************

        #region Template Methods
        public override bool OnSave()
        {
            // A DBNull Closed gives an empty string, so limits are saved only while the profile is
            // open; the method returns true either way.
            if (string.IsNullOrWhiteSpace(SelectedRow["Closed"].ToString()))
            {
                // Ends any edit in progress so that cell value is committed before the table is
                // saved.
                rgvProfileLimits.EndEdit();
                dtProfileLimits = MDIMain.SaveDataTable(dtProfileLimits);
                rgvProfileLimits.DataSource = dtProfileLimits;
            }
            return true;
        }
        #endregion
        //*************************** Other Methods **********************

        #region Other Methods

        private void loadActionTypes()
        {
            // Columns created without a type hold strings, so the IDs here are stored as text.
            dtActionTypes = new DataTable();

            DataColumn id = new DataColumn("ID");
            DataColumn action = new DataColumn("Value");

            dtActionTypes.Columns.Add(id);
            dtActionTypes.Columns.Add(action);

            DataRow Row = dtActionTypes.NewRow();
            Row["ID"] = "1";
            Row["Value"] = "SMS";
            dtActionTypes.Rows.Add(Row);

            Row = dtActionTypes.NewRow();
            Row["ID"] = "2";
            Row["Value"] = "Email To Phone User";
            dtActionTypes.Rows.Add(Row);

            Row = dtActionTypes.NewRow();
            Row["ID"] = "3";
            Row["Value"] = "Email To Phone Manager";
            dtActionTypes.Rows.Add(Row);

            Row = dtActionTypes.NewRow();
            Row["ID"] = "8";
            Row["Value"] = "SpeedDrop";
            dtActionTypes.Rows.Add(Row);
        }
        #endregion

        /// <summary>
        /// Closing requires the admin function even though the button is already hidden for other
        /// users, and only applies to a profile whose Closed is still DBNull.
        /// </summary>
        private void rbCloseProfile_Click(object sender, EventArgs e)
        {
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.PhoneConfigureProfileAdmin))
            {
                if (SelectedRow != null)
                {
                    if (SelectedRow["Closed"] == DBNull.Value)
                    {
                        if (RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to close ?"), RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question) == DialogResult.Yes)
                        {
                            // Closed is stamped with the database server's time, not the client's.
                            MDIMain.ExecuteNonQuery(string.Format("UPDATE Profiles SET Closed = getdate() WHERE ID = {0}", SelectedRowId));

                            BeginInvoke(new MethodInvoker(Close));
                            // Runs before the posted Close executes, because BeginInvoke only
                            // queues the close.
                            Helper.RefreshAllWindows(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On the first grid click, shows the editing reminder if the registry setting asks for it.
        /// The dialog result is stored inverted into the same setting read by the constructor, and
        /// sessionReminded prevents a second showing on this form.
        /// </summary>
        private void rgvProfileLimits_Click(object sender, EventArgs e)
        {
            if (remindUserofEditRows && !sessionReminded)
            {
                frmOneTimeDialog ontDialog = new frmOneTimeDialog("Editing profile actions", "Editing a row in which an action has already been performed will have no effect until the next period. If you wish for a row to have immediate effect, please create a new one.");
                bool showAgain = ontDialog.ShowDialog();
                sessionReminded = true;
                using (RegEdit reg = new RegEdit())
                {
                    reg.RemindUserofEditingProfileRow = !showAgain;
                }
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the label, grid and close button; only Load and the two Click
        /// handlers are wired here, while the other grid events are attached in frmProfiles_Load.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.rlProfileLimits = new Telerik.WinControls.UI.RadLabel();
            this.rgvProfileLimits = new Telerik.WinControls.UI.RadGridView();
            this.rbCloseProfile = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlProfileLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvProfileLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvProfileLimits.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCloseProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rlProfileLimits
            // 
            this.rlProfileLimits.Location = new System.Drawing.Point(12, 12);
            this.rlProfileLimits.Name = "rlProfileLimits";
            this.rlProfileLimits.Size = new System.Drawing.Size(70, 18);
            this.rlProfileLimits.TabIndex = 14;
            this.rlProfileLimits.Text = "Profile Limits";
            // 
            // rgvProfileLimits
            // 
            this.rgvProfileLimits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgvProfileLimits.Location = new System.Drawing.Point(12, 30);
            this.rgvProfileLimits.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.rgvProfileLimits.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgvProfileLimits.Name = "rgvProfileLimits";
            this.rgvProfileLimits.Size = new System.Drawing.Size(989, 586);
            this.rgvProfileLimits.TabIndex = 15;
            this.rgvProfileLimits.ThemeName = "ControlDefault";
            this.rgvProfileLimits.Click += new System.EventHandler(this.rgvProfileLimits_Click);
            // 
            // rbCloseProfile
            // 
            this.rbCloseProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbCloseProfile.Image = global::jalvano.Properties.Resources.Cancel_Delete_16;
            this.rbCloseProfile.Location = new System.Drawing.Point(891, 3);
            this.rbCloseProfile.Name = "rbCloseProfile";
            this.rbCloseProfile.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rbCloseProfile.Size = new System.Drawing.Size(110, 24);
            this.rbCloseProfile.TabIndex = 16;
            this.rbCloseProfile.Text = "Close Profile";
            this.rbCloseProfile.Click += new System.EventHandler(this.rbCloseProfile_Click);
            // 
            // frmProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 628);
            this.Controls.Add(this.rbCloseProfile);
            this.Controls.Add(this.rgvProfileLimits);
            this.Controls.Add(this.rlProfileLimits);
            this.Name = "frmProfiles";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Profile Limits";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmProfiles_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.rlProfileLimits, 0);
            this.Controls.SetChildIndex(this.rgvProfileLimits, 0);
            this.Controls.SetChildIndex(this.rbCloseProfile, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlProfileLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvProfileLimits.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvProfileLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCloseProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
