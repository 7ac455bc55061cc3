/*
 * Lets the user queue and run sound-file operations between phone-system components: a source tree
 * lists components with their sound files, and a target grid lists the components of a chosen
 * target company, with their files in detail rows. Picking a tree node sets SourceSoundFile.
 * Focusing a grid row sets TargetPbxComponent, and clicking or focusing a detail row marks one
 * target file IsSelected. Copy, Move and the language popup build SoundFileEvent objects through
 * SoundFileManager, stage them in FileEventList and turn them into checked items in LstOperations.
 * Apply runs the checked items one after another, then saves and refreshes everything. Load must
 * run before OnRefresh, because Load creates the event lists and the manager's component lists
 * that every fill method reads.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Autofac;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvoTra.SoundfileManager;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;

namespace jalvoTra
{
    public partial class frmSoundManager : mdiChild
    {
        /// <summary>
        /// Rebuilt on every refresh, so component and file objects taken from it belong to that one
        /// instance only.
        /// </summary>
        private SoundFileManager soundFileManager;
        /// <summary>
        /// Focused child node of the source tree, or null when a component (parent) node is
        /// focused; Copy and Move do nothing while it is null.
        /// </summary>
        private SoundFileObject SourceSoundFile = null;
        /// <summary>
        /// Target file last focused in an expanded detail row.
        /// </summary>
        private SoundFileObject TargetSoundFile = null;
        /// <summary>
        /// Focused component of the target grid, unless the language popup has replaced it with a
        /// component built just for an Update event.
        /// </summary>
        private PBXComponent TargetPbxComponent = null;
        /// <summary>
        /// Staging buffer: events are added here, turned into list items by FillFileOperationList
        /// and then cleared, so it is empty between user actions.
        /// </summary>
        List<SoundFileEvent> FileEventList = null;
        /// <summary>
        /// Events already executed by Apply; LstOperations_DrawItem reads it to colour items, and
        /// OnRefresh empties it.
        /// </summary>
        List<SoundFileEvent> queuedSoundFileEvents = null;
        /// <summary>
        /// Company whose components fill the target grid; it starts equal to ActiveCompany and
        /// changes through the company lookup.
        /// </summary>
        private int TargetCompany = 0;
        string SourceLanguage = string.Empty;
        private readonly ISoundFileApiClient soundfileApiClient;

        #region Constructor and LoadEvents

        /// <summary>
        /// Only sets up tree columns and the manager here; data is loaded in the Load handler once
        /// ActiveCompany is available.
        /// </summary>
        public frmSoundManager()
        {
            InitializeComponent();
            InitalTreeList();
            this.soundFileManager = new SoundFileManager(-1);
            soundfileApiClient = IOC.diContainer.Resolve<ISoundFileApiClient>();
        }

        /// <summary>
        /// FillAllPbxComponents must come first, because FillTreeList and FillTargetComponentGrid
        /// read the lists it fills. Target and source start on the same company.
        /// </summary>
        private void frmSoundManager_Load(object sender, EventArgs e)
        {
            TargetCompany = ActiveCompany;
            this.soundFileManager.FillAllPbxComponents(ActiveCompany, TargetCompany);
            FileEventList = new List<SoundFileEvent>();
            queuedSoundFileEvents = new List<SoundFileEvent>();
            FillTreeList();
            FillCompanyLookUp();
            FillTargetComponentGrid();
            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void FillCompanyLookUp()
        {
            // Offers only active companies, sorted by name, with Id as the stored value that
            // gridLookUpCompany_EditValueChanged casts to int.
            this.gridLookUpCompany.Properties.DataSource = Helper.companies.Where(n => n.isActive == true).OrderBy(m => m.name).ToList();
            this.gridLookUpCompany.Properties.DisplayMember = "DisplayString";
            this.gridLookUpCompany.Properties.ValueMember = "Id";
            this.gridLookUpCompany.EditValue = TargetCompany;
        }
        
        #endregion

        #region New Refresh and select new Target Component Operations

        /// <summary>
        /// Rebuilds the manager for the current ActiveCompany while keeping the chosen
        /// TargetCompany, then discards all pending and executed operations and resets the
        /// check-all box.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.soundFileManager = new SoundFileManager(-1);
            this.soundFileManager.FillAllPbxComponents(ActiveCompany, TargetCompany);
            FillTreeList();
            FillTargetComponentGrid();
            LstOperations.Items.Clear();
            ChkCheckAll.CheckState = CheckState.Unchecked;
            queuedSoundFileEvents.Clear();
            // The handler ignores its arguments, so nulls are passed. The call re-points
            // TargetPbxComponent into the new manager's list, because the old object belongs to
            // the discarded manager.
            this.GwTargetComponents_FocusedRowChanged(null, null);
            HasChanges = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// TargetCompany is not reset here, so the target grid keeps showing the company chosen in
        /// the lookup.
        /// </summary>
        public override void OnCompanyChanged()
        {
            this.OnRefresh(ipoRefreshReason.ByCompanyChange);
        }

        #endregion

        #region TreeList Source Files

        /// <summary>
        /// Builds a two-level tree: one parent node per source component and one child per sound
        /// file. Each node's Tag holds the bound object, and LstSourceFiles_FocusedNodeChanged uses
        /// that Tag to tell files from components.
        /// </summary>
        private void FillTreeList()
        {
            if (LstSourceFiles.Nodes.Count > 0)
            {
                LstSourceFiles.Nodes.Clear();
            }

            List<PBXComponent> ComponentSource = this.soundFileManager.SourceFileComponents;

            foreach (PBXComponent Comp in ComponentSource)
            {
                TreeListNode ParentNode = LstSourceFiles.AppendNode(null, null);

                // Parent nodes store the extension as an int, while child nodes keep the file's
                // string extension.
                ParentNode.SetValue("Extension", Convert.ToInt32(Comp.Extension));
                ParentNode.SetValue("Name", Comp.Name);
                ParentNode.Tag = Comp;

                foreach (SoundFileObject SoundObject in Comp.SoundFiles)
                {
                    // Child captions: a MOH file with extension "2005" and SubID "3" gives
                    // "Moh-2005-3". Otherwise language "en", extension "300" and SubID "2" give
                    // "en-300-2".
                    string subId = string.IsNullOrEmpty(SoundObject.SubID) ? "-1" : SoundObject.SubID;
                    string CompName = IsMohFile(SoundObject.Extension) ? "Moh-" + SoundObject.Extension + "-" + SoundObject.SubID : SoundObject.Language + "-" + SoundObject.Extension + "-" + subId;
                    
                    // No SubID leaves only language and extension, for example "en-300". A MOH
                    // file with an empty SubID gets the trailing dash, "Moh-2005-", because its
                    // caption uses the raw SubID.
                    if (subId == "-1")
                    {
                        CompName = IsMohFile(SoundObject.Extension) ? "Moh-" + SoundObject.Extension + "-" + SoundObject.SubID : SoundObject.Language + "-" + SoundObject.Extension;                        
                    }

                    TreeListNode ChildNode = LstSourceFiles.AppendNode(null, ParentNode); // Parent Node

                    ChildNode.SetValue("Extension", SoundObject.Extension);
                    ChildNode.SetValue("Name", CompName);
                    ChildNode.Tag = SoundObject;
                }
            }
        }

        /// <summary>
        /// Treats an extension as music-on-hold when it parses to an integer from 2000 through
        /// 2099. "2050" gives true, "2100" gives false, and a non-numeric or null string gives
        /// false.
        /// </summary>
        private bool IsMohFile(string extension)
        {            
            int ext;
            if (int.TryParse(extension, out ext))
            {
                return (ext >= 2000 && ext < 2100);
            }
            return false;
        }

        #endregion

        #region Target GridView

        /// <summary>
        /// Clearing DataSource first forces the grid to rebind even when the manager hands back the
        /// same list instance.
        /// </summary>
        private void FillTargetComponentGrid()
        {
            GrdTargetComponents.DataSource = null;
            GrdTargetComponents.DataSource = this.soundFileManager.TargetFileComponets;
        }

        #endregion

        #region TreeList Interface Customizations

        /// <summary>
        /// Runs from the constructor, before any node exists. The column FieldNames must match the
        /// keys FillTreeList passes to SetValue.
        /// </summary>
        private void InitalTreeList()
        {
            CreateTreeColums();
            InitTreeListSettings();
        }

        private void InitTreeListSettings()
        {
            LstSourceFiles.OptionsView.ShowSummaryFooter = true;
            // Overrides the red focused-cell colour set in the designer.
            LstSourceFiles.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            LstSourceFiles.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            LstSourceFiles.OptionsFilter.AllowFilterEditor = true;
            LstSourceFiles.OptionsBehavior.EnableFiltering = true;
        }

        /// <summary>
        /// Both columns are read-only. The Name column footer shows a node count.
        /// </summary>
        private void CreateTreeColums()
        {
            TreeListColumn ColExt = new TreeListColumn();
            ColExt.Caption = "Extension";
            ColExt.FieldName = "Extension";
            ColExt.VisibleIndex = 0;
            ColExt.Visible = true;            
            ColExt.OptionsColumn.AllowEdit = false;
            ColExt.SortOrder = SortOrder.Ascending;

            TreeListColumn ColName = new TreeListColumn();
            ColName.Caption = "Type";
            ColName.FieldName = "Name";
            ColName.VisibleIndex = 1;
            ColName.OptionsColumn.AllowEdit = false;
            ColName.SummaryFooterStrFormat = "Total Component = {0:n0}";
            ColName.SummaryFooter = DevExpress.XtraTreeList.SummaryItemType.Count;
            
            LstSourceFiles.Columns.AddRange(new[] { ColExt, ColName });
        }

        #endregion
                
        #region Rules and Operations : Start Controls

        private void BtnCopy_Click(object sender, EventArgs e)
        {
            FillOperationListBox(SoundFileEventType.Copy);
        }

        private void BtnMove_Click(object sender, EventArgs e)
        {
            FillOperationListBox(SoundFileEventType.Move);
        }

        /// <summary>
        /// Needs both a focused source file and a target component. If any file of the target
        /// component is marked IsSelected, the chosen type is upgraded: Move becomes
        /// MoveAndOvewrite and Copy becomes Overwrite. The event is listed only if both the SubID
        /// and the language step succeed; cancelling either dialog drops it.
        /// </summary>
        private void FillOperationListBox(SoundFileEventType EvtType)
        {
            if (SourceSoundFile != null && TargetPbxComponent != null)
            {
                //Check target component has sound file selected with move or copy user action.
                if (TargetPbxComponent.SoundFiles != null && TargetPbxComponent.SoundFiles.Count > 0
                    && TargetPbxComponent.SoundFiles.Where(m => m.IsSelected == true).ToList().Count > 0)
                {
                    if (EvtType == SoundFileEventType.Move)
                        EvtType = SoundFileEventType.MoveAndOvewrite;
                    else
                        EvtType = SoundFileEventType.Overwrite;
                }

                SoundFileEvent soundFileEvent = this.soundFileManager.CreateSoundFileOperation(TargetPbxComponent, SourceSoundFile, EvtType);

                if (SetSubID(ref soundFileEvent))
                {
                    if (SetTargetLanguage(ref soundFileEvent))
                    {
                        FileEventList.Add(soundFileEvent);
                        FillFileOperationList();
                    }
                }
            }
        }
        
        /// <summary>
        /// Decides the target SubID and returns false only when the SubID dialog is cancelled.
        /// </summary>
        private bool SetSubID(ref SoundFileEvent EvtSound)
        {
            // Overwrite types arise only when a target file is selected, so FirstOrDefault finds
            // that file here.
            if (EvtSound.FileEvent == SoundFileEventType.Overwrite || EvtSound.FileEvent == SoundFileEventType.MoveAndOvewrite)
            {
                //set event selected target file.
                EvtSound.TargetPbxComponent.SoundSubID = EvtSound.TargetPbxComponent.SoundFiles.FirstOrDefault(m => m.IsSelected == true).SubID;

                return true;
            }
            else
            {
                frmSoundSubID frm;

                // Music-on-hold targets get the lowest free SubID among the target's files, with
                // no dialog.
                if (IsMohFile(EvtSound.TargetPbxComponent.Extension))
                {
                    int MinFreeSubID = this.soundFileManager.GetAvailableMinSubID(EvtSound.TargetPbxComponent.SoundFiles);
                    EvtSound.TargetPbxComponent.SoundSubID = MinFreeSubID.ToString();
                    return true;
                }
                else if (EvtSound.TargetPbxComponent.TypeName == "Voicemails")
                {
                    EvtSound.TargetPbxComponent.SoundSubID = null;
                    return true;
                }
                else
                {
                    // All other component types ask the user. The dialog gets the target data set
                    // so it can look up existing files.
                    frm = new frmSoundSubID { Extension = EvtSound.TargetPbxComponent.Extension,
                                              Language = EvtSound.SourceSoundFile.Language,
                                              Company = TargetCompany,
                                              DsSoundManager = soundFileManager.GetTargetDataSet(),
                                              TypeName = EvtSound.TargetPbxComponent.TypeName,
                                              EventType = EvtSound.FileEvent
                    };
                }

                // The dialog can change both the SubID and the event type, for example turning a
                // Copy into an overwrite.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    //move old event type is copy or move!
                    EvtSound.TargetPbxComponent.SoundSubID = frm.SubID;
                    EvtSound.FileEvent = frm.EventType;

                    //overwrite event update file id!
                    if (frm.FoundSoundID > 0)
                    {
                        //target file select by dialog!
                        EvtSound.TargetPbxComponent.ID = frm.FoundSoundID;
                        SoundFileObject file = EvtSound.TargetPbxComponent.SoundFiles.FirstOrDefault(m => m.ID == frm.FoundSoundID);
                        if (file != null)
                        {
                            file.IsSelected = true;
                        }                        
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Music-on-hold components (TypeName "Moh") always get "da" with no dialog. Other types
        /// ask, preselecting the source file's language, and return false on cancel. This test goes
        /// by type name, while SetSubID goes by extension range.
        /// </summary>
        private bool SetTargetLanguage(ref SoundFileEvent EvtSound)
        {
            if (EvtSound.TargetPbxComponent.TypeName == PbxComponentType.Moh.ToString())
            {
                EvtSound.TargetPbxComponent.Targetlanguage = "da";
                return true;
            }
            else
            {
                frmSoundTargetLanguage frm = new frmSoundTargetLanguage { Language = EvtSound.SourceSoundFile.Language };
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    EvtSound.TargetPbxComponent.Targetlanguage = frm.Language;
                    return true;
                }
                else
                    return false;
            }
        }

        //Create Operations Checked listbox!
        private void FillFileOperationList()
        {
            // Each staged event becomes an unchecked item, so Apply ignores it until the user
            // checks it. Clearing FileEventList afterwards keeps events from being added twice.
            foreach (SoundFileEvent SoundFileEvent in FileEventList)
            {
                // A null or empty SubID on either side is shown as "Empty".
                string tId = (SoundFileEvent.SourceSoundFile.SubID == string.Empty || SoundFileEvent.SourceSoundFile.SubID == null) ? "Empty" : SoundFileEvent.SourceSoundFile.SubID;
                string aId = (SoundFileEvent.TargetPbxComponent.SoundSubID == string.Empty || SoundFileEvent.TargetPbxComponent.SoundSubID == null) ? "Empty" : SoundFileEvent.TargetPbxComponent.SoundSubID;

                CheckedListBoxItem NewItem = new CheckedListBoxItem(SoundFileEvent, "***" + SoundFileEvent.FileEvent.ToString() + " Event ***\r\nFrom Company:" + SoundFileEvent.SourceSoundFile.Company.ToString() + " - Extension:" + SoundFileEvent.SourceSoundFile.Extension +
                                                        " - SubID:" + tId + " - Language:" + SoundFileEvent.SourceSoundFile.Language + "\r\n" +
                                                        "    To Company:" + SoundFileEvent.TargetPbxComponent.Company.ToString() + " - Extension:" + TargetPbxComponent.Extension +
                                                        " - SubID:" + aId + " - Language:" + SoundFileEvent.TargetPbxComponent.Targetlanguage, CheckState.Unchecked);

                // The duplicate test also shows the warning box, so a rejected event is reported
                // as well as dropped.
                if (HasCheckedItem(NewItem) == false) LstOperations.Items.Add(NewItem);
            }

            FileEventList.Clear();
        }

        /// <summary>
        /// True when any listed item has the same target component ID, the same event type and the
        /// same source file ID. All items are scanned; there is no early exit.
        /// </summary>
        private bool HasCheckedItem(SoundFileEvent soundEvt)
        {
            bool HasSameType = false;
            foreach (CheckedListBoxItem item in LstOperations.Items)
            {
                SoundFileEvent EvtSound = item.Value as SoundFileEvent;
                if (EvtSound.TargetPbxComponent.ID == soundEvt.TargetPbxComponent.ID && EvtSound.FileEvent == soundEvt.FileEvent && EvtSound.SourceSoundFile.ID == soundEvt.SourceSoundFile.ID)
                {
                    HasSameType = true;
                }
            }
            return HasSameType;
        }

        /// <summary>
        /// A new item clashes with a listed one when target SubID, source language, target
        /// extension and target company all match; event type and source file are ignored. For
        /// example, with "Copy to 300, SubID 2, en, company 5" listed, a Move of another file to
        /// that same slot is rejected. Two null SubIDs count as equal.
        /// </summary>
        private bool HasCheckedItem(CheckedListBoxItem Item)
        {
            bool HasSameValue = false;

            foreach (CheckedListBoxItem item in LstOperations.Items)
            {
                SoundFileEvent EvtSound = item.Value as SoundFileEvent;
                SoundFileEvent NewItem = Item.Value as SoundFileEvent;
                if (EvtSound.TargetPbxComponent.SoundSubID == NewItem.TargetPbxComponent.SoundSubID && EvtSound.SourceSoundFile.Language == NewItem.SourceSoundFile.Language && 
                    EvtSound.TargetPbxComponent.Extension == NewItem.TargetPbxComponent.Extension && EvtSound.TargetPbxComponent.Company == NewItem.TargetPbxComponent.Company)
                {
                    HasSameValue = true;
                    // Shown once for each clashing listed item.
                    RadMessageBox.Show("The target file already has an operation. Delete the operation if you want to use the target file for another action." + System.Environment.NewLine + 
                                       "Please check the following information to see which file is affected." + System.Environment.NewLine + System.Environment.NewLine +
                                       $"Company: {NewItem.TargetPbxComponent.Company} {System.Environment.NewLine}" +
                                       "Extension: " + NewItem.TargetPbxComponent.Extension + " " + System.Environment.NewLine +
                                       "SubID: " + NewItem.TargetPbxComponent.SoundSubID + " " + System.Environment.NewLine +
                                       "Language: " + NewItem.SourceSoundFile.Language + " " + System.Environment.NewLine, "Warning !", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
            return HasSameValue;
        }

        /// <summary>
        /// Removes every checked operation. Items are gathered first so the Items collection is not
        /// changed while being enumerated.
        /// </summary>
        private void BtnSelectionsClear_Click(object sender, EventArgs e)
        {
            List<CheckedListBoxItem> RemovedItems = new List<CheckedListBoxItem>();
            foreach (CheckedListBoxItem clbItem in LstOperations.Items)
            {
                if (clbItem.CheckState == CheckState.Checked)
                {
                    RemovedItems.Add(clbItem);
                }
            }
            ChkListBoxItemsClear(RemovedItems);
            LstOperations.Refresh();
            if (LstOperations.Items.Count < 1)
            {
                // Unchecking fires ChkCheckAll_CheckedChanged, which resets the box's text to
                // "Check All".
                ChkCheckAll.Checked = false;
            }
        }

        private void ChkListBoxItemsClear(List<CheckedListBoxItem> Items)
        {
            foreach (CheckedListBoxItem item in Items)
            {
                LstOperations.Items.Remove(item);
            }
        }

        /// <summary>
        /// Runs only when at least one item is checked and the user confirms. Checked events are
        /// awaited one at a time, in list order, each through the manager method for its type, and
        /// one line per event is collected for the summary.
        /// </summary>
        private async void BtnApply_Click(object sender, EventArgs e)
        {
            if (LstOperations.CheckedItemsCount > 0)
            {
                DialogResult Res = RadMessageBox.Show(Translations.Translation.GetTranslation("Please confirm to apply changes made.") + "\r\n" +
                                                       Translations.Translation.GetTranslation("This operation can take some time.") + "\r\n" +
                                                       Translations.Translation.GetTranslation("Do not close this page until operation finished."),
                                                       Translations.Translation.GetTranslation("Apply Change?"), MessageBoxButtons.YesNo, RadMessageIcon.Question);
                if (Res == DialogResult.Yes)
                {
                    DisableControls();
                    string ResultMessage = string.Empty;

                    // An exception stops the remaining operations and skips DeleteOldSoundFiles
                    // and OnSave. Controls are still re-enabled and the form refreshed afterwards.
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        foreach (CheckedListBoxItem item in LstOperations.Items)
                        {
                            if (item.CheckState == CheckState.Checked)
                            {
                                SoundFileEvent sFileEvent = item.Value as SoundFileEvent;
                                // The five checks compare one value, so at most one branch runs.
                                // An event of any other type is still queued but adds no line.
                                if (sFileEvent.FileEvent == SoundFileEventType.Copy)
                                {
                                    var result = await this.soundFileManager.CompleteCopyEvent(sFileEvent);
                                    if (!result.IsCompleted)
                                        ResultMessage = ResultMessage + "\r\n****** " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation failed. ******\r\n" + result.ErrorMessage;
                                    else
                                        ResultMessage = ResultMessage + "\r\n* " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation success.";
                                }
                                if (sFileEvent.FileEvent == SoundFileEventType.Update)
                                {
                                    var result = await this.soundFileManager.CompleteUpdateEvent(sFileEvent);
                                    if (!result.IsCompleted)
                                        ResultMessage = ResultMessage + "\r\n****** " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation failed. *****\r\n" + result.ErrorMessage;
                                    else
                                        ResultMessage = ResultMessage + "\r\n* " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation success.";
                                }
                                if (sFileEvent.FileEvent == SoundFileEventType.Overwrite)
                                {
                                    var result = await this.soundFileManager.CompleteOverwriteEvent(sFileEvent);
                                    if (!result.IsCompleted)
                                        ResultMessage = ResultMessage + "\r\n****** " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation failed. ******\r\n" + result.ErrorMessage;
                                    else
                                        ResultMessage = ResultMessage + "\r\n* " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation success.";
                                }
                                if (sFileEvent.FileEvent == SoundFileEventType.MoveAndOvewrite)
                                {
                                    var result = await this.soundFileManager.CompleteMoveAndOverwriteEvent(sFileEvent);
                                    if (!result.IsCompleted)
                                        ResultMessage = ResultMessage + "\r\n****** " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation failed. ******\r\n" + result.ErrorMessage;
                                    else
                                        ResultMessage = ResultMessage + "\r\n* " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation success.";
                                }
                                if (sFileEvent.FileEvent == SoundFileEventType.Move)
                                {
                                    var result = await this.soundFileManager.CompleteMoveEvent(sFileEvent);
                                    if (!result.IsCompleted)
                                        ResultMessage = ResultMessage + "\r\n****** " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation failed. ******\r\n" + result.ErrorMessage;
                                    else
                                        ResultMessage = ResultMessage + "\r\n* " + sFileEvent.FileEvent.ToString() + " : from " + sFileEvent.SourceSoundFile.Extension + " to " + sFileEvent.TargetPbxComponent.Extension + " operation success.";
                                }
                                // Queued events let LstOperations_DrawItem paint items green and
                                // struck out, or red, by target ID while the loop runs.
                                queuedSoundFileEvents.Add(sFileEvent);
                                LstOperations.Refresh();
                            }
                        }

                        // Runs once after all operations, only when none threw.
                        this.soundFileManager.DeleteOldSoundFiles();
                        this.soundFileManager.OnSave();
                        HasChanges = false;
                        IsSaving = true;
                        RadMessageBox.Show(this, ResultMessage, "Sound File Copy and Move", MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log.Error(ex, ex.Message);
                        RadMessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    EnableControls();
                    Cursor.Current = Cursors.Default;                    

                    // Refreshing rebuilds both sides from the saved data and also empties
                    // LstOperations and queuedSoundFileEvents. The colouring is therefore visible
                    // only during the run.
                    this.OnRefresh(ipoRefreshReason.ByRefreshClick);
                }
            }
        }

        /// <summary>
        /// Clears IsSelected on every file of the component; a null or empty file list is skipped,
        /// but Comp itself must not be null.
        /// </summary>
        private void SetUnselectSoundFiles(PBXComponent Comp)
        {
            if (Comp.SoundFiles != null && Comp.SoundFiles.Count > 0)
            {
                foreach (SoundFileObject soundFile in Comp.SoundFiles)
                {
                    soundFile.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Locks the six controls that start or change operations while Apply is running;
        /// EnableControls unlocks the same six.
        /// </summary>
        private void DisableControls()
        {
            BtnCopy.Enabled = false;
            BtnMove.Enabled = false;
            BtnApply.Enabled = false;
            LstOperations.Enabled = false;
            ChkCheckAll.Enabled = false;
            BtnSelectionsClear.Enabled = false;
        }

        private void EnableControls()
        {
            BtnApply.Enabled = true;
            BtnCopy.Enabled = true;
            BtnMove.Enabled = true;
            LstOperations.Enabled = true;
            ChkCheckAll.Enabled = true;
            BtnSelectionsClear.Enabled = true;            
        }
        
        #endregion

        #region Rules and Operations : Source TreeList Events

        /// <summary>
        /// Child nodes carry a SoundFileObject in Tag and parent nodes a PBXComponent. Focusing a
        /// component therefore clears SourceSoundFile.
        /// </summary>
        private void LstSourceFiles_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (LstSourceFiles.Nodes.Count > 0)
            {
                SoundFileObject soundFile = e.Node.Tag as SoundFileObject;
                if (soundFile != null)
                {
                    SourceSoundFile = soundFile;
                }
                else
                {
                    SourceSoundFile = null;
                }
            }
        }

        #endregion

        #region Rules and Operations : Target Grid View Events

        /// <summary>
        /// Looks up the focused row's component by both ID and extension in the manager's target
        /// list. When the ID is not positive or the extension is blank, the previous
        /// TargetPbxComponent is kept.
        /// </summary>
        private void GwTargetComponents_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (GwTargetComponents.RowCount > 0)
            {
                string FocusedExtension = (string)GwTargetComponents.GetFocusedRowCellValue("Extension");
                int FocusedCompID = (int)GwTargetComponents.GetFocusedRowCellValue("ID");

                if (FocusedCompID > 0 && !string.IsNullOrWhiteSpace(FocusedExtension))
                {
                    TargetPbxComponent = this.soundFileManager.TargetFileComponets.FirstOrDefault(m => m.ID == FocusedCompID && m.Extension == FocusedExtension);
                }
            }            
        }

        #endregion

        #region Rules and Operations : Checkbox and operationsbox controls

        private void ChkCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkCheckAll.CheckState == CheckState.Checked)
            {
                LstOperations.CheckAll();
                ChkCheckAll.Text = "Uncheck All";
            }
            else
            {
                LstOperations.UnCheckAll();
                ChkCheckAll.Text = "Check All";
            }
        }

        #endregion

        #region Rules and Operations : Target operations

        private void LstOperations_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            foreach (SoundFileEvent SoundEvt in queuedSoundFileEvents)
            {
                if (e.Item != null && SoundEvt.IsCompleted)
                {
                    SoundFileEvent item = e.Item as SoundFileEvent;
                    if (SoundEvt.TargetPbxComponent.ID == item.TargetPbxComponent.ID)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Green;
                        e.Appearance.FontStyleDelta = System.Drawing.FontStyle.Strikeout;
                    }
                }
                else if (e.Item != null && SoundEvt.IsCompleted == false)
                {
                    SoundFileEvent item = e.Item as SoundFileEvent;
                    if (SoundEvt.TargetPbxComponent.ID == item.TargetPbxComponent.ID)
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Only detail (sound file) views get the selection handlers. Columns 5 to 9 are hidden by
        /// position, so this depends on the detail view's column order.
        /// </summary>
        private void GrdTargetComponents_ViewRegistered(object sender, DevExpress.XtraGrid.ViewOperationEventArgs e)
        {
            GridView targetgv = e.View as GridView;
            if (targetgv.IsDetailView == false) return;
            targetgv.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(View_FocusedRowChanged);
            targetgv.RowClick += View_RowClick;
            targetgv.Columns[5].Visible = false;
            targetgv.Columns[6].Visible = false;
            targetgv.Columns[7].Visible = false;
            targetgv.Columns[8].Visible = false;
            targetgv.Columns[9].Visible = false;
        }

        /// <summary>
        /// Makes the clicked file the only selected one. The focused row handle is used directly as
        /// an index into SoundFiles, so this relies on detail rows being in list order.
        /// </summary>
        private void View_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            foreach (SoundFileObject soundFile in TargetPbxComponent.SoundFiles)
            {
                soundFile.IsSelected = false;
            }
            GridView childview = sender as GridView;
            int RowHandle = childview.FocusedRowHandle;
            TargetPbxComponent.SoundFiles[RowHandle].IsSelected = true;
        }

        /// <summary>
        /// Keeps at most one detail view open and clears any file selection on the current target,
        /// so a selection cannot carry over to another component. TargetPbxComponent must be set.
        /// </summary>
        private void CollapsAllRows()
        {
            for (int i = 0; i < GwTargetComponents.RowCount; i++)
            {
                GwTargetComponents.CollapseMasterRow(i);
            }
            this.SetUnselectSoundFiles(TargetPbxComponent);
        }

        /// <summary>
        /// Enforces a single selected target file by matching the focused detail row's ID within
        /// TargetPbxComponent's files. That ID must exist there, since the result is dereferenced.
        /// </summary>
        private void View_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridView childview = sender as GridView;

            if (childview.RowCount > 0)
            {

                foreach (SoundFileObject soundFile in TargetPbxComponent.SoundFiles)
                {
                    soundFile.IsSelected = false;
                }

                int FocusedSoundID = (int)childview.GetFocusedRowCellValue("ID");

                if (FocusedSoundID > 0)
                {
                    TargetSoundFile = TargetPbxComponent.SoundFiles.Where(m => m.ID == FocusedSoundID).FirstOrDefault();
                    TargetSoundFile.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Preselects the radio item matching the source language. With items da, en, no, de, fi,
        /// se, "de" gives index 3, and an unknown language runs the index to 6, which becomes -1
        /// (no selection).
        /// </summary>
        private void changeLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            if (SourceSoundFile != null)
            {
                int index = 0;
                foreach (RadioGroupItem Item in RadioGroupLanguage.Properties.Items)
                {
                    if (Item.Value.ToString() == SourceSoundFile.Language) break;
                    index++;
                }

                RadioGroupLanguage.SelectedIndex = index < RadioGroupLanguage.Properties.Items.Count ? index : -1;
                PopupChangeLanguage.ShowPopup(new DevExpress.XtraBars.BarManager(), this.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Ignores the click when no language is picked. Otherwise it builds a stand-alone target
        /// component describing the same file in the new language: the source file's ID and SubID,
        /// TypeName "SoundFiles", and a name such as "300-en". The resulting Update event skips the
        /// SubID and language dialogs.
        /// </summary>
        private void BtnLanguageOk_Click(object sender, EventArgs e)
        {
            if (RadioGroupLanguage.SelectedIndex < 0 || RadioGroupLanguage.SelectedIndex >= RadioGroupLanguage.Properties.Items.Count) return;
            SourceLanguage = RadioGroupLanguage.Properties.Items[RadioGroupLanguage.SelectedIndex].Value.ToString();
            // TargetPbxComponent is replaced here, so a following Copy or Move targets this built
            // component until the grid focus changes again.
            TargetPbxComponent = new PBXComponent();
            TargetPbxComponent.ID = SourceSoundFile.ID;
            TargetPbxComponent.Extension = SourceSoundFile.Extension;
            TargetPbxComponent.Targetlanguage = SourceLanguage;
            TargetPbxComponent.SoundSubID = SourceSoundFile.SubID;
            TargetPbxComponent.TypeName = "SoundFiles";
            TargetPbxComponent.Name = SourceSoundFile.Extension + "-" + SourceLanguage;
            TargetPbxComponent.Company = SourceSoundFile.Company;
            SoundFileEvent soundFileEvent = this.soundFileManager.CreateSoundFileOperation(TargetPbxComponent, SourceSoundFile, SoundFileEventType.Update);            
            FileEventList.Add(soundFileEvent);
            FillFileOperationList();
            PopupChangeLanguage.HidePopup();
        }

        private void BtnLangCancel_Click(object sender, EventArgs e)
        {
            PopupChangeLanguage.HidePopup();
        }

        /// <summary>
        /// "Change Language" is offered only for a focused sound file that is not music-on-hold.
        /// </summary>
        private void CtxMenuSourceSound_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (SourceSoundFile == null)
            {
                CtxMenuSourceSound.Items["changeLanguageToolStripMenuItem"].Enabled = false;
            }
            else if (IsMohFile(SourceSoundFile.Extension))
            {
                CtxMenuSourceSound.Items["changeLanguageToolStripMenuItem"].Enabled = false;
            }
            else
            {
                CtxMenuSourceSound.Items["changeLanguageToolStripMenuItem"].Enabled = true;
            }
        }

        /// <summary>
        /// Collapses every open detail and clears the target selection before the new master row
        /// expands.
        /// </summary>
        private void GwTargetComponents_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
        {
            this.CollapsAllRows();
        }

        /// <summary>
        /// Only the target side is reloaded: the manager gets the new company and its target list
        /// is rebuilt, while the source tree is left as is. TargetPbxComponent keeps its old value
        /// until the grid focus changes.
        /// </summary>
        private void gridLookUpCompany_EditValueChanged(object sender, EventArgs e)
        {
            if (this.gridLookUpCompany.EditValue != null)
            {
                this.TargetCompany = (int)this.gridLookUpCompany.EditValue;
                Cursor.Current = Cursors.WaitCursor;
                this.soundFileManager.TargetCompanyID = this.TargetCompany;
                this.soundFileManager.ReloadTargetComponentList();
                Cursor.Current = Cursors.Default;
                FillTargetComponentGrid();
            }
        }

        #endregion
    }
}
