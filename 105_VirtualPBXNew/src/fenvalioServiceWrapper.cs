/*
 * Groups company, SIP phone, phone config and queue lookups behind instance methods that hand SQL
 * text and named parameters to MDIMain's static data helpers, plus two overloads that queue mail
 * through Helper.ZalmenixData for the current company. The class keeps no state between calls
 * besides three public string fields, so methods can be called in any order.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    public class fenvalioServiceWrapper
    {
        #region variables
        public string zalmenixUserName;
        public string zalmenixPassword;
        public string zalmenixDatabase;
        #endregion

        /// <summary>
        /// Delete the company
        /// </summary>
        public void DeleteCompany(int company)
        {
            // A soft delete: the row stays and only isActive is set to 0.
            MDIMain.ExecuteNonQuery("UPDATE dbo.Companies SET isActive = 0 WHERE ID = @Company", "@Company", company);
        }

        /// <summary>
        /// Sends the email for the SIP and Password Data
        /// </summary>
        public void SendMailExtensionsKeys(string Subject, string Body, string FromMail, string ToMail, string[] FileNames, byte[][] Attachment)
        {
            // Passes empty bcc and cc; the HTML flag comes from Helper.IsHtml(Body).
            Helper.ZalmenixData.SendQMail(Helper.CurrentCompany, "ipoffice.VPBX", 1, Subject, Body, FromMail, ToMail, "", "", Helper.IsHtml(Body), FileNames, Attachment);
        }

        public void SendMailExtensionsKeys(string Subject, string Body, string FromMail, string ToMail, string bcc, string cc, string[] FileNames, byte[][] Attachment)
        {
            Helper.ZalmenixData.SendQMail(Helper.CurrentCompany, "ipoffice.VPBX", 1, Subject, Body, FromMail, ToMail, bcc, cc, Helper.IsHtml(Body), FileNames, Attachment);
        }

        /// <summary>
        /// Gets the email for the company
        /// </summary>
        public string GetCompanyEmail(int company)
        {
            // TOP 1 limits the result to a single email even if more rows matched the ID.
            return MDIMain.ExecuteScalar(" SELECT TOP 1 email FROM dbo.Companies WHERE ID = @company ", "@Company", company).ToString();
        }

        /// <summary>
        /// Gets the name for the company
        /// </summary>
        public string GetCompanyName(int company)
        {
            return MDIMain.ExecuteScalar(" SELECT TOP 1 Name FROM dbo.Companies WHERE ID = @company ", "@Company", company).ToString();
        }

        public string GetCompanyGuidID(int CompanyID)
        {
            return MDIMain.ExecuteScalar(" SELECT TOP 1 CompanyGuid FROM Companies WHERE ID = @CompanyID ", "@CompanyID", CompanyID).ToString();
        }

        /// <summary>
        /// Gets the last Contact from the database
        /// </summary>
        /// <param name="mac">MAC Address of the SIP phone</param>
        public DateTime? GetSipPhoneLastContact(string mac)
        {
            // Style 104 in CONVERT reads the text as dd.mm.yyyy; when LastContact is null the
            // value falls back to three days before the server's current date and time.
            string strSql = "SELECT COALESCE( CONVERT(DATETIME,LastContact,104),DATEADD(d,-3,GETDATE()))    FROM [PBXData].[dbo].[SIPExtensions] where IPNumber =@mac";

            object result = MDIMain.ExecuteScalar(strSql, "@mac", mac);

            return (DateTime?)result;
        }


        public DataTable GetSipPhonesByMacAddress(string mac)
        {
            // NOLOCK reads without shared locks, so uncommitted rows can appear.
            string strSql = "select extension, company from sipextensions with (nolock) where IPNumber = @mac";

            return MDIMain.GetDataTable(strSql, "@mac", mac);

        }

        public void SaveDatatable(DataTable data)
        {
            var ds = new System.Data.DataSet();
            // Adding a table that already belongs to another DataSet throws ArgumentException.
            ds.Tables.Add(data);
            this.SaveData(ds);
        }

        public System.Data.DataTable getPhoneConfigData2(string language, int company)
        {
            // Returns shared SNOM and Yealink rows whose language and company are null or match,
            // plus every row of the company. Example: for company 7 and "da", a SNOM row with null
            // company and null language is kept, a Yealink row with language "en" and null company
            // is dropped, and a row for company 7 of any type is kept.
            string sqlQuery = "Select Company, ID, Extension, PhoneType, Config, Config2, Timezone, Language, " +
                "Ringer, Use24HourFormat, CallWaiting, ShowMissedCalls, LastEdit, LastEditUser, CreatedUser FROM PhoneConfigs with (nolock) WHERE " +
                @"(PHONETYPE in ( 'SNOM', 'Yealink') and (language  is null or language = @language) and ( company is null or company = @company)) or ( company = @company)";
           

            // The two parameter names come before the two values, in matching order.
            return MDIMain.GetDataTable(sqlQuery, "@language", "@company", language, company);
        }

        public DataTable GetIpnumbers(int Company)
        {
            return MDIMain.GetDataTable("SELECT ID, Company, IP, Text, Approved, LastAccessDate FROM CompanyIPs WHERE Company = @Company", "@Company", Company);
        }

        public void SaveData(DataSet ds)
        {
            MDIMain.saveData(ds);
        }

        public DataSet getData2(int Company, string role, string Username)
        {
            return MDIMain.GetVirtualPbxData(Company, role, Username);
        }

        public Dictionary<string, string> GetQueueStrategiesWithDesc() 
        {
            DataTable data = MDIMain.GetDataTable("select Name, Description from QueueStrategies order by Description");
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (DataRow dr in data.Rows)
                dict.Add(dr["Name"].ToString(), dr["Description"].ToString());
            return dict;
        }



        public double GetMinutesFrom(DateTime start)
        {
            // Local time is used; a start in the future gives a negative result, and a start 90
            // seconds ago gives 1.5.
            TimeSpan span = DateTime.Now.Subtract(start);
            return span.TotalMinutes;
        }
    }
}
