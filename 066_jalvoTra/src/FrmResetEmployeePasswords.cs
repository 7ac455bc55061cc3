/*
 * Lets an operator send password reset messages to a chosen set of employees by email, SMS or
 * both, optionally scheduled for a later day. The constructor turns the caller's data rows into
 * EmployeeInfo items, looks up each employee's mobile numbers and pre-sets each employee's channel
 * flags from the operator's identity defaults. That one BindingList feeds the grid and is shared
 * by every handler. The radio buttons pick an email and SMS document template pair, the two check
 * boxes switch the channel flags in bulk, and the send button validates the list before one
 * SendResetTokenAsync call covers all employees.
 */
using ApiClients.IdentityAPI;
using Autofac;
using IdentityService.DTO;
using RoleSystem;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Translations;
using TranslationsWinForm;
using MobileNumber = WebOrderDB.MobileNumber;

namespace jalvoTra
{
    public class FrmResetEmployeePasswords : RadForm
    {
        private readonly IIdentityApiClient identityApiClient;
        private readonly IMobileRepository mobileRepository;
        private readonly IOperatorSettingsRepository operatorSettingsRepository;
        /// <summary>
        /// Built once in the constructor and shared by the grid, both check box handlers,
        /// validation and sending.
        /// </summary>
        private readonly BindingList<EmployeeInfo> selectedEmployeeInfos;

        /// <summary>
        /// Template pair sent with every request; these starting values match the pair rbNew sets,
        /// since rbNew starts switched on.
        /// </summary>
        private DocumentTemplate selectedEmailDocTemplate = DocumentTemplate.promt180;
        private DocumentTemplate selectedSmsDocTemplate = DocumentTemplate.promt160;
        /// <summary>
        /// True from construction until Load, so the check box handlers ignore toggles made while
        /// the form is being set up.
        /// </summary>
        private bool isLoading;

        private RadGridView rgwEmployees;
        private RadButton btnClose;
        internal RadButton BtnSendPasswordResetlink;
        private RadLabel radLabel1;
        private ToolTip toolTip1;
        private RadDateTimePicker dtpScheduledResetDate;
        private RadGroupBox groupBox2;
        private RadRadioButton rbResend;
        private RadRadioButton rbNew;
        private RadRadioButton rbtn_ResetOnBehalf;
        private RadCheckBox chkEmail;
        private RadCheckBox chkSMS;
        private System.ComponentModel.IContainer components = null;

        public FrmResetEmployeePasswords(List<DataRow> selectedRows, int companyID, int wlOperatorID)
        {
            InitializeComponent();
            isLoading = true;
            identityApiClient = IOC.diContainer.Resolve<IIdentityApiClient>();
            mobileRepository = new MobileRepository();
            operatorSettingsRepository = new OperatorSettingsRepository();

            // May return null; the ?. == true tests below turn a missing default into false for
            // both channels.
            var identityDefaults = operatorSettingsRepository.GetIdentityMessageOperatorDefaults(wlOperatorID);

            selectedEmployeeInfos = SetEmployeeInfo(selectedRows, companyID, identityDefaults?.IdentityEmail == true, identityDefaults?.IdentitySms == true);

            // Overrides the layout's AutoGenerateColumns false so columns come from EmployeeInfo's
            // properties; ID is then hidden from view but stays on each item.
            rgwEmployees.AutoGenerateColumns = true;
            rgwEmployees.DataSource = selectedEmployeeInfos;
            rgwEmployees.Columns["ID"].IsVisible = false;
            // Setting these raises the toggle handlers, which isLoading turns into no-ops; the
            // per-employee flags already match these defaults from SetEmployeeInfo.
            chkEmail.Checked = identityDefaults?.IdentityEmail == true;
            chkSMS.Checked = identityDefaults?.IdentitySms == true;
            // The earliest selectable day is today's date in UTC, not the local date.
            dtpScheduledResetDate.MinDate = DateTime.UtcNow.Date;

            FormTranslations.TranslateForm(this);
        }

