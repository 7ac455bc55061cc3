namespace jalvano.vStatistics
{
    using System;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service1SoapClient : System.ServiceModel.ClientBase<jalvano.vStatistics.Service1Soap>, jalvano.vStatistics.Service1Soap {
        
        public Service1SoapClient() {
        }
        
        public Service1SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Data.DataSet getData(int Company, string role, string Username, string pass) {
            return base.Channel.getData(Company, role, Username, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getDataAsync(int Company, string role, string Username, string pass) {
            return base.Channel.getDataAsync(Company, role, Username, pass);
        }
        
        public System.Data.DataSet getData2(int Company, string role, string Username, string pass, string database) {
            return base.Channel.getData2(Company, role, Username, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getData2Async(int Company, string role, string Username, string pass, string database) {
            return base.Channel.getData2Async(Company, role, Username, pass, database);
        }
        
        public System.Data.DataSet getDestinations() {
            return base.Channel.getDestinations();
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getDestinationsAsync() {
            return base.Channel.getDestinationsAsync();
        }
        
        public System.Data.DataSet getDestinations2(string database) {
            return base.Channel.getDestinations2(database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getDestinations2Async(string database) {
            return base.Channel.getDestinations2Async(database);
        }
        
        public System.Data.DataSet getRates(string Destination) {
            return base.Channel.getRates(Destination);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getRatesAsync(string Destination) {
            return base.Channel.getRatesAsync(Destination);
        }
        
        public System.Data.DataSet getRates2(string Destination, string database) {
            return base.Channel.getRates2(Destination, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getRates2Async(string Destination, string database) {
            return base.Channel.getRates2Async(Destination, database);
        }
        
        public System.Data.DataSet getCompanies(string Username, string Password) {
            return base.Channel.getCompanies(Username, Password);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCompaniesAsync(string Username, string Password) {
            return base.Channel.getCompaniesAsync(Username, Password);
        }
        
        public System.Data.DataSet getCompanies2(string Username, string Password, string database) {
            return base.Channel.getCompanies2(Username, Password, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCompanies2Async(string Username, string Password, string database) {
            return base.Channel.getCompanies2Async(Username, Password, database);
        }
        
        public System.Data.DataSet getCDR(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass) {
            return base.Channel.getCDR(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, Answered, ShowNumbers, ShowPrice, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRAsync(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass) {
            return base.Channel.getCDRAsync(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, Answered, ShowNumbers, ShowPrice, pass);
        }
        
        public System.Data.DataSet getCDR2(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass, string database) {
            return base.Channel.getCDR2(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, Answered, ShowNumbers, ShowPrice, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDR2Async(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string Answered, bool ShowNumbers, bool ShowPrice, string pass, string database) {
            return base.Channel.getCDR2Async(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, Answered, ShowNumbers, ShowPrice, pass, database);
        }
        
        public void SaveRecordingLog(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status) {
            base.Channel.SaveRecordingLog(EmployeeIdA, EmployeeIdB, LogDate, PublicIpAddress, PrivateIpAddress, FileName, Status);
        }
        
        public System.Threading.Tasks.Task SaveRecordingLogAsync(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status) {
            return base.Channel.SaveRecordingLogAsync(EmployeeIdA, EmployeeIdB, LogDate, PublicIpAddress, PrivateIpAddress, FileName, Status);
        }
        
        public void SaveRecordingLogWithAudit(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status, int GrantedEmployee1, int GrantedEmployee2, int LoggedinEmployee, int RecordingID) {
            base.Channel.SaveRecordingLogWithAudit(EmployeeIdA, EmployeeIdB, LogDate, PublicIpAddress, PrivateIpAddress, FileName, Status, GrantedEmployee1, GrantedEmployee2, LoggedinEmployee, RecordingID);
        }
        
        public System.Threading.Tasks.Task SaveRecordingLogWithAuditAsync(int EmployeeIdA, int EmployeeIdB, System.DateTime LogDate, string PublicIpAddress, string PrivateIpAddress, string FileName, string Status, int GrantedEmployee1, int GrantedEmployee2, int LoggedinEmployee, int RecordingID) {
            return base.Channel.SaveRecordingLogWithAuditAsync(EmployeeIdA, EmployeeIdB, LogDate, PublicIpAddress, PrivateIpAddress, FileName, Status, GrantedEmployee1, GrantedEmployee2, LoggedinEmployee, RecordingID);
        }
        
        public System.Data.DataSet getCDRMobileByMonth(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database) {
            return base.Channel.getCDRMobileByMonth(Company, Year, Month, Extension, Mobile, Service, ShowNumbers, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByMonthAsync(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database) {
            return base.Channel.getCDRMobileByMonthAsync(Company, Year, Month, Extension, Mobile, Service, ShowNumbers, pass, database);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        jalvano.vStatistics.getCDRMobileByRangeCompressedResponse jalvano.vStatistics.Service1Soap.getCDRMobileByRangeCompressed(jalvano.vStatistics.getCDRMobileByRangeCompressedRequest request) {
            return base.Channel.getCDRMobileByRangeCompressed(request);
        }
        
        public byte[] getCDRMobileByRangeCompressed(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines) {
            jalvano.vStatistics.getCDRMobileByRangeCompressedRequest inValue = new jalvano.vStatistics.getCDRMobileByRangeCompressedRequest();
            inValue.Company = Company;
            inValue.Year = Year;
            inValue.Month = Month;
            inValue.Extension = Extension;
            inValue.Mobile = Mobile;
            inValue.Service = Service;
            inValue.ShowNumbers = ShowNumbers;
            inValue.pass = pass;
            inValue.database = database;
            inValue.GetAllLines = GetAllLines;
            jalvano.vStatistics.getCDRMobileByRangeCompressedResponse retVal = ((jalvano.vStatistics.Service1Soap)(this)).getCDRMobileByRangeCompressed(inValue);
            return retVal.getCDRMobileByRangeCompressedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCompressedResponse> jalvano.vStatistics.Service1Soap.getCDRMobileByRangeCompressedAsync(jalvano.vStatistics.getCDRMobileByRangeCompressedRequest request) {
            return base.Channel.getCDRMobileByRangeCompressedAsync(request);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCompressedResponse> getCDRMobileByRangeCompressedAsync(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines) {
            jalvano.vStatistics.getCDRMobileByRangeCompressedRequest inValue = new jalvano.vStatistics.getCDRMobileByRangeCompressedRequest();
            inValue.Company = Company;
            inValue.Year = Year;
            inValue.Month = Month;
            inValue.Extension = Extension;
            inValue.Mobile = Mobile;
            inValue.Service = Service;
            inValue.ShowNumbers = ShowNumbers;
            inValue.pass = pass;
            inValue.database = database;
            inValue.GetAllLines = GetAllLines;
            return ((jalvano.vStatistics.Service1Soap)(this)).getCDRMobileByRangeCompressedAsync(inValue);
        }
        
        public System.Data.DataSet getCDRMobileByMonth2(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines) {
            return base.Channel.getCDRMobileByMonth2(Company, Year, Month, Extension, Mobile, Service, ShowNumbers, pass, database, GetAllLines);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByMonth2Async(int Company, string Year, string Month, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines) {
            return base.Channel.getCDRMobileByMonth2Async(Company, Year, Month, Extension, Mobile, Service, ShowNumbers, pass, database, GetAllLines);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse jalvano.vStatistics.Service1Soap.getCDRMobileByRangeCombinedCompressed(jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest request) {
            return base.Channel.getCDRMobileByRangeCombinedCompressed(request);
        }
        
        public byte[] getCDRMobileByRangeCombinedCompressed(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database) {
            jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest inValue = new jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest();
            inValue.Company = Company;
            inValue.FromDate = FromDate;
            inValue.ToDate = ToDate;
            inValue.pass = pass;
            inValue.database = database;
            jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse retVal = ((jalvano.vStatistics.Service1Soap)(this)).getCDRMobileByRangeCombinedCompressed(inValue);
            return retVal.getCDRMobileByRangeCombinedCompressedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse> jalvano.vStatistics.Service1Soap.getCDRMobileByRangeCombinedCompressedAsync(jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest request) {
            return base.Channel.getCDRMobileByRangeCombinedCompressedAsync(request);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedResponse> getCDRMobileByRangeCombinedCompressedAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database) {
            jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest inValue = new jalvano.vStatistics.getCDRMobileByRangeCombinedCompressedRequest();
            inValue.Company = Company;
            inValue.FromDate = FromDate;
            inValue.ToDate = ToDate;
            inValue.pass = pass;
            inValue.database = database;
            return ((jalvano.vStatistics.Service1Soap)(this)).getCDRMobileByRangeCombinedCompressedAsync(inValue);
        }
        
        public System.Data.DataSet getCDRMobileByRangeCombined(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database) {
            return base.Channel.getCDRMobileByRangeCombined(Company, FromDate, ToDate, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByRangeCombinedAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string pass, string database) {
            return base.Channel.getCDRMobileByRangeCombinedAsync(Company, FromDate, ToDate, pass, database);
        }
        
        public System.Data.DataSet getCDRMobileByRange(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines, bool GetByRange) {
            return base.Channel.getCDRMobileByRange(Company, FromDate, ToDate, Extension, Mobile, Service, ShowNumbers, pass, database, GetAllLines, GetByRange);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRMobileByRangeAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string Mobile, string Service, bool ShowNumbers, string pass, string database, bool GetAllLines, bool GetByRange) {
            return base.Channel.getCDRMobileByRangeAsync(Company, FromDate, ToDate, Extension, Mobile, Service, ShowNumbers, pass, database, GetAllLines, GetByRange);
        }
        
        public jalvano.vStatistics.CDRMobileInvoiceItem[] getCDRMobileLinesByMonth(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers) {
            return base.Channel.getCDRMobileLinesByMonth(CompanyID, Year, Month, MSISDN, ServiceCode, ShowNumbers);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.CDRMobileInvoiceItem[]> getCDRMobileLinesByMonthAsync(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers) {
            return base.Channel.getCDRMobileLinesByMonthAsync(CompanyID, Year, Month, MSISDN, ServiceCode, ShowNumbers);
        }
        
        public jalvano.vStatistics.CDRMobileInvoiceItem[] getCDRMobileLinesByMonth2(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers, string Databasename) {
            return base.Channel.getCDRMobileLinesByMonth2(CompanyID, Year, Month, MSISDN, ServiceCode, ShowNumbers, Databasename);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.CDRMobileInvoiceItem[]> getCDRMobileLinesByMonth2Async(int CompanyID, string Year, string Month, string MSISDN, string ServiceCode, bool ShowNumbers, string Databasename) {
            return base.Channel.getCDRMobileLinesByMonth2Async(CompanyID, Year, Month, MSISDN, ServiceCode, ShowNumbers, Databasename);
        }
        
        public System.Data.DataSet getRecordings(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass) {
            return base.Channel.getRecordings(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getRecordingsAsync(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass) {
            return base.Channel.getRecordingsAsync(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, pass);
        }
        
        public bool EmployeeValidateForRecording(int company, string password1, string password2, string database) {
            return base.Channel.EmployeeValidateForRecording(company, password1, password2, database);
        }
        
        public System.Threading.Tasks.Task<bool> EmployeeValidateForRecordingAsync(int company, string password1, string password2, string database) {
            return base.Channel.EmployeeValidateForRecordingAsync(company, password1, password2, database);
        }
        
        public int[] ValidateEmployeesFromRecordingPassword(int company, string password1, string password2, string database) {
            return base.Channel.ValidateEmployeesFromRecordingPassword(company, password1, password2, database);
        }
        
        public System.Threading.Tasks.Task<int[]> ValidateEmployeesFromRecordingPasswordAsync(int company, string password1, string password2, string database) {
            return base.Channel.ValidateEmployeesFromRecordingPasswordAsync(company, password1, password2, database);
        }
        
        public System.Data.DataSet getRecordingsNew(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string pass, string database) {
            return base.Channel.getRecordingsNew(Company, FromDate, ToDate, Extension, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getRecordingsNewAsync(int Company, System.DateTime FromDate, System.DateTime ToDate, string Extension, string pass, string database) {
            return base.Channel.getRecordingsNewAsync(Company, FromDate, ToDate, Extension, pass, database);
        }
        
        public System.Data.DataSet getRecordings2(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass, string database) {
            return base.Channel.getRecordings2(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getRecordings2Async(int Company, string FromdateYear, string FromdateMonth, string FromdateDay, string TodateYear, string TodateMonth, string TodateDay, string Extension, string pass, string database) {
            return base.Channel.getRecordings2Async(Company, FromdateYear, FromdateMonth, FromdateDay, TodateYear, TodateMonth, TodateDay, Extension, pass, database);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        jalvano.vStatistics.getRecordingResponse jalvano.vStatistics.Service1Soap.getRecording(jalvano.vStatistics.getRecordingRequest request) {
            return base.Channel.getRecording(request);
        }
        
        public byte[] getRecording(string Pathname) {
            jalvano.vStatistics.getRecordingRequest inValue = new jalvano.vStatistics.getRecordingRequest();
            inValue.Pathname = Pathname;
            jalvano.vStatistics.getRecordingResponse retVal = ((jalvano.vStatistics.Service1Soap)(this)).getRecording(inValue);
            return retVal.getRecordingResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecordingResponse> jalvano.vStatistics.Service1Soap.getRecordingAsync(jalvano.vStatistics.getRecordingRequest request) {
            return base.Channel.getRecordingAsync(request);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.getRecordingResponse> getRecordingAsync(string Pathname) {
            jalvano.vStatistics.getRecordingRequest inValue = new jalvano.vStatistics.getRecordingRequest();
            inValue.Pathname = Pathname;
            return ((jalvano.vStatistics.Service1Soap)(this)).getRecordingAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        jalvano.vStatistics.getRecording2Response jalvano.vStatistics.Service1Soap.getRecording2(jalvano.vStatistics.getRecording2Request request) {
            return base.Channel.getRecording2(request);
        }
        
        public byte[] getRecording2(string Pathname, string database) {
            jalvano.vStatistics.getRecording2Request inValue = new jalvano.vStatistics.getRecording2Request();
            inValue.Pathname = Pathname;
            inValue.database = database;
            jalvano.vStatistics.getRecording2Response retVal = ((jalvano.vStatistics.Service1Soap)(this)).getRecording2(inValue);
            return retVal.getRecording2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecording2Response> jalvano.vStatistics.Service1Soap.getRecording2Async(jalvano.vStatistics.getRecording2Request request) {
            return base.Channel.getRecording2Async(request);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.getRecording2Response> getRecording2Async(string Pathname, string database) {
            jalvano.vStatistics.getRecording2Request inValue = new jalvano.vStatistics.getRecording2Request();
            inValue.Pathname = Pathname;
            inValue.database = database;
            return ((jalvano.vStatistics.Service1Soap)(this)).getRecording2Async(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        jalvano.vStatistics.getRecording3Response jalvano.vStatistics.Service1Soap.getRecording3(jalvano.vStatistics.getRecording3Request request) {
            return base.Channel.getRecording3(request);
        }
        
        public byte[] getRecording3(string Pathname, string database, jalvano.vStatistics.RecordingUsers user) {
            jalvano.vStatistics.getRecording3Request inValue = new jalvano.vStatistics.getRecording3Request();
            inValue.Pathname = Pathname;
            inValue.database = database;
            inValue.user = user;
            jalvano.vStatistics.getRecording3Response retVal = ((jalvano.vStatistics.Service1Soap)(this)).getRecording3(inValue);
            return retVal.getRecording3Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<jalvano.vStatistics.getRecording3Response> jalvano.vStatistics.Service1Soap.getRecording3Async(jalvano.vStatistics.getRecording3Request request) {
            return base.Channel.getRecording3Async(request);
        }
        
        public System.Threading.Tasks.Task<jalvano.vStatistics.getRecording3Response> getRecording3Async(string Pathname, string database, jalvano.vStatistics.RecordingUsers user) {
            jalvano.vStatistics.getRecording3Request inValue = new jalvano.vStatistics.getRecording3Request();
            inValue.Pathname = Pathname;
            inValue.database = database;
            inValue.user = user;
            return ((jalvano.vStatistics.Service1Soap)(this)).getRecording3Async(inValue);
        }
        
        public System.Data.DataSet getCDRReport(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass) {
            return base.Channel.getCDRReport(Company, FromDate, toDate, ReportType, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRReportAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass) {
            return base.Channel.getCDRReportAsync(Company, FromDate, toDate, ReportType, pass);
        }
        
        public System.Data.DataSet getCDRReport2(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass, string database) {
            return base.Channel.getCDRReport2(Company, FromDate, toDate, ReportType, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getCDRReport2Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string pass, string database) {
            return base.Channel.getCDRReport2Async(Company, FromDate, toDate, ReportType, pass, database);
        }
        
        public System.Data.DataSet FindDNDTime(int Company, System.DateTime FromDate, System.DateTime toDate) {
            return base.Channel.FindDNDTime(Company, FromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTimeAsync(int Company, System.DateTime FromDate, System.DateTime toDate) {
            return base.Channel.FindDNDTimeAsync(Company, FromDate, toDate);
        }
        
        public System.Data.DataSet FindDNDTime2(int Company, System.DateTime FromDate, System.DateTime toDate, string database) {
            return base.Channel.FindDNDTime2(Company, FromDate, toDate, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTime2Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database) {
            return base.Channel.FindDNDTime2Async(Company, FromDate, toDate, database);
        }
        
        public System.Data.DataSet FindDNDTime3(int Company, System.DateTime FromDate, System.DateTime toDate, string database, int RowCount) {
            return base.Channel.FindDNDTime3(Company, FromDate, toDate, database, RowCount);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> FindDNDTime3Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database, int RowCount) {
            return base.Channel.FindDNDTime3Async(Company, FromDate, toDate, database, RowCount);
        }
        
        public System.Data.DataTable getQueueCalls(int Company, System.DateTime FromDate, System.DateTime toDate) {
            return base.Channel.getQueueCalls(Company, FromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> getQueueCallsAsync(int Company, System.DateTime FromDate, System.DateTime toDate) {
            return base.Channel.getQueueCallsAsync(Company, FromDate, toDate);
        }
        
        public System.Data.DataTable getQueueCalls2(int Company, System.DateTime FromDate, System.DateTime toDate, string database) {
            return base.Channel.getQueueCalls2(Company, FromDate, toDate, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataTable> getQueueCalls2Async(int Company, System.DateTime FromDate, System.DateTime toDate, string database) {
            return base.Channel.getQueueCalls2Async(Company, FromDate, toDate, database);
        }
        
        public System.Data.DataSet getQueueReport(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue) {
            return base.Channel.getQueueReport(Company, FromDate, toDate, ReportType, Queue);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReportAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue) {
            return base.Channel.getQueueReportAsync(Company, FromDate, toDate, ReportType, Queue);
        }
        
        public System.Data.DataSet getQueueReport2(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database) {
            return base.Channel.getQueueReport2(Company, FromDate, toDate, ReportType, Queue, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport2Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database) {
            return base.Channel.getQueueReport2Async(Company, FromDate, toDate, ReportType, Queue, database);
        }
        
        public System.Data.DataSet getQueueReport3(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int utcOffset) {
            return base.Channel.getQueueReport3(Company, FromDate, toDate, ReportType, Queue, database, utcOffset);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport3Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int utcOffset) {
            return base.Channel.getQueueReport3Async(Company, FromDate, toDate, ReportType, Queue, database, utcOffset);
        }
        
        public System.Data.DataSet getQueueReport4(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel) {
            return base.Channel.getQueueReport4(Company, FromDate, toDate, ReportType, Queue, database, customServiceLevel);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport4Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel) {
            return base.Channel.getQueueReport4Async(Company, FromDate, toDate, ReportType, Queue, database, customServiceLevel);
        }
        
        public System.Data.DataSet getQueueReport5(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, int customServiceLevel, int RowCount) {
            return base.Channel.getQueueReport5(Company, FromDate, toDate, ReportType, Queue, customServiceLevel, RowCount);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport5Async(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, int customServiceLevel, int RowCount) {
            return base.Channel.getQueueReport5Async(Company, FromDate, toDate, ReportType, Queue, customServiceLevel, RowCount);
        }
        
        public System.Data.DataSet getQueueReport_test(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel) {
            return base.Channel.getQueueReport_test(Company, FromDate, toDate, ReportType, Queue, database, customServiceLevel);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> getQueueReport_testAsync(int Company, System.DateTime FromDate, System.DateTime toDate, int ReportType, string Queue, string database, int customServiceLevel) {
            return base.Channel.getQueueReport_testAsync(Company, FromDate, toDate, ReportType, Queue, database, customServiceLevel);
        }
        
        public string ValidateUser(string Username, string Password) {
            return base.Channel.ValidateUser(Username, Password);
        }
        
        public System.Threading.Tasks.Task<string> ValidateUserAsync(string Username, string Password) {
            return base.Channel.ValidateUserAsync(Username, Password);
        }
        
        public System.Data.DataSet GetTranslations(string Language) {
            return base.Channel.GetTranslations(Language);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetTranslationsAsync(string Language) {
            return base.Channel.GetTranslationsAsync(Language);
        }
        
        public System.Data.DataSet GetEconomics(int Company, string pass) {
            return base.Channel.GetEconomics(Company, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetEconomicsAsync(int Company, string pass) {
            return base.Channel.GetEconomicsAsync(Company, pass);
        }
        
        public System.Data.DataSet GetEconomics2(int Company, string pass, string database) {
            return base.Channel.GetEconomics2(Company, pass, database);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetEconomics2Async(int Company, string pass, string database) {
            return base.Channel.GetEconomics2Async(Company, pass, database);
        }
        
        public System.Data.DataSet GetEconomics_Test(int Company, string pass) {
            return base.Channel.GetEconomics_Test(Company, pass);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> GetEconomics_TestAsync(int Company, string pass) {
            return base.Channel.GetEconomics_TestAsync(Company, pass);
        }
    }
}
