/*
 * Wraps a WCF order service endpoint in a client class that implements the same IWCFOrderService
 * contract, forwarding every call through one WCFServiceInvoker built from the endpoint address.
 * The login methods (the ValidateUser* family, MobileLogin and TokenLoginZipped) copy the token
 * from their reply onto that shared invoker, and Close later reads it from there. Zipped login
 * replies are decoded by GetTokenForZippedLogin only to pull out the token, and the caller still
 * receives the raw bytes. Most other methods pass arguments and results through untouched;
 * GetTableEditDataZipped rewrites DBNull parameters first, and Save2 compresses and decompresses
 * around Saves2Zipped. Close releases the invoker, so it has to be the last call made on an
 * instance.
 */
#region

using System;
using System.Data;
using WebOrderModel;
using WebOrderDB;
using WCFOrderServiceApi.WCF;
using WCFServiceClasses = WebOrderModel.WCFServiceClasses;

#endregion

namespace WCFOrderServiceApi
{
    /// <summary>
    /// Client for the order service. The login methods store the returned token,
    /// which is then used for the following calls.
    /// </summary>
    public class WCFOrderService : IWCFOrderService
    {
        /// <summary>
        /// The single invoker behind every call in this class, and also the holder of the session
        /// token through its Token property. It is created once in the constructor and set to null
        /// by Close. After Close, any method that reaches it throws NullReferenceException, and
        /// that includes SetToken.
        /// </summary>
        private WCFServiceInvoker _serviceInvoker;

        /// <summary>
        /// Only the invoker is built here; no token is set until a login method or SetToken
        /// supplies one.
        /// </summary>
        public WCFOrderService(string endpointAddress)
        {
            _serviceInvoker = new WCFServiceInvoker(endpointAddress);
        }

        /// <summary>
        /// The whole block runs only when an invoker exists and carries a non-empty token. With a
        /// null or empty token the call returns without doing anything. Passing false for
        /// DeleteToken skips the delete request to the service but still disposes the invoker and
        /// clears the field.
        /// </summary>
        public void Close(bool DeleteToken = true)
        {
            if (_serviceInvoker != null && !string.IsNullOrEmpty(_serviceInvoker.Token))
            {
                // This step must come before Dispose, because DeleteToken sends its request
                // through this same invoker. In the other order the request would go through a
                // disposed invoker, and after the next lines the field is null.
                if (DeleteToken)
                    this.DeleteToken(_serviceInvoker.Token);

                _serviceInvoker.Dispose();
                // Clearing the field makes a second Close harmless, because the null check above
                // then fails. It also means every other method on this instance throws from now
                // on.
                _serviceInvoker = null;
            }
        }

        /// <summary>
        /// Overwrites the invoker's token without any check. Setting null or an empty string here
        /// also makes a later Close skip both the token deletion and the disposal, since its guard
        /// tests for a non-empty token.
        /// </summary>
        public void SetToken(string Token)
        {
            _serviceInvoker.Token = Token;
        }

        /// <summary>
        /// Stores the token carried inside a compressed login reply, then returns the very same
        /// array it received, still compressed, so callers get the service's reply unchanged.
        /// Decoding happens only when the array is non-null, its length is not 1 and its first byte
        /// is not 1. For example, a one-byte reply such as {1} or {0} comes back untouched, and so
        /// does a longer reply whose first byte is 1. In those cases the current token stays as it
        /// was.
        /// </summary>
        private byte[] GetTokenForZippedLogin(byte[] bytes)
        {
            if (bytes != null && bytes.Length != 1 && bytes[0] != 1)
            {
                // Only the Token of the decompressed login result is used; the object itself is
                // discarded once the token is stored.
                var resultLogin = MyLoginResult.Decompress(bytes);
                SetToken(resultLogin.Token);
            }
            return bytes;
        }

        #region IWCFOrderService Implementation

