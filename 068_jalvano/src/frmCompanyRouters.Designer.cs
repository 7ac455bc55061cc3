using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Data;
using System.Linq;
using Translations;
using System.Drawing;

namespace jalvano
{
    partial class frmCompanyRouters : mdiChild
    {
        // VARIABLES
        ILookup<string, int> existingMacs;

        DataTable dtCompanyRouters = null;
        DataTable dtStatus = null;
        DataTable dtConfig = null;
        DataRow companyRouterRow = null;

        // The ErrorProvider component is used to display validation errors.
        ErrorProvider ErrProvider = null;

        private IContainer components = null;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtMacAddress;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtDescription;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtIPaddress;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtType;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtRosversion;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtUptime;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtUpsince;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtCpuload;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtDate;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtLastconfigget;
        private Telerik.WinControls.UI.RadLabel radLabel12;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtLastconfigsuccess;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtLastcheckin;
        new private Telerik.WinControls.UI.RadCheckBox rcbxNat;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtSn;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtRbversion;
        private Telerik.WinControls.RadThemeManager radThemeManager1;
        private Telerik.WinControls.UI.RadTextBoxControl rtxtIflist;
        private Telerik.WinControls.UI.RadLabel radLabel14;
        private Telerik.WinControls.UI.RadLabel radLabel15;
        private Telerik.WinControls.UI.RadLabel radLabel16;

        private void frmCompanyRouters_Load(object sender, EventArgs e)
        {
            this.LoadData();
            this.BindData();

            this.HasChanges = false;
        }

        #region UPDATE FUNCTIONS...
        private void LoadData()
        {
            string strSql = "SELECT * FROM CompanyRouters";
            string[] tableNames = { "companyrouters" };
            DataTable dt = MDIMain.GetDataset("Mikrotik", tableNames, new string[] { strSql }).Tables["companyrouters"];

            // Check if mac is already assigned
            this.existingMacs = dt.AsEnumerable().ToLookup(x => x.Field<string>("RouterMacAddress"), y => y.Field<int>("CompanyID"));

            DataRow[] foundRows = dt.Select(string.Format("CompanyID = {0}", Helper.CurrentCompany));
            this.dtCompanyRouters = (foundRows.Any() ? foundRows.CopyToDataTable<DataRow>() : dt.Clone());
            this.dtCompanyRouters.TableName = "companyrouters";
        }

        private void LoadRouterData(string macaddress)
        {
            if (!string.IsNullOrWhiteSpace(macaddress) && IsValidMacAddress(macaddress))
            {
                string strSql = @"SELECT [id],[mac],[ip],[type],[rosversion],[uptime],[upsince],[cpuload],[nat],[date],[lastconfget],[lastconfsuccess],[lastcheckin],[iflist],[rbversion],[sn] FROM  [Mikrotik].[dbo].[status] (NOLOCK) WHERE [mac] = @mac";
                dtStatus = MDIMain.GetDataTable(strSql, new object[] { "@mac", macaddress });

                strSql = @"SELECT [id],[type],[mac],[config],[date] FROM  [Mikrotik].[dbo].[config] (NOLOCK) WHERE [mac] = @mac ORDER BY [date]";
                dtConfig = MDIMain.GetDataTable(strSql, new object[] { "@mac", macaddress });
            }
            else
            {
                dtStatus = null;
                dtConfig = null;
            }
        }

