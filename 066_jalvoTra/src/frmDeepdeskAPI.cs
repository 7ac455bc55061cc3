/*
 * Edits one DeepdeskAPI record (host, bearer token, active flag) and, after saving, imports that
 * endpoint's customer list into DeepdeskInfos. Load reads or creates the row, and BindData shows
 * it. OnSave copies the controls back, saves, and starts CallDeepdeskInfosAsync without awaiting
 * it. That method reads the record count, GetDeepdeskInfosAsync fetches each page of 100, and
 * SaveDeepdeskInfos upserts every customer. All three read URL and token from the same row and
 * share one HttpClient.
 */
using CommonDTO;
using TaldeFen.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;

namespace jalvoTra
{
    public class frmDeepdeskAPI : mdiChild
    {
        private DataSet ds = null;
        /// <summary>
        /// The single row this form edits; it stays the same object after ds is replaced on save.
        /// </summary>
        private DataRow DeepdeskRow = null;
        /// <summary>
        /// True when no row matched SelectedRowId, which makes BindData show the stored Url whole
        /// instead of stripping its prefix and suffix.
        /// </summary>
        private bool _isNewDeepdesk = false;
        /// <summary>
        /// Shared by both request methods, which overwrite its default headers first; each request
        /// gives up after five seconds.
        /// </summary>
        private readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkIsActive;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtLastEditUser;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtLastEdit;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCreatedUser;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCreated;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBearerToken;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtID;

        /// <summary>
        /// Shape of the endpoint's JSON: the count request uses only totalRecords, and the page
        /// requests use only items.
        /// </summary>
        private class ResponseDTO
        {
            public decimal totalRecords { get; set; }
            public List<ItemsDTO> items { get; set; }
        }
        private class ItemsDTO
        {            
            public int entity_id { get; set; }
            public string cust_kundenummer { get; set; }
        }
        public frmDeepdeskAPI()
        {
            InitializeComponent();
        }

        private void frmAddCompanyPhone_Load(System.Object sender, System.EventArgs e)
        {
            // Loads the record matching SelectedRowId into table DeepdeskAPI.
            ds = MDIMain.GetDataset(new string[1] { "DeepdeskAPI" }, new string[1] { "SELECT * FROM DeepdeskAPI WITH (NOLOCK) WHERE ID=@Id" }, "@Id", SelectedRowId);

            if (ds.Tables["DeepdeskAPI"].Rows.Count > 0)
            {
                _isNewDeepdesk = false;
                DeepdeskRow = ds.Tables["DeepdeskAPI"].Rows[0];
            }
            else
            {
                // No record yet: a row filled with default values is added to the table, so the
                // save has a row to write.
                _isNewDeepdesk = true;
                DeepdeskRow = ds.Tables["DeepdeskAPI"].NewRow();
                Helper.DefaultValues("DeepdeskAPI", DeepdeskRow);
                ds.Tables["DeepdeskAPI"].Rows.Add(DeepdeskRow);
            }

            BindData();
            TranslateNow();
        }

        private void BindData()
        {
            txtID.Text = Helper.GetText(DeepdeskRow, "ID");
            if (_isNewDeepdesk)
            {
                txtUrl.Text = Helper.GetText(DeepdeskRow, "Url");
            }
            else
            {
                string fulleUrl = Helper.GetText(DeepdeskRow, "Url");
                int startindex = fulleUrl.IndexOf("//") + 2;
                int stopIndex = fulleUrl.IndexOf("/api/rest/companies");
                txtUrl.Text = fulleUrl.Substring(startindex, stopIndex - startindex);
            }
            txtBearerToken.Text = Helper.GetText(DeepdeskRow, "BearerToken");
            txtCreated.Text = Helper.GetText(DeepdeskRow, "Created");
            txtCreatedUser.Text = Helper.GetText(DeepdeskRow, "CreatedUser");
            txtLastEdit.Text = Helper.GetText(DeepdeskRow, "LastEdit");
            txtLastEditUser.Text = Helper.GetText(DeepdeskRow, "LastEditUser");
            chkIsActive.Checked = DeepdeskRow.Field<bool?>("IsActive") == true;

            HasChanges = false;
        }