        /// <summary>
        /// This method and most below hand InvokeService a lambda that calls the same-named
        /// contract method with the same arguments. Whatever the invoker returns is passed back
        /// without inspection.
        /// </summary>
        public bool HealthCheck()
        {
            var result = _serviceInvoker.InvokeService<IWCFOrderService, bool>(p => p.HealthCheck());
            return result;
        }

        /// <summary>
        /// The token is copied only when the service returns a result, so a null result leaves any
        /// earlier token in place. A non-null result whose Token is null or empty still replaces
        /// the stored token.
        /// </summary>
        public LoginResult ValidateUserNoErp(string user, string pass, string language, string wloperatorid)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUserNoErp(user, pass, language, wloperatorid));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        /// <summary>
        /// Same token rule as ValidateUserNoErp. The extra clientinfo argument is forwarded only
        /// and plays no part in the local token handling.
        /// </summary>
        public LoginResult ValidateUserNoErp2(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUserNoErp2(user, pass, language, wloperatorid, clientinfo));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        /// <summary>
        /// Same non-null rule before storing the token.
        /// </summary>
        public LoginResult ValidateUserLight(string user, string pass, string language, string wloperatorid)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUserLight(user, pass, language, wloperatorid));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        public LoginResult ValidateUserLight2(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUserLight2(user, pass, language, wloperatorid, clientinfo));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        /// <summary>
        /// The token is taken from the reply by GetTokenForZippedLogin. A caller that needs the
        /// rest of the login result has to decompress the returned bytes itself.
        /// </summary>
        public byte[] ValidateUserLight2Zipped(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.ValidateUserLight2Zipped(user, pass, language, wloperatorid, clientinfo));
            return GetTokenForZippedLogin(ret);
        }

        /// <summary>
        /// Object-returning login with the same non-null guard as the other LoginResult methods.
        /// </summary>
        public LoginResult ValidateUser2(string user, string pass, string language, string wloperatorid)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUser2(user, pass, language, wloperatorid));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        public LoginResult ValidateUser3(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, LoginResult>(p => p.ValidateUser3(user, pass, language, wloperatorid, clientinfo));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        /// <summary>
        /// Zipped twin of ValidateUser3; the token comes out of the compressed reply instead of a
        /// LoginResult object.
        /// </summary>
        public byte[] ValidateUser3Zipped(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.ValidateUser3Zipped(user, pass, language, wloperatorid, clientinfo));
            return GetTokenForZippedLogin(ret);
        }

        /// <summary>
        /// jwtToken is only an argument to the service. The token stored locally is whatever the
        /// zipped reply carries, not this jwtToken value.
        /// </summary>
        public byte[] ValidateUser3ZippedIncludeToken(string user, string pass, string language, string wloperatorid, string clientinfo, string jwtToken)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.ValidateUser3ZippedIncludeToken(user, pass, language, wloperatorid, clientinfo, jwtToken));
            return GetTokenForZippedLogin(ret);
        }

        /// <summary>
        /// Because this Obsolete attribute is marked as an error, any call to this method in
        /// compiled code fails to build. The body still follows the same zipped login path as the
        /// others.
        /// </summary>
        [Obsolete("Dont call anything called TEST", true)]
        public byte[] ValidateUser3ZippedTest(string user, string pass, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.ValidateUser3ZippedTest(user, pass, language, wloperatorid, clientinfo));
            return GetTokenForZippedLogin(ret);
        }

        /// <summary>
        /// The token argument is never stored locally. Only the token found inside the reply is
        /// kept, and only when GetTokenForZippedLogin decides to decode it.
        /// </summary>
        public byte[] TokenLoginZipped(string token, string language, string wloperatorid, string clientinfo)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.TokenLoginZipped(token, language, wloperatorid, clientinfo));
            return GetTokenForZippedLogin(ret);
        }

        /// <summary>
        /// Follows the same non-null rule as the LoginResult logins, using the Token on
        /// MobileLoginResult.
        /// </summary>
        public MobileLoginResult MobileLogin(string user, string pass, int WlOperatorId)
        {
            var ret = _serviceInvoker.InvokeService<IWCFOrderService, MobileLoginResult>(p => p.MobileLogin(user, pass, WlOperatorId));
            if (ret != null)
                SetToken(ret.Token);
            return ret;
        }

        /// <summary>
        /// Returned bytes are exactly what the service sent; decompressing them is left to the
        /// caller.
        /// </summary>
        public byte[] GetCompaniesZipped()
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetCompaniesZipped());
        }

        public DataTable GetCompanies()
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetCompanies());
        }

        public jalvoTraSetup GetERPSetup(int company)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, jalvoTraSetup>(p => p.GetERPSetup(company));
        }

        public DataSet GetData2(int Company, string role, string Username)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetData2(Company, role, Username));
        }

        public Translation[] GetTranslations(string language)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, Translation[]>(p => p.GetTranslations(language));
        }

        public byte[] GetTranslationsZipped(string language)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetTranslationsZipped(language));
        }

        public DataTable GetTranslationAsDataTable(string language)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetTranslationAsDataTable(language));
        }

        /// <summary>
        /// Operations without a result use the InvokeService overload that takes only the contract
        /// type, so nothing comes back for the caller to check.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SaveData(ds));
        }

        /// <summary>
        /// Nullable filters are forwarded as given, null included; this client adds no defaults or
        /// filtering of its own.
        /// </summary>
        public byte[] GetTasksZipped(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetTasksZipped(login, company, taskgroup, priority, status, donotshowclosed, fillcompos));
        }

        public DataSet GetTasks(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetTasks(login, company, taskgroup, priority, status, donotshowclosed, fillcompos));
        }

        public DataTable GetReportTexts()
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetReportTexts());
        }

        public byte[] GetStoredInputParameters2(string storednamed, int jalvoTra)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetStoredInputParameters2(storednamed, jalvoTra));
        }

        public SqlParameterInfo[] GetStoredInputParameters(string storednamed)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, SqlParameterInfo[]>(p => p.GetStoredInputParameters(storednamed));
        }

        public DataSet GetReportText(int reportid)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetReportText(reportid));
        }

        public byte[] GetColumnFormattings(int jalvoTraID)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetColumnFormattings(jalvoTraID));
        }

        /// <summary>
        /// The params array reaches the service as one array object. A call with no extra arguments
        /// sends an empty array rather than null.
        /// </summary>
        public TableEditData GetTableEditData(int jalvoTraID, int company, string filter, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, TableEditData>(p => p.GetTableEditData(jalvoTraID, company, filter, parameters));
        }

        public void ClearCache()
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.ClearCache());
        }

        public string CallRubyGenerator()
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, string>(p => p.CallRubyGenerator());
        }

        public TableEditData GetTableEditData2(bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, TableEditData>(p => p.GetTableEditData2(bFirstTime, jalvoTraID, company, filter, parameters));
        }

        /// <summary>
        /// Unlike the other data methods, this one edits its parameters before sending: each DBNull
        /// entry becomes null. The array is changed in place, so a caller that passes its own array
        /// sees the change afterwards. For example {5, DBNull.Value, "x"} becomes {5, null, "x"}. A
        /// null parameters array makes the loop throw NullReferenceException before any service
        /// call.
        /// </summary>
        public byte[] GetTableEditDataZipped(bool RefreshForceAll, bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters)
        {
            for (var i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] is DBNull)
                {
                    parameters[i] = null;
                }
            }

            // The lambda captures the same array, so the service receives the values already
            // rewritten by the loop above.
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetTableEditDataZipped(RefreshForceAll, bFirstTime, jalvoTraID, company, filter, parameters));
        }

        public byte[] GetProgramData(int jalvoTraID, int company, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetProgramData(jalvoTraID, company, parameters));
        }

        /// <summary>
        /// RefreshForceAll defaults to false, but it sits before the params array. To pass extra
        /// parameters positionally, a caller must supply RefreshForceAll explicitly, because the
        /// first extra argument would otherwise bind to it.
        /// </summary>
        public byte[] GetTableEditDataZipped2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll = false, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetTableEditDataZipped2(bFirstTime, onlyLoadCombos, jalvoTraID, company, filter, RefreshForceAll, parameters));
        }

        public DataTable GetTableColumnDataTypes(string tablename)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetTableColumnDataTypes(tablename));
        }

        /// <summary>
        /// SQL text and parameters are sent as given. The result comes back as compressed bytes for
        /// the caller to decode.
        /// </summary>
        public byte[] GetDataTableZipped(string sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataTableZipped(sql, parameters));
        }

        /// <summary>
        /// The timeout value is only an argument to the service call; this method sets nothing on
        /// the invoker.
        /// </summary>
        public byte[] GetDataTableZippedSetTimeOut(string sql, int timeout, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataTableZippedSetTimeOut(sql, timeout, parameters));
        }

        public byte[] GetDataTable2Zipped(int jalvoTra, string filter, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataTable2Zipped(jalvoTra, filter, parameters));
        }

        /// <summary>
        /// The EnumSelectDB value picks the target on the service side and is forwarded unchanged.
        /// </summary>
        public byte[] GetDataTable3Zipped(WCFServiceClasses.EnumSelectDB db, string sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataTable3Zipped(db, sql, parameters));
        }

        public int GetExtensionStartNo(string tablename, int company, bool startfrombegining)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.GetExtensionStartNo(tablename, company, startfrombegining));
        }

        /// <summary>
        /// Uncompressed counterpart of the zipped table queries; the service returns a DataTable
        /// directly.
        /// </summary>
        public DataTable GetDataTable(string sql, WCFServiceClasses.EnumSelectDB dbtype, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetDataTable(sql, dbtype, parameters));
        }

        public DataTable GetDataTableSetTimeout(string sql, WCFServiceClasses.EnumSelectDB dbtype, int timeout, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetDataTableSetTimeout(sql, dbtype, timeout, parameters));
        }

        public DataTable GetDataTable2(int jalvoTra, string filter, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetDataTable2(jalvoTra, filter, parameters));
        }

        /// <summary>
        /// The scalar comes back typed as object, so the caller has to cast it to the expected
        /// type.
        /// </summary>
        public object ExecuteScalar(string sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, object>(p => p.ExecuteScalar(sql, parameters));
        }

        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.ExecuteNonQuery(sql, parameters));
        }

        /// <summary>
        /// Sends several statements as one array and returns the single int the service reports for
        /// them.
        /// </summary>
        public int ExecuteNonQuery2(WCFServiceClasses.EnumSelectDB selectedDb, string[] sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.ExecuteNonQuery2(selectedDb, sql, parameters));
        }

        /// <summary>
        /// Same as ExecuteNonQuery2, except that the target is named by a database string instead
        /// of the enum.
        /// </summary>
        public int ExecuteNonQuery3(string database, string[] sql, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.ExecuteNonQuery3(database, sql, parameters));
        }

        /// <summary>
        /// Table names and SQL statements travel as two separate arrays, exactly as given.
        /// </summary>
        public byte[] GetDataset2Zipped(string[] tablenames, string[] sqls, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataset2Zipped(tablenames, sqls, parameters));
        }

        public byte[] GetDataset3Zipped(WCFServiceClasses.EnumSelectDB db, string[] tablenames, string[] sqls, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataset3Zipped(db, tablenames, sqls, parameters));
        }

        public byte[] GetDataset4Zipped(string database, string[] tablenames, string[] sqls, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDataset4Zipped(database, tablenames, sqls, parameters));
        }

        public DataSet GetDataset2(string[] tablenames, string[] sqls, WCFServiceClasses.EnumSelectDB DBType, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetDataset2(tablenames, sqls, DBType, parameters));
        }

        /// <summary>
        /// The three CreatePrintJob variants differ only in their parameters. Version 2 adds
        /// attachments as file names plus matching byte arrays, and version 3 also takes printjob
        /// as a plain int instead of the enum.
        /// </summary>
        public void CreatePrintJob(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.CreatePrintJob(printjob, filetype, recordid, from, to, subject, body, cc));
        }

        public void CreatePrintJob2(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.CreatePrintJob2(printjob, filetype, recordid, from, to, subject, body, cc, AttachedFiles, AttachedFileBytes));
        }

        public void CreatePrintJob3(int printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.CreatePrintJob3(printjob, filetype, recordid, from, to, subject, body, cc, AttachedFiles, AttachedFileBytes));
        }

        /// <summary>
        /// The tables argument is a single string sent as is; the reply is compressed bytes.
        /// </summary>
        public byte[] GetDatasetZipped(int jalvoTra, string tables, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetDatasetZipped(jalvoTra, tables, parameters));
        }

        public DataSet GetDataset(int jalvoTra, string tables, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetDataset(jalvoTra, tables, parameters));
        }

        public byte[] GetOrderZipped(int jalvoTraID, int orderid, int company, bool fillookupCombos)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.GetOrderZipped(jalvoTraID, orderid, company, fillookupCombos));
        }

        public DataSet GetOrder(int jalvoTraID, int orderid, int company, bool fillookupCombos)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetOrder(jalvoTraID, orderid, company, fillookupCombos));
        }

        /// <summary>
        /// This Obsolete attribute raises only a warning, so existing callers still build.
        /// </summary>
        [Obsolete("Use ERPService instead (GetDKCPRPostdistriktByStreetname)!.")]
        public DataTable GetCPRPostdistrikt(string VejAdrNavn)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.GetCPRPostdistrikt(VejAdrNavn));
        }

        public DataSet GetCompany(int erpProgramId, int companyid, bool fillookupCombos)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetCompany(erpProgramId, companyid, fillookupCombos));
        }

        public void ExecuteStored(string name, params object[] parameters)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.ExecuteStored(name, parameters));
        }

        public DataSet GetOrders(int company)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.GetOrders(company));
        }

        /// <summary>
        /// Takes a table that is already compressed and returns the service's compressed reply as
        /// is.
        /// </summary>
        public byte[] SaveTableZipped(byte[] dtTable, int programid)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.SaveTableZipped(dtTable, programid));
        }

        /// <summary>
        /// Uncompressed variant; both the DataTable sent and the one returned cross the service
        /// boundary directly.
        /// </summary>
        public DataTable SaveTable(DataTable dt, int programid, int company)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataTable>(p => p.SaveTable(dt, programid, company));
        }

        public int SaveTask(DataSet ds, int wlOperatorId)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.SaveTask(ds, wlOperatorId));
        }

        public bool DeleteFile(int fileid)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, bool>(p => p.DeleteFile(fileid));
        }

        public bool SetFileDescription(int fileid, string description)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, bool>(p => p.SetFileDescription(fileid, description));
        }

        /// <summary>
        /// returnResult is forwarded to the service; this method returns whatever bytes come back.
        /// </summary>
        public byte[] SaveZipped(byte[] dsBytes, int programid, bool returnResult)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.SaveZipped(dsBytes, programid, returnResult));
        }

        public DataSet Save(DataSet ds, int programid)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, DataSet>(p => p.Save(ds, programid));
        }

        /// <summary>
        /// Attachments travel as two arrays, one of file names and one of contents, and both are
        /// forwarded unchanged.
        /// </summary>
        public void SendEmailwithManyAttachment(string msg, string body, string from, string to, string bcc, string cc, string[] filename, byte[][] attachment)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SendEmailwithManyAttachment(msg, body, from, to, bcc, cc, filename, attachment));
        }

        public void SendEmailwithManyAttachment2(string msg, string body, string from, string to, string bcc, string cc, bool isHtml, string[] filename, byte[][] attachment)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SendEmailwithManyAttachment2(msg, body, from, to, bcc, cc, isHtml, filename, attachment));
        }

        public void SendEmailwithAttachment(string msg, string body, string from, string to, string bcc, string cc, string filename, byte[] attachment)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SendEmailwithAttachment(msg, body, from, to, bcc, cc, filename, attachment));
        }

        public void LogProgramErrors(string programName, string userName, int companyID, string companyName, string operatingSystemVersion, string error, string log, string clientName)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.LogProgramErrors(programName, userName, companyID, companyName, operatingSystemVersion, error, log, clientName));
        }

        public void SendEmail(string msg, string body, string from, string to, string bcc)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SendEmail(msg, body, from, to, bcc));
        }

        /// <summary>
        /// Returns the service's bool as is, with no local check of the stored token.
        /// </summary>
        public bool ValidateLoggedUser()
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, bool>(p => p.ValidateLoggedUser());
        }

        public int GetLatestCompanyId(int wlOperatorid)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, int>(p => p.GetLatestCompanyId(wlOperatorid));
        }

        /// <summary>
        /// Sends a delete request for the invoker's stored token through the invoker. The local
        /// copy of the token is not cleared here. Close relies on this call and runs it before
        /// disposing.
        /// </summary>
        public void DeleteToken(string Token)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.DeleteToken(_serviceInvoker.Token));
        }

        /// <summary>
        /// Second is forwarded unchanged; the locally stored token is left as it is.
        /// </summary>
        public void SetTokenToExpireDate(int Second)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SetTokenToExpireDate(Second));
        }

        public byte[] Saves2Zipped(byte[] dsBytes, string database, bool returnResult)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, byte[]>(p => p.Saves2Zipped(dsBytes, database, returnResult));
        }

        /// <summary>
        /// Round trip: CompressDataSet turns the DataSet into bytes, and Saves2Zipped sends them
        /// with returnResult set to true so a result comes back. DecompressDataset then turns the
        /// reply into a DataSet. This is the only method here that compresses data before sending
        /// it.
        /// </summary>
        public DataSet Save2(DataSet ds, string database)
        {
            return CompressLib.DecompressDataset(Saves2Zipped(CompressLib.CompressDataSet(ds), database, true));
        }

        /// <summary>
        /// filename and attachment default to null and are sent as null, not as empty arrays.
        /// </summary>
        public void SendQMail(int company, string programname, int recid, string subject, string body, string from, string to, string bcc, string cc, bool ishtml, string[] filename = null, byte[][] attachment = null)
        {
            _serviceInvoker.InvokeService<IWCFOrderService>(p => p.SendQMail(company, programname, recid, subject, body, from, to, bcc, cc, ishtml, filename, attachment));
        }

        /// <summary>
        /// Uncompressed counterpart of GetTableEditDataZipped2. It returns a MyTableEditData object
        /// and does not rewrite DBNull parameters the way GetTableEditDataZipped does.
        /// </summary>
        public MyTableEditData GetMyTableEditData2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, MyTableEditData>(p => p.GetMyTableEditData2(bFirstTime, onlyLoadCombos, jalvoTraID, company, filter, RefreshForceAll, parameters));
        }

        /// <summary>
        /// Returns the stored procedure information as an object instead of the compressed bytes
        /// returned by GetStoredInputParameters2.
        /// </summary>
        public MySqlStoredInfo GetStoredInputParametersNotCompressed(string storednamed, int jalvoTra)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, MySqlStoredInfo>(p => p.GetStoredInputParametersNotCompressed(storednamed, jalvoTra));
        }

        /// <summary>
        /// Object form of GetProgramData; the params array is forwarded unchanged.
        /// </summary>
        public MyProgramData GetProgramDataNotCompressed(int jalvoTraID, int company, params object[] parameters)
        {
            return _serviceInvoker.InvokeService<IWCFOrderService, MyProgramData>(p => p.GetProgramDataNotCompressed(jalvoTraID, company, parameters));
        }

        #endregion
    }
}
