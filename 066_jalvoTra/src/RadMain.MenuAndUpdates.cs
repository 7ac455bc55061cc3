/*
 * Part of the main ribbon form: it handles the menu search box, the telephony and company display
 * toggles, the company call dialog, the popup-comment button, the detail pane layout, logout and
 * login, and update checks. Toggle handlers write the new value through a short-lived RegEdit in a
 * using block, then tell the current or every open program to apply it. A menu search finds the
 * menu tree entry in the login result and opens it with the typed keyword as a parameter. An
 * update timer polls UpdateHandler until an update is found. From then on the user installs it
 * through a notification, label or menu item, and installing closes the application.
 */
using Autofac;
using TaldeFen.Enums;
using jalvoTra.Authentication;
using jalvoTra.Classes;
using jalvoTra.Update;
using elbeLix;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using BackendService.WCF.DataService.Contracts;
using Microsoft.Extensions.DependencyInjection;
using jalvoTra.Properties;
using JavaScriptValidation;
using Serilog;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Enums = TaldeFen.Enums;
using System.Xml.Serialization;
using TaskService.Contracts;
using WebOrderModel;

namespace jalvoTra
{
    public partial class RadMain : RadRibbonForm
    {   
        /// <summary>
        /// Loads the last opened setup layout and clears the stored filter fields for the entry
        /// with this program's ID, then saves the file and warns the user. Nothing happens when the
        /// file is missing, when it lists no programs, or when no entry matches.
        /// </summary>
        internal void FixFilterProblemInSetupLayout(Rad3Program radprogram)
        {
            if (File.Exists(lastOpenedSetupFile))
            {
                IpOfficeLayout setup = IpOfficeLayout.Load(lastOpenedSetupFile);
                if (setup.Programlar != null && setup.Programlar.Count > 0)
                {
                    // If several entries share the ID, only the first is cleared.
                    Rad3Program program = setup.Programlar.Where(p => p.ProgramId == radprogram.program.ID).FirstOrDefault();
                    if (program != null)
                    {
                        program.ToolWindowFilters = null;
                        program.FilterParameters = null;
                        program.FilterStr = null;
                        setup.Save(lastOpenedSetupFile);
                        // Drops the form's always-on-top state before the warning is shown.
                        TopMost = false;
                        RadMessageBox.Show(this, Translations.Translation.GetTranslation("Setup layout is changed because of filter problem, you need to refresh."), radprogram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                }
            }
        }

        private void BtnSearchMenuSearch_Click(object sender, EventArgs e)
        {
            OpenMenuSearchProgram();
        }

        /// <summary>
        /// If ExecuteSystemCommand returns true, that command has handled the entry and no program
        /// is opened. SingleOrDefault throws when more than one system entry has this form name.
        /// The finally block restores the cursor even if opening throws.
        /// </summary>
        private void OpenMenuSearchProgram()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MyjalvoTraSystem mySystem = Helper.loginResult.jalvoTras
                    .Where(x => x.FormName == "jalvoTra.frmRadMenuTree")
                    .SingleOrDefault();

                if (mySystem != null)
                {
                    if (!MyjalvoTraSystemWrapper.ExecuteSystemCommand(mySystem))
                    {
                        // When the current program reports a context menu, an Enter keystroke is
                        // sent synchronously before the new program opens.
                        if (Helper.IsProgramContainContextMenu(Instance.Currentprogram))
                        {
                            SendKeys.SendWait("{ENTER}");
                        }
                        // The search text reaches the opened program only through this DataRow,
                        // under the "SearchKeyword" key.
                        var param = new Rad3Parameter();
                        param.DataRow = new Dictionary<string, object>(){
                            { "SearchKeyword", txtSearchMenuSearch.Text}
                        };
                        this.OpenProgram(mySystem, null, null, null, param);
                        // The refresh runs on whatever Currentprogram is once OpenProgram returns.
                        Currentprogram.MdiChild.OnRefresh();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Pressing Return runs the same search path as the search button.
        /// </summary>
        private void TxtSearchMenuSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OpenMenuSearchProgram();
            }
        }

        /// <summary>
        /// Stores the setting first and then notifies each open program. ToArray iterates a
        /// snapshot, so a handler that changes hOpenPrograms cannot break the loop.
        /// </summary>
        private void ToggleBtnOnlyActiveCompanies_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (RegEdit reg = new RegEdit())
            {
                reg.ShowOnlyActiveCompanies = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
            }
            foreach (Rad3Program program in hOpenPrograms.ToArray())
            {
                program.MdiChild.OnShowOnlyActiveCompaniesChanged();
            }
        }

        private void RadToggleButtonShowMakeCall_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (RegEdit reg = new RegEdit())
            {
                reg.ShowMakeCall = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
            }
        }