        private void BindData()
        {
            if (this.dtCompanyRouters.Rows.Count > 0 && base.SelectedRow != null)
            {
                this.companyRouterRow = this.dtCompanyRouters.Select("ID = " + base.SelectedRowId.ToString()).FirstOrDefault();
            }
            else
            {
                this.companyRouterRow = this.dtCompanyRouters.NewRow();
            }

            this.rtxtDescription.Text = this.companyRouterRow.GetText("Description");
            this.rtxtMacAddress.Text = CleanupMacAddress(this.companyRouterRow.GetText("RouterMacAddress"));

            LoadRouterData(this.rtxtMacAddress.Text.Trim());

            if(dtStatus != null && dtStatus.Rows.Count > 0)
            {
                DataRow dr = dtStatus.Rows[0];

                this.rtxtType.Text = dr.GetText("type");
                this.rtxtIPaddress.Text = dr.GetText("ip");
                this.rtxtRosversion.Text = dr.GetText("rosversion");
                this.rtxtUptime.Text = dr.GetText("uptime");
                DateTime? upsince = dr.GetNullableDate("upsince");
                this.rtxtUpsince.Text = upsince.HasValue ? upsince.Value.ToString("dd-MM-yyyy HH:mm:ss") : string.Empty;
                rtxtCpuload.Text = dr.GetText("cpuload");
                Helper.SetCheckBox(this.rcbxNat, dr, "nat");
                DateTime? datex = dr.GetNullableDate("date");
                this.rtxtDate.Text = datex.HasValue ? datex.Value.ToString("dd-MM-yyyy HH:mm:ss") : string.Empty;
                DateTime? lastconfget = dr.GetNullableDate("lastconfget");
                this.rtxtLastconfigget.Text = lastconfget.HasValue ? lastconfget.Value.ToString("dd-MM-yyyy HH:mm:ss") : string.Empty;
                DateTime? lastconfsuccess = dr.GetNullableDate("lastconfsuccess");
                this.rtxtLastconfigsuccess.Text = lastconfsuccess.HasValue ? lastconfsuccess.Value.ToString("dd-MM-yyyy HH:mm:ss") : string.Empty;
                DateTime? lastcheckin = dr.GetNullableDate("lastcheckin");
                this.rtxtLastcheckin.Text = lastcheckin.HasValue ? lastcheckin.Value.ToString("dd-MM-yyyy HH:mm:ss") : string.Empty;
                this.rtxtRbversion.Text = dr.GetText("rbversion");
                this.rtxtSn.Text = dr.GetText("sn");
                this.rtxtIflist.Text = dr.GetText("iflist");            
            }

            this.rtxtType.IsReadOnly = true;
            this.rtxtType.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtIPaddress.IsReadOnly = true;
            this.rtxtIPaddress.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtRosversion.IsReadOnly = true;
            this.rtxtRosversion.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtUptime.IsReadOnly = true;
            this.rtxtUptime.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtUpsince.IsReadOnly = true;
            this.rtxtUpsince.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtCpuload.IsReadOnly = true;
            this.rtxtCpuload.TextBoxElement.BackColor = Color.DarkGray;
            this.rcbxNat.Enabled = false;
            this.rtxtDate.IsReadOnly = true;
            this.rtxtDate.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtLastconfigget.IsReadOnly = true;
            this.rtxtLastconfigget.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtLastconfigsuccess.IsReadOnly = true;
            this.rtxtLastconfigsuccess.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtLastcheckin.IsReadOnly = true;
            this.rtxtLastcheckin.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtIflist.IsReadOnly = true;
            this.rtxtIflist.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtSn.IsReadOnly = true;
            this.rtxtSn.TextBoxElement.BackColor = Color.DarkGray;
            this.rtxtRbversion.IsReadOnly = true;
            this.rtxtRbversion.TextBoxElement.BackColor = Color.DarkGray;

            this.ValidateFields(false);
        }