        private void FrmResetEmployeePasswords_Load(object sender, EventArgs e)
        {
            // From here on, check box toggles rewrite the per-employee flags.
            isLoading = false;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void BtnSendPasswordResetlink_Click(object sender, EventArgs e)
        {
            // Only the date part is kept. A later day gets seven hours added, e.g. picking the
            // 10th gives 07:00 on the 10th; picking today leaves midnight, which is not after Now.
            // ToUniversalTime below then converts the value from local time.
            var scheduledDate = dtpScheduledResetDate.Value.Date;

            if (scheduledDate > DateTime.Now)
            {
                scheduledDate = scheduledDate.AddHours(7);
            }

            var isValid = ValidateEmployees(selectedEmployeeInfos);
            if (isValid)
            {
                // Not awaited: SendPasswordToEmployees is async void, so this handler returns at
                // its first await and that method handles its own errors.
                SendPasswordToEmployees(selectedEmployeeInfos, scheduledDate.ToUniversalTime());
            }
        }

        private void rbNew_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Each radio handler acts only when its button turns on, so the last selected type
            // decides the template pair used by the next send.
            if ((rbNew as RadToggleButton).ToggleState == ToggleState.On)
            {
                selectedEmailDocTemplate = DocumentTemplate.promt180;
                selectedSmsDocTemplate = DocumentTemplate.promt160;
            }
        }

        private void rbResend_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if ((rbResend as RadToggleButton).ToggleState == ToggleState.On)
            {
                selectedEmailDocTemplate = DocumentTemplate.promt170;
                selectedSmsDocTemplate = DocumentTemplate.promt150;
            }
        }

