/*
 * Ribbon and menu handlers of the main window forward save, new, print, search, collapse and
 * expand to the open programs' child forms, and the rest manages two kinds of layout file. A .ipo
 * setup file holds the dock arrangement as XML bytes, the main open programs, the current program
 * ID and the grid view options; a .dat grid layout file holds one entry per program ID with its
 * grid layout. The paths of the last-used files are kept in lastOpenedSetupFile and
 * lastOpenedGridLayoutFile, stored in the registry per operator and shown in radServerLabel.
 * LoadSetupFile closes every document, rewrites the saved dock XML so recorded documents load as
 * document windows, then rebuilds each program window from its stored entry and rewires the known
 * tool windows. These methods share GridLayouts, hOpenPrograms and currentprogram.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml.Linq;

using ApiClients;

using zalmenix.OCH.View;

using jalvoTra.Properties;
using Translations;
using elbeLix;
using Microsoft.Extensions.DependencyInjection;
using WebOrderModel;


namespace jalvoTra
{
    public partial class RadMain
    {
        /// <summary>
        /// The details ribbon group is hidden first, so it stays hidden when there is no current
        /// program or its ID is not 1234. For that program the group is shown and the toggles are
        /// set from stored values. DetailsPosition 0, 1, 2 and 3 turn on the right, left, top and
        /// bottom toggle. Only one is on for those values, and none is on for any other value.
        /// </summary>
        private void HandleDetailsGroup()
        {
            radRibbonBarGroup4.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            if (Currentprogram == null)
                return;

            if (Currentprogram.program.ID == 1234)
            {
                radRibbonBarGroup4.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                using (RegEdit regEdit = new RegEdit())
                {
                    radToggleShowDetails.ToggleState = (regEdit.ShowDetails == true) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleButtonShowAll.ToggleState = (regEdit.ShowAllDetails == true) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailRight.ToggleState = (regEdit.DetailsPosition == 0) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailLeft.ToggleState = (regEdit.DetailsPosition == 1) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailTop.ToggleState = (regEdit.DetailsPosition == 2) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    radToggleDetailBottom.ToggleState = (regEdit.DetailsPosition == 3) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                }
            }
        }


        /// <summary>
        /// A read-only login makes Save do nothing; otherwise the current program's child form does
        /// the saving.
        /// </summary>
        private void RadBtnSave_Click(object sender, EventArgs e)
        {
            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
                return;
            if (Currentprogram != null)
                Currentprogram.MdiChild.OnSave();
        }

        /// <summary>
        /// The read-only and no-program guards are the same as for Save; the child form both saves
        /// and closes.
        /// </summary>
        private void SaveAndClose()
        {
            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
                return;

            if (Currentprogram == null)
                return;

            Currentprogram.MdiChild.SaveAndClose();
        }

        /// <summary>
        /// Acts on every open program, not only the current one.
        /// </summary>
        private void RadGroupCollapse_Click(object sender, EventArgs e)
        {
            foreach (var p in hOpenPrograms)
            {
                p.MdiChild.Collapse();
            }
        }

        private void RadGroupExpandAll_Click(object sender, EventArgs e)
        {
            foreach (var p in hOpenPrograms)
            {
                p.MdiChild.Expand();
            }
        }

        /// <summary>
        /// Combo data for the system is prepared before anything opens. If GetRad3Program returns a
        /// program for the system, the new form is registered in its FormChildren before
        /// OpenProgram shows it.
        /// </summary>
        public void OpenForm(MyjalvoTraSystem jalvoTraSystem, mdiChild frm, Telerik.WinControls.UI.Docking.DockWindow target = null,
            AttachedFileId attachfileid = null, Rad3Parameter parameter = null)
        {
            MyjalvoTraSystemWrapper.InitComboData(jalvoTraSystem);

            var parentProgram = GetRad3Program(jalvoTraSystem, null);
            if (parentProgram != null) parentProgram.FormChildren.Add(frm);
            OpenProgram(jalvoTraSystem, frm, target,attachfileid,parameter);
        }

        /// <summary>
        /// The current child form gets the first chance to handle the company search. If there is
        /// no current program or it returns false, a separate non-modal SearchCompany window opens
        /// with the typed text, and the box is cleared.
        /// </summary>
        private void RadButonSearchInCompanies_Click(object sender, EventArgs e)
        {
            bool searchPassed = false;
            if (Currentprogram != null)
                searchPassed = Currentprogram.MdiChild.OnSearchInCompany(radSearchInCompanies.Text);
            if (!searchPassed)
            {
                SearchCompany sf = new SearchCompany()
                {
                    Owner = this,
                    SearchText = radSearchInCompanies.Text,
                    Program = null
                };
                sf.Show();
                radSearchInCompanies.Text = String.Empty;
            }  
        }


        /// <summary>
        /// Enter calls the click handler directly with null sender and args, which that handler
        /// never reads.
        /// </summary>
        private void RadSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                RadSearchButton_Click(null, null);
        }

        private void RadSearchInCompanies_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                RadButonSearchInCompanies_Click(null, null);
        }

        private void RadBtnNew_Click(object sender, EventArgs e)
        {
            if (Helper.loginResult.UserLogin.ReadOnlyAccess) return;
            if (Currentprogram != null)
                Currentprogram.MdiChild.OnNew();
        }

        /// <summary>
        /// Removes and disposes programs whose child form is gone. Iteration runs over a ToArray
        /// copy because removing from hOpenPrograms while enumerating it directly would throw.
        /// </summary>
        private void RadMain_Activated(object sender, EventArgs e)
        {
            foreach (Rad3Program p in hOpenPrograms.ToArray())
            {
                if (p.MdiChild == null)
                {
                    hOpenPrograms.Remove(p);
                    p.Dispose();
                }
            }
        }

        private void RadMenuSaveSetup_Click(object sender, EventArgs e)
        {
            SaveSetupLayout();
        }

        private void RadMenuSaveLayout_Click(object sender, EventArgs e)
        {
            SaveCurrentGridLayout();
        }

        private void RadMenuSaveAsLayout_Click(object sender, EventArgs e)
        {
            SaveAsCurrentGridLayout();
        }

        private void RadMenuOpenSetup_Click(object sender, EventArgs e)
        {
            OpenLayout();
        }

        private void RadMenuOpenLayoutSeup_Click(object sender, EventArgs e)
        {
            OpenGridLayout();
        }

        /// <summary>
        /// A cancelled dialog returns an empty path, and then nothing is loaded.
        /// </summary>
        private void OpenLayout()
        {
            string file = Helper.OpenFileDialog(radMenuOpenSetup.Text, "ipoffice files (*.ipo)|*.ipo");
            if (!string.IsNullOrWhiteSpace(file))
            {
                LoadSetupFile(file);
            }
        }

        /// <summary>
        /// Replaces GridLayouts with the chosen .dat file and reapplies layouts to the open
        /// programs. A program's CustomLayout is pushed back into any child implementing
        /// ISupportLayoutSerialize before the main-program check, so non-main programs get it too.
        /// Only main programs with a grid then load the grid layout bytes of the entry returned by
        /// GridLayouts.ReplaceProgram.
        /// </summary>
        private void OpenGridLayout()
        {
            string file = Helper.OpenFileDialog(radMenuOpenLayoutSeup.Text, "ipoffice files (*.dat)|*.dat");
            if (string.IsNullOrWhiteSpace(file))
                return;

            GridLayouts = LoadGridLayout(file);

            foreach (Rad3Program p in hOpenPrograms)
            {
                if (p.CustomLayout != null && p.MdiChild is ISupportLayoutSerialize)
                {
                    (p.MdiChild as ISupportLayoutSerialize).SetLayoutData(p.CustomLayout);
                }

                if (!p.MainProgram || p.MdiChild == null || p.MdiChild.RadGrid == null)
                    continue;

                Rad3Program r = GridLayouts.ReplaceProgram(p);
                if (r.GridLayout == null)
                    continue;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(r.GridLayout))
                {
                    p.MdiChild.RadGrid.LoadLayout(stream);
                }
            }
            // The file is remembered only when it held at least one program. A missing file yields
            // an empty default layout with Count 0, so the registry entry and label stay
            // unchanged.
            if (GridLayouts.Programs.Count > 0)
            {
                lastOpenedGridLayoutFile = file;
                SaveLastSetupGridLayoutFiles(true);
            }
        }

        /// <summary>
        /// Keys carry the operator ID; for operator 5 they are "last_setup_5" and "last_layout_5".
        /// An empty stored value leaves the current field untouched.
        /// </summary>
        public void ReadLastSetupGridLayoutFiles()
        {
            string filename = registryHandler.GetValue(string.Format($"last_setup_{Helper.loginResult.System.WLOperatorId}"), "");
            if (!string.IsNullOrWhiteSpace(filename))
                lastOpenedSetupFile = filename;
            filename = registryHandler.GetValue(string.Format($"last_layout_{Helper.loginResult.System.WLOperatorId}"), "");
            if (!string.IsNullOrWhiteSpace(filename))
                lastOpenedGridLayoutFile = filename;
        }

        /// <summary>
        /// For grid layouts, the previous registry value is read before it is overwritten, so the
        /// server label can be updated. With no previous value and an existing new file, " Layout :
        /// name" is appended to the label. When both files exist, the old file name is replaced in
        /// the label text. For example, A.dat becomes B.dat, and any other occurrence of "A.dat" in
        /// the label changes as well. For setup files only the registry is written.
        /// </summary>
        public void SaveLastSetupGridLayoutFiles(bool isGridLayoutFile)
        {
            if (isGridLayoutFile)
            {
                string lastLoadedFile = "";
                string tempstr = registryHandler.GetValue(string.Format($"last_layout_{Helper.loginResult.System.WLOperatorId}"), "");
                if (!string.IsNullOrWhiteSpace(tempstr))
                {
                    lastLoadedFile = tempstr;
                }

                registryHandler.SetValue(string.Format($"last_layout_{Helper.loginResult.System.WLOperatorId}"), lastOpenedGridLayoutFile);

                if (lastLoadedFile == "" && System.IO.File.Exists(lastOpenedGridLayoutFile))
                    radServerLabel.Text += (
                        "    " + Translation.GetTranslation("Layout") + " : " + System.IO.Path.GetFileName(lastOpenedGridLayoutFile));
                else if (System.IO.File.Exists(lastLoadedFile) && System.IO.File.Exists(lastOpenedGridLayoutFile))
                    radServerLabel.Text = radServerLabel.Text.Replace(System.IO.Path.GetFileName(lastLoadedFile),
                        System.IO.Path.GetFileName(lastOpenedGridLayoutFile));
            }

            else
                registryHandler.SetValue(string.Format($"last_setup_{Helper.loginResult.System.WLOperatorId}"), lastOpenedSetupFile);
        }

        /// <summary>
        /// The save caption names the current child's translated text only for a main program with
        /// a grid. The "Save Layout As..." caption is the same in both branches.
        /// </summary>
        private void SetSaveLayoutTitle()
        {
            if (currentprogram != null && currentprogram.MainProgram && currentprogram.MdiChild != null && currentprogram.MdiChild.RadGrid != null)
            {
                radMenuSaveLayout.Text = "Save Layout of " + Translation.GetTranslation(

                                             currentprogram.MdiChild.Text);

                radMenuSaveAsLayout.Text = Translation.GetTranslation("Save Layout As... ");
            }
            else
            {
                radMenuSaveLayout.Text = Translation.GetTranslation("Save Layout");
                radMenuSaveAsLayout.Text = Translation.GetTranslation("Save Layout As... ");
            }
        }

        /// <summary>
        /// Saving is allowed for a child implementing ISupportLayoutSerialize, or for a main
        /// program with a grid. The save dialog opens only when no remembered .dat file exists.
        /// After that the entry is written into the shared GridLayouts and saved to that file.
        /// </summary>
        private void SaveCurrentGridLayout()
        {
            if (currentprogram != null && (currentprogram.MdiChild is ISupportLayoutSerialize || (currentprogram.MainProgram && currentprogram.MdiChild.RadGrid != null)))
            {
                string filename = "Layout.dat";

                if (string.IsNullOrWhiteSpace(lastOpenedGridLayoutFile) ||
                    !System.IO.File.Exists(lastOpenedGridLayoutFile))
                {
                    lastOpenedGridLayoutFile = Helper.ShowSaveFileDialog(filename, IpOfficeDir, "ipoffice files (*.dat)|*.dat");
                    if (string.IsNullOrWhiteSpace(lastOpenedGridLayoutFile))
                        return;
                }
                AddCurrentProgramToGridLayout(GridLayouts, lastOpenedGridLayoutFile);
            }
        }

        /// <summary>
        /// The program is prepared with true before it is added. Then the first entry with the same
        /// ProgramId is removed, which keeps one entry per program as long as the file held no
        /// duplicates. After the save, GridLayouts is reloaded from the file, so memory matches
        /// disk even when a different layout object was passed in, as Save As does.
        /// </summary>
        private void AddCurrentProgramToGridLayout(IpOfficeGridLayout layout, string file)
        {
            currentprogram.PrepareForSerialization(true);
            Rad3Program r = layout.Programs.Where(p => p.ProgramId == currentprogram.ProgramId).FirstOrDefault();
            if (r != null)
                layout.Programs.Remove(r);
            layout.Programs.Add(currentprogram);
            layout.Save(file);
            lastOpenedGridLayoutFile = file;

            GridLayouts = IpOfficeGridLayout.Load(file);
            SaveLastSetupGridLayoutFiles(true);
        }

        /// <summary>
        /// Unlike plain Save, this always requires a main program, which needs either a grid or
        /// ISupportLayoutSerialize support.
        /// </summary>
        private void SaveAsCurrentGridLayout()
        {
            if (currentprogram == null || !currentprogram.MainProgram || (currentprogram.MdiChild.RadGrid == null && !(currentprogram.MdiChild is ISupportLayoutSerialize)))
                return;

            // The dialog proposes the remembered file's name when that file exists, otherwise
            // "Layout.dat".
            string filename = "Layout.dat";
            if (!string.IsNullOrWhiteSpace(lastOpenedGridLayoutFile) &&
                System.IO.File.Exists(lastOpenedGridLayoutFile))
            {
                filename = System.IO.Path.GetFileName(lastOpenedGridLayoutFile);
            }

            string file = Helper.ShowSaveFileDialog(filename, IpOfficeDir, "ipoffice files (*.dat)|*.dat");
            if (string.IsNullOrWhiteSpace(file))
            {
                return;
            }

            IpOfficeGridLayout newLayout;

            // When a remembered file exists, it is copied over the chosen path unless the two
            // paths are the same, and the copy is loaded, so the new file keeps every other
            // program's entry. Otherwise LoadGridLayout reads the chosen file if it exists or
            // starts an empty layout.
            if (!string.IsNullOrWhiteSpace(lastOpenedGridLayoutFile) &&
                System.IO.File.Exists(lastOpenedGridLayoutFile))
            {
                if (lastOpenedGridLayoutFile != file)
                {
                    System.IO.File.Copy(lastOpenedGridLayoutFile, file, true);
                }
                newLayout = IpOfficeGridLayout.Load(file);
            }
            else
            {
                newLayout = LoadGridLayout(file);
            }
            AddCurrentProgramToGridLayout(newLayout, file);
        }

        /// <summary>
        /// The dialog proposes the remembered setup file's name when that file exists, otherwise
        /// "Default.ipo".
        /// </summary>
        private void SaveSetupLayout()
        {

            string filename = "Default.ipo";
            if (!string.IsNullOrWhiteSpace(lastOpenedSetupFile) &&
                System.IO.File.Exists(lastOpenedSetupFile))
            {
                filename = System.IO.Path.GetFileName(lastOpenedSetupFile);
            }

            string file = Helper.ShowSaveFileDialog(filename, IpOfficeDir, "ipoffice files (*.ipo)|*.ipo");
            if (string.IsNullOrWhiteSpace(file))
            {
                return;
            }

            // Only main programs are stored; their own child forms are not part of the setup.
            IpOfficeLayout layout = new IpOfficeLayout
            {
                Programlar = hOpenPrograms.Where(w => w.MainProgram).ToList()
            };

            // radDock1 writes its window arrangement as XML into memory, and the bytes are kept in
            // the layout; LoadSetupFile later parses them back.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                radDock1.SaveToXml(stream);
                layout.RadDockLayout = stream.ToArray();
            }

            // The current program's ID is stored so that loading can activate it again; with no
            // current program the field keeps its default.
            if (Currentprogram != null)
                layout.Currentprogram = Currentprogram.program.ID;

            layout.RowCount = IsRowCount;
            layout.GroupBox = IsGroupPanel;
            layout.FilterRow = IsFilterRow;

            // Each stored program is prepared with false, unlike the true used for .dat files.
            foreach (Rad3Program p in layout.Programlar)
            {
                p.PrepareForSerialization(false);
            }

            // If Save throws, the error is shown and the remembered setup path and registry stay
            // unchanged, because those lines come after the call.
            try
            {
                if (file != null)
                {
                    layout.Save(file);
                    lastOpenedSetupFile = file;
                    SaveLastSetupGridLayoutFiles(false);
                }
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
        }

        /// <summary>
        /// The result always has a non-null Programs list, so callers can use Count and Add
        /// directly. A path that does not exist gives an empty layout instead of an error.
        /// </summary>
        private IpOfficeGridLayout LoadGridLayout(string file)
        {
            IpOfficeGridLayout layout;
            if (System.IO.File.Exists(file))
                layout = IpOfficeGridLayout.Load(file);
            else
                layout = LoadDefaultGridLayout();
            if (layout.Programs == null)
                layout.Programs = new List<Rad3Program>();

            return layout;
        }

        private IpOfficeGridLayout LoadDefaultGridLayout()
        {
            IpOfficeGridLayout layout = new IpOfficeGridLayout();
            if (layout.Programs == null)
                layout.Programs = new List<Rad3Program>();
            return layout;
        }

        #region Company Detail 
        /// <summary>
        /// With no window passed, a new 300 by 550 window named "twCompanyDetail" is created,
        /// docked on the left and set to auto-hide. That is the name LoadSetupFile looks for among
        /// restored windows. A window passed in, as restored from a setup file, only receives the
        /// control and its image. In both cases a CompanyDetails control fills the window.
        /// </summary>
        private Telerik.WinControls.UI.Docking.ToolWindow Create_ToolCompanyInformation(Telerik.WinControls.UI.Docking.ToolWindow preCreatedWindow = null)
        {
            bool justCreateControlls = (preCreatedWindow != null);
            if (preCreatedWindow == null)
            {
                preCreatedWindow = new Telerik.WinControls.UI.Docking.ToolWindow
                {
                    Text = "Company Lookup",
                    Name = "twCompanyDetail",
                    Image = Resources.companyInformation,
                    AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating,
                    Height = 550,
                    Width = 300
                };
            }

            CompanyDetails companyDetail = new CompanyDetails
            {
                Dock = DockStyle.Fill
            };
            // Docking happens both before and after the control is added, and exceptions from
            // DockWindow or AutoHide are swallowed. A failure there leaves the window undocked but
            // still returned.
            if (!justCreateControlls)
            {
                try
                {
                    radDock1.DockWindow(preCreatedWindow, Telerik.WinControls.UI.Docking.DockPosition.Left);
                }
                catch
                {
                }

                preCreatedWindow.DockState = Telerik.WinControls.UI.Docking.DockState.AutoHide;
            }
            preCreatedWindow.Controls.Add(companyDetail);
            preCreatedWindow.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;

            // The details are filled once the control has a window handle, through
            // CompanyDetail_HandleCreated.
            companyDetail.HandleCreated += CompanyDetail_HandleCreated;

            if (!justCreateControlls)
            {
                try
                {
                    radDock1.DockWindow(preCreatedWindow, Telerik.WinControls.UI.Docking.DockPosition.Left);
                    preCreatedWindow.AutoHide();
                }
                catch
                {
                }
            }
            else
            {
                preCreatedWindow.Image = Resources.companyInformation;
            }


            return preCreatedWindow;
        }

        /// <summary>
        /// Fills only when a global company with a non-zero ID is selected.
        /// </summary>
        private void CompanyDetail_HandleCreated(object sender, EventArgs e)
        {
            if (Helper.company != null && Helper.company.Id != 0)
                FillCompanyDetail(Helper.company.Id, true);
        }

        /// <summary>
        /// Assumes the first control of twCompanyDetail is the CompanyDetails control added by
        /// Create_ToolCompanyInformation. Any other control makes the as-cast yield null.
        /// </summary>
        private void FillCompanyDetail(int companyId, bool isHandleCreated = false)
        {
            if (twCompanyDetail != null)
                (twCompanyDetail.Controls[0] as CompanyDetails).FillCompanies(companyId, isHandleCreated);
        }



        /// <summary>
        /// The drop-down always gets the full company list. A selection is made only for a positive
        /// ID found in that list; otherwise the current selection is left as it is.
        /// </summary>
        private void FillCompanyDropDownWithCompaniesAndSelectDefault(int companyid)
        {
            (radCompanyButton.DropDownControl as CompanySearchControl).Companies = Helper.companies;
            if (companyid > 0)
            {
                var company = Helper.companies.Where(x => x.Id == companyid).FirstOrDefault();
                if (company != null)
                {
                    radCompanyButton.SetSelectedItem(company);
                }
            } 
        }

        #endregion

        /// <summary>
        /// Called off the UI thread, it posts itself to the UI thread with BeginInvoke and returns
        /// at once. IsLayoutLoading is true for the whole load and is reset in finally, including
        /// the early return when CloseAllDocuments returns false.
        /// </summary>
        public async void LoadSetupFile(string file)
        {

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(LoadSetupFile), file);
                return;
            }
            try
            {
                IsLayoutLoading = true;
                if (!CloseAllDocuments())
                    return;
                IpOfficeLayout layout = IpOfficeLayout.Load(file);
                // Grid view options and the remembered setup path are restored before any window
                // is rebuilt.
                IsFilterRow = layout.FilterRow;
                IsGroupPanel = layout.GroupBox;
                IsRowCount = layout.RowCount;
                lastOpenedSetupFile = file;
                SaveLastSetupGridLayoutFiles(false);
                toolAttachmentWindow.Controls.Clear();
                Currentprogram = null;
                radDock1.RemoveAllWindows();
                radDock1.CleanUp();
                int count = radDock1.DockWindows.Count();

                // Any entry with program ID 7 is removed, and the file is saved again without it,
                // so later loads never see it. Every remaining entry loses its grid layout and
                // data columns before it is passed to CreateRad3Program.
                if (layout.Programlar != null)
                {
                    Rad3Program prg = layout.Programlar.FirstOrDefault(p => p.ProgramId == 7);
                    if (prg != null)
                    {
                        layout.Programlar.Remove(prg);
                        layout.Save(file);
                    }

                    foreach (var p0 in layout.Programlar)
                    {
                        p0.GridLayout = null;
                        p0.DataColumns = null;
                    }
                }

                // The saved dock XML is rewritten before radDock1 loads it. Tool-window elements
                // whose Name the layout records as a document window are renamed to
                // DocumentWindow. Every HostWindow type name is also replaced by DocumentWindow in
                // the text.
                using (System.IO.MemoryStream mem = new System.IO.MemoryStream(layout.RadDockLayout))
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(mem))
                    {
                        string str = reader.ReadToEnd();
                        XDocument doc = XDocument.Parse(str);
                        foreach (XElement el in doc.Descendants("Telerik.WinControls.UI.Docking.ToolWindow"))
                        {
                            if (layout.IsDocumentWindow(el.Attribute("Name").Value))
                            {
                                el.Name = "Telerik.WinControls.UI.Docking.DocumentWindow";
                            }
                        }
                        str = doc.ToString();
                        using (System.IO.StringReader strReader = new System.IO.StringReader(str.Replace("Telerik.WinControls.UI.Docking.HostWindow", "Telerik.WinControls.UI.Docking.DocumentWindow")))
                        {
                            radDock1.LoadFromXml(strReader, false);
                        }
                    }
                }

                // Restored windows that are neither documents of the layout nor known tool windows
                // are closed. A ToArray copy is used because closing changes DockWindows.
                foreach (var wd in radDock1.DockWindows.ToArray())
                {
                    if (!layout.IsDocumentWindow(wd.Name) && !IpOfficeLayout.IsToolWindow(wd.Name))
                        wd.Close();
                }

                Telerik.WinControls.UI.Docking.ToolWindow windowCompanyLookup = null;
                // Windows whose name matches a stored program's Identity are rebuilt. That happens
                // only when the login's system list still contains that ProgramId; otherwise the
                // window is skipped and left empty. The new program's child form goes into the
                // existing window, a floating window is pulled back on screen, and ribbon tabs are
                // loaded. The window's icon is set from the system's image bytes.
                foreach (var host in radDock1.DockWindows.ToArray())
                {
                    Rad3Program serInfo = null;
                    if (layout.Programlar != null)
                    {
                        serInfo = layout.Programlar.Where(w => w.Identity == host.Name).FirstOrDefault();
                    }

                    if (serInfo != null)
                    {
                        MyjalvoTraSystem system = Helper.loginResult.jalvoTras.Where(w => w.ID == serInfo.ProgramId).FirstOrDefault();
                        if (system == null)
                            continue;

                        Rad3Program program = await CreateRad3Program(system, null, serInfo);
                        program.MakeMdiChild = false;
                        host.Controls.Add(program.MdiChild); 
                        HandleOutOfRangeFloatingWin(host);
                        await program.LoadRibbonTabs();
                        var tabList = program.RibbonTabs;
                        program.MdiChild.Visible = true;

                        if (system.Image != null)
                        {
                            using (System.IO.MemoryStream mem = new System.IO.MemoryStream(system.Image))
                            {
                                host.Image = new Bitmap(mem);
                            }
                        }
                        continue;
                    }

                    // The remaining windows are matched by fixed names to the tool-window fields
                    // and rewired. The company lookup window uses the filter image and
                    // ToolWindow1_SizeChanged, just as toolWindow1 does.
                    if (host.Name == "toolWindow1")
                    {
                        toolWindow1 = host as Telerik.WinControls.UI.Docking.ToolWindow;
                        toolWindow1.Image = Resources.filter;
                        toolWindow1.SizeChanged += ToolWindow1_SizeChanged;
                        toolWindow1.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;
                    }
                    else if (host.Name == "toolWindow2")
                    {
                        toolWindow2 = host as Telerik.WinControls.UI.Docking.ToolWindow;
                        toolWindow2.Image = Resources.Details;
                        toolWindow2.SizeChanged += ToolWindow2_SizeChanged;
                        toolWindow2.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;
                    }
                    else if (host.Name == "twCompanyDetail")
                    {
                        windowCompanyLookup = host as Telerik.WinControls.UI.Docking.ToolWindow;
                        windowCompanyLookup.Image = Resources.filter;
                        windowCompanyLookup.SizeChanged += ToolWindow1_SizeChanged;
                        windowCompanyLookup.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;
                    }
                    else if (host.Name == "toolAttachmentWindow")
                    {
                        toolAttachmentWindow = host as Telerik.WinControls.UI.Docking.ToolWindow;
                        toolAttachmentWindow.Image = Resources.Clip;
                        toolAttachmentWindow.Controls.Add(attachedFileHost1);
                        toolAttachmentWindow.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;
                        if (toolAttachmentWindow.DockState == Telerik.WinControls.UI.Docking.DockState.AutoHide)
                        {
                            toolAttachmentWindow.AutoHide();
                        }
                    }
                    else if (host.Name == "ERPNote")
                    {
                        toolWindowERPNote = host as Telerik.WinControls.UI.Docking.ToolWindow;
                        toolWindowERPNote.Image = Resources.ERPNote;
                        toolWindowERPNote.AllowedDockState = Telerik.WinControls.UI.Docking.AllowedDockState.Docked | Telerik.WinControls.UI.Docking.AllowedDockState.TabbedDocument | Telerik.WinControls.UI.Docking.AllowedDockState.AutoHide | Telerik.WinControls.UI.Docking.AllowedDockState.Floating;
                    }
                }

                // Calling Hide then AutoHide on restored windows whose saved state is auto-hide
                // puts them back into the auto-hide strip.
                if (toolWindow1.DockState == Telerik.WinControls.UI.Docking.DockState.AutoHide)
                {
                    toolWindow1.Hide();
                    toolWindow1.AutoHide();
                }

                if (windowCompanyLookup != null)
                {
                    if (windowCompanyLookup.DockState == Telerik.WinControls.UI.Docking.DockState.AutoHide)
                    {
                        windowCompanyLookup.Hide();
                        windowCompanyLookup.AutoHide();
                    }
                }
                // If the setup held no company lookup window, the existing one is closed.
                // Create_ToolCompanyInformation then either builds a fresh one when given null or
                // fills the restored one.
                if (windowCompanyLookup == null)
                {
                    if (twCompanyDetail != null)
                        twCompanyDetail.Close();
                }
                if (toolWindowERPNote != null)
                    if (toolWindowERPNote.DockState == Telerik.WinControls.UI.Docking.DockState.AutoHide)
                    {
                        toolWindowERPNote.Hide();
                        toolWindowERPNote.AutoHide();
                    }
                twCompanyDetail = Create_ToolCompanyInformation(windowCompanyLookup);
                // The program stored as current is looked up among the open programs by ID and
                // reopened through OpenProgram with its existing child form. The currentprogram
                // backing field is cleared first, rather than the Currentprogram property.
                MyjalvoTraSystem system_cur = Helper.loginResult.jalvoTras.Where(w => w.ID == layout.Currentprogram).FirstOrDefault();
                if (system_cur != null)
                {
                    Rad3Program program = hOpenPrograms.Where(w => w.program.ID == system_cur.ID).FirstOrDefault();
                    if (program != null)
                    {
                        currentprogram = null;
                        OpenProgram(program.program, program.MdiChild);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                IsLayoutLoading = false;
            }
        }


        /// <summary>
        /// Only with a single screen, a floating window outside the working area is moved back
        /// inside it; with several screens, positions stay as saved. For a width of 1920 and a
        /// window 400 wide, x 2000 becomes 1520 and x -50 becomes 0. The same rule applies to y
        /// with the working-area height.
        /// </summary>
        private void HandleOutOfRangeFloatingWin(Telerik.WinControls.UI.Docking.DockWindow host)
        {
            if (host.IsInFloatingMode)
            {
                if (Screen.AllScreens.Count() == 1)
                {
                    int x = host.FloatingParent.Location.X;
                    int y = host.FloatingParent.Location.Y;
                    int xMax = Screen.AllScreens[0].WorkingArea.Width;
                    int yMax = Screen.AllScreens[0].WorkingArea.Height;
                    if (x < 0)
                        x = 0;
                    else if (x >= xMax)
                        x = (xMax - host.FloatingParent.Width);
                    if (y < 0)
                        y = 0;
                    else if (y >= yMax)
                        y = (yMax - host.FloatingParent.Height);
                    host.FloatingParent.Location = new Point(x, y);
                }
            }
        }

        /// <summary>
        /// Print is forwarded to the current child form with no read-only check.
        /// </summary>
        private void RadBtnPrint_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
                Currentprogram.MdiChild.OnPrint();
        }
    }
}
