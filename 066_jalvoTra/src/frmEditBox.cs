/*
 * Shows a modal HTML text editor that callers open through the static EditText overloads. Those
 * overloads copy the caller's values into private fields, show the form, and write the edited
 * HTML, the recipient and the e-mail flag back through ref parameters only when the dialog ends
 * with OK. OK records each edit in two static lists that every instance shares, keyed by the HTML
 * the editor started with. The e-mail button uses those lists to find the comment tied to a text.
 * Every close path goes through CloseWindow, and the closeByBtnclick flag stops FormClosing from
 * prompting a second time.
 */
using Telerik.WinControls.UI;
using jalvoTra.DocumentGenerator;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.IO;
using DocumentHelper;

namespace jalvoTra
{
    public class frmEditBox : RadForm
    {
        private string subject;
        private string toemail;
        private string fromemail;
        private bool isreadonly;
        public int Company;
        private RadPanel panel1;
        private RadButton btnCancel;
        private RadButton btnOk;
        private elbeLix.DevHtmlEditor radHtmlEditor1;
        private RadDropDownList cmbDepartment;
        private RadDropDownList cmbTaskMailDefaults;
        private RadLabel lblDepartment;
        private RadLabel lblStandardText;
        private RadButton btnInsertText1;
        private RadButton btnEmail;
        private RadButton btnPDF;
        /// <summary>
        /// Record id of the row being edited; -1 means no record. It is passed to the signature
        /// helper, to the mail form as RecordIds and to the PDF export, and a PDF is attached only
        /// when it is above 0.
        /// </summary>
        private int selectedrowid = -1;
        private string programname = null;
        private string htmltext = null;
        private string htmlComment = null;
        private string tasktDescription = null;
        /// <summary>
        /// When true, the incoming text is kept as htmlComment and the editor starts empty; OK then
        /// appends a new history entry under parentTaskItemID.
        /// </summary>
        private bool isNewText = false;
        public bool bEmailSend = false;
        private string parentTaskItemID = null;
        private string parentComment = null;
        /// <summary>
        /// Set by OK, Cancel and a sent e-mail before the form closes, so FormClosing skips the
        /// save prompt; it is reset to false afterwards.
        /// </summary>
        private bool closeByBtnclick = false;
        /// <summary>
        /// Set only by the editor's TextChanged handler; it decides whether CloseWindow asks to
        /// save.
        /// </summary>
        private bool HasChanges = false;
        private System.ComponentModel.IContainer components = null;

        public frmEditBox()
        {
            InitializeComponent();
            this.KeyPreview = true;
        }

