/*
 * Declares every operation the order service exposes to this client. They cover login and token
 * handling, lookups, generic SQL and stored-procedure access, saving DataSets and tables, print
 * jobs and mail. Many calls come in pairs: a plain form that returns a DataSet, a DataTable or a
 * typed object, and a Zipped form with the same inputs that returns a byte array. No operation
 * sets IsOneWay, so even the void ones are request-reply: the caller waits until the service
 * finishes and receives its faults.
 */
using System.Data;
using System.ServiceModel;
using WebOrderDB;
using WebOrderModel;
using WCFServiceClasses = WebOrderModel.WCFServiceClasses;

namespace WCFOrderServiceApi.WCF
{
    /// <summary>
    /// The order service's contract as this client calls it: one operation for each call that
    /// WCFOrderService passes through its invoker, with the same names and parameters. The
    /// service reads the session token from the "TokenHeader" message header in namespace
    /// "TokenNameSpace" (see WebOrderModel.WCFServiceClasses.TokenControl), which
    /// WCFServiceInvoker adds to every call.
    /// </summary>
    [ServiceContract]
    public interface IWCFOrderService
    {
        /// <summary>
        /// Takes no input; a true or false result, or a fault, is all a caller gets back.
        /// </summary>
        [OperationContract]
        bool HealthCheck();

        /// <summary>
        /// WCF rejects two operations with the same name unless OperationContract sets Name, so
        /// each login variant has its own suffix; several later variants add a clientinfo string
        /// after wloperatorid.
        /// </summary>
        [OperationContract]
        LoginResult ValidateUserNoErp(string user, string pass, string language, string wloperatorid);

        [OperationContract]
        LoginResult ValidateUserNoErp2(string user, string pass, string language, string wloperatorid, string clientinfo);

        [OperationContract]
        LoginResult ValidateUserLight(string user, string pass, string language, string wloperatorid);

        [OperationContract]
        LoginResult ValidateUserLight2(string user, string pass, string language, string wloperatorid, string clientinfo);

        [OperationContract]
        byte[] ValidateUserLight2Zipped(string user, string pass, string language, string wloperatorid, string clientinfo);

        [OperationContract]
        LoginResult ValidateUser2(string user, string pass, string language, string wloperatorid);

        [OperationContract]
        LoginResult ValidateUser3(string user, string pass, string language, string wloperatorid, string clientinfo);

        [OperationContract]
        byte[] ValidateUser3Zipped(string user, string pass, string language, string wloperatorid, string clientinfo);

        /// <summary>
        /// Takes the same inputs as ValidateUser3Zipped, plus a jwtToken string at the end.
        /// </summary>
        [OperationContract]
        byte[] ValidateUser3ZippedIncludeToken(string user, string pass, string language, string wloperatorid, string clientinfo, string jwtToken);

        [OperationContract]
        byte[] ValidateUser3ZippedTest(string user, string pass, string language, string wloperatorid, string clientinfo);

        /// <summary>
        /// Takes a token string in place of the user name and password; the remaining inputs match
        /// the zipped login calls.
        /// </summary>
        [OperationContract]
        byte[] TokenLoginZipped(string token, string language, string wloperatorid, string clientinfo);

        /// <summary>
        /// Takes the operator id as an int, where the other logins pass wloperatorid as a string,
        /// and returns MobileLoginResult instead of LoginResult.
        /// </summary>
        [OperationContract]
        MobileLoginResult MobileLogin(string user, string pass, int WlOperatorId);

        [OperationContract]
        byte[] GetCompaniesZipped();

        [OperationContract]
        DataTable GetCompanies();

        [OperationContract]
        jalvoTraSetup GetERPSetup(int company);

        [OperationContract]
        DataSet GetData2(int Company, string role, string Username);

        [OperationContract]
        Translation[] GetTranslations(string language);

        [OperationContract]
        byte[] GetTranslationsZipped(string language);

        [OperationContract]
        DataTable GetTranslationAsDataTable(string language);

        /// <summary>
        /// Returns nothing, yet the caller still waits for it to complete; Save and SaveZipped are
        /// the forms that hand a result back.
        /// </summary>
        [OperationContract]
        void SaveData(DataSet ds);

        [OperationContract]
        byte[] GetTasksZipped(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos);

        [OperationContract]
        DataSet GetTasks(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos);

        [OperationContract]
        DataTable GetReportTexts();

        [OperationContract]
        byte[] GetStoredInputParameters2(string storednamed, int jalvoTra);

        [OperationContract]
        SqlParameterInfo[] GetStoredInputParameters(string storednamed);

