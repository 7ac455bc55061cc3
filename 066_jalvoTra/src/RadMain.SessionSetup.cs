/*
 * Sets up per-session parts of the main ribbon form and routes menu actions to programs. Startup
 * helpers load release notes, languages, translations and column formattings, and fill
 * Helper.CurrentEmployeeFunctions from a stored procedure plus a fixed set for the login's access
 * level. Whitelabel builds register a URL protocol in the current user's registry and open an IPC
 * remoting channel, kept in IpcChannel so UnregisterRemoteActions can remove it. Menu items are
 * built from Helper.loginResult.jalvoTras into the parents in menudic. Every open path (menu
 * click, menu name, WPF view model type) ends in OpenProgram, which picks a modal dialog, an
 * availability refusal or OpenProgramInternal.
 */
using ApiClients;
using ApiClients.ReleaseNotesAPI;
using Autofac;
using CommonDTO;
using DependencyInjection;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;
using Serilog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Translations;
using Translations.Interfaces;
using Translations.Interfaces.Services;
using TranslationsService.Contracts.DTOs;
using WebOrderModel;
using ColumnFormattings.Interfaces;

namespace jalvoTra
{
    public partial class RadMain : RadRibbonForm
    {
        #region Release notes
        /// <summary>
        /// Fetches release notes for the configured version and shows them in a non-modal text
        /// window. If the client returns an empty list, only a translated warning box appears and
        /// no window opens.
        /// </summary>
        private async void ShowRecentReleaseNotes()
        {
            var ver = configuration.GetValue(ConfigurationValues.Version);
            var client = IOC.diContainer.Resolve<IReleaseNotesClient>();
            var releaseNotes = await client.GetReleaseNotes(2, ver);

            if (!releaseNotes.Any())
            {
                RadMessageBox.Show(this, Translation.GetTranslation("Could not get release notes"), Translation.GetTranslation("Release Notes"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            var comment = GenerateReleaseComment(releaseNotes);
            var messageBox = new FrmShowTextInfo(comment, Translation.GetTranslation("Release Notes"), this.Icon, true);
            messageBox.Show();
        }

        /// <summary>
        /// Builds plain text with one block per ProgramVersion, in order of first appearance, since
        /// GroupBy keeps that order. Each block is the version line, then "- description" lines,
        /// then a blank line. Example: notes (1.2,A), (1.1,B), (1.2,C) give "1.2", "- A", "- C",
        /// blank, "1.1", "- B", blank.
        /// </summary>
        private string GenerateReleaseComment(List<ReleaseNoteDTO> releaseNotes)
        {
            var groups = releaseNotes.GroupBy(x => x.ProgramVersion).Select(group => new { version = group.Key, Items = group.ToList() });

            var msg = "";
            foreach (var group in groups)
            {
                msg += group.version + Environment.NewLine;
                foreach (var item in group.Items)
                {
                    msg += "- " + item.Description + Environment.NewLine;
                }
                msg += Environment.NewLine;
            }
            return msg;
        }
        #endregion

        #region Supported languages

        /// <summary>
        /// Rebuilds the language dropdown from languageService. Each menu item carries its
        /// LanguageDTO in Tag, which Language_Click reads back.
        /// </summary>
        private async Task LoadSupportedLanguages()
        {
            radLanguage.Items.Clear();
            CommonDTO.ResponseDTO<List<TranslationsService.Contracts.DTOs.LanguageDTO>> response = await languageService.GetLanguages(true);

            foreach (LanguageDTO language in response.Data)
            {
                RadMenuItem menu = new RadMenuItem(language.Name) { Tag = language };
                if (language.Image != null)
                {
                    // Flag images arrive as raw bytes and are decoded into a Bitmap; languages
                    // without image bytes get a text-only item.
                    menu.Image = new Bitmap(new MemoryStream(language.Image));
                }
                menu.Click += Language_Click;
                radLanguage.Items.Add(menu);

                // This is an ordinal, case-sensitive string comparison. If no language matches
                // Translation.CurrentLanguage, no item is checked and the dropdown text stays
                // unchanged.
                if (language.ShortName.Equals(Translation.CurrentLanguage))
                {
                    radLanguage.Text = language.Name;
                    menu.IsChecked = true;
                }
            }
        }

        #endregion

        #region Translations

        /// <summary>
        /// ApplyTranslations runs only after the awaited load for the current language has
        /// completed.
        /// </summary>
        private async Task LoadTranslations()
        {
            await translationHandler.LoadTranslations(Translation.CurrentLanguage);
            ApplyTranslations();
        }

        #endregion

        #region Column Formattings

        /// <summary>
        /// Failures are shown to the user through Helper.ShowException instead of being thrown, so
        /// the awaiting caller goes on with its startup steps.
        /// </summary>
        private async Task LoadColumnFormattings()
        {
            try
            {
                await columnFormattingHandler.LoadColumnFormattings();
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
        }

        #endregion

        #region Employee functions

        /// <summary>
        /// Fills Helper.CurrentEmployeeFunctions in two passes: first the functions the database
        /// returns for the logged-in user, then the fixed set for the login's access level.
        /// Duplicates are not removed, so a function granted both ways appears twice in the list.
        /// </summary>
        private void LoadEmployeeFunctions()
        {
            // The user ID is appended to the EXEC text, and each returned row's ID column is cast
            // to EmployeeFunctions.
            var dt = MDIMain.GetDataTable("EXEC [GetEmployeeFunctions] " + Helper.loginResult.UserLogin.ID, []);
            // A new empty list replaces any earlier one, so functions from a previous login do not
            // carry over.
            Helper.CurrentEmployeeFunctions = [];

            foreach (DataRow row in dt.Rows)
            {
                Helper.CurrentEmployeeFunctions.Add((EmployeeFunctions)Helper.GetInt(row, "ID"));
            }
            var functions = GetEmployeeFunctionsByAccessLevel((AccessLevel)Helper.loginResult.AccessLevel);
            Helper.CurrentEmployeeFunctions.AddRange(functions);
        }

        /// <summary>
        /// Maps an access level to a fixed list of functions. WLSupport shares Salesman's list and
        /// UserAdministrator shares User's. Any level not named here falls to default and gets an
        /// empty list. Example: Supporter yields five functions, Dealer yields one.
        /// </summary>
        private List<EmployeeFunctions> GetEmployeeFunctionsByAccessLevel(AccessLevel accessLevel)
        {
            var result = new List<EmployeeFunctions>();
            switch (accessLevel)
            {
                case AccessLevel.Administrator:
                    result.Add(EmployeeFunctions.ipoffice_isUserAdmin);
                    result.Add(EmployeeFunctions.ipoffice_IsUserAtleastSupporter);
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerFullAccess);
                    result.Add(EmployeeFunctions.ipoffice_EnableSearchTreeContextMenu);
                    result.Add(EmployeeFunctions.ipoffice_AccessAllCompaniesAndLogins);
                    result.Add(EmployeeFunctions.ipoffice_ChangeCompanyInvoiceData);
                    result.Add(EmployeeFunctions.ipoffice_OrderEditSalesAndLeads);
                    result.Add(EmployeeFunctions.ipoffice_EditInvoiceDate);
                    result.Add(EmployeeFunctions.ipoffice_EditMailNo);
                    result.Add(EmployeeFunctions.ipoffice_EnableSetupCompanyPane);
                    result.Add(EmployeeFunctions.ipoffice_EnableProgramDefinitionShortcut);
                    break;
                case AccessLevel.Supporter:
                    result.Add(EmployeeFunctions.ipoffice_IsUserAtleastSupporter);
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerFullAccess);
                    result.Add(EmployeeFunctions.ipoffice_AccessAllCompaniesAndLogins);
                    result.Add(EmployeeFunctions.ipoffice_EnableSetupCompanyPane);
                    result.Add(EmployeeFunctions.ipoffice_OrderEditSalesAndLeads);
                    break;
                case AccessLevel.WLadministrator:
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerFullAccess);
                    result.Add(EmployeeFunctions.ipoffice_ChangeCompanyInvoiceData);
                    result.Add(EmployeeFunctions.ipoffice_EnableSetupCompanyPane);
                    break;
                case AccessLevel.WLSupport:
                case AccessLevel.Salesman:
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerFullAccess);
                    break;
                case AccessLevel.Dealer:
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerDealerAccess);
                    break;
                case AccessLevel.UserAdministrator:
                case AccessLevel.User:
                    result.Add(EmployeeFunctions.ipoffice_PBXDesignerUserAccess);
                    break;
                default:
                    break;
            }

