/*
 * Builds and runs one wizard page where the user enters or generates login, name, extension, email
 * and contact details for a number of employees, one row each. ContentArea builds the rows lazily:
 * a LoginCreateOptions control on top and a scrolling panel below, with one row per employee from
 * EmployeeCountPage.EmployeeCount. Events from the options control refill the rows from SIP
 * extensions, mobile extensions, other mobile numbers or an imported DataTable, and switch columns
 * on or off for each mode. Rows are never held in arrays; each lookup re-scans the panel's
 * controls by Tag, and add order keeps the indexes of all columns aligned. IsInputValid is meant
 * to pass before GetNextPage copies the options flags and the row data into static members that
 * later pages read. Dispose drops the panels so the next ContentArea call builds a fresh grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Translations;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// Wizard page implementing IEmployeeWizardPage; its state lives partly in instance fields tied
    /// to the built panels and partly in static fields shared with other pages.
    /// </summary>
    public class EmployeeLoginPage : IEmployeeWizardPage
    {
        /// <summary>
        /// Rebuilt on every GetNextPage call. Keys are either trimmed logins or row indexes as
        /// strings, depending on the mode, and values are names. FillResult reads it back by login.
        /// </summary>
        private static Dictionary<string, string> _employeeLogin2NameLookup;
        /// <summary>
        /// One EmployeeData per row, filled by FillResult only in login mode; in no-login and
        /// other-mobile modes GetNextPage leaves it empty after clearing it.
        /// </summary>
        private static List<EmployeeData> _employeeLoginLookup;
        /// <summary>
        /// Database Ids of the SIP extensions that filled the rows, in row order. FillResult reads
        /// it by row index and falls back to 0 when the list is null or shorter than the row count.
        /// </summary>
        private List<int> _extensionsId = null;
        /// <summary>
        /// Mobile extension Ids in row order, filled by HandelFromMobileExtension and read by
        /// FillResult the same way as the SIP Ids.
        /// </summary>
        private List<int> _mobileExtensionsId = null;
        /// <summary>
        /// Outer panel returned by ContentArea; it holds the options control and the scrolling row
        /// panel. Null means the page has not been built yet or has been disposed.
        /// </summary>
        private Panel _abovePanel = null;
        /// <summary>
        /// Scrolling grid of rows. Every Tag-based lookup property scans only its direct Controls
        /// collection.
        /// </summary>
        private Panel _belowPanel = null;
        private LoginCreateOptions _options = null;
        /// <summary>
        /// Created with the panels, cleared at the start of each validation and on every options
        /// state change.
        /// </summary>
        private ErrorProvider _errorProvider = null;
        /// <summary>
        /// Column header labels, created once while the first row is built. ReArrangeThePositions
        /// moves them when columns are shown or hidden.
        /// </summary>
        RadLabel lblLogin = null;
        RadLabel lblName = null;
        RadLabel lblExtension = null;
        RadLabel lblEmail = null;
        RadLabel lblNologin = null;
        RadLabel lblTitle = null;
        RadLabel lblPhone = null;
        RadLabel lblPrivatePhone = null;
        RadLabel lblPrivateMobile = null;
        RadLabel lblLocation = null;
        RadLabel lblAccessLevel = null;
        RadLabel lblAccessRight = null;
        RadLabel lblBy = null;
        RadLabel lblValidationMessage = null;
        /// <summary>
        /// After the build these point at the last row's boxes only. The rest of the class reaches
        /// boxes through the Tag-filtered list properties, not through these fields.
        /// </summary>
        RadTextBox txtName = null;
        RadTextBox txtExtension = null;
        RadTextBox txtEmail = null;
        RadTextBox txtTitle = null;
        RadTextBox txtPhone = null;
        RadTextBox txtPrivatePhone = null;
        RadTextBox txtPrivateMobile = null;
        RadTextBox txtBy = null;
        RadTextBox txtLocation = null;
        RadTextBox txtAccessRight = null;
        RadTextBox txtAccessLevel = null;
        /// <summary>
        /// Select-all box placed above the rows. Its Tag is an empty string, so BtnCheckBoxs, which
        /// filters on Tag "checkBox", leaves it out without failing on a null Tag.
        /// </summary>
        RadCheckBox _btnchkAllNologin = null;
        /// <summary>
        /// Holds the checkbox of the last row created.
        /// </summary>
        RadCheckBox btnCheck = null;
        /// <summary>
        /// Pixel spacing between columns; it is also used as the height of every row text box (148
        /// x 20).
        /// </summary>
        private const int Gap = 20;
        /// <summary>
        /// Four static flags copied from the options control in GetNextPage so later pages can read
        /// the chosen mode without this instance.
        /// </summary>
        private static bool _isNoLogin;
        private static bool _fromExtension;
        private static bool _fromMobileExtension;
        private static bool _fromImport;
        private bool _isDisposed = false;
        /// <summary>
        /// Running vertical position while the grid is built: it starts below the options control,
        /// then grows by the header height and by each row's height.
        /// </summary>
        private int locationY = 0;

        public static bool IsNoLogin => _isNoLogin;

        public static bool FromExtension => _fromExtension;

        public static bool FromMobileExtension => _fromMobileExtension;

        public static bool FromImport => _fromImport;

        /// <summary>
        /// Page caption, passed through Translation.GetTranslation like every visible string on
        /// this page.
        /// </summary>
        public string Title => Translation.GetTranslation("Logins and names");

        public bool IsDisposed => _isDisposed;

        public static Dictionary<string, string> EmployeeLogin2NameLookup => _employeeLogin2NameLookup;

        public static List<EmployeeData> EmployeeLoginLookup => _employeeLoginLookup;

        /// <summary>
        /// Sibling pages of the wizard. A row checkbox change disposes most of them, and
        /// GetNextPage looks up the next page among them.
        /// </summary>
        public List<IEmployeeWizardPage> Pages { get; set; }

        /// <summary>
        /// Builds the whole grid on first access and returns the same panel afterwards, so user
        /// edits survive going back and forth. Example: with EmployeeCount 3 it creates three rows
        /// whose checkboxes are named "0", "1" and "2" and whose login controls are named "login1"
        /// to "login3".
        /// </summary>
        public Panel ContentArea
        {
            get
            {
                // Both panels are null only before the first build or after Dispose; any other
                // call skips straight to the return.
                if (_abovePanel == null && _belowPanel == null)
                {
                    _abovePanel = new Panel();
                    _belowPanel = new Panel();
                    _errorProvider = new ErrorProvider();
                    _options = new LoginCreateOptions();
                    // These three handlers are how the options control drives the grid: a mode
                    // change, a set-email-for-all request and a data import.
                    _options.OnStateChanged += _options_OnStateChanged;
                    _options.OnSetEmail4All += _options_OnSetEmail4All;
                    _options.OnImportEmployeeData += _options_OnImportEmployeeData;
                    // Scroll and wheel handlers hide the options control while the rows are
                    // scrolled down and show it again at the top.
                    _belowPanel.Scroll += _belowPanel_Scroll1;
                    _belowPanel.MouseWheel += _belowPanel_MouseWheel;
                    _belowPanel.MouseEnter += _belowPanel_MouseEnter;
                    _options.Location = new Point(3, 3);
                    _options.Width = 275;
                    _abovePanel.Controls.Add(_options);
                    // The header row sits 30 pixels below the options control, which leaves room
                    // for the select-all checkbox placed 10 pixels below it.
                    locationY = _options.Height + 30;
                    _btnchkAllNologin = new RadCheckBox();
                    _btnchkAllNologin.Location = new Point(3, _options.Height + 10);
                    _btnchkAllNologin.Text = Translation.GetTranslation("Select all for nologin");
                    _btnchkAllNologin.CheckStateChanged += _btnchkAllNologin_CheckStateChanged;
                    _btnchkAllNologin.Tag = "";
                    lblNologin = new RadLabel();
                    lblNologin.Text = Translation.GetTranslation("NoLogin");
                    lblNologin.Location = new Point(3, locationY);
                    lblLogin = new RadLabel();
                    lblLogin.Text = Translation.GetTranslation("Login1");
                    // The login header shares the NoLogin header's Top; its Left is set inside the
                    // row loop once a login control exists to align with.
                    lblLogin.Top = lblNologin.Top;
                    // The first row starts one label height below the headers.
                    locationY += lblLogin.Height;
                    _belowPanel.Controls.Add(_btnchkAllNologin);
                    _belowPanel.Controls.Add(lblNologin);
                    _belowPanel.Controls.Add(lblLogin);

                    // i runs from 1 to EmployeeCount inclusive; it gives 1-based control names and
                    // "# i" captions, while checkbox names store the 0-based index.
                    for (int i = 1; i <= EmployeeCountPage.EmployeeCount; i++)
                    {
                        btnCheck = new RadCheckBox();
                        btnCheck.Location = new Point(15, locationY + 3);
                        btnCheck.CheckStateChanged += BtnCheck_CheckStateChanged;
                        btnCheck.Width = 10;
                        // HandleNoLogin parses this back with Int32.Parse to index the Tag lists,
                        // so the first row (i = 1) stores "0".
                        btnCheck.Name = (i - 1).ToString();
                        // BtnCheckBoxs selects row checkboxes by this exact Tag.
                        btnCheck.Tag = "checkBox";
                        LabelWithTextBox txtlogin = new LabelWithTextBox("# " + i.ToString(), "", true);
                        txtlogin.Location = new Point(0, locationY);
                        txtlogin.Tag = "login";
                        txtlogin.Name = "login" + i.ToString();
                        // Each column's Left is the previous control's Right plus Gap. Example:
                        // the checkbox at x 15 with width 10 ends at 25, so the login control
                        // starts at 45 and the name box sits 20 pixels after the login control's
                        // right edge.
                        txtlogin.Left = btnCheck.Right + Gap;
                        txtName = new RadTextBox();
                        txtName.Size = new Size(148, Gap);
                        txtName.Tag = "name";
                        txtName.Name = "name" + i.ToString();
                        txtName.Left = txtlogin.Right + Gap;
                        txtName.Top = txtlogin.Top;
                        txtExtension = new RadTextBox();
                        txtExtension.Size = new Size(148, Gap);
                        txtExtension.Tag = "extension";
                        txtExtension.Name = "extension" + i.ToString();
                        txtExtension.Left = txtName.Right + Gap;
                        txtExtension.Top = txtName.Top;
                        txtEmail = new RadTextBox();
                        txtEmail.Size = new Size(148, Gap);
                        txtEmail.Tag = "email";
                        txtEmail.Name = "email" + i.ToString();
                        txtEmail.Left = txtExtension.Right + Gap;
                        txtEmail.Top = txtExtension.Top;
                        txtTitle = new RadTextBox();
                        txtTitle.Size = new Size(148, Gap);
                        txtTitle.Tag = "title";
                        txtTitle.Name = "title" + i.ToString();
                        txtTitle.Left = txtEmail.Right + Gap;
                        txtTitle.Top = txtEmail.Top;
                        txtPhone = new RadTextBox();
                        txtPhone.Size = new Size(148, Gap);
                        txtPhone.Tag = "phone";
                        txtPhone.Name = "phone" + i.ToString();
                        txtPhone.Left = txtTitle.Right + Gap;
                        txtPhone.Top = txtTitle.Top;
                        txtPrivatePhone = new RadTextBox();
                        txtPrivatePhone.Size = new Size(148, Gap);
                        txtPrivatePhone.Tag = "privatePhone";
                        txtPrivatePhone.Name = "privatePhone" + i.ToString();
                        txtPrivatePhone.Left = txtPhone.Right + Gap;
                        txtPrivatePhone.Top = txtPhone.Top;
                        txtPrivateMobile = new RadTextBox();
                        txtPrivateMobile.Size = new Size(148, Gap);
                        txtPrivateMobile.Tag = "privateMobile";
                        txtPrivateMobile.Name = "privateMobile" + i.ToString();
                        txtPrivateMobile.Left = txtPrivatePhone.Right + Gap;
                        txtPrivateMobile.Top = txtPrivatePhone.Top;
                        txtBy = new RadTextBox();
                        txtBy.Size = new Size(148, Gap);
                        txtBy.Tag = "by";
                        txtBy.Name = "by" + i.ToString();
                        // Prefilled with the signed-in user's email from Helper.loginResult and
                        // disabled. ClearText skips Tag "by" when it re-enables boxes, so this box
                        // stays disabled.
                        txtBy.Text = Helper.loginResult.UserLogin.EmailAddress;
                        txtBy.Left = txtPrivateMobile.Right + Gap;
                        txtBy.Top = txtPrivateMobile.Top;
                        txtBy.ReadOnly = true;
                        txtBy.Enabled = false;
                        txtLocation = new RadTextBox();
                        txtLocation.Size = new Size(148, Gap);
                        // Location, access right and access level boxes start hidden; the
                        // state-change handler shows them only in import mode.
                        txtLocation.Visible = false;
                        txtLocation.Tag = "location";
                        txtLocation.Name = "location" + i.ToString();
                        txtLocation.Left = txtBy.Right + Gap;
                        txtLocation.Top = txtBy.Top;
                        txtAccessRight = new RadTextBox();
                        txtAccessRight.Size = new Size(148, Gap);
                        txtAccessRight.Visible = false;
                        txtAccessRight.Tag = "accessRight";
                        txtAccessRight.Name = "accessRight" + i.ToString();
                        txtAccessRight.Left = txtLocation.Right + Gap;
                        txtAccessRight.Top = txtLocation.Top;
                        txtAccessLevel = new RadTextBox();
                        txtAccessLevel.Size = new Size(148, Gap);
                        txtAccessLevel.Visible = false;
                        txtAccessLevel.Tag = "accessLevel";
                        txtAccessLevel.Name = "accessLevel" + i.ToString();
                        txtAccessLevel.Left = txtAccessRight.Right + Gap;
                        txtAccessLevel.Top = txtAccessRight.Top;

                        // Headers are created only with the first row and take its boxes'
                        // positions. Every row uses the same Left chain, so they line up over all
                        // rows.
                        if (i == 1)
                        {
                            lblName = new RadLabel();
                            lblName.Text = Translation.GetTranslation("Name");
                            lblName.Tag = "name";
                            lblName.Left = txtlogin.Right + Gap;
                            lblName.Top = lblLogin.Top;
                            _belowPanel.Controls.Add(lblName);

                            lblExtension = new RadLabel();
                            lblExtension.Text = Translation.GetTranslation("Extension");
                            lblExtension.Tag = "extension";
                            lblExtension.Left = txtName.Right + Gap;
                            lblExtension.Top = lblName.Top;
                            _belowPanel.Controls.Add(lblExtension);

                            lblEmail = new RadLabel();
                            lblEmail.Text = Translation.GetTranslation("Email");
                            lblEmail.Tag = "email";
                            lblEmail.Left = txtExtension.Right + Gap;
                            lblEmail.Top = lblExtension.Top;
                            _belowPanel.Controls.Add(lblEmail);

                            lblTitle = new RadLabel();
                            lblTitle.Text = Translation.GetTranslation("Title");
                            lblTitle.Tag = "title";
                            lblTitle.Left = txtEmail.Right + Gap;
                            lblTitle.Top = lblEmail.Top;
                            _belowPanel.Controls.Add(lblTitle);

                            lblPhone = new RadLabel();
                            lblPhone.Text = Translation.GetTranslation("Phone");
                            lblPhone.Tag = "phone";
                            lblPhone.Left = txtTitle.Right + Gap;
                            lblPhone.Top = lblTitle.Top;
                            _belowPanel.Controls.Add(lblPhone);

                            lblPrivatePhone = new RadLabel();
                            lblPrivatePhone.Text = Translation.GetTranslation("Private Phone");
                            lblPrivatePhone.Tag = "privatePhone";
                            lblPrivatePhone.Left = txtPhone.Right + Gap;
                            lblPrivatePhone.Top = lblPhone.Top;
                            _belowPanel.Controls.Add(lblPrivatePhone);

                            lblPrivateMobile = new RadLabel();
                            lblPrivateMobile.Text = Translation.GetTranslation("Private Mobile");
                            lblPrivateMobile.Tag = "privateMobile";
                            lblPrivateMobile.Left = txtPrivatePhone.Right + Gap;
                            lblPrivateMobile.Top = lblPrivatePhone.Top;
                            _belowPanel.Controls.Add(lblPrivateMobile);

                            lblBy = new RadLabel();
                            lblBy.Text = Translation.GetTranslation("By");
                            lblBy.Tag = "by";
                            lblBy.Left = txtPrivateMobile.Right + Gap;
                            lblBy.Top = lblPrivateMobile.Top;
                            _belowPanel.Controls.Add(lblBy);

                            lblLocation = new RadLabel();
                            lblLocation.Text = Translation.GetTranslation("Location");
                            lblLocation.Visible = false;
                            lblLocation.Tag = "location";
                            lblLocation.Left = txtBy.Right + Gap;
                            lblLocation.Top = lblBy.Top;
                            _belowPanel.Controls.Add(lblLocation);

                            lblAccessRight = new RadLabel();
                            lblAccessRight.Text = Translation.GetTranslation("Access Rights");
                            lblAccessRight.Visible = false;
                            lblAccessRight.Tag = "accessRight";
                            lblAccessRight.Left = txtLocation.Right + Gap;
                            lblAccessRight.Top = lblLocation.Top;
                            _belowPanel.Controls.Add(lblAccessRight);

                            lblAccessLevel = new RadLabel();
                            lblAccessLevel.Text = Translation.GetTranslation("Access Level");
                            lblAccessLevel.Visible = false;
                            lblAccessLevel.Tag = "accessLevel";
                            lblAccessLevel.Left = txtAccessRight.Right + Gap;
                            lblAccessLevel.Top = lblAccessRight.Top;
                            _belowPanel.Controls.Add(lblAccessLevel);
                        }

                        // Runs on every pass, but every login control gets the same Left, so the
                        // result matches the first row.
                        lblLogin.Left = txtlogin.Left + 35;

                        // All controls of one row are added together and rows are added in order,
                        // so the k-th entry of each Tag-filtered list always belongs to row k. The
                        // lookup properties rely on this.
                        _belowPanel.Controls.Add(btnCheck);
                        _belowPanel.Controls.Add(txtlogin);
                        _belowPanel.Controls.Add(txtName);
                        _belowPanel.Controls.Add(txtExtension);
                        _belowPanel.Controls.Add(txtEmail);
                        _belowPanel.Controls.Add(txtTitle);
                        _belowPanel.Controls.Add(txtPhone);
                        _belowPanel.Controls.Add(txtPrivatePhone);
                        _belowPanel.Controls.Add(txtPrivateMobile);
                        _belowPanel.Controls.Add(txtBy);
                        _belowPanel.Controls.Add(txtLocation);
                        _belowPanel.Controls.Add(txtAccessRight);
                        _belowPanel.Controls.Add(txtAccessLevel);

                        // The next row starts directly below this row's login control.
                        locationY += txtlogin.Height;
                    }
                    // Message label below the last row, used by the extension-based fills to
                    // report an already existing login.
                    lblValidationMessage = new RadLabel();
                    lblValidationMessage.Left = 65;
                    lblValidationMessage.Top = locationY + 25;
                    _belowPanel.Controls.Add(lblValidationMessage);

                    // The row panel is nested in the outer panel and docked to fill it, with
                    // AutoScroll giving a scrollbar when the rows outgrow it.
                    _abovePanel.Controls.Add(_belowPanel);
                    _belowPanel.AutoScroll = true;
                    _belowPanel.Height = locationY;
                    _belowPanel.Dock = DockStyle.Fill;
                    // Resets the flag that Dispose sets, so IsDisposed is false again after a
                    // rebuild.
                    _isDisposed = false;
                }
                return _abovePanel;
            }
        }

        /// <summary>
        /// Focusing the panel on hover lets it receive MouseWheel events, which WinForms sends to
        /// the focused control.
        /// </summary>
        private void _belowPanel_MouseEnter(object sender, EventArgs e)
        {
            _belowPanel.Focus();
        }

        /// <summary>
        /// AutoScrollPosition.Y is 0 at the top and negative once scrolled, so the options control
        /// is visible only when the rows are scrolled fully up.
        /// </summary>
        private void _belowPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_belowPanel.AutoScrollPosition.Y == 0)
            {
                _options.Visible = true;
            }
            else
                _options.Visible = false;
        }

        private void _btnchkAllNologin_CheckStateChanged(object sender, EventArgs e)
        {
            // The sender is the select-all box, the only control wired to this handler.
            bool isChecked = (sender as RadCheckBox).Checked;
            // Unchecking select-all sets the options' IsNoLogin to true; checking it leaves that
            // flag unchanged.
            if (!isChecked)
            {
                _options.IsNoLogin = true;
            }
            // A background task marshals back to the UI thread through RunInvoke. Setting Checked
            // on each row checkbox raises its CheckStateChanged, so each row whose state changes
            // runs BtnCheck_CheckStateChanged and HandleNoLogin.
            Task.Run(() => RunInvoke(() =>
            {
                GetControls<RadCheckBox>().ToList().ForEach(x => x.Checked = isChecked);
            }));
        }

        private void BtnCheck_CheckStateChanged(object sender, EventArgs e)
        {
            // The sender's Name carries the 0-based row index that HandleNoLogin parses.
            RadCheckBox selectedCheckBox = sender as RadCheckBox;

            // HandleNoLogin runs on the UI thread through a background task. The following line
            // then disposes every page except this one and EmployeeCountPage, so later pages
            // rebuild from the changed rows. Pages must be set before any row is toggled.
            Task.Run(() => RunInvoke(() => HandleNoLogin(selectedCheckBox)));
            Pages.Where(p => p.GetType() != this.GetType() && p.GetType() != typeof(EmployeeCountPage)).ToList().ForEach(p => p.Dispose());
        }
       

        /// <summary>
        /// Collects controls of type T from what Helper.GetControls returns for the row panel's
        /// controls.
        /// </summary>
        private List<T> GetControls<T>() where T : Control
        {
            return Helper.GetControls(_belowPanel.Controls).OfType<T>().ToList();
        }

        /// <summary>
        /// Scrolling down hides the options control and reaching position 0 shows it; scrolling up
        /// to any other position changes nothing.
        /// </summary>
        private void _belowPanel_Scroll1(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && e.NewValue > e.OldValue)
            {
                _options.Visible = false;
            }
            else if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && e.NewValue == 0)
            {
                _options.Visible = true;
            }
        }

        /// <summary>
        /// Copies imported rows into the grid in order, skipping any row whose Login already exists
        /// according to EmployeeWizardHelper.IsLoginExist. Example: with 5 table rows where row 2's
        /// login exists and 3 grid rows, table rows 1, 3 and 4 fill grid rows 0, 1 and 2, and row 5
        /// hits the early return. The Login column is required; missing optional columns leave the
        /// box empty.
        /// </summary>
        private void _options_OnImportEmployeeData(DataTable dtEmployeeData)
        {
            // The lists are built once before the loop; countRow indexes them and advances only
            // for rows that were copied.
            List<LabelWithTextBox> txtLogins = LoginTextBoxs;
            List<RadTextBox> txtNames = NameTextBoxs;
            List<RadTextBox> txtEmail = EmailTextBoxs;
            List<RadTextBox> txtExtension = ExtensionTextBoxs;
            List<RadTextBox> txtTitle = TitleTextBoxs;
            List<RadTextBox> txtPhone = PhoneTextBoxs;
            List<RadTextBox> txtPrivatePhone = PrivatePhoneTextBoxs;
            List<RadTextBox> txtPrivateMobile = PrivateMobileTextBoxs;
            List<RadTextBox> txtAccessLevel = AccessLevelTextBoxs;
            List<RadTextBox> txtLocation = LocationTextBoxs;
            List<RadTextBox> txtAccessRight = AccessRightTextBoxs;

            int countRow = 0;
            for (int i = 0; i < dtEmployeeData.Rows.Count; i++)
            {
                // Stops when every grid row is already filled, even if the table has more rows.
                if (!(txtLogins.Count > countRow))
                    return;
                DataRow row = dtEmployeeData.Rows[i];
                var login = row["Login"].ToString();
                if (!EmployeeWizardHelper.IsLoginExist(login))
                {
                    txtLogins[countRow].Text = login;
                    txtNames[countRow].Text = dtEmployeeData.Columns.Contains("Name") ? row["Name"].ToString() : "";
                    txtEmail[countRow].Text = dtEmployeeData.Columns.Contains("Email") ? row["Email"].ToString() : "";
                    txtExtension[countRow].Text = dtEmployeeData.Columns.Contains("Extension") ? row["Extension"].ToString() : "";
                    txtTitle[countRow].Text = dtEmployeeData.Columns.Contains("Title") ? row["Title"].ToString() : "";
                    txtPhone[countRow].Text = dtEmployeeData.Columns.Contains("Phone") ? row["Phone"].ToString() : "";
                    txtPrivatePhone[countRow].Text = dtEmployeeData.Columns.Contains("PrivatePhone") ? row["PrivatePhone"].ToString() : "";
                    txtAccessLevel[countRow].Text = dtEmployeeData.Columns.Contains("AccessLevel") ? row["AccessLevel"].ToString() : "";
                    txtLocation[countRow].Text = dtEmployeeData.Columns.Contains("Location") ? row["Location"].ToString() : "";
                    // This column's name contains a space, unlike the other imported column names.
                    txtAccessRight[countRow].Text = dtEmployeeData.Columns.Contains("Access Rights") ? row["Access Rights"].ToString() : "";
                    txtPrivateMobile[countRow].Text = dtEmployeeData.Columns.Contains("PrivateMobile") ? row["PrivateMobile"].ToString() : "";
                    countRow++;
                }
            }
        }

        /// <summary>
        /// Applies one address to the email column, but only in login mode. A box gets the address
        /// when it is blank, or whatever it holds when isOverrideExisting is true.
        /// </summary>
        private void _options_OnSetEmail4All(string email, bool isOverrideExisting)
        {
            if (!_options.IsNoLogin)
            {
                List<RadTextBox> emailTextBoxs = EmailTextBoxs;
                for (int i = 0; i < emailTextBoxs.Count; i++)
                {
                    if (string.IsNullOrWhiteSpace(emailTextBoxs[i].Text) | isOverrideExisting)
                    {
                        emailTextBoxs[i].Text = email;
                    }
                }
            }
        }


        /// <summary>
        /// Every LabelWithTextBox directly in the row panel, in add order, so index k is row k.
        /// Like the other list properties it rescans and allocates a new list on each access, so
        /// loops that use it inside their body scan the panel on every pass.
        /// </summary>
        private List<LabelWithTextBox> LoginTextBoxs
        {
            get
            {
                var result = new List<LabelWithTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is LabelWithTextBox txtbox)
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Name boxes by Tag. Every RadTextBox added to the panel gets a Tag in ContentArea, so
        /// Tag.ToString() here has a value to work on.
        /// </summary>
        private List<RadTextBox> NameTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "name")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Email boxes by Tag, in row order; IsInputValid, FillResult and the fill handlers index
        /// it by row.
        /// </summary>
        private List<RadTextBox> EmailTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "email")
                    {
                        result.Add(txtbox);

                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Extension boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> ExtensionTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "extension")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Title boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> TitleTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "title")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Phone boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> PhoneTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "phone")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Private phone boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> PrivatePhoneTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "privatePhone")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Private mobile boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> PrivateMobileTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "privateMobile")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Location boxes by Tag; they are visible only in import mode, but they exist in every
        /// mode.
        /// </summary>
        private List<RadTextBox> LocationTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "location")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Access level boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> AccessLevelTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "accessLevel")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Access right boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> AccessRightTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "accessRight")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The read-only "By" boxes by Tag, in row order.
        /// </summary>
        private List<RadTextBox> ByTextBoxs
        {
            get
            {
                var result = new List<RadTextBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadTextBox txtbox && txtbox.Tag.ToString() == "by")
                    {
                        result.Add(txtbox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Row checkboxes only. The select-all box has a different Tag, so index k here is row k.
        /// </summary>
        private List<RadCheckBox> BtnCheckBoxs
        {
            get
            {
                var result = new List<RadCheckBox>();
                foreach (Control control in _belowPanel.Controls)
                {
                    if (control is RadCheckBox checkBox && checkBox.Tag.ToString() == "checkBox")
                    {
                        result.Add(checkBox);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Runs checks in a fixed order; the first failure marks the control through the error
        /// provider or a message box, focuses it where one is marked, and returns false. The checks
        /// that apply depend on the options mode; true means all of them passed.
        /// </summary>
        public bool IsInputValid()
        {
            // Drops error marks left by an earlier attempt.
            _errorProvider.Clear();

            // An enabled login box must not be blank. Rows whose checkbox is checked have disabled
            // login boxes, so HandleNoLogin exempts them.
            LabelWithTextBox firstTextBoxWithEmptyTextBox = LoginTextBoxs.Where(txt => string.IsNullOrWhiteSpace(txt.Text) && txt.Enabled).FirstOrDefault();
            if (firstTextBoxWithEmptyTextBox != null)
            {
                _errorProvider.SetError(firstTextBoxWithEmptyTextBox, "<" + Translation.GetTranslation("cannot be empty!") + ">");
                firstTextBoxWithEmptyTextBox.Focus();
                return false;
            }

            // Login mode only; the no-login and other-mobile modes go to the else branch, which
            // checks only email format.
            if (!_options.IsNoLogin && !_options.FromOtherMobile)
            {

                // A login compared with itself counts once, so a count above 1 means another
                // enabled box holds an equal value according to StringExtentions.IsEquals.
                foreach (var login in LoginTextBoxs)
                {
                    if (LoginTextBoxs.Where(cc => StringExtentions.IsEquals(cc.Text, login.Text)
                                                 && cc.Enabled).Count() > 1)
                    {
                        var msg = Translation.GetTranslation("Login name should be unique !!");
                        RadMessageBox.Show(msg, Translation.GetTranslation("Employee Wizard"),
                                            MessageBoxButtons.OK, RadMessageIcon.Info);
                        return false;
                    }
                }
                // Every login box, enabled or not, is trimmed and checked against existing logins;
                // the first match is marked and focused.
                foreach (var login in LoginTextBoxs)
                {
                    if (EmployeeWizardHelper.IsLoginExist(login.Text.Trim()))
                    {
                        _errorProvider.SetError(login, "<" + Translation.GetTranslation("Same login exist!") + ">");
                        login.Focus();
                        return false;
                    }
                    // Clears the red tint that the extension-based fills put on logins found to
                    // exist.
                    login.BackColor = Color.Transparent;
                }
                lblValidationMessage.Text = string.Empty;
                lblValidationMessage.Visible = false;
                // Outside manual entry, names and extensions are required and emails, when filled,
                // must have a valid format.
                if (!_options.IsManual)
                {
                    RadTextBox firstTextBoxWithEmptyName = NameTextBoxs
                                          .Where(txt => string.IsNullOrWhiteSpace(txt.Text)).FirstOrDefault();

                    if (firstTextBoxWithEmptyName != null && firstTextBoxWithEmptyName.Enabled)
                    {
                        _errorProvider.SetError(firstTextBoxWithEmptyName, "<" + Translation.GetTranslation("Cannot be empty!") + ">");
                        firstTextBoxWithEmptyName.Focus();
                        return false;
                    }

                    // Only enabled extension boxes count, so extensions are not required on rows
                    // turned into no-login rows.
                    RadTextBox firstTextBoxWithEmptyExtension = ExtensionTextBoxs
                                          .Where(txt => string.IsNullOrWhiteSpace(txt.Text) && txt.Enabled).FirstOrDefault();

                    if (firstTextBoxWithEmptyExtension != null)
                    {
                        _errorProvider.SetError(firstTextBoxWithEmptyExtension, "<" + Translation.GetTranslation("Cannot be empty!") + ">");
                        firstTextBoxWithEmptyExtension.Focus();
                        return false;
                    }

                    // Blank emails pass here; only non-blank text goes through
                    // Helper.IsValidEmail.
                    RadTextBox firstTextInvalidEmailTextBox = EmailTextBoxs
                                       .Where(txt => !string.IsNullOrWhiteSpace(txt.Text) && !Helper.IsValidEmail(txt.Text)).FirstOrDefault();

                    if (firstTextInvalidEmailTextBox != null && firstTextInvalidEmailTextBox.Enabled)
                    {
                        _errorProvider.SetError(firstTextInvalidEmailTextBox, "<" + Translation.GetTranslation("invalid email address!") + ">");
                        firstTextInvalidEmailTextBox.Focus();
                        return false;
                    }
                }

                // In manual mode a name is required only on rows whose login box is disabled,
                // meaning rows whose checkbox is checked. Example: with row 2 checked and its name
                // empty, the error lands on name box index 1.
                if (_options.IsManual)
                {
                    for (int i = 1; i <= EmployeeCountPage.EmployeeCount; i++)
                    {
                        if (string.IsNullOrEmpty(NameTextBoxs[i - 1].Text) && !LoginTextBoxs[i - 1].Enabled)
                        {
                            _errorProvider.SetError(NameTextBoxs[i - 1], "<" + Translation.GetTranslation("Cannot be empty!") + ">");
                            NameTextBoxs[i - 1].Focus();
                            return false;
                        }
                    }
                    RadTextBox firstTextInvalidEmailTextBox = EmailTextBoxs
                                      .Where(txt => !string.IsNullOrWhiteSpace(txt.Text) && !Helper.IsValidEmail(txt.Text)).FirstOrDefault();

                    if (firstTextInvalidEmailTextBox != null)
                    {
                        _errorProvider.SetError(firstTextInvalidEmailTextBox, "<" + Translation.GetTranslation("invalid email address!") + ">");
                        firstTextInvalidEmailTextBox.Focus();
                        return false;
                    }
                }

                // When rows come from SIP or mobile extensions, every email box must be filled,
                // with no Enabled filter.
                if (_options.FromExtension || _options.FromMobileExtension)
                {
                    RadTextBox firstTextBoxWithEmptyEmail = EmailTextBoxs
                                        .Where(txt => string.IsNullOrWhiteSpace(txt.Text)).FirstOrDefault();

                    if (firstTextBoxWithEmptyEmail != null)
                    {
                        _errorProvider.SetError(firstTextBoxWithEmptyEmail, "<" + Translation.GetTranslation("Cannot be empty!") + ">");
                        firstTextBoxWithEmptyEmail.Focus();
                        return false;
                    }
                }
            }
            else
            {
                RadTextBox firstTextInvalidEmailTextBox = EmailTextBoxs
                                     .Where(txt => !string.IsNullOrWhiteSpace(txt.Text) && !Helper.IsValidEmail(txt.Text)).FirstOrDefault();

                if (firstTextInvalidEmailTextBox != null)
                {
                    _errorProvider.SetError(firstTextInvalidEmailTextBox, "<" + Translation.GetTranslation("Invalid email address!") + ">");
                    firstTextInvalidEmailTextBox.Focus();
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Publishes the mode flags and the row data into static members for later pages, then
        /// returns EmployeeFunctionKeyPage from Pages. It does not validate by itself.
        /// </summary>
        public IEmployeeWizardPage GetNextPage()
        {
            // IsNoLogin is published from the options control.
            _isNoLogin = _options.IsNoLogin;
            _fromExtension = _options.FromExtension;
            _fromMobileExtension = _options.FromMobileExtension;
            _fromImport = _options.FromImport;
            // Created on first use, then cleared, so entries from an earlier pass through the page
            // never remain.
            if (_employeeLogin2NameLookup == null)
            {
                _employeeLogin2NameLookup = new Dictionary<string, string>();
            }
            if (_employeeLoginLookup == null)
            {
                _employeeLoginLookup = new List<EmployeeData>();
            }
            _employeeLogin2NameLookup.Clear();
            _employeeLoginLookup.Clear();
            var index = 0;
            // Key choice per row: no-login and other-mobile use the row index; login mode with any
            // disabled login uses the login for enabled rows and the index for disabled ones;
            // otherwise it uses the login. Example: enabled "anna" named "Anna B" plus disabled
            // row 1 named "Bob" gives {"anna": "Anna B", "1": "Bob"}. Assigning through the
            // indexer makes a repeated key overwrite the earlier value.
            foreach (var login in LoginTextBoxs.Select(txt => txt.Text.Trim()))
            {
                if (_options.IsNoLogin || _options.FromOtherMobile)
                {
                     _employeeLogin2NameLookup[index.ToString()] = login;
                }
                else if (LoginTextBoxs.Any(txt => !txt.Enabled))
                {
                    if (LoginTextBoxs[index].Enabled)
                    {
                        _employeeLogin2NameLookup[login] = NameTextBoxs[index].Text.Trim();

                    }
                    else
                        _employeeLogin2NameLookup[index.ToString()] = NameTextBoxs[index].Text.Trim();
                }
                else
                {
                    _employeeLogin2NameLookup[login] = NameTextBoxs[index].Text.Trim();
                }

                index++;
            }

            // In login mode the list gets one fresh EmployeeData per row before FillResult writes
            // into it by index.
            if (!_options.IsNoLogin && !_options.FromOtherMobile)
            {


                for (int i = 0; i < EmployeeCountPage.EmployeeCount; i++)
                {
                    _employeeLoginLookup.Add(new EmployeeData());
                }
                FillResult(_employeeLoginLookup);
            }
            // The next page is taken from the existing Pages list.
            IEmployeeWizardPage nextPage = EmployeeWizardHelper.GetWizardPage(Pages, typeof(EmployeeFunctionKeyPage));
            return nextPage;
        }

        /// <summary>
        /// Disposes every page in Pages, this one included, so going forward again rebuilds each
        /// page; the null result is left to the wizard host.
        /// </summary>
        public IEmployeeWizardPage GetPreviousPage()
        {
            foreach (var page in Pages)
            {
                page.Dispose();
            }
            return null;
        }


        /// <summary>
        /// Writes the row contents into employeesData by row index; the list must have at least one
        /// entry per row. In login mode it expects GetNextPage to have filled
        /// _employeeLogin2NameLookup first, because unchecked rows look their name up by login.
        /// </summary>
        public void FillResult(List<EmployeeData> employeesData)
        {
            var index = 0;
            // In these modes the login column holds the names and the email column holds the
            // emails.
            if (_options.IsNoLogin || _options.FromOtherMobile)
            {
                List<LabelWithTextBox> loginTextBoxs = LoginTextBoxs;
                for (int i = 0; i < loginTextBoxs.Count; i++)
                {
                    employeesData[i].Name = loginTextBoxs[i].Text.Trim();
                    employeesData[i].EmailAddress = EmailTextBoxs[i].Text.Trim();
                }
            }
            else
            {
                // Trimmed snapshots of each column, indexed by row like the lists they come from.
                List<string> emails = new List<string>();
                emails.AddRange(EmailTextBoxs.Select(n => n.Text.Trim()).ToList());

                List<string> extensions = new List<string>();
                extensions.AddRange(ExtensionTextBoxs.Select(n => n.Text.Trim()).ToList());

                List<string> Title = new List<string>();
                Title.AddRange(TitleTextBoxs.Select(n => n.Text.Trim()).ToList());

                List<string> Phone = new List<string>();
                Phone.AddRange(PhoneTextBoxs.Select(n => n.Text.Trim()).ToList());

                List<string> PrivatePhone = new List<string>();
                PrivatePhone.AddRange(PrivatePhoneTextBoxs.Select(n => n.Text.Trim()).ToList());

                List<string> PrivateMobile = new List<string>();
                PrivateMobile.AddRange(PrivateMobileTextBoxs.Select(n => n.Text.Trim()).ToList());


                // Checked state per row; a checked row becomes a no-login employee.
                List<bool> chkedValue = new List<bool>();
                chkedValue.AddRange(BtnCheckBoxs.Select(n => n.Checked).ToList());

                foreach (var login in LoginTextBoxs.Select(txt => txt.Text.Trim()))
                {
                    // A checked row keeps only name, email and IsNoLogin, skipping login,
                    // extensions and Ids, then moves to the next row.
                    if (BtnCheckBoxs[index].Checked)
                    {
                        employeesData[index].Name = NameTextBoxs[index].Text.Trim();
                        employeesData[index].EmailAddress = EmailTextBoxs[index].Text.Trim();

                        if (chkedValue != null)
                        {
                            employeesData[index].IsNoLogin = chkedValue[index];
                        }
                        else
                        {
                            employeesData[index].IsNoLogin = false;
                        }

                        index++;
                        continue;
                    }

                    // Unchecked rows have enabled login boxes, so GetNextPage stored their names
                    // under the trimmed login; a login missing from the lookup would throw
                    // KeyNotFoundException.
                    employeesData[index].Login = login;
                    employeesData[index].Name = _employeeLogin2NameLookup[login];
                    // Optional fields are set only when non-blank, so blank boxes leave
                    // EmployeeData's own defaults.
                    if (!string.IsNullOrWhiteSpace(extensions[index]))
                    {
                        employeesData[index].Extension = extensions[index];
                    }
                    if (!string.IsNullOrWhiteSpace(Title[index]))
                    {
                        employeesData[index].Title = Title[index];
                    }
                    if (!string.IsNullOrWhiteSpace(Phone[index]))
                    {
                        employeesData[index].Phone = Phone[index];
                    }
                    if (!string.IsNullOrWhiteSpace(PrivatePhone[index]))
                    {
                        employeesData[index].PrivatePhone = PrivatePhone[index];
                    }
                    if (!string.IsNullOrWhiteSpace(PrivateMobile[index]))
                    {
                        employeesData[index].PrivateMobile = PrivateMobile[index];
                    }
                    if (!string.IsNullOrWhiteSpace(emails[index]))
                    {
                        employeesData[index].EmailAddress = emails[index];
                    }
                    else if (Helper.IsValidEmail(login))
                    {
                        employeesData[index].EmailAddress = login;
                    }

                    // Ids follow row position. Example: two SIP Ids and three rows give rows 0 and
                    // 1 their Ids and row 2 the value 0.
                    if (_extensionsId != null && _extensionsId.Count > index)
                    {
                        employeesData[index].SIPExtensionId = _extensionsId[index];
                    }
                    else
                    {
                        employeesData[index].SIPExtensionId = 0;
                    }

                    if (_mobileExtensionsId != null && _mobileExtensionsId.Count > index)
                    {
                        employeesData[index].MobileExtensionId = _mobileExtensionsId[index];
                    }
                    else
                    {
                        employeesData[index].MobileExtensionId = 0;
                    }

                    if (chkedValue != null)
                    {
                        employeesData[index].IsNoLogin = chkedValue[index];
                    }
                    else
                    {
                        employeesData[index].IsNoLogin = false;
                    }

                    if (_options.FromImport)
                    {
                        if (!string.IsNullOrWhiteSpace(extensions[index]))
                        {
                            employeesData[index].Extension = extensions[index];
                        }
                    }
                    index++;
                }

                // Import mode adds location Ids and writes the contact fields again through
                // FillImportedInfo.
                if (_options.FromImport)
                {
                    FillImportedInfo(employeesData);
                }
            }
        }

        /// <summary>
        /// Copies imported contact fields and locations into employeesData by row index; the list
        /// needs one entry per login box. Location text is split on commas and resolved to company
        /// location Ids.
        /// </summary>
        public void FillImportedInfo(List<EmployeeData> employeesData)
        {
            var index = 0;
            List<string> Phone = new List<string>();
            Phone.AddRange(PhoneTextBoxs.Select(n => n.Text.Trim()).ToList());

            List<string> PrivatePhone = new List<string>();
            PrivatePhone.AddRange(PrivatePhoneTextBoxs.Select(n => n.Text.Trim()).ToList());

            List<string> PrivateMobile = new List<string>();
            PrivateMobile.AddRange(PrivateMobileTextBoxs.Select(n => n.Text.Trim()).ToList());

            List<string> Location = new List<string>();
            Location.AddRange(LocationTextBoxs.Select(n => n.Text.Trim()).ToList());

            List<string> Title = new List<string>();
            Title.AddRange(TitleTextBoxs.Select(n => n.Text.Trim()).ToList());

            foreach (var login in LoginTextBoxs.Select(txt => txt.Text.Trim()))
            {
                if (!string.IsNullOrWhiteSpace(Phone[index]))
                {
                    employeesData[index].Phone = Phone[index];
                }
                if (!string.IsNullOrWhiteSpace(PrivatePhone[index]))
                {
                    employeesData[index].PrivatePhone = PrivatePhone[index];
                }
                if (!string.IsNullOrWhiteSpace(PrivateMobile[index]))
                {
                    employeesData[index].PrivateMobile = PrivateMobile[index];
                }
                if (!string.IsNullOrWhiteSpace(Location[index]))
                {
                    // Example: "North,South" becomes ["North", "South"]; GetLocationIDsFromName
                    // trims each name before matching.
                    var locationNames = Location[index].Split(',').ToList();
                    employeesData[index].EmployeeLocationsId = GetLocationIDsFromName(locationNames);
                }
                if (!string.IsNullOrWhiteSpace(Title[index]))
                {
                    employeesData[index].Title = Title[index];
                }
                index++;
            }
        }

        /// <summary>
        /// Resolves location names to Ids against EmployeeWizardHelper.CompanyLocations with a
        /// trimmed, case-sensitive Equals match. Unknown names are skipped and a null list gives an
        /// empty result, but SingleOrDefault throws InvalidOperationException when two company
        /// locations share a name.
        /// </summary>
        private List<int> GetLocationIDsFromName(List<string> locations)
        {
            List<int> ids = new List<int>();
            if (locations != null)
            {
                foreach (var locationName in locations)
                {
                    var location = EmployeeWizardHelper.CompanyLocations.Where(f => f.Name.Trim().Equals(locationName.Trim())).SingleOrDefault();
                    if (location != null)
                    {
                        ids.Add(location.Id);
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Empties both panels and drops the panels and the options control, so the next
        /// ContentArea call rebuilds everything. Once the panels are null, repeated calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (_abovePanel != null && _belowPanel != null)
            {
                _abovePanel.Controls.Clear();
                _abovePanel = null;
                _belowPanel.Controls.Clear();
                _belowPanel = null;
                _options = null;
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Runs whenever the options mode changes. It resets the Id lists, clears errors and all
        /// row text on the UI thread, sets which columns and headers are visible for the mode, then
        /// fills rows from the source that the mode selects.
        /// </summary>
        private void _options_OnStateChanged()
        {
            // Both Id lists are created on the first state change and only cleared afterwards.
            if (_extensionsId == null)
            {
                _extensionsId = new List<int>();
                _mobileExtensionsId = new List<int>();
            }
            _extensionsId.Clear();
            _mobileExtensionsId.Clear();
            // RunInvoke is synchronous, so the errors and text are cleared before visibility and
            // refills start.
            RunInvoke(() => _errorProvider.Clear());
            RunInvoke(() => ClearText());

            // Login mode shows the full column set; location and access columns appear only when
            // importing.
            if (!_options.IsNoLogin && !_options.FromOtherMobile)
            {
                lblLogin.Text = Translation.GetTranslation("Logins");
                lblName.Text = Translation.GetTranslation("Names");
                lblPhone.Visible = true;
                lblPrivatePhone.Visible = true;
                lblPrivateMobile.Visible = true;
                lblName.Visible = true;
                lblEmail.Visible = true;
                lblExtension.Visible = true;
                lblTitle.Visible = true;
                lblBy.Visible = true;
                lblNologin.Visible = true;

                for (int i = 0; i < EmployeeCountPage.EmployeeCount; i++)
                {
                    LoginTextBoxs[i].Visible = true;
                    NameTextBoxs[i].Visible = true;
                    EmailTextBoxs[i].Visible = true;
                    ExtensionTextBoxs[i].Visible = true;
                    PhoneTextBoxs[i].Visible = true;
                    PrivatePhoneTextBoxs[i].Visible = true;
                    PrivateMobileTextBoxs[i].Visible = true;
                    TitleTextBoxs[i].Visible = true;
                    ByTextBoxs[i].Visible = true;
                    AccessLevelTextBoxs[i].Visible = _options.FromImport;
                    LocationTextBoxs[i].Visible = _options.FromImport;
                    AccessRightTextBoxs[i].Visible = _options.FromImport;
                }
                GetControls<RadCheckBox>().ToList().ForEach(btn => btn.Visible = true);
                lblLocation.Visible = _options.FromImport;
                lblAccessLevel.Visible = _options.FromImport;
                lblAccessRight.Visible = _options.FromImport;
                ReArrangeThePositions();
            }

            // Import mode hides all checkboxes and the NoLogin header, so imported rows cannot be
            // switched to no-login.
            if (_options.FromImport)
            {
                GetControls<RadCheckBox>().ToList().ForEach(btn => btn.Visible = false); lblNologin.Visible = false;
            }

            // No-login and other-mobile show two columns: the login box under a "Names" header and
            // the email box under the name header relabelled "Emails".
            if (_options.IsNoLogin || _options.FromOtherMobile)
            {
                ReArrangeThePositions();
                lblLogin.Text = Translation.GetTranslation("Names");
                lblName.Text = Translation.GetTranslation("Emails");
                for (int i = 0; i < EmployeeCountPage.EmployeeCount; i++)
                {
                    LoginTextBoxs[i].Visible = true;
                    EmailTextBoxs[i].Visible = true;
                    NameTextBoxs[i].Visible = false;
                    ExtensionTextBoxs[i].Visible = false;
                    PhoneTextBoxs[i].Visible = false;
                    PrivatePhoneTextBoxs[i].Visible = false;
                    PrivateMobileTextBoxs[i].Visible = false;
                    TitleTextBoxs[i].Visible = false;
                    ByTextBoxs[i].Visible = false;
                    AccessLevelTextBoxs[i].Visible = false;
                    LocationTextBoxs[i].Visible = false;
                    AccessRightTextBoxs[i].Visible = false;
                }
                lblEmail.Visible = false;
                lblPhone.Visible = false;
                lblPrivatePhone.Visible = false;
                lblPrivateMobile.Visible = false;
                lblExtension.Visible = false;
                lblTitle.Visible = false;
                lblBy.Visible = false;
                lblAccessLevel.Visible = false;
                lblAccessRight.Visible = false;
                lblLocation.Visible = false;
                lblNologin.Visible = false;
                GetControls<RadCheckBox>().ToList().ForEach(btn => btn.Visible = false);

                // Fills names and emails from EmployeeWizardHelper.MobileNumbersOther, skipping
                // names that already exist and stopping once every row is filled.
                if (_options.FromOtherMobile)
                {
                    var mobileNumbers = EmployeeWizardHelper.MobileNumbersOther;
                    List<LabelWithTextBox> loginTextBoxs = LoginTextBoxs;

                    List<RadTextBox> txtEmail = EmailTextBoxs;
                    for (int i = 0, countRow = 0; i < mobileNumbers.Rows.Count; i++)
                    {
                        if (!(loginTextBoxs.Count > countRow))
                            break;
                        var name = mobileNumbers.Rows[i]["Name"].ToString();
                        if (!EmployeeWizardHelper.IsNameExist(name))
                        {
                            loginTextBoxs[countRow].Text = name;
                            txtEmail[countRow].Text = mobileNumbers.Rows[i]["EmailAddress"].ToString();
                            countRow++;
                        }
                    }
                }
            }//From SIP Extensions
            else if (_options.FromExtension)
            {
                var SIPExtensions = EmployeeWizardHelper.SIPExtensions;
                // A new list replaces the one cleared above, and Ids are added in the same order
                // as countRow.
                _extensionsId = new List<int>();
                int countRow = 0;
                List<LabelWithTextBox> txtLogins = LoginTextBoxs;
                List<RadTextBox> txtNames = NameTextBoxs;
                List<RadTextBox> txtEmail = EmailTextBoxs;
                List<RadTextBox> txtExtension = ExtensionTextBoxs;
                for (int i = 0; i < SIPExtensions.Rows.Count; i++)
                {
                    if (!(txtLogins.Count > countRow))
                        break;
                    string login = SIPExtensions.Rows[i]["Extension"].ToString() + "_" + Helper.company.Id.ToString();
                    if (_options.CreateExtensionLoginFromEmail)
                    {
                        login = SIPExtensions.Rows[i]["EmailAddress"].ToString().Trim();
                    }
                    var exist = EmployeeWizardHelper.IsLoginExist(login);
                    if (exist)
                    {
                        txtLogins[countRow].BackColor = Color.FromArgb(120, Color.Red);
                        txtLogins[countRow].IsValid = false;
                        lblValidationMessage.Text = "Login is already exist.";
                        lblValidationMessage.ForeColor = Color.Red;
                        lblValidationMessage.Visible = true;
                    }
                    else
                    {
                        txtLogins[countRow].BackColor = Color.Transparent;
                        txtLogins[countRow].IsValid = true;
                        lblValidationMessage.ForeColor = Color.Black;
                        lblValidationMessage.Text = string.Empty;
                        lblValidationMessage.Visible = false;
                    }
                    txtLogins[countRow].Text = login;
                    txtNames[countRow].Text = SIPExtensions.Rows[i]["Name"].ToString();
                    txtEmail[countRow].Text = SIPExtensions.Rows[i]["EmailAddress"].ToString();
                    txtExtension[countRow].Text = SIPExtensions.Rows[i]["Extension"].ToString();
                    // The Id column must hold Int32 values; unboxing any other type throws
                    // InvalidCastException.
                    _extensionsId.Add((int)SIPExtensions.Rows[i]["Id"]);
                    countRow++;
                }
            }//From MobileExtension
            else if (_options.FromMobileExtension)
            {
                // Mobile extension mode has its own fill routine with a different choice of login.
                HandelFromMobileExtension();
            }
        }

        /// <summary>
        /// Recomputes horizontal positions for the current mode. Login mode puts email after
        /// extension and By after private mobile. Import mode inserts location, access right and
        /// access level after private mobile and moves By after them. No-login mode moves the login
        /// box to the checkbox position with email right after it.
        /// </summary>
        private void ReArrangeThePositions()
        {
            if (!_options.IsNoLogin && !_options.FromOtherMobile)
            {

                // Loops run over rows 1 to EmployeeCount and index with i - 1; the header
                // positions depend only on row 0.
                for (int i = 1; i < EmployeeCountPage.EmployeeCount + 1; i++)
                {
                    LoginTextBoxs[i - 1].Left = BtnCheckBoxs[i-1].Right + Gap;
                    EmailTextBoxs[i - 1].Left = ExtensionTextBoxs[i - 1].Right + Gap;
                    EmailTextBoxs[i - 1].Top = ExtensionTextBoxs[i - 1].Top;
                    ByTextBoxs[i - 1].Left = PrivateMobileTextBoxs[i - 1].Right + Gap;
                    ByTextBoxs[i - 1].Top = PrivateMobileTextBoxs[i - 1].Top;
                }
                lblEmail.Left = ExtensionTextBoxs[0].Right + Gap;
                lblEmail.Top = lblLogin.Top;
                lblBy.Left = PrivateMobileTextBoxs[0].Right + Gap;
                lblBy.Top = lblLogin.Top;

                lblName.Left = NameTextBoxs[0].Left;
                lblName.Top = lblLogin.Top;
                lblLogin.Left = LoginTextBoxs[0].Left + 35;
            }
            // Import implies login mode here, so this block runs after the one above and overrides
            // its By position.
            if (_options.FromImport)
            {
                for (int i = 1; i < EmployeeCountPage.EmployeeCount + 1; i++)
                {
                    LoginTextBoxs[i - 1].Left = BtnCheckBoxs[i - 1].Right + Gap;
                    lblLogin.Left = LoginTextBoxs[0].Left + 35;
                    LocationTextBoxs[i - 1].Left = PrivateMobileTextBoxs[i - 1].Right + Gap;
                    LocationTextBoxs[i - 1].Top = PrivateMobileTextBoxs[i - 1].Top;
                    lblLocation.Left = PrivateMobileTextBoxs[0].Right + Gap;
                    lblLocation.Top = lblLogin.Top;
                    AccessRightTextBoxs[i - 1].Left = LocationTextBoxs[i - 1].Right + Gap;
                    AccessRightTextBoxs[i - 1].Top = LocationTextBoxs[i - 1].Top;
                    lblAccessRight.Left = LocationTextBoxs[0].Right + Gap;
                    lblAccessRight.Top = lblLogin.Top;
                    AccessLevelTextBoxs[i - 1].Left = AccessRightTextBoxs[i - 1].Right + Gap;
                    AccessLevelTextBoxs[i - 1].Top = AccessRightTextBoxs[i - 1].Top;
                    lblAccessLevel.Left = AccessRightTextBoxs[0].Right + Gap;
                    lblAccessLevel.Top = lblLogin.Top;
                    ByTextBoxs[i - 1].Left = AccessLevelTextBoxs[i - 1].Right + Gap;
                    ByTextBoxs[i - 1].Top = AccessLevelTextBoxs[i - 1].Top;
                    lblBy.Left = AccessLevelTextBoxs[0].Right + Gap;
                    lblBy.Top = lblLogin.Top;
                }
            }
            else if (_options.IsNoLogin || _options.FromOtherMobile)
            {
                for (int i = 1; i < EmployeeCountPage.EmployeeCount + 1; i++)
                {
                    LoginTextBoxs[i - 1].Left = BtnCheckBoxs[i - 1].Left;
                    lblLogin.Left = LoginTextBoxs[0].Left + 35;
                    EmailTextBoxs[i - 1].Left = LoginTextBoxs[i - 1].Right + Gap;
                    EmailTextBoxs[i - 1].Top = LoginTextBoxs[i - 1].Top;
                    lblName.Left = LoginTextBoxs[0].Right + Gap;
                    lblName.Top = lblLogin.Top;
                }
            }
        }

        /// <summary>
        /// Fills rows from EmployeeWizardHelper.MobileExtensions. The default login is extension +
        /// "_" + company Id; CreateLoginFromMobile replaces it with the mobile number, and
        /// CreateMobileLoginFromEmail replaces it again with the user email, so email wins when
        /// both are set. Names come from the InvoiceText column.
        /// </summary>
        private void HandelFromMobileExtension()
        {
            var mobileExtensions = EmployeeWizardHelper.MobileExtensions;
            _mobileExtensionsId = new List<int>();
            int countRow = 0;
            List<LabelWithTextBox> txtLogins = LoginTextBoxs;
            List<RadTextBox> txtNames = NameTextBoxs;
            List<RadTextBox> txtEmail = EmailTextBoxs;
            List<RadTextBox> txtExtension = ExtensionTextBoxs;
            for (int i = 0; i < mobileExtensions.Rows.Count; i++)
            {
                // Returns once every grid row is filled; extra source rows are ignored.
                if (!(txtLogins.Count > countRow))
                    return;
                string login = mobileExtensions.Rows[i]["Extension"].ToString().Trim() + "_" + Helper.company.Id.ToString();
                if (_options.CreateLoginFromMobile)
                {
                    login = mobileExtensions.Rows[i]["Mobile"].ToString().Trim();
                }
                if (_options.CreateMobileLoginFromEmail)
                {
                    login = mobileExtensions.Rows[i]["UserEmail"].ToString().Trim();
                }

                var exist = EmployeeWizardHelper.IsLoginExist(login);
                if (exist)
                {
                    txtLogins[countRow].BackColor = Color.FromArgb(120, Color.Red);
                    txtLogins[countRow].IsValid = false;
                    lblValidationMessage.Text = "Login is already exist.";
                    lblValidationMessage.ForeColor = Color.Red;
                    lblValidationMessage.Visible = true;
                }
                else
                {
                    txtLogins[countRow].BackColor = Color.Transparent;
                    txtLogins[countRow].IsValid = true;
                    lblValidationMessage.ForeColor = Color.Black;
                    lblValidationMessage.Text = string.Empty;
                    lblValidationMessage.Visible = false;
                }
                txtLogins[countRow].Text = login;
                txtNames[countRow].Text = mobileExtensions.Rows[i]["InvoiceText"].ToString();
                txtEmail[countRow].Text = mobileExtensions.Rows[i]["UserEmail"].ToString();
                txtExtension[countRow].Text = mobileExtensions.Rows[i]["Extension"].ToString();
                // Ids must be Int32 to unbox, and they are kept in row order for FillResult.
                _mobileExtensionsId.Add((int)mobileExtensions.Rows[i]["Id"]);
                countRow++;
            }
        }

        /// <summary>
        /// Toggles one row between login and no-login: a checked box disables that row's login and
        /// detail boxes, while name and email stay visible and enabled so the row can still be
        /// named. Unchecking re-enables them. Positions are recomputed first.
        /// </summary>
        private void HandleNoLogin(RadCheckBox selectedCheckBox)
        {
            ReArrangeThePositions();
            // The checkbox Name holds the 0-based row index set in ContentArea.
            int rowIndex = Int32.Parse(selectedCheckBox.Name);
            bool isSelectededCheckBoxChecked = selectedCheckBox.Checked;
            NameTextBoxs[rowIndex].Visible = true;
            EmailTextBoxs[Int32.Parse(selectedCheckBox.Name)].Visible = true;

            LoginTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            ExtensionTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            PhoneTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            PrivatePhoneTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            PrivateMobileTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            TitleTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            AccessLevelTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            LocationTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
            AccessRightTextBoxs[rowIndex].Enabled = !isSelectededCheckBoxChecked;
        }

        /// <summary>
        /// Empties every row's editable boxes, re-enables and untints logins, and resets the
        /// message. It then enables every text box except "By" and unchecks all checkboxes, which
        /// raises CheckStateChanged for boxes that were checked.
        /// </summary>
        private void ClearText()
        {
            for (int i = 0; i < EmployeeCountPage.EmployeeCount; i++)
            {
                LoginTextBoxs[i].Text = "";
                NameTextBoxs[i].Text = "";
                ExtensionTextBoxs[i].Text = "";
                EmailTextBoxs[i].Text = "";
                TitleTextBoxs[i].Text = "";
                AccessLevelTextBoxs[i].Text = "";
                LocationTextBoxs[i].Text = "";
                PhoneTextBoxs[i].Text = "";
                PrivatePhoneTextBoxs[i].Text = "";
                PrivateMobileTextBoxs[i].Text = "";
                AccessRightTextBoxs[i].Text = "";
                LoginTextBoxs[i].Enabled = true;
                LoginTextBoxs[i].BackColor = Color.Transparent;
                lblValidationMessage.ForeColor = Color.Black;
                lblValidationMessage.Text = string.Empty;
                lblValidationMessage.Visible = false;
            }
            // Tag.Equals compares the string Tag by value, so only the "By" boxes stay disabled.
            GetControls<RadTextBox>().Where(txt => txt.Tag != null && !txt.Tag.Equals("by")).ToList().ForEach(txt => txt.Enabled = true);
            GetControls<RadCheckBox>().ForEach(chk => chk.Checked = false);
        }

        /// <summary>
        /// Runs the action synchronously on the row panel's UI thread and blocks the caller until
        /// it finishes; a null action does nothing. _belowPanel must exist, so this works only
        /// between the ContentArea build and Dispose.
        /// </summary>
        void RunInvoke(Action Method)
        {
            _belowPanel.Invoke(new MethodInvoker(() => { if (Method != null) Method.Invoke(); }));
        }
    }
}
