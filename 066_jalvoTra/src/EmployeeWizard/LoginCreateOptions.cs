/*
 * A Telerik WinForms user control that collects how employee logins should be created and reports
 * the user's choices to a host through three events. Six radio buttons pick the mode, and each
 * one's handler runs StateChanged, which shows or hides the email-for-all controls and the Browse
 * button and then raises OnStateChanged. Three sub-checkboxes refine the extension and mobile
 * modes and keep each other mutually exclusive. The Set button checks an address before raising
 * OnSetEmail4All. Browse loads an Excel sheet into a DataTable, renames known columns to canonical
 * names and raises OnImportEmployeeData only if every required column was found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace jalvoTra.EmployeeWizard
{

    /// <summary>
    /// Reusable User Control with few options to create Logins
    /// </summary>
    public class LoginCreateOptions : UserControl
    {

        /// <summary>
        /// Actions means changed different state
        /// </summary>
        public event Action OnStateChanged = null;

        /// <summary>
        /// When Set4Email button is fired, action will be emitted
        /// outside class to set email for all selected records
        /// </summary>
        public event Action<string, bool> OnSetEmail4All = null;

        /// <summary>
        /// When Import button is clicked and Import option is
        /// selected, action will be emitted to let external class
        /// to use this event
        /// </summary>
        public event Action<DataTable> OnImportEmployeeData = null;

        /// <summary>
        /// Subscribers read the From*, IsManual, IsNoLogin and Create* properties when these events
        /// fire; the control itself stores no other selection state.
        /// </summary>
        public LoginCreateOptions()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because Controls holds nothing until the
            // designer code adds radGroupBox1.
            TranslationsWinForm.FormTranslations.TranslateForm(Controls);
        }

        /// <summary>
        /// User clicked button import
        /// </summary>
        public bool FromImport => radioBtnImport.IsChecked;

        /// <summary>
        /// User clicked radio button from extension
        /// </summary>
        public bool FromExtension => radioBtnExtension.IsChecked;

        /// <summary>
        /// True while the mobile-extension radio is checked; only in this mode are chkMobileAsLogin
        /// and chkLoginAsEmailMobile shown.
        /// </summary>
        public bool FromMobileExtension => radioBtnMobileExtension.IsChecked;

        /// <summary>
        /// True while the "other mobiles" radio is checked; this mode has no sub-options of its
        /// own.
        /// </summary>
        public bool FromOtherMobile => radioBtnOtherMobile.IsChecked;

        /// <summary>
        /// User clicked radio button
        /// </summary>
        public bool IsManual => radioBtnManual.IsChecked;

        /// <summary>
        /// User clicked radio button to ignore login
        /// </summary>
        public bool IsNoLogin { get => radioBtnNoLogin.IsChecked; set { } }

        /// <summary>
        /// User clicked to create mobile login 
        /// </summary>
        public bool CreateLoginFromMobile => chkMobileAsLogin.Checked;

        /// <summary>
        /// User clicked to create mobile login from mail address (if extension is empty) 
        /// </summary>
        public bool CreateMobileLoginFromEmail => chkLoginAsEmailMobile.Checked;

        /// <summary>
        /// User clicked to create extension login from mail address (if extension is empty) 
        /// </summary>
        public bool CreateExtensionLoginFromEmail => chkEmailAsLoginExtension.Checked;

        /// <summary>
        /// Notify if checkbox for extension is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnExtension_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // The sub-checkbox is only shown in extension mode. Hiding it does not clear Checked,
            // so CreateExtensionLoginFromEmail still returns its last value after the mode
            // changes.
            this.chkEmailAsLoginExtension.Visible = this.radioBtnExtension.IsChecked;
            StateChanged(args);
        }

        /// <summary>
        /// Notify if checkbox for extension is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnMobileExtension_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Both mobile sub-checkboxes follow this radio. While they are hidden, their own
            // handlers skip all logic because of their Visible guards.
            chkMobileAsLogin.Visible = radioBtnMobileExtension.IsChecked;
            chkLoginAsEmailMobile.Visible = radioBtnMobileExtension.IsChecked;
            StateChanged(args);
        }

        /// <summary>
        /// Notify if radio button was checked or unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnManual_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            StateChanged(args);
        }

        /// <summary>
        /// Notify if radio button was checked or unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnNoLogin_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            StateChanged(args);
        }

        /// <summary>
        /// Emited State changed if called and show/hide controls
        /// </summary>
        private void StateChanged(Telerik.WinControls.UI.StateChangedEventArgs status = null)
        {
            // In no-login mode there is no login to attach an address to, so the email-for-all row
            // and its override box are hidden. chkOverrideExisting starts hidden in the designer
            // and first appears on the first call here.
            lblEmail4All.Visible = !IsNoLogin;
            txtEmail.Visible = !IsNoLogin;
            btnEmail4All.Visible = !IsNoLogin;
            chkOverrideExisting.Visible = !IsNoLogin;
            // Browse only makes sense in import mode, and btnBrowse starts hidden in the designer.
            btnBrowse.Visible = FromImport;
            //makes sense to trigger when toggle-state changed event
            if (status == null || status.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                // Radio handlers pass their toggle args, so a call for a button turning Off only
                // updates visibility and does not notify. Checkbox handlers pass null and always
                // notify, including when a box is unchecked.
                OnStateChanged?.Invoke();
            }
        }

        /// <summary>
        /// When checked, Mobile will be used as a login name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void chkMobileAsLogin_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            //if activated
            if (chkMobileAsLogin.Visible)
            {
                // The three sub-checkboxes are kept mutually exclusive. Checking Mobile as Login
                // in mobile mode sets chkLoginAsEmailMobile to false, which re-enters that box's
                // visible handler and raises OnStateChanged. It also clears the hidden
                // chkEmailAsLoginExtension, whose handler returns early, so one click can notify
                // more than once.
                if (chkMobileAsLogin.Checked)
                {
                    if (chkLoginAsEmailMobile.Checked)
                    {
                        chkLoginAsEmailMobile.Checked = false;
                    }

                    if (chkEmailAsLoginExtension.Checked)
                    {
                        chkEmailAsLoginExtension.Checked = false;
                    }
                }
                StateChanged();
            }
        }

        /// <summary>
        /// Set email for all records
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEmail4All_Click(object sender, EventArgs e)
        {
            // Clears an earlier error icon, so a corrected address no longer shows the old error.
            errorProvider.Clear();
            if (Helper.IsValidEmail(txtEmail.Text) == false)
            {
                // The error text is looked up through the translation service and shown beside
                // txtEmail, and the handler stops without emitting anything.
                errorProvider.SetError(txtEmail, "<" + Translations.Translation.GetTranslation("invalid email address!") + ">");
                txtEmail.Focus();
            }
            else
            {
                // Only subscribers apply the address; this control does not. The override flag is
                // passed along as it stands, even though the checkbox is hidden in no-login mode.
                OnSetEmail4All?.Invoke(txtEmail.Text.Trim(), chkOverrideExisting.Checked);
            }
        }


        /// <summary>
        /// When toggle option to checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnOtherMobile_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            StateChanged(args);
        }

        /// <summary>
        /// When toggle option import to checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void radioBtnImport_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            StateChanged(args);
        }

        /// <summary>
        /// Opens file dialog to select excel, reads it and emits event to let extern rouitne process it
        /// Data from the excel in combination with other controls in this control
        /// Can be used later as options to be checked based on information in excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = Translations.Translation.GetTranslation("Import from excel file");
            openFileDialog.Filter = "Excel 97-2003 Workbook (*.xls)|*.xls|Excel Workbook (*.xlsx)|*.xlsx";
            // FilterIndex is 1-based, so 2 preselects the .xlsx entry in the filter list above.
            openFileDialog.FilterIndex = 2;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Any exception from reading the file, or from the column renaming below,
                    // lands in the catch block and is shown by Helper.ShowException.
                    var dt = DocumentHelper.DevEx.ExcelService.GetDataTableFromFile(openFileDialog.FileName);
                    var columnNames = dt.Columns.Cast<DataColumn>().ToList();

                    // In each entry, the first string is the canonical column name and the rest
                    // are accepted aliases. For example, an Excel header "E-mail" is renamed to
                    // "Email".
                    var dbColumns = new List<String[]>();
                    dbColumns.Add(new string[] { "Login", "Logins" });
                    dbColumns.Add(new string[] { "Name", "Names" });
                    dbColumns.Add(new string[] { "Extension", "Extensions" });
                    dbColumns.Add(new string[] { "Email", "Emails", "E-mail", "mail", "mails", "EmailAddress" });
                    dbColumns.Add(new string[] { "Title", "Titles" });
                    dbColumns.Add(new string[] { "Phone", "Phones" });
                    dbColumns.Add(new string[] { "PrivatePhone", "Private Phones" });
                    dbColumns.Add(new string[] { "PrivateMobile", "Private Mobiles" });
                    dbColumns.Add(new string[] { "Location", "Locations" });
                    dbColumns.Add(new string[] { "Access Rights", "AccessRights" });
                    dbColumns.Add(new string[] { "AccessLevel", "Access Levels" });

                    //before showing message, lets check which columns are missing
                    foreach (var _needle in dbColumns)
                    {
                        // Renaming changes the columns of dt itself, so the table handed to
                        // OnImportEmployeeData carries canonical names. The loop stops at the
                        // first missing required column, after any earlier renames have already
                        // been applied.
                        var _found = FindANDUpdateColumnName(columnNames, _needle);
                        if (_found == false)
                        {
                            // The message names the canonical spelling. The whole sentence,
                            // including the column name, is built before translation, so it is
                            // looked up as one key.
                            Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("'" + _needle.FirstOrDefault() + "' column could not be found!"), Form.ActiveForm.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                            return;
                        }
                    }

                    // Raised only after every entry has passed: either it matched a column or it
                    // is optional.
                    OnImportEmployeeData?.Invoke(dt);
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// Try to match column name from excel to database, if found, rename it to the database name;
        /// missing columns fail only when they are required
        /// </summary>
        /// <param name="datacolumns">datacolumns from excel</param>
        /// <param name="columns">columns from database</param>
        private bool FindANDUpdateColumnName(List<DataColumn> datacolumns, params string[] columns)
        {
            // Only these four canonical names are required. An absent Title, Phone, Location or
            // other optional column still counts as success.
            var _mustAllowed = new string[] { "Login", "Name", "Extension", "Email" };

            //find column that matches database columns naming
            var columnWanted = datacolumns.FirstOrDefault(c => columns.Any(x => StringExtentions.IsEquals(x, c.ColumnName)));
            // Each alias is compared with every Excel header through StringExtentions.IsEquals.
            // Only the first matching header in sheet order is renamed. If another column already
            // has the canonical name, the DataTable rejects the duplicate name by throwing, and
            // btnBrowse_Click's catch reports it.
            if (columnWanted != null)
            {
                // The column is renamed to the canonical first entry, so later code can read it
                // under one fixed name whatever alias the sheet used.
                columnWanted.ColumnName = columns[0];
                return true;
            }
            else if (_mustAllowed.Any(vc => columns.Any(x => x.Equals(vc))))
            {
                // The required test uses exact Equals against the entry's strings. For example,
                // the "Email" entry fails here when no header matches, while the "Title" entry
                // falls through and returns true.
                return false;
            }
            return true;
        }

        /// <summary>
        /// When checked, Email will be used as a login name on mobile extensions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void chkLoginAsEmailMobile_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            //if activated
            if (chkLoginAsEmailMobile.Visible)
            {
                // Same exclusivity rule as the Mobile as Login handler: checking this box clears
                // the other two, and their handlers only notify if those boxes are visible.
                if (chkLoginAsEmailMobile.Checked)
                {
                    if (chkMobileAsLogin.Checked)
                    {
                        chkMobileAsLogin.Checked = false;
                    }

                    if (chkEmailAsLoginExtension.Checked)
                    {
                        chkEmailAsLoginExtension.Checked = false;
                    }
                }
                // Also runs when the box is unchecked, so the host hears about every visible
                // change.
                StateChanged();
            }
        }

        /// <summary>
        /// When checked, Email will be used as a login name on standard extensions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void chkEmailAsLoginExtension_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            //if activated
            if (chkEmailAsLoginExtension.Visible)
            {
                // Checking this box clears both mobile checkboxes, even though those are hidden in
                // extension mode, so at most one of the three options is ever true.
                if (chkEmailAsLoginExtension.Checked)
                {
                    if (chkMobileAsLogin.Checked)
                    {
                        chkMobileAsLogin.Checked = false;
                    }

                    if (chkLoginAsEmailMobile.Checked)
                    {
                        chkLoginAsEmailMobile.Checked = false;
                    }
                }
                StateChanged();
            }
        }

        #region Code generated by Visual Studio designer editor ( .Net 4.6 Framework) 

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns errorProvider, which is created with it in
            // InitializeComponent, so disposing the container also releases the provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.chkLoginAsEmailMobile = new Telerik.WinControls.UI.RadCheckBox();
            this.btnBrowse = new Telerik.WinControls.UI.RadButton();
            this.radioBtnImport = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBtnOtherMobile = new Telerik.WinControls.UI.RadRadioButton();
            this.chkOverrideExisting = new Telerik.WinControls.UI.RadCheckBox();
            this.txtEmail = new Telerik.WinControls.UI.RadTextBox();
            this.lblEmail4All = new Telerik.WinControls.UI.RadLabel();
            this.btnEmail4All = new Telerik.WinControls.UI.RadButton();
            this.chkMobileAsLogin = new Telerik.WinControls.UI.RadCheckBox();
            this.radioBtnNoLogin = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBtnMobileExtension = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBtnManual = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBtnExtension = new Telerik.WinControls.UI.RadRadioButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkEmailAsLoginExtension = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoginAsEmailMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnOtherMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverrideExisting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEmail4All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmail4All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMobileAsLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnNoLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnMobileExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailAsLoginExtension)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.chkEmailAsLoginExtension);
            this.radGroupBox1.Controls.Add(this.chkLoginAsEmailMobile);
            this.radGroupBox1.Controls.Add(this.btnBrowse);
            this.radGroupBox1.Controls.Add(this.radioBtnImport);
            this.radGroupBox1.Controls.Add(this.radioBtnOtherMobile);
            this.radGroupBox1.Controls.Add(this.chkOverrideExisting);
            this.radGroupBox1.Controls.Add(this.txtEmail);
            this.radGroupBox1.Controls.Add(this.lblEmail4All);
            this.radGroupBox1.Controls.Add(this.btnEmail4All);
            this.radGroupBox1.Controls.Add(this.chkMobileAsLogin);
            this.radGroupBox1.Controls.Add(this.radioBtnNoLogin);
            this.radGroupBox1.Controls.Add(this.radioBtnMobileExtension);
            this.radGroupBox1.Controls.Add(this.radioBtnManual);
            this.radGroupBox1.Controls.Add(this.radioBtnExtension);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "Create Logins and names";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(272, 258);
            this.radGroupBox1.TabIndex = 2;
            this.radGroupBox1.Text = "Create Logins and names";
            // 
            // chkLoginAsEmailMobile
            // 
            this.chkLoginAsEmailMobile.Location = new System.Drawing.Point(168, 106);
            this.chkLoginAsEmailMobile.Name = "chkLoginAsEmailMobile";
            this.chkLoginAsEmailMobile.Size = new System.Drawing.Size(91, 18);
            this.chkLoginAsEmailMobile.TabIndex = 23;
            this.chkLoginAsEmailMobile.Text = "Email as Login";
            this.chkLoginAsEmailMobile.Visible = false;
            this.chkLoginAsEmailMobile.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkLoginAsEmailMobile_ToggleStateChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(76, 26);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(62, 20);
            this.btnBrowse.TabIndex = 22;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Visible = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // radioBtnImport
            // 
            this.radioBtnImport.Location = new System.Drawing.Point(16, 26);
            this.radioBtnImport.Name = "radioBtnImport";
            this.radioBtnImport.Size = new System.Drawing.Size(54, 18);
            this.radioBtnImport.TabIndex = 21;
            this.radioBtnImport.TabStop = false;
            this.radioBtnImport.Text = "Import";
            this.radioBtnImport.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnImport_ToggleStateChanged);
            // 
            // radioBtnOtherMobile
            // 
            this.radioBtnOtherMobile.Location = new System.Drawing.Point(15, 110);
            this.radioBtnOtherMobile.Name = "radioBtnOtherMobile";
            this.radioBtnOtherMobile.Size = new System.Drawing.Size(118, 18);
            this.radioBtnOtherMobile.TabIndex = 20;
            this.radioBtnOtherMobile.TabStop = false;
            this.radioBtnOtherMobile.Text = "From other mobiles";
            this.radioBtnOtherMobile.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnOtherMobile_ToggleStateChanged);
            // 
            // chkOverrideExisting
            // 
            this.chkOverrideExisting.Location = new System.Drawing.Point(15, 235);
            this.chkOverrideExisting.Name = "chkOverrideExisting";
            this.chkOverrideExisting.Size = new System.Drawing.Size(103, 18);
            this.chkOverrideExisting.TabIndex = 19;
            this.chkOverrideExisting.Text = "override existing";
            this.chkOverrideExisting.Visible = false;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(15, 212);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(185, 20);
            this.txtEmail.TabIndex = 18;
            // 
            // lblEmail4All
            // 
            this.lblEmail4All.Location = new System.Drawing.Point(15, 192);
            this.lblEmail4All.Name = "lblEmail4All";
            this.lblEmail4All.Size = new System.Drawing.Size(64, 18);
            this.lblEmail4All.TabIndex = 17;
            this.lblEmail4All.Text = "Email for all";
            // 
            // btnEmail4All
            // 
            this.btnEmail4All.Location = new System.Drawing.Point(138, 234);
            this.btnEmail4All.Name = "btnEmail4All";
            this.btnEmail4All.Size = new System.Drawing.Size(62, 20);
            this.btnEmail4All.TabIndex = 16;
            this.btnEmail4All.Text = "Set";
            this.btnEmail4All.Click += new System.EventHandler(this.btnEmail4All_Click);
            // 
            // chkMobileAsLogin
            // 
            this.chkMobileAsLogin.Location = new System.Drawing.Point(168, 82);
            this.chkMobileAsLogin.Name = "chkMobileAsLogin";
            this.chkMobileAsLogin.Size = new System.Drawing.Size(100, 18);
            this.chkMobileAsLogin.TabIndex = 15;
            this.chkMobileAsLogin.Text = "Mobile as Login";
            this.chkMobileAsLogin.Visible = false;
            this.chkMobileAsLogin.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkMobileAsLogin_ToggleStateChanged);
            // 
            // radioBtnNoLogin
            // 
            this.radioBtnNoLogin.Location = new System.Drawing.Point(15, 166);
            this.radioBtnNoLogin.Name = "radioBtnNoLogin";
            this.radioBtnNoLogin.Size = new System.Drawing.Size(236, 18);
            this.radioBtnNoLogin.TabIndex = 6;
            this.radioBtnNoLogin.TabStop = false;
            this.radioBtnNoLogin.Text = "No login (only to display in Communicator)";
            this.radioBtnNoLogin.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnNoLogin_ToggleStateChanged);
            // 
            // radioBtnMobileExtension
            // 
            this.radioBtnMobileExtension.Location = new System.Drawing.Point(15, 82);
            this.radioBtnMobileExtension.Name = "radioBtnMobileExtension";
            this.radioBtnMobileExtension.Size = new System.Drawing.Size(140, 18);
            this.radioBtnMobileExtension.TabIndex = 5;
            this.radioBtnMobileExtension.TabStop = false;
            this.radioBtnMobileExtension.Text = "From Mobile extensions";
            this.radioBtnMobileExtension.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnMobileExtension_ToggleStateChanged);
            // 
            // radioBtnManual
            // 
            this.radioBtnManual.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radioBtnManual.Location = new System.Drawing.Point(15, 138);
            this.radioBtnManual.Name = "radioBtnManual";
            this.radioBtnManual.Size = new System.Drawing.Size(64, 18);
            this.radioBtnManual.TabIndex = 4;
            this.radioBtnManual.Text = "Manual1";
            this.radioBtnManual.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.radioBtnManual.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnManual_ToggleStateChanged);
            // 
            // radioBtnExtension
            // 
            this.radioBtnExtension.Location = new System.Drawing.Point(15, 54);
            this.radioBtnExtension.Name = "radioBtnExtension";
            this.radioBtnExtension.Size = new System.Drawing.Size(102, 18);
            this.radioBtnExtension.TabIndex = 3;
            this.radioBtnExtension.TabStop = false;
            this.radioBtnExtension.Text = "From extensions";
            this.radioBtnExtension.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioBtnExtension_ToggleStateChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // chkEmailAsLoginExtension
            // 
            this.chkEmailAsLoginExtension.Location = new System.Drawing.Point(168, 54);
            this.chkEmailAsLoginExtension.Name = "chkEmailAsLoginExtension";
            this.chkEmailAsLoginExtension.Size = new System.Drawing.Size(91, 18);
            this.chkEmailAsLoginExtension.TabIndex = 24;
            this.chkEmailAsLoginExtension.Text = "Email as Login";
            this.chkEmailAsLoginExtension.Visible = false;
            this.chkEmailAsLoginExtension.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkEmailAsLoginExtension_ToggleStateChanged);
            // 
            // LoginCreateOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radGroupBox1);
            this.Name = "LoginCreateOptions";
            this.Size = new System.Drawing.Size(272, 258);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoginAsEmailMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnOtherMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverrideExisting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEmail4All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmail4All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMobileAsLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnNoLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnMobileExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmailAsLoginExtension)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// The six radio buttons share radGroupBox1 as their parent, which makes them one exclusive
        /// group; radioBtnManual starts checked.
        /// </summary>
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadRadioButton radioBtnManual;
        private Telerik.WinControls.UI.RadRadioButton radioBtnExtension;
        private Telerik.WinControls.UI.RadRadioButton radioBtnNoLogin;
        private Telerik.WinControls.UI.RadRadioButton radioBtnMobileExtension;
        /// <summary>
        /// Fields marked internal can be read or changed by other types in the same assembly.
        /// Setting Checked from outside still fires the ToggleStateChanged handlers above.
        /// </summary>
        internal Telerik.WinControls.UI.RadCheckBox chkMobileAsLogin;
        private Telerik.WinControls.UI.RadButton btnEmail4All;
        internal Telerik.WinControls.UI.RadTextBox txtEmail;
        internal Telerik.WinControls.UI.RadLabel lblEmail4All;
        private System.Windows.Forms.ErrorProvider errorProvider;
        internal Telerik.WinControls.UI.RadCheckBox chkOverrideExisting;
        private Telerik.WinControls.UI.RadRadioButton radioBtnOtherMobile;
        private Telerik.WinControls.UI.RadRadioButton radioBtnImport;
        private Telerik.WinControls.UI.RadButton btnBrowse;
        internal Telerik.WinControls.UI.RadCheckBox chkLoginAsEmailMobile;
        internal Telerik.WinControls.UI.RadCheckBox chkEmailAsLoginExtension;
    }
}
