/*
 * Startup and housekeeping for the main ribbon form. On load it applies the saved theme and window
 * geometry, auto-hides the dock tool windows, then awaits BuildUI. BuildUI starts background loads
 * of employee functions, default data and cache data. It then builds the company drop-down, menus
 * and programs, loads languages, translations and column formats, and finally replays the saved
 * toggle settings and window positions. Open program windows are held in hOpenPrograms, which the
 * refresh methods filter by SQL name, program ID, view model or active form. SetActiveRowId keeps
 * the attachment host, ERP note controller, filter window and detail window in step with the
 * current program.
 */
global using System;
global using System.Buffers.Text;
global using System.Collections.Generic;
global using System.Configuration;
global using System.Data;
global using System.Drawing;
global using System.Globalization;
global using System.IO;
global using System.Linq;
global using System.Reflection;
global using System.Runtime.InteropServices;
global using System.Runtime.Remoting.Messaging;
global using System.Runtime.Serialization;
global using System.Text;
global using System.Threading;
global using System.Threading.Tasks;
global using System.Windows.Forms;
global using System.Windows.Threading;
global using ApiClients.EmployeeAPI;
global using ApiClients.ReleaseNotesAPI;
global using Autofac;
global using AlneDor.Common.UserControls;
global using IpOffice.zalmeNixColumnLayout;
global using Employees.Repositories.Interfaces;
global using Employees.Services.Interfaces;
global using TaldeFen;
global using ErpService.Contracts.DTO;
global using IdentityService.DTO;
global using Microsoft.Extensions.Configuration;
global using Mobiles;
global using Newtonsoft.Json;
global using Newtonsoft.Json.Converters;
global using Serilog;
global using Serilog.Events;
global using TaskSystem.Interfaces.Services;
global using Telerik.WinControls;
global using Telerik.WinControls.Enumerations;
global using Telerik.WinControls.UI;
global using Telerik.WinControls.UI.Docking;
global using TranslationsWinForm;
global using WebOrderModel;
global using WCFOrderService = WCFOrderServiceApi.WCFOrderService;
using ErpService.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Windows.Threading;
using Telerik.WinControls.UI.StyleRepository;
using TranslationsWinForm;
using System.Diagnostics.Metrics;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using jalvoTra.ERPNote;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Export;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Docking;
using System.Reflection.Emit;
using zalmenix.OCH.View;
using ErpService.Contracts.DTO;
using WebOrderModel;
using Mobiles;
using System.Text.Encodings.Web;
using Serilog.Events;
using Serilog;
using IdentityService.DTO;
using System.Net.Mail;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI.StylingPropertyGridControl;
using System.Diagnostics.Eventing.Reader;
using Newtonsoft.Json;
using WebOrderDB;
using System.Runtime.CompilerServices;

using Microsoft.Extensions.Configuration;
using Autofac;
using TaldeFen;
using TaskSystem.Interfaces.Services;
using Telerik.WinControls.UI.TreeList;
using Telerik.InkControls;
using TaskService.Contracts.DTOs;
using System.Text.Json;
using DocumentHelper;
using CallControllerService.Contracts;
using DevExpress.XtraEditors;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using jalvoTra.ApiClients;
using elbeLix;
using IpOffice.zalmeNixColumnLayout;


namespace jalvoTra
{
    #region RadMain   public class RadMain : RadRibbonForm
    public partial class RadMain : RadRibbonForm
    {

        /// <summary>
        /// Re-applies the current language to everything already on screen: menus, ribbon tabs,
        /// every open program's title, detail view, filter view and window, the dock windows, and
        /// fixed button and menu texts.
        /// </summary>
        private void ApplyTranslations()
        {
            FormTranslations.TranslateMenus(RadMenu1.Items);
            FormTranslations.TranslateRibbon(RadRibbonBar1.CommandTabs);
            foreach (var prg in hOpenPrograms)
            {
                // The window title is looked up again from the program's MenuName key, so whatever
                // text the window had before is replaced by the translation of that key.
                prg.MdiChild.Text = Translations.Translation.GetTranslation(prg.program.MenuName);
                prg.DetailView.TranslateNow();
                prg.FilterView.TranslateNow();
                prg.MdiChild.TranslateNow();
            }

            FormTranslations.TranslateDockWindows(toolAttachmentWindow, toolWindow1, toolWindow2, twCompanyDetail, toolWindowERPNote);

            // The company detail window is optional, so its inner controls are translated only
            // when it exists.
            if (twCompanyDetail != null)
            {
                FormTranslations.TranslateForm(twCompanyDetail.Controls);
            }

            // These three buttons keep their untranslated key in Tag; a button with a null Tag
            // would throw here.
            rBtnAddToCompany.Text = Translations.Translation.GetTranslation(rBtnAddToCompany.Tag.ToString());
            rBtnShowCompany.Text = Translations.Translation.GetTranslation(rBtnShowCompany.Tag.ToString());
            rBtnCreateTask.Text = Translations.Translation.GetTranslation(rBtnCreateTask.Tag.ToString());
            radButtonPopupComment.Text = Translations.Translation.GetTranslation("Show popup comment");
            mnItemLogout.Text = Translations.Translation.GetTranslation("Logout");
            mnItemExit.Text = Translations.Translation.GetTranslation("Exit");
            mnItemShowRelease.Text = Translations.Translation.GetTranslation("Show Release Notes");
            mnItemUpdateCheck.Text = Translations.Translation.GetTranslation("Check for Update");
            mnItemUpdate.Text = Translations.Translation.GetTranslation("Install Update");
            radUpdateLabel.Text = Translations.Translation.GetTranslation("Install Update");
        }