        [OperationContract]
        DataSet GetReportText(int reportid);

        [OperationContract]
        byte[] GetColumnFormattings(int jalvoTraID);

        /// <summary>
        /// params object[] is only a C# calling convenience: on the wire the values travel as one
        /// object array, so each value must be of a type the service's serializer can handle.
        /// </summary>
        [OperationContract]
        TableEditData GetTableEditData(int jalvoTraID, int company, string filter, params object[] parameters);

        [OperationContract]
        void ClearCache();

        [OperationContract]
        string CallRubyGenerator();

        [OperationContract]
        TableEditData GetTableEditData2(bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters);

        /// <summary>
        /// The first bool is RefreshForceAll; GetTableEditDataZipped2 moves it to an optional slot
        /// after filter.
        /// </summary>
        [OperationContract]
        byte[] GetTableEditDataZipped(bool RefreshForceAll, bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters);

        [OperationContract]
        byte[] GetProgramData(int jalvoTraID, int company, params object[] parameters);

        /// <summary>
        /// RefreshForceAll is optional but sits before params, so a caller that passes parameters
        /// positionally must also pass RefreshForceAll, or a leading bool argument is bound to it.
        /// The false default exists only at the C# call site and is not part of the message.
        /// </summary>
        [OperationContract]
        byte[] GetTableEditDataZipped2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll = false, params object[] parameters);

        [OperationContract]
        DataTable GetTableColumnDataTypes(string tablename);

        /// <summary>
        /// Takes raw SQL text with its values in parameters; the SetTimeOut form adds a timeout int
        /// whose unit the contract does not state.
        /// </summary>
        [OperationContract]
        byte[] GetDataTableZipped(string sql, params object[] parameters);

        [OperationContract]
        byte[] GetDataTableZippedSetTimeOut(string sql, int timeout, params object[] parameters);

        [OperationContract]
        byte[] GetDataTable2Zipped(int jalvoTra, string filter, params object[] parameters);

        /// <summary>
        /// EnumSelectDB selects the database here and in GetDataset3Zipped and ExecuteNonQuery2,
        /// while GetDataset4Zipped and ExecuteNonQuery3 name the database as a string.
        /// </summary>
        [OperationContract]
        byte[] GetDataTable3Zipped(WCFServiceClasses.EnumSelectDB db, string sql, params object[] parameters);

        [OperationContract]
        int GetExtensionStartNo(string tablename, int company, bool startfrombegining);

        /// <summary>
        /// Here sql comes first and the EnumSelectDB second, the reverse of the order in
        /// GetDataTable3Zipped.
        /// </summary>
        [OperationContract]
        DataTable GetDataTable(string sql, WCFServiceClasses.EnumSelectDB dbtype, params object[] parameters);

        [OperationContract]
        DataTable GetDataTableSetTimeout(string sql, WCFServiceClasses.EnumSelectDB dbtype, int timeout, params object[] parameters);

        [OperationContract]
        DataTable GetDataTable2(int jalvoTra, string filter, params object[] parameters);

        [OperationContract]
        object ExecuteScalar(string sql, params object[] parameters);

        [OperationContract]
        int ExecuteNonQuery(string sql, params object[] parameters);

        /// <summary>
        /// Takes several SQL strings but only one parameters array, and returns a single int.
        /// </summary>
        [OperationContract]
        int ExecuteNonQuery2(WCFServiceClasses.EnumSelectDB selectedDb, string[] sql, params object[] parameters);

        [OperationContract]
        int ExecuteNonQuery3(string database, string[] sql, params object[] parameters);

        /// <summary>
        /// tablenames and sqls are separate arrays, and nothing in the contract ties their lengths
        /// together.
        /// </summary>
        [OperationContract]
        byte[] GetDataset2Zipped(string[] tablenames, string[] sqls, params object[] parameters);

        [OperationContract]
        byte[] GetDataset3Zipped(WCFServiceClasses.EnumSelectDB db, string[] tablenames, string[] sqls, params object[] parameters);

        [OperationContract]
        byte[] GetDataset4Zipped(string database, string[] tablenames, string[] sqls, params object[] parameters);

        /// <summary>
        /// DBType comes after the arrays here, while GetDataset3Zipped takes it first.
        /// </summary>
        [OperationContract]
        DataSet GetDataset2(string[] tablenames, string[] sqls, WCFServiceClasses.EnumSelectDB DBType, params object[] parameters);

        /// <summary>
        /// recordid is an array, so one call can cover several records.
        /// </summary>
        [OperationContract]
        void CreatePrintJob(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc);

