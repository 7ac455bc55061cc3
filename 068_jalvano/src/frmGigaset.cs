using CookComputing.XmlRpc;
using jalvoTra;
using jalvano.Gigaset;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using System.Data;
using Translations;

namespace jalvano
{
    public partial class frmGigaset : mdiChild
    {
        private const string providerName = "zalmenix";
        private const string providerURL = "https://prov-gs.zalmenix.example/AutoConfig.aspx?mac=%MACD";
        string selectedExtension;
        IGigasetRedirect proxy { get; set; }
        DataTable dtExtensions { get; set; }
        DataTable dtPhoneTypes { get; set; }
        DataTable dtAllExtensions { get; set; }
        List<Device> Devices { get; set; }
        private bool IsStartedProxy = false;
        public frmGigaset()
        {
            InitializeComponent();
        }

        private void frmGigaset_Load(object sender, EventArgs e)
        {
            try
            {
                ShowWaitForm();
                TranslateNow();
                FillExtensions();
            }
            finally
            {
                // Reset in finally so a failed reload does not leave the form marked as changed.
                HasChanges = false;
                HideWaitForm();
            }
        }

        /// <summary>
        /// This function fullfills ComboBox information SIP and PhoneTypes
        /// Also it fullfills information of GetAllSIPExtensionMACAddresses from datatable
        /// </summary>
        void FillExtensions()
        {
            // Only phone types whose Producer is 'gigaset' are loaded; this replaces the fixed
            // designer items.
            dtPhoneTypes = MDIMain.GetDataTable($@"SELECT PhoneType FROM [PBXCommon].[dbo].[PhoneTypes] WITH(NOLOCK) WHERE NOT PhoneType IS NULL AND Producer = 'gigaset'");
            SetComboSource(cmbPhoneType, dtPhoneTypes, "PhoneType", "PhoneType");

            // Not filtered by company, so List can resolve phone types for devices of any company.
            dtAllExtensions = MDIMain.GetDataTable($@"SELECT distinct IPNumber,PhoneType, Extension FROM 
                                                     	 [PBXdata].[dbo].[SIPExtensions] WITH(NOLOCK) 
                                                     WHERE 
                                                     	 Closed IS NULL AND
                                                     	 IPNumber IS NOT NULL AND
                                                     	 PhoneType IN (SELECT PhoneType FROM [PBXCommon].[dbo].[PhoneTypes] WITH(NOLOCK) WHERE NOT PhoneType IS NULL AND Producer = 'gigaset')");

            // Filtered by the active company; this table drives both the extension combo and the
            // All / Dereg All MAC lists.
            dtExtensions = MDIMain.GetDataTable($@"SELECT Extension, IPNumberFull FROM 
                                                	[PBXdata].[dbo].[SIPExtensions] WITH(NOLOCK) 
                                                WHERE 
                                                	Company = @Company AND
                                                	Closed IS NULL AND
                                                	IPNumberFull IS NOT NULL AND
                                                	PhoneType IN (SELECT PhoneType FROM [PBXCommon].[dbo].[PhoneTypes] WITH(NOLOCK) WHERE NOT PhoneType IS NULL AND Producer = 'gigaset')"
                                                ,"@Company", this.ActiveCompany);
            SetComboSource(cmbExtensions, dtExtensions, "Extension", "IPNumberFull");
            // With no Gigaset extensions the single and bulk command buttons are disabled; List
            // and the MAC test stay usable.
            EnabledChange(dtExtensions.Rows.Count > 0);
        }

        /// <summary>
        /// SSL certificate validation callback. Only certificates without policy errors are accepted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        private bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Creating the XML-RPC proxy for the Gigaset provisioning redirect service
        /// </summary>
        void StartProxy()
        {
            // This sets a process-wide static, so it affects every HTTPS call in the application,
            // not just this proxy.
            ServicePointManager.ServerCertificateValidationCallback = new
            System.Net.Security.RemoteCertificateValidationCallback(OnValidateCertificate);

            proxy = (IGigasetRedirect)XmlRpcProxyGen.Create(typeof(IGigasetRedirect));
            proxy.Credentials = new NetworkCredential(providerName, "<provisioning-password>");
            // Each XML-RPC call opens a fresh connection; Timeout is in milliseconds, so 30000 is
            // 30 seconds per call.
            proxy.KeepAlive = false;
            proxy.Timeout = 30000;
        }

        /// <summary>
        /// Send selected command {commandType} with search SIP type command like Register, Deregister and Check
        /// </summary>
        /// <param name="CommandType"></param>
        void Command(GigasetCommandType CommandType, bool IsStartProxy = false)
        {
            try
            {
                ShowWaitForm();
                // The proxy is built once per form; passing IsStartProxy rebuilds it and
                // reinstalls the certificate callback. List always passes true.
                if (!IsStartedProxy || IsStartProxy)
                {
                    IsStartedProxy = true;
                    StartProxy();
                }
                object[] ret = null;
                // Computed for every command even though only RegisterAll and DeregisterAll use
                // it.
                var macAddresses = GetAllSIPExtensionMACAddresses().ToArray();
                // SelectedValue is IPNumberFull (see FillExtensions); null when the list is empty,
                // which is why EnabledChange disables the single-device buttons then.
                selectedExtension = cmbExtensions.SelectedValue != null ? cmbExtensions.SelectedValue.ToString() : null;
                switch (CommandType)
                {
                    case GigasetCommandType.List:
                        GetDevices();
                        // Only devices whose MAC matched an extension get a PhoneType, so
                        // unmatched ones never pass this filter. Needs a phone type selected, or
                        // SelectedValue is null and ToString throws.
                        ret = Devices.Where(p => p.PhoneType == cmbPhoneType.SelectedValue.ToString()).ToArray();
                        break;
                    case GigasetCommandType.Register:
                        ret = proxy.registerDevice(selectedExtension, providerURL, providerName);
                        SaveRegisteredGigaset(ret);
                        break;

                    case GigasetCommandType.Deregister:
                        ret = proxy.deregisterDevice(selectedExtension);
                        DeleteDeregisteredGigaset(ret);
                        break;

                    case GigasetCommandType.Check:
                        ret = proxy.checkDevice(selectedExtension);
                        break;

                    case GigasetCommandType.RegisterAll:
                        // registerDeviceList answers per MAC in the same order as macAddresses, so
                        // result[i] belongs to MacAddr[i - 1]; result[0] is the overall success
                        // flag. Reordering or filtering macAddresses between the call and the save
                        // would pair passwords with the wrong phones.
                        ret = proxy.registerDeviceList(macAddresses, providerURL, providerName);
                        SaveAllRegisteredGigaset(ret, macAddresses);
                        break;

                    case GigasetCommandType.DeregisterAll:
                        ret = proxy.deregisterDeviceList(macAddresses);
                        DeleteAllDeregisteredGigaset(ret, macAddresses);
                        break;

                    case GigasetCommandType.URLOrMACTest:
                        using (var frmTestMACs = new frmGigasetMacAndIPTest())
                        {
                            frmTestMACs.URL = providerURL;
                            if (frmTestMACs.ShowDialog() == DialogResult.OK)
                            {
                                ret = proxy.checkDevice(frmTestMACs.MAC);
                            }
                        }
                        break;
                }
                // A null ret, such as a cancelled MAC test, clears the box and shows nothing.
                DisplayIntheOutput(ret);
            }
            finally
            {
                HideWaitForm();
            }
        }

        /// <summary>
        /// If register is successful, save to database MAC address and generated password
        /// Because registered phone does not send password so we must have to save it on our database.
        /// </summary>
        void SaveRegisteredGigaset(object[] result)
        {
            if (result != null)
            {
                if ((bool)result[0])
                {
                    // The reply looks like "OK:secret"; splitting into at most 2 parts keeps any
                    // ':' inside the password. The password is read only from an OK reply.
                    string[] response_1 = result[1].ToString().Split(new char[] { ':' }, 2);

                    if (response_1[0] == "OK")
                    {
                        string password = response_1[1];
                        // The stored Mac is the second element of the checkDevice reply, not the
                        // selected value, so this makes one more service call after registration.
                        var MacAddress = proxy.checkDevice(selectedExtension)[1];
                        DataTable dtMacAddresses = MDIMain.GetDataTable($"SELECT Mac FROM [PBXData].[dbo].[GigasetProvisioningPasswords] WHERE Mac = @Macadress", new object[] { "@Macadress", MacAddress });

                        // A MAC that already has a row gets the new password from this
                        // registration written over the old one.
                        if (dtMacAddresses.Rows.Count == 0)
                            MDIMain.ExecuteNonQuery($"INSERT INTO [PBXData].[dbo].[GigasetProvisioningPasswords] (Mac, Password) VALUES(@macAdress, @password)", new object[] { "@macAdress", "@password", MacAddress, password });
                        else
                            MDIMain.ExecuteNonQuery($"UPDATE [PBXData].[dbo].[GigasetProvisioningPasswords] SET Password = @password WHERE Mac = @macAdress", new object[] { "@macAdress", "@password", MacAddress, password });
                    }
                }
            }
        }

        /// <summary>
        /// If register is successful, save to database MAC address and create password
        /// Because registered phone does not send password so we must have to save it on our database.
        /// </summary>
        void SaveAllRegisteredGigaset(object[] result, string[] MacAddr)
        {
            if (result != null)
            {
                if ((bool)result[0])
                {
                    // Index 0 is the success flag, so per-device answers start at 1.
                    for (int i = 1; i < result.Length; i++)
                    {
                        string[] response_1 = result[i].ToString().Split(new char[] { ':' }, 2);

                        if (response_1[0] == "OK")
                        {
                            string password = response_1[1];
                            var MacAddress = proxy.checkDevice(MacAddr[i - 1])[1];
                            DataTable dtMacAddresses = MDIMain.GetDataTable($"SELECT Mac FROM [PBXData].[dbo].[GigasetProvisioningPasswords] WHERE Mac = @Macadress", new object[] { "@Macadress", MacAddress });

                            if (dtMacAddresses.Rows.Count == 0)
                                MDIMain.ExecuteNonQuery($"INSERT INTO [PBXData].[dbo].[GigasetProvisioningPasswords] (Mac, Password) VALUES(@macAdress, @password)", new object[] { "@macAdress", "@password", MacAddress, password });
                            else
                                MDIMain.ExecuteNonQuery($"UPDATE [PBXData].[dbo].[GigasetProvisioningPasswords] SET Password = @password WHERE Mac = @macAdress", new object[] { "@macAdress", "@password", MacAddress, password });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If de-register is successful because registered phone does not send password so we must have to remove it from our database.
        /// </summary>
        void DeleteDeregisteredGigaset(object[] result)
        {
            if (result != null)
            {
                if ((bool)result[0])
                {
                    // selectedExtension is IPNumberFull; only the part before the first '-' is
                    // used as the Mac key. A value without '-' is used whole.
                    string MacAddress = selectedExtension.Split(new char[] { '-' }, 2)[0];
                    MDIMain.ExecuteNonQuery($"Delete [PBXData].[dbo].[GigasetProvisioningPasswords] Where Mac = @Macadress", new object[] { "@Macadress", MacAddress });
                }
            }
        }

        /// <summary>
        /// If de-register is successful because registered phone does not send password so we must have to remove it from our database.
        /// </summary>
        void DeleteAllDeregisteredGigaset(object[] result, string[] MacAddr)
        {
            if (result != null)
            {
                if ((bool)result[0])
                {
                    // Index 0 is the success flag, so per-device answers start at 1; only a
                    // device answered "OK" was deregistered and loses its row.
                    for (int i = 1; i < result.Length; i++)
                    {
                        string MacAddress = MacAddr[i - 1].ToString().Split(new char[] { '-' }, 2)[0];
                        if (result[i].ToString() == "OK")
                            MDIMain.ExecuteNonQuery($"Delete [PBXData].[dbo].[GigasetProvisioningPasswords] Where Mac = @Macadress", new object[] { "@Macadress", MacAddress });
                    }
                }
            }
        }

        /// <summary>
        /// Coming Result put it into TextBox for check what is the answer from API AutoProvision command
        /// </summary>
        /// <param name="ret"></param>
        void DisplayIntheOutput(object[] ret)
        {
            txtShowResults.Clear();
            StringBuilder output = new StringBuilder();
            if (ret != null)
            {
                foreach (var item in ret)
                {
                    output.AppendLine(item.ToString());
                }
                // "End" marks the end of the output so an empty result still shows something.
                txtShowResults.Text += output.ToString() + "End";
            }
        }
        /// <summary>
        /// List all available Gigaset devices
        /// </summary> 
        List<Device> GetDevices()
        {
            object[] ret = proxy.listDevices();
            this.Devices = new List<Device>();
            foreach (object[] item in ret)
            {
                DateTime lastDate;
                Device newItem = new Device();
                newItem.MACAddress = item[0].ToString();
                newItem.ProvidersName = item[1].ToString();
                newItem.ProvisioningURL = item[2].ToString();
                // An unparsable last-request date is shown as the current time rather than failing
                // the list.
                newItem.LastRequest = DateTime.TryParse(item[3].ToString(), out lastDate) ? lastDate : DateTime.Now;


                // DataTable.Select uses its own expression syntax; doubling quotes keeps a MAC
                // containing ' from breaking the filter.
                var selectedRows = dtAllExtensions.Select($@"IPNumber = '{newItem.MACAddress.Replace("'", "''")}'");
                if (selectedRows.Count() > 0)
                {
                    newItem.PhoneType = selectedRows[0]["PhoneType"].ToString();
                }
                this.Devices.Add(newItem);
            }
            return this.Devices;
        }

        /// <summary>
        /// Get all MAC addresses of the Gigaset SIP extensions of the active company.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllSIPExtensionMACAddresses()
        {
            List<string> list = new List<string>();
            foreach (DataRow item in dtExtensions.Rows)
            {
                // Blank values and duplicates are skipped, so the order here is the order the bulk
                // calls and their result indexes follow.
                string macAddress = item["IPNumberFull"]?.ToString() ?? "";
                if ((!string.IsNullOrWhiteSpace(macAddress)) && (!list.Contains(macAddress)))
                    list.Add(macAddress);
            }
            return list;
        }

        /// <summary>
        /// If SIP extensions are zero we must disable them in the form. User can't send commands
        /// </summary>
        /// <param name="IsEnabled"></param>
        void EnabledChange(bool IsEnabled)
        {
            cmbExtensions.Enabled = IsEnabled;
            btnRegister.Enabled = IsEnabled;
            btnDeregister.Enabled = IsEnabled;
            btnCheck.Enabled = IsEnabled;
            btnAll.Enabled = IsEnabled;
            btnAllDereg.Enabled = IsEnabled;
        }

        /// <summary>
        /// List Gigaset phones includin added provisioning url and Mac addresses
        /// </summary>

        private void btnList_Click(object sender, EventArgs e)
        {
            Command(GigasetCommandType.List, true);
        }

        /// <summary>
        ///  Register one Gigaset Phone
        /// </summary>

        private void btnRegister_Click(object sender, EventArgs e)
        {
            string result = String.Format(Translation.GetTranslation("Do you want to register {0} extension?"), cmbExtensions.SelectedValue);
            DialogResult response = RadMessageBox.Show(result, Translation.GetTranslation("WARNING").ToUpper(), MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (response == DialogResult.Yes)
            {
                Command(GigasetCommandType.Register);
            }
        }

        /// <summary>
        /// Deregister one Gigaset phone
        /// </summary>

        private void btnDeregister_Click(object sender, EventArgs e)
        {

            string result = String.Format(Translation.GetTranslation("Do you want to deregister {0} extension?"), cmbExtensions.SelectedValue);
            DialogResult response = RadMessageBox.Show(result, Translation.GetTranslation("WARNING").ToUpper(), MessageBoxButtons.YesNo, RadMessageIcon.Question);
            if (response == DialogResult.Yes)
                Command(GigasetCommandType.Deregister);
        }
        /// <summary>
        /// Check mac address if it was registered
        /// </summary>

        private void btnCheck_Click(object sender, EventArgs e)
        {
            Command(GigasetCommandType.Check);
        }

        /// <summary>
        /// Register all Gigaset sip extensions of the active company
        /// </summary>

        private void btnAll_Click(object sender, EventArgs e)
        {
            string result = String.Format(Translation.GetTranslation("Do you want to register all extension for this '{0}: {1}' company?"), ActiveCompany, Helper.company.name);
            DialogResult response = RadMessageBox.Show(result, Translation.GetTranslation("WARNING").ToUpper(), MessageBoxButtons.YesNo, RadMessageIcon.Question);

            if (response == DialogResult.Yes)
                Command(GigasetCommandType.RegisterAll);
        }

        /// <summary>
        /// Deregister all Gigaset sip extensions of the active company
        /// </summary>

        private void btnAllDereg_Click(object sender, EventArgs e)
        {
            string result = String.Format(Translation.GetTranslation("Do you want to deregister all extension for this '{0}: {1}' company?"), ActiveCompany, Helper.company.name);
            DialogResult response = RadMessageBox.Show(result, Translation.GetTranslation("WARNING").ToUpper(), MessageBoxButtons.YesNo, RadMessageIcon.Question);

            if (response == DialogResult.Yes)
                Command(GigasetCommandType.DeregisterAll);
        }

        /// <summary>
        ///  Check a MAC address entered by the user against the provisioning service
        /// </summary>
        private void btnUrlOrMacTest_Click(object sender, EventArgs e)
        {
            Command(GigasetCommandType.URLOrMACTest);
        }

        public override void OnCompanyChanged()
        {
            // Company change and refresh rerun the full load, reloading all three tables for the
            // new company.
            frmGigaset_Load(null, null);
        }
        public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
        {
            frmGigaset_Load(null, null);
        }
    }
}