        private bool ValidateFields(bool showmsg = true)
        {
            if (this.ErrProvider == null)
            {
                this.ErrProvider = new ErrorProvider();
                this.ErrProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            this.ErrProvider.Clear();

            string errors = string.Empty;

            if(string.IsNullOrWhiteSpace(rtxtMacAddress.Text.Trim()))
            {
                string msg = Translation.GetTranslation("This is not a valid MAC-address!");
                this.ErrProvider.SetError(this.rtxtMacAddress, msg);
                this.rtxtMacAddress.NullText = msg;

                errors += msg + Environment.NewLine;
            }
            else if(!IsValidMacAddress(rtxtMacAddress.Text.Trim()))
            {
                string msg = Translation.GetTranslation("This is not a valid MAC-address!");
                this.ErrProvider.SetError(this.rtxtMacAddress, msg);
                this.rtxtMacAddress.NullText = msg;

                errors += msg + Environment.NewLine;
            }
            else if(this.existingMacs.Contains(CleanupMacAddress(rtxtMacAddress.Text)))
            {
                string companies = string.Join(", ", this.existingMacs[CleanupMacAddress(this.rtxtMacAddress.Text)]);

                string msg = Translation.GetTranslation("Mac address already exists!") + Environment.NewLine + Translation.GetTranslation("Companies") + ": " + companies;
                this.ErrProvider.SetError(this.rtxtMacAddress, msg);
                this.rtxtMacAddress.NullText = msg;

                errors += msg + Environment.NewLine;
            }

            if (string.IsNullOrWhiteSpace(rtxtDescription.Text.Trim()))
            {
                string msg = Translation.GetTranslation("Description cannot be left empty!");
                this.ErrProvider.SetError(this.rtxtDescription, msg);
                this.rtxtDescription.NullText = msg;

                errors += msg + Environment.NewLine;
            }

            if(!string.IsNullOrWhiteSpace(errors))
            {
                if (showmsg)
                {
                    RadMessageBox.Show(errors, this.Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                return false;
            }
            return true;
        }
        #endregion

        #region SAVE

        public override bool OnSave()
        {
            base.IsSaving = true;
            bool flag = this.UpdateDataTables();
            base.IsSaving = false;
            if (flag)
            {
                base.Close();
            }

            return flag;
        }

        private bool UpdateDataTables()
        {
            if (this.ValidateFields())
            {
                bool result;
                try
                {
                    this.companyRouterRow["CompanyID"] = Helper.CurrentCompany;
                    this.companyRouterRow["RouterMacAddress"] = CleanupMacAddress(this.rtxtMacAddress.Text);
                    this.companyRouterRow["Description"] = this.rtxtDescription.Text;

                    if (this.companyRouterRow.RowState == DataRowState.Detached)
                    {
                        this.dtCompanyRouters.Rows.Add(this.companyRouterRow);
                    }

                    DataSet ds = new DataSet();
                    ds.Tables.Add(this.dtCompanyRouters.Copy());
                    this.dtCompanyRouters = MDIMain.SaveDataSet(base.Program.ID, ds).Tables["companyrouters"];

                    this.HasChanges = false;

                    result = true;
                }
                catch (Exception X)
                {
                    result = false;
                    X.ShowException(X.InnerException != null ? X.InnerException.ToString() : X.ToString());
                }
                return result;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region CHANGE DATA
        private void rtxtMacAddress_TextChanged(object sender, EventArgs e)
        {
            HasChanges = true;
        }

        private void rtxtDescription_TextChanged(object sender, EventArgs e)
        {
            HasChanges = true;
        }

        private bool IsValidMacAddress(string macaddress)
        {
            bool flag;
            try
            {
                flag = Regex.IsMatch(macaddress, @"^(?:[0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}|(?:[0-9a-fA-F]{2}-){5}[0-9a-fA-F]{2}|(?:[0-9a-fA-F]{2}){5}[0-9a-fA-F]{2}$", RegexOptions.IgnoreCase);
            }
            catch (RegexMatchTimeoutException)
            {
                flag = false;
            }
            return flag;
        }

        private string CleanupMacAddress(string macaddress)
        {
            return macaddress.ToLower().Replace(":", "").Replace("-", "").Trim();
        }
        #endregion

        #region DESIGNER
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtMacAddress = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtDescription = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtIPaddress = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtType = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtRosversion = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtUptime = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtUpsince = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtCpuload = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtDate = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtLastconfigget = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtLastconfigsuccess = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtLastcheckin = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rcbxNat = new Telerik.WinControls.UI.RadCheckBox();
            this.rtxtSn = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rtxtRbversion = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.rtxtIflist = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtMacAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIPaddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRosversion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtUptime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtUpsince)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCpuload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastconfigget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastconfigsuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastcheckin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRbversion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIflist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 15);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(74, 18);
            this.radLabel1.TabIndex = 14;
            this.radLabel1.Text = "MAC Address";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(12, 42);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(63, 18);
            this.radLabel2.TabIndex = 15;
            this.radLabel2.Text = "Description";
            // 
            // rtxtMacAddress
            // 
            this.rtxtMacAddress.Location = new System.Drawing.Point(109, 16);
            this.rtxtMacAddress.Name = "rtxtMacAddress";
            this.rtxtMacAddress.Size = new System.Drawing.Size(203, 20);
            this.rtxtMacAddress.TabIndex = 16;
            this.rtxtMacAddress.TextChanged += new System.EventHandler(this.rtxtMacAddress_TextChanged);
            // 
            // rtxtDescription
            // 
            this.rtxtDescription.Location = new System.Drawing.Point(109, 42);
            this.rtxtDescription.Name = "rtxtDescription";
            this.rtxtDescription.Size = new System.Drawing.Size(203, 74);
            this.rtxtDescription.TabIndex = 17;
            this.rtxtDescription.TextChanged += new System.EventHandler(this.rtxtDescription_TextChanged);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(12, 124);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(30, 18);
            this.radLabel3.TabIndex = 20;
            this.radLabel3.Text = "Type";
            // 
            // rtxtIPaddress
            // 
            this.rtxtIPaddress.Location = new System.Drawing.Point(109, 148);
            this.rtxtIPaddress.Name = "rtxtIPaddress";
            this.rtxtIPaddress.Size = new System.Drawing.Size(203, 20);
            this.rtxtIPaddress.TabIndex = 21;
            // 
            // rtxtType
            // 
            this.rtxtType.Location = new System.Drawing.Point(109, 122);
            this.rtxtType.Name = "rtxtType";
            this.rtxtType.Size = new System.Drawing.Size(203, 20);
            this.rtxtType.TabIndex = 22;
            // 
            // rtxtRosversion
            // 
            this.rtxtRosversion.Location = new System.Drawing.Point(109, 174);
            this.rtxtRosversion.Name = "rtxtRosversion";
            this.rtxtRosversion.Size = new System.Drawing.Size(203, 20);
            this.rtxtRosversion.TabIndex = 23;
            // 
            // rtxtUptime
            // 
            this.rtxtUptime.Location = new System.Drawing.Point(109, 200);
            this.rtxtUptime.Name = "rtxtUptime";
            this.rtxtUptime.Size = new System.Drawing.Size(203, 20);
            this.rtxtUptime.TabIndex = 24;
            // 
            // rtxtUpsince
            // 
            this.rtxtUpsince.Location = new System.Drawing.Point(109, 226);
            this.rtxtUpsince.Name = "rtxtUpsince";
            this.rtxtUpsince.Size = new System.Drawing.Size(203, 20);
            this.rtxtUpsince.TabIndex = 25;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(12, 150);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(56, 18);
            this.radLabel4.TabIndex = 26;
            this.radLabel4.Text = "IP-Addess";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(12, 176);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(60, 18);
            this.radLabel5.TabIndex = 27;
            this.radLabel5.Text = "Rosversion";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(12, 202);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(43, 18);
            this.radLabel6.TabIndex = 28;
            this.radLabel6.Text = "Uptime";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(12, 228);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(49, 18);
            this.radLabel7.TabIndex = 29;
            this.radLabel7.Text = "Up since";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(12, 254);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(55, 18);
            this.radLabel8.TabIndex = 31;
            this.radLabel8.Text = "CPU Load";
            // 
            // rtxtCpuload
            // 
            this.rtxtCpuload.Location = new System.Drawing.Point(109, 252);
            this.rtxtCpuload.Name = "rtxtCpuload";
            this.rtxtCpuload.Size = new System.Drawing.Size(203, 20);
            this.rtxtCpuload.TabIndex = 30;
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(12, 280);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(28, 18);
            this.radLabel9.TabIndex = 33;
            this.radLabel9.Text = "NAT";
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(12, 306);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(30, 18);
            this.radLabel10.TabIndex = 35;
            this.radLabel10.Text = "Date";
            // 
            // rtxtDate
            // 
            this.rtxtDate.Location = new System.Drawing.Point(109, 304);
            this.rtxtDate.Name = "rtxtDate";
            this.rtxtDate.Size = new System.Drawing.Size(203, 20);
            this.rtxtDate.TabIndex = 34;
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(12, 332);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(70, 18);
            this.radLabel11.TabIndex = 37;
            this.radLabel11.Text = "Last conf get";
            // 
            // rtxtLastconfigget
            // 
            this.rtxtLastconfigget.Location = new System.Drawing.Point(109, 330);
            this.rtxtLastconfigget.Name = "rtxtLastconfigget";
            this.rtxtLastconfigget.Size = new System.Drawing.Size(203, 20);
            this.rtxtLastconfigget.TabIndex = 36;
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(12, 358);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.Size = new System.Drawing.Size(91, 18);
            this.radLabel12.TabIndex = 39;
            this.radLabel12.Text = "Last conf success";
            // 
            // rtxtLastconfigsuccess
            // 
            this.rtxtLastconfigsuccess.Location = new System.Drawing.Point(109, 356);
            this.rtxtLastconfigsuccess.Name = "rtxtLastconfigsuccess";
            this.rtxtLastconfigsuccess.Size = new System.Drawing.Size(203, 20);
            this.rtxtLastconfigsuccess.TabIndex = 38;
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(12, 384);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Size = new System.Drawing.Size(61, 18);
            this.radLabel13.TabIndex = 41;
            this.radLabel13.Text = "Last chekin";
            // 
            // rtxtLastcheckin
            // 
            this.rtxtLastcheckin.Location = new System.Drawing.Point(109, 382);
            this.rtxtLastcheckin.Name = "rtxtLastcheckin";
            this.rtxtLastcheckin.Size = new System.Drawing.Size(203, 20);
            this.rtxtLastcheckin.TabIndex = 40;
            // 
            // rcbxNat
            // 
            this.rcbxNat.Location = new System.Drawing.Point(109, 280);
            this.rcbxNat.Name = "rcbxNat";
            this.rcbxNat.Size = new System.Drawing.Size(15, 15);
            this.rcbxNat.TabIndex = 42;
            // 
            // rtxtSn
            // 
            this.rtxtSn.Location = new System.Drawing.Point(415, 122);
            this.rtxtSn.Name = "rtxtSn";
            this.rtxtSn.Size = new System.Drawing.Size(203, 20);
            this.rtxtSn.TabIndex = 43;
            // 
            // rtxtRbversion
            // 
            this.rtxtRbversion.Location = new System.Drawing.Point(415, 96);
            this.rtxtRbversion.Name = "rtxtRbversion";
            this.rtxtRbversion.Size = new System.Drawing.Size(203, 20);
            this.rtxtRbversion.TabIndex = 44;
            // 
            // rtxtIflist
            // 
            this.rtxtIflist.Location = new System.Drawing.Point(415, 16);
            this.rtxtIflist.Multiline = true;
            this.rtxtIflist.Name = "rtxtIflist";
            this.rtxtIflist.Size = new System.Drawing.Size(203, 74);
            this.rtxtIflist.TabIndex = 45;
            // 
            // radLabel14
            // 
            this.radLabel14.Location = new System.Drawing.Point(348, 18);
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.Size = new System.Drawing.Size(30, 18);
            this.radLabel14.TabIndex = 46;
            this.radLabel14.Text = "If list";
            // 
            // radLabel15
            // 
            this.radLabel15.Location = new System.Drawing.Point(348, 98);
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.Size = new System.Drawing.Size(59, 18);
            this.radLabel15.TabIndex = 47;
            this.radLabel15.Text = "Rb version";
            // 
            // radLabel16
            // 
            this.radLabel16.Location = new System.Drawing.Point(348, 123);
            this.radLabel16.Name = "radLabel16";
            this.radLabel16.Size = new System.Drawing.Size(21, 18);
            this.radLabel16.TabIndex = 48;
            this.radLabel16.Text = "SN";
            // 
            // frmCompanyRouters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1076, 489);
            this.Controls.Add(this.radLabel16);
            this.Controls.Add(this.radLabel15);
            this.Controls.Add(this.radLabel14);
            this.Controls.Add(this.rtxtIflist);
            this.Controls.Add(this.rtxtRbversion);
            this.Controls.Add(this.rtxtSn);
            this.Controls.Add(this.rcbxNat);
            this.Controls.Add(this.radLabel13);
            this.Controls.Add(this.rtxtLastcheckin);
            this.Controls.Add(this.radLabel12);
            this.Controls.Add(this.rtxtLastconfigsuccess);
            this.Controls.Add(this.radLabel11);
            this.Controls.Add(this.rtxtLastconfigget);
            this.Controls.Add(this.radLabel10);
            this.Controls.Add(this.rtxtDate);
            this.Controls.Add(this.radLabel9);
            this.Controls.Add(this.radLabel8);
            this.Controls.Add(this.rtxtCpuload);
            this.Controls.Add(this.radLabel7);
            this.Controls.Add(this.radLabel6);
            this.Controls.Add(this.radLabel5);
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.rtxtUpsince);
            this.Controls.Add(this.rtxtUptime);
            this.Controls.Add(this.rtxtRosversion);
            this.Controls.Add(this.rtxtType);
            this.Controls.Add(this.rtxtIPaddress);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.rtxtDescription);
            this.Controls.Add(this.rtxtMacAddress);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Name = "frmCompanyRouters";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmCompanyRouters";
            this.Load += new System.EventHandler(this.frmCompanyRouters_Load);
            this.Controls.SetChildIndex(this.radLabel1, 0);
            this.Controls.SetChildIndex(this.radLabel2, 0);
            this.Controls.SetChildIndex(this.rtxtMacAddress, 0);
            this.Controls.SetChildIndex(this.rtxtDescription, 0);
            this.Controls.SetChildIndex(this.radLabel3, 0);
            this.Controls.SetChildIndex(this.rtxtIPaddress, 0);
            this.Controls.SetChildIndex(this.rtxtType, 0);
            this.Controls.SetChildIndex(this.rtxtRosversion, 0);
            this.Controls.SetChildIndex(this.rtxtUptime, 0);
            this.Controls.SetChildIndex(this.rtxtUpsince, 0);
            this.Controls.SetChildIndex(this.radLabel4, 0);
            this.Controls.SetChildIndex(this.radLabel5, 0);
            this.Controls.SetChildIndex(this.radLabel6, 0);
            this.Controls.SetChildIndex(this.radLabel7, 0);
            this.Controls.SetChildIndex(this.rtxtCpuload, 0);
            this.Controls.SetChildIndex(this.radLabel8, 0);
            this.Controls.SetChildIndex(this.radLabel9, 0);
            this.Controls.SetChildIndex(this.rtxtDate, 0);
            this.Controls.SetChildIndex(this.radLabel10, 0);
            this.Controls.SetChildIndex(this.rtxtLastconfigget, 0);
            this.Controls.SetChildIndex(this.radLabel11, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.rtxtLastconfigsuccess, 0);
            this.Controls.SetChildIndex(this.radLabel12, 0);
            this.Controls.SetChildIndex(this.rtxtLastcheckin, 0);
            this.Controls.SetChildIndex(this.radLabel13, 0);
            this.Controls.SetChildIndex(this.rcbxNat, 0);
            this.Controls.SetChildIndex(this.rtxtSn, 0);
            this.Controls.SetChildIndex(this.rtxtRbversion, 0);
            this.Controls.SetChildIndex(this.rtxtIflist, 0);
            this.Controls.SetChildIndex(this.radLabel14, 0);
            this.Controls.SetChildIndex(this.radLabel15, 0);
            this.Controls.SetChildIndex(this.radLabel16, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtMacAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIPaddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRosversion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtUptime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtUpsince)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCpuload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastconfigget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastconfigsuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastcheckin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRbversion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtIflist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