        /// <summary>
        /// Exposes the cli service client; RefreshCompanyCombo reads the company list through it.
        /// </summary>
        public WCFOrderService ZalmenixData { get { return cli; } }

        /// <summary>
        /// Example: with VersionStr "1.2.3" in a 64-bit process this returns "1.2.3 (64 bit)".
        /// </summary>
        public static string GetRunningVersionStr()
        {
            return VersionStr + " (" + (Environment.Is64BitProcess ? "64" : "32") + " bit)";
        }

        /// <summary>
        /// Because this is an async void event handler, nothing awaits it; an exception from
        /// BuildUI is raised on the UI synchronization context rather than returned to a caller.
        /// </summary>
        private async void RadMain_Load(object sender, EventArgs e)
        {
            Logger.Log.Information("{SystemName} - RadMain_Load started for user: {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());

            //Registrera "IRadMainProvider" som ska vara activeWindow i elbeLix med en referens som skickar tillbaka activeWindow
            IRadMainProvider.Default = new IRadMainProvidderIml();

            // The dock is hidden and cleaned up before the theme loads and before the tool windows
            // are set up below; BuildUI later docks the filter and attachment windows left and the
            // detail window right.
            AllowAero = false;
            RadRibbonBar1.EnableKeyMap = false;
            radDock1.Visible = false;
            radDock1.CleanUp();
            // The theme is applied before the saved geometry is restored and before any tool
            // window is configured.
            LoadActiveTheme();

            // RegEdit is disposed right after PbxLocation is read; that string holds the saved
            // window geometry and is applied to this form.
            using (RegEdit geometrySettings = new RegEdit())
            {
                WindowGeometry.GeometryFromString(geometrySettings.PbxLocation, this);
            }

            //Dockar tool windows
            toolWindow1.AllowedDockState = AllowedDockState.Docked | AllowedDockState.TabbedDocument | AllowedDockState.AutoHide | AllowedDockState.Floating;
            // Each of the three fixed tool windows may be docked, tabbed, auto-hidden or floated,
            // and each starts auto-hidden.
            toolWindow1.AutoHide();
            toolWindow2.AllowedDockState = AllowedDockState.Docked | AllowedDockState.TabbedDocument | AllowedDockState.AutoHide | AllowedDockState.Floating;
            toolWindow2.AutoHide();
            toolAttachmentWindow.AllowedDockState = AllowedDockState.Docked | AllowedDockState.TabbedDocument | AllowedDockState.AutoHide | AllowedDockState.Floating;
            toolAttachmentWindow.AutoHide();

            // The ERP note window may still be null here because the NoteHosted getter creates it
            // on first use; the company detail window is guarded the same way.
            if (toolWindowERPNote != null)
                toolWindowERPNote.AutoHide();

            if (twCompanyDetail != null)
                twCompanyDetail.AutoHide();

            // The attachment host fills the attachment tool window, so that window shows only the
            // files of the record picked in SetActiveRowId.
            attachedFileHost1.Dock = DockStyle.Fill;
            toolAttachmentWindow.Controls.Add(attachedFileHost1);

            HandleShowingExportRibbonButton(null);

            // BringToFront runs only after the whole UI build, including its awaited loads, has
            // finished.
            await BuildUI();
            BringToFront();

            // The logged reload toggle state is the value after LoadSavedUserSettings has run
            // inside BuildUI.
            Logger.Log.Information("{SystemName} - RadMain_Load done for user: {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} - ReloadActiveWindowsIsChecked {ReloadActiveWindowsIsChecked}", Helper.SystemName, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory(), toggleBtnReloadActiveWindows.IsChecked.ToString());
        }

        /// <summary>
        /// Replays saved settings by calling PerformClick on each toggle, so the toggle's own click
        /// handler applies the setting. This relies on the toggles still being in their initial
        /// state and on Helper.loginResult being set, since it is dereferenced for the access
        /// level.
        /// </summary>
        private void LoadSavedUserSettings()
        {
            using (RegEdit settings = new RegEdit())
            {
                // Call info: the stored string "true" shows it and any other non-blank value hides
                // it. A blank value falls back to showing it only when a login result exists.
                // Example: "false" hides it, and "" with a login shows it.
                bool showCallDetails = settings.CallInfoDetailsVisible == "true";

                if (String.IsNullOrWhiteSpace(settings.CallInfoDetailsVisible))
                {
                    if (Helper.loginResult != null)
                        showCallDetails = true;
                    else
                        showCallDetails = false;
                }

                if (showCallDetails)
                    toggleBtnShowCallInfo.PerformClick();

                // Export is treated as on by default: it is clicked both for "true" and for a
                // missing or blank value.
                if (settings.ExportVisible == "true" || String.IsNullOrWhiteSpace(settings.ExportVisible))
                    toggleBtnShowExport.PerformClick();

                if (settings.IntelligentSearch)
                    toggleBtnIntelligentSearch.PerformClick();

                if (settings.ReloadActiveWindowsOnly)
                    toggleBtnReloadActiveWindows.PerformClick();

                if (settings.ShowMakeCall)
                    toggleBtnShowMakeCall.PerformClick();

                if (settings.ShowCallCompany)
                    toggleBtnShowCallCompany.PerformClick();


                // The only-active-companies toggle is visible just for access levels flagged
                // AllCompanies; it is collapsed for the rest.
                toggleBtnOnlyActiveCompanies.Visibility = UserAccessLevel.FindById(Helper.loginResult.UserLogin.AccessLevelID).AllCompanies
                    ? ElementVisibility.Visible : ElementVisibility.Collapsed;

                // This saved flag is clicked even when the toggle was collapsed above.
                if (settings.ShowOnlyActiveCompanies)
                    toggleBtnOnlyActiveCompanies.PerformClick();
            }
        }

        /// <summary>
        /// Called on row change or on window close. On close it clears the attachment host only if
        /// the closing program was the last one feeding it. Otherwise it notifies the program when
        /// callOnSelectedRow is true. Only when that program is the current one does it rebind the
        /// attachment host, ERP note controller, filter window and detail window. Row changes in a
        /// non-current program reach only OnSelectedRowChanged.
        /// </summary>
        internal void SetActiveRowId(Rad3Program frmChild, bool bClose, bool callOnSelectedRow = true)
        {
            if (bClose)
            {
                if (lastAttachmentprogram == frmChild)
                {
                    lastAttachmentprogram = null;
                    attachedFileHost1.CurrentRecordId = AttachedFileId.Empty;
                }
            }
            else
            {
                // Callers pass false to refresh the side panels without running the row-change
                // handling again.
                if (callOnSelectedRow) { frmChild.OnSelectedRowChanged(); }  //row changed, view filtered rows of all program windows*/

                // With no current program there is no record to show files for, so the attachment
                // host is reset to the empty ID.
                if (Currentprogram == null)
                {
                    lastAttachmentprogram = null;
                    attachedFileHost1.CurrentRecordId = AttachedFileId.Empty;
                }
                else if (Currentprogram == frmChild)
                {
                    lastAttachmentprogram = frmChild;
                    attachedFileHost1.CurrentRecordId = Currentprogram.GetAttachedFileId();
                    // Reading NoteHosted creates the ERP note tool window and host on first use.
                    NoteHosted.CurrentERPNoteController = Currentprogram.GetERPNoteController();

                    //refresh filter window
                    if (toolWindow1.Controls.Count == 0 || toolWindow1.Controls[0] != Currentprogram.FilterView)
                    {
                        // The filter view is swapped in only when the window is empty or holds
                        // another program's view. Clear followed by Add leaves it as the single
                        // child at index 0, which is what the check above compares against.
                        toolWindow1.Controls.Clear();
                        toolWindow1.PerformLayout();
                        toolWindow1.Controls.Add(Currentprogram.FilterView);
                    }
                    // The resize handler is called with null arguments to lay out the filter view
                    // again, but only when that view has filters.
                    if (Currentprogram.FilterView.Filters.Count > 0)
                    {
                        ToolWindow1_SizeChanged(null, null);
                    }

                    //refresh detail view
                    Control f = Currentprogram.ToolWindowContent ?? Currentprogram.DetailView;

                    // The detail window shows ToolWindowContent when the program supplies one,
                    // otherwise its DetailView; the same single-child rule as the filter window
                    // applies.
                    if (toolWindow2.Controls.Count == 0 || toolWindow2.Controls[0] != f)
                    {
                        toolWindow2.Controls.Clear();
                        toolWindow2.PerformLayout();
                        toolWindow2.Controls.Add(f);
                    }

                    //auto hide the detail window if no page exists
                    if (Currentprogram.DetailView.pages.Count == 0 && Currentprogram.ToolWindowContent == null)
                    {
                        // A docked detail window is auto-hidden when there is nothing to show. The
                        // flag is true only while AutoHide runs, and resetting it in finally means
                        // a throw cannot leave it set.
                        if (toolWindow2.DockState == DockState.Docked)
                        {
                            try
                            {
                                bischangedbyprogrammer = true;
                                toolWindow2.AutoHide();
                            }
                            finally
                            {
                                bischangedbyprogrammer = false;
                            }
                        }
                    }
                    else
                    {
                        ToolWindow2_SizeChanged(null, null);
                        try
                        {
                            bischangedbyprogrammer = true;
                            // The window is re-docked only when the remembered state
                            // dockStateofDetailPanel is Docked and it is currently auto-hidden.
                            // Example: a program with no pages auto-hid it; switching back to a
                            // program with pages docks it again.
                            if (dockStateofDetailPanel == DockState.Docked && toolWindow2.DockState == DockState.AutoHide)
                            {
                                toolWindow2.DockState = DockState.Docked;
                            }
                        }
                        finally
                        {
                            bischangedbyprogrammer = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Created lazily and cached in _noteHosted. The first read builds the ERP note tool window
        /// inside radDock1 if none exists yet and wraps it; later reads return the same host.
        /// </summary>
        public ERPNote.ERPNoteHosted NoteHosted
        {
            get
            {
                if (_noteHosted == null)
                {
                    if (toolWindowERPNote == null)
                    {
                        toolWindowERPNote = ERPNoteHelper.CreateERPNoteToolWindow(radDock1);
                    }
                    _noteHosted = new ERPNote.ERPNoteHosted(toolWindowERPNote);
                }
                return _noteHosted;
            }
        }
        /// <summary>
        /// Loads the grid layouts from the last opened layout file, then applies the last setup
        /// file only when its path is non-blank and the file still exists, so a moved or deleted
        /// setup file is skipped.
        /// </summary>
        private void LoadWindowPositions()
        {
            ReadLastSetupGridLayoutFiles();
            GridLayouts = LoadGridLayout(lastOpenedGridLayoutFile);

            if (!string.IsNullOrWhiteSpace(lastOpenedSetupFile) && File.Exists(lastOpenedSetupFile))
            {
                LoadSetupFile(lastOpenedSetupFile);
            }
        }

        /// <summary>
        /// Reads the theme name from the registry; a blank value leaves the theme unchanged. A
        /// blacklisted name falls back to Windows8. If a matching Telerik theme assembly sits in
        /// the startup folder, the first RadThemeComponentBase type in it is created and loaded.
        /// The application theme name is set even when no assembly was found.
        /// </summary>
        private void LoadActiveTheme()
        {
            Theme = registryHandler.GetValue("theme", "");
            if (!string.IsNullOrWhiteSpace(Theme))
            {
                if (BlacklistedThemes().Contains(Theme))
                {
                    Theme = "Windows8";
                }

                string[] files = Directory.GetFiles(Application.StartupPath, "Telerik.WinControls.Themes." + Theme + ".dll");
                if (files.Length > 0)
                {
                    // Assembly.LoadFile loads the DLL from its exact path in the startup folder.
                    Assembly lib = Assembly.LoadFile(files[0]);
                    Type themeType = lib.GetTypes().Where(t => typeof(RadThemeComponentBase).IsAssignableFrom(t)).FirstOrDefault();
                    if (themeType != default)
                    {
                        var theme = Activator.CreateInstance(themeType) as RadThemeComponentBase;
                        theme?.Load();
                    }
                }

                Telerik.WinControls.ThemeResolutionService.ApplicationThemeName = Instance.Theme;
            }
        }

        /// <summary>
        /// Returns "Default" followed by the available theme names, de-duplicated and sorted.
        /// Blacklisted names are then removed; Except also drops any remaining duplicates.
        /// </summary>
        private List<string> GetThemeNames()
        {
            List<string> themes = new List<string>() { "Default" };
            themes.AddRange(Telerik.WinControls.ThemeRepository.AvailableThemeNames.Distinct().OrderBy(t => t).ToList());

            List<string> retList = themes.Except(BlacklistedThemes()).ToList();

            return retList;
        }

        /// <summary>
        /// A new list is built on each call, so callers may change it freely.
        /// </summary>
        private List<string> BlacklistedThemes()
        {
            List<string> blacklistedThemes = new List<string>()
            {
                "NotificationAlert",
                "TelerikMetroTouch", //dessa saknade modul i telerik.winforms.controls
                "Office2019Dark", //dessa saknade modul i telerik.winforms.controls
                "Aqua",
                "Material",
                "MaterialBlueGrey",
                "MaterialPink",
                "MaterialTeal",
                "Windows11","VisualStudio2022Dark"
                };

            return blacklistedThemes;
        }

        public void ChangeCompanyInner(int newCompany)
        {
            radCompanyButton.SetCompany(newCompany);
        }

        /// <summary>
        /// Refreshes every main program whose SQLName equals the argument after trimming and
        /// lower-casing, so " Orders" matches "orders". The loops here iterate a copy of
        /// hOpenPrograms, so a refresh that opens or closes programs does not break the
        /// enumeration. A null argument throws.
        /// </summary>
        public void RefreshAllWindowsBySQLName(string MenuOrSQLName)
        {
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                if (prg.MainProgram && !string.IsNullOrEmpty(prg.program.SQLName) && prg.program.SQLName.Trim().ToLower().Equals(MenuOrSQLName.Trim().ToLower()))
                {
                    prg.MdiChild.OnRefresh();
                }
            }
        }

        /// <summary>
        /// Like the SQL-name variant, but matches main programs on program ID and passes the
        /// refresh reason on.
        /// </summary>
        public void RefreshAllWindowsByProgramId(int programId, ipoRefreshReason reason = ipoRefreshReason.ByProgram)
        {
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                if (prg.MainProgram && prg.program.ID == programId)
                {
                    prg.MdiChild.OnRefresh(reason);
                }
            }
        }

        /// <summary>
        /// Matches main programs whose WpfViewModel equals the name exactly, with case and spaces
        /// significant.
        /// </summary>
        public void RefreshAllWindowsByViewModel(string viewModelName, ipoRefreshReason reason = ipoRefreshReason.ByProgram)
        {
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                if (prg.MainProgram && prg.program.WpfViewModel == viewModelName)
                {
                    prg.MdiChild.OnRefresh(reason);
                }
            }
        }

        /// <summary>
        /// Refreshes every main program window with the given reason; non-main program windows are
        /// skipped.
        /// </summary>
        public void RefreshAllWindows(ipoRefreshReason reason)
        {
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                if (prg.MainProgram)
                {
                    prg.MdiChild.OnRefresh(reason);
                }
            }
        }

        /// <summary>
        /// Refreshes the windows tied to a non-main form. If activeForm is the window of a main
        /// program it returns at once, and the disposed-form cleanup below is skipped too.
        /// Otherwise main programs with the form's program ID are refreshed, along with any program
        /// listing activeForm in FormChildren. For a form that is not an mdiChild, progID stays -1.
        /// </summary>
        public void RefreshAllWindowsInner(Form activeForm)
        {
            int progID = -1;
            if (activeForm is mdiChild)
            {
                mdiChild mForm = activeForm as mdiChild;
                if (mForm != null && mForm.RadProgram != null)
                {
                    if (mForm.RadProgram.MainProgram) { return; }
                    if (mForm.RadProgram.program != null) progID = mForm.RadProgram.program.ID;
                }
            }
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                // && binds tighter than ||, so this reads as (main program with matching ID) or
                // (activeForm is one of this program's child forms).
                if (prg.MainProgram && prg.program.ID == progID || prg.FormChildren.Contains(activeForm)) prg.MdiChild.OnRefresh();
            }
            foreach (Rad3Program prg in hOpenPrograms.ToArray())
            {
                // Child forms that have been disposed are dropped; ToList makes a copy so removing
                // from FormChildren inside the loop is allowed.
                foreach (Form frmChild in prg.FormChildren.ToList()) if (frmChild.IsDisposed) prg.FormChildren.Remove(frmChild);
            }
        }

        /// <summary>
        /// Reloads the company list and keeps the currently selected company, taken from
        /// Helper.company.
        /// </summary>
        public void RefreshCompanyCombo()
        {
            RefreshCompanyCombo(Helper.company.Id);
        }

        /// <summary>
        /// Fetches the companies from the service again and converts them into Helper.companies. It
        /// then refills the drop-down, selects companyid and refreshes the company detail for it.
        /// </summary>
        public void RefreshCompanyCombo(int companyid)
        {
            Helper.loginResult.Companies = ZalmenixData.GetCompanies();
            Helper.companies = Helper.GetElbeLixCompaniesFromDataTable(Helper.loginResult.Companies);
            FillCompanyDropDownWithCompaniesAndSelectDefault(companyid);
            FillCompanyDetail(companyid, false);
        }

        /// <summary>
        /// As async void, this hands control back to the caller at its first await, and
        /// loginResult's program and menu lists are filled later. An expired login
        /// (RoleSystem.ApiException) shows a re-login message, is logged and logs the user out; any
        /// other exception is shown to the user.
        /// </summary>
        private async void GetProgramsAndMenus()
        {
            try
            {
                IErpServiceApiClient erpServiceClient = IOC.diContainer.Resolve<IErpServiceApiClient>();

                MenusAndProgramsDTO menusAndPrograms = await erpServiceClient.GetMenus();

                // Nullable flags in the DTO become false through GetValueOrDefault. Each program
                // keeps only the widgets whose JalvoTraID equals its own ID.
                Helper.loginResult.jalvoTras =
                            menusAndPrograms.JalvoTraPrograms.Select(x => new MyjalvoTraSystem
                            {
                                ID = x.ID,
                                AllowToDelete = x.AllowToDelete,
                                AttachedFileSQL = x.AttachedFileSQL,
                                AttachedFileTableName = x.AttachedFileTableName,
                                ChildTableID = x.ChildTableID,
                                CloseOnCompanyChange = x.CloseOnCompanyChange,
                                clsName = x.clsName,
                                CommandType = x.CommandType,
                                Database = x.Database,
                                DateControlAutoRefresh = x.DateControlAutoRefresh,
                                DateControlType = x.DateControlType,
                                DefaultStartDateForm = x.DefaultStartDateForm,
                                DefaultTimeOut = x.DefaultTimeout,
                                Description = x.Description,
                                EditableColumns = x.EditableColumns,
                                EditInFormWhenReadonly = x.EditInFormWhenReadonly.GetValueOrDefault(),
                                EnableActionRibbon = x.EnableActionRibbon.GetValueOrDefault(),
                                ExtensionStartNo = x.ExtensionStartNo,
                                Filter = x.Filter,
                                FormName = x.FormName,
                                FriendjalvoTra = x.FriendjalvoTra,
                                FriendjalvoTraOptions = x.FriendjalvoTraOptions,
                                GotoNewRowAfterRowAdded = x.GotoNewRowAfterRowAdded.GetValueOrDefault(),
                                HiddenColumns = x.HiddenColumns,
                                HideComboxesInRibbbon = x.HideComboxesInRibbbon.GetValueOrDefault(),
                                HtmlColumns = x.HtmlColumns,
                                Image = x.Image,
                                MenuID = x.MenuID,
                                MenuName = x.MenuName,
                                MenuPosition = x.MenuPosition,
                                MenuSplitBefore = x.MenuSplitBefore.GetValueOrDefault(),
                                NoCompanyFilter = x.NoCompanyFilter,
                                NoWhiteLabelFilter = x.NoWhiteLabelFilter,
                                PivotTable = x.PivotTable.GetValueOrDefault(),
                                PressF5ToRefresh = x.PressF5ToRefresh,
                                ProgramParameter = x.ProgramParameter,
                                ReadOnly = x.ReadOnly,
                                ReadOnlyColumns = x.ReadOnlyColumns,
                                GroupbyColumns = x.GroupbyColumns,
                                ReloadAsterisk = x.ReloadAsterisk,
                                SearchBox = x.SearchBox,
                                ShortCutKey = x.ShortCutKey,
                                ShowDialog = x.ShowDialog,
                                ShowIDs = x.ShowIDs,
                                ShowMonthPicker = x.ShowMonthPicker,
                                SQLName = x.SQLName,
                                VisibleColumnsList = x.VisibleColumnsList,
                                WpfViewModel = x.WpfViewModel,
                                Widgets = x.Widgets.Where(w => w.JalvoTraID == x.ID).Select(w => new MyjalvoTraWidget
                                {
                                    ID = w.ID,
                                    jalvoTraID = w.JalvoTraID,
                                    Parameter = w.Parameter,
                                    WidgetControlID = w.WidgetControlID
                                }).ToArray(),
                            }).ToArray();

                // Menus are copied as a flat list; ParentID and SortOrder carry the tree shape and
                // order.
                Helper.loginResult.jalvoTraMenuList =
                    menusAndPrograms.ERPMenus.Select(x => new MyjalvoTraMenus
                    {
                        ID = x.ID,
                        Icon = x.Icon,
                        Name = x.Name,
                        ParentID = x.ParentID,
                        SortOrder = x.SortOrder
                    }).ToArray();
            }
            catch (RoleSystem.ApiException apix)
            {
                // Shown before the error is logged and LogOut runs, so the user sees why the
                // session ends.
                RadMessageBox.Show(this,
                   Translations.Translation.GetTranslation("You will need to re-login, your login has expired."),
                   Text,
                   MessageBoxButtons.OK,
                   RadMessageIcon.Error);

                Logger.Log.Error(apix, "User: {Username}, wl: {WLOperatorID}", Helper.Username, Helper.WLOperatorID);

                await LogOut();
            }
            catch (Exception ex)
            {
                Helper.ShowException(this, ex);
            }

        }

        /// <summary>
        /// Sets the login flag first, then starts employee functions and default data on separate
        /// background threads that run alongside the rest of the build. The UI steps follow in a
        /// fixed order: company drop-down, menus and programs are built before languages,
        /// translations and column formats are awaited, and saved settings are replayed only after
        /// all of them.
        /// </summary>
        public async Task BuildUI()
        {
            isLoginSucceded = true;

            new Thread(() =>
            {
                LoadEmployeeFunctions();
            })
            { IsBackground = true }.Start();

            // LoadDefaultData is async void, so this thread ends at its first await; the remaining
            // awaits continue on thread-pool threads because a plain thread has no synchronization
            // context.
            new Thread(() =>
            {
                LoadDefaultData();
            })
            { IsBackground = true }.Start();

            Text = Helper.SystemName + " - " + VersionStr;
            SetupRemoteActions();

            ReadLastSetupGridLayoutFiles();

            // The system's default folder is created when missing, so later file work under
            // IpOfficeDir can assume it exists.
            IpOfficeDir = Helper.loginResult.System.GetDefaultFolder();
            if (!Directory.Exists(IpOfficeDir))
            {
                Directory.CreateDirectory(IpOfficeDir);
            }

            // Read-only users cannot create or save records.
            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
            {
                radBtnNew.Enabled = false;
                radBtnSave.Enabled = false;
            }

            // The filter, attachment and company detail windows are docked left and the detail
            // window right, and all of them are then auto-hidden. A failing DockWindow call is
            // swallowed, and the window is still set to AutoHide.
            lstTw = radDock1.GetWindows<ToolWindow>().ToList();
            foreach (ToolWindow tw in lstTw)
            {
                if (tw.Name == "toolWindow1" || tw.Name == "toolAttachmentWindow" || tw == twCompanyDetail)
                {
                    //Förhindrar dessa fönster från att öppnas tillsammans
                    try
                    {
                        radDock1.DockWindow(tw, DockPosition.Left);
                    }
                    catch
                    {
                    }
                    tw.DockState = DockState.AutoHide;
                }
                else if (tw.Name == "toolWindow2")
                {
                    //Förhindrar dessa fönster från att öppnas tillsammans
                    try
                    {
                        // The flag is true only while the detail window is docked and auto-hidden
                        // by code; finally resets it even if docking throws.
                        bischangedbyprogrammer = true;
                        radDock1.DockWindow(tw, DockPosition.Right);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        tw.DockState = DockState.AutoHide;
                        bischangedbyprogrammer = false;
                    }
                }
            }

            //restore ribbonbar position
            string ribbonBarExpanded = registryHandler.GetValue(string.Format("RadRibbonBar_Expanded{0}", Helper.loginResult.System.WLOperatorId), "");

            // The registry key includes the operator ID, e.g. "RadRibbonBar_Expanded7". A blank
            // value expands the ribbon; otherwise Convert.ToBoolean accepts "true" or "false" in
            // any case and throws a FormatException for any other text.
            if (string.IsNullOrWhiteSpace(ribbonBarExpanded))
                RadRibbonBar1.Expanded = true;
            else
                RadRibbonBar1.Expanded = Convert.ToBoolean(ribbonBarExpanded);

            // Languages are awaited before the auto-change toggle is set, and translations before
            // column formats, so each step sees the data of the one before.
            BuildCompanyDropDownAndToolWindow();
            BuildMenu();
            BuildPrograms();
            await LoadSupportedLanguages();
            toggleBtnAutoChangeCompany.ToggleState = AutoChangeCompany ? ToggleState.On : ToggleState.Off;
            await LoadTranslations();
            await LoadColumnFormattings();
            SetStatusBar();

            // The location is recorded after the build so later moves compare against the final
            // startup position.
            OldLocation = Location;

            new Thread(Helper.LoadCacheData) { IsBackground = true }.Start();
            // Cache data loads on a background thread. Saved user settings load on the UI thread
            // after the UI is built, so the toggles they click already exist.
            LoadSavedUserSettings();
            // Window positions load after the settings replay; the release note check is async
            // void and is not awaited.
            LoadWindowPositions();
            CheckShowReleaseNote();

            ShowLoadTime();
        }

        /// <summary>
        /// Loads logins, task setup and the logged-in employee one after another. Each of these
        /// catches and logs its own failures, so one failing does not stop the next, and the empty
        /// catch here sees only what escapes them.
        /// </summary>
        private async void LoadDefaultData()
        {
            try
            {
                await LoadAllLogins();
                await LoadTaskSetup();
                await LoadLoggedInEmployee();
            }
            catch
            {
                // Kan ignorera fel här eftersom det inte borde finnas några kända fel, och isåfall kommer det även fela på servern och skriva till zalmenixLog i normal flow
            }
        }
        /// <summary>
        /// Users with the access-all function get every login; others get only the employee list.
        /// On failure Helper.AllLogins keeps its previous value and a warning is logged.
        /// </summary>
        private async Task LoadAllLogins()
        {
            try
            {
                IEmployeeService client = IOC.diContainer.Resolve<IEmployeeService>();
                List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> employees;

                if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AccessAllCompaniesAndLogins))
                {
                    employees = await client.GetAllLogins(false);
                }
                else
                {
                    employees = await client.GetEmployees(false);
                }

                Helper.AllLogins = employees;
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "{user} could not load all logins - {errorMessage}", Helper.loginResult.UserLogin.Name, ex.Message);
            }
        }

        /// <summary>
        /// Fetches the employee by login company and ID; an unsuccessful response leaves
        /// Helper.LoggedinEmployee unchanged.
        /// </summary>
        private async Task LoadLoggedInEmployee()
        {
            try
            {
                global::ApiClients.EmployeeAPI.IEmployeeClient client = IOC.diContainer.Resolve<global::ApiClients.EmployeeAPI.IEmployeeClient>();
                CommonDTO.ResponseDTO<EmployeeService.Contracts.DTOs.EmployeeDTO> employeeResponse = await client.GetEmployee(Helper.loginResult.UserLogin.Company, Helper.loginResult.UserLogin.ID);
                if (!employeeResponse.Success)
                {
                    return;
                }
                Helper.LoggedinEmployee = employeeResponse.Data;
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "{user} could not load loggedin employee - {errorMessage}", Helper.loginResult.UserLogin.Name, ex.Message);
            }
        }

        /// <summary>
        /// Skipped entirely for users without the task-read function; an unsuccessful response
        /// leaves Helper.EmployeeTaskSetup unchanged.
        /// </summary>
        private async Task LoadTaskSetup()
        {
            try
            {
                if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.TaskService_Task_Get))
                {
                    return;
                }

                ITaskSetupService client = IOC.diContainer.Resolve<ITaskSetupService>();

                CommonDTO.ResponseDTO<TaskService.Contracts.DTOs.TaskSetupDTO> response = await client.GetTaskSetup(Helper.loginResult.UserLogin.ID);
                
                if (!response.Success)
                {
                    return;
                }

                Helper.EmployeeTaskSetup = response.Data;
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "{user} could not load task setup - {errorMessage}", Helper.loginResult.UserLogin.Name, ex.Message);
            }

        }

        /// <summary>
        /// Shows the two latest release notes once per version and operator. The configured version
        /// is compared with the registry value "&lt;operator ID&gt;lastreadversion", e.g.
        /// "7lastreadversion". Each note becomes a "- description" line. The version is stored only
        /// after the notification is shown, so when no notes are returned the check runs again on
        /// the next start. The check never runs under a debugger.
        /// </summary>
        private async void CheckShowReleaseNote()
        {
            if (System.Diagnostics.Debugger.IsAttached) return;

            string currentVersion = ConfigurationExtension.GetValue(configuration, ConfigurationValues.Version);
            string lastRead = registryHandler.GetValue(Helper.loginResult.System.WLOperatorId.ToString() + "lastreadversion", "");
            if (currentVersion == lastRead)
            {
                return;
            }

            IReleaseNotesClient client = IOC.diContainer.Resolve<IReleaseNotesClient>();
            List<ReleaseNoteDTO> releaseNotes = await client.GetLastestReleaseNotes(2);

            if (!releaseNotes.Any())
            {
                return;
            }

            string comment = "";
            foreach (ReleaseNoteDTO note in releaseNotes)
            {
                comment += "- " + note.Description + Environment.NewLine;
            }

            ShowDesktopNotification(currentVersion, comment, Properties.Resources.StatusInformation_24x, ContentElement_Click);

            registryHandler.SetValue(Helper.loginResult.System.WLOperatorId.ToString() + "lastreadversion", currentVersion);
        }
    }
    #endregion
}
