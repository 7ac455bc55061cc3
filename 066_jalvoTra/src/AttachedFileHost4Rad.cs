/*
 * Shows the attachments of one record in a list view and lets the user open, save, upload and
 * delete them. Assigning CurrentRecordId clears the list when it differs from the last loaded
 * record. LoadAttachments then runs if the control is visible or sits in a docked tool window;
 * otherwise the VisibleChanged handler runs it later. LoadAttachments fills
 * AttachedFileId.dataItems once, from the attachment service or a table query, and builds list
 * items from that cached list. Uploads and deletes change both the list and dataItems. Downloads
 * run on a background task, and stillDownloadingFileName blocks a second open or save until the
 * first ends.
 */
using Autofac;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using TaskSystem.Interfaces.Services;
using Translations;

namespace jalvoTra
{
    public partial class AttachedFileHost4Rad : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Resolved in the constructor and used only on the IsNewTaskView paths, to list
        /// attachments and to fetch one attachment's bytes.
        /// </summary>
        ITaskAttachmentService attachmentService { get; set; }
        public AttachedFileHost4Rad()
        {
            InitializeComponent();
            attachmentService = IOC.diContainer.Resolve<ITaskAttachmentService>();
            // This hook makes loading lazy: a record assigned while the control is hidden is
            // queried only once the control is shown.
            this.VisibleChanged += AttachedFileHost4Rad_VisibleChanged;
        }

        /// <summary>
        /// Fires on both show and hide. Repeated toggling does not re-query, because
        /// LoadAttachments returns at once when loadedRecordId already matches.
        /// </summary>
        private async void AttachedFileHost4Rad_VisibleChanged(object sender, EventArgs e)
        {
            if (!ShouldLoadAttachments)
                return;
            await LoadAttachments();
        }

        //Lazy loading = första laddar formuläret inte alla attachments, först när formuläret öppnas visas de
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AttachedFileId CurrentRecordId
        {
            get { return currentRecordId; }
            set
            {
                // Runs on every assignment, even when the value is unchanged.
                radListView1.FullRowSelect = false;
                // AttachedFileId does not overload ==, so this compares references. A new
                // AttachedFileId with the same Id counts as a change and triggers a reload.
                if (currentRecordId == value)
                    return;
                currentRecordId = value;
                OnRecordChanged();
            }
        }

