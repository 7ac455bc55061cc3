/*
 * Edits one ERP document template. On load, the form reads the document row (joined with its
 * attached file name) by SelectedRowId, or creates a new row when the query returns none, and
 * fills the sender, recipient, subject, body and side-panel fields from it. The body appears
 * either in the HTML editor or in a plain-text box swapped into the same place. The language combo
 * switches between the English values on the document row and per-language rows kept in a separate
 * translations table. Edits go back into those DataRows through BindData and
 * SetTranslationOnBodyAndBind. SaveERPDocument then persists the document, and OnSave persists the
 * translations after copying RecID onto them.
 */
using jalvoTra;
using jalvoTra.Emails;
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Translations;

using static jalvoTra.Helper;
using System.Collections.Generic;
using elbeLix;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DocumentHelper.DevEx;
namespace jalvano
{
    public partial class frmErpDocumentDetails : jalvoTra.mdiChild
    {
        /// <summary>
        /// Bodies on documents whose LastEdit is at or before this cutoff count as old format.
        /// Old-format HTML bodies are converted through DocumentConverter before they are put in
        /// the editor.
        /// </summary>
        private readonly DateTime NewFormatTemplateDate = new DateTime(2016, 12, 12, 16, 0, 0);
        /// <summary>
        /// The link label shows this text when no file is attached. Click handling, BtnTest_Click
        /// and BindData all compare the trimmed label to it, so changing the string changes how
        /// those paths behave.
        /// </summary>
        private readonly string EmptyLink = "Add Document Link";
        /// <summary>
        /// The plain-text body editor is created in code. The first switch to Text adds it to
        /// rPnlMailInfo and gives it the HTML editor's size, location, dock and anchor.
        /// </summary>
        readonly RadTextBox TxtPlaintext = new RadTextBox();

        /// <summary>
        /// Holds the document query result. After a save it is replaced by the table SaveDataTable
        /// returns, and DocumentRow is re-read from its first row.
        /// </summary>
        DataTable DocumentDataTable = null;
        DataRow DocumentRow = null;

        /// <summary>
        /// Translation rows for this document's RecID and operator. It stays null until LoadData
        /// loads it for an existing document, or SetTranslations creates an empty copy.
        /// </summary>
        DataTable ErpDocTranslationsDataTable = null;
        /// <summary>
        /// The row being edited while a language other than "en" is selected. Subject and body
        /// edits go here instead of into DocumentRow.
        /// </summary>
        DataRow ActiveTranslatedRow = null;

        DataTable ErpDocumentTypeDataTable = null;
        /// <summary>
        /// Id of the attached file. A value of 0 means none, which makes both the clear and
        /// download paths return early.
        /// </summary>
        int AttachFileId = 0;
        /// <summary>
        /// Set by the language-changing handler when the user answers No. SetTranslations then
        /// seeds the new translation with an empty body.
        /// </summary>
        bool IsEmptyNewBody = false;
        /// <summary>
        /// Stops a second download from starting while one is running from the link label.
        /// </summary>
        bool IsDownloading = false;
        /// <summary>
        /// Operator id that scopes the document, trailing-document and translation queries. It
        /// comes from the loaded row, or from the login for a new document.
        /// </summary>
        int wlOperatorID;
        /// <summary>
        /// Body variable names from the document type, without duplicates. BindVariables keeps
        /// adding to this list across calls.
        /// </summary>
        readonly List<string> bodyVariables = new List<string>();
        readonly List<ListViewDataItem> variables = new List<ListViewDataItem>();
        /// <summary>
        /// Builds the list fresh on each read. It first adds the sorted body variable names. In
        /// HTML mode it then adds each HTML variable whose name and HTML are both non-blank, with
        /// its DataRow in Tag so the insert handler can tell the two kinds apart. Each read clears
        /// and refills the shared backing list.
        /// </summary>
        public List<ListViewDataItem> Variables
        {
            get
            {
                variables.Clear();
                foreach (string variable in bodyVariables.OrderBy(p => p).ToList())
                {
                    ListViewDataItem listView = new ListViewDataItem();

                    listView.Text = variable;
                    listView.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                    variables.Add(listView);
                }

                if (radioBtnHtml.Checked && DtHTMLVariables != null)
                {
                    foreach (DataRow dataRow in DtHTMLVariables.Rows)
                    {
                        string variable = dataRow["Name"].ToString();
                        string HTML = dataRow["HTML"].ToString();
                        if (!string.IsNullOrWhiteSpace(variable) && !string.IsNullOrWhiteSpace(HTML))
                        {
                            ListViewDataItem listView = new ListViewDataItem();
                            listView.Tag = dataRow;
                            listView.Text = variable;
                            listView.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                            variables.Add(listView);
                        }
                    }
                }
                // The final sort merges both kinds. For example, "Total" from bodyVariables and
                // "Logo" from the HTML rows come out as "Logo", "Total".
                List<ListViewDataItem> ret = variables.OrderBy(p => p.Text).ToList();
                return ret;
            }
        }
        /// <summary>
        /// HTML variable rows for the current RecID, loaded by BindVariables. While this is null
        /// the Variables list offers no HTML variables.
        /// </summary>
        private DataTable DtHTMLVariables { get; set; }