            return result;
        }

        #endregion

        #region Load AsteriskConfig

        /// <summary>
        /// Writes to the same label the load-time methods use, so a later ShowLoadTime call
        /// overwrites this text.
        /// </summary>
        public void ShowAsteriskLoadingInfo(string text)
        {
            radMemoryLabel.Text = text;
        }

        public void ShowLoadTime()
        {
            ShowLoadTime(StartTime);
        }

        /// <summary>
        /// Environment.TickCount counts milliseconds, so the difference is the elapsed time.
        /// Example: StartTime 10000 and TickCount 10450 store 450 and show the translated "Loaded
        /// in" followed by " 450 ms". The parameter hides the StartTime field of the same name.
        /// </summary>
        public void ShowLoadTime(int StartTime)
        {
            CurrentLoadTime = Environment.TickCount - StartTime;
            radMemoryLabel.Text = Translation.GetTranslation("Loaded in") + string.Format(" {0} ms", CurrentLoadTime);
        }

        /// <summary>
        /// With addTime the value is added to the running total; otherwise it replaces it. Example:
        /// CurrentLoadTime 450 and result 120 give 570 when adding, or 120 when not.
        /// </summary>
        public void ShowLoadTime(int result, bool addTime)
        {
            if (addTime)
            {
                CurrentLoadTime += result;
            }
            else
            {
                CurrentLoadTime = result;
            }

            radMemoryLabel.Text = Translation.GetTranslation("Loaded in") + string.Format(" {0} ms", CurrentLoadTime);
        }
        #endregion

