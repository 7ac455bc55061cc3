/*
 * Loads the active company's SIP extensions and hot-desk phones into a combo box, then sends
 * register, deregister, check and list requests for them over an XML-RPC proxy, printing each
 * returned array in a text box. Every button handler awaits TryGetSnowActionResult on the UI
 * thread. On the first attempt of a run, that method clears the output, builds a new proxy and
 * disables the controls, then runs GetSnowActionResult on a thread-pool thread.
 * GetSnowActionResult retries itself on failure, using the shared counter snowActionTrying and the
 * stop flag, and writes error text back through Invoke. Each handler ends with SetDefault, which
 * resets the counter, the flag and the controls for the next run.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using CookComputing.XmlRpc;

namespace jalvano.Snom
{
    public class RegisterSnom : jalvoTra.mdiChild
    {
        /// <summary>
        /// Picks which of the four proxy methods GetSnowActionResult calls; the numeric values are
        /// never sent to the service.
        /// </summary>
        private enum SnowAction
        {
            Register = 1,
            Deregiste = 2,
            Check = 3,
            ListPhones = 4,
        }

        /// <summary>
        /// Rebuilt by StartProxy at the start of each run and reused for every later row of a bulk
        /// run.
        /// </summary>
        private SnomRedirect proxy;
        /// <summary>
        /// Last awaited result, shared by all handlers and passed to DisplayIntheOutput.
        /// </summary>
        private object[] ret;
        /// <summary>
        /// Columns Extension, Name, IpNumber and PhoneType; for hot-desk rows IpNumber holds the
        /// Mac, and it is the value every handler sends as the mac argument.
        /// </summary>
        private DataTable dtExtensions;
        /// <summary>
        /// Upper bound on attempts per request: with 3, one call plus at most two recursive
        /// retries.
        /// </summary>
        private const int TryingTime = 3;
        internal System.Windows.Forms.TextBox txtShowResults;
        internal System.Windows.Forms.ComboBox cmbPhoneType;
        internal System.Windows.Forms.Button BtnList;
        internal System.Windows.Forms.ComboBox cmbExtensions;
        internal System.Windows.Forms.Button btnRegister;
        internal System.Windows.Forms.Button btnDeregister;
        internal System.Windows.Forms.Button btnCheck;
        internal System.Windows.Forms.Button btnAll;
        internal System.Windows.Forms.Button btnAllDereg;
        internal System.Windows.Forms.Button btnUrlOrMacTest;
        internal System.Windows.Forms.Panel panelWaiting;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.PictureBox PictureBox1;
        /// <summary>
        /// One-based attempt number. The value 1 tells TryGetSnowActionResult that a new run
        /// starts; GetSnowActionResult increments it on each failure and SetDefault sets it back to
        /// 1.
        /// </summary>
        private int snowActionTrying = 1;
        /// <summary>
        /// Set by Stop, read between rows of bulk runs and after each failure, cleared by
        /// SetDefault.
        /// </summary>
        private bool isSnowActionStoped = false;
        private System.ComponentModel.IContainer components = null;
        public RegisterSnom()
        {
            InitializeComponent();
        }

        void Snom_Load(object sender, EventArgs e)
        {
            TranslateNow();
            FillData();
        }

        void FillData()
        {
            // Unbinding first keeps the combo from showing the old table's rows while the new one
            // is loaded, such as after a company change.
            cmbExtensions.DataSource = null; //Clear Data
            // Casting to int makes the ORDER BY numeric, so extension 9 sorts before 10; all-digit
            // Macs go through NUMERIC(19, 4) before INT. The final cast back to varchar gives
            // Extension the same string type as the second query's Mac column, so the two tables
            // can merge.
            string sql = @"; with IntSort(Extension, Name, IpNumber, PhoneType)
                                     as
                                     ( SELECT cast(Extension as int) as Extension, Name, IpNumber, PhoneType From SIPExtensions
                                       WHERE Ipnumber IS NOT NULL AND Company = @activeCompany
                                       UNION ALL
                                       SELECT CAST(CAST(Mac AS NUMERIC(19, 4)) AS INT) as Extension, Placement as Name, mac as IpNumber, Phonetypes.PhoneType
                                       FROM HotDeskPhones
                                       JOIN PBXCommon.dbo.Phonetypes ON Phonetypes.ID = PhoneTypeID
                                       WHERE Mac IS NOT NULL AND Company = @activeCompany and Mac NOT like '%[^0-9]%'
                                     )
                                     select cast(Extension AS varchar) as Extension, Name, IpNumber, PhoneType
                                     from IntSort
                                     ORDER BY IntSort.Extension";
            dtExtensions = jalvoTra.MDIMain.GetDataTable(sql, "@activeCompany", ActiveCompany);

            // These are hot-desk phones whose Mac contains a non-digit character. Merging them after
            // the first table places them after all the numerically sorted entries.
            string sqlText = @"SELECT Mac as Extension, Placement as Name, mac as IpNumber, Phonetypes.PhoneType
                                      FROM HotDeskPhones
                                      JOIN PBXCommon.dbo.Phonetypes ON Phonetypes.ID = PhoneTypeID
                                      WHERE Mac IS NOT NULL AND Company = @activeCompany and Mac like '%[^0-9]%'
                                      ORDER BY Extension";
            DataTable dt = jalvoTra.MDIMain.GetDataTable(sqlText, "@activeCompany", ActiveCompany);
            dtExtensions.Merge(dt);

            // DisplayMember shows the extension while SelectedValue yields IpNumber, which the
            // single-phone handlers send.
            cmbExtensions.DataSource = dtExtensions;
            cmbExtensions.DisplayMember = "Extension";
            cmbExtensions.ValueMember = "IpNumber";
        }

        /// <summary>
        /// Registers every loaded row in table order. Only the first call passes createProxy true,
        /// so the output is cleared and the proxy built once, and later results are appended. Stop
        /// is checked before each row, so the request in flight finishes first.
        /// </summary>
        private async void btnAll_Click(object sender, EventArgs e)
        {
            bool isFirstTime = true;
            foreach (DataRow row in dtExtensions.Rows)
            {
                if (isSnowActionStoped)
                    break;

                // ToLower makes the PhoneType test case-insensitive: "M9" and "m9" both choose the
                // first redirect URL.
                if (row.Field<string>("PhoneType").ToLower() == "m9")
                    ret = await TryGetSnowActionResult(SnowAction.Register, row.Field<string>("IPNumber"), "https://prov-ipv4.provisioning.example/AutoConfig.aspx?mac={mac}", isFirstTime);
                else
                    ret = await TryGetSnowActionResult(SnowAction.Register, row.Field<string>("IPNumber"), "https://prov.provisioning.example/AutoConfig.aspx?mac={mac}", isFirstTime);

                //First time getSnowActionResult can make the proxy
                isFirstTime = false;
                DisplayIntheOutput(ret);
            }

            SetDefault();
        }

        /// <summary>
        /// Same loop as btnAll_Click, but it deregisters each row's IpNumber and sends no URL.
        /// </summary>
        private async void btnAllDereg_Click(object sender, EventArgs e)
        {
            bool isFirstTime = true;
            foreach (DataRow row in dtExtensions.Rows)
            {
                if (isSnowActionStoped)
                    break;

                ret = await TryGetSnowActionResult(SnowAction.Deregiste, row.Field<string>("IPNumber"), createProxy: isFirstTime);

                //First time getSnowActionResult can make the proxy
                isFirstTime = false;
                DisplayIntheOutput(ret);
            }

            SetDefault();
        }

        /// <summary>
        /// The selected phone-type name goes through the mac parameter as the argument to
        /// listPhones. With nothing selected, only SetDefault runs.
        /// </summary>
        private async void BtnList_Click(object sender, EventArgs e)
        {
            if (cmbPhoneType.SelectedItem != null)
            {
                ret = await TryGetSnowActionResult(SnowAction.ListPhones, cmbPhoneType.SelectedItem as string);
                DisplayIntheOutput(ret);
            }

            SetDefault();
        }

        private async void btnRegister_Click(object sender, EventArgs e)
        {
            // Doubling single quotes keeps a quote in the text from ending the string literal in
            // the DataTable.Select filter. The row is looked up by its displayed extension only to
            // read its PhoneType.
            DataRow[] rows = dtExtensions.Select("Extension = '" + cmbExtensions.Text.Replace("'", "''") + "'");
            if (rows.Count() > 0)
            {
                if (rows[0].Field<string>("PhoneType").ToLower() == "m9")
                    ret = await TryGetSnowActionResult(SnowAction.Register, cmbExtensions.SelectedValue as string, "https://prov-ipv4.provisioning.example/AutoConfig.aspx?mac={mac}");
                else
                    ret = await TryGetSnowActionResult(SnowAction.Register, cmbExtensions.SelectedValue as string, "https://prov.provisioning.example/AutoConfig.aspx?mac={mac}");
            }

            DisplayIntheOutput(ret);
            SetDefault();
        }

        /// <summary>
        /// Writes each returned item on its own line, followed by "End". A null result, from
        /// exhausted retries or a stop, adds nothing and leaves the last error message in place.
        /// </summary>
        void DisplayIntheOutput(object[] ret)
        {
            StringBuilder sb = new StringBuilder();
            if (ret != null)
            {
                foreach (var item in ret)
                {
                    sb.AppendLine(item.ToString());
                }

                txtShowResults.Text += sb.ToString() + "End";
            }
        }

        /// <summary>
        /// Setup runs only when snowActionTrying is 1 and createProxy is true. It disables every
        /// button except btnStop so a run can still be stopped. Task.Run moves the blocking proxy
        /// call off the UI thread, and the awaiting handler resumes on the UI thread.
        /// </summary>
        private System.Threading.Tasks.Task<object[]> TryGetSnowActionResult(SnowAction snowAction, string mac, string url = null, bool createProxy = true, bool clearText = true)
        {
            if (snowActionTrying == 1 & createProxy)
            {
                if (clearText)
                    txtShowResults.Clear();

                StartProxy();
                panelWaiting.Visible = true;
                cmbPhoneType.Enabled = false;
                cmbExtensions.Enabled = false;
                jalvoTra.Helper.EnabledForm(this, c =>
                {
                    if (c is Button && c.Name != "btnStop")
                        c.Enabled = false;
                });
            }

            return System.Threading.Tasks.Task.Run(() => GetSnowActionResult(snowAction, mac, url));
        }

        /// <summary>
        /// Dispatches on the action to one proxy call and retries by calling itself. With
        /// TryingTime 3: attempt 1 fails and the counter becomes 2, attempt 2 fails and it becomes
        /// 3, attempt 3 fails and matches TryingTime, so the method returns null.
        /// </summary>
        private object[] GetSnowActionResult(SnowAction snowAction, string mac, string url)
        {
            object[] ret = null;

            try
            {

                if (snowAction == SnowAction.Register)
                {
                    ret = proxy.registerPhone(mac, url);
                }
                else if (snowAction == SnowAction.Deregiste)
                {
                    ret = proxy.deregisterPhone(mac);
                }
                else if (snowAction == SnowAction.Check)
                {
                    ret = proxy.checkPhone(mac);
                }
                else if (snowAction == SnowAction.ListPhones)
                {
                    ret = proxy.listPhones(mac);
                }
            }
            catch (Exception ex)
            {
                // This catch block runs on a thread-pool thread, so the text box is touched only
                // through Invoke. The tag records where the message starts so that a later
                // successful attempt removes only the message.
                Invoke(new MethodInvoker(() =>
                {
                    if (txtShowResults.Tag == null)
                        txtShowResults.Tag = txtShowResults.TextLength;
                    // Text is cut back to the saved length before the new message is added, so
                    // each retry replaces the previous error instead of stacking it. The inner
                    // exception's message is preferred when present.
                    txtShowResults.Text = txtShowResults.Text.Substring(0, (int)txtShowResults.Tag) + (ex.InnerException != null ? ex.InnerException : ex).Message + Environment.NewLine;
                }));

                // The stop flag also ends retries early; clearing the tag here keeps the final
                // error visible.
                if (snowActionTrying == TryingTime | isSnowActionStoped)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        txtShowResults.Tag = null;
                    }));
                    return null;
                }
                else
                {
                    snowActionTrying++;
                    return GetSnowActionResult(snowAction, mac, url);
                }
            }

            // A success after earlier failures trims the text back to the saved length, removing
            // the error message before the result is appended.
            if (ret != null)
            {
                Invoke(new MethodInvoker(() =>
                {
                    //if there is an error remove it from the textbox
                    if (txtShowResults.Tag != null)
                    {
                        txtShowResults.Text = txtShowResults.Text.Substring(0, (int)txtShowResults.Tag);
                        txtShowResults.Tag = null;
                    }
                }));
            }

            return ret;
        }

        /// <summary>
        /// Deregisters the phone whose IpNumber is selected in the combo.
        /// </summary>
        private async void btnDeregister_Click(object sender, EventArgs e)
        {
            ret = await TryGetSnowActionResult(SnowAction.Deregiste, cmbExtensions.SelectedValue as string);
            DisplayIntheOutput(ret);
            SetDefault();
        }

        /// <summary>
        /// Asks the service for the state of the selected phone.
        /// </summary>
        private async void btnCheck_Click(object sender, EventArgs e)
        {
            ret = await TryGetSnowActionResult(SnowAction.Check, cmbExtensions.SelectedValue as string);
            DisplayIntheOutput(ret);
            SetDefault();
        }

        /// <summary>
        /// Assigning ServicePointManager.ServerCertificateValidationCallback affects every HTTPS
        /// request in the application domain, not only this proxy. The Authorization header carries
        /// Base64 of "user:password" for basic authentication, and the timeout is 30 * 1000 = 30000
        /// ms.
        /// </summary>
        void StartProxy()
        {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);
            proxy = XmlRpcProxyGen.Create(typeof(SnomRedirect)) as SnomRedirect;
            proxy.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(UTF8Encoding.ASCII.GetBytes(string.Format("{0}:{1}", "<username>", "<password>")))); //username and password
            proxy.KeepAlive = false;
            proxy.Timeout = 30 * 1000; //30 seconds
        }

        /// <summary>
        /// Accepts a server certificate only when the platform reported no policy errors.
        /// </summary>
        bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        #region Default

        /// <summary>
        /// The getter reports false whatever was set; the setter still passes the value to the base
        /// class.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return false;
            }
            set
            {
                base.HasChanges = value;
            }
        }

        /// <summary>
        /// Both queries filter on ActiveCompany, so the list is reloaded when it changes.
        /// </summary>
        public override void OnCompanyChanged()
        {
            FillData();
        }

        public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
        {
            FillData();
        }

        #endregion

        /// <summary>
        /// Re-enables every button, including btnStop, which btnStop_Click disables. Resetting the
        /// counter to 1 makes the next request start a new run.
        /// </summary>
        void SetDefault()
        {
            snowActionTrying = 1;
            jalvoTra.Helper.EnabledForm(this, c =>
            {
                if (c is Button)
                    c.Enabled = true;
            });
            Cursor = Cursors.Default;
            panelWaiting.Visible = false;
            isSnowActionStoped = false;
            cmbPhoneType.Enabled = true;
            cmbExtensions.Enabled = true;
        }

        /// <summary>
        /// Only raises the flag; the request in flight is not cancelled, and the flag is read
        /// between rows and after failures.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            isSnowActionStoped = true;
            btnStop.Enabled = false;
        }

        /// <summary>
        /// The dialog starts with the default redirect URL; on OK the entered MAC is registered
        /// with the entered URL. Cancelling leaves the form untouched.
        /// </summary>
        private async void btnUrlOrMacTest_Click(object sender, EventArgs e)
        {
            SnomMacAndIpTestForm frm = new SnomMacAndIpTestForm();
            frm.URL = "https://prov.provisioning.example/AutoConfig.aspx?mac={mac}"; //set by default
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ret = await TryGetSnowActionResult(SnowAction.Register, frm.MAC, frm.URL);
                DisplayIntheOutput(ret);
                SetDefault();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. radStatusStrip1 and RootElement belong to the base class, and the
        /// phone-type names added here are what BtnList_Click sends to listPhones.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtShowResults = new System.Windows.Forms.TextBox();
            this.cmbPhoneType = new System.Windows.Forms.ComboBox();
            this.BtnList = new System.Windows.Forms.Button();
            this.cmbExtensions = new System.Windows.Forms.ComboBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnDeregister = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnAllDereg = new System.Windows.Forms.Button();
            this.btnUrlOrMacTest = new System.Windows.Forms.Button();
            this.panelWaiting = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.panelWaiting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // txtShowResults
            // 
            this.txtShowResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtShowResults.Location = new System.Drawing.Point(138, 39);
            this.txtShowResults.Multiline = true;
            this.txtShowResults.Name = "txtShowResults";
            this.txtShowResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtShowResults.Size = new System.Drawing.Size(848, 423);
            this.txtShowResults.TabIndex = 2;
            // 
            // cmbPhoneType
            // 
            this.cmbPhoneType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPhoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPhoneType.FormattingEnabled = true;
            this.cmbPhoneType.Items.AddRange(new object[] {
            "snommp",
            "m3",
            "snomm9",
            "snom300",
            "snom320",
            "snom360",
            "snom370",
            "snomd375",
            "snom710",
            "snom720",
            "snom760",
            "snom820",
            "snom821",
            "snom870"});
            this.cmbPhoneType.Location = new System.Drawing.Point(138, 12);
            this.cmbPhoneType.Name = "cmbPhoneType";
            this.cmbPhoneType.Size = new System.Drawing.Size(848, 21);
            this.cmbPhoneType.TabIndex = 6;
            // 
            // BtnList
            // 
            this.BtnList.Location = new System.Drawing.Point(12, 12);
            this.BtnList.Name = "BtnList";
            this.BtnList.Size = new System.Drawing.Size(120, 23);
            this.BtnList.TabIndex = 7;
            this.BtnList.Text = "List";
            this.BtnList.UseVisualStyleBackColor = true;
            this.BtnList.Click += new System.EventHandler(this.BtnList_Click);
            // 
            // cmbExtensions
            // 
            this.cmbExtensions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtensions.FormattingEnabled = true;
            this.cmbExtensions.Location = new System.Drawing.Point(12, 41);
            this.cmbExtensions.Name = "cmbExtensions";
            this.cmbExtensions.Size = new System.Drawing.Size(120, 21);
            this.cmbExtensions.TabIndex = 8;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(12, 68);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(120, 23);
            this.btnRegister.TabIndex = 9;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnDeregister
            // 
            this.btnDeregister.Location = new System.Drawing.Point(12, 97);
            this.btnDeregister.Name = "btnDeregister";
            this.btnDeregister.Size = new System.Drawing.Size(120, 23);
            this.btnDeregister.TabIndex = 10;
            this.btnDeregister.Text = "Deregister";
            this.btnDeregister.UseVisualStyleBackColor = true;
            this.btnDeregister.Click += new System.EventHandler(this.btnDeregister_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(12, 126);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(120, 23);
            this.btnCheck.TabIndex = 11;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(12, 155);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(120, 23);
            this.btnAll.TabIndex = 12;
            this.btnAll.Text = "All";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnAllDereg
            // 
            this.btnAllDereg.Location = new System.Drawing.Point(12, 184);
            this.btnAllDereg.Name = "btnAllDereg";
            this.btnAllDereg.Size = new System.Drawing.Size(120, 23);
            this.btnAllDereg.TabIndex = 14;
            this.btnAllDereg.Text = "Dereg All";
            this.btnAllDereg.UseVisualStyleBackColor = true;
            this.btnAllDereg.Click += new System.EventHandler(this.btnAllDereg_Click);
            // 
            // btnUrlOrMacTest
            // 
            this.btnUrlOrMacTest.Location = new System.Drawing.Point(12, 213);
            this.btnUrlOrMacTest.Name = "btnUrlOrMacTest";
            this.btnUrlOrMacTest.Size = new System.Drawing.Size(120, 23);
            this.btnUrlOrMacTest.TabIndex = 18;
            this.btnUrlOrMacTest.Text = "URL or MAC Test";
            this.btnUrlOrMacTest.UseVisualStyleBackColor = true;
            this.btnUrlOrMacTest.Click += new System.EventHandler(this.btnUrlOrMacTest_Click);
            // 
            // panelWaiting
            // 
            this.panelWaiting.Controls.Add(this.btnStop);
            this.panelWaiting.Controls.Add(this.PictureBox1);
            this.panelWaiting.Location = new System.Drawing.Point(3, 339);
            this.panelWaiting.Name = "panelWaiting";
            this.panelWaiting.Size = new System.Drawing.Size(134, 133);
            this.panelWaiting.TabIndex = 19;
            this.panelWaiting.Visible = false;
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(9, 100);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(120, 23);
            this.btnStop.TabIndex = 1;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox1.Image = jalvano.Properties.Resources.icon_loading;
            this.PictureBox1.Location = new System.Drawing.Point(21, 4);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(96, 96);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 0;
            this.PictureBox1.TabStop = false;
            // 
            // RegisterSnom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 477);
            this.Controls.Add(this.panelWaiting);
            this.Controls.Add(this.btnUrlOrMacTest);
            this.Controls.Add(this.btnAllDereg);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnDeregister);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.cmbExtensions);
            this.Controls.Add(this.BtnList);
            this.Controls.Add(this.cmbPhoneType);
            this.Controls.Add(this.txtShowResults);
            this.Name = "Snom";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Snom";
            this.Load += new System.EventHandler(this.Snom_Load);
            this.Controls.SetChildIndex(this.txtShowResults, 0);
            this.Controls.SetChildIndex(this.cmbPhoneType, 0);
            this.Controls.SetChildIndex(this.BtnList, 0);
            this.Controls.SetChildIndex(this.cmbExtensions, 0);
            this.Controls.SetChildIndex(this.btnRegister, 0);
            this.Controls.SetChildIndex(this.btnDeregister, 0);
            this.Controls.SetChildIndex(this.btnCheck, 0);
            this.Controls.SetChildIndex(this.btnAll, 0);
            this.Controls.SetChildIndex(this.btnAllDereg, 0);
            this.Controls.SetChildIndex(this.btnUrlOrMacTest, 0);
            this.Controls.SetChildIndex(this.panelWaiting, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.panelWaiting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