        /// <summary>
        /// Multiline together with AcceptsReturn lets Enter add new lines in the plain-text body
        /// instead of leaving the box.
        /// </summary>
        public frmErpDocumentDetails()
        {
            InitializeComponent();

            TxtPlaintext.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TxtPlaintext.Multiline = true;
            TxtPlaintext.AcceptsReturn = true;
        }
        bool IsNew = false;
        /// <summary>
        /// Chooses edit or new mode by whether the query by SelectedRowId returned a row. A new
        /// document gets an empty row holding the login's operator id, added to the table so that
        /// BindData and SaveDataTable have a row to work on. The finally block runs even when
        /// loading fails.
        /// </summary>
        private void FrmErpDocumentDetails_Load(object sender, EventArgs e)
        {
            try
            {
                AutoRefreshParentOnClose = false;
                DocumentDataTable = GetDocumentDataTable();

                if (DocumentDataTable.Rows.Count > 0)
                {
                    IsNew = false;
                    DocumentRow = DocumentDataTable.Rows[0];
                    wlOperatorID = Helper.GetInt(DocumentRow, "WlOperatorID");
                    LoadDataLists(wlOperatorID);
                    LoadData();
                }
                else
                {
                    IsNew = true;
                    wlOperatorID = loginResult.System.WLOperatorId;
                    LoadDataLists(wlOperatorID);
                    DocumentRow = DocumentDataTable.NewRow();
                    DocumentRow["WlOperatorID"] = wlOperatorID;
                    DocumentDataTable.Rows.Add(DocumentRow);
                }

                // A new document has an empty name at this point, so the title shows the
                // translated "(New*)" form.
                SetTitle(txtName.Text);
                TranslateNow();
            }
            finally
            {
                // Selecting "en" fires the language handlers, which load the English subject and
                // body from DocumentRow. HasChanges is reset afterwards so that these loads do not
                // count as user edits.
                cmbLanguages.SelectedValue = "en";
                HasChanges = false;
            }
        }

        /// <summary>
        /// Returns null for a recid of 0 or less. Callers then treat the document the same as one
        /// that has no translations table.
        /// </summary>
        DataTable GetErpDocTranslationsData(int recid)
        {
            if (recid > 0)
            {
                // The query is limited to this form's operator as well as the RecID, so another
                // operator's translations are never loaded.
                var dt = MDIMain.GetDataTable("SELECT * FROM [jalvoTraDocumentTranslations] WITH (NOLOCK) WHERE [RecID] = @recid AND [WLOperatorID] = @wloperatorid",
                    "@recid", "@wloperatorid", recid, this.wlOperatorID);
                dt.TableName = "jalvoTraDocumentTranslations";
                return dt;
            }
            else
                return null;
        }

        /// <summary>
        /// Fills the trailing-document combo with this operator's documents plus an empty row. It
        /// loads the cached document-type table and offers each type's RecId as autocomplete in the
        /// record id box. It lists the login's languages with ShortName as the item value, which is
        /// what the "en" checks elsewhere compare against.
        /// </summary>
        private void LoadDataLists(int wlOperatorID)
        {
            var dataTable = MDIMain.GetDataTable("SELECT [Id], [Name] FROM [jalvoTraDocuments] WITH (NOLOCK) WHERE [WLOperatorID] = @wloperatorid ORDER BY [Name]", "@wloperatorid", wlOperatorID);
            AddEmptyRow(dataTable);
            SetComboSource(comBoTrailingDoc, dataTable, "Name", "Id");

            // BindVariables reuses this cached table and queries again only when it is null.
            ErpDocumentTypeDataTable = MDIMain.GetCachedDataTable("jalvoTraDocumentTypes", "SELECT [Id], [RecId], [Name], [BodyVariables], [EmailVariables] FROM [jalvoTraDocumentTypes] WITH (NOLOCK) ORDER BY RecId");
            AutoCompleteStringCollection autoComplete = new AutoCompleteStringCollection();
            foreach (DataRow dataRow in ErpDocumentTypeDataTable.Rows)
            {
                string RecId = (Helper.GetText(dataRow, "RecId"));
                autoComplete.Add(RecId);
            }
            txtRecordId.AutoCompleteCustomSource = autoComplete;
            cmbLanguages.Items.Clear();
            foreach (MyLanguage language in jalvoTra.Helper.loginResult.Languages)
            {
                cmbLanguages.Items.Add(new Telerik.WinControls.UI.RadListDataItem()
                {
                    Text = language.Name,
                    Value = language.ShortName,
                    Image = language.Image.ByteArrayToImage()
                });
            }
        }