        private void Rbtn_ResetOnBehalf_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // This button is hidden in the layout, so its pair is used only if the button is made
            // visible and chosen.
            if ((rbtn_ResetOnBehalf as RadToggleButton).ToggleState == ToggleState.On)
            {
                selectedEmailDocTemplate = DocumentTemplate.promt172;
                selectedSmsDocTemplate = DocumentTemplate.promt173;
            }
        }

        private void chkEmail_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if(!isLoading)
            {
                // Employees with a blank email address are skipped, so their SendEmail stays false
                // even with Email checked.
                foreach (var employeeInfo in selectedEmployeeInfos)
                {
                    if (!string.IsNullOrWhiteSpace(employeeInfo.EmailAddress))
                    {
                        employeeInfo.SendEmail = chkEmail.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to chkSMS in InitializeComponent; mirrors the email handler, skipping employees
        /// with no mobile number.
        /// </summary>
        private void radCheckBox1_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!isLoading)
            {
                foreach (var employeeInfo in selectedEmployeeInfos)
                {
                    if (!string.IsNullOrWhiteSpace(employeeInfo.MobileNumber))
                    {
                        employeeInfo.SendSMS = chkSMS.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the ID, Name, Login and EmailAddress columns of each row; a channel flag starts
        /// true only when the operator default is on and the employee has an address for that
        /// channel.
        /// </summary>
        private BindingList<EmployeeInfo> SetEmployeeInfo(List<DataRow> selectedEmployees, int companyID, bool sendEmail, bool sendSMS)
        {
            BindingList<EmployeeInfo> employeeInfos = new BindingList<EmployeeInfo>
            {
                AllowEdit = true
            };
            foreach (DataRow employee in selectedEmployees)
            {
                var email = employee.Field<string>("EmailAddress");

                // Numbers arrive oldest first, so the earliest created one is used; with none,
                // MobileNumber is null and SendSMS false.
                var mobileNumbers = GetMobileNumbers(employee.Field<int>("ID"), companyID);
                var mobileInfo = new EmployeeInfo()
                {
                    ID = employee.Field<int>("ID"),
                    Name = employee.Field<string>("Name"),
                    Login = employee.Field<string>("Login"),
                    EmailAddress = email,
                    SendEmail = !string.IsNullOrWhiteSpace(email) && sendEmail,
                    MobileNumber = mobileNumbers.FirstOrDefault(),
                    SendSMS = mobileNumbers.Any() && sendSMS,
                    Handled = false
                };
                employeeInfos.Add(mobileInfo);
            }
            return employeeInfos;
        }

        private List<string> GetMobileNumbers(int employeeID, int companyID)
        {
            List<MobileNumber> mobileNumbers = mobileRepository.GetMobileNumbers(employeeID, companyID);
            // Ascending by Created so a caller taking the first entry gets the earliest-created
            // number.
            List<string> sortedNumbers = mobileNumbers.OrderBy(m => m.Created).Select(m => m.Mobile).ToList();

            return sortedNumbers;
        }

        /// <summary>
        /// Stops at the first employee flagged for a channel they have no address for, showing an
        /// error, then requires at least one employee flagged for email or SMS; e.g. three
        /// employees with both flags off get the info message and nothing is sent.
        /// </summary>
        private bool ValidateEmployees(BindingList<EmployeeInfo> selectedEmployees)
        {
            foreach (var emp in selectedEmployees)
            {
                if (emp.SendEmail && string.IsNullOrWhiteSpace(emp.EmailAddress))
                {
                    RadMessageBox.Show(Translation.GetTranslation("One or more users do not have a valid emailaddress.\r\nVerify that all selected users have a emailaddress set."), Translation.GetTranslation("Password reset"), MessageBoxButtons.OK, RadMessageIcon.Error);

                    return false;
                }
                if (emp.SendSMS && string.IsNullOrWhiteSpace(emp.MobileNumber))
                {
                    RadMessageBox.Show("One or more users do not have a mobilenumber set.\r\nVerify that all selected users have a mobilenumber.", "Password reset", MessageBoxButtons.OK, RadMessageIcon.Error);

                    return false;
                }
            }
            if (!selectedEmployees.Any(e => e.SendEmail) && !selectedEmployees.Any(s => s.SendSMS))
            {
                RadMessageBox.Show("No user selected for email or SMS.", "Password reset", MessageBoxButtons.OK, RadMessageIcon.Info);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one request for the whole list, including employees with both flags off; every
        /// entry carries the same template pair chosen by the radio buttons.
        /// </summary>
        private async void SendPasswordToEmployees(BindingList<EmployeeInfo> selectedEmployees, DateTime scheduledDate)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var userResetDetails = new List<UserResetDetails>();
                foreach (var selectedEmployee in selectedEmployees)
                {
                    userResetDetails.Add(new UserResetDetails
                    {
                        EmployeeID = selectedEmployee.ID,
                        ByEmail = selectedEmployee.SendEmail,
                        EmailDocumentTemplate = selectedEmailDocTemplate,
                        BySMS = selectedEmployee.SendSMS,
                        SmSDocumentTemplate = selectedSmsDocTemplate
                    });
                }
                ResponseResult<bool> result = await identityApiClient.SendResetTokenAsync(userResetDetails, scheduledDate);
                // A false result is turned into an HttpRequestException carrying the service's
                // message and shown through Helper.ShowException.
                if (result.Result)
                {
                    BtnSendPasswordResetlink.Image = jalvoTra.Properties.Resources.state_set;
                    // Disabling the button after success stops a second send from this dialog; the
                    // cancel button is relabelled Close but still returns Cancel.
                    BtnSendPasswordResetlink.Enabled = false;
                    btnClose.Text = Translation.GetTranslation("Close");
                    foreach (var emp in selectedEmployees)
                    {
                        // Handled marks only employees who were flagged for at least one channel.
                        if (emp.SendEmail || emp.SendSMS)
                        {
                            emp.Handled = true;
                        }
                    }
                }
                else
                {
                    BtnSendPasswordResetlink.Image = jalvoTra.Properties.Resources.state_unset;
                    var webex = new HttpRequestException(result.Message);
                    Helper.ShowException(webex);
                }
            }
            catch (ApiException ex)
            {
                // ApiException is caught before the general case so its user-friendly message is
                // shown instead of the raw exception.
                RadMessageBox.Show(this, Translation.GetTranslation(ex.UserFriendlyMessage), Text + " - " + Translation.GetTranslation("ERROR"), MessageBoxButtons.OK, RadMessageIcon.Error);
                BtnSendPasswordResetlink.Image = jalvoTra.Properties.Resources.state_unset;
            }
            catch (Exception ex)
            {
                BtnSendPasswordResetlink.Image = jalvoTra.Properties.Resources.state_unset;
                Helper.ShowException(ex);
            }
            finally
            {
                // Runs on every path, so the wait cursor is always cleared.
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers: rbNew starts on, the reset-on-behalf
        /// option is hidden, Enter triggers the send button and Escape the close button, and the
        /// grid is read-only with sorting and grouping off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TableViewDefinition tableViewDefinition1 = new TableViewDefinition();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmResetEmployeePasswords));
            this.rgwEmployees = new RadGridView();
            this.btnClose = new RadButton();
            this.BtnSendPasswordResetlink = new RadButton();
            this.radLabel1 = new RadLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.dtpScheduledResetDate = new RadDateTimePicker();
            this.groupBox2 = new RadGroupBox();
            this.rbtn_ResetOnBehalf = new RadRadioButton();
            this.rbResend = new RadRadioButton();
            this.rbNew = new RadRadioButton();
            this.chkEmail = new RadCheckBox();
            this.chkSMS = new RadCheckBox();
            ((ISupportInitialize)(this.rgwEmployees)).BeginInit();
            ((ISupportInitialize)(this.rgwEmployees.MasterTemplate)).BeginInit();
            ((ISupportInitialize)(this.btnClose)).BeginInit();
            ((ISupportInitialize)(this.BtnSendPasswordResetlink)).BeginInit();
            ((ISupportInitialize)(this.radLabel1)).BeginInit();
            ((ISupportInitialize)(this.dtpScheduledResetDate)).BeginInit();
            ((ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.rbtn_ResetOnBehalf)).BeginInit();
            ((ISupportInitialize)(this.rbResend)).BeginInit();
            ((ISupportInitialize)(this.rbNew)).BeginInit();
            ((ISupportInitialize)(this.chkEmail)).BeginInit();
            ((ISupportInitialize)(this.chkSMS)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // rgwEmployees
            // 
            this.rgwEmployees.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rgwEmployees.Location = new Point(12, 126);
            this.rgwEmployees.MasterTemplate.AllowAddNewRow = false;
            this.rgwEmployees.MasterTemplate.AllowCellContextMenu = false;
            this.rgwEmployees.MasterTemplate.AllowColumnChooser = false;
            this.rgwEmployees.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgwEmployees.MasterTemplate.AllowColumnReorder = false;
            this.rgwEmployees.MasterTemplate.AllowColumnResize = false;
            this.rgwEmployees.MasterTemplate.AllowDeleteRow = false;
            this.rgwEmployees.MasterTemplate.AllowDragToGroup = false;
            this.rgwEmployees.MasterTemplate.AllowEditRow = false;
            this.rgwEmployees.MasterTemplate.AllowRowResize = false;
            this.rgwEmployees.MasterTemplate.AutoGenerateColumns = false;
            this.rgwEmployees.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            this.rgwEmployees.MasterTemplate.EnableGrouping = false;
            this.rgwEmployees.MasterTemplate.EnableSorting = false;
            this.rgwEmployees.MasterTemplate.ShowFilteringRow = false;
            this.rgwEmployees.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.rgwEmployees.Name = "rgwEmployees";
            this.rgwEmployees.ReadOnly = true;
            this.rgwEmployees.ShowCellErrors = false;
            this.rgwEmployees.ShowGroupPanel = false;
            this.rgwEmployees.ShowGroupPanelScrollbars = false;
            this.rgwEmployees.ShowNoDataText = false;
            this.rgwEmployees.Size = new Size(870, 216);
            this.rgwEmployees.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.ImageAlignment = ContentAlignment.MiddleCenter;
            this.btnClose.Location = new Point(815, 352);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(67, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            this.btnClose.TextAlignment = ContentAlignment.MiddleLeft;
            this.btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new EventHandler(this.BtnCancel_Click);
            // 
            // BtnSendPasswordResetlink
            // 
            this.BtnSendPasswordResetlink.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnSendPasswordResetlink.Image = jalvoTra.Properties.Resources.Places_mail_message_icon;
            this.BtnSendPasswordResetlink.ImageAlignment = ContentAlignment.MiddleRight;
            this.BtnSendPasswordResetlink.Location = new Point(613, 352);
            this.BtnSendPasswordResetlink.Name = "BtnSendPasswordResetlink";
            this.BtnSendPasswordResetlink.Size = new Size(196, 24);
            this.BtnSendPasswordResetlink.TabIndex = 0;
            this.BtnSendPasswordResetlink.Tag = "Send password reset message";
            this.BtnSendPasswordResetlink.Text = "Send password reset message";
            this.BtnSendPasswordResetlink.TextAlignment = ContentAlignment.MiddleLeft;
            this.BtnSendPasswordResetlink.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.BtnSendPasswordResetlink, "Sends the email!");
            this.BtnSendPasswordResetlink.Click += new EventHandler(this.BtnSendPasswordResetlink_Click);
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.radLabel1.Location = new Point(12, 102);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new Size(314, 18);
            this.radLabel1.TabIndex = 26;
            this.radLabel1.Tag = "Sends a message with a reset link to the following user(s):";
            this.radLabel1.Text = "Sends a message with a reset link to the following user(s):";
            // 
            // dtpScheduledResetDate
            // 
            this.dtpScheduledResetDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.dtpScheduledResetDate.Location = new Point(407, 355);
            this.dtpScheduledResetDate.Name = "dtpScheduledResetDate";
            this.dtpScheduledResetDate.Size = new Size(200, 20);
            this.dtpScheduledResetDate.TabIndex = 27;
            this.dtpScheduledResetDate.TabStop = false;
            this.dtpScheduledResetDate.Text = "3. december 2019";
            this.dtpScheduledResetDate.Value = new DateTime(2019, 12, 3, 14, 7, 58, 827);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleRole = AccessibleRole.Grouping;
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.rbtn_ResetOnBehalf);
            this.groupBox2.Controls.Add(this.rbResend);
            this.groupBox2.Controls.Add(this.rbNew);
            this.groupBox2.HeaderText = "Type";
            this.groupBox2.Location = new Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(870, 73);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Type";
            // 
            // rbtn_ResetOnBehalf
            // 
            this.rbtn_ResetOnBehalf.Location = new Point(187, 45);
            this.rbtn_ResetOnBehalf.Name = "rbtn_ResetOnBehalf";
            this.rbtn_ResetOnBehalf.Size = new Size(121, 18);
            this.rbtn_ResetOnBehalf.TabIndex = 6;
            this.rbtn_ResetOnBehalf.TabStop = false;
            this.rbtn_ResetOnBehalf.Text = "Send expire account";
            this.rbtn_ResetOnBehalf.Visible = false;
            this.rbtn_ResetOnBehalf.ToggleStateChanged += new StateChangedEventHandler(this.Rbtn_ResetOnBehalf_ToggleStateChanged);
            // 
            // rbResend
            // 
            this.rbResend.Location = new Point(14, 45);
            this.rbResend.Name = "rbResend";
            this.rbResend.Size = new Size(107, 18);
            this.rbResend.TabIndex = 5;
            this.rbResend.TabStop = false;
            this.rbResend.Text = "Resend Password";
            this.rbResend.ToggleStateChanged += new StateChangedEventHandler(this.rbResend_ToggleStateChanged);
            // 
            // rbNew
            // 
            this.rbNew.CheckState = CheckState.Checked;
            this.rbNew.Location = new Point(14, 21);
            this.rbNew.Name = "rbNew";
            this.rbNew.Size = new Size(68, 18);
            this.rbNew.TabIndex = 4;
            this.rbNew.TabStop = false;
            this.rbNew.Text = "New User";
            this.rbNew.ToggleState = ToggleState.On;
            this.rbNew.ToggleStateChanged += new StateChangedEventHandler(this.rbNew_ToggleStateChanged);
            // 
            // chkEmail
            // 
            this.chkEmail.Anchor = AnchorStyles.Top;
            this.chkEmail.Location = new Point(446, 102);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Size = new Size(47, 18);
            this.chkEmail.TabIndex = 30;
            this.chkEmail.Text = "Email";
            this.chkEmail.ToggleStateChanged += new StateChangedEventHandler(this.chkEmail_ToggleStateChanged);
            // 
            // chkSMS
            // 
            this.chkSMS.Anchor = AnchorStyles.Top;
            this.chkSMS.Location = new Point(686, 102);
            this.chkSMS.Name = "chkSMS";
            this.chkSMS.Size = new Size(42, 18);
            this.chkSMS.TabIndex = 31;
            this.chkSMS.Text = "SMS";
            this.chkSMS.ToggleStateChanged += new StateChangedEventHandler(this.radCheckBox1_ToggleStateChanged);
            // 
            // FrmResetEmployeePasswords
            // 
            this.AcceptButton = this.BtnSendPasswordResetlink;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(894, 388);
            this.Controls.Add(this.chkSMS);
            this.Controls.Add(this.chkEmail);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.dtpScheduledResetDate);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.BtnSendPasswordResetlink);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rgwEmployees);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmResetEmployeePasswords";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reset Employee Password";
            this.Load += new EventHandler(this.FrmResetEmployeePasswords_Load);
            ((ISupportInitialize)(this.rgwEmployees.MasterTemplate)).EndInit();
            ((ISupportInitialize)(this.rgwEmployees)).EndInit();
            ((ISupportInitialize)(this.btnClose)).EndInit();
            ((ISupportInitialize)(this.BtnSendPasswordResetlink)).EndInit();
            ((ISupportInitialize)(this.radLabel1)).EndInit();
            ((ISupportInitialize)(this.dtpScheduledResetDate)).EndInit();
            ((ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.rbtn_ResetOnBehalf)).EndInit();
            ((ISupportInitialize)(this.rbResend)).EndInit();
            ((ISupportInitialize)(this.rbNew)).EndInit();
            ((ISupportInitialize)(this.chkEmail)).EndInit();
            ((ISupportInitialize)(this.chkSMS)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
