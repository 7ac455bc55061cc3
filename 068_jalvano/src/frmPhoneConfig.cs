/*
 * Edits one phone configuration record in a Windows Forms child window. It edits either a
 * company-specific PhoneConfigs row or, when Program.ProgramParameter is empty, a
 * DefaultPhoneConfigs row. On load it fetches the record and its lookup tables in one dataset,
 * binds the three combo boxes, fills the plain and template text boxes, and then marks which of
 * the two texts is in effect. On save it copies the control values back into the row. For a new
 * company record it first looks for one existing matching row whose two config texts are both
 * empty, and updates that row instead of inserting a new one. A link opens a tester dialog on the
 * template, using fixed sample data.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IdentityService.DTO;
using jalvoTra;
using Telerik.WinControls.Primitives;
using PhoneConfig;
using PhoneConfig.Models;
using System.Collections.Generic;

namespace jalvano
{
    /// <summary>
    /// Edits row 0 of the table named by phoneConfigName. SelectedRowId, SelectedRow, HasChanges
    /// and radStatusStrip1 are not declared here, so they come from mdiChild.
    /// </summary>
    public class frmPhoneConfig : mdiChild
    {
        /// <summary>
        /// Holds the tables returned by GetDataset, keyed by the table names in the spec string
        /// passed on load.
        /// </summary>
        DataSet ds;
        internal ComboBox cmbPhoneType;
        internal ComboBox cmbLanguage;
        internal Label Label3;
        /// <summary>
        /// Starts as the loaded config table. OnSave may replace it with a looked-up matching
        /// table, and then with whatever SaveDataTable returns.
        /// </summary>
        DataTable dtPhoneConfig;
        internal Label lblExtension;
        internal ComboBox cmbExtensions;
        internal Label Label1;
        /// <summary>
        /// Set on load from Helper.company.Id. It is written to the Company column and used in the
        /// lookup queries.
        /// </summary>
        int company;
        /// <summary>
        /// Must equal the first table name in the GetDataset spec. Load switches it to
        /// DefaultPhoneConfigs in default mode.
        /// </summary>
        string phoneConfigName = "PhoneConfigs";
        private LinkLabel lblTestTemplate;
        private Telerik.WinControls.UI.RadTextBox txtRazorConfigTemplate;
        private Telerik.WinControls.UI.RadTextBox textBox1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label2;
        private Label lblRazorPassive;
        private Label lblRazorActiveLeft;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label lblConfig2Header;
        private Label lblRazorActiveRight;

        public frmPhoneConfig()
        {
            InitializeComponent();
        }
        /// <summary>
        /// True when Program.ProgramParameter is null or empty. In that mode the form has no
        /// company or extension.
        /// </summary>
        private bool isDefaultConfig => string.IsNullOrEmpty(Program.ProgramParameter);
        private void frmPhoneConfig_Load(object sender, EventArgs e)
        {
            // Appends the record id to the template header. For a new record this shows whatever
            // id was passed in.
            lblConfig2Header.Text += " ID:" + SelectedRowId.ToString();
            company = Helper.company.Id;

            if (isDefaultConfig)
            {
                phoneConfigName = "DefaultPhoneConfigs";
                // Default rows carry no extension, so only config, phone types and languages are
                // fetched, and the extension controls are hidden.
                ds = MDIMain.GetDataset("DefaultPhoneConfigs,Id=@Id|PhoneTypes|Languages", "@Id", SelectedRowId);
                lblExtension.Visible = false;
                cmbExtensions.Visible = false;
            }
            else
            {
                // Company mode also fetches the company's SIP extensions, filtered by @company, as
                // a fourth table.
                ds = MDIMain.GetDataset("PhoneConfigs,Id=@Id|PhoneTypes|Languages|SIPExtensions,company=@company,Extension:Name", new[] { "@Id", "@company" }, SelectedRowId, Helper.company.Id);
                ds.Tables["SIPExtensions"].DefaultView.Sort = "Extension";                
                // A leading blank choice lets the user pick no extension. Its empty value sorts
                // ahead of the others in the sorted view, so it shows first. OnSave turns it into
                // DBNull.
                AddBlankRow(ds.Tables["SIPExtensions"]);


                cmbExtensions.DisplayMember = "Extension";
                cmbExtensions.ValueMember = "Extension";
                cmbExtensions.DataSource = ds.Tables["SIPExtensions"];
            }
            ds.Tables["Languages"].DefaultView.Sort = "Name";
            ds.Tables["PhoneTypes"].DefaultView.Sort = "Name";
            // Languages get the same blank first choice. PhoneTypes get none, so a phone type can
            // only be left unset by never choosing one.
            AddBlankRow(ds.Tables["Languages"]);

            
            cmbLanguage.DisplayMember = "Name";
            cmbLanguage.ValueMember = "ShortName";
            cmbLanguage.DataSource = ds.Tables["Languages"];
            cmbPhoneType.DisplayMember = "Description";
            cmbPhoneType.ValueMember = "Name";
            cmbPhoneType.DataSource = ds.Tables["PhoneTypes"];


            // Zero rows here means the id matched nothing, so the form is creating a new record.
            dtPhoneConfig = ds.Tables[phoneConfigName];
            if (dtPhoneConfig.Rows.Count > 0)
            {
                var r = dtPhoneConfig.Rows[0];

                if (r.IsNull("Language"))
                {
                    // A null language clears the selection. Otherwise SelectedValue is matched
                    // against the ShortName value member.
                    cmbLanguage.SelectedIndex = -1;
                }
                else
                {
                    cmbLanguage.SelectedValue = r["Language"];
                }
                
                if (isDefaultConfig)
                {
                    lblExtension.Visible = false;
                    cmbExtensions.Visible = false;
                }
                else
                {
                    // Same null handling as language, matched against the Extension value member.
                    if (r.IsNull("Extension"))
                    {
                        cmbExtensions.SelectedIndex = -1;
                    }
                    else
                    {
                        cmbExtensions.SelectedValue = r["Extension"];
                    }
                }
                cmbPhoneType.SelectedValue = r["PhoneType"];
                                
                if (!r.IsNull("Config"))
                {
                    textBox1.Text = (string)r["Config"];
                }

                if (!r.IsNull("Config2"))
                {
                    txtRazorConfigTemplate.Text = (string)r["Config2"];
                }

                // Runs after the combos are set, because ShowRazorEnabledInfo queries using their
                // current values.
                SelectedRow = r;
                ShowRazorEnabledInfo();

            }
            else
            {
                // New record: every combo starts unselected and both text boxes stay empty.
                cmbExtensions.SelectedIndex = -1;
                cmbLanguage.SelectedIndex = -1;
                cmbPhoneType.SelectedIndex = -1;

            }
            textBox1.Select();
            // Cleared last, so that filling the controls does not leave the form marked as edited.
            HasChanges = false;
        }

        /// <summary>
        /// Inserts a placeholder row at position 0. String columns get "" and other columns get
        /// DBNull. AllowDBNull is forced on first so the DBNull assignment is accepted.
        /// AutoIncrement columns are skipped so they keep their generated value.
        /// </summary>
        private void AddBlankRow(DataTable dataTable)
        {
            DataRow r = dataTable.NewRow();
            foreach (DataColumn column in dataTable.Columns)
            {
                if (!column.AutoIncrement)
                {
                    if (column.DataType == typeof(string))
                    {
                        r[column] = string.Empty;
                    }
                    else
                    {
                        column.AllowDBNull = true;
                        r[column] = DBNull.Value;
                    }
                }
            }
            dataTable.Rows.InsertAt(r, 0);
        }

        /// <summary>
        /// Reuses row 0 when one exists, or else creates a detached new row. The detached row is
        /// added to the table only at the end, and only if no matching empty row is found.
        /// </summary>
        public override bool OnSave()
        {
            DataRow r = null;
            if (dtPhoneConfig.Rows.Count == 0)
            {
                r = dtPhoneConfig.NewRow();
            }
            else
            {
                r = dtPhoneConfig.Rows[0];
            }

            if (!isDefaultConfig)
            {
                r["Company"] = company;
                // SelectedIndex >= 0 includes the blank choice. For example, picking the blank row
                // stores "", which setNulIfBlank then turns into DBNull.
                if (cmbExtensions.SelectedIndex >= 0)
                {
                    r["Extension"] = cmbExtensions.SelectedValue;
                }
                else
                {
                    r["Extension"] = DBNull.Value;
                }
                setNulIfBlank(r, "Extension");
                // Company records always get Use24HourFormat set to true.
                r["Use24HourFormat"] = true;
            }

            if (cmbLanguage.SelectedIndex >= 0)
            {
                r["Language"] = cmbLanguage.SelectedValue;
            }
            else
            {
                r["Language"] = DBNull.Value;
            }
            setNulIfBlank(r, "Language");
            // No blank phone-type row exists, so with nothing selected this writes DBNull.
            r["PhoneType"] = cmbPhoneType.SelectedValue ?? DBNull.Value;
            r["Config"] = textBox1.Text;
            r["Config2"] = txtRazorConfigTemplate.Text;

            if (dtPhoneConfig.Rows.Count == 0) // the record is new, we check if there is a default config
            {
                if (!isDefaultConfig) // we don't check for default config when we are in the default config mode
                {
                    // Index 0 is the blank choice, so only SelectedIndex > 0 counts as a real
                    // selection. For example, with the blank extension at index 0 the filter
                    // becomes ISNULL(Extension,0)=0. Only rows whose Config and Config2 are both
                    // empty can match.
                    string where = " company = @company  AND  PhoneType = @phonetype ";
                    where += " AND " + (cmbExtensions.SelectedIndex > 0 ? "Extension = @extension" : "ISNULL(Extension,0)=0");
                    where += " AND " + (cmbLanguage.SelectedIndex > 0 ? "Language = @language " : "ISNULL(Language,'')=''");
                    where += " AND  len(isnull(Config,'')) = 0  and len(isnull(Config2,'')) = 0 ";
                    // Parameter names come first, then values in the same order. A null selection
                    // is passed as DBNull. WITH (NOLOCK) is the SQL Server hint to read without
                    // taking shared locks.
                    var dt = MDIMain.GetDataTable("SELECT * FROM PhoneConfigs WITH (NOLOCK) WHERE " + where, "@company", "@phonetype", "@extension", "@language", this.company, cmbPhoneType.SelectedValue ?? DBNull.Value, cmbExtensions.SelectedValue ?? DBNull.Value, cmbLanguage.SelectedValue ?? DBNull.Value);
                    // Only exactly one match is reused. With zero or several matches the detached
                    // row is added instead. When a match is reused, only its two config texts are
                    // overwritten.
                    if (dt.Rows.Count == 1) // we are not going to create new config, but update existing config, as we found a default config
                    {
                        dt.Rows[0]["Config"] = textBox1.Text;
                        dt.Rows[0]["Config2"] = txtRazorConfigTemplate.Text;
                        this.dtPhoneConfig = dt;
                    }
                }
                // After a match, dtPhoneConfig points at the one-row result, so this check is
                // false and the detached row is dropped.
                if (dtPhoneConfig.Rows.Count == 0) // if we are still empty no default configs found, create the new config
                {
                    dtPhoneConfig.Rows.Add(r);
                }
            }
            // The returned table replaces the field. A second save in the same session therefore
            // finds a row 0 and updates it rather than inserting again.
            dtPhoneConfig = MDIMain.SaveDataTable(dtPhoneConfig);
            HasChanges = false;
            return true;
        }
        /// <summary>
        /// Turns an empty or whitespace-only value into DBNull. A value that is already null is
        /// left as it is.
        /// </summary>
        private void setNulIfBlank(DataRow row, string p)
        {
            if (!row.IsNull(p) && string.IsNullOrWhiteSpace(row[p].ToString()))
            {
                row[p] = DBNull.Value;
            }
        }

        /// <summary>
        /// Opens the tester with the sample model and the current template text. Only an OK result
        /// copies the dialog's template back into the editor. Nothing is saved here.
        /// </summary>
        private void lblTestTemplate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DataRow r = null;
            if (dtPhoneConfig.Rows.Count == 0)
            {
                r = dtPhoneConfig.NewRow();
            }
            else
            {
                r = dtPhoneConfig.Rows[0];
            }

            var frm = new frmPhoneConfigTester(PhoneConfigModelWithData);
            frm.Template = txtRazorConfigTemplate.Text;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtRazorConfigTemplate.Text = frm.Template;
            }
        }

        /// <summary>
        /// Builds a new model on each get, with fixed sample values and nothing read from the form.
        /// It holds one line, one DECT base, two speed dials and five function keys.
        /// </summary>
        private PhoneConfigModel PhoneConfigModelWithData
        {
            get
            {
                var c = new PhoneConfigModel();
                var l = new PhoneConfigLine();
                c.Lines.Add(l);

                var DecBases = new DectBases();
                c.DectBases.Add(DecBases);
                DecBases.Active = true;
                DecBases.Mac = "0005533523A1";
                DecBases.Manager = "Gigaset N870";
                DecBases.Name = "Large Office Room";
                DecBases.SyncLevel = 2;
                DecBases.Cluster = 1;
                DecBases.TxPower = 1;


                c.Company = 1001;
                c.CompanyConfig = @"
            <companyconfig> 
                company configurations 
            </companyconfig>";
                c.Language = "da";
                c.Timezone = "DNK+1";
                c.CompanySum = 4;
                l.Extension = "333";
                c.ipnsystem = "&ipnsystem=zalmenix";
                l.Line = 1;
                c.LocalConfig = @"
            <LocalConfig> 
                Local configurations 
            </LocalConfig>";
                c.MAC = "0005533523A1";                
                c.Model = "320";
                c.HandsetRegistrationStart = "123123";

                l.Name = "testuser";
                l.Password = "<password>";

                l.Ringer = "Ringer6";
                l.Cfwd = "123456789";
                l.Dnd = true;
                l.UseProxy = false;                
                l.SipDomain = "sip.voip.example";
                l.DectHandsetID = "0123f456";

                c.PCVLAN = "PCVLAN";
                c.PhonebookConfig = @"
            <tbook complete=""true"">
                <item context=""active"" type=""none"" index=""0"">  				
                    <name>Alma</name>  				
                    <number>4345566</number>  				
                    <search></search>			
                </item>  			
                <item context=""active"" type=""none"" index=""1"">
                    <name>Bent</name>  	
                    <number>4445522</number>
                    <search></search>
                </item>  		
            </tbook>";

                c.Proxy = "192.168.1.220";
                c.SIPPort = 5060;

                c.SpeedDials.Add(new SpeedDial() { Index = 0, Name = "Carl", Number = "5556699" });
                c.SpeedDials.Add(new SpeedDial() { Index = 1, Name = "Ida", Number = "44557788" });

                l.UserName = "333_1001";

                c.WhiteLabel = "zalmenix A/S";
                c.VoiceVLAN = "VoiceVLAN";

                // FunctionKeys is replaced with a new list, while the other collections are
                // appended to as created by PhoneConfigModel.
                c.FunctionKeys = new List<PhoneFunctionKey>();
                c.FunctionKeys.Add(new PhoneFunctionKey() { Company = 1001, SipExtensionsId = 10235, Id = 1, OrderIndex = 0, KeyActionType = 0, Label = "Agatha Christie", Number = "5550000001", Type = KeyType.Line });
                c.FunctionKeys.Add(new PhoneFunctionKey() { Company = 1001, SipExtensionsId = 10235, Id = 2, OrderIndex = 1, KeyActionType = 0, Label = "Stephen King", Number = "5226396", Type = KeyType.Line });
                c.FunctionKeys.Add(new PhoneFunctionKey() { Company = 1001, SipExtensionsId = 10235, Id = 3, OrderIndex = 2, KeyActionType = 0, Label = "Niels Bohr", Number = "7418596", Type = KeyType.Line });
                c.FunctionKeys.Add(new PhoneFunctionKey() { Company = 1001, SipExtensionsId = 10235, Id = 4, OrderIndex = 3, KeyActionType = 0, Label = "Sir Arthur Ignatius Conan Doyle", Number = "6665874", Type = KeyType.Line });
                c.FunctionKeys.Add(new PhoneFunctionKey() { Company = 1001, SipExtensionsId = 10235, Id = 5, OrderIndex = 4, KeyActionType = 0, Label = "George Orwell", Number = "", Type = KeyType.Line });

                return c;
            }
        }

        
        /// <summary>
        /// Displays information about whether the selected model and/or Sip Extension has Razor enabled.
        /// If not, the plain configuration is marked as active instead of the razor template.
        /// </summary>
        public void ShowRazorEnabledInfo()
        {
            bool razorEnabled = false;

            //first check that there's a selected extension before checking if that specific SipExtension has been set 
            //to use Razor i.e. do not use the one globally set for the whole model type

            if ((cmbExtensions.SelectedValue != null) && (cmbExtensions.SelectedValue.ToString() != ""))
            {
                // The extension's own flag counts only when company, extension and the selected
                // phone type all match a SIPExtensions row.
                var dt = MDIMain.GetDataTable("SELECT TOP 1 EnableRazor FROM SIPExtensions where Company = @company and Extension = @extension and PhoneType = @phonetype", "@company", "@extension", "@phonetype", company, cmbExtensions.SelectedValue, cmbPhoneType.SelectedValue);
                if (dt.Rows.Count > 0)
                {
                    var r = dt.Rows[0];
                    // Only an EnableRazor value whose text is exactly "1" counts. A null value or
                    // any other value leaves razorEnabled false.
                    if ((!r.IsNull("EnableRazor")) && (r["EnableRazor"].ToString() == "1"))
                    {
                        razorEnabled = true;
                    }
                }
            }

            //if SipExtension was not checked or did not have Razor set, then check whether the model type has been set to use razor
            if (razorEnabled == false)
            {
                // Fallback to the phone-type flag, applying the same "1" text test.
                var dt = MDIMain.GetDataTable("SELECT TOP 1 EnableRazor FROM PhoneTypes WHERE PhoneType = @phonetype", "@phonetype", cmbPhoneType.SelectedValue);
                if (dt.Rows.Count > 0)
                {
                    var r = dt.Rows[0];
                    if ((!r.IsNull("EnableRazor")) && (r["EnableRazor"].ToString() == "1"))
                    {
                        razorEnabled = true;
                    }
                }
            }

            //if either the SipExtension or the model type was set to use razor, via setting EnableRazor to true
            if (razorEnabled == true)
            {
                // The left label marks the plain Config box and the right label marks the Config2
                // template. Exactly one side shows as active.
                lblRazorActiveLeft.Visible = true;
                lblRazorActiveRight.Visible = true;
                lblRazorPassive.Visible = false;
            }
            // else neither SipExtension or model type was set to use razor
            else
            {
                lblRazorActiveLeft.Visible = false;
                lblRazorActiveRight.Visible = false;
                lblRazorPassive.Visible = true;
            }

           
        }

        #region Windows Form Designer generated code
        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only on an explicit dispose, then lets the
            // base class release the form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        // Required by the Windows Form Designer
        private IContainer components = null;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        
        private void InitializeComponent()
        {
            this.cmbPhoneType = new System.Windows.Forms.ComboBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.lblExtension = new System.Windows.Forms.Label();
            this.cmbExtensions = new System.Windows.Forms.ComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.lblTestTemplate = new System.Windows.Forms.LinkLabel();
            this.txtRazorConfigTemplate = new Telerik.WinControls.UI.RadTextBox();
            this.textBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblRazorActiveLeft = new System.Windows.Forms.Label();
            this.lblRazorPassive = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblConfig2Header = new System.Windows.Forms.Label();
            this.lblRazorActiveRight = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazorConfigTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // cmbPhoneType
            // 
            this.cmbPhoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPhoneType.FormattingEnabled = true;
            this.cmbPhoneType.Location = new System.Drawing.Point(142, 25);
            this.cmbPhoneType.Name = "cmbPhoneType";
            this.cmbPhoneType.Size = new System.Drawing.Size(146, 21);
            this.cmbPhoneType.TabIndex = 2;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(15, 25);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(121, 21);
            this.cmbLanguage.TabIndex = 1;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(139, 9);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(65, 13);
            this.Label3.TabIndex = 9;
            this.Label3.Text = "Phone Type";
            // 
            // lblExtension
            // 
            this.lblExtension.AutoSize = true;
            this.lblExtension.Location = new System.Drawing.Point(291, 9);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new System.Drawing.Size(57, 13);
            this.lblExtension.TabIndex = 7;
            this.lblExtension.Text = "Extension";
            // 
            // cmbExtensions
            // 
            this.cmbExtensions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtensions.FormattingEnabled = true;
            this.cmbExtensions.Location = new System.Drawing.Point(294, 25);
            this.cmbExtensions.Name = "cmbExtensions";
            this.cmbExtensions.Size = new System.Drawing.Size(76, 21);
            this.cmbExtensions.TabIndex = 3;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(58, 13);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "Language";
            // 
            // lblTestTemplate
            // 
            this.lblTestTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTestTemplate.AutoSize = true;
            this.lblTestTemplate.Location = new System.Drawing.Point(556, 9);
            this.lblTestTemplate.Name = "lblTestTemplate";
            this.lblTestTemplate.Size = new System.Drawing.Size(106, 13);
            this.lblTestTemplate.TabIndex = 14;
            this.lblTestTemplate.TabStop = true;
            this.lblTestTemplate.Text = "Test Razor Template";
            this.lblTestTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblTestTemplate_LinkClicked);
            // 
            // txtRazorConfigTemplate
            // 
            this.txtRazorConfigTemplate.AcceptsReturn = true;
            this.txtRazorConfigTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRazorConfigTemplate.AutoSize = false;
            this.txtRazorConfigTemplate.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtRazorConfigTemplate.Location = new System.Drawing.Point(329, 23);
            this.txtRazorConfigTemplate.Multiline = true;
            this.txtRazorConfigTemplate.Name = "txtRazorConfigTemplate";
            this.txtRazorConfigTemplate.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRazorConfigTemplate.Size = new System.Drawing.Size(320, 346);
            this.txtRazorConfigTemplate.TabIndex = 14;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.AutoSize = false;
            this.textBox1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.textBox1.Location = new System.Drawing.Point(3, 23);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(320, 346);
            this.textBox1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.lblRazorPassive);
            this.flowLayoutPanel1.Controls.Add(this.lblRazorActiveLeft);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(320, 14);
            this.flowLayoutPanel1.TabIndex = 17;
            // 
            // lblRazorActiveLeft
            // 
            this.lblRazorActiveLeft.AutoSize = true;
            this.lblRazorActiveLeft.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblRazorActiveLeft.ForeColor = System.Drawing.Color.Red;
            this.lblRazorActiveLeft.Location = new System.Drawing.Point(3, 13);
            this.lblRazorActiveLeft.Name = "lblRazorActiveLeft";
            this.lblRazorActiveLeft.Size = new System.Drawing.Size(178, 13);
            this.lblRazorActiveLeft.TabIndex = 19;
            this.lblRazorActiveLeft.Text = "(Not Active while Razor enabled)";
            this.lblRazorActiveLeft.Visible = false;
            // 
            // lblRazorPassive
            // 
            this.lblRazorPassive.AutoSize = true;
            this.lblRazorPassive.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblRazorPassive.ForeColor = System.Drawing.Color.Green;
            this.lblRazorPassive.Location = new System.Drawing.Point(89, 0);
            this.lblRazorPassive.Name = "lblRazorPassive";
            this.lblRazorPassive.Size = new System.Drawing.Size(47, 13);
            this.lblRazorPassive.TabIndex = 17;
            this.lblRazorPassive.Text = "(Active)";
            this.lblRazorPassive.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Configuration";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtRazorConfigTemplate, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 57);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 372);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // lblConfig2Header
            // 
            this.lblConfig2Header.AutoSize = true;
            this.lblConfig2Header.Location = new System.Drawing.Point(3, 0);
            this.lblConfig2Header.Name = "lblConfig2Header";
            this.lblConfig2Header.Size = new System.Drawing.Size(169, 13);
            this.lblConfig2Header.TabIndex = 13;
            this.lblConfig2Header.Text = "Configuration (Razor Template) ";
            // 
            // lblRazorActiveRight
            // 
            this.lblRazorActiveRight.AutoSize = true;
            this.lblRazorActiveRight.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblRazorActiveRight.ForeColor = System.Drawing.Color.Green;
            this.lblRazorActiveRight.Location = new System.Drawing.Point(178, 0);
            this.lblRazorActiveRight.Name = "lblRazorActiveRight";
            this.lblRazorActiveRight.Size = new System.Drawing.Size(47, 13);
            this.lblRazorActiveRight.TabIndex = 14;
            this.lblRazorActiveRight.Text = "(Active)";
            this.lblRazorActiveRight.Visible = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.lblConfig2Header);
            this.flowLayoutPanel2.Controls.Add(this.lblRazorActiveRight);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(329, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(320, 14);
            this.flowLayoutPanel2.TabIndex = 19;
            // 
            // frmPhoneConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 441);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblTestTemplate);
            this.Controls.Add(this.cmbPhoneType);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.lblExtension);
            this.Controls.Add(this.cmbExtensions);
            this.Controls.Add(this.Label1);
            this.Name = "frmPhoneConfig";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmPhoneConfig";
            this.Load += new System.EventHandler(this.frmPhoneConfig_Load);
            this.Controls.SetChildIndex(this.Label1, 0);
            this.Controls.SetChildIndex(this.cmbExtensions, 0);
            this.Controls.SetChildIndex(this.lblExtension, 0);
            this.Controls.SetChildIndex(this.Label3, 0);
            this.Controls.SetChildIndex(this.cmbLanguage, 0);
            this.Controls.SetChildIndex(this.cmbPhoneType, 0);
            this.Controls.SetChildIndex(this.lblTestTemplate, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRazorConfigTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