        /// <summary>
        /// The email fields are filled first. Everything else, including the body, the name and the
        /// side-panel fields, is loaded only when RecId is positive. Otherwise an error box is
        /// shown and those fields stay empty.
        /// </summary>
        private void LoadData()
        {
            AttachFileId = Helper.GetInt(DocumentRow, "AttachFileId");
            // GetTextWithSeperator appends ";" to stored lists, so "a@x;b@x" shows as "a@x;b@x;".
            // BindData strips the trailing separator again before saving.
            txtFrom.Text = GetTextWithSeperator(DocumentRow, "EmailFrom", ";");
            txtTo.Text = GetTextWithSeperator(DocumentRow, "EmailTo", ";");
            txtBcc.Text = GetTextWithSeperator(DocumentRow, "EmailBcc", ";");
            txtSubject.Text = GetTextWithSeperator(DocumentRow, "EmailSubject", ";");
            int recId = Helper.GetInt(DocumentRow, "RecId");
            if (recId > 0)
            {
                // Loads the type's variables and the To/Bcc suggestions before the body is shown.
                BindVariables(recId);
                ErpDocTranslationsDataTable = GetErpDocTranslationsData(recId);

                DateTime lastEditDT = GetDate(DocumentRow, "LastEdit");
                // A LastEdit at or before the cutoff marks the body as old format, so SetEmailBody
                // converts it if it is HTML.
                SetEmailBody(Helper.GetText(DocumentRow, "EmailBody"), lastEditDT <= NewFormatTemplateDate);
                txtName.Text = Helper.GetText(DocumentRow, "Name");
                txtRecordId.Text = Helper.GetText(DocumentRow, "RecId");
                txtUrlTrigger.Text = Helper.GetText(DocumentRow, "UrlTrigger");
                SetCombo(comBoTrailingDoc, DocumentRow, "TrailingDocument");
                SetLinkLabelFile(Helper.GetText(DocumentRow, "Document"));
                txtCreated.Text = GetFormattedDateTimeText(DocumentRow, "Created");
                txtCreatedUser.Text = Helper.GetText(DocumentRow, "CreatedUser");
                txtLastEdit.Text = GetFormattedDateTimeText(DocumentRow, "LastEdit");
                txtLastEditUser.Text = Helper.GetText(DocumentRow, "LastEditUser");
            }
            else
            {
                RadMessageBox.Show(Translation.GetTranslation("Unable to load document, no RecID defined! Please contact IT to get help."), this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }

        }

        /// <summary>
        /// Copies the label text to the clipboard. After an upload or load that text is the
        /// attached file's name.
        /// </summary>
        private void ContexCopy_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(linkLabelAddFile.Text))
                Clipboard.SetText(linkLabelAddFile.Text);
        }

        /// <summary>
        /// Does nothing when no file is attached. Otherwise it clears the foreign key and the link
        /// text, then saves so the document row no longer references the file. Only then is the
        /// file deleted by id. AttachFileId is reset last because DeleteFile still needs it.
        /// </summary>
        private void ContextClear_Click(object sender, EventArgs e)
        {
            if (AttachFileId == 0) return;

            DocumentRow["Document_ERPAttachedFileID"] = DBNull.Value;
            linkLabelAddFile.Text = EmptyLink;

            SaveERPDocument();
            DeleteFile(AttachFileId);
            AttachFileId = 0;
        }

        /// <summary>
        /// The download menu item reuses the link click path. Passing nulls works because that
        /// handler reads only the label and form fields, not its arguments.
        /// </summary>
        private void ContextDownload_Click(object sender, EventArgs e)
        {
            LinkLabelAddFile_MouseClick(null, null);
        }

        /// <summary>
        /// The link text and AttachFileId are read back from DocumentRow after UploadFile. The
        /// document is then saved at once instead of waiting for OnSave.
        /// </summary>
        private void ContextUpload_Click(object sender, EventArgs e)
        {
            UploadFile(DocumentRow, "Document");
            SetLinkLabelFile(Helper.GetText(DocumentRow, "Document"));
            AttachFileId = Helper.GetInt(DocumentRow, "Document_ERPAttachedFileID");
            SaveERPDocument();
        }