        private void RadToggleButtonShowCallCompany_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (RegEdit reg = new RegEdit())
            {
                reg.ShowCallCompany = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
            }
        }

        private void ToggleBtnShowCallInfo_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (RegEdit reg = new RegEdit())
            {
                // Unlike the other toggles, this value is stored as the strings "True" or "False"
                // and not as a bool.
                reg.CallInfoDetailsVisible = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On ? bool.TrueString : bool.FalseString;
            }
        }

        private void RadButtonCallCustomer_Click(object sender, EventArgs e)
        {
            MakeCallToCompany();
        }

        /// <summary>
        /// Gathers the company's main phone and then its extra phones into one list, so the main
        /// number comes first. The list goes to a modal call dialog. Both queries filter on
        /// Helper.CurrentCompany.
        /// </summary>
        private void MakeCallToCompany()
        {
            DataTable companycurrentinfo = MDIMain.GetDataTable("SELECT [Name], [Phone] FROM Companies (NOLOCK) WHERE ID = @companyid", "@companyid", Helper.CurrentCompany);
            DataTable companyphones = MDIMain.GetDataTable("SELECT [Name], [Phone] FROM CompanyPhones (NOLOCK) WHERE Company = @companyid", "@companyid", Helper.CurrentCompany);
            List<PhoneNumberDetail> phonenumbers = new List<PhoneNumberDetail>();
            AddCompaniesToList(companycurrentinfo, phonenumbers);
            AddCompaniesToList(companyphones, phonenumbers);
            frmMakeCall f = new frmMakeCall(phonenumbers, Helper.loginResult.UserLogin);
            f.ShowDialog();
        }

        /// <summary>
        /// Adds one PhoneNumberDetail for each row with a non-blank phone. The display text is the
        /// trimmed name followed by the number in angle brackets. For example, Name "Main Office"
        /// with Phone " 555 1234 " gives the number "555 1234" and the display text "Main Office
        /// &lt;555 1234&gt;".
        /// </summary>
        void AddCompaniesToList(System.Data.DataTable currentcompanyinfo, List<PhoneNumberDetail> phonenumbers)
        {
            string phonenumber = string.Empty;
            string formattedpnumber = string.Empty;
            foreach (DataRow row in currentcompanyinfo.AsEnumerable())
            {

                if (row != null)
                {
                    phonenumber = Helper.GetText(row, "Phone").Trim();
                }
                // Rows whose phone is empty or whitespace add nothing.
                if (!string.IsNullOrWhiteSpace(phonenumber))
                {
                    formattedpnumber = Helper.GetText(row, "Name").Trim() + " <" + phonenumber + ">";
                    phonenumbers.Add(new PhoneNumberDetail(phonenumber, formattedpnumber));
                }
            }
        }

        private void RadButtonPopupComment_Click(object sender, EventArgs e)
        {
            CompanyPopupcommentNotification(Helper.company.Id, Helper.company.name);
        }

        /// <summary>
        /// Shows the popup-comment button only when the current company's row has a non-empty
        /// PopupComment. Casting COUNT(*) to BIT yields 1 when such a row exists and 0 otherwise.
        /// </summary>
        private void TogglePopupCommentButton()
        {
            string sql = @"
                SELECT CAST(COUNT(*) AS BIT) 
                FROM companies with (nolock) 
                WHERE ID = @CompanyId AND ISNULL(PopupComment, '') <> ''";
            bool hasPopupComment = false;
            // With no current company the query uses ID 0. A null scalar result counts as no
            // comment.
            var result = Helper.ExecuteScalar(sql, "CompanyId", Helper.company?.Id ?? 0);
            hasPopupComment = result != null && (bool)result;
            radButtonPopupComment.Visibility = hasPopupComment ? ElementVisibility.Visible : ElementVisibility.Collapsed;
        }

        private void RadServerLabel_Click(object sender, EventArgs e)
        {
            // Logs the user, the identity URL and the window title before showing the About
            // dialog.
            Logger.Log.Information("{user} using {identity} in {ipoffice}", Helper.loginResult.UserLogin.Name, Helper.IdentityURL, this.Text);
            var frm = new FrmAbout();
            frm.ShowDialog();
        }

        /// <summary>
        /// Flips the stored flag and asks the current program to apply it. Nothing happens, and
        /// nothing is stored, when no program is current.
        /// </summary>
        private void radToggleButtonShowAll_Click(object sender, EventArgs e)
        {
            if (Currentprogram == null) return;
            using (RegEdit reg = new RegEdit())
            {
                reg.ShowAllDetails = !reg.ShowAllDetails;
            }
            Currentprogram.MdiChild.ShowAllDetails();
        }

        private void radToggleShowDetails_Click(object sender, EventArgs e)
        {
            if (Currentprogram == null) return;
            using (RegEdit reg = new RegEdit())
            {
                reg.ShowDetails = !reg.ShowDetails;
            }
            Currentprogram.MdiChild.ShowDetails();
        }

        /// <summary>
        /// The sender's Name picks the position code: Right 0, Left 1, Top 2, Bottom 3. Each case
        /// sets all four toggle buttons to Off, the clicked one included. For any other name the
        /// position is unchanged, but ChangeDetailPosition still runs.
        /// </summary>
        private void radToggleDetail_Click(object sender, EventArgs e)
        {
            if (Currentprogram == null) return;
            RadToggleButtonElement btn = (RadToggleButtonElement)sender;
            switch (btn.Name)
            {
                case "radToggleDetailRight":
                    Currentprogram.MdiChild.DetailsPosition = 0;
                    radToggleDetailBottom.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailLeft.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailRight.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailTop.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    break;
                case "radToggleDetailLeft":
                    Currentprogram.MdiChild.DetailsPosition = 1;
                    radToggleDetailBottom.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailLeft.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailRight.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailTop.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    break;
                case "radToggleDetailTop":
                    Currentprogram.MdiChild.DetailsPosition = 2;
                    radToggleDetailBottom.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailLeft.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailRight.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailTop.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    break;
                case "radToggleDetailBottom":
                    Currentprogram.MdiChild.DetailsPosition = 3;
                    radToggleDetailBottom.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailLeft.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailRight.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailTop.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    break;
                default:
                    break;
            }
            Currentprogram.MdiChild.ChangeDetailPosition();
        }

        private void mnItemShowRelease_Click(object sender, EventArgs e)
        {
            ShowRecentReleaseNotes();
        }

        /// <summary>
        /// When a user is logged in, this confirms and then awaits LogOut. Otherwise it shows the
        /// login form and rebuilds the UI only if login succeeds. In that branch the menu text is
        /// reset to "Logout" whatever the login result.
        /// </summary>
        private async void mnItemLogout_Click(object sender, EventArgs e)
        {
            if (isLoginSucceded)
            {
                if (RadMessageBox.Show(this, Translations.Translation.GetTranslation("Logout") + "?", this.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)

                {
                    await LogOut();
                }
            }
            else
            {
                if (loginHandler.HandleLoginForm(false, Helper.company.Id, false))
                {
                    await this.BuildUI();
                    HandleShowingExportRibbonButton();
                }
                mnItemLogout.Text = Translations.Translation.GetTranslation("Logout");
            }
        }

        private void mnItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Layouts
        /// <summary>
        /// Returns the first saved grid layout program with this ID, or null when none matches.
        /// </summary>
        public Rad3Program GetLayoutProgram(int programId)
        {
            return GridLayouts.Programs.Where(x => x.ProgramId == programId).FirstOrDefault();
        }
        #endregion

        public bool IsWildcardSearch()
        {
            return radWCCheckbox.Checked;
        }

        /// <summary>
        /// Records the window state whenever it changes to anything other than Minimized.
        /// Helper.PreviousWindowsState therefore never holds Minimized through this handler.
        /// </summary>
        private void RadMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState != Helper.PreviousWindowsState && !(WindowState == FormWindowState.Minimized))
            {
                Helper.PreviousWindowsState = this.WindowState;
            }
        }

        /// <summary>
        /// Timer tick; the polling stops once CheckForUpdates finds an update.
        /// </summary>
        private async void UpdateCheck_Tick(object sender, EventArgs e)
        {
            await CheckForUpdates(configuration.GetValue(ConfigurationValues.Application));
        }

        /// <summary>
        /// Returns true when UpdateHandler reports an update. In that case it hides the manual
        /// check item, stops the timer so the notification is not repeated, shows a desktop
        /// notification wired to the install handler, and reveals the update label and menu item.
        /// When no update is found it returns false and changes nothing.
        /// </summary>
        private async Task<bool> CheckForUpdates(string programName)
        {
            if (await UpdateHandler.CheckForUpdateAsync(configuration))
            {
                mnItemUpdateCheck.Visibility = ElementVisibility.Collapsed;// get rid of the menu item (used for checking manually)
                UpdateCheck.Enabled = false;
                UpdateCheck.Stop();
                ShowDesktopNotification(Translations.Translation.GetTranslation("Update Available!"), Translations.Translation.GetTranslation("Click here to install update."), Properties.Resources.UpdateReady_24x, radUpdateLabel_Click);
                radUpdateLabel.Visibility = ElementVisibility.Visible;
                mnItemUpdate.Visibility = ElementVisibility.Visible;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks for confirmation, then disables the form while UpdateHandler installs. It passes
        /// the form's centre in desktop coordinates: at location (100, 50) with size 800 by 600,
        /// the point is (500, 350). If installing starts, the form closes and the application
        /// exits. Otherwise the form is enabled again.
        /// </summary>
        private async void radUpdateLabel_Click(object sender, EventArgs e)
        {
            string programName = configuration.GetValue(ConfigurationValues.Application);
            string message = Translations.Translation.GetTranslation("This will close <%programName%>\r\npending changes will NOT be saved.").Replace("<%programName%>", programName);
            if (RadMessageBox.Show(message, Translations.Translation.GetTranslation("Install Update?"), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.Yes)
            {
                this.Enabled = false;

                Point center = new Point(this.DesktopLocation.X + this.Width / 2, this.DesktopLocation.Y + this.Height / 2);
                bool installing = await UpdateHandler.InstallUpdateAsync(configuration, center);
                if (installing)
                {
                    this.Close();
                    Application.Exit();
                }

                this.Enabled = true;
            }
        }

        /// <summary>
        /// Manual check. Unlike the timer, it shows a "no update" notification, with no click
        /// handler, when nothing is found.
        /// </summary>
        private async void mnItemUpdateCheck_Click(object sender, EventArgs e)
        {
            if (!await CheckForUpdates(configuration.GetValue(ConfigurationValues.Application)))
            {
                ShowDesktopNotification(Translations.Translation.GetTranslation("Update Check"), Translations.Translation.GetTranslation("No new update found!"), Properties.Resources.StatusInformation_24x, null);
            }
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then defers to
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