        #region Whitelabel remote-actions

        /// <summary>
        /// Registers an IPC remote handler for Whitelabel urls.
        /// First checks for the remote handler tool in this applications folder. If such a file is found it assumes a WL build and proceeds with registering it to a windows registry key and itself as a remote process handler to link with those calls that the handler calls.
        /// </summary>
        private void SetupRemoteActions()
        {
            // CodeBase is a file URI; LocalPath turns it into a file system path, whose directory
            // is the application folder.
            Uri u = new Uri(Assembly.GetEntryAssembly().GetName().CodeBase);
            String path = new FileInfo(u.LocalPath).Directory.FullName;

            String filePath = Path.Combine(path, "OfficeRemoteHandler.exe");
            // Without the handler executable the method logs at Information level and returns
            // before touching the registry or remoting.
            if (!File.Exists(filePath))
            {
                Logger.Log.Information(new FileNotFoundException($"The file '{filePath}', does not exist.", filePath), "The file '{filePath}', used for remote action does not exist.", filePath);
                return;
            }

            // The file check runs first, so a missing handler is logged even when no whitelabel
            // URL is configured.
            if (string.IsNullOrWhiteSpace(Helper.WlCustomUrl))
            {
                return;
            }

            RegisterRemoteHandlerKey(Helper.WlCustomUrl, filePath);
            // The channel goes into the IpcChannel field for UnregisterRemoteActions; it is null
            // when registration failed.
            IpcChannel = RegisterRemoteActions(Helper.WlCustomUrl);
        }