        /// <summary>
        /// A right click opens the attachment menu at the cursor. The click point is converted from
        /// label coordinates to screen coordinates first.
        /// </summary>
        private void LinkLabelAddFile_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.Point clicked = (sender as Control).PointToScreen(e.Location);
                radContextMenu.Show(clicked.X, clicked.Y);
            }
        }

        /// <summary>
        /// When the label shows the placeholder, a click uploads a file. Otherwise the handler
        /// downloads the attached file for the current company and opens it with the shell's
        /// default program, but only when the returned path exists.
        /// </summary>
        private void LinkLabelAddFile_MouseClick(object sender, MouseEventArgs e)
        {
            if (linkLabelAddFile.Text.Trim().Equals(EmptyLink))
            {
                ContextUpload_Click(null, null);
            }
            else
            {
                if (AttachFileId == 0 || IsDownloading) { return; }

                IsDownloading = true;
                var filepath = DownloadFile(AttachFileId, jalvoTra.Helper.company.Id);
                if (!string.IsNullOrWhiteSpace(filepath) && File.Exists(filepath))
                {
                    System.Diagnostics.Process.Start(filepath);
                }
                IsDownloading = false;
            }
        }

        /// <summary>
        /// Unhooks TxtPlaintext_TextChanged while text moves between editors, so the swap is not
        /// flagged as an edit, and rehooks it in finally. Both radio handlers fire on a toggle, and
        /// each acts only when its own button is checked. When the user toggles (DisableEvent
        /// false), the editor's plain text moves into the box and the HTML is cleared. When
        /// SetEmailBody drives the toggle, it has already filled the box, so nothing is copied.
        /// </summary>
        private void RadioBtnTxt_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                TxtPlaintext.TextChanged -= TxtPlaintext_TextChanged;
                if (radioBtnTxt.Checked)
                {
                    htmlEditor1.Visible = false;
                    if (!rPnlMailInfo.Controls.Contains(TxtPlaintext))
                    {
                        rPnlMailInfo.Controls.Add(TxtPlaintext);
                        TxtPlaintext.Size = htmlEditor1.Size;
                        TxtPlaintext.Location = htmlEditor1.Location;
                        TxtPlaintext.Dock = htmlEditor1.Dock;
                        TxtPlaintext.Anchor = htmlEditor1.Anchor;
                    }
                    TxtPlaintext.NullText = Translation.GetTranslation("Input text can be used for SMS or plaintext email");
                    TxtPlaintext.Visible = true;
                    if (!DisableEvent)
                    {
                        TxtPlaintext.Text = htmlEditor1.BodyText;
                        htmlEditor1.BodyHTML = string.Empty;
                    }
                }
            }
            finally
            {
                TxtPlaintext.TextChanged += TxtPlaintext_TextChanged;
            }
        }

        /// <summary>
        /// When the user switches to HTML, the plain text is put into the editor as its HTML.
        /// During SetEmailBody the editor already holds the body, so nothing is copied. The text
        /// box is then hidden and emptied while change tracking is unhooked.
        /// </summary>
        private void RadioBtnHtml_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                TxtPlaintext.TextChanged -= TxtPlaintext_TextChanged;
                if (radioBtnHtml.Checked)
                {
                    if (!DisableEvent)
                    {
                        htmlEditor1.BodyHTML = TxtPlaintext.Text;
                    }
                    htmlEditor1.Visible = true;
                    TxtPlaintext.Visible = false;
                    TxtPlaintext.Clear();
                }
            }
            finally
            {
                TxtPlaintext.TextChanged += TxtPlaintext_TextChanged;
            }
        }

        /// <summary>
        /// Only the plain-text box reports edits through this handler. HTML edits are tracked by
        /// htmlEditor1.HasChanges, which the HasChanges getter includes.
        /// </summary>
        private void TxtPlaintext_TextChanged(object sender, EventArgs e)
        {
            HasChanges = true;
        }

        /// <summary>
        /// With an attached template, a numeric Id is required and the template is rendered for
        /// that Id through the print options. For example, an Id of "abc" with a file attached
        /// returns at once. Without a file, the Id may be blank and employyeeId stays 0. The record
        /// id box must parse as an int in both cases, or nothing happens.
        /// </summary>
        private void BtnTest_Click(object sender, EventArgs e)
        {
            int employyeeId = 0;
            bool HasAttachedFile = !linkLabelAddFile.Text.Trim().Equals(EmptyLink);

            if ((string.IsNullOrWhiteSpace(txtId.Text) || !int.TryParse(txtId.Text, out employyeeId)) && HasAttachedFile)
            {
                return;
            }
            else
            {
                int recordId;
                if (!int.TryParse(txtRecordId.Text.Trim(), out recordId))
                {
                    return;
                }
                string file = null;
                if (HasAttachedFile)
                {
                    file = GenerateErpDocFromTemplateAndShowPrintOptions(recordId, "Test " + txtName.Text, employyeeId);
                }
                // A file was expected but none came back, and the print options were not
                // cancelled, so the Id is reported as missing.
                if (!frmPrintOptions.IsCanceled && HasAttachedFile && string.IsNullOrWhiteSpace(file))
                {
                    RadMessageBox.Show(Translation.GetTranslation("The Id of record does not exist "), this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }
                else if (!string.IsNullOrWhiteSpace(file) || !HasAttachedFile)
                {
                    string bcc = "";
                    string from = txtFrom.Text;
                    if (string.IsNullOrWhiteSpace(from))
                    {
                        // A blank From falls back to the current login.
                        from = loginResult.UserLogin.Login;
                    }
                    // Test mails go to the current login, not to the document's To list, and Bcc
                    // stays empty.
                    string to = loginResult.UserLogin.Login;
                    string subject = txtSubject.Text.Trim();
                    string body = TxtPlaintext.Text;
                    if (radioBtnHtml.Checked)
                    {
                        body = htmlEditor1.BodyHTML;
                    }
                    var printJobParameters = new jalvoTra.Classes.PrintJobParameters();
                    printJobParameters.Title = Translation.GetTranslation(txtName.Text);
                    printJobParameters.PrintJob = recordId;
                    printJobParameters.ProgramName = "ERPDocuments";
                    printJobParameters.FileType = EnumPrintFileType.PDF;
                    printJobParameters.RecordIds = new int[] { employyeeId };
                    printJobParameters.From = from;
                    printJobParameters.To = to;
                    printJobParameters.Subject = subject;
                    printJobParameters.Body = body;
                    printJobParameters.BCC = bcc;
                    printJobParameters.AttachmentFilePaths = new List<string>() { file };
                    printJobParameters.SignaturType = SignatureType.OrderSignature;
                    printJobParameters.RowLogin = null;
                    printJobParameters.addSignatureToBody = false;
                    printJobParameters.addSignatureToHtmlBody = false;

                    jalvoTra.Helper.ShowSendMailForm(printJobParameters);

                }

            }
        }

        /// <summary>
        /// For a new document, leaving the record id box binds that type's variables and email
        /// suggestions. Existing documents already got these in LoadData.
        /// </summary>
        private void TxtRecordId_Leave(object sender, EventArgs e)
        {
            if (IsNew && int.TryParse(txtRecordId.Text.Trim(), out int recId))
            {
                BindVariables(recId);
            }
        }

        /// <summary>
        /// Writes the trimmed subject, without a trailing ";", to DocumentRow for English or to
        /// ActiveTranslatedRow for any other language. Nothing is stored while no language is
        /// selected. The language-changed handler unhooks this event while it swaps subjects, so
        /// loading a language's subject is not written back.
        /// </summary>
        private void TxtSubject_TextChanged(object sender, EventArgs e)
        {
            if (cmbLanguages.SelectedValue !=null )
            {
                string text = SetTextWithoutSeperator(txtSubject.Text.Trim(), ";");
                if (cmbLanguages.SelectedValue.Equals("en"))
                {
                    DocumentRow["EmailSubject"] = text;
                }
                else
                {
                    ActiveTranslatedRow["Subject"] = text;
                }
                HasChanges = true;
            }
        }
        /// <summary>
        /// Runs before the selection moves, while SelectedValue still holds the old language.
        /// SetTranslationOnBodyAndBind therefore stores the shown body into the row of the language
        /// being left. For a target other than "en" with no stored translation, the user is asked
        /// what to do. Cancel keeps the old language. No makes the new translation start with an
        /// empty body. Yes copies the default template.
        /// </summary>
        private void CmbLanguages_SelectedIndexChanging(object sender, Telerik.WinControls.UI.Data.PositionChangingCancelEventArgs e)
        {
            try
            {
                ShowWaitForm();
                if (cmbLanguages.SelectedValue != null)
                {
                    // Reset on each switch so that a No from an earlier switch does not carry
                    // over.
                    IsEmptyNewBody = false;
                    SetTranslationOnBodyAndBind();
                    if (!cmbLanguages.Items[e.Position].Value.Equals("en"))
                    {
                        // Only rows already in the table count, including rows added by earlier
                        // switches. Returning to a language created in this session therefore does
                        // not prompt again.
                        bool HasTranslations = HasTranslatableRow(cmbLanguages.Items[e.Position].Value.ToString());
                        if (!HasTranslations)
                        {
                            DialogResult result = RadMessageBox.Show(Translation.GetTranslation("Cannot find a template for selected language.")
                                        + Environment.NewLine + Translation.GetTranslation("Do you want to work on a copy of the default template?"),
                                        this.Text, MessageBoxButtons.YesNoCancel, Telerik.WinControls.RadMessageIcon.Question);

                            e.Cancel = result == DialogResult.Cancel;
                            IsEmptyNewBody = result == DialogResult.No;
                        }
                    }
                }
            }
            finally
            {
                HideWaitForm();
            }
        }
        /// <summary>
        /// For English, the subject and body are reloaded from DocumentRow, and the body only when
        /// RecId is positive. Any other language goes through SetTranslations. The subject handler
        /// is unhooked so that showing a subject does not write it back into a row.
        /// </summary>
        private void CmbLanguages_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                ShowWaitForm();
                txtSubject.TextChanged -= TxtSubject_TextChanged;
                if (cmbLanguages.SelectedValue != null)
                {
                    string language = cmbLanguages.SelectedValue.ToString();

                    DateTime lastEditDT = GetDate(DocumentRow, "LastEdit");
                    int recId = Helper.GetInt(DocumentRow, "RecId");
                    string subject = GetTextWithSeperator(DocumentRow, "EmailSubject", ";");
                    string body = Helper.GetText(DocumentRow, "EmailBody");

                    if (language.Equals("en"))
                    {
                        txtSubject.Text = subject;
                        if (recId > 0)
                        {
                            SetEmailBody(body, lastEditDT <= NewFormatTemplateDate);
                        }
                    }
                    else
                    {
                        SetTranslations(recId, language, IsEmptyNewBody, subject, body, lastEditDT);
                    }
                }
            }
            finally
            {
                txtSubject.TextChanged += TxtSubject_TextChanged;
                HideWaitForm();
            }
        }

        /// <summary>
        /// The focus state of each address box and the subject box is read before FocusHTMLEditor
        /// moves focus away, because that state decides where plain variables go. HTML variables
        /// (rows in Tag) are inserted into the editor as HTML and removed from checkedItem. The
        /// remaining names replace the focused box's text, or are inserted at the editor's cursor
        /// when none of those boxes had focus.
        /// </summary>
        private void BtnInsertVariable_Click(object sender, EventArgs e)
        {
            using (elbeLix.frmCheckedListBox frmVariable = new elbeLix.frmCheckedListBox())
            {
                frmVariable.Icon = Icon;
                frmVariable.Text = Translation.GetTranslation("Variables");
                frmVariable.DataSource = Variables;
                // Stops the button from taking focus on later clicks, so focus stays on the box
                // the user was editing.
                btnInsertVariable.Focusable = false;
                if (frmVariable.ShowDialog() == DialogResult.OK)
                {
                    bool bccFocused = txtBcc.Focused;
                    bool toFocused = txtTo.Focused;
                    bool fromFocused = txtFrom.Focused;
                    bool subjectFocused = txtSubject.Focused;
                    htmlEditor1.FocusHTMLEditor();
                    List<string> checkedItem = frmVariable.CheckedItems;
                    foreach (ListViewDataItem item in frmVariable.ListBox.CheckedItems)
                    {
                        DataRow dataRow = item.Tag as DataRow;
                        if (dataRow != null)
                        {
                            string variable = dataRow["Name"].ToString();
                            string HTML = dataRow["HTML"].ToString();
                            checkedItem.Remove(variable);

                            htmlEditor1.InsertHTML(HTML);
                        }
                    }
                    // Addresses get names joined by ";" with a trailing ";", the subject gets them
                    // space-separated.
                    if (frmVariable.CheckedItems.Count > 0)
                    {
                        // Checking "A" and "B" gives "A B" for the subject or the editor and
                        // "A;B;" for an address box.
                        string value = string.Join(" ", checkedItem);
                        string subject = string.Join(";", checkedItem) + ";";
                        if (bccFocused)
                            txtBcc.Text = subject;
                        else if (toFocused)
                            txtTo.Text = subject;
                        else if (fromFocused)
                            txtFrom.Text = subject;
                        else if (subjectFocused)
                            txtSubject.Text = value;
                        else
                            htmlEditor1.InsertTextAtCurrentPosition(value);
                    }
                }
            }
        }

        /// <summary>
        /// A blank name shows the translated "New" in parentheses with an asterisk.
        /// </summary>
        private void SetTitle(string name)
        {
            Text = Translation.GetTranslation("ERP Documents") + " : " + (!string.IsNullOrWhiteSpace(name) ? name : "(" + Translation.GetTranslation("New") + "*)");
        }

        /// <summary>
        /// Copies the form fields into DocumentRow before a save, and the address lists lose their
        /// trailing ";". The body goes to the English row or to the active translation, depending
        /// on the selected language. RecId is stored as the trimmed text of its box.
        /// </summary>
        private void BindData()
        {
            DocumentRow["EmailFrom"] = SetTextWithoutSeperator(txtFrom.Text.Trim(), ";");
            DocumentRow["EmailTo"] = SetTextWithoutSeperator(txtTo.Text.Trim(), ";");
            DocumentRow["EmailBcc"] = SetTextWithoutSeperator(txtBcc.Text.Trim(), ";");
            SetTranslationOnBodyAndBind();

            DocumentRow["Name"] = txtName.Text.Trim();
            DocumentRow["RecId"] = txtRecordId.Text.Trim();
            DocumentRow["UrlTrigger"] = txtUrlTrigger.Text.Trim();

            // A null selection or the value -1 is stored as DBNull.
            if (comBoTrailingDoc.SelectedValue != null && (int)comBoTrailingDoc.SelectedValue != -1)
            {
                DocumentRow["TrailingDocument"] = comBoTrailingDoc.SelectedValue;
            }
            else
            {
                DocumentRow["TrailingDocument"] = DBNull.Value;
            }
            // The placeholder text is stored as DBNull, so it never becomes a document name.
            if (linkLabelAddFile.Text.Trim().Equals(EmptyLink))
            {
                DocumentRow["Document"] = DBNull.Value;
            }
            else
            {
                DocumentRow["Document"] = linkLabelAddFile.Text.Trim();
            }
        }
        /// <summary>
        /// Removes one trailing separator from trimmed text. For example, "a@x;b@x;" becomes
        /// "a@x;b@x". Only one is removed, so "a;;" becomes "a;".
        /// </summary>
        string SetTextWithoutSeperator(string text, string seperator)
        {
            if (text.Trim().EndsWith(seperator))
            {
                text = text.Trim().Substring(0, text.Length - 1);
            }
            return text;
        }
        /// <summary>
        /// Appends the separator to non-blank text that lacks it. For example, "a" becomes "a;",
        /// "a;" is unchanged, and blank text is returned as is.
        /// </summary>
        string GetTextWithSeperator(DataRow row, string col, string seperator)
        {
            string text = Helper.GetText(row, col);
            if (!string.IsNullOrWhiteSpace(text) && !text.EndsWith(seperator))
                text += seperator;

            return text;
        }

        private void HandleLocalImagePath()
        {
            if (radioBtnHtml.Checked)
            {
                List<string> srcs = htmlEditor1.GetAllImagesSRC();
                bool hasToConvert = srcs.Any(p => !p.ToLower().StartsWith("http") && !p.ToLower().StartsWith("data:image"));
                if (hasToConvert)
                {
                    foreach (string src in srcs)
                    {
                        string path = src.StartsWith("file://") ? src.Replace("file://", "") : src;
                        if (File.Exists(path))
                        {
                            string ext = Path.GetExtension(path).Substring(1);
                            string base64 = jalvoTra.Helper.ImageToBase64EncodedString(path);
                            string newsrc = $"data:image/{ext};base64,{base64}";
                            string htmlbody = htmlEditor1.BodyHTML.Replace(src, newsrc);
                            htmlEditor1.BodyHTML = htmlbody;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Embeds local images, binds the fields and saves the table. DocumentRow is then
        /// re-pointed at the first row of the returned table, because SaveDataTable hands back a
        /// replacement table. Clearing HasChanges also clears the HTML editor's flag, while unsaved
        /// translation rows still count as changes.
        /// </summary>
        private bool SaveERPDocument()
        {
            HandleLocalImagePath();
            BindData();
            DocumentDataTable = MDIMain.SaveDataTable(DocumentDataTable);
            DocumentRow = DocumentDataTable.Rows[0];
            HasChanges = false;
            return true;
        }

        /// <summary>
        /// True only while SetEmailBody sets the radio buttons. It tells the radio handlers not to
        /// move text between the editors.
        /// </summary>
        bool DisableEvent = false;
        /// <summary>
        /// Chooses the editor from the content. IsHtml bodies go to the HTML editor, converted
        /// first when in old format; all other bodies go to the plain-text box. Checking the
        /// matching radio then fires the swap handlers with DisableEvent set.
        /// </summary>
        private void SetEmailBody(string emailBody, bool IsOldFormat)
        {
            try
            {
                TxtPlaintext.TextChanged -= TxtPlaintext_TextChanged;
                DisableEvent = true;

                if (IsHtml(emailBody))
                {
                    htmlEditor1.BodyHTML = IsOldFormat ? DocumentConverter.GetHtmlEmailFormat(emailBody) : emailBody;
                    radioBtnHtml.Checked = true;
                }
                else
                {
                    TxtPlaintext.Text = emailBody;
                    radioBtnTxt.Checked = true;
                }
            }
            finally
            {
                TxtPlaintext.TextChanged += TxtPlaintext_TextChanged;
                DisableEvent = false;
            }
        }

        /// <summary>
        /// True when the translations table has a row for the language. Returns false when no table
        /// is loaded.
        /// </summary>
        bool HasTranslatableRow(string Languge)
        {
            if (ErpDocTranslationsDataTable != null)
                return ErpDocTranslationsDataTable.Select("Language='" + Languge + "'").Length != 0;
            else
                return false;
        }
        /// <summary>
        /// Uses the stored translation when one exists; otherwise adds a new translation row,
        /// seeded with the default subject and body, or with the current subject and an empty body
        /// when IsEmpty. An empty translations table is created when none exists yet.
        /// </summary>
        private void SetTranslations(int recid, string language, bool IsEmpty, string subject, string body, DateTime lastEditDate)
        {
            if (ErpDocTranslationsDataTable != null)
            {
                ActiveTranslatedRow = ErpDocTranslationsDataTable.Select("Language='" + language + "'").FirstOrDefault();
            }

            if (ActiveTranslatedRow != null)
            {
                subject = Helper.GetText(ActiveTranslatedRow, "Subject");
                body = Helper.GetText(ActiveTranslatedRow, "Body");
            }
            else
            {
                if (IsEmpty)
                {
                    subject = txtSubject.Text;
                    body = string.Empty;
                }
                if (ErpDocTranslationsDataTable == null)
                {
                    ErpDocTranslationsDataTable = MDIMain.GetDataTable("SELECT * FROM [jalvoTraDocumentTranslations] WITH (NOLOCK) WHERE [RecID] = @recid AND [WLOperatorID] = @wloperatorid",
                        "@recid", "@wloperatorid", recid, this.wlOperatorID).Clone();
                    ErpDocTranslationsDataTable.TableName = "jalvoTraDocumentTranslations";
                }
                ActiveTranslatedRow = AddNewTranslation(this.wlOperatorID, recid, language, subject, body);
                subject = Helper.GetText(ActiveTranslatedRow, "Subject");
                body = Helper.GetText(ActiveTranslatedRow, "Body");
            }
            txtSubject.Text = subject;
            SetEmailBody(body, lastEditDate <= NewFormatTemplateDate);
        }

        /// <summary>
        /// The new row is in the Added state, so HasChanges reports true, and
        /// SaveErpDocTranslations writes it out on save.
        /// </summary>
        private DataRow AddNewTranslation(int wloperatorID, int recid, string language, string subject, string body)
        {
            DataRow newRow = ErpDocTranslationsDataTable.NewRow();
            newRow["WLOperatorID"] = wloperatorID;
            newRow["RecId"] = recid;
            newRow["Language"] = language;
            newRow["Subject"] = subject;
            newRow["Body"] = body;
            ErpDocTranslationsDataTable.Rows.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// Stores the shown body for the selected language: the editor's HTML in HTML mode,
        /// otherwise the trimmed plain text. It expects a selected language. For any language but
        /// "en" it writes to ActiveTranslatedRow as set by SetTranslations. HasChanges is set even
        /// when the text is unchanged.
        /// </summary>
        private void SetTranslationOnBodyAndBind()
        {
            var text = radioBtnHtml.Checked ? htmlEditor1.BodyHTML : string.IsNullOrEmpty(TxtPlaintext.Text) ? "" : TxtPlaintext.Text.Trim();
            if (cmbLanguages.SelectedValue.Equals("en"))
            {
                DocumentRow["EmailBody"] = text;
            }
            else
            {
                ActiveTranslatedRow["Body"] = text;
            }
            HasChanges = true;

        }
        /// <summary>
        /// Looks up the document type by RecId to get its body and email variable lists, loads HTML
        /// variables for that RecId into DtHTMLVariables, and gives To and Bcc one shared
        /// suggestion list. bodyVariables is never cleared here. Calling again with another RecId,
        /// for example from TxtRecordId_Leave, keeps the earlier type's variables as well.
        /// </summary>
        private void BindVariables(int recId)
        {
            List<RadListDataItem> nameItems = new List<RadListDataItem>();
            string variables = string.Empty;
            string emailVariables = string.Empty;

            // Fallback load when LoadDataLists has not filled the table.
            if (ErpDocumentTypeDataTable == null)
            {
                ErpDocumentTypeDataTable = MDIMain.GetCachedDataTable("jalvoTraDocumentTypes", "SELECT * FROM [jalvoTraDocumentTypes] WITH (NOLOCK) ORDER BY RecId");
            }
            DataRow varrows = ErpDocumentTypeDataTable.Select("RecId=" + recId).FirstOrDefault();

            if (varrows != null)
            {
                variables = Helper.GetText(varrows, "BodyVariables");
                emailVariables = Helper.GetText(varrows, "EmailVariables");

            }
            emailVariables = GetUsersEmailList(emailVariables);

            DtHTMLVariables = MDIMain.GetDataTable(@"SELECT * FROM [PBXCommon].[dbo].[jalvoTraDocumentHTMLVariables] WITH(NOLOCK) 
                                                    WHERE [RecID] = @RecId",
                                                "@RecId",recId);

            AddEmail(nameItems, emailVariables);
            txtTo.AutoCompleteDataSource = nameItems;
            txtBcc.AutoCompleteDataSource = nameItems;
            AddVariables(variables);
        }

        /// <summary>
        /// Extends the type's email variables with the distinct logins of the company's employees
        /// whose Closed is null or in the future, plus the company's emails, joined by ";". It then
        /// appends each address from the document's EmailTo and EmailBcc that the string does not
        /// already contain.
        /// </summary>
        private string GetUsersEmailList(string emailVariables)
        {
            int CompanyId = loginResult.UserLogin.Company;
            string sql = " select distinct Y.login from ( ";
            sql += " select login from Employees with (nolock) where (Closed is null or Closed > getdate()) and  company = @company ";
            sql += "  union all ";
            sql += " select email login from CompanyEmails  with (nolock) where company = @company ) Y order by Y.login";
            DataTable dt = MDIMain.GetDataTable(sql, "@company", CompanyId);
            emailVariables += string.Join(";", dt.AsEnumerable().Select(x => x.Field<string>("login")).ToArray());
            if (emailVariables.StartsWith(";"))
                emailVariables = emailVariables.Substring(1);

            if (!DocumentRow.IsNull("EmailTo"))
            {
                foreach (string email in DocumentRow["EmailTo"].ToString().Split(';'))
                {
                    if (string.IsNullOrWhiteSpace(email))
                    {
                        continue;
                    }
                    // The check is a substring test on the joined string. AddEmail later drops
                    // case-insensitive duplicates.
                    if (!emailVariables.Contains(email.Trim()))
                        emailVariables += ";" + email.Trim();
                }
            }
            if (!DocumentRow.IsNull("EmailBcc"))
            {
                foreach (string email in DocumentRow["EmailBcc"].ToString().Split(';'))
                {
                    if (string.IsNullOrWhiteSpace(email))
                    {
                        continue;
                    }
                    if (!emailVariables.Contains(email.Trim()))
                        emailVariables += ";" + email.Trim();
                }
            }
            return emailVariables;
        }

        /// <summary>
        /// Splits on ";" and adds each name that is not already present, keeping first-seen order.
        /// Blank input adds nothing.
        /// </summary>
        private void AddVariables(string menuBtnText)
        {
            if (string.IsNullOrWhiteSpace(menuBtnText)) return;

            var variables = menuBtnText.Split(';');
            for (int i = 0; i < variables.Length; i++)
            {
                string variable = variables[i];
                if (!bodyVariables.Any(p => p == variable))
                {
                    bodyVariables.Add(variable);
                }
            }
        }

        /// <summary>
        /// Adds each non-blank address once, trimmed and compared without case. For example, "a@x;
        /// A@X;b@x" yields "a@x" and "b@x".
        /// </summary>
        private void AddEmail(List<RadListDataItem> items, string email)
        {
            var emails = email.Split(';');
            for (int i = 0; i < emails.Length; i++)
            {
                string mail = emails[i];
                if (string.IsNullOrWhiteSpace(mail))
                {
                    continue;
                }

                if (items.Where(e => e.Text.ToLower() == mail.Trim().ToLower()).Count() > 0){
                    continue;
                }
                items.Add(new RadListDataItem(mail.Trim()));
            }
        }
        private void SetLinkLabelFile(string documentName)
        {
            if (string.IsNullOrWhiteSpace(documentName))
                linkLabelAddFile.Text = EmptyLink;
            else
                linkLabelAddFile.Text = documentName;
        }
        /// <summary>
        /// The left join fills Document and AttachFileId with the attached file's name and id. When
        /// no document matches, the table is empty, which Load treats as a new document.
        /// </summary>
        DataTable GetDocumentDataTable()
        {
            string documentsLinkQuery = @"SELECT doc.*, AttFile.FileName Document, AttFile.Id AttachFileId FROM jalvoTraDocuments doc WITH (NOLOCK) 
                            LEFT JOIN jalvoTraAttachedFiles AttFile WITH (NOLOCK) ON AttFile.ID = doc.Document_ERPAttachedFileID  WHERE doc.Id = @documentId";

            return MDIMain.GetDataTable(documentsLinkQuery, "@documentId", SelectedRowId);
        }
        /// <summary>
        /// Reports changes from the base flag, from the HTML editor, or from any translation row
        /// that is not Unchanged. The setter touches only the base flag and the editor, so
        /// translation rows keep counting until their table is saved and replaced.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                bool hastranslationsChanges = false;
                if (ErpDocTranslationsDataTable != null)
                {
                    foreach (DataRow row in ErpDocTranslationsDataTable.Rows)
                    {
                        if (row.RowState != DataRowState.Unchanged)
                        {
                            hastranslationsChanges = true;
                            break;
                        }
                    }
                }
                return base.HasChanges || hastranslationsChanges || htmlEditor1.HasChanges;
            }
            set
            {
                base.HasChanges = value;
                htmlEditor1.HasChanges = value;
            }
        }
        /// <summary>
        /// The document is saved before the translations because SaveErpDocTranslations copies
        /// RecID from the saved DocumentRow. Windows showing jalvoTraDocuments are refreshed and
        /// the form closes either way.
        /// </summary>
        public override bool OnSave()
        {
            var saved = SaveERPDocument();
            if (saved)
            {
                SaveErpDocTranslations();
            }
            jalvoTra.RadMain.Instance.RefreshAllWindowsBySQLName("jalvoTraDocuments");
            Close();
            return saved;
        }
        /// <summary>
        /// Copies the document's RecID onto every translation row, so translations follow a RecId
        /// edited in the form. It then saves the table and keeps the returned one.
        /// </summary>
        void SaveErpDocTranslations()
        {
            if (ErpDocTranslationsDataTable != null)
            {
                foreach (DataRow row in ErpDocTranslationsDataTable.Rows)
                {
                    row["RecID"] = DocumentRow["RecID"];
                }
                ErpDocTranslationsDataTable = MDIMain.SaveDataTable(ErpDocTranslationsDataTable);
            }
        }

    }
}