        /// <summary>
        /// Attachment names and contents arrive as two separate arrays; the contract does not
        /// require them to have the same length.
        /// </summary>
        [OperationContract]
        void CreatePrintJob2(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes);

        /// <summary>
        /// Matches CreatePrintJob2, except that the job type is a plain int instead of
        /// EnumPrintJobType.
        /// </summary>
        [OperationContract]
        void CreatePrintJob3(int printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes);

        [OperationContract]
        byte[] GetDatasetZipped(int jalvoTra, string tables, params object[] parameters);

        [OperationContract]
        DataSet GetDataset(int jalvoTra, string tables, params object[] parameters);

        [OperationContract]
        byte[] GetOrderZipped(int jalvoTraID, int orderid, int company, bool fillookupCombos);

        [OperationContract]
        DataSet GetOrder(int jalvoTraID, int orderid, int company, bool fillookupCombos);

        [OperationContract]
        DataTable GetCPRPostdistrikt(string VejAdrNavn);

        [OperationContract]
        DataSet GetCompany(int erpProgramId, int companyid, bool fillookupCombos);

        [OperationContract]
        void ExecuteStored(string name, params object[] parameters);

        [OperationContract]
        DataSet GetOrders(int company);

        /// <summary>
        /// Takes the table as a byte array and a program id but no company, which SaveTable takes
        /// as a separate int.
        /// </summary>
        [OperationContract]
        byte[] SaveTableZipped(byte[] dtTable, int programid);

        [OperationContract]
        DataTable SaveTable(DataTable dt, int programid, int company);

        [OperationContract]
        int SaveTask(DataSet ds, int wlOperatorId);

        [OperationContract]
        bool DeleteFile(int fileid);

        [OperationContract]
        bool SetFileDescription(int fileid, string description);

        /// <summary>
        /// Saves2Zipped has the same shape but takes a database string in place of programid.
        /// </summary>
        [OperationContract]
        byte[] SaveZipped(byte[] dsBytes, int programid, bool returnResult);

        [OperationContract]
        DataSet Save(DataSet ds, int programid);

        [OperationContract]
        void SendEmailwithManyAttachment(string msg, string body, string from, string to, string bcc, string cc, string[] filename, byte[][] attachment);

        /// <summary>
        /// Differs from SendEmailwithManyAttachment only by the isHtml flag placed before the
        /// attachment arrays.
        /// </summary>
        [OperationContract]
        void SendEmailwithManyAttachment2(string msg, string body, string from, string to, string bcc, string cc, bool isHtml, string[] filename, byte[][] attachment);

        [OperationContract]
        void SendEmailwithAttachment(string msg, string body, string from, string to, string bcc, string cc, string filename, byte[] attachment);

        [OperationContract]
        void LogProgramErrors(string programName, string userName, int companyID, string companyName, string operatingSystemVersion, string error, string log, string clientName);

        [OperationContract]
        void SendEmail(string msg, string body, string from, string to, string bcc);

        [OperationContract]
        bool ValidateLoggedUser();

        [OperationContract]
        int GetLatestCompanyId(int wlOperatorid);

        [OperationContract]
        void DeleteToken(string Token);

        /// <summary>
        /// Takes only a count named Second and nothing that identifies the token, unlike
        /// DeleteToken, which names the token.
        /// </summary>
        [OperationContract]
        void SetTokenToExpireDate(int Second);

        [OperationContract]
        byte[] Saves2Zipped(byte[] dsBytes, string database, bool returnResult);

        /// <summary>
        /// filename and attachment default to null, so a call without attachments can stop after
        /// ishtml; these defaults exist only at the C# call site.
        /// </summary>
        [OperationContract]
        void SendQMail(int company, string programname, int recid, string subject, string body, string from, string to, string bcc, string cc, bool ishtml, string[] filename = null, byte[][] attachment = null);

        /// <summary>
        /// Takes the same inputs as GetTableEditDataZipped2, but RefreshForceAll is required and a
        /// MyTableEditData object comes back instead of bytes.
        /// </summary>
        [OperationContract]
        MyTableEditData GetMyTableEditData2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll, params object[] parameters);

        /// <summary>
        /// The NotCompressed calls return typed objects for the same inputs as
        /// GetStoredInputParameters2 and GetProgramData, which return byte arrays.
        /// </summary>
        [OperationContract]
        MySqlStoredInfo GetStoredInputParametersNotCompressed(string storednamed, int jalvoTra);

        [OperationContract]
        MyProgramData GetProgramDataNotCompressed(int jalvoTraID, int company, params object[] parameters);
    }
}
