/*
 * Shows read-only details for the company picked in a combo box, plus a list-view item type whose
 * icon follows a file's extension. FillCompanies fills the combo and selects a company; the
 * selection handler then loads that company's row on a background task. It passes the row back to
 * the UI thread with BeginInvoke, which fills the text boxes, the closed-state heading and the
 * extra phone list. The fields lastcompany and _isHandleCreated decide whether choosing the same
 * company again reloads it.
 */
using elbeLix;
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using System.Threading.Tasks;
using Translations;

namespace jalvoTra
{
    class AttachedFileItem4Rad : Telerik.WinControls.UI.ListViewDataItem
    {
        public string FileName;
        public string description;
        public int Fileid;
        public DateTime Created;

        /// <summary>
        /// The icon is chosen from the lowercased name, so "Report.PDF" gets the PDF icon, while
        /// ".xlsx" and ".docx" fall through to the default icon.
        /// </summary>
        public AttachedFileItem4Rad(string filename, string description) : base(description)
        {
            FileName = filename;
            this.description = description;
            if (FileName.ToLower().EndsWith(".pdf"))
                this.Image = Properties.Resources.PDF_icon;
            else if (FileName.ToLower().EndsWith(".xls"))
                this.Image = Properties.Resources.Microsoft_Office_Excel_icon;
            else if (FileName.ToLower().EndsWith(".doc"))
                this.Image = Properties.Resources.Microsoft_Office_Word_icon;
            else if ((FileName.ToLower().EndsWith("png") || FileName.ToLower().EndsWith("gif") || FileName.ToLower().EndsWith("svg") || FileName.ToLower().EndsWith("bmp") || FileName.ToLower().EndsWith("tif") || FileName.ToLower().EndsWith("jpg")))
                this.Image = Properties.Resources.Photos_icon;
            else
                this.Image = Properties.Resources.new1;

        }
    }
    public partial class CompanyDetails :  ipOfficeUserControl
    {
        public bool IsDropDownVisible { get { return cmbCompanyInformation.IsDroppedDown; } }
        /// <summary>
        /// When true, choosing the company that is already shown still reloads it.
        /// </summary>
        private bool _isHandleCreated = false;
        /// <summary>
        /// -1 marks that no company has been loaded yet.
        /// </summary>
        private int lastcompany = -1;

        public CompanyDetails()
        {
            InitializeComponent();
            cmbCompanyInformation.SelectedValueChanged += new OldNewEventHandler<object>(cmbCompanyInformation_SelectedValueChanged);
            this.SizeChanged += CompanyDetails_SizeChanged;
        }

        /// <summary>
        /// Every direct child that is not a RadLabel, including the scroll panel, is set 5 pixels
        /// narrower than the control.
        /// </summary>
        private void CompanyDetails_SizeChanged(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                if (!(c is RadLabel))
                {
                    c.Width = this.Width -5;
                }
            }
        }

        public void FillCompanies(int companyid, bool isHandleCreated = false)
        {
            // Stored before the combo is loaded, so any selection change raised by loading or
            // SetCompany already sees the flag.
            _isHandleCreated = isHandleCreated;
            Helper.LoadCompanyCombo(cmbCompanyInformation);
            cmbCompanyInformation.SetCompany(companyid);
        }

        private void cmbCompanyInformation_SelectedValueChanged(object sender, OldNewEventArgs<object> e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Company c = (Company)cmbCompanyInformation.SelectedItem;
                if (c == null) return;
                // Example: with lastcompany 7, choosing 7 again returns when the flag is false but
                // reloads when it is true.
                if (c.Id == lastcompany && !_isHandleCreated) return;
                lastcompany = c.Id;

                // The query runs off the UI thread, so the finally block resets the cursor as soon
                // as the task starts, not when the data arrives.
                Task.Run(() =>
                {
                    var cRow = MDIMain.GetDataTable("SELECT s.Name AS ServerName,p.CVR, p.PopupComment, p.Comment, p.ContactPerson, p.AccountNumber, p.Email, p.Phone, p.Street, p.HouseNumber, p.DistrictName, p.Country, p.PostalCode, p.Closed FROM Companies AS p WITH(NOLOCK) LEFT JOIN Servers s WITH(NOLOCK) ON p.Server = s.ID WHERE p.ID = @companyid", "@companyid", c.Id).Rows[0];
                    try
                    {
                        // Without a window handle BeginInvoke cannot be used, so the loaded row is
                        // dropped.
                        if (IsHandleCreated)
                        {
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                txtCVR.Text = cRow["CVR"].ToString();
                                txtCompanyContactPerson.Text = cRow["ContactPerson"].ToString();
                                txtAccountNumber.Text = cRow["AccountNumber"].ToString();
                                txtCompanyEmail.Text = cRow["Email"].ToString();
                                txtCompanyPhone.Text = cRow["Phone"].ToString();
                                // Gives three lines, for example "Main St 12", "1234 Town",
                                // "Country".
                                txtCompanyAddress.Text = cRow["Street"]?.ToString() + " " + cRow["HouseNumber"]?.ToString()
                                    + Environment.NewLine + cRow["PostalCode"]?.ToString() + " " + cRow["DistrictName"]?.ToString()
                                    + Environment.NewLine + cRow["Country"]?.ToString();

                                // Splitting only on '\n' leaves any '\r' from CRLF text at the end
                                // of each line.
                                string[] p = Helper.GetText(cRow, "Comment").Split(new char[] { '\n' });
                                txtCompanyComment.Lines = p;
                                txtServerName.Text = cRow["ServerName"].ToString();

                                // A non-null Closed date turns the heading red and shows that date
                                // in place of "Company".
                                if (!cRow.IsNull("Closed"))
                                {
                                    lblCompanyInformation.ForeColor = Color.Red;
                                    var date = Helper.GetDate(cRow, "Closed");
                                    lblCompanyInformation.Text = Translation.GetTranslation("This customer is closed since") + ": "+ Environment.NewLine + date.ToShortDateString();

                                }
                                else
                                {
                                    lblCompanyInformation.ForeColor = SystemColors.WindowText;
                                    lblCompanyInformation.Text = Translation.GetTranslation("Company");
                                }

                                // Called inside the BeginInvoke delegate, so its phone query runs
                                // on the UI thread.
                                addAdditionalPhonenumbers(c.Id);
                            }));

                        }
                    }
                    catch (Exception) { }
                });
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }


        }

        private void addAdditionalPhonenumbers(int companyid)
        {
            // Old entries are removed first, so the panel holds only the phones of the current
            // company.
            pnlAdditionalPhones.Controls.Clear();
            pnlAdditionalPhones.SuspendLayout();
            var table = MDIMain.GetDataTable("SELECT Name, Phone FROM CompanyPhones with (nolock) WHERE Company = @companyid", "@companyid", companyid);
            pnlAdditionalPhones.ColumnCount = 1;
            pnlAdditionalPhones.RowCount = table.Rows.Count;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                string name = Helper.GetText(table.Rows[i], "Name");
                string phone = Helper.GetText(table.Rows[i], "Phone");
                // Each entry is 47 pixels high at the panel's width, one per table row in column
                // 0.
                TableColumnInfo c = new TableColumnInfo(name, phone, true);
                c.Size = new Size(pnlAdditionalPhones.Width, 47);
                pnlAdditionalPhones.Controls.Add(c, 0, i);
            }
            pnlAdditionalPhones.ResumeLayout();
        }
    }
    
}