        private void UpdateData()
        {
            DeepdeskRow["Url"] = "https://" + txtUrl.Text.Trim() + "/api/rest/companies";
            DeepdeskRow["BearerToken"] = txtBearerToken.Text.Trim();
            DeepdeskRow["IsActive"] = chkIsActive.Checked;
        }

        private void btnSave_Click(System.Object sender, EventArgs e)
        {
            OnSave();
        }

        /// <summary>
        /// Writes the controls into the row, saves, refreshes other windows, starts the customer
        /// import without waiting and closes the form. It returns false after showing any
        /// exception.
        /// </summary>
        public override bool OnSave()
        {
            try
            {
                UpdateData();
                Cursor = Cursors.WaitCursor;
                // DeepdeskRow still refers to the row edited above, so the import reads the values
                // just entered even though ds is replaced here.
                ds = MDIMain.SaveDataSet(Program.ID, ds);

                if (RadMain.Instance != null)
                {
                    RadMain.Instance.RefreshAllWindowsByProgramId(1234, ipoRefreshReason.ForceToRefresh);
                }

                HasChanges = false;

                // Not awaited: Close runs at once while the requests continue in the background.
                CallDeepdeskInfosAsync();
                
                Close();
                Helper.RefreshAllWindows(this);
                OnRefresh(ipoRefreshReason.ByRefreshClick);
                RadMain.Instance.RefreshAllWindowsBySQLName("DeepdeskAPI");
                return true;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return false;
        }

        /// <summary>
        /// The first request, sent without paging parameters, reads only totalRecords to learn how
        /// many pages of 100 to fetch.
        /// </summary>
        private async Task CallDeepdeskInfosAsync()
        {
            string url = DeepdeskRow["Url"].ToString();
            string token = DeepdeskRow["BearerToken"].ToString();
            
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            decimal totalPage = 0;

            using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
            {
                if (response.IsSuccessStatusCode)
                {
                    var myContent = await response.Content.ReadAsAsync<ResponseDTO>();
                    // For example, 250 records give 2.5, rounded up to 3 pages; 0 records or a
                    // failed status leave 0, and nothing more is fetched.
                    totalPage = Math.Ceiling(myContent.totalRecords / 100);
                }
            }

            if (totalPage > 0)
                GetDeepdeskInfosAsync(totalPage);

        }

        /// <summary>
        /// Collects items from pages 1 to totalPage and passes them to SaveDeepdeskInfos in one
        /// batch, even when some pages failed.
        /// </summary>
        private async void GetDeepdeskInfosAsync(decimal totalPage)
        {
            List<ItemsDTO> deepdeskinfoList = new List<ItemsDTO>();

            string url = DeepdeskRow["Url"].ToString();
            string token = DeepdeskRow["BearerToken"].ToString();
           
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            for(int i = 1; i <= totalPage; i++)
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url + "?limit=100&page=" + i).ConfigureAwait(false))
                    {
                        // Pages with a non-success status are skipped silently, like those that
                        // throw.
                        if (response.IsSuccessStatusCode)
                        {
                            var myContent = await response.Content.ReadAsAsync<ResponseDTO>();
                            // Copies each item's two fields into new objects; a null items list
                            // throws here, and the catch skips that page.
                            List<ItemsDTO> deepdeskinfos = myContent.items.Select(x => new ItemsDTO
                            {
                                cust_kundenummer = x.cust_kundenummer,
                                entity_id = x.entity_id                          
                            }).ToList();
                            deepdeskinfoList.AddRange(deepdeskinfos);
                        }
                    }
                }
                catch (Exception)
                {
                    // The failed page is skipped; the remaining pages are still fetched.
                }
            }
            SaveDeepdeskInfos(deepdeskinfoList);
        }

        /// <summary>
        /// Builds one insert-or-update statement per item, keyed on CustomerNumber, and sends them
        /// all in one ExecuteNonQuery call to the ERP database.
        /// </summary>
        private void SaveDeepdeskInfos(List<ItemsDTO> deepdeskInfos)
        {
            List<string> cmds = new List<string>();

            foreach (ItemsDTO custInfo in deepdeskInfos)
            {
                // A null customer number becomes an empty string, and single quotes are doubled so
                // the value stays inside its SQL string literal.
                string customerNumber = (custInfo.cust_kundenummer ?? string.Empty).Replace("'", "''");
                // An existing customer number gets its EntityID and LastUpdated overwritten; a new
                // one is inserted. entity_id is an int, so only a number is placed between its
                // quotes.
                cmds.Add("IF NOT EXISTS(SELECT CustomerNumber FROM DeepdeskInfos WHERE CustomerNumber = '" + customerNumber + "') "+
                   "BEGIN " +
                    "    INSERT INTO DeepdeskInfos(CustomerNumber, EntityID, LastUpdated) " +
                    "    Values('" + customerNumber + "', '" + custInfo.entity_id + "', GETDATE()) " +
                    "END " +
                "ELSE " +
                "BEGIN " +
                    "    UPDATE DeepdeskInfos " +
                    "    SET EntityID = '" + custInfo.entity_id + "', LastUpdated = GETDATE() " +
                    "    WHERE(CustomerNumber = '" + customerNumber + "') " +
                "END");        
            }

            MDIMain.ExecuteNonQuery(EnumSelectDB.ERP, cmds.ToArray());
        }

        private void btnClose_Click(System.Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public override void TranslateNow()
        {
            // HasChanges is saved and restored so that translating the texts never changes whether
            // the form counts as edited.
            var hasChanges = HasChanges;
            TranslationsWinForm.FormTranslations.TranslateForm(this);
            HasChanges = hasChanges;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            btnSave = new Telerik.WinControls.UI.RadButton();
            btnClose = new Telerik.WinControls.UI.RadButton();
            label1 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            chkIsActive = new System.Windows.Forms.CheckBox();
            label8 = new System.Windows.Forms.Label();
            txtLastEditUser = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            txtLastEdit = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            txtCreatedUser = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            txtCreated = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            txtBearerToken = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            txtUrl = new System.Windows.Forms.TextBox();
            label10 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            txtID = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnSave).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnClose).BeginInit();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radStatusStrip1
            // 
            radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // panel1
            // 
            panel1.Controls.Add(btnSave);
            panel1.Controls.Add(btnClose);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(436, 73);
            panel1.TabIndex = 12;
            // 
            // btnSave
            // 
            btnSave.Image = Properties.Resources.Ok_icon;
            btnSave.ImageAlignment = System.Drawing.ContentAlignment.BottomCenter;
            btnSave.Location = new System.Drawing.Point(8, 7);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(71, 60);
            btnSave.TabIndex = 10;
            btnSave.Text = "Apply";
            btnSave.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            btnSave.TextImageRelation = TextImageRelation.ImageAboveText;
            btnSave.Click += new EventHandler(btnSave_Click);
            // 
            // btnClose
            // 
            btnClose.Image = Properties.Resources.System_Delete_icon;
            btnClose.ImageAlignment = System.Drawing.ContentAlignment.BottomCenter;
            btnClose.Location = new System.Drawing.Point(85, 7);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(71, 60);
            btnClose.TabIndex = 9;
            btnClose.Text = "Close";
            btnClose.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            btnClose.TextImageRelation = TextImageRelation.ImageAboveText;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label1.Location = new System.Drawing.Point(3, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(18, 13);
            label1.TabIndex = 0;
            label1.Text = "ID";
            // 
            // panel2
            // 
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(chkIsActive);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(txtLastEditUser);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(txtLastEdit);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(txtCreatedUser);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(txtCreated);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(txtBearerToken);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(txtUrl);
            panel2.Controls.Add(label10);
            panel2.Controls.Add(label9);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(txtID);
            panel2.Controls.Add(label1);
            panel2.Location = new System.Drawing.Point(0, 79);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(436, 386);
            panel2.TabIndex = 1;
            // 
            // chkIsActive
            // 
            chkIsActive.AutoSize = true;
            chkIsActive.Location = new System.Drawing.Point(121, 93);
            chkIsActive.Name = "chkIsActive";
            chkIsActive.Size = new System.Drawing.Size(15, 14);
            chkIsActive.TabIndex = 15;
            chkIsActive.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label8.Location = new System.Drawing.Point(4, 93);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(37, 13);
            label8.TabIndex = 14;
            label8.Text = "Active";
            // 
            // txtLastEditUser
            // 
            txtLastEditUser.Enabled = false;
            txtLastEditUser.Location = new System.Drawing.Point(121, 218);
            txtLastEditUser.Name = "txtLastEditUser";
            txtLastEditUser.Size = new System.Drawing.Size(297, 20);
            txtLastEditUser.TabIndex = 13;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label7.Location = new System.Drawing.Point(3, 218);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(78, 13);
            label7.TabIndex = 12;
            label7.Text = "Last Edited by";
            // 
            // txtLastEdit
            // 
            txtLastEdit.Enabled = false;
            txtLastEdit.Location = new System.Drawing.Point(121, 188);
            txtLastEdit.Name = "txtLastEdit";
            txtLastEdit.Size = new System.Drawing.Size(297, 20);
            txtLastEdit.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label6.Location = new System.Drawing.Point(4, 188);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(50, 13);
            label6.TabIndex = 10;
            label6.Text = "Last Edit";
            // 
            // txtCreatedUser
            // 
            txtCreatedUser.Enabled = false;
            txtCreatedUser.Location = new System.Drawing.Point(121, 156);
            txtCreatedUser.Name = "txtCreatedUser";
            txtCreatedUser.Size = new System.Drawing.Size(297, 20);
            txtCreatedUser.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label5.Location = new System.Drawing.Point(3, 159);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(62, 13);
            label5.TabIndex = 8;
            label5.Text = "Created by";
            // 
            // txtCreated
            // 
            txtCreated.Enabled = false;
            txtCreated.Location = new System.Drawing.Point(121, 120);
            txtCreated.Name = "txtCreated";
            txtCreated.Size = new System.Drawing.Size(297, 20);
            txtCreated.TabIndex = 7;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label4.Location = new System.Drawing.Point(3, 123);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(47, 13);
            label4.TabIndex = 6;
            label4.Text = "Created";
            // 
            // txtBearerToken
            // 
            txtBearerToken.Location = new System.Drawing.Point(121, 58);
            txtBearerToken.Name = "txtBearerToken";
            txtBearerToken.Size = new System.Drawing.Size(297, 20);
            txtBearerToken.TabIndex = 5;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label3.Location = new System.Drawing.Point(3, 61);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(73, 13);
            label3.TabIndex = 4;
            label3.Text = "Bearer Token";
            // 
            // txtUrl
            // 
            txtUrl.Location = new System.Drawing.Point(169, 32);
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new System.Drawing.Size(134, 20);
            txtUrl.TabIndex = 3;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label10.ForeColor = System.Drawing.Color.Red;
            label10.Location = new System.Drawing.Point(309, 35);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(109, 13);
            label10.TabIndex = 2;
            label10.Text = "/api/rest/companies";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label9.ForeColor = System.Drawing.Color.Red;
            label9.Location = new System.Drawing.Point(118, 35);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(45, 13);
            label9.TabIndex = 2;
            label9.Text = "https://";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            label2.ForeColor = System.Drawing.Color.Red;
            label2.Location = new System.Drawing.Point(3, 35);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(27, 13);
            label2.TabIndex = 2;
            label2.Text = "URL";
            // 
            // txtID
            // 
            txtID.Enabled = false;
            txtID.Location = new System.Drawing.Point(121, 6);
            txtID.Name = "txtID";
            txtID.Size = new System.Drawing.Size(297, 20);
            txtID.TabIndex = 1;
            txtID.TextAlign = HorizontalAlignment.Right;
            // 
            // frmDeepdeskAPI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(436, 467);
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "frmDeepdeskAPI";
            RootElement.ApplyShapeToControl = true;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "";
            ThemeName = "ControlDefault";
            Load += new EventHandler(frmAddCompanyPhone_Load);
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(panel2, 0);
            Controls.SetChildIndex(radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)btnSave).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClose).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
