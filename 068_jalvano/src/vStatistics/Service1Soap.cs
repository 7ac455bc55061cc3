/*
 * Declares the client side of a WCF contract for a SOAP statistics service. Each operation is a
 * synchronous method paired with a Task-returning Async twin that shares its SOAP action, so both
 * methods reach the same remote operation. Most operations take plain parameters and return a
 * DataSet, DataTable, bool, string or int array. Five operations instead take wrapped message
 * contracts whose single response member is a byte array. Numbered variants repeat an operation
 * with extra arguments, most often a database name, and each variant has its own action.
 */
using System;
using System.ServiceModel;

namespace jalvano.vStatistics
{
    // The service contract and message types of the statistics SOAP service, written from
    // Service1SoapClient, which implements and calls them.
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "vStatistics.Service1Soap")]
    public interface Service1Soap
    {
        /// <summary>
        /// The service matches the request against its Action value, so that value must stay
        /// exactly as written. ReplyAction "*" means the reply is not tied to one fixed action.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getData", ReplyAction = "*")]
        System.Data.DataSet getData(int Company, string role, string Username, string pass);

        /// <summary>
        /// The Async twin reuses the same Action. WCF drops the Async suffix and treats the pair as
        /// one operation, so renaming one method without the other breaks the contract.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getData", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getDataAsync(int Company, string role, string Username, string pass);

        /// <summary>
        /// Takes the same four arguments as getData plus database at the end. It is a separate
        /// operation with its own action, not an overload of getData.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getData2", ReplyAction = "*")]
        System.Data.DataSet getData2(int Company, string role, string Username, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getData2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getData2Async(int Company, string role, string Username, string pass, string database);

        /// <summary>
        /// Takes no arguments and returns a DataSet.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getDestinations", ReplyAction = "*")]
        System.Data.DataSet getDestinations();

        [OperationContract(Action = "http://tempuri.org/getDestinations", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getDestinationsAsync();

        /// <summary>
        /// The only argument is the database name, which is what separates this operation from
        /// getDestinations.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getDestinations2", ReplyAction = "*")]
        System.Data.DataSet getDestinations2(string database);

        [OperationContract(Action = "http://tempuri.org/getDestinations2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getDestinations2Async(string database);

        /// <summary>
        /// The destination is sent as a string.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRates", ReplyAction = "*")]
        System.Data.DataSet getRates(string Destination);

        [OperationContract(Action = "http://tempuri.org/getRates", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getRatesAsync(string Destination);

        /// <summary>
        /// Takes getRates' Destination plus database, in that order.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRates2", ReplyAction = "*")]
        System.Data.DataSet getRates2(string Destination, string database);

        [OperationContract(Action = "http://tempuri.org/getRates2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getRates2Async(string Destination, string database);

        /// <summary>
        /// Sends a user name and password and returns a DataSet.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCompanies", ReplyAction = "*")]
        System.Data.DataSet getCompanies(string Username, string Password);

        [OperationContract(Action = "http://tempuri.org/getCompanies", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCompaniesAsync(string Username, string Password);

        /// <summary>
        /// Takes the same two strings as getCompanies, followed by database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCompanies2", ReplyAction = "*")]
        System.Data.DataSet getCompanies2(string Username, string Password, string database);

        [OperationContract(Action = "http://tempuri.org/getCompanies2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCompanies2Async(string Username, string Password, string database);

        /// <summary>
        /// The start and end of the range travel as six separate strings: year, month and day for
        /// each. ShowNumbers and ShowPrice are plain bools, and pass comes last.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDR", ReplyAction = "*")]
        System.Data.DataSet getCDR(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass);

        [OperationContract(Action = "http://tempuri.org/getCDR", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRAsync(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass);

        /// <summary>
        /// Takes getCDR's twelve parameters in the same order, with database appended as the
        /// thirteenth.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDR2", ReplyAction = "*")]
        System.Data.DataSet getCDR2(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getCDR2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDR2Async(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass, string database);

        /// <summary>
        /// Declared void, yet it is still request-reply, because IsOneWay is not set. The call
        /// therefore waits for the service's reply or a fault before it returns.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/SaveRecordingLog", ReplyAction = "*")]
        void SaveRecordingLog(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status);

        /// <summary>
        /// Returns a plain Task that completes when the reply arrives.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/SaveRecordingLog", ReplyAction = "*")]
        System.Threading.Tasks.Task SaveRecordingLogAsync(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status);

        /// <summary>
        /// Extends SaveRecordingLog's seven parameters with four ints after Status: two
        /// granted-employee values, the logged-in employee, and RecordingID.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/SaveRecordingLogWithAudit", ReplyAction = "*")]
        void SaveRecordingLogWithAudit(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status, int GrantedEmployee1, int GrantedEmployee2, int LoggedinEmployee, int RecordingID);

        [OperationContract(Action = "http://tempuri.org/SaveRecordingLogWithAudit", ReplyAction = "*")]
        System.Threading.Tasks.Task SaveRecordingLogWithAuditAsync(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status, int GrantedEmployee1, int GrantedEmployee2, int LoggedinEmployee, int RecordingID);

        /// <summary>
        /// Year and Month are strings here rather than dates. Mobile and Service are strings as
        /// well.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByMonth", ReplyAction = "*")]
        System.Data.DataSet getCDRMobileByMonth(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByMonth", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByMonthAsync(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database);

        /// <summary>
        /// Identical to getCDRMobileByMonth except for GetAllLines, which is appended after
        /// database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByMonth2", ReplyAction = "*")]
        System.Data.DataSet getCDRMobileByMonth2(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByMonth2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByMonth2Async(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines);

        /// <summary>
        /// Uses DateTime bounds instead of date strings. Its Compressed form below takes the same
        /// five values in the same order.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCombined", ReplyAction = "*")]
        System.Data.DataSet getCDRMobileByRangeCombined(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCombined", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByRangeCombinedAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database);

        /// <summary>
        /// Takes eleven parameters, with the range as DateTime values and the two flags GetAllLines
        /// and GetByRange at the end.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRange", ReplyAction = "*")]
        System.Data.DataSet getCDRMobileByRange(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines, bool GetByRange);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRange", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByRangeAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines, bool GetByRange);

        /// <summary>
        /// Returns a typed array of CDRMobileInvoiceItem instead of a DataSet, so the reply
        /// elements are read into that type.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileLinesByMonth", ReplyAction = "*")]
        jalvano.vStatistics.CDRMobileInvoiceItem[] getCDRMobileLinesByMonth(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileLinesByMonth", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.CDRMobileInvoiceItem[]> getCDRMobileLinesByMonthAsync(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers);

        /// <summary>
        /// The last parameter is named Databasename, unlike the database parameters elsewhere.
        /// Parameter names become body element names, so it must keep this spelling.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileLinesByMonth2", ReplyAction = "*")]
        jalvano.vStatistics.CDRMobileInvoiceItem[] getCDRMobileLinesByMonth2(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers, string Databasename);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileLinesByMonth2", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.CDRMobileInvoiceItem[]> getCDRMobileLinesByMonth2Async(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers, string Databasename);

        /// <summary>
        /// The date range again travels as six strings. No database argument is passed in this
        /// form.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRecordings", ReplyAction = "*")]
        System.Data.DataSet getRecordings(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass);

        [OperationContract(Action = "http://tempuri.org/getRecordings", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getRecordingsAsync(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass);

        /// <summary>
        /// Sends a company and two password strings with a database, and gets back a single bool.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/EmployeeValidateForRecording", ReplyAction = "*")]
        bool EmployeeValidateForRecording(int company, string password1, string password2, string database);

        [OperationContract(Action = "http://tempuri.org/EmployeeValidateForRecording", ReplyAction = "*")]
        System.Threading.Tasks.Task<bool> EmployeeValidateForRecordingAsync(int company, string password1, string password2, string database);

        /// <summary>
        /// Takes the same four arguments as EmployeeValidateForRecording but returns an int array
        /// rather than a bool.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/ValidateEmployeesFromRecordingPassword", ReplyAction = "*")]
        int[] ValidateEmployeesFromRecordingPassword(int company, string password1, string password2, string database);

        [OperationContract(Action = "http://tempuri.org/ValidateEmployeesFromRecordingPassword", ReplyAction = "*")]
        System.Threading.Tasks.Task<int[]> ValidateEmployeesFromRecordingPasswordAsync(int company, string password1, string password2, string database);

        /// <summary>
        /// Gives the range as two DateTime values instead of six strings, and takes database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRecordingsNew", ReplyAction = "*")]
        System.Data.DataSet getRecordingsNew(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getRecordingsNew", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getRecordingsNewAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string pass, string database);

        /// <summary>
        /// Takes getRecordings' nine parameters in the same order, followed by database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRecordings2", ReplyAction = "*")]
        System.Data.DataSet getRecordings2(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getRecordings2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getRecordings2Async(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass, string database);

        /// <summary>
        /// ReportType is an int that the contract does not restrict. Any value is sent to the
        /// service as is.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRReport", ReplyAction = "*")]
        System.Data.DataSet getCDRReport(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass);

        [OperationContract(Action = "http://tempuri.org/getCDRReport", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRReportAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass);

        /// <summary>
        /// Takes getCDRReport's five parameters plus database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRReport2", ReplyAction = "*")]
        System.Data.DataSet getCDRReport2(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/getCDRReport2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getCDRReport2Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass, string database);

        /// <summary>
        /// FindDNDTime has three forms. The base takes a company and two dates, form 2 adds
        /// database, and form 3 adds RowCount after that.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/FindDNDTime", ReplyAction = "*")]
        System.Data.DataSet FindDNDTime(int Company, System.DateTime FromDate, System.DateTime toDate);

        [OperationContract(Action = "http://tempuri.org/FindDNDTime", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTimeAsync(int Company, System.DateTime FromDate, System.DateTime toDate);

        [OperationContract(Action = "http://tempuri.org/FindDNDTime2", ReplyAction = "*")]
        System.Data.DataSet FindDNDTime2(int Company, System.DateTime FromDate, System.DateTime toDate, string database);

        [OperationContract(Action = "http://tempuri.org/FindDNDTime2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTime2Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database);

        /// <summary>
        /// RowCount is the only difference from FindDNDTime2, sent as the final int.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/FindDNDTime3", ReplyAction = "*")]
        System.Data.DataSet FindDNDTime3(int Company, System.DateTime FromDate, System.DateTime toDate, string database, int RowCount);

        [OperationContract(Action = "http://tempuri.org/FindDNDTime3", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTime3Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database, int RowCount);

        /// <summary>
        /// Returns a DataTable directly rather than a DataSet wrapper.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueCalls", ReplyAction = "*")]
        System.Data.DataTable getQueueCalls(int Company, System.DateTime FromDate, System.DateTime toDate);

        [OperationContract(Action = "http://tempuri.org/getQueueCalls", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataTable> getQueueCallsAsync(int Company, System.DateTime FromDate, System.DateTime toDate);

        /// <summary>
        /// Also returns a DataTable, with database added after the two dates.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueCalls2", ReplyAction = "*")]
        System.Data.DataTable getQueueCalls2(int Company, System.DateTime FromDate, System.DateTime toDate, string database);

        [OperationContract(Action = "http://tempuri.org/getQueueCalls2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataTable> getQueueCalls2Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database);

        /// <summary>
        /// getQueueReport has numbered variants 2 to 5, plus a _test form. Queue is a string that
        /// follows ReportType in every one of them.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport", ReplyAction = "*")]
        System.Data.DataSet getQueueReport(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue);

        [OperationContract(Action = "http://tempuri.org/getQueueReport", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReportAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue);

        /// <summary>
        /// Adds database after Queue.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport2", ReplyAction = "*")]
        System.Data.DataSet getQueueReport2(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database);

        [OperationContract(Action = "http://tempuri.org/getQueueReport2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport2Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database);

        /// <summary>
        /// Adds utcOffset, as an int, after database.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport3", ReplyAction = "*")]
        System.Data.DataSet getQueueReport3(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int utcOffset);

        [OperationContract(Action = "http://tempuri.org/getQueueReport3", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport3Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int utcOffset);

        /// <summary>
        /// Has the same shape as variant 3, but its last int is customServiceLevel instead of
        /// utcOffset.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport4", ReplyAction = "*")]
        System.Data.DataSet getQueueReport4(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel);

        [OperationContract(Action = "http://tempuri.org/getQueueReport4", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport4Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel);

        /// <summary>
        /// Drops database and takes customServiceLevel and RowCount as its last two ints.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport5", ReplyAction = "*")]
        System.Data.DataSet getQueueReport5(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, int customServiceLevel, int RowCount);

        [OperationContract(Action = "http://tempuri.org/getQueueReport5", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport5Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, int customServiceLevel, int RowCount);

        /// <summary>
        /// Has the same parameter list as getQueueReport4 but its own action, so it reaches a
        /// different service operation.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getQueueReport_test", ReplyAction = "*")]
        System.Data.DataSet getQueueReport_test(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel);

        [OperationContract(Action = "http://tempuri.org/getQueueReport_test", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport_testAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel);

        /// <summary>
        /// Returns a string, not a DataSet, for a user name and password.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/ValidateUser", ReplyAction = "*")]
        string ValidateUser(string Username, string Password);

        [OperationContract(Action = "http://tempuri.org/ValidateUser", ReplyAction = "*")]
        System.Threading.Tasks.Task<string> ValidateUserAsync(string Username, string Password);

        /// <summary>
        /// Takes one language string and returns a DataSet.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/GetTranslations", ReplyAction = "*")]
        System.Data.DataSet GetTranslations(string Language);

        [OperationContract(Action = "http://tempuri.org/GetTranslations", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetTranslationsAsync(string Language);

        /// <summary>
        /// Takes a company and pass. GetEconomics2 appends database to these.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/GetEconomics", ReplyAction = "*")]
        System.Data.DataSet GetEconomics(int Company, string pass);

        [OperationContract(Action = "http://tempuri.org/GetEconomics", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetEconomicsAsync(int Company, string pass);

        [OperationContract(Action = "http://tempuri.org/GetEconomics2", ReplyAction = "*")]
        System.Data.DataSet GetEconomics2(int Company, string pass, string database);

        [OperationContract(Action = "http://tempuri.org/GetEconomics2", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetEconomics2Async(int Company, string pass, string database);

        /// <summary>
        /// Has the same two parameters as GetEconomics but its own action.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/GetEconomics_Test", ReplyAction = "*")]
        System.Data.DataSet GetEconomics_Test(int Company, string pass);

        [OperationContract(Action = "http://tempuri.org/GetEconomics_Test", ReplyAction = "*")]
        System.Threading.Tasks.Task<System.Data.DataSet> GetEconomics_TestAsync(int Company, string pass);

        /// <summary>
        /// Takes and returns message contract objects instead of separate parameters. Callers fill
        /// a getCDRMobileByRangeCompressedRequest and read the byte array from the response.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCompressed", ReplyAction = "*")]
        jalvano.vStatistics.getCDRMobileByRangeCompressedResponse getCDRMobileByRangeCompressed(jalvano.vStatistics.getCDRMobileByRangeCompressedRequest request);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCompressed", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCompressedResponse> getCDRMobileByRangeCompressedAsync(jalvano.vStatistics.getCDRMobileByRangeCompressedRequest request);

        /// <summary>
        /// Uses the Combined request and response classes. The result again comes back as bytes,
        /// not a DataSet.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCombinedCompressed", ReplyAction = "*")]
        jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse getCDRMobileByRangeCombinedCompressed(jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest request);

        [OperationContract(Action = "http://tempuri.org/getCDRMobileByRangeCombinedCompressed", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse> getCDRMobileByRangeCombinedCompressedAsync(jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest request);

        /// <summary>
        /// getRecording sends only a path name and receives the result as bytes.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRecording", ReplyAction = "*")]
        jalvano.vStatistics.getRecordingResponse getRecording(jalvano.vStatistics.getRecordingRequest request);

        [OperationContract(Action = "http://tempuri.org/getRecording", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecordingResponse> getRecordingAsync(jalvano.vStatistics.getRecordingRequest request);

        /// <summary>
        /// Variant 2 adds database to the request. Variant 3 below also adds a RecordingUsers
        /// value.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/getRecording2", ReplyAction = "*")]
        jalvano.vStatistics.getRecording2Response getRecording2(jalvano.vStatistics.getRecording2Request request);

        [OperationContract(Action = "http://tempuri.org/getRecording2", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecording2Response> getRecording2Async(jalvano.vStatistics.getRecording2Request request);

        [OperationContract(Action = "http://tempuri.org/getRecording3", ReplyAction = "*")]
        jalvano.vStatistics.getRecording3Response getRecording3(jalvano.vStatistics.getRecording3Request request);

        [OperationContract(Action = "http://tempuri.org/getRecording3", ReplyAction = "*")]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecording3Response> getRecording3Async(jalvano.vStatistics.getRecording3Request request);
    }

    /// <summary>
    /// IsWrapped with this WrapperName puts all members inside one element named after the
    /// operation, in the service namespace. The body therefore matches a normal wrapped SOAP call.
    /// </summary>
    [MessageContract(WrapperName = "getCDRMobileByRangeCompressed", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getCDRMobileByRangeCompressedRequest
    {
        /// <summary>
        /// Order sets each member's position inside the wrapper, 0 to 9. Renumbering changes the
        /// element sequence on the wire, and the service may then fail to read the request.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int Company;

        /// <summary>
        /// Year and Month are strings. The ten members carry the same values, in the same order, as
        /// getCDRMobileByMonth2's parameters.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string Year;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string Month;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string Extension;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public string Mobile;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)]
        public string Service;

        /// <summary>
        /// ShowNumbers and GetAllLines are the only bools. They sit at positions 6 and 9.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 6)]
        public bool ShowNumbers;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 7)]
        public string pass;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 8)]
        public string database;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 9)]
        public bool GetAllLines;
    }

    /// <summary>
    /// Has five members, in the same order as getCDRMobileByRangeCombined's parameters: the
    /// company, two DateTime bounds, pass and database.
    /// </summary>
    [MessageContract(WrapperName = "getCDRMobileByRangeCombinedCompressed", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getCDRMobileByRangeCombinedCompressedRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int Company;

        /// <summary>
        /// The bounds are DateTime values here, unlike the string Year and Month of the other
        /// Compressed request.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public System.DateTime FromDate;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public System.DateTime ToDate;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string pass;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public string database;
    }

    /// <summary>
    /// Carries a single string member, Pathname.
    /// </summary>
    [MessageContract(WrapperName = "getRecording", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecordingRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string Pathname;
    }

    /// <summary>
    /// Adds database at position 1, after Pathname.
    /// </summary>
    [MessageContract(WrapperName = "getRecording2", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecording2Request
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string Pathname;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string database;
    }

    [MessageContract(WrapperName = "getRecording3", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecording3Request
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string Pathname;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string database;

        /// <summary>
        /// The third member carries a RecordingUsers value, serialized at position 2 in the service
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public jalvano.vStatistics.RecordingUsers user;
    }

    /// <summary>
    /// The wrapper name is the operation name plus Response, and its one member holds the result
    /// bytes.
    /// </summary>
    [MessageContract(WrapperName = "getCDRMobileByRangeCompressedResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getCDRMobileByRangeCompressedResponse
    {
        /// <summary>
        /// The whole result is one byte array, received complete before the call returns.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] getCDRMobileByRangeCompressedResult;
    }

    [MessageContract(WrapperName = "getCDRMobileByRangeCombinedCompressedResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getCDRMobileByRangeCombinedCompressedResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] getCDRMobileByRangeCombinedCompressedResult;
    }

    /// <summary>
    /// Each getRecording response has the same shape: one byte array at position 0, named after its
    /// operation.
    /// </summary>
    [MessageContract(WrapperName = "getRecordingResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecordingResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] getRecordingResult;
    }

    [MessageContract(WrapperName = "getRecording2Response", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecording2Response
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] getRecording2Result;
    }

    [MessageContract(WrapperName = "getRecording3Response", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class getRecording3Response
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] getRecording3Result;
    }

    /// <summary>
    /// Element type of the arrays returned by both getCDRMobileLinesByMonth operations. It is
    /// marked Serializable, and XmlType places it in the service's XML namespace.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/")]
    public class CDRMobileInvoiceItem
    {
    }
}