        async void OnRecordChanged()
        {
            // Clears only for a different record. Setting back the object that is already loaded
            // keeps its items, and LoadAttachments then returns early.
            if (loadedRecordId != CurrentRecordId) //om de är lika spelar det ingen roll att ta bort dom
            {
                ClearAttachedFiles();
            }
            if (!ShouldLoadAttachments)
                return;
            await LoadAttachments();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the docked test applies only when Parent is a
        /// ToolWindow. A hidden control in an undocked window does not load.
        /// </summary>
        bool ShouldLoadAttachments => Visible || Parent is Telerik.WinControls.UI.Docking.ToolWindow tw && tw.DockState == Telerik.WinControls.UI.Docking.DockState.Docked;

        public async Task LoadAttachments()
        {
            // Reference comparison. loadedRecordId starts null, so the first call with a real
            // record always proceeds.
            if (loadedRecordId == CurrentRecordId)
            {
                return;
            }
            // Clears before any early return, so a record with nothing to query shows an empty
            // list.
            ClearAttachedFiles();
            //Här ska vi kolla CurrentRecordId.dataItems - om dom är NOTNULL ska vi inte göra nån ny query som cachas
            if (CurrentRecordId == null || !CurrentRecordId.IsNeedQuery)
            {
                // loadedRecordId is not updated on this or the other early returns, so the next
                // call clears and checks again.
                return;
            }
            if (Helper.CurrentQuanotiaERP == null || Helper.CurrentQuanotiaERP.TableName == null)
            {
                var err = Helper.CurrentQuanotiaERP == null ? "Helper.CurrentpeltenexERP is null" : "Helper.CurrentpeltenexERP.TableName is null";
                Logger.Log.Warning(err);
                return;
            }
            // The query runs only when the cache is null or empty. A record whose query returned
            // zero rows is queried again on every load, because Any() is false.
            if (CurrentRecordId.dataItems == null || !CurrentRecordId.dataItems.Any())
            {
                DataTable dt;
                if (IsNewTaskView)
                {
                    var response = await attachmentService.GetAttachments(Helper.WLOperatorID, CurrentRecordId.Id);
                    // On failure the list stays empty and loadedRecordId is unchanged, so the next
                    // show retries.
                    if (!response.Success)
                    {
                        return;
                    }
                    // Converted to a DataTable so that the same sort and row loop below serve both
                    // sources.
                    dt = DataSetExtensions.ConvertListToDataTable(response.Data, "jalvoTraAttachedFiles");
                }
                else if (string.IsNullOrWhiteSpace(CurrentRecordId.attachedFileTableName) || CurrentRecordId.attachedFileTableName == "jalvoTraAttachedFiles")
                {
                    // The default table is filtered by the current TableName and record id. The
                    // array holds the parameter names first and then their values in the same
                    // order.
                    dt = MDIMain.GetDataTable("SELECT Id, Filename, Description, CreatedUser, Created" +
                                           " FROM jalvoTraAttachedFiles (NOLOCK)" +
                                           " WHERE TableName = @TableName AND RecordId = @RecordId",
                                               new object[] { "@TableName", "@RecordId", Helper.CurrentQuanotiaERP.TableName, currentRecordId.Id });
                }
                else
                {
                    // These tables are keyed by QMailId and return FileName. DataTable column
                    // lookups ignore case when there is no exact match, so the Filename sort and
                    // row lookups below also find FileName.
                    dt = MDIMain.GetDataTable("SELECT Id, FileName, Created FROM " + CurrentRecordId.attachedFileTableName + " (NOLOCK) WHERE QMailId = @QMailId",
                                                new object[] { "@QMailId", currentRecordId.Id });
                }
                // Sorting the view puts dataItems in filename order, so rows "b.pdf" and "a.txt"
                // are added as a.txt, then b.pdf.
                dt.DefaultView.Sort = "Filename";
                // The cache lives on the AttachedFileId object, so every holder of the same
                // instance reuses it without another query.
                CurrentRecordId.dataItems = new List<AttachedFileDataItem>();
                foreach (DataRowView row in dt.DefaultView)
                {
                    DateTime created = Helper.GetDate(row.Row, "Created");
                    // The Id column must hold Int32 values; the unboxing cast throws for any other
                    // type. Names are passed through DecodeMimeHeader before display.
                    CurrentRecordId.dataItems.Add(new AttachedFileDataItem((int)row["Id"], Helper.DecodeMimeHeader(row["Filename"].ToString()), created));
                }
            }
            //Add fileid and filename
            foreach (AttachedFileDataItem item in CurrentRecordId.dataItems)
            {
                // The private overload builds each item, and GetFileItem adds it to the list.
                AddFileToAttachedFiles(item.Id, item.Name, item.Created);
            }
            // Runs after all items are added, so the best fit sees every row.
            AutoResizeColumns();
            // Set only after a full fill, so each early return above leaves the next call free to
            // load again.
            loadedRecordId = CurrentRecordId;
        }
        private void AutoResizeColumns()
        {
            try
            {
                // Each column is fitted to its cell contents, not its header. Any exception is
                // swallowed so that a fitting error does not abort the load.
                foreach (ListViewDetailColumn column in radListView1.Columns)
                {
                    column.AutoSizeMode = ListViewBestFitColumnMode.AllCellsExceptHeader;
                    column.BestFit();
                }
            }
            catch { }
        }
        public void AddFileToAttachedFiles(int fileid, string filename)
        {
            // Called after an upload, so DateTime.Now stands in as the creation time.
            AttachedFileItem4Rad newfile = GetFileItem(fileid, filename, DateTime.Now);
            Visible = true;
            newfile.Fileid = fileid;
            if (!radListView1.Items.Contains(newfile))
                radListView1.Items.Add(newfile);
        }

        /// <summary>
        /// Despite its name, this overload only returns the item built by GetFileItem, which has
        /// already added it to the list.
        /// </summary>
        private AttachedFileItem4Rad AddFileToAttachedFiles(int fileid, string filename, DateTime created)
        {
            return GetFileItem(fileid, filename, created);
        }

        private AttachedFileItem4Rad GetFileItem(int fileId, string fileName, DateTime created)
        {
            // The file name is passed as both constructor arguments.
            AttachedFileItem4Rad newfile = new AttachedFileItem4Rad(fileName, fileName);
            Visible = true;
            newfile.Fileid = fileId;
            newfile.Created = created;
            // The displayed text gets the creation time in the current culture, e.g. "report.pdf -
            // " followed by the date and time.
            newfile.Text = newfile.Text + " - " + created.ToString();
            //Use the large icon (32*32)
            try
            {
                // The shell icon is looked up by extension only. A null icon or a thrown error
                // leaves the item without an image.
                Icon shellicon = ShellIcon.GetLargeIconFromExtension(Path.GetExtension(fileName));
                if (shellicon != null)
                {
                    newfile.Image = shellicon.ToBitmap();
                }
            }
            catch { }

            // Reset on every add; the 32-pixel height fits the large icon.
            radListView1.ItemSize = new Size(300, 32);
            radListView1.Items.Add(newfile);
            return newfile;
        }

        public void ClearAttachedFiles()
        {
            // Clears only the view; the dataItems cache on the record is kept.
            radListView1.Items.Clear();
        }
        private void panel1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first dropped path is checked. A folder fails File.Exists, and the
                // effect stays None.
                if (!File.Exists(fileNames[0]))
                    return;
                // The placeholder ids -3 and -1 are not positive, so drops are refused until a
                // real record is set.
                if (CurrentRecordId.Id > 0)
                    e.Effect = DragDropEffects.Copy;
            }
        }

        public void AddFile(string filename)
        {
            if (Helper.CurrentQuanotiaERP != null)
            {
                // Records in the Tasks table upload through the web API. This path updates neither
                // the list nor dataItems and skips the lock check.
                if (currentRecordId.Id > 0 && Helper.CurrentQuanotiaERP.TableName == "Tasks")
                {
                    TaskAPI.UploadAttachment(currentRecordId.Id, filename, true);
                }
                else
                if (filename.IsFileLocked())
                {
                    RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("File is already locked by another process:") + Environment.NewLine + filename, Translation.GetTranslation("Error"), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else if (currentRecordId.Id > 0)
                {
                    // Other tables compress and upload the file. The returned id feeds both the
                    // cache and the list.
                    int fileid = Helper.CompressAndUploadFile(Helper.CurrentQuanotiaERP.TableName, currentRecordId.Id, filename, -1);
                    // A null cache is left null because the next load queries the table anyway.
                    if (CurrentRecordId.dataItems != null)
                        CurrentRecordId.dataItems.Add(new AttachedFileDataItem(fileid, Path.GetFileName(filename)));
                    AddFileToAttachedFiles(fileid, Path.GetFileName(filename));
                }
            }
        }

        internal int Count()
        {
            return radListView1.Items.Count();
        }

        internal List<AttachedFileItem4Rad> GetUnsavedItems()
        {
            // Items with Fileid zero or below count as unsaved. The first Cast throws if the list
            // holds any other item type.
            return radListView1.Items.Cast<AttachedFileItem4Rad>().Where(ctl => ctl.Fileid <= 0).Cast<AttachedFileItem4Rad>().ToList();
        }
        private void radListView1_ItemRemoving(object sender, ListViewItemCancelEventArgs e)
        {
            AttachedFileItem4Rad clicked = e.Item as AttachedFileItem4Rad;
            // On No the removal is cancelled. On Yes the file is deleted from storage first, and
            // only then removed from the cache and the list.
            if (RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("Delete file") + "?" + Environment.NewLine + clicked.FileName,
                RadMain.Instance.Text, MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question) == DialogResult.Yes)
            {
                if (MDIMain.DeleteAttachedFile(clicked.Fileid))
                {
                    if (currentRecordId.dataItems != null)
                    {
                        foreach (AttachedFileDataItem datatIten in currentRecordId.dataItems)
                        {
                            if (datatIten.Id == clicked.Fileid)
                            {
                                currentRecordId.dataItems.Remove(datatIten);
                                // The break is required: removing from a List while a foreach
                                // still walks it would throw on the next step.
                                break;
                            }
                        }
                    }
                    radListView1.Items.Remove(clicked);
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Non-null while a download runs and acts as a busy flag. In the save path it also carries
        /// the chosen destination path.
        /// </summary>
        private string stillDownloadingFileName = null;
        private void radListView1_ItemMouseDoubleClick(object sender, ListViewItemEventArgs e)
        {
            try
            {
                if (stillDownloadingFileName != null)
                {
                    RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("Please wait download not finished"), RadMain.Instance.Text,
                        MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    return;
                }
                AttachedFileItem4Rad clicked = e.Item as AttachedFileItem4Rad;

                if (clicked == null)
                {
                    return;
                }
                // Set before the task starts and cleared in the task's finally, so a failed
                // download also releases the flag.
                stillDownloadingFileName = clicked.Fileid.ToString();
                // Not awaited, so the handler returns while the download continues on a pool
                // thread.
                Task.Run(async () =>
                {
                    try
                    {
                        string file;
                        // The source depends on the view: the attachment service, the record's own
                        // table, or the default table.
                        if (IsNewTaskView)
                        {
                            file = await DownloadFile(clicked, clicked.FileName, true);
                        }
                        else if (currentRecordId != null && !string.IsNullOrWhiteSpace(currentRecordId.attachedFileTableName))
                            file = Helper.DownloadFile(clicked.Fileid, null, clicked.FileName, currentRecordId.attachedFileTableName);
                        else
                            file = Helper.DownloadFile(clicked.Fileid, null, clicked.FileName, "jalvoTraAttachedFiles");
                        if (file != null)
                        {
                            // Opens the downloaded file with the application associated with its
                            // extension.
                            Process.Start(file);
                        }
                        else
                        {
                            // The message box must be raised on the UI thread, so the call is
                            // marshalled through Invoke.
                            RadMain.Instance.Invoke(new MethodInvoker(() =>
                            {
                                RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("Cannot download file"), RadMain.Instance.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                            }));
                        }
                    }
                    finally
                    {
                        stillDownloadingFileName = null;
                    }
                });
                RadMain.Instance.Cursor = Cursors.WaitCursor;
            }
            finally
            {
                RadMain.Instance.Cursor = Cursors.Default;
            }
        }

        private void radListView1_ItemEdited(object sender, ListViewItemEditedEventArgs e)
        {
            AttachedFileItem4Rad element = e.Editor as AttachedFileItem4Rad;
        }
        private void radListView1_ItemEditing(object sender, ListViewItemEditingEventArgs e)
        {
            AttachedFileItem4Rad element = e.Item as AttachedFileItem4Rad;
        }
        private void radMenuItem1_Click(object sender, EventArgs e)
        {
            if (stillDownloadingFileName != null)
            {
                RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("Please wait download not finished"), RadMain.Instance.Text,
                    MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return;
            }

            AttachedFileItem4Rad clicked = radListView1.SelectedItem as AttachedFileItem4Rad;
            if (clicked == null)
            {
                return;
            }

            // Suggests the stored file name as the default in the dialog.
            saveFileDialog1.FileName = clicked.FileName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The task reads the destination back from this field.
                stillDownloadingFileName = saveFileDialog1.FileName;
                Task.Run(async () =>
                {
                    try
                    {
                        string destination = null;
                        if (IsNewTaskView)
                        {
                            var file = await DownloadFile(clicked, stillDownloadingFileName);
                            destination = file;
                        }
                        else
                            destination = Helper.DownloadCompressedFile(clicked.Fileid, stillDownloadingFileName, null, "jalvoTraAttachedFiles");
                        // Both outcomes are reported on the UI thread.
                        RadMain.Instance.Invoke(new MethodInvoker(() =>
                        {
                            if (destination != null)
                            {
                                RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("File is downloaded to") + ": " + Environment.NewLine + destination, Translation.GetTranslation(RadMain.Instance.Text), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                            }
                            else
                            {
                                RadMessageBox.Show(RadMain.Instance, Translation.GetTranslation("Cannot download file"), Translation.GetTranslation(RadMain.Instance.Text), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                            }
                        }));
                    }
                    finally
                    {
                        stillDownloadingFileName = null;
                    }
                });
            }
        }

        private async Task<string> DownloadFile(AttachedFileItem4Rad clickedFile, string destination, bool useTemp = false)
        {
            var response = await attachmentService.GetAttachment(Helper.WLOperatorID, clickedFile.Fileid);
            if (!response.Success)
            {
                return null;
            }
            // The name stored with the attachment is decoded and made valid for the file system.
            // fileName is a temp path that keeps the original extension.
            string decodedFileName = Helper.GetValidFileName(Helper.DecodeMimeHeader(response.Data.FileName));
            string fileName = Path.GetTempFileName() + Path.GetExtension(decodedFileName);

            // Example: with no destination and a stored name "report.pdf",
            // Helper.GetTempFile("report.pdf") supplies the path.
            if (string.IsNullOrEmpty(destination))
            {
                destination = Helper.GetTempFile(decodedFileName);
            }

            if (useTemp)
            {
                // When opening a file, any destination is replaced by a fresh temp path that keeps
                // the extension, e.g. .pdf. Path.GetTempFileName creates an empty file on each
                // call.
                destination = Path.GetTempFileName() + Path.GetExtension(fileName); ;
            }

            // Only the exact Description "compressedfile" marks the bytes as compressed.
            var isCompressed = response.Data.Description != null && response.Data.Description == "compressedfile";
            return Helper.ByteArrayToFile(response.Data.FileBytes, isCompressed, fileName, destination);
        }

        private void radContextMenu1_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Translated each time the menu opens, so the text follows the current language.
            radMenuItem1.Text = Translation.GetTranslation("Save as");
        }

        /// <summary>
        /// Lazy, so the web API client is created only on the first Tasks upload.
        /// </summary>
        private System.Lazy<ITaskWebAPI> _taskAPI = new Lazy<ITaskWebAPI>(() => new TaskWebAPI(Debugger.IsAttached));
        private ITaskWebAPI TaskAPI => _taskAPI.Value;

        /// <summary>
        /// True only for three specific IDs, and false when no current record source is set. It
        /// selects the attachment service over direct table access.
        /// </summary>
        private bool IsNewTaskView => Helper.CurrentQuanotiaERP == null ? false : Helper.CurrentQuanotiaERP.ID == 1394 || Helper.CurrentQuanotiaERP.ID == 1398 || Helper.CurrentQuanotiaERP.ID == 1400;
        /// <summary>
        /// Starts as a placeholder with id -3, distinct from Empty and from a null loadedRecordId.
        /// </summary>
        private AttachedFileId currentRecordId = new AttachedFileId(-3, null);
        private AttachedFileId loadedRecordId = null;
    }

    /// <summary>
    /// Identifies whose attachments to show, optionally names a custom table, and carries the
    /// cached file list and the IsNeedQuery switch.
    /// </summary>
    public class AttachedFileId
    {
        public int Id;
        public string attachedFileTableName;
        //Eventuell cachad lista med fileids och filenames - om denna är satt så görs ingen query
        internal List<AttachedFileDataItem> dataItems = null;
        /// <summary>
        /// A single shared instance, so any dataItems cached on it are shared by every user of
        /// Empty.
        /// </summary>
        public static AttachedFileId Empty = new AttachedFileId(-1, null);
        public AttachedFileId(int id, string attachedFileTableName)
        {
            Id = id;
            this.attachedFileTableName = attachedFileTableName;
        }

        public AttachedFileId(int Id, DataRow dataRow, string attachedFileTableName)
        {
            this.Id = Id;
            this.attachedFileTableName = attachedFileTableName;
            // Querying is turned off only when the row reports AttachFileCount of 0 and no custom
            // table is named. A count of 2, or a custom table, leaves IsNeedQuery true.
            if (dataRow != null && dataRow.RowState != DataRowState.Deleted && dataRow.Table.Columns.Contains("AttachFileCount") && !dataRow.IsNull("AttachFileCount") && Convert.ToInt32(dataRow["AttachFileCount"]) == 0)
            {
                if (string.IsNullOrWhiteSpace(this.attachedFileTableName))
                {
                    IsNeedQuery = false;
                }
            }
        }
        /// <summary>
        /// The field initializer runs before the constructor body, so the constructor's false
        /// assignment is kept.
        /// </summary>
        public bool IsNeedQuery = true;
        internal AttachedFileId CopyForProgram()
        {
            // With nothing to query, the copy is a new instance with an empty cache, so it never
            // shares the original's list.
            if (!IsNeedQuery)
            {
                AttachedFileId newObject = new AttachedFileId(this.Id, this.attachedFileTableName);
                newObject.dataItems = new List<AttachedFileDataItem>();
                return newObject;
            }
            // Otherwise the same instance is returned, sharing its cache and counting as the same
            // record in reference comparisons.
            return this;
        }
    }

    internal class AttachedFileDataItem
    {
        public int Id;
        public string Name;
        public DateTime Created;
        public AttachedFileDataItem(int Id, string Name, DateTime Created)
        {
            this.Id = Id;
            this.Name = Name;
            this.Created = Created;
        }
        /// <summary>
        /// Leaves Created at DateTime's default value. AddFile uses this overload for freshly
        /// uploaded files.
        /// </summary>
        public AttachedFileDataItem(int Id, string Name)
        {
            this.Id = Id;
            this.Name = Name;
        }
    }
}
