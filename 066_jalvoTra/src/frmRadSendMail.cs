/*
 * Collects a sender, recipients, subject, HTML body and attachments in a form and hands them to
 * Helper.ZalmenixData.SendQMail. On load it can swap in a second HTML editor, fills the
 * autocomplete lists of the four address boxes from company email addresses, and attaches any
 * preset FilesList. The addresses come from a static cache or from a background query. Attachments
 * added by dialog, drag-drop or FilesList go through Files, which keeps AttachmentList, dcFiles
 * and fileNameToFilePath in step with the tokens in txtFiles. Removing a token drops the matching
 * attachment. Send validates the fields, sends on the calling thread or on a background task,
 * optionally passes attachment paths to Helper.AddFile, and closes with OK.
 */
namespace jalvoTra
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Data;
    using Telerik.WinControls.UI;
    using Telerik.WinControls.UI.Markup;
    using WebOrderModel.WCFServiceClasses;

    public partial class frmRadSendMail : RadForm
    {
        /// <summary>
        /// Static, so it is shared by every instance of the form; together with CompaniesFilter it
        /// lets a later form for the same company list bind without querying again.
        /// </summary>
        private static DataTable DtEmailAddresses;
        /// <summary>
        /// Email-shaped pattern, matched case-insensitively through regex, that decides which query
        /// rows become autocomplete suggestions in BindEmailAddress.
        /// </summary>
        private static string pattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" +
      @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" +
      @"@[\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
        private Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
        /// <summary>
        /// Incremented once per attachment by GetNewItem to number the item it returns.
        /// </summary>
        private int Counter = 0;
        private WinHtmlEditor.HTMLEditor HTMLEditor = new WinHtmlEditor.HTMLEditor();

        private RadPanel rPnlMailInfo;
        private RadAutoCompleteBox txtCC;
        private RadAutoCompleteBox txtFiles;
        private RadAutoCompleteBox txtTo;
        private RadAutoCompleteBox txtFrom;
        private RadLabel radLabelSubject;
        private RadButton radButton1;
        private RadButton radButtonCc;
        private RadButton radButtonTo;
        private RadButton btnAddFile;
        private RadButton btnSend;
        private RadTextBoxControl txtSubject;
        private RadLabel radLabel1;
        private RadAutoCompleteBox txtBcc;
        private RadButton radButton2;
        private elbeLix.DevHtmlEditor MailMarkupEditor;

        private ErrorProvider _errorProvider = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keyed by token text such as "report.pdf (1.5 KB)"; it detects duplicate attachments and
        /// gives each token its file icon.
        /// </summary>
        private Dictionary<string, System.Drawing.Image> dcFiles = new Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Maps token text to the full path on disk, so that double-clicking a token can open the
        /// file.
        /// </summary>
        private Dictionary<string, string> fileNameToFilePath = new Dictionary<string, string>();

        /// <summary>
        /// Only the first element is used, as the record id for sending and for the signature
        /// lookup; the signature setters read it directly, so it must be assigned before them.
        /// </summary>
        public int[] RecordIds;

        public string programname;

        public string HtmlBody = "";

        private FlowLayoutPanel flpMarkup = new FlowLayoutPanel();

        /// <summary>
        /// Keys are regex patterns and values are replacements, applied to the body at send time by
        /// ReplaceParamater.
        /// </summary>
        public Dictionary<string, string> ReplaceParametersList = new Dictionary<string, string>();

        public EnumPrintFileType Filetype;

        //----------------------------------------------------------------------------------
        public bool UseNewHTMLEditor { get; set; }
        /// <summary>
        /// Reads and writes whichever editor UseNewHTMLEditor selects at the moment of the call;
        /// the setter first turns newlines into &lt;br/&gt;, so "a\r\nb" is stored as
        /// "a&lt;br/&gt;b".
        /// </summary>
        public string body
        {
            get
            {
                if (UseNewHTMLEditor)
                    return HTMLEditor.BodyHTML;
                else
                    return MailMarkupEditor.HtmlValue;
            }

            set
            {

                string newValue = ReplaceNewLineHtml(value);

                if (UseNewHTMLEditor)
                    HTMLEditor.BodyHTML = newValue;
                else
                    MailMarkupEditor.SetValue(newValue);
            }
        }
        /// <summary>
        /// Takes HTML as given with no newline conversion; the markup editor is also scrolled back
        /// to the top after the value is loaded.
        /// </summary>
        public string bodyHtml
        {
            set
            {
                if (UseNewHTMLEditor)
                {
                    HTMLEditor.BodyHTML = value;
                }
                else
                {
                    MailMarkupEditor.SetValue(value);
                    MailMarkupEditor.ScrollToStart();
                }
            }
        }


        /// <summary>
        /// Converts newlines, then wraps the text with a Task signature built from the first record
        /// id and the logged-in user's company, name, job title, phone and email address.
        /// </summary>
        public string bodyWithSignature
        {
            set
            {
                var val = Helper.GetEmailWithSignature(jalvoTra.Emails.SignatureType.Task, RecordIds.FirstOrDefault(),
                    ReplaceNewLineHtml(value), Helper.loginResult.UserLogin.Company,
                    Helper.loginResult.UserLogin.Name,
                    Helper.loginResult.UserLogin.Jobtitle, Helper.loginResult.UserLogin.Phone,
                    Helper.loginResult.UserLogin.EmailAddress);

                if (UseNewHTMLEditor)
                {
                    HTMLEditor.BodyHTML = val;
                }
                else
                {
                    MailMarkupEditor.SetValue(val);
                }
            }
        }

        /// <summary>
        /// Same as bodyWithSignature, except that the value is treated as HTML already and is not
        /// newline-converted.
        /// </summary>
        public string bodyHtmlWithSignature
        {
            set
            {
                var val = Helper.GetEmailWithSignature(jalvoTra.Emails.SignatureType.Task, RecordIds.FirstOrDefault(),
                    value, Helper.loginResult.UserLogin.Company,
                    Helper.loginResult.UserLogin.Name, Helper.loginResult.UserLogin.Jobtitle,
                    Helper.loginResult.UserLogin.Phone,
                    Helper.loginResult.UserLogin.EmailAddress);

                if (UseNewHTMLEditor)
                {
                    HTMLEditor.BodyHTML = val;
                }
                else
                {
                    MailMarkupEditor.SetValue(val);
                }
            }
        }

        /// <summary>
        /// Blank values are ignored, so an existing subject is kept rather than cleared.
        /// </summary>
        public string Subject
        {
            get
            {
                return txtSubject.Text;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    txtSubject.Text = value.Trim();
                }
            }
        }

        public string From
        {
            get
            {
                return txtFrom.Text.TrimEnd(';');
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    txtFrom.Text = value.Trim() + ";";
                }
            }
        }

        public string To
        {
            get
            {
                return txtTo.Text.TrimEnd(';');
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    txtTo.Text = value.Trim() + ";";
                }
            }
        }

        /// <summary>
        /// A blank value is stored as a lone ";", which the getter trims to an empty string, so
        /// validation skips CC.
        /// </summary>
        public string CC
        {
            get
            {
                return txtCC.Text.TrimEnd(';');
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    txtCC.Text = value.Trim() + ";";
                }
                else
                {
                    txtCC.Text = ";";
                }
            }
        }

        /// <summary>
        /// Same handling as CC: blank becomes ";" and reads back as empty.
        /// </summary>
        public string Bcc
        {
            get
            {
                return txtBcc.Text.TrimEnd(';');
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    txtBcc.Text = value.Trim() + ";";
                }
                else
                {
                    txtBcc.Text = ";";
                }
            }
        }

        /// <summary>
        /// Set to true by the constructor; when true, btnSend passes every attachment path to
        /// Helper.AddFile after sending.
        /// </summary>
        public bool AttachAttachmentsToTask { get; set; }
        /// <summary>
        /// Read once in the Load handler and attached through Files.
        /// </summary>
        public List<string> FilesList { get; set; }
        /// <summary>
        /// When greater than zero, it is added to the company filter for address suggestions and it
        /// replaces Helper.CurrentCompany as the company passed to SendQMail.
        /// </summary>
        public int Company = 0;

        public Action executeBeforeCreateJob { get; set; }

        /// <summary>
        /// Company list string that DtEmailAddresses was last loaded for; compared by exact string
        /// equality.
        /// </summary>
        private static string CompaniesFilter = null;

        /// <summary>
        /// When true, SendMail sends on the calling thread, so its exceptions reach the catch in
        /// btnSend_Click; otherwise it sends on a thread-pool task.
        /// </summary>
        internal bool PrintSync = false;

        /// <summary>
        /// Invoked after SendQMail returns; in background mode it runs on the thread-pool thread,
        /// not the UI thread.
        /// </summary>
        public Action ActionAfterMailSent = null;
        #region ctor and events
        //----------------------------------------------------------------------------------
        public frmRadSendMail()
        {
            this.InitializeComponent();
            // Keeps AttachmentList and dcFiles in step when the user removes an attachment token.
            this.txtFiles.Items.CollectionChanged += Items_CollectionChanged;
            txtFiles.TextBlockFormatting += this.txtFiles_TextBlockFormatting;
            // Token creation and formatting hooks work as a pair: CreateTextBlock supplies the
            // element type, and TextBlockFormatting sets its icon.
            txtFiles.CreateTextBlock += txtFiles_CreateTextBlock;
            this.MailMarkupEditor.SetDefaultFont(Helper.GetDefaultFont(Helper.loginResult.System.WLOperatorId));
            this.AttachAttachmentsToTask = true;

            // The markup editor is the default; the bool constructor overrides this after the
            // chained call.
            this.UseNewHTMLEditor = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent and the event hooks run
        /// before the flag is set.
        /// </summary>
        public frmRadSendMail(bool UseNewHTMLEditor) : this()
        {
            this.UseNewHTMLEditor = UseNewHTMLEditor;
        }
        //----------------------------------------------------------------------------------
        private void frmRadSendMail_Load(object sender, EventArgs e)
        {
            // The replacement editor is placed only here, so body values set before Load go into
            // the HTMLEditor instance, which is added to the form at this point.
            if (UseNewHTMLEditor)
            {
                this.CreateNewHTMLEditor();
            }

            // Runs before the files are attached; the address binding may finish later on a
            // background thread.
            this.LoadCompanyEmailAsync();
            if (this.FilesList != null)
            {
                Files(this.FilesList.ToArray());
            }
        }

        /// <summary>
        /// Copies the markup editor's anchor, size and location so the new editor takes over the
        /// same space, then hides the markup editor instead of removing it.
        /// </summary>
        private void CreateNewHTMLEditor()
        {
            this.HTMLEditor.Anchor = this.MailMarkupEditor.Anchor;
            this.HTMLEditor.Size = this.MailMarkupEditor.Size;
            this.HTMLEditor.Location = this.MailMarkupEditor.Location;
            this.MailMarkupEditor.Hide();
            this.Controls.Add(this.HTMLEditor);
        }
        //----------------------------------------------------------------------------------
        private void BindEmailAddress()
        {
            // Must run on the UI thread; it builds one suggestion list that all four address boxes
            // share.
            List<RadListDataItem> RdItems = new List<RadListDataItem>();

            bool FromCointained = false;

            var currFrom = this.From;
            // Rows that fail the regex are left out of the suggestions but still count when
            // checking whether the current sender is among them.
            foreach (DataRow rw in DtEmailAddresses.Rows)
            {
                var emailaddress = rw[0].ToString();

                if (regex.IsMatch(emailaddress))
                {
                    RdItems.Add(new RadListDataItem(emailaddress));
                }

                if (string.Compare(emailaddress, currFrom, true) == 0)
                {
                    FromCointained = true;
                }

            }
            // Adds the current sender to the list when the table does not contain it, so it stays
            // selectable.
            if (!FromCointained)
                RdItems.Add(new RadListDataItem(this.From));
            txtFrom.AutoCompleteDataSource = RdItems;
            txtCC.AutoCompleteDataSource = RdItems;
            txtBcc.AutoCompleteDataSource = RdItems;
            txtTo.AutoCompleteDataSource = RdItems;
        }
        //----------------------------------------------------------------------------------
        private string ReplaceNewLineHtml(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }
            else return text.Replace(Environment.NewLine, "<br/>");
        }
        #endregion
        #region Utility methods
        //----------------------------------------------------------------------------------
        private void LoadCompanyEmailAsync()
        {
            // Builds the company list: user company 3 and Company 7 give "3,7", and with Company 0
            // only "3" is used.
            var Companies = Helper.loginResult.UserLogin.Company.ToString();

            if (Company > 0)
            {
                Companies += $",{Company.ToString()}";
            }
            // The @companies marker is replaced as plain text with the comma list, so it ends up
            // inside IN (...).
            string strSQLCompanyEmails = @"
    SELECT DISTINCT EmailAddress 
      FROM (
      
        SELECT EmailAddress, Company
          FROM Employees (NOLOCK)
         WHERE Closed IS NULL
         UNION
        SELECT Email as EmailAddress, Company
          FROM CompanyEmails (NOLOCK)

           ) as r
     WHERE Company IN (@companies)
  ORDER BY EmailAddress";

            // An unchanged company string rebinds from the cached table at once; a new one queries
            // again. "3,3" differs from "3" as a string, so it triggers a new query even though
            // the rows are the same.
            if (CompaniesFilter == null || !CompaniesFilter.Equals(Companies))
            {
                Task.Run(() =>
                {
                    DtEmailAddresses = MDIMain.GetDataTable(strSQLCompanyEmails.Replace("@companies", Companies));
                    CompaniesFilter = Companies;
                    // The query runs on a thread-pool thread, so binding is marshalled back to the
                    // UI thread that owns the controls.
                    this.BeginInvoke(new MethodInvoker(BindEmailAddress));
                });
            }
            else
            {
                this.BindEmailAddress();
            }
        }

        //----------------------------------------------------------------------------------
        private void SendMail()
        {
            // The markup editor supplies HtmlEmailFormat here, not the HtmlValue returned by the
            // body getter.
            string localbody = UseNewHTMLEditor ? HTMLEditor.BodyHTML : MailMarkupEditor.HtmlEmailFormat;

            // Removes CRLF pairs; line breaks in the body are expected as <br/> tags by this
            // point.
            localbody = localbody.Replace("\r\n", "");

            if (this.ReplaceParametersList.Count > 0)
            {
                localbody = ReplaceParamater(localbody, this.ReplaceParametersList);
            }

            // Field values are copied into locals on the UI thread, so the background task does
            // not read the controls.
            var localsubject = this.Subject;
            var localFrom = this.From;
            var localTo = this.To;
            var localcc = this.CC;
            var localbcc = this.Bcc;
            // Company when it is positive, otherwise Helper.CurrentCompany; RecordIds null gives
            // record id 0.
            var localCompany = this.Company > 0 ? this.Company : Helper.CurrentCompany;
            var programnamestr = !string.IsNullOrWhiteSpace(programname) ? programname : string.Empty;
            var recordid = RecordIds != null ? RecordIds.FirstOrDefault() : 0;

            if (PrintSync)
            {
                // The first argument is localCompany, and the second is "ipoffice." followed by
                // programname, or just "ipoffice." when programname is blank.
                Helper.ZalmenixData.SendQMail(
                localCompany, $"ipoffice.{programnamestr}",
                recordid, localsubject,
                localbody, localFrom, localTo, localbcc, localcc, Helper.IsHtml(localbody),
                GetAttachmentNames(), GetAttachmentBytes());

                if (ActionAfterMailSent != null)
                    ActionAfterMailSent.Invoke();
            }
            else
            {
                // The form is closed by btnSend before this task finishes; a failure is shown
                // through Helper.ShowException, and ActionAfterMailSent is then not called.
                Task.Run(() =>
             {
                 try
                 {
                     Helper.ZalmenixData.SendQMail(
                localCompany, $"ipoffice.{programnamestr}",
                recordid, localsubject,
                localbody, localFrom, localTo, localbcc, localcc, Helper.IsHtml(localbody),
                GetAttachmentNames(), GetAttachmentBytes());

                     if (ActionAfterMailSent != null)
                     {
                         ActionAfterMailSent.Invoke();
                     }
                 }
                 catch (Exception ex)
                 {
                     Helper.ShowException(ex);
                 }
             });
            }
        }

        //----------------------------------------------------------------------------------
        private string ReplaceParamater(string MailBody, Dictionary<string, string> Parameters)
        {
            foreach (KeyValuePair<string, string> t in Parameters)
                MailBody = Regex.Replace(MailBody, t.Key, t.Value, RegexOptions.IgnoreCase);

            return MailBody;
        }

        //----------------------------------------------------------------------------------
        private bool ValidateFields()
        {
            if (_errorProvider == null)
            {
                _errorProvider = new ErrorProvider();
                _errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            _errorProvider.Clear();

            if (string.IsNullOrWhiteSpace(From))
            {
                txtFrom.NullText = Translations.Translation.GetTranslation("<Sender email address cannot be empty!>");
                _errorProvider.SetError(txtFrom, txtFrom.NullText);
            }
            else if (From.Split(';').Count() > 1)
            {
                txtFrom.NullText = Translations.Translation.GetTranslation("<Sender email address should be one!>");
                _errorProvider.SetError(txtFrom, txtFrom.NullText);
            }
            else if (!Helper.IsValidEmail(From.Split(';').ToArray()))
            {
                txtFrom.NullText = Translations.Translation.GetTranslation("<One or more invalid sender email addresses!>");
                _errorProvider.SetError(txtFrom, txtFrom.NullText);
            }
            else if (string.IsNullOrWhiteSpace(To))
            {
                txtTo.NullText = Translations.Translation.GetTranslation("<Reciever email address cannot be empty!>");
                _errorProvider.SetError(txtTo, txtTo.NullText);
            }
            else if (!Helper.IsValidEmail(To.Split(';').ToArray()))
            {
                txtTo.NullText = Translations.Translation.GetTranslation("<One or more invalid reciever email addresses!>");
                _errorProvider.SetError(txtTo, txtTo.NullText);
            }
            else if (!string.IsNullOrWhiteSpace(CC) && !Helper.IsValidEmail(CC.Split(';').ToArray()))
            {
                // CC and Bcc are checked only when they are non-blank; an empty CC reads as ""
                // because of the CC setter.
                txtCC.NullText = Translations.Translation.GetTranslation("<One or more invalid cc email addresses!>");
                _errorProvider.SetError(txtCC, txtCC.NullText);
            }
            else if (!string.IsNullOrWhiteSpace(Bcc) && !Helper.IsValidEmail(Bcc.Split(';').ToArray()))
            {
                txtBcc.NullText = Translations.Translation.GetTranslation("<One or more invalid bcc email addresses!>");
                _errorProvider.SetError(txtBcc, txtBcc.NullText);
            }
            else
            {
                _errorProvider.Clear();
                _errorProvider = null;
                return true;
            }
            return false;
        }

        //----------------------------------------------------------------------------------
        private void AddAttachmentFilesToTask()
        {
            // Runs right after SendMail returns; in background mode the send may still be in
            // progress.
            foreach (var file in AttachmentList)
            {
                Helper.AddFile(file.FullPath);
            }
        }

        /// <summary>
        /// The attachments actually sent; names and bytes are both projected from this list in
        /// order, so entry i in each array refers to the same file.
        /// </summary>
        List<Classes.AttachmentParameter> AttachmentList = new List<Classes.AttachmentParameter>();
        //----------------------------------------------------------------------------------
        private string[] GetAttachmentNames()
        {
            string[] attachmentNames = AttachmentList.Select(y => y.FileName).ToArray();

            return attachmentNames;
        }

        //----------------------------------------------------------------------------------
        private byte[][] GetAttachmentBytes()
        {
            // FileContent is cast to byte[] for each entry; the list holds the bytes read in
            // Files.
            byte[][] attachmentBytes = AttachmentList.Select(y => (byte[])y.FileContent).ToArray();

            return attachmentBytes;
        }

        //----------------------------------------------------------------------------------
        private string[] GetNewItem(string fullPath, string AttachmentName, byte[] Attachment)
        {
            // Records the display name, contents and full path, then returns the next counter
            // value and the name.
            AttachmentList.Add(new Classes.AttachmentParameter() { FileName = AttachmentName, FileContent = Attachment, FullPath = fullPath });
            return new string[] { (Counter++).ToString(), (AttachmentName) };
        }

        private void frmRadSendMail_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close that reports no reason is cancelled; closes with any other reason go ahead.
            if (e.CloseReason == CloseReason.None) e.Cancel = true;
        }
        #endregion
        #region TxtFiles for Attachment
        //----------------------------------------------------------------------------------
        private void Files(string[] Files)
        {

            // A null array, such as from a cancelled dialog, is ignored.
            if (Files == null) return;

            txtFiles.AcceptsTab = true;

            foreach (string f in Files)
            {
                if (string.IsNullOrWhiteSpace(f))
                {
                    continue;
                }

                // Locked files are reported and skipped, so the read below is not attempted on
                // them.
                if (f.IsFileLocked())
                {
                    RadMessageBox.Show(this, Translations.Translation.GetTranslation("File is already locked by another process:") + Environment.NewLine + f,
                        this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else if (Classes.AttachmentParameter.IsMaxFileSizeExceeding(10, f))
                {
                    // Files over the 10 MB limit are reported and skipped.
                    Classes.AttachmentParameter.ShowMsgFileSizeExceeding(f, $"10MB", this);
                }
                else
                {
                    // Token text is the file name plus its formatted size, for example "report.pdf
                    // (1.5 KB)".
                    string FileName = Path.GetFileName(f) + " (" + HowManyBytes(f) + ")";

                    // The same name and size counts as already attached, even when the file comes
                    // from a different folder.
                    if (dcFiles.ContainsKey(FileName)) continue;

                    // The whole file is read into memory now, so later changes on disk do not
                    // affect what is sent.
                    GetNewItem(f, Path.GetFileName(f), File.ReadAllBytes(f));
                    // dcFiles is filled before the text is appended, because appending creates the
                    // token and fires TextBlockFormatting, which looks the icon up here.
                    dcFiles.Add(FileName,
                        IconFromFilePath(f, new Size(16, 16)));
                    txtFiles.Text += FileName + ";";

                    // The first path seen for a token text is kept; later entries with the same
                    // text are skipped by the dcFiles check above anyway.
                    if (!fileNameToFilePath.ContainsKey(FileName))
                    {
                        fileNameToFilePath[FileName] = f;
                    }
                }
            }
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the unit reaches GB. Example: 1,572,864
        /// bytes gives 1536 KB, then 1.5 MB, shown as "1.5 MB". A missing file shows "0 B".
        /// </summary>
        string HowManyBytes(string filename)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = 0;
            if (File.Exists(filename))
            {
                len = new FileInfo(filename).Length;
            }
            int order = 0;
            while (len >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                len = len / 1024;
            }

            return String.Format("{0:0.##} {1}", len, sizes[order]);
        }

        /// <summary>
        /// Must format exactly like the path overload, because Items_CollectionChanged rebuilds
        /// token text from stored bytes and compares it with what Files produced. Null content
        /// gives "0 B".
        /// </summary>
        string HowManyBytes(byte[] filecontent)
        {
            double len = 0;
            try
            {
                string[] sizes = { "B", "KB", "MB", "GB" };

                if (filecontent != null)
                {
                    len = filecontent.Length;
                }

                int order = 0;
                while (len >= 1024 && order + 1 < sizes.Length)
                {
                    order++;
                    len = len / 1024;
                }

                return String.Format("{0:0.##} {1}", len, sizes[order]);
            }
            catch
            {
                return "0 B";
            }
        }

        /// <summary>
        /// Returns the shell icon scaled to size, or null when the file is missing or extraction
        /// fails.
        /// </summary>
        public System.Drawing.Image IconFromFilePath(string filePath, System.Drawing.Size size)
        {
            System.Drawing.Image result = null;
            try
            {
                if (File.Exists(filePath))
                {
                    System.Drawing.Icon fileIcon = System.Drawing.Icon.ExtractAssociatedIcon(filePath);
                    result = new Bitmap(fileIcon.ToBitmap(), size);
                }
            }
            catch
            { /* ignore */
            }

            return result;
        }

        //----------------------------------------------------------------------------------
        public void SetReadOnlyMailInputs(bool senderIsReadOnly, bool recieverIsReadOnly, bool ccIsReadOnly, bool bccIsReadOnly)
        {
            // Each flag applies to one box only; the files box is not affected.
            this.txtFrom.IsReadOnly = senderIsReadOnly;
            this.txtTo.IsReadOnly = recieverIsReadOnly;
            this.txtCC.IsReadOnly = ccIsReadOnly;
            this.txtBcc.IsReadOnly = bccIsReadOnly;
        }
        #endregion
        #region TxtFiles events
        //----------------------------------------------------------------------------------
        private void txtFiles_DoubleClick(object sender, EventArgs e)
        {
            // Token text is compared with the selected text minus semicolons, and the matching
            // path is opened with the shell's default handler.
            foreach (RadTokenizedTextItem item in txtFiles.Items)
            {
                if (item.Text == txtFiles.SelectedText.Replace(";", ""))
                {
                    System.Diagnostics.Process.Start(this.fileNameToFilePath[item.Text]);
                }
            }
        }
        #endregion

        //Finally Send Mail
        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation messages stay on the form, which stays open.
                if (!this.ValidateFields())
                {
                    return;
                }
                // Restored in finally, whether sending throws or not.
                this.Cursor = Cursors.WaitCursor;
                SendMail();
                if (AttachAttachmentsToTask)
                {
                    AddAttachmentFilesToTask();
                }

                // Reached only if SendMail did not throw; in background mode that just means the
                // task started.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only custom blocks whose text is a known attachment get an icon; typed text or other
        /// tokens are left as they are.
        /// </summary>
        private void txtFiles_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            TokenizedBlockWithStatusBullet textblock = e.TextBlock as TokenizedBlockWithStatusBullet;
            if (textblock == null || !dcFiles.ContainsKey(e.TextBlock.Text))
            {
            }
            else
                textblock.FileImage = dcFiles[e.TextBlock.Text];
        }

        private void txtFiles_CreateTextBlock(object sender, CreateTextBlockEventArgs e)
        {
            // Swaps the default token element for TokenizedBlockWithStatusBullet so that the
            // formatting handler has a FileImage to set.
            if (e.TextBlock is TokenizedTextBlockElement)
            {
                e.TextBlock = new TokenizedBlockWithStatusBullet();
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Handles removals only; the removed token's text is matched against each
                // attachment, and only the first match is removed from AttachmentList and dcFiles.
                string delItem = ((dynamic)e.NewItems[0]).Text;

                for (int i = 0; i < AttachmentList.Count; i++)
                {
                    Classes.AttachmentParameter att = AttachmentList[i];
                    // Token text carries a size suffix, so attachments are matched by file name
                    // plus formatted size.
                    if (delItem == att.FileName + " (" + HowManyBytes((byte[])att.FileContent) + ")")
                    {
                        AttachmentList.Remove(att);
                        // fileNameToFilePath keeps its entry, so re-adding the same file reuses
                        // the stored path.
                        dcFiles.Remove(dcFiles.Where(p => p.Key == delItem).Select(p => p.Key).First());
                        break;
                    }
                }
            }
        }

        private void frmRadSendMail_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Copy is offered only when the first dropped path is an existing file; a folder
                // fails File.Exists, and any error leaves the effect unchanged.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] dropped = (string[])e.Data.GetData(DataFormats.FileDrop);

                    if (!File.Exists(dropped[0]))
                    {
                        return;
                    }

                    e.Effect = DragDropEffects.Copy;
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }

        private void frmRadSendMail_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped paths go through the same checks as dialog selections in Files.
            string[] dropped = (string[])e.Data.GetData(DataFormats.FileDrop);
            Files(dropped);
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            // The selected paths go straight to Files, which ignores a null result.
            var selectedFiles = Helper.OpenFileDialogMulti(Translations.Translation.GetTranslation("Attach Files"), "All Files (*.*)|*.*");
            Files(selectedFiles);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components before the base form disposes its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