        /// <summary>
        /// Escape is intercepted only while the form is maximized; in a normal window it gets the
        /// base form's handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && WindowState == FormWindowState.Maximized)
            {
                btnCancel_Click(null, null);

                return true;
            };
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A close that no button started, such as the title-bar close box, runs the save prompt,
        /// and a false result cancels the close. The flag is cleared in both branches, so the next
        /// close attempt is judged afresh.
        /// </summary>
        private void frmEditBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closeByBtnclick)
            {
                bool result = CloseWindow(sender, e);
                e.Cancel = !result;
                closeByBtnclick = false;
            }
            else
            {
                closeByBtnclick = false;
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance in the process. Each entry holds (current
        /// HTML, task item id, previous comment), and entries are found by exact string equality
        /// with the HTML a dialog was opened with.
        /// </summary>
        public static List<(
                string HtmlValue,
                string TaskInformationID,
                string PrevHtmlComment)> taskInformationDetails = new List<(string, string, string)>();

        /// <summary>
        /// Shared history of (current HTML, parent comment) pairs, matched the same way as
        /// taskInformationDetails.
        /// </summary>
        public static List<(
            string HtmlValue,
            string PrevHtmlComment)> parentComments = new List<(string, string)>();
        
        /// <summary>
        /// Writes the editor content into the static histories and into htmltext, then closes the
        /// dialog by setting DialogResult.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            closeByBtnclick = true;

            // Only an editable existing text updates history, replacing entries that still hold
            // the original htmltext with the edited HTML.
            if (!isreadonly && !isNewText)
            {
                if (!string.IsNullOrWhiteSpace(parentComment))
                {
                    // Matching entries are replaced in place. If any entry does not match, a
                    // further (new HTML, parentComment) pair is appended after the loop. When
                    // every entry matches, nothing is appended.
                    if (Enumerable.Any(parentComments))
                    {
                        (string HtmlValue, string PrevHtmlComment) PreviousText = ("", "");
                        // Example: the list is [(A,P),(B,Q)], htmltext is A, parentComment is P
                        // and the editor holds X. Entry 0 becomes (X,P), and entry 1 sets
                        // PreviousText to (X,P), which is appended, giving [(X,P),(B,Q),(X,P)].
                        for (int i = 0; i < Enumerable.Count(parentComments) ; i++)
                        {
                            if (parentComments[i].HtmlValue == htmltext && parentComments[i].PrevHtmlComment == parentComment)
                            {
                                (string HtmlValue, string PrevHtmlComment) NewText = (radHtmlEditor1.HtmlValue, parentComments[i].PrevHtmlComment);
                                parentComments[i] = NewText;
                            }
                            else
                            {
                                PreviousText = (radHtmlEditor1.HtmlValue, parentComment);
                            }
                        }
                        if (!string.IsNullOrEmpty(PreviousText.PrevHtmlComment))
                        {
                            parentComments.Add((PreviousText));
                        }
                    }
                    else
                    {
                        (string HtmlValue, string PrevHtmlComment) commentHistory = (radHtmlEditor1.HtmlValue, parentComment);
                        parentComments.Add((commentHistory));
                    }
                }

                else
                {
                    // Without a parent comment, only taskInformationDetails is updated; each
                    // matching entry keeps its id and previous comment.
                    for (int i = 0; i < Enumerable.Count(taskInformationDetails); i++)
                    {
                        if (taskInformationDetails[i].HtmlValue == htmltext)
                        {
                            (string HtmlValue, string TaskInformationID, string PrevHtmlComment) NewText = (radHtmlEditor1.HtmlValue, taskInformationDetails[i].TaskInformationID, taskInformationDetails[i].PrevHtmlComment);
                            taskInformationDetails[i] = NewText;
                        }
                    }

                }

                // Runs in both branches. After the else branch, matched entries already hold the
                // editor HTML, so this pass leaves their values the same.
                for (int i = 0; i < Enumerable.Count(taskInformationDetails); i++)
                {

                    if (taskInformationDetails[i].HtmlValue == htmltext)
                    {
                        (string HtmlValue, string TaskInformationID, string PrevHtmlComment) NewText = (radHtmlEditor1.HtmlValue, taskInformationDetails[i].TaskInformationID, taskInformationDetails[i].PrevHtmlComment);
                        taskInformationDetails[i] = NewText;
                    }
                }
            }

            if (!isreadonly)
            {
                // EditText reads htmltext back after ShowDialog returns OK.
                htmltext = radHtmlEditor1.HtmlValue;
                // A new text under a parent task gets a fresh entry linking the new HTML to that
                // id and to the comment passed in as text.
                if(!string.IsNullOrWhiteSpace(parentTaskItemID) && isNewText)
                {
                    (string HtmlValue, string TaskInformationID, string PrevHtmlComment) NewText = (radHtmlEditor1.HtmlValue, parentTaskItemID, htmlComment);
                    taskInformationDetails.Add((NewText));
                }
                // Setting DialogResult closes the modal form; FormClosing then sees
                // closeByBtnclick set and does not prompt.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A read-only form closes as Cancel, so EditText returns false and the caller's
                // text is not overwritten with the editor content.
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// CloseWindow's DialogResult decides the outcome: None keeps the form open, while Cancel
        /// or OK lets it close.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            closeByBtnclick = true;
            CloseWindow(sender, e);
        }

        /// <summary>
        /// Returns true when the form may close. It prompts only if the text changed, the form is
        /// editable and OK is enabled. Yes saves through btnOK_Click, No closes as Cancel, and
        /// Cancel sets None and clears closeByBtnclick so a later close prompts again.
        /// </summary>
        private bool CloseWindow(object sender, EventArgs e)
        {
            if (HasChanges && !isreadonly && btnOk.Enabled)
            {
                // The third button, Cancel, is the default, so pressing Enter on the prompt keeps
                // the editor open.
                DialogResult dialogResult = RadMessageBox.Show(Translations.Translation.GetTranslation("Do you want to save changes?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question, MessageBoxDefaultButton.Button3);
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        btnOK_Click(sender, e);

                        return true;
                    case DialogResult.No:
                        DialogResult = DialogResult.Cancel;

                        return true;
                    case DialogResult.Cancel:
                    default:
                        DialogResult = DialogResult.None;
                        closeByBtnclick = false;
                        return false;
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
        }

        /// <summary>
        /// Plain-text overload: company 0 so Load skips the company e-mail lookup, editable, not a
        /// new text, no e-mail context, and row -1.
        /// </summary>
        public static bool EditText(
            string caption,
            ref string text,
            Icon icon = null,
            bool maximized = false,
            IWin32Window owner = null)
        {
            bool emailsend = false;
            string e = string.Empty;
            return EditText(0, null, ref e, null, caption, false,
                ref text, false, null, null, null, ref emailsend, -1, null, icon, maximized, owner);
        }
        public static bool EditText(
    int company,
            string subject,
            ref string toemail,
            string fromemail,
            string caption,
            bool isreadonly,
            ref string text,
            bool isNewText,
            string tasktDescription,
            string taskItemID,
    string parentComment,
            ref bool bemailsend,
            int selectedRowId = -1,
            string programmname = null,
            Icon icon = null,
            bool maximized = false,
            IWin32Window owner = null)
        {
            // Plain text is turned into HTML by replacing each newline with <br/>, for example "a"
            // + NewLine + "b" becomes "a<br/>b". Because text is ref, the caller sees this
            // conversion even when the dialog is cancelled.
            if (!Helper.IsHtml(text))
            {
                text = text.Replace(Environment.NewLine, "<br/>");
            }
            frmEditBox frm = new frmEditBox()
            {
                isNewText = isNewText,
                parentComment = parentComment,
                parentTaskItemID = taskItemID,
                tasktDescription = tasktDescription
            };
            // A new text opens an empty editor, and the incoming text becomes htmlComment, which
            // the e-mail body quotes under the separator.
            frm.htmltext = isNewText ? string.Empty : text;
            frm.htmlComment = isNewText ? text : string.Empty;          
            frm.Text = caption;
            frm.subject = subject;
            frm.Company = company;
            frm.toemail = toemail;
            frm.fromemail = fromemail;
            frm.isreadonly = isreadonly;
            frm.selectedrowid = selectedRowId;
            frm.programname = programmname;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.WindowState = maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            frm.Icon = icon != null ? icon : frm.Icon;
            // Read-only dialogs hide OK and relabel Cancel as Close.
            frm.btnOk.Visible = !isreadonly;
            frm.btnCancel.Text = !isreadonly ? "Cancel" : "Close";
            TranslationsWinForm.FormTranslations.TranslateForm(frm);
            // Only an OK result copies values back. A sent e-mail also ends with OK, so the
            // changed recipient and bEmailSend reach the caller.
            if (frm.ShowDialog(owner) == DialogResult.OK)
            {
                toemail = frm.toemail;
                bemailsend = frm.bEmailSend;
                text = frm.htmltext;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Builds an e-mail from the editor content, opens the mail form, and closes this dialog as
        /// OK if the mail form returns OK.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            var frmEmailer = new frmRadSendMail();
            var sBody = "";
            // The <html> wrapper is stripped. An empty wrapper or blank editor text leaves the
            // body empty before the signature is added.
            if (radHtmlEditor1.HtmlValue != null && !radHtmlEditor1.HtmlValue.Trim().Equals("<html></html>"))
            {
                sBody = radHtmlEditor1.HtmlValue.Replace("<html>", "").Replace("</html>", "");
            }
            if (String.IsNullOrWhiteSpace(this.radHtmlEditor1.Text))
            {
                sBody = "";
            }

            string body = Helper.GetEmailWithSignature(Emails.SignatureType.Task, selectedrowid, sBody);

            // Looks up the comment tied to the original htmltext. Later matches overwrite earlier
            // ones, and parentComments is scanned last, so its match wins.
            foreach (var taskInformation in taskInformationDetails)
            {
                if (taskInformation.HtmlValue == htmltext)
                {
                    htmlComment = taskInformation.PrevHtmlComment;
                }
            }

            foreach(var parentComment in parentComments)
            {
                if(parentComment.HtmlValue == htmltext)
                {
                    htmlComment = parentComment.PrevHtmlComment;
                }
            }

                // Quoted part priority: task description, then parent comment, then htmlComment;
                // the separator line divides the new text from the quoted part.
                var mailTextSeperator = "-------------";
            if (!string.IsNullOrWhiteSpace(tasktDescription))
            {
                if (!Helper.IsHtml(tasktDescription))
                {
                    tasktDescription = tasktDescription.Replace(Environment.NewLine, "<br>");
                }
                frmEmailer.bodyHtml = body + "<br>" + mailTextSeperator + "<br>" + tasktDescription + "<br>";
            }

            else if(!string.IsNullOrWhiteSpace(parentComment))
            {
                frmEmailer.bodyHtml = body + "<br>" + mailTextSeperator + "<br>" + parentComment;
            }
            else if (string.IsNullOrWhiteSpace(htmlComment))
            {
                frmEmailer.bodyHtml = body;
            }
            else
            {
                frmEmailer.bodyHtml = body + "<br>" + mailTextSeperator + "<br>" + htmlComment;
            }
            frmEmailer.Company = Company;
            frmEmailer.From = fromemail;

            frmEmailer.Subject = subject;
            frmEmailer.To = this.toemail;
            frmEmailer.RecordIds = new int[] { selectedrowid };
            frmEmailer.programname = programname;
            if (!string.IsNullOrWhiteSpace(fromemail))
            {
                // With more than one ';'-separated sender, CC gets fromemail with the first
                // address removed; for example "first;second" gives ";second".
                var splitBackups = fromemail.Split(';').ToArray();
                if (splitBackups.Count() > 1)
                {
                    frmEmailer.CC = this.fromemail.Replace(splitBackups[0], "");
                }
            }

            // A sent mail puts the final body into the editor and htmltext and closes the form as
            // OK. This path does not update the static histories.
            if (frmEmailer.ShowDialog(RadMain.Instance) == DialogResult.OK)
            {
                radHtmlEditor1.SetValue(frmEmailer.body);
                htmltext = radHtmlEditor1.HtmlValue;
                bEmailSend = true;
                toemail = frmEmailer.To;
                closeByBtnclick = true;
                DialogResult = DialogResult.OK;
            }

        }

        /// <summary>
        /// Fills the recipient, font, initial text, button states and department list before the
        /// form is shown.
        /// </summary>
        private void frmEditBox_Load(object sender, EventArgs e)
        {
            // If a company is set and no recipient was passed in, the company's stored e-mail
            // becomes the recipient.
            if (Company > 0 && String.IsNullOrWhiteSpace(this.toemail))
            {
                toemail = MDIMain.ExecuteScalar("Select isnull(Email,'') from companies with (nolock) where Id = @CompanyID", "@CompanyID", Company).ToString();
            }

            radHtmlEditor1.SetDefaultFont(Helper.GetDefaultFont(Helper.loginResult.System.WLOperatorId));

            // A new text has an empty htmltext, so the editor stays blank.
            if (!string.IsNullOrWhiteSpace(htmltext))
            {
                radHtmlEditor1.SetValue(htmltext);
            }

            // Subscribing after the initial SetValue keeps that load from setting HasChanges.
            radHtmlEditor1.KeyDownClicked += radHtmlEditor1_KeyDownClicked;
            radHtmlEditor1.TextChanged += radHtmlEditor1_TextChanged;

            radHtmlEditor1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // A read-only login disables OK, which also makes CloseWindow skip the save prompt.
            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
            {
                btnEmail.Enabled = false;
                btnOk.Enabled = false;
            }

            btnPDF.Visible = false;

            // The PDF button appears only when a document can be created for the same record id
            // that btnPDF_Click prints with.
            var document = DocumentCommon.CreateDocumentFromRecId(85);
            if (document != null) btnPDF.Visible = true;

            int department = (int)MDIMain.ExecuteScalar("SELECT ISNULL(DepartmentID,0) FROM [Employees] (NOLOCK) where ID=@EmployeeID", "@EmployeeID",
                Helper.loginResult.UserLogin.ID);

            var dtd = MDIMain.GetDataTable("SELECT Name,ID FROM [Departments] (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

            // The members are set before DataSource so the binding uses Name and ID. Binding can
            // move the selection, which runs cmbDepartment_SelectedIndexChanged and loads the
            // standard texts.
            cmbDepartment.DisplayMember = "Name";
            cmbDepartment.ValueMember = "ID";

            cmbDepartment.DataSource = dtd;

            if (department > 0)
            {
                cmbDepartment.SelectedValue = department;
            }
            else
            {
                cmbDepartment.SelectedIndex = 0;
            }

        }
        private void radHtmlEditor1_TextChanged()
        {
            HasChanges = true;
        }

        /// <summary>
        /// Ctrl+S behaves like OK while the OK button is enabled; a null argument is ignored.
        /// </summary>
        private void radHtmlEditor1_KeyDownClicked(PreviewKeyDownEventArgs e)
        {
            if (e == null) { }
            else if (e.KeyCode == Keys.S && (e.Modifiers & Keys.Control) == Keys.Control && btnOk.Enabled)
            {
                btnOK_Click(null, null);
            }
        }

        #region Beräkna och skapa en ny bild med den nya storleken och konstaterar eventuella eventuell memory problem
        /// <summary>
        /// Recursively shrinks embedded base64 images to 90% of their width and height, re-encodes
        /// them as JPEG and substitutes them in the HTML until it is at most 65535 characters, then
        /// loads the result. For example, 1000x800 becomes 900x720.
        /// </summary>
        private void DownScaleImage(string html)
        {
            if (html.Length > 65535)
            {
                List<string> base64textList = new List<string>();
                string base64text = "";
                string newhtml = "";

                var result = html.Split('<').Where(x => x.Contains("img src="));

                foreach (var resultString in result)
                {
                    // Single() throws unless exactly one quote-delimited piece contains "base64";
                    // the part after its last comma is taken as the payload.
                    var ourString = resultString.Split('"').Where(x => x.Contains("base64")).Single().Split(',').Last();
                    // A piece without a comma still contains "base64" and is skipped, so only
                    // extracted payloads are decoded.
                    if(!ourString.Contains("base64"))
                    {
                        base64textList.Add(ourString);
                    }
                    
                }

                foreach (var base64str in base64textList)
                {
                    byte[] imageBytes = Convert.FromBase64String(base64str);
                    MemoryStream ms = new MemoryStream(imageBytes);
                    System.Drawing.Image image = System.Drawing.Image.FromStream(ms);

                    MemoryStream m = new MemoryStream();

                    var width = image.Width;
                    var height = image.Height;

                    double newWidth = width * 0.9;
                    double newHeight = height * 0.9;

                    // Konverterar ursprungliga bilden
                    System.Drawing.Bitmap bmp1 = new System.Drawing.Bitmap(image);

                    // Skapar en ny nedskalad bild
                    System.Drawing.Bitmap bmpScale = new System.Drawing.Bitmap((int)newWidth, (int)newHeight);
                    Graphics graph = Graphics.FromImage(bmpScale);

                    // Interpolation mode
                    graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    // Rita om den första originalbilden till denna nya "bmpScale" som en nedskalning av orginalbilden 
                    graph.DrawImage(image, 0, 0, (int)newWidth, (int)newHeight);
                    graph.Dispose();

                    // spara den nya "bmpScale" i variabeln "image2"
                    System.Drawing.Image image2 = bmpScale;

                    // spara den nya "bmpScale" i en memory stream som jpeg
                    image2.Save(m, System.Drawing.Imaging.ImageFormat.Jpeg);

                    //konvertera bmpScale till en sträng av bytes
                    byte[] imageBytes2 = m.ToArray();

                    //konvertera bmpScale bytes sträng till en base64 sträng
                    String base64String2 = Convert.ToBase64String(imageBytes2);

                    // Sätt den nya skalningen som den nya rich text box bildtexten
                    base64text = base64String2;

                    newhtml = html.Replace(base64str, base64String2);

                }

                // Each further pass scales again, to about 81% of the original area after two
                // passes.
                if (newhtml.Length > 65535)
                {
                    DownScaleImage(newhtml);
                }
                else
                {
                    radHtmlEditor1.SetValue(newhtml);
                }
            }

        }
        #endregion

        /// <summary>
        /// Same company e-mail lookup as Load, but it overwrites any recipient unconditionally.
        /// </summary>
        private void LoadEmail()
        {
            toemail = MDIMain.ExecuteScalar("Select isnull(Email,'') from companies with (nolock) where Id = @CompanyID", "@CompanyID", Company).ToString();
        }

        /// <summary>
        /// Appends the selected standard text from the bound DataTable to the editor.
        /// </summary>
        private void btnInsertText1_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbTaskMailDefaults.SelectedValue == null)
                {
                    return;
                }
                // If the editor's plain text is blank, its markup is discarded, so empty
                // formatting is not kept ahead of the inserted text.
                var currentText = string.IsNullOrWhiteSpace(radHtmlEditor1.GetPlainText()) ? "" : radHtmlEditor1.HtmlValue;
                // Takes the MailText of the row whose ID matches the selection. First() throws if
                // none matches, and the catch below swallows it.
                var mailText = ((DataTable)cmbTaskMailDefaults.DataSource).Select("ID = " + cmbTaskMailDefaults.SelectedValue.ToString()).First()["MailText"].ToString();

                bool isTextEmpty = string.IsNullOrWhiteSpace(currentText);

                string newText = string.Empty;

                currentText = currentText + "<br/>";

                // Plain standard text gets a font-styled body tag and <br/> line breaks. HTML
                // standard text inserted into an empty editor drops the leading <br/>.
                if (!Helper.IsHtml(mailText))
                {
                    mailText = "<body style='font-size: 10pt; font-family: Microsoft Sans Serif'>" +  mailText.Replace(Environment.NewLine, "<br/>");
                }
                else if (isTextEmpty)
                {
                    currentText = "";    
                }

                newText = currentText + mailText;
                radHtmlEditor1.SetValue(newText);

                // Only an empty editor with HTML standard text gets here; the caret moves to the
                // start and a line break is inserted there.
                if (string.IsNullOrWhiteSpace(currentText))
                {
                    radHtmlEditor1.ScrollToStart();
                    //Kontrollerar om textvärdet är tom, i det fallet så kommer jag applicera en linje brytning.
                    radHtmlEditor1.InsertLineBreak();

                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the standard-text box and reloads it with the texts of the selected department
        /// for the current operator.
        /// </summary>
        private void cmbDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbTaskMailDefaults.Text = "";
            var dtd = MDIMain.GetDataTable("SELECT ID,MailSubject, MailText FROM [TaskMailDefaults] WITH (NOLOCK) WHERE DepartmentID = CAST(@DepartmentID AS INT) AND WLOperatorID = @WLOperatorID ORDER BY MailSubject", "@DepartmentID", "@WLOperatorID",
                cmbDepartment.SelectedValue, Helper.loginResult.System.WLOperatorId);
            cmbTaskMailDefaults.DisplayMember = "MailSubject";
            cmbTaskMailDefaults.ValueMember = "ID";
            cmbTaskMailDefaults.DataSource = dtd;
        }

        /// <summary>
        /// Headline comes from the selected standard text's DefaultHeadLine, falling back to
        /// subject. The user can edit it, and a null result cancels. The PDF is built from the
        /// editor's WordML, attached when the row id is above 0, and opened with the shell.
        /// </summary>
        private void btnPDF_Click(object sender, EventArgs e)
        {
            string defaulheadline = null;

            if (cmbTaskMailDefaults.SelectedValue != null)
            {
              var dr = MDIMain.GetDataTable("SELECT  DefaultHeadLine FROM [TaskMailDefaults] WITH (NOLOCK) WHERE ID=@ID AND WLOperatorID = @WLOperatorID ", "@ID", "@WLOperatorID",
                    cmbTaskMailDefaults.SelectedValue.ToString(), Helper.loginResult.System.WLOperatorId);
              if (dr.Rows.Count > 0)
              {
                  defaulheadline = dr.Rows[0]["DefaultHeadLine"].ToString();
              }
            }
            if (string.IsNullOrWhiteSpace(defaulheadline))
            {
                defaulheadline = subject;
            }

            string ChangeHeadline = Translations.Translation.GetTranslation("Change Headline");
            var frm = frmInputBox.ShowInputForm(ChangeHeadline, ChangeHeadline, defaulheadline, false);
            string mallText = Translations.Translation.GetTranslation("Task Letter");

            if (frm == null) return;

            TaskStandardLetter task = new TaskStandardLetter();
            var fileName = task.PrintInternal(85, selectedrowid, mallText, frm, radHtmlEditor1.WordMLText, Company, DocumentFormatExt.PDF);
            if (selectedrowid > 0) RadMain.Instance.attachedFileHost1.AddFile(fileName);
            System.Diagnostics.Process.Start(fileName);



        }

        /// <summary>
        /// Releases the designer components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the editor fills the top, and a bottom-anchored panel holds the buttons
        /// and lists. It also wires the click, selection, Load and FormClosing handlers, and
        /// btnCancel carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditBox));
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.btnPDF = new Telerik.WinControls.UI.RadButton();
            this.btnInsertText1 = new Telerik.WinControls.UI.RadButton();
            this.btnEmail = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.cmbTaskMailDefaults = new Telerik.WinControls.UI.RadDropDownList();
            this.cmbDepartment = new Telerik.WinControls.UI.RadDropDownList();
            this.lblStandardText = new Telerik.WinControls.UI.RadLabel();
            this.lblDepartment = new Telerik.WinControls.UI.RadLabel();
            this.radHtmlEditor1 = new elbeLix.DevHtmlEditor();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPDF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskMailDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStandardText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHtmlEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnPDF);
            this.panel1.Controls.Add(this.btnInsertText1);
            this.panel1.Controls.Add(this.btnEmail);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.cmbTaskMailDefaults);
            this.panel1.Controls.Add(this.cmbDepartment);
            this.panel1.Controls.Add(this.lblStandardText);
            this.panel1.Controls.Add(this.lblDepartment);
            this.panel1.Location = new System.Drawing.Point(0, 368);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(771, 49);
            this.panel1.TabIndex = 3;
            // 
            // btnPDF
            // 
            this.btnPDF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPDF.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnPDF.Image = global::jalvoTra.Properties.Resources.PDF_icon;
            this.btnPDF.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPDF.Location = new System.Drawing.Point(66, 11);
            this.btnPDF.Name = "btnPDF";
            this.btnPDF.Size = new System.Drawing.Size(48, 32);
            this.btnPDF.TabIndex = 13;
            this.btnPDF.Text = "Send Email";
            this.btnPDF.Click += new System.EventHandler(this.btnPDF_Click);
            // 
            // btnInsertText1
            // 
            this.btnInsertText1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInsertText1.Location = new System.Drawing.Point(504, 19);
            this.btnInsertText1.Name = "btnInsertText1";
            this.btnInsertText1.Size = new System.Drawing.Size(77, 24);
            this.btnInsertText1.TabIndex = 12;
            this.btnInsertText1.Text = "Insert Text";
            this.btnInsertText1.Click += new System.EventHandler(this.btnInsertText1_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEmail.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnEmail.Image")));
            this.btnEmail.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnEmail.Location = new System.Drawing.Point(12, 11);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(48, 32);
            this.btnEmail.TabIndex = 6;
            this.btnEmail.Text = "Send Email";
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(697, 19);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(629, 19);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(62, 24);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cmbTaskMailDefaults
            // 
            this.cmbTaskMailDefaults.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbTaskMailDefaults.DropDownAnimationEnabled = true;
            this.cmbTaskMailDefaults.Location = new System.Drawing.Point(261, 22);
            this.cmbTaskMailDefaults.Name = "cmbTaskMailDefaults";
            this.cmbTaskMailDefaults.Size = new System.Drawing.Size(237, 20);
            this.cmbTaskMailDefaults.TabIndex = 8;
            // 
            // cmbDepartment
            // 
            this.cmbDepartment.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbDepartment.DropDownAnimationEnabled = true;
            this.cmbDepartment.Location = new System.Drawing.Point(131, 22);
            this.cmbDepartment.Name = "cmbDepartment";
            this.cmbDepartment.Size = new System.Drawing.Size(121, 20);
            this.cmbDepartment.TabIndex = 7;
            this.cmbDepartment.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbDepartment_SelectedIndexChanged);
            // 
            // lblStandardText
            // 
            this.lblStandardText.Location = new System.Drawing.Point(258, 3);
            this.lblStandardText.Name = "lblStandardText";
            this.lblStandardText.Size = new System.Drawing.Size(75, 18);
            this.lblStandardText.TabIndex = 10;
            this.lblStandardText.Text = "Standard Text";
            // 
            // lblDepartment
            // 
            this.lblDepartment.Location = new System.Drawing.Point(128, 3);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.Size = new System.Drawing.Size(66, 18);
            this.lblDepartment.TabIndex = 9;
            this.lblDepartment.Text = "Department";
            // 
            // radHtmlEditor1
            // 
            this.radHtmlEditor1.AllowHtml = true;
            this.radHtmlEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radHtmlEditor1.Location = new System.Drawing.Point(0, 0);
            this.radHtmlEditor1.MaxLength = -1;
            this.radHtmlEditor1.Name = "radHtmlEditor1";
            this.radHtmlEditor1.ReadOnly = false;
            this.radHtmlEditor1.RichControlDefaultFont = null;
            this.radHtmlEditor1.RootElement.ApplyShapeToControl = true;
            this.radHtmlEditor1.Size = new System.Drawing.Size(771, 366);
            this.radHtmlEditor1.TabIndex = 0;
            this.radHtmlEditor1.ThemeName = "ControlDefault";
            // 
            // frmEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 417);
            this.Controls.Add(this.radHtmlEditor1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmEditBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EditBox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditBox_FormClosing);
            this.Load += new System.EventHandler(this.frmEditBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPDF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTaskMailDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblStandardText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHtmlEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
