// Stand-in for the company's WCF order service (WCFOrderServiceApi.WCF.IWCFOrderService): it signs
// users in and answers every operation from what was saved through it (TableStore), not from the
// company's SQL Server database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using WCFOrderServiceApi.WCF;
using WebOrderDB;
using WebOrderModel;
using WCFServiceClasses = WebOrderModel.WCFServiceClasses;

namespace OrderService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class OrderServiceStandIn : IWCFOrderService
    {
        private class Session
        {
            public string User;
            public int WlOperatorId;
            public DateTime ExpireDate;
        }

        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<int, string> _programTables = new Dictionary<int, string>();

        public OrderServiceStandIn(TableStore store)
        {
            Store = store;
        }

        public TableStore Store { get; }

        #region sign-in

        /// <summary>
        /// Any user name with a non-empty password signs in (this is a sign-in stand-in, not the
        /// company's user database); returns the new session token, or null.
        /// </summary>
        private string Open(string user, string pass, string wloperatorid)
        {
            if (string.IsNullOrWhiteSpace(user) || string.IsNullOrEmpty(pass)) return null;
            return OpenSession(user, ToInt(wloperatorid));
        }

        private string OpenSession(string user, int wlOperatorId)
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_sessions)
            {
                _sessions[token] = new Session { User = user, WlOperatorId = wlOperatorId, ExpireDate = DateTime.Now.AddHours(8) };
            }
            return token;
        }

        /// <summary>
        /// As the service's TokenControl: the call must carry the "TokenHeader" of a live session;
        /// each accepted call moves the expiry to 8 hours from now.
        /// </summary>
        private Session Check()
        {
            var headers = OperationContext.Current?.IncomingMessageHeaders;
            var index = headers == null ? -1 : headers.FindHeader("TokenHeader", "TokenNameSpace");
            if (index < 0) throw new FaultException("Error4: Token was not found!");
            var token = headers.GetHeader<string>(index);
            lock (_sessions)
            {
                if (string.IsNullOrEmpty(token) || !_sessions.TryGetValue(token, out var session)) throw new FaultException("Error5: Token was not found!");
                if (session.ExpireDate <= DateTime.Now)
                {
                    _sessions.Remove(token);
                    throw new FaultException("Error1: Token has expired!");
                }
                session.ExpireDate = DateTime.Now.AddHours(8);
                return session;
            }
        }

        private string CurrentToken()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            return headers.GetHeader<string>(headers.FindHeader("TokenHeader", "TokenNameSpace"));
        }

        private LoginResult Login(string user, string pass, string language, string wloperatorid)
        {
            var token = Open(user, pass, wloperatorid);
            if (token == null) return null;
            return new LoginResult
            {
                Token = token,
                AccessLevelID = 1,
                Companies = Companies(ToInt(wloperatorid)),
                Translations = new Translation[0],
                Employee = new Employee(),
            };
        }

        /// <summary>
        /// The zipped sign-in reply. A refused sign-in gets AccessLevel -1, which the program
        /// treats as wrong credentials.
        /// </summary>
        private byte[] LoginZipped(string user, string token, string wloperatorid)
        {
            var wl = ToInt(wloperatorid);
            // The user's row in Logins (company, access level, …) where there is one.
            var login = Rows<MyLogin>("Logins").FirstOrDefault(l => string.Equals(l.Login, user, StringComparison.OrdinalIgnoreCase))
                ?? new MyLogin { Login = user, Name = user, AccessLevelID = 1 };
            login.AccessLevelID = token == null ? -1 : login.AccessLevelID;
            login.IsActive = token != null;
            var result = new MyLoginResult
            {
                AccessLevel = token == null ? -1 : 1,
                Token = token,
                Databases = Databases(),
                UserLogin = login,
                Companies = Companies(wl),
                Translations = new MyTranslations[0],
                jalvoTras = Rows<MyjalvoTraSystem>("jalvoTra"),
                jalvoTraMenuList = Rows<MyjalvoTraMenus>("jalvoTraMenus"),
                jalvoTraRibbons = Rows<MyjalvoTraRibbon>("jalvoTraRibbons"),
                Languages = new MyLanguage[0],
                ColumnFormattings = Rows<MyjalvoTraColumnFormatting>("ColumnFormattings"),
                DatePeriods = new MyjalvoTraDatePeriods[0],
                System = SystemOf(wl),
            };
            return result.Compress();
        }

        /// <summary>The names of the user's databases, kept in the table Databases (none: null).</summary>
        private string[] Databases()
        {
            var names = Store.Query("SELECT Name FROM Databases", new object[0]).Rows.Cast<DataRow>().Select(row => row[0] as string).ToArray();
            return names.Length == 0 ? null : names;
        }

        /// <summary>
        /// The rows kept in the table as objects of the sign-in reply: each column sets the public
        /// field or property of its name (the programs and menus the user is given).
        /// </summary>
        private T[] Rows<T>(string table) where T : new()
        {
            var rows = Store.Query("SELECT * FROM " + table, new object[0]);
            var result = new List<T>();
            foreach (DataRow row in rows.Rows)
            {
                var item = new T();
                foreach (DataColumn column in rows.Columns)
                {
                    object value = row[column] == DBNull.Value ? null : row[column];
                    var property = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    var field = typeof(T).GetField(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    Type type = property?.PropertyType ?? field?.FieldType;
                    if (type == null || value == null) continue;
                    var target = Nullable.GetUnderlyingType(type) ?? type;
                    object converted = target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
                    if (property != null && property.CanWrite) property.SetValue(item, converted);
                    else field?.SetValue(item, converted);
                }
                result.Add(item);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The white-label operator's system row: saved WLOperators row with that ID when there is
        /// one, else a row naming the operator by its ID.
        /// </summary>
        private MyipnordicSystem SystemOf(int wlOperatorId)
        {
            var saved = Store.Query("SELECT * FROM WLOperators WHERE ID = @id", new object[] { "@id", wlOperatorId });
            var name = saved.Rows.Count > 0 && saved.Columns.Contains("Name") ? saved.Rows[0]["Name"].ToString() : "WL " + wlOperatorId;
            var data = new DataTable("System");
            foreach (var c in new[] { "Name", "SoftwareURL", "DatabaseName", "BackendService" }) data.Columns.Add(c, typeof(string));
            data.Columns.Add("DefaultFolder", typeof(string));
            data.Columns.Add("WLOperatorId", typeof(int));
            data.Rows.Add(name, string.Empty, string.Empty, string.Empty, DBNull.Value, wlOperatorId);
            return new MyipnordicSystem { Id = wlOperatorId, Name = name, WLOperatorId = wlOperatorId, ipnordicSystemData = data };
        }

        private DataTable Companies(int wlOperatorId)
        {
            var all = Store.Query("SELECT * FROM Companies", null, "Companies");
            if (!all.Columns.Contains("WLOperatorId")) return all;
            return Store.Query("SELECT * FROM Companies WHERE WLOperatorId = @wl", new object[] { "@wl", wlOperatorId }, "Companies");
        }

        /// <summary>The user named in a JWT's payload (EmployeeUserName, as the identity service names it, unique_name, name or sub), else null.</summary>
        private static string JwtUser(string token)
        {
            try
            {
                var parts = token.Split('.');
                if (parts.Length < 2) return null;
                var payload = parts[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                var json = Encoding.UTF8.GetString(Convert.FromBase64String(payload));
                foreach (var claim in new[] { "EmployeeUserName", "unique_name", "name", "sub" })
                {
                    var m = Regex.Match(json, "\"" + claim + "\"\\s*:\\s*\"(?<v>[^\"]*)\"");
                    if (m.Success) return m.Groups["v"].Value;
                }
            }
            catch (FormatException)
            {
            }
            return null;
        }

        public bool HealthCheck() => true;

        public LoginResult ValidateUserNoErp(string user, string pass, string language, string wloperatorid) => Login(user, pass, language, wloperatorid);
        public LoginResult ValidateUserNoErp2(string user, string pass, string language, string wloperatorid, string clientinfo) => Login(user, pass, language, wloperatorid);
        public LoginResult ValidateUserLight(string user, string pass, string language, string wloperatorid) => Login(user, pass, language, wloperatorid);
        public LoginResult ValidateUserLight2(string user, string pass, string language, string wloperatorid, string clientinfo) => Login(user, pass, language, wloperatorid);
        public byte[] ValidateUserLight2Zipped(string user, string pass, string language, string wloperatorid, string clientinfo) => LoginZipped(user, Open(user, pass, wloperatorid), wloperatorid);
        public LoginResult ValidateUser2(string user, string pass, string language, string wloperatorid) => Login(user, pass, language, wloperatorid);
        public LoginResult ValidateUser3(string user, string pass, string language, string wloperatorid, string clientinfo) => Login(user, pass, language, wloperatorid);
        public byte[] ValidateUser3Zipped(string user, string pass, string language, string wloperatorid, string clientinfo) => LoginZipped(user, Open(user, pass, wloperatorid), wloperatorid);

        public byte[] ValidateUser3ZippedIncludeToken(string user, string pass, string language, string wloperatorid, string clientinfo, string jwtToken)
            => LoginZipped(user, Open(user, pass, wloperatorid), wloperatorid);

        public byte[] ValidateUser3ZippedTest(string user, string pass, string language, string wloperatorid, string clientinfo)
            => LoginZipped(user, Open(user, pass, wloperatorid), wloperatorid);

        /// <summary>
        /// Signs in with the identity service's token: the user is the one the token names.
        /// </summary>
        public byte[] TokenLoginZipped(string token, string language, string wloperatorid, string clientinfo)
        {
            var user = string.IsNullOrEmpty(token) ? null : JwtUser(token) ?? token;
            var session = user == null ? null : OpenSession(user, ToInt(wloperatorid));
            return LoginZipped(user, session, wloperatorid);
        }

        public MobileLoginResult MobileLogin(string user, string pass, int WlOperatorId)
        {
            var token = Open(user, pass, WlOperatorId.ToString());
            return new MobileLoginResult
            {
                Success = token != null,
                Token = token,
                WlOperatorId = WlOperatorId,
                MobileNumbers = new string[0],
                MobileNames = new string[0],
                OutgoingIds = new string[0],
            };
        }

        public bool ValidateLoggedUser()
        {
            try
            {
                Check();
                return true;
            }
            catch (FaultException)
            {
                return false;
            }
        }

        public void DeleteToken(string Token)
        {
            Check();
            lock (_sessions) _sessions.Remove(Token ?? string.Empty);
        }

        public void SetTokenToExpireDate(int Second)
        {
            Check();
            lock (_sessions) _sessions[CurrentToken()].ExpireDate = DateTime.Now.AddSeconds(Second);
        }

        #endregion

        #region queries

        /// <summary>A query's rows, in a table named as the service names it: its FROM table in lower case.</summary>
        public DataTable GetDataTable(string sql, WCFServiceClasses.EnumSelectDB dbtype, params object[] parameters)
        {
            Check();
            var result = Store.Query(sql, parameters);
            result.TableName = result.TableName.ToLowerInvariant();
            return result;
        }

        public DataTable GetDataTableSetTimeout(string sql, WCFServiceClasses.EnumSelectDB dbtype, int timeout, params object[] parameters) => GetDataTable(sql, dbtype, parameters);

        public byte[] GetDataTableZipped(string sql, params object[] parameters) => Zip(GetDataTable(sql, WCFServiceClasses.EnumSelectDB.None, parameters));
        public byte[] GetDataTableZippedSetTimeOut(string sql, int timeout, params object[] parameters) => GetDataTableZipped(sql, parameters);
        public byte[] GetDataTable3Zipped(WCFServiceClasses.EnumSelectDB db, string sql, params object[] parameters) => Zip(GetDataTable(sql, db, parameters));

        /// <summary>
        /// A program's rows: the table last saved for that program, else the table its jalvoTra
        /// row's SQLName names, with the filter applied.
        /// </summary>
        public DataTable GetDataTable2(int jalvoTra, string filter, params object[] parameters)
        {
            Check();
            string table;
            lock (_programTables) _programTables.TryGetValue(jalvoTra, out table);
            table = table ?? Rows<MyjalvoTraSystem>("jalvoTra").FirstOrDefault(p => p.ID == jalvoTra && !string.IsNullOrEmpty(p.SQLName))?.SQLName;
            var sql = "SELECT * FROM " + (table ?? "Program" + jalvoTra) + (string.IsNullOrWhiteSpace(filter) ? string.Empty : " WHERE " + filter);
            return Store.Query(sql, parameters);
        }

        public byte[] GetDataTable2Zipped(int jalvoTra, string filter, params object[] parameters) => Zip(GetDataTable2(jalvoTra, filter, parameters));

        public object ExecuteScalar(string sql, params object[] parameters)
        {
            Check();
            return Store.Scalar(sql, parameters);
        }

        public int ExecuteNonQuery(string sql, params object[] parameters)
        {
            Check();
            return Store.Execute(sql, parameters);
        }

        public int ExecuteNonQuery2(WCFServiceClasses.EnumSelectDB selectedDb, string[] sql, params object[] parameters) => (sql ?? new string[0]).Sum(s => ExecuteNonQuery(s, parameters));
        public int ExecuteNonQuery3(string database, string[] sql, params object[] parameters) => ExecuteNonQuery2(WCFServiceClasses.EnumSelectDB.None, sql, parameters);

        public DataSet GetDataset2(string[] tablenames, string[] sqls, WCFServiceClasses.EnumSelectDB DBType, params object[] parameters)
        {
            Check();
            var ds = new DataSet("Data");
            for (int i = 0; i < (sqls ?? new string[0]).Length; i++)
            {
                ds.Tables.Add(Store.Query(sqls[i], parameters, tablenames != null && i < tablenames.Length ? tablenames[i] : "Table" + i));
            }
            return ds;
        }

        public byte[] GetDataset2Zipped(string[] tablenames, string[] sqls, params object[] parameters) => CompressLibZip(GetDataset2(tablenames, sqls, WCFServiceClasses.EnumSelectDB.None, parameters));
        public byte[] GetDataset3Zipped(WCFServiceClasses.EnumSelectDB db, string[] tablenames, string[] sqls, params object[] parameters) => CompressLibZip(GetDataset2(tablenames, sqls, db, parameters));
        public byte[] GetDataset4Zipped(string database, string[] tablenames, string[] sqls, params object[] parameters) => CompressLibZip(GetDataset2(tablenames, sqls, WCFServiceClasses.EnumSelectDB.None, parameters));

        /// <summary>
        /// The tables the query names as the program writes it, "Table,filter|Table2,filter": each
        /// table's saved rows that the filter (its WHERE conditions) keeps.
        /// </summary>
        public DataSet GetDataset(int jalvoTra, string tables, params object[] parameters)
        {
            Check();
            var ds = new DataSet("Data");
            foreach (var entry in (tables ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int comma = entry.IndexOf(',');
                string table = (comma < 0 ? entry : entry.Substring(0, comma)).Trim();
                string filter = comma < 0 ? null : entry.Substring(comma + 1).Trim();
                string sql = "SELECT * FROM " + table + (string.IsNullOrEmpty(filter) ? "" : " WHERE " + filter);
                ds.Tables.Add(Store.Query(sql, parameters, table));
            }
            return ds;
        }

        public byte[] GetDatasetZipped(int jalvoTra, string tables, params object[] parameters) => CompressLibZip(GetDataset(jalvoTra, tables, parameters));

        public DataTable GetCompanies()
        {
            Check();
            return Store.Query("SELECT * FROM Companies", null, "Companies");
        }

        public byte[] GetCompaniesZipped() => Zip(GetCompanies());

        /// <summary>The company's row, with the servers the company form lists.</summary>
        public DataSet GetCompany(int erpProgramId, int companyid, bool fillookupCombos)
        {
            var ds = Set(Filtered("Companies", "ID", companyid));
            ds.Tables.Add(Store.Query("SELECT * FROM Servers", null, "Servers"));
            // The company screens' lookup lists.
            if (fillookupCombos) ds.Tables.Add(Store.Query("SELECT * FROM EconomicSystems", null, "EconomicSystems"));
            return ds;
        }

        public int GetLatestCompanyId(int wlOperatorid)
        {
            var companies = Filtered("Companies", "WLOperatorId", wlOperatorid);
            return companies.Rows.Cast<DataRow>().Where(r => companies.Columns.Contains("ID") && !r.IsNull("ID")).Select(r => Convert.ToInt32(r["ID"])).DefaultIfEmpty(0).Max();
        }

        public jalvoTraSetup GetERPSetup(int company)
        {
            Check();
            return new jalvoTraSetup();
        }

        /// <summary>
        /// The tables of a company's virtual PBX, as the PBX designer (105's VpbxStart) reads and
        /// saves them (dsIPManager), with the company's own row of Companies.
        /// </summary>
        private static readonly string[] PbxTables =
        {
            "SIPExtensions", "DDI", "MobileNumbers", "Queues", "IVR", "Dates", "OpeningHours", "Decisions", "ICR", "Faxes", "GetPhone",
            "QueueCallBack", "MeetMe", "CallBack", "DISA", "PageGroups", "PageGroupMembers", "ReadNumbers", "SayNumbers", "Announcements",
            "URLcalls", "SetVariables", "Voicemails", "Switches", "SwitchBox", "Calendars", "Moh", "Ringtones", "SpeedDials", "LCR",
            "Soundfiles", "CompanyLocations", "Companies",
        };

        /// <summary>
        /// The company's PBX tables (those saved so far), limited to the company where a table has
        /// a Company column; Companies gives the company's own row.
        /// </summary>
        public DataSet GetData2(int Company, string role, string Username)
        {
            Check();
            var ds = Store.Snapshot(PbxTables);
            foreach (DataTable t in ds.Tables)
            {
                var column = t.TableName.Equals("Companies", StringComparison.OrdinalIgnoreCase) ? "ID" : "Company";
                if (!t.Columns.Contains(column)) continue;
                foreach (var r in t.Rows.Cast<DataRow>().Where(r => !Equals(r[column], Company) && r[column].ToString() != Company.ToString()).ToList()) t.Rows.Remove(r);
                t.AcceptChanges();
            }
            return ds;
        }

        public Translation[] GetTranslations(string language)
        {
            Check();
            return GetTranslationAsDataTable(language).Rows.Cast<DataRow>().Select(r => new Translation()).ToArray();
        }

        public byte[] GetTranslationsZipped(string language) => Zip(GetTranslationAsDataTable(language));

        public DataTable GetTranslationAsDataTable(string language) => Filtered("Translations", "Language", language);

        public DataSet GetTasks(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos)
        {
            Check();
            var sql = "SELECT * FROM Tasks WHERE Login = @login AND Company = @company AND TaskGroup = @taskgroup AND Priority = @priority AND Status = @status";
            var parameters = new List<object>();
            foreach (var (name, value) in new[] { ("@login", login), ("@company", company), ("@taskgroup", taskgroup), ("@priority", priority), ("@status", status) })
            {
                if (value.HasValue) parameters.AddRange(new object[] { name, value.Value });
            }
            var tasks = Store.Query(sql, parameters.ToArray(), "Tasks");
            if (donotshowclosed && tasks.Columns.Contains("Closed"))
            {
                foreach (var r in tasks.Rows.Cast<DataRow>().Where(r => !r.IsNull("Closed") && Convert.ToBoolean(r["Closed"])).ToList()) tasks.Rows.Remove(r);
                tasks.AcceptChanges();
            }
            return Set(tasks);
        }

        public byte[] GetTasksZipped(int? login, int? company, int? taskgroup, int? priority, int? status, bool donotshowclosed, bool fillcompos)
            => CompressLibZip(GetTasks(login, company, taskgroup, priority, status, donotshowclosed, fillcompos));

        public int SaveTask(DataSet ds, int wlOperatorId)
        {
            Check();
            var saved = Store.Save(ds.Tables[0]);
            var key = TableStore.KeyColumn(saved);
            return key != null && saved.Rows.Count > 0 ? Convert.ToInt32(saved.Rows[0][key]) : 0;
        }

        public DataTable GetReportTexts()
        {
            Check();
            return Store.Query("SELECT * FROM ReportTexts", null);
        }

        public DataSet GetReportText(int reportid) => Set(Filtered("ReportTexts", "ID", reportid));

        /// <summary>The stand-in holds no stored procedures, so none has parameters.</summary>
        public SqlParameterInfo[] GetStoredInputParameters(string storednamed)
        {
            Check();
            return new SqlParameterInfo[0];
        }

        public byte[] GetStoredInputParameters2(string storednamed, int jalvoTra) => GetStoredInputParametersNotCompressed(storednamed, jalvoTra).Serialize();

        public MySqlStoredInfo GetStoredInputParametersNotCompressed(string storednamed, int jalvoTra)
        {
            Check();
            return new MySqlStoredInfo { Parameters = new MySqlParameterInfo[0] };
        }

        public byte[] GetColumnFormattings(int jalvoTraID) => Zip(Filtered("ColumnFormattings", "jalvoTraID", jalvoTraID));

        public TableEditData GetTableEditData(int jalvoTraID, int company, string filter, params object[] parameters)
        {
            var data = GetDataTable2(jalvoTraID, filter, parameters);
            return new TableEditData { DataSource = data, DataTypes = Types(data), ComboSources = new DataSet("Combos") };
        }

        public TableEditData GetTableEditData2(bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters)
            => GetTableEditData(jalvoTraID, company, Join(filter), parameters);

        public MyTableEditData GetMyTableEditData2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll, params object[] parameters)
        {
            var data = GetDataTable2(jalvoTraID, Join(filter), parameters);
            return new MyTableEditData { DataSource = data, DataTypes = Types(data), ComboSources = new DataSet("Combos"), ProgramId = jalvoTraID };
        }

        public byte[] GetTableEditDataZipped(bool RefreshForceAll, bool bFirstTime, int jalvoTraID, int company, string[] filter, params object[] parameters)
            => GetMyTableEditData2(bFirstTime, false, jalvoTraID, company, filter, RefreshForceAll, parameters).Compress();

        public byte[] GetTableEditDataZipped2(bool bFirstTime, bool onlyLoadCombos, int jalvoTraID, int company, string[] filter, bool RefreshForceAll = false, params object[] parameters)
            => GetMyTableEditData2(bFirstTime, onlyLoadCombos, jalvoTraID, company, filter, RefreshForceAll, parameters).Compress();

        /// <summary>
        /// The program's combos as kept in jalvoTraCombos (by jalvoTraID), each with its source: the
        /// rows of the table its SQLName names (the company's, where the table has a Company column),
        /// as a table named after the combo's column.
        /// </summary>
        public MyProgramData GetProgramDataNotCompressed(int jalvoTraID, int company, params object[] parameters)
        {
            Check();
            var combos = Rows<MyjalvoTraCombo>("jalvoTraCombos").Where(c => c.jalvoTraID == jalvoTraID).ToArray();
            var sources = new DataSet("Combos");
            foreach (var combo in combos)
            {
                var source = Filtered(combo.SQLName, "Company", company);
                source.TableName = combo.ColumnName;
                sources.Tables.Add(source);
            }
            return new MyProgramData { Combos = combos, ComboSources = sources };
        }

        public byte[] GetProgramData(int jalvoTraID, int company, params object[] parameters) => GetProgramDataNotCompressed(jalvoTraID, company, parameters).Compress();

        /// <summary>The column names and .NET types of a saved table.</summary>
        public DataTable GetTableColumnDataTypes(string tablename)
        {
            Check();
            return Types(Store.Schema(tablename) ?? new DataTable(tablename ?? "Table"));
        }

        /// <summary>The number after the highest Extension of the company's saved rows, or 1 from the beginning.</summary>
        public int GetExtensionStartNo(string tablename, int company, bool startfrombegining)
        {
            var rows = Filtered(tablename, "Company", company);
            if (startfrombegining || !rows.Columns.Contains("Extension")) return 1;
            return rows.Rows.Cast<DataRow>().Select(r => int.TryParse(r["Extension"].ToString(), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
        }

        public DataTable GetCPRPostdistrikt(string VejAdrNavn) => Filtered("CPRPostdistrikt", "VejAdrNavn", VejAdrNavn);

        /// <summary>
        /// The order with its lines and its company; with fillookupCombos also the tables the order
        /// form's lists offer (products, order types, task statuses, wizard heads).
        /// </summary>
        public DataSet GetOrder(int jalvoTraID, int orderid, int company, bool fillookupCombos)
        {
            var ds = Set(Filtered("Orders", "ID", orderid));
            ds.Tables.Add(Filtered("Orderlines", "OrderId", orderid));
            ds.Tables.Add(Filtered("Companies", "ID", company));
            foreach (var name in fillookupCombos ? new[] { "Products", "OrderTypes", "TaskStatus", "OrderWizardHeads" } : new string[0])
                ds.Tables.Add(Store.Query("SELECT * FROM " + name, null, name));
            return ds;
        }

        public byte[] GetOrderZipped(int jalvoTraID, int orderid, int company, bool fillookupCombos) => CompressLibZip(GetOrder(jalvoTraID, orderid, company, fillookupCombos));
        public DataSet GetOrders(int company) => Set(Filtered("Orders", "Company", company));

        #endregion

        #region saves

        public void SaveData(DataSet ds)
        {
            Check();
            foreach (DataTable t in ds.Tables) Store.Save(t);
        }

        public DataSet Save(DataSet ds, int programid)
        {
            Check();
            var result = new DataSet(ds.DataSetName);
            foreach (DataTable t in ds.Tables)
            {
                Remember(programid, t.TableName);
                result.Tables.Add(Store.Save(t));
            }
            return result;
        }

        public byte[] SaveZipped(byte[] dsBytes, int programid, bool returnResult)
        {
            var result = Save(global::WCFOrderServiceApi.CompressLib.DecompressDataset(dsBytes), programid);
            return returnResult ? CompressLibZip(result) : null;
        }

        public byte[] Saves2Zipped(byte[] dsBytes, string database, bool returnResult)
        {
            var result = Save(global::WCFOrderServiceApi.CompressLib.DecompressDataset(dsBytes), 0);
            return returnResult ? CompressLibZip(result) : null;
        }

        public DataTable SaveTable(DataTable dt, int programid, int company)
        {
            Check();
            Remember(programid, dt.TableName);
            return Store.Save(dt);
        }

        public byte[] SaveTableZipped(byte[] dtTable, int programid)
        {
            var dt = HelperWeb.DataTableFromBytes(HelperWeb.Decompress(dtTable));
            return Zip(SaveTable(dt, programid, 0));
        }

        public bool DeleteFile(int fileid)
        {
            Check();
            return Store.Execute("DELETE FROM Files WHERE ID = @id", new object[] { "@id", fileid }) > 0;
        }

        public bool SetFileDescription(int fileid, string description)
        {
            Check();
            return Store.Execute("UPDATE Files SET Description = @d WHERE ID = @id", new object[] { "@d", "@id", description, fileid }) > 0;
        }

        /// <summary>Stored procedures do not run here; the call is recorded.</summary>
        public void ExecuteStored(string name, params object[] parameters)
        {
            Check();
            Record("StoredCalls", ("Name", name), ("Parameters", string.Join("|", parameters ?? new object[0])));
        }

        public void ClearCache() => Check();

        /// <summary>There is no generator here; says so.</summary>
        public string CallRubyGenerator()
        {
            Check();
            return "Not available in the stand-in.";
        }

        #endregion

        #region mail, print jobs, error log: recorded, not sent

        public void CreatePrintJob(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc)
            => CreatePrintJob3((int)printjob, filetype, recordid, from, to, subject, body, cc, null, null);

        public void CreatePrintJob2(WCFServiceClasses.EnumPrintJobType printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes)
            => CreatePrintJob3((int)printjob, filetype, recordid, from, to, subject, body, cc, AttachedFiles, AttachedFileBytes);

        public void CreatePrintJob3(int printjob, WCFServiceClasses.EnumPrintFileType filetype, int[] recordid, string from, string to, string subject, string body, string cc, string[] AttachedFiles, byte[][] AttachedFileBytes)
        {
            Check();
            Record("PrintJobs", ("PrintJob", printjob), ("FileType", filetype.ToString()), ("RecordIds", string.Join(",", recordid ?? new int[0])),
                ("FromAddress", from), ("ToAddress", to), ("Subject", subject), ("Body", body), ("Cc", cc), ("Files", string.Join("|", AttachedFiles ?? new string[0])));
        }

        public void SendEmailwithManyAttachment(string msg, string body, string from, string to, string bcc, string cc, string[] filename, byte[][] attachment)
            => Mail(msg, body, from, to, bcc, cc, false, filename);

        public void SendEmailwithManyAttachment2(string msg, string body, string from, string to, string bcc, string cc, bool isHtml, string[] filename, byte[][] attachment)
            => Mail(msg, body, from, to, bcc, cc, isHtml, filename);

        public void SendEmailwithAttachment(string msg, string body, string from, string to, string bcc, string cc, string filename, byte[] attachment)
            => Mail(msg, body, from, to, bcc, cc, false, filename == null ? null : new[] { filename });

        public void SendEmail(string msg, string body, string from, string to, string bcc) => Mail(msg, body, from, to, bcc, null, false, null);

        public void SendQMail(int company, string programname, int recid, string subject, string body, string from, string to, string bcc, string cc, bool ishtml, string[] filename = null, byte[][] attachment = null)
            => Mail(subject, body, from, to, bcc, cc, ishtml, filename);

        public void LogProgramErrors(string programName, string userName, int companyID, string companyName, string operatingSystemVersion, string error, string log, string clientName)
        {
            Check();
            Record("ProgramErrors", ("ProgramName", programName), ("UserName", userName), ("CompanyID", companyID), ("CompanyName", companyName),
                ("OperatingSystemVersion", operatingSystemVersion), ("Error", error), ("Log", log), ("ClientName", clientName));
        }

        private void Mail(string subject, string body, string from, string to, string bcc, string cc, bool isHtml, string[] files)
        {
            Check();
            Record("Mails", ("Subject", subject), ("Body", body), ("FromAddress", from), ("ToAddress", to), ("Bcc", bcc), ("Cc", cc), ("IsHtml", isHtml), ("Files", string.Join("|", files ?? new string[0])));
        }

        #endregion

        private void Record(string table, params (string Column, object Value)[] values)
        {
            Store.AddRow(table, values.ToDictionary(v => v.Column, v => v.Value, StringComparer.OrdinalIgnoreCase));
        }

        private void Remember(int programid, string table)
        {
            if (string.IsNullOrEmpty(table)) return;
            lock (_programTables) _programTables[programid] = table;
        }

        private DataTable Filtered(string table, string column, object value)
        {
            Check();
            var all = Store.Query("SELECT * FROM " + table, null);
            if (!all.Columns.Contains(column)) return all;
            return Store.Query("SELECT * FROM " + table + " WHERE " + column + " = @v", new object[] { "@v", value });
        }

        private static DataSet Set(DataTable table)
        {
            var ds = new DataSet("Data");
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// The columns as the database describes them (INFORMATION_SCHEMA.COLUMNS, which the program
        /// reads by these names): column_name, data_type, is_nullable, character_maximum_length.
        /// </summary>
        private static DataTable Types(DataTable table)
        {
            var types = new DataTable("DataTypes");
            types.Columns.Add("column_name", typeof(string));
            types.Columns.Add("data_type", typeof(string));
            types.Columns.Add("is_nullable", typeof(string));
            types.Columns.Add("character_maximum_length", typeof(int));
            foreach (DataColumn c in table.Columns)
                types.Rows.Add(c.ColumnName, SqlType(c.DataType), c.AllowDBNull ? "YES" : "NO", c.DataType == typeof(string) ? (object)(c.MaxLength > 0 ? c.MaxLength : 255) : DBNull.Value);
            types.AcceptChanges();
            return types;
        }

        private static string SqlType(Type type) =>
            type == typeof(int) ? "int" : type == typeof(long) ? "bigint" : type == typeof(short) ? "smallint" : type == typeof(bool) ? "bit"
            : type == typeof(decimal) ? "decimal" : type == typeof(double) ? "float" : type == typeof(DateTime) ? "datetime" : type == typeof(TimeSpan) ? "time"
            : type == typeof(byte[]) ? "varbinary" : type == typeof(Guid) ? "uniqueidentifier" : "nvarchar";

        private static string Join(string[] filter) => filter == null ? null : string.Join(" AND ", filter.Where(f => !string.IsNullOrWhiteSpace(f)));

        private static byte[] Zip(DataTable table) => HelperWeb.Compress(HelperWeb.ToByteArray(table));

        private static byte[] CompressLibZip(DataSet ds) => global::WCFOrderServiceApi.CompressLib.CompressDataSet(ds);

        private static int ToInt(string s) => int.TryParse(s, out var n) ? n : 0;
    }
}
