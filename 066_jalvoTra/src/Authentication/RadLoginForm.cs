using System;
using System.Drawing;
using System.Windows.Forms;
using Autofac;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// The sign-in dialog: user name, password and "remember me". OK signs in through
    /// LoginValidator for the program's whitelabel operator (and the given company); the dialog
    /// closes with OK only when the sign-in succeeds (loginSuccess), and says so when it fails.
    /// With AutoLogin and a user name and password already filled in, it signs in as soon as it
    /// is shown.
    /// </summary>
    public class RadLoginForm : RadForm
    {
        private readonly RadLabel lblUsername = new RadLabel();
        private readonly RadLabel lblPassword = new RadLabel();
        private readonly RadTextBox txtUsername = new RadTextBox();
        private readonly RadTextBox txtPassword = new RadTextBox();
        private readonly RadCheckBox chkRememberMe = new RadCheckBox();
        private readonly RadButton btnOK = new RadButton();
        private readonly RadButton btnCancel = new RadButton();

        public RadLoginForm()
        {
            Text = Translation.GetTranslation("Login");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 150);

            lblUsername.Text = Translation.GetTranslation("Username");
            lblUsername.Location = new Point(12, 15);
            txtUsername.Location = new Point(110, 12);
            txtUsername.Size = new Size(195, 20);
            txtUsername.Name = "txtUsername";

            lblPassword.Text = Translation.GetTranslation("Password");
            lblPassword.Location = new Point(12, 45);
            txtPassword.Location = new Point(110, 42);
            txtPassword.Size = new Size(195, 20);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';

            chkRememberMe.Text = Translation.GetTranslation("Remember me");
            chkRememberMe.Location = new Point(110, 72);
            chkRememberMe.Name = "chkRememberMe";

            btnOK.Text = Translation.GetTranslation("OK");
            btnOK.Location = new Point(149, 110);
            btnOK.Size = new Size(75, 24);
            btnOK.Name = "btnOK";
            btnOK.Click += (s, e) => TryLogin();

            btnCancel.Text = Translation.GetTranslation("Cancel");
            btnCancel.Location = new Point(230, 110);
            btnCancel.Size = new Size(75, 24);
            btnCancel.Name = "btnCancel";
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };

            Controls.AddRange(new Control[] { lblUsername, txtUsername, lblPassword, txtPassword, chkRememberMe, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string Username
        {
            get => txtUsername.Text;
            set => txtUsername.Text = value ?? string.Empty;
        }

        public string Password
        {
            get => txtPassword.Text;
            set => txtPassword.Text = value ?? string.Empty;
        }

        public bool rememberme
        {
            get => chkRememberMe.Checked;
            set => chkRememberMe.Checked = value;
        }

        public bool AutoLogin { get; set; }

        public string Language { get; set; }

        public int companyID { get; set; }

        public bool loginSuccess { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (AutoLogin && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                TryLogin();
        }

        /// <summary>
        /// Signs in with what is filled in; on success remembers the user name, password and
        /// remember-me choice for the session and closes with OK.
        /// </summary>
        private void TryLogin()
        {
            var validator = IOC.diContainer.Resolve<Authentication.LoginValidator>();
            loginSuccess = validator.Login(Username, Password, Language, Helper.WLOperatorID, companyID);
            if (!loginSuccess)
            {
                MessageBox.Show(this, Translation.GetTranslation("Wrong username or password"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Helper.Username = Username;
            Helper.Password = Password;
            Helper.RememberMe = rememberme;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