        /// <summary>
        /// Registers Whitelabel remote calling to be handled by the professional program of the respective whitelabel. 
        /// Checks the registry then adds itself.
        /// </summary>
        private void RegisterRemoteHandlerKey(string wlUrl, String filePath)
        {
            bool valueMatches = false;
            try
            {
                // HKEY_CLASSES_ROOT is read, which merges per-user and machine-wide classes, but
                // any rewrite goes to HKCU\SOFTWARE\Classes only.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(wlUrl + "\\shell\\open\\command");
                if (key != null)
                {
                    String value = key.GetValue(null).ToString();
                    key.Close();
                    // The stored command must equal the quoted handler path followed by a quoted %1 exactly.
                    // Any other value, including a different install folder, is replaced under
                    // HKCU.
                    if (value == ("\"" + filePath + "\" \"%1\""))
                    {
                        valueMatches = true;
                    }
                }

                if (!valueMatches)
                {
                    // Opens the scheme key for writing, creating it with read/write access if it
                    // does not exist.
                    RegistryKey key2 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Classes\\" + wlUrl, true);
                    if (key2 == null)
                    {
                        key2 = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Classes\\" + wlUrl, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }
                    // An empty-named default value "URL: <scheme> Protocol" and an empty "URL
                    // Protocol" value mark the key as a URL protocol for Windows.
                    key2.SetValue(string.Empty, "URL: " + wlUrl + " Protocol");
                    key2.SetValue("URL Protocol", string.Empty);
                    key2 = key2.CreateSubKey("shell\\open\\command");
                    // The handler path and %1 are each quoted, so a path with spaces and the full
                    // URL each reach the handler as one argument.
                    key2.SetValue(string.Empty, "\"" + filePath + "\" \"%1\"");
                    key2.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Log.Error(e, "Error while setting up values for remote action in the registry.");
            }
            // The following needs to be done so that the Edge browser does not ask, without 100% assurance that the actions are coming from the callers we expect.
            try
            {
                // This runs in its own try block, whatever the first block did, and a failure is
                // only logged as a warning. CreateSubKey also opens the key if it already exists.
                RegistryKey key3 = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\ProtocolExecute\\" + wlUrl, RegistryKeyPermissionCheck.ReadWriteSubTree);
                key3.SetValue("WarnOnOpen", 0x00000000, RegistryValueKind.DWord);
                key3.Close();
            }
            catch (Exception e)
            {
                Logger.Log.Warning(e, "Error while setting up remote action app for Edge browser.");
            }
        }

        /// <summary>
        /// Returns the channel if it was registered for later use.
        /// </summary>
        private IpcServerChannel RegisterRemoteActions(string wlUrl)
        {
            // Stays null when any step below throws, and that null is what SetupRemoteActions
            // stores.
            IpcServerChannel ipcChannel = null;
            try
            {
                if (RemotingConfiguration.CustomErrorsMode != CustomErrorsModes.Off)
                {
                    // With custom errors off, remoting sends full exception details back to
                    // callers.
                    RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
                }
                string currentUser = WindowsIdentity.GetCurrent().Name;

                Hashtable channelProperties = new Hashtable();
                channelProperties["name"] = wlUrl;
                // The port name joins a fixed prefix, the scheme and the Windows account name, so
                // each user gets a separate pipe. authorizedGroup limits connections to that same
                // account.
                channelProperties["portName"] = "zalmenixOffice" + wlUrl + currentUser;
                channelProperties["exclusiveAddressUse"] = false;
                channelProperties["authorizedGroup"] = currentUser;
                ipcChannel = new IpcServerChannel(channelProperties, null);
                ChannelServices.RegisterChannel(ipcChannel, false);
                // The channel is registered with ensureSecurity false. In SingleCall mode a new
                // RemoteActionType instance serves each call at the object URI named after the
                // scheme.
                RemotingConfiguration.RegisterWellKnownServiceType(RemoteActionType, wlUrl, WellKnownObjectMode.SingleCall);
            }
            catch (Exception e)
            {
                Logger.Log.Error(e, "Error while setting up RemotingConfiguration for remote action.");
            }
            return ipcChannel;
        }

        /// <summary>
        /// Checking RegisteredChannels first avoids the exception UnregisterChannel raises for a
        /// channel that is not registered. It does nothing when setup never produced a channel.
        /// </summary>
        internal static void UnregisterRemoteActions()
        {
            if (IpcChannel != null)
            {
                if (ChannelServices.RegisteredChannels.Contains(IpcChannel))
                {
                    ChannelServices.UnregisterChannel(IpcChannel);
                }
            }
        }
        #endregion

        /// <summary>
        /// Tag and text of the dropdown are updated on every click. Reloading, reapplying and
        /// saving under the registry value "language" happen only when the chosen ShortName differs
        /// from the current language.
        /// </summary>
        private async void Language_Click(object sender, EventArgs e)
        {
            RadMenuItem menu = sender as RadMenuItem;
            LanguageDTO lang = menu.Tag as LanguageDTO;
            radLanguage.Tag = lang.Name;
            radLanguage.Text = menu.Text;

            if (!Translation.CurrentLanguage.Equals(lang.ShortName))
            {
                foreach (RadMenuItem i in radLanguage.Items)
                    i.IsChecked = false;
                menu.IsChecked = true;

                await translationHandler.LoadTranslations(lang.ShortName);
                ApplyTranslations();

                // The value saved is Translation.CurrentLanguage after the load, not the clicked
                // item's ShortName itself.
                registryHandler.SetValue("language", Translation.CurrentLanguage);
            }
        }

        /// <summary>
        /// Adds one menu item per program that has a MenuPosition and whose MenuID is a key in
        /// menudic. Programs with any other MenuID are skipped without notice. HideEmptyMenus runs
        /// after all items are added.
        /// </summary>
        private void BuildPrograms()
        {
            foreach (MyjalvoTraSystem jalvoTrasystem in Helper.loginResult.jalvoTras)
            {
                if (!jalvoTrasystem.MenuPosition.HasValue)
                {
                    continue;
                }

                if (menudic.ContainsKey(jalvoTrasystem.MenuID))
                {
                    RadMenuItem menu = new RadMenuItem(jalvoTrasystem.MenuName);
                    // A true MenuSplitBefore puts a separator into the parent menu just before
                    // this program's item.
                    if (jalvoTrasystem.MenuSplitBefore.HasValue && jalvoTrasystem.MenuSplitBefore.Value)
                    {
                        menudic[jalvoTrasystem.MenuID].Items.Add(new RadMenuSeparatorItem());
                    }

                    // The image is set only when the program has non-empty image bytes.
                    if (jalvoTrasystem.Image != null && jalvoTrasystem.Image.Length != 0)
                    {
                        menu.Image = jalvoTrasystem.GetProgramImage();
                    }

                    AssignShortCutKey(jalvoTrasystem.ShortCutKey, menu);
                    menudic[jalvoTrasystem.MenuID].Items.Add(menu);
                    // Item_Click reads this Tag back as the MyjalvoTraSystem to open.
                    menu.Tag = jalvoTrasystem;
                    menu.Click += Item_Click;
                }
            }
            HideEmptyMenus();
        }

        /// <summary>
        /// Assigns a shortcut key to the Ribbon menu item that opens the program with the shortcut.
        /// </summary>
        /// <param name="shortCutKey">The given shortcut key/combination for the respective menu. This should have a format exactly as the one used for defining shortcuts in the Menu Maintenance window.</param>
        /// <param name="item">The RadItem instance representing the menu item.</param>
        public static void AssignShortCutKey(String shortCutKey, RadItem item)
        {
            try
            {
                if (string.IsNullOrEmpty(shortCutKey))
                {
                    return;
                }

                // Text is upper-cased and trimmed, then the modifier words are recased for
                // KeysConverter. Example: " ctrl+shift+f5" becomes "Ctrl+Shift+F5", or
                // "Strg+Shift+F5" when the UI culture is de-DE.
                string shortcutKeyUpper = shortCutKey.ToUpper().Trim();
                string s = shortcutKeyUpper.Replace("CTRL", "Ctrl").Replace("SHIFT", "Shift").Replace("ALT", "Alt"); // default name for keys is with upper-case letters as its seen after CTRL+ or ALT+.
                if (System.Globalization.CultureInfo.CurrentUICulture.Equals(System.Globalization.CultureInfo.GetCultureInfoByIetfLanguageTag("de-DE")))
                {
                    s = shortcutKeyUpper.Replace("CTRL", "Strg").Replace("SHIFT", "Shift").Replace("ALT", "Alt");
                }

                KeysConverter kc = new KeysConverter();
                // The parsed value holds modifiers and key together; each modifier flag is moved
                // into the modifier array and subtracted. Example: Control|Shift|F5 leaves k as F5
                // and builds a RadShortcut with Control|Shift as modifiers and F5 as the key.
                Keys k = (Keys)kc.ConvertFromString(s);
                Keys[] miscKeys = new Keys[] { Keys.None, Keys.None, Keys.None };
                if ((k & Keys.Control) == Keys.Control)
                {
                    miscKeys[0] = Keys.Control;
                    k -= Keys.Control;
                }
                if ((k & Keys.Shift) == Keys.Shift)
                {
                    miscKeys[1] = Keys.Shift;
                    k -= Keys.Shift;
                }
                if ((k & Keys.Alt) == Keys.Alt)
                {
                    miscKeys[2] = Keys.Alt;
                    k -= Keys.Alt;
                }
                item.Shortcuts.Add(new RadShortcut(miscKeys[0] | miscKeys[1] | miscKeys[2], k));
            }
            catch (ArgumentException e)
            {
                Logger.Log.Debug(e, e.Message);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The Tag "Default" maps to an empty theme name, which is applied and saved under "theme".
        /// Only open programs flagged MainProgram are told about the change, and the loop runs over
        /// an array copy of hOpenPrograms.
        /// </summary>
        private void Theme_Click(object sender, EventArgs e)
        {
            Theme = ((RadMenuItem)sender).Tag.ToString();
            if (Theme.Equals("Default")) Theme = "";
            ThemeResolutionService.ApplicationThemeName = Theme;
            registryHandler.SetValue("theme", Theme);
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                if (prg.MainProgram) prg.MdiChild.OnThemeChanged(Theme);
            }
        }

        /// <summary>
        /// A program is opened only when ExecuteSystemCommand returns false. If the current program
        /// has a context menu, Enter is sent first and waited on. The cursor is reset in finally
        /// even when opening throws.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MyjalvoTraSystem jalvoTrasystem = (MyjalvoTraSystem)((RadMenuItem)sender).Tag;
                if (!MyjalvoTraSystemWrapper.ExecuteSystemCommand(jalvoTrasystem))
                {
                    if (Helper.IsProgramContainContextMenu(currentprogram))
                    {
                        SendKeys.SendWait("{ENTER}");
                    }

                    OpenProgram(jalvoTrasystem, null);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The setter also refreshes the layout title through SetSaveLayoutTitle, so writing the
        /// currentprogram field directly skips that refresh.
        /// </summary>
        public Rad3Program Currentprogram
        {
            get
            {
                return currentprogram;
            }
            set
            {
                currentprogram = value;
                SetSaveLayoutTitle();
            }
        }

        /// <summary>
        /// Opens the program for the tab specified by its viewModel type and parses the given parameters.
        /// </summary>
        /// <param name="viewModel">The view model type whose name is matched against the programs' WPF view model.</param>
        /// <param name="parameters">Dictionary of parameters that should be passed, could include column names as they are matched in the dataset.</param>
        public mdiChild OpenWpfForm(Type viewModel, Dictionary<string, object> parameters = null)
        {
            // The view model type name is lowercased and trimmed, then compared with each
            // program's WpfViewModel in the same form, and the first match wins. Example:
            // OrderViewModel matches "orderviewmodel ". The result is null when nothing matches.
            String menuname = viewModel.Name;
            Rad3Parameter wfParameters = null;
            if (parameters != null)
            {
                // Parameters are passed as the DataRow of a Rad3Parameter. With no parameters, the
                // parameter argument stays null.
                wfParameters = new Rad3Parameter
                {
                    DataRow = parameters
                };
            }
            menuname = menuname.ToLower().Trim();
            var jalvoTrasystem = Helper.loginResult.jalvoTras
                .Where(p => !string.IsNullOrWhiteSpace(p.WpfViewModel) && p.WpfViewModel.ToLower().Trim().Equals(menuname))
                .FirstOrDefault();
            if (jalvoTrasystem != null)
            {
                // The form is created here from FormName before OpenProgram runs, so the dialog
                // check there can match it by its type name.
                var form = FormLoader.CreateForm(jalvoTrasystem, jalvoTrasystem.FormName);
                OpenProgram(jalvoTrasystem, form, null, null, wfParameters);
                return form;
            }
            else return null;
        }

        /// <summary>
        /// Only programs with a MenuPosition are searched, matching MenuName without regard to case
        /// or surrounding spaces. The first match is opened and true is returned even if opening
        /// then fails, since OpenProgram catches and shows its own exceptions.
        /// </summary>
        public bool OpenProgram(string menuname)
        {
            menuname = menuname.ToLower().Trim();
            foreach (MyjalvoTraSystem jalvoTrasystem in Helper.loginResult.jalvoTras)
            {
                if (!jalvoTrasystem.MenuPosition.HasValue)
                {
                    continue;
                }

                if (!String.IsNullOrWhiteSpace(jalvoTrasystem.MenuName) && jalvoTrasystem.MenuName.ToLower().Trim().Equals(menuname))
                {
                    OpenProgram(jalvoTrasystem, null);
                    return true;
                }
            }
            return false;
        }

        public void OpenProgram(MyjalvoTraSystem program, mdiChild frm, DockWindow target = null, AttachedFileId attachfileid = null, Rad3Parameter parameter = null)
        {
            try
            {

                // && binds tighter than ||, so this is a dialog when ShowDialog is true and either
                // CommandType is 4 or a form was passed whose full type name equals FormName.
                if (program.ShowDialog == true && (program.CommandType == 4 || frm != null && frm.GetType().FullName == program.FormName))
                {
                    OpenDialog(program, frm);
                    return;
                }

                // FormsNeedControl pairs a form name with an availability check and a translation
                // key. When the check returns false, the translated message is shown and any
                // passed form that is still open is closed; a null frm is skipped by the ?.
                // operator.
                if (!string.IsNullOrWhiteSpace(program.FormName) && FormsNeedControl.TryGetValue(program.FormName, out (Func<bool> isAvailableFunc, string translationKey) value) && !value.isAvailableFunc())
                {
                    RadMessageBox.Show(this, Translation.GetTranslation(value.translationKey));
                    if (frm?.IsFormClosed == false)
                        frm.Close();
                    return;
                }

                // All other cases go to OpenProgramInternal, and any exception from it is shown by
                // Helper.ShowException below.
                OpenProgramInternal(program, frm, target, attachfileid, parameter);
            }
            catch (Exception exc)
            {
                Helper.ShowException(exc);
            }
        }

        /// <summary>
        /// When no form is passed, one is created from SQLName and given an icon built from the
        /// program image. ShowDialog then blocks until the dialog closes.
        /// </summary>
        private void OpenDialog(MyjalvoTraSystem program, mdiChild frm)
        {
            if (frm == null)
            {
                frm = FormLoader.CreateForm(program, program.SQLName);

                Bitmap bmp = new Bitmap(program.GetProgramImage());
                frm.Icon = System.Drawing.Icon.FromHandle(bmp.GetHicon());
            }

            frm.ShowDialog();
        }

    }
}
