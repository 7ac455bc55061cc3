/*
 * Defines the data objects that travel between a web service and its client, serialized with
 * protobuf-net. They cover program definitions (menu entries with SQL, column rules and widgets),
 * system settings, languages, user logins and the combined login result. DataTable and DataSet
 * fields can't be protobuf members, so each Compress method first turns them into byte arrays
 * through HelperWeb, then serializes and compresses the object. Decompress reverses those steps
 * and rebuilds the tables from the bytes. MyLoginResult.Decompress also attaches each program to
 * its table row by ID.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using ProtoBuf;
using System.ServiceModel;
using System.Drawing;
using System.Security;

namespace WebOrderModel
{
    /// <summary>
    /// One configurable program (menu entry), either built from a database row by the DataRow
    /// constructor or restored by protobuf. The ProtoMember numbers, not the order of declaration,
    /// identify each field on the wire, so changing a number breaks data written with the old one.
    /// </summary>
    [ProtoContract]
    public class MyjalvoTraSystem
    {
        /// <summary>
        /// CommandType holds one of these codes; the code shown here only checks the SQL command
        /// value, in isSQLSearchEnabled.
        /// </summary>
        public const int COMMAND_TYPE_SQL_Command = 3;
        public const int COMMAND_TYPE_STORED = 7;
        public const int COMMAND_SYSTEM_COMMAND = 9;
        
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public string MenuName { get; set; }
        [ProtoMember(3)]
        public int MenuID { get; set; }
        [ProtoMember(4)]
        public int? MenuPosition { get; set; }
        /// <summary>
        /// Holds either SQL text or a plain table name. GetTableName pulls the table out of it, and
        /// isSQLSearchEnabled searches it for word placeholders.
        /// </summary>
        [ProtoMember(5)]
        public string SQLName { get; set; }
        [ProtoMember(6)]
        public int CommandType { get; set; }
        [ProtoMember(7)]
        public int? ChildTableID { get; set; }
        [ProtoMember(8)]
        public bool ReadOnly { get; set; }
        [ProtoMember(9)]
        public bool? AllowToDelete { get; set; }
        [ProtoMember(10)]
        public bool? MenuSplitBefore { get; set; }
        [ProtoMember(11)]
        public string ShortCutKey { get; set; }
        [ProtoMember(12)]
        public bool? SearchBox { get; set; }
        [ProtoMember(13)]
        public byte[] Image { get; set; }
        [ProtoMember(14)]
        public string VisibleColumnsList { get; set; }
        [ProtoMember(15)]
        public string HiddenColumns { get; set; }
        /// <summary>
        /// Comma-separated column names, used by IsColumnReadOnly only when EditableColumns is
        /// empty; matching ignores case and surrounding spaces.
        /// </summary>
        [ProtoMember(16)]
        public string ReadOnlyColumns { get; set; }
        /// <summary>
        /// Comma-separated column names; when set, it decides everything in IsColumnReadOnly and
        /// every column not listed is read-only.
        /// </summary>
        [ProtoMember(17)]
        public string EditableColumns { get; set; }
        [ProtoMember(18)]
        public string Filter { get; set; }
        [ProtoMember(19)]
        public string clsName { get; set; }
        [ProtoMember(20)]
        public string FormName { get; set; }
        [ProtoMember(21)]
        public string ProgramParameter { get; set; }
        [ProtoMember(23)]
        public int? ExtensionStartNo { get; set; }
        [ProtoMember(24)]
        public bool? NoCompanyFilter { get; set; }
        [ProtoMember(25)]
        public bool? ShowIDs { get; set; }
        [ProtoMember(26)]
        public bool? ShowDialog { get; set; }
        [ProtoMember(27)]
        public bool? ReloadAsterisk { get; set; }
        [ProtoMember(28)]
        public bool? CloseOnCompanyChange { get; set; }
        /// <summary>
        /// When not blank, TableNameforSQL prefixes table names with this database name and
        /// ".dbo.".
        /// </summary>
        [ProtoMember(29)]
        public string Database { get; set; }
        [ProtoMember(30)]
        public string Description { get; set; }
        [ProtoMember(31)]
        public string Notused { get; set; }
        [ProtoMember(32)]
        public bool GotoNewRowAfterRowAdded { get; set; }
        [ProtoMember(33)]
        public int? FriendjalvoTra { get; set; }
        [ProtoMember(34)]
        public int? DefaultTimeOut { get; set; }
        [ProtoMember(35)]
        public bool? NoWhiteLabelFilter { get; set; }
        [ProtoMember(36)]
        public bool PivotTable { get; set; }
        [ProtoMember(37)]
        public bool HideComboxesInRibbbon { get; set; }
        [ProtoMember(38)]
        public string HtmlColumns { get; set; }
        [ProtoMember(39)]
        public bool EnableActionRibbon { get; set; }
        [ProtoMember(40)]
        public bool EditInFormWhenReadonly { get; set; }
        [ProtoMember(41)]
        public string AttachedFileTableName { get; set; }
        [ProtoMember(43)]
        public string AttachedFileSQL { get; set; }
        [ProtoMember(44)]
        public bool? PressF5ToRefresh { get; set; }
        [ProtoMember(45)]
        public int? DefaultStartDateForm { get; set; }
        [ProtoMember(46)]
        public MyjalvoTraWidget[] Widgets { get; set; }
        [ProtoMember(47)]
        public bool ShowMonthPicker { get; set; }
        [ProtoMember(48)]
        public int? DateControlType { get; set; }
        [ProtoMember(49)]
        public int? FriendjalvoTraOptions { get; set; }
        [ProtoMember(50)]
        public bool DateControlAutoRefresh { get; set; }
        [ProtoMember(51)]
        public string WpfViewModel { get; set; }
        [ProtoMember(52)]
        public string GroupbyColumns { get; set; }

        /// <summary>
        /// These members carry no ProtoMember attribute, so they are not serialized;
        /// MyLoginResult.Decompress fills Row from the decoded program table.
        /// </summary>
        public DataRow Row { get; set; }
        public object parameters = null;
        /// <summary>
        /// ClearTableEditData resets this flag and TableEditdata together.
        /// </summary>
        public bool bCombosInited = false;
        public MyTableEditData TableEditdata = null;
        /// <summary>
        /// Holds the Bitmap decoded by GetProgramImage so the bytes are decoded only once.
        /// </summary>
        private Bitmap img = null;
        public MyjalvoTraSystem()
        {
        }

        /// <summary>
        /// ID, CommandType, MenuID and ReadOnly are cast straight from the row, so those columns
        /// must exist and hold non-null values of those types or the cast throws. The other columns
        /// go through HelperWeb.getValue or getNullable.
        /// </summary>
        public MyjalvoTraSystem(DataRow row, MyjalvoTraWidget[] widgets) {
            ID = (int)row["ID"];
            AllowToDelete = HelperWeb.getValue<bool>(row, "AllowToDelete");
            ChildTableID = HelperWeb.getNullable<int>(row, "ChildTableID");
            CloseOnCompanyChange = HelperWeb.getValue<bool>(row, "CloseOnCompanyChange");
            clsName = HelperWeb.getValue<string>(row, "clsName");
            CommandType = (int)row["CommandType"];
            Database = HelperWeb.getValue<string>(row, "Database");
            Description = HelperWeb.getValue<string>(row, "Description");
            EditableColumns = HelperWeb.getValue<string>(row, "EditableColumns");
            ExtensionStartNo = HelperWeb.getNullable<int>(row, "ExtensionStartNo");
            Filter = HelperWeb.getValue<string>(row, "Filter");
            FormName = HelperWeb.getValue<string>(row, "FormName");
            HiddenColumns = HelperWeb.getValue<string>(row, "HiddenColumns");
            Image = HelperWeb.getValue<byte[]>(row, "Image");
            MenuID = (int)row["MenuID"];
            MenuName = HelperWeb.getValue<string>(row, "MenuName");
            MenuPosition = HelperWeb.getNullable<int>(row, "MenuPosition");
            MenuSplitBefore = HelperWeb.getNullable<bool>(row, "MenuSplitBefore");
            NoCompanyFilter = HelperWeb.getNullable<bool>(row, "NoCompanyFilter");
            NoWhiteLabelFilter = HelperWeb.getNullable<bool>(row, "NoWhiteLabelFilter");
            ProgramParameter = HelperWeb.getValue<string>(row, "ProgramParameter");
            ReadOnly = (bool)row["ReadOnly"];
            ReadOnlyColumns = HelperWeb.getValue<string>(row, "ReadOnlyColumns");
            ReloadAsterisk = HelperWeb.getValue<bool>(row, "ReloadAsterisk");
            SearchBox = HelperWeb.getValue<bool>(row, "SearchBox");
            ShortCutKey = HelperWeb.getValue<string>(row, "ShortCutKey");
            ShowDialog = HelperWeb.getValue<bool>(row, "ShowDialog");
            ShowIDs = HelperWeb.getValue<bool>(row, "ShowIDs");
            SQLName = HelperWeb.getValue<string>(row, "SQLName");
            VisibleColumnsList = HelperWeb.getValue<string>(row, "VisibleColumnsList");
            GotoNewRowAfterRowAdded = HelperWeb.getValue<bool>(row, "GotoNewRowAfterRowAdded");
            FriendjalvoTra = HelperWeb.getNullable<int>(row, "FriendjalvoTra" );
            FriendjalvoTraOptions = HelperWeb.getNullable<int>(row, "FriendjalvoTraOptions");
            DefaultTimeOut = HelperWeb.getNullable<int>(row, "DefaultTimeout");
            PivotTable = HelperWeb.getValue<bool>(row, "PivotTable");
            HideComboxesInRibbbon = HelperWeb.getValue<bool>(row, "HideComboxesInRibbbon");
            HtmlColumns = HelperWeb.getValue<string>(row, "HtmlColumns");
            EnableActionRibbon = HelperWeb.getValue<bool>(row, "EnableActionRibbon");
            EditInFormWhenReadonly = HelperWeb.getValue<bool>(row, "EditInFormWhenReadonly");
            AttachedFileTableName = HelperWeb.getValue<string>(row, "AttachedFileTableName");
            AttachedFileSQL = HelperWeb.getValue<string>(row, "AttachedFileSQL");
            PressF5ToRefresh = HelperWeb.getNullable<bool>(row, "PressF5ToRefresh");
            DefaultStartDateForm = HelperWeb.getNullable<int>(row, "DefaultStartDateForm");
            ShowMonthPicker = HelperWeb.getValue<bool>(row, "ShowMonthPicker");
            DateControlType = HelperWeb.getNullable<int>(row, "DateControlType");
            DateControlAutoRefresh = HelperWeb.getValue<bool>(row, "DateControlAutoRefresh");
            WpfViewModel = HelperWeb.getValue<string>(row, "WpfViewModel");
            GroupbyColumns = HelperWeb.getValue<string>(row, "GroupbyColumns");
            // widgets must not be null. Only the widgets whose jalvoTraID equals this program's
            // ID are kept.
            Widgets = widgets.Where(w => w.jalvoTraID == ID).ToArray();
        }


        /// <summary>
        /// Recomputed from SQLName on every read; nothing is cached.
        /// </summary>
        public string TableName { get { return GetTableName(SQLName); } }
        public bool isSQLSearchEnabled { get {
                if (CommandType == COMMAND_TYPE_SQL_Command)
                {
                    string sql = SQLName.ToLower();
                    if (sql.Contains("@allwords") || sql.Contains("@word1") || sql.Contains("@word2") || sql.Contains("@word3") || sql.Contains("@word4")) return true;
                }
                return false;
            } }

        /// <summary>
        /// Decodes Image into a Bitmap on the first call and returns the cached one after that.
        /// When Image is null or empty it returns null, and each later call checks again.
        /// </summary>
        public System.Drawing.Image GetProgramImage()
        {
            if (img == null)
            {
                if (Image != null && Image.Length > 0)
                    using (MemoryStream ms = new MemoryStream(Image))
                        img = new System.Drawing.Bitmap(ms);
            }
            return img;
        }



        /// <summary>
        /// Lowercases the text and looks for " from " with a space on each side. If found, it takes
        /// the trimmed text after it and keeps leading letters and digits up to the first other
        /// character. For example "SELECT Id FROM Orders o" gives "orders". A name starting with
        /// "[" or containing "_" is cut at that character, so "from [x]" gives an empty string.
        /// Without a match, the whole trimmed input is returned with its case kept. sqlName must
        /// not be null.
        /// </summary>
        public static string GetTableName(string sqlName)
        {
            string sql = sqlName.ToLower();
            string strSpace = " from ";
            int pos = sql.IndexOf(strSpace);
            if (pos > 0)
            {
                string ret = string.Empty;
                string strTable = sql.Substring(pos + strSpace.Length).Trim();
                var chars = strTable.ToCharArray();
                foreach (var ch in chars)
                    if (Char.IsLetterOrDigit(ch)) ret += ch; else break;
                return ret;
            }
            else
                return sqlName.Trim();
        }
        /// <summary>
        /// Combines GetTableName on SQLName with this program's Database prefix.
        /// </summary>
        public string TableNameforSQL()
        {
            return TableNameforSQL(GetTableName(SQLName));
        }
        /// <summary>
        /// For example, with Database "Sales" and table "orders" this returns "Sales.dbo.orders"; a
        /// blank Database returns the table unchanged.
        /// </summary>
        public string TableNameforSQL(string table)
        {
            return string.IsNullOrWhiteSpace(Database) ? table : Database + ".dbo." + table;
        }

        /// <summary>
        /// The rules are checked in order and the first that applies decides. If EditableColumns is
        /// set, a column is read-only unless listed. Otherwise, if ReadOnlyColumns is set, a column
        /// is read-only only if listed. Otherwise the ReadOnly flag counts only when IsMainProgram
        /// is true. For example, with EditableColumns "Name, Price" the column " price " is listed,
        /// so the result is false.
        /// </summary>
        public bool IsColumnReadOnly(string column, bool IsMainProgram) {
            if (!string.IsNullOrEmpty(EditableColumns))
                return !EditableColumns.Split(',').Select(s => s.Trim().ToLower()).Contains(column.Trim().ToLower());
            else if (!string.IsNullOrEmpty(ReadOnlyColumns))
                return ReadOnlyColumns.Split(',').Select(s => s.Trim().ToLower()).Contains(column.Trim().ToLower());
            else if (ReadOnly)
                return IsMainProgram;
            return false;
        }

        /// <summary>
        /// Drops the cached edit data and marks the combos as not set up, so both are built again
        /// the next time they are needed.
        /// </summary>
        public void ClearTableEditData()
        {
            bCombosInited = false;
            TableEditdata = null;
        }
    }
    /// <summary>
    /// A widget attached to a program; the MyjalvoTraSystem constructor keeps only the widgets
    /// whose jalvoTraID matches the program's ID.
    /// </summary>
    [ProtoContract]
    public class MyjalvoTraWidget
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int jalvoTraID { get; set; }
        [ProtoMember(3)]
        public int WidgetControlID { get; set; }
        [ProtoMember(4)]
        public string Parameter { get; set; }
        public MyjalvoTraWidget()
        {
        }
    }
    /// <summary>
    /// System settings. ipnordicSystemData is not a protobuf member; it travels as DataBytes, which
    /// MyLoginResult fills in Compress and reads back in Decompress.
    /// </summary>
    [ProtoContract]
    public class MyipnordicSystem
    {
        public System.Data.DataTable ipnordicSystemData;
        [ProtoMember(1)]
        public int Id { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public string AsteriskClient { get; set; }
        [ProtoMember(4)]
        public string ConfigUrl { get; set; }
        [ProtoMember(5)]
        public string SysazaWebService { get; set; }
        [ProtoMember(6)]
        public byte[] DataBytes { get; set; }
        [ProtoMember(7)]
        public int WLOperatorId { get; set; }
        [ProtoMember(8)]
        public int AsteriskCompany { get; set; }
        [ProtoMember(9)]
        public bool OnCallShowPopUp { get; set; }
        /// <summary>
        /// These properties and GetDefaultFolder read the first row, so ipnordicSystemData must be
        /// loaded and must have at least one row.
        /// </summary>
        public string SoftwareURL { get { return ipnordicSystemData.Rows[0]["SoftwareURL"].ToString(); } }
        public string DatabaseName { get { return ipnordicSystemData.Rows[0]["DatabaseName"].ToString(); } }
        public string BackendService { get { return ipnordicSystemData.Rows[0]["BackendService"].ToString(); } }
        /// <summary>
        /// Uses the DefaultFolder column when it is not null, otherwise Name, under the user's
        /// Personal (Documents) folder. For example Name "Orders" with no DefaultFolder gives
        /// "&lt;Documents&gt;\Orders". Path.Combine returns the folder name itself if it is already
        /// a rooted path.
        /// </summary>
        public string GetDefaultFolder()
        {
            string foldername = Name;
            if (!ipnordicSystemData.Rows[0].IsNull("DefaultFolder"))
                foldername = ipnordicSystemData.Rows[0]["DefaultFolder"].ToString();
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), foldername);
            return folder;
        }
    }
    [ProtoContract]
    public class MyLanguage
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public string ShortName { get; set; }
        [ProtoMember(4)]
        public byte[] Image { get; set; }
    }
    [ProtoContract]
    public class MyLogin
    {
        public MyLogin() {
        }
        /// <summary>
        /// A null row leaves every field at its default. Password is read only when the column
        /// exists. IsActive is true when Closed is null. EmailAddress falls back to Login.
        /// OnCallShowPopUp and ReadOnlyAccess stay false when their columns are null.
        /// </summary>
        public MyLogin(DataRow login)
        {
            if (login != null)
            {
                this.ID = (int)login["ID"];
                this.Company = (int)login["Company"];
                this.Name = login["Name"].ToString();
                this.Login = login["Login"].ToString();
                if (login.Table.Columns.Contains("Password"))
                {
#pragma warning disable CS0612 // Type or member is obsolete
                    this.Password = login["Password"].ToString();
#pragma warning restore CS0612 // Type or member is obsolete
                }
                this.Phone = login["Phone"].ToString();
                this.AccessLevelID = (int)login["AccessLevelID"];
                this.IsActive = login.IsNull("Closed");
                this.Extension = login["Extension"].ToString();
                this.Jobtitle = !login.IsNull("Jobtitle") ? login["Jobtitle"].ToString() : string.Empty;
                this.EmailAddress = !login.IsNull("EmailAddress") ? login["EmailAddress"].ToString() : login["Login"].ToString();
                if (!login.IsNull("OnCallShowPopUp"))
                    this.OnCallShowPopUp = (bool)login["OnCallShowPopUp"];
                if (!login.IsNull("ReadOnlyAccess"))
                    this.ReadOnlyAccess = (bool)login["ReadOnlyAccess"];
            }
        }
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int Company { get; set; }
        [ProtoMember(3)]
        public string Name { get; set; }
        [ProtoMember(4)]
        public string Login { get; set; }
        [ProtoMember(5)]
        [Obsolete("This is not set when using JWT token as login")]
        public string Password { get; set; }
        [ProtoMember(6)]
        public string Phone { get; set; }
        [ProtoMember(7)]
        public int AccessLevelID { get; set; }
        [ProtoMember(8)]
        public bool IsActive { get; set; }
        [ProtoMember(9)]
        public string Extension { get; set; }
        [ProtoMember(10)]
        public bool OnCallShowPopUp { get; set; }
        [ProtoMember(11)]
        public bool ReadOnlyAccess { get; set; }
        [ProtoMember(12)]
        public string Jobtitle { get; set; }
        [ProtoMember(13)]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Not a ProtoMember, so it is lost in serialization.
        /// </summary>
        public string SenderForTask { get; set; }
    }
    /// <summary>
    /// The bundle returned after login. Its DataTables are not protobuf members and travel as
    /// CompaniesBytes, jalvoTraBytes and System.DataBytes.
    /// </summary>
    [ProtoContract]
    public class MyLoginResult
    {
        [ProtoMember(1)]
        public int AccessLevel { get; set; }
        [ProtoMember(2)]
        public string[] Databases { get; set; }
        [ProtoMember(3)]
        public string Asterisk { get; set; }
        [ProtoMember(4)]
        public byte[] CompaniesBytes { get; set; }
        [ProtoMember(5)]
        public MyTranslations[] Translations;
        [ProtoMember(6)]
        public MyjalvoTraSystem[] jalvoTras;
        [ProtoMember(7)]
        public MyjalvoTraMenus[] jalvoTraMenuList;
        [ProtoMember(9)]
        public MyLogin UserLogin { get; set; }
        [ProtoMember(10)]
        public string ConfigUrl { get; set; }
        [ProtoMember(11)]
        public MyjalvoTraRibbon[] jalvoTraRibbons;
        [ProtoMember(12)]
        public MyLanguage[] Languages;
        [ProtoMember(13)]
        public MyipnordicSystem System { get; set; }
        [ProtoMember(14)]
        public MyjalvoTraColumnFormatting[] ColumnFormattings { get; set; }
        [ProtoMember(15)]
        public string Token { get; set; }
        [ProtoMember(16)]
        public string CatologName { get; set; }
        [ProtoMember(17)]
        public MyjalvoTraDatePeriods[] DatePeriods { get; set; }
        /// <summary>
        /// Tag 8 is declared out of order; only the number matters on the wire.
        /// </summary>
        [ProtoMember(8)]
        public MyjalvoTraSetup jalvoTraSetup;
        [ProtoMember(18)]
        public byte[] jalvoTraBytes { get; set; }
        [ProtoMember(19)]
        public string Message { get; set; }
        /// <summary>
        /// These properties carry no ProtoMember attribute; Compress and Decompress move the two
        /// tables through byte fields.
        /// </summary>
        public DataTable jalvoTraTable { get; set; }
        public DataTable Companies { get; set; }
        public bool TwoFactorRequired { get; set; }
        /// <summary>
        /// The tables must be turned into bytes before Serialize runs, or the byte fields would be
        /// empty in the stream. System must not be null. The serialized bytes are then passed
        /// through HelperWeb.Compress.
        /// </summary>
        public byte[] Compress()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                CompaniesBytes = HelperWeb.ToByteArray(Companies);
                // Optional. When it is null, jalvoTraBytes keeps its current value.
                if (jalvoTraTable != null) jalvoTraBytes =  HelperWeb.ToByteArray(jalvoTraTable);
                System.DataBytes = HelperWeb.ToByteArray(System.ipnordicSystemData);
                ProtoBuf.Serializer.Serialize(stream, this);
                return HelperWeb.Compress(stream.ToArray());
            }
        }
        /// <summary>
        /// Reverses Compress: it decompresses, deserializes, then rebuilds the tables from the byte
        /// fields. System must be present in the data.
        /// </summary>
        public static MyLoginResult Decompress(byte[] mydata)
        {
            mydata = HelperWeb.Decompress(mydata);
            using (MemoryStream stream = new MemoryStream(mydata))
            {
                MyLoginResult login = ProtoBuf.Serializer.Deserialize<MyLoginResult>(stream);
                if (login.CompaniesBytes != null) login.Companies = HelperWeb.DataTableFromBytes(login.CompaniesBytes);
                if (login.jalvoTraBytes != null)
                {
                    login.jalvoTraTable = HelperWeb.DataTableFromBytes(login.jalvoTraBytes);
                    // The program table is keyed by its "Id" column. Duplicate Ids make
                    // ToDictionary throw, and a program whose ID has no row makes the lookup below
                    // throw KeyNotFoundException. jalvoTras must be non-null whenever
                    // jalvoTraBytes is present.
                    var jalvoTrapos = login.jalvoTraTable.Rows.Cast<DataRow>().ToDictionary(t => (int)t["Id"], t => t);
                    foreach (var w in login.jalvoTras)
                    {
                        w.Row = jalvoTrapos[w.ID];
                    }
                }
                if (login.System.DataBytes != null) login.System.ipnordicSystemData = HelperWeb.DataTableFromBytes(login.System.DataBytes);
                return login;
            }
        }
        /// <summary>
        /// Reads bytes that are not compressed. It restores only Companies and the system table, so
        /// jalvoTraTable and each program's Row stay unset.
        /// </summary>
        public static MyLoginResult Decompress2(byte[] mydata)
        {
            // Same as Decompress without the HelperWeb.Decompress step, so the input must be raw
            // protobuf bytes; System must be present.
            using (MemoryStream stream = new MemoryStream(mydata))
            {
                MyLoginResult login = ProtoBuf.Serializer.Deserialize<MyLoginResult>(stream);
                if (login.CompaniesBytes != null) login.Companies = HelperWeb.DataTableFromBytes(login.CompaniesBytes);
                if (login.System.DataBytes != null) login.System.ipnordicSystemData = HelperWeb.DataTableFromBytes(login.System.DataBytes);
                return login;
            }
        }

        /// <summary>
        /// The exact string "Common" selects the fixed PBXCommon catalog, and any other value uses
        /// CatologName. For example sqlName "select * from Users" with CatologName "Cat1" gives
        /// "Cat1.dbo.users".
        /// </summary>
        public string TableNameForSQL(string sqlName, string database)
        {
            if (database == "Common") return "PBXCommon.dbo." + MyjalvoTraSystem.GetTableName(sqlName);
            return this.CatologName + ".dbo." + MyjalvoTraSystem.GetTableName(sqlName);
        }
    }
    /// <summary>
    /// Combo definitions for one program plus their source DataSet. The DataSet travels as
    /// ComboSourcesBytes, using the same byte-then-serialize-then-compress steps as MyLoginResult.
    /// </summary>
    [ProtoContract]
    public class MyProgramData
    {
        [ProtoMember(1)]
        public MyjalvoTraCombo[] Combos;
        [ProtoMember(2)]
        public byte[] ComboSourcesBytes;
        public DataSet ComboSources;
        public byte[] Compress()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Must run before Serialize so the DataSet's bytes are included in the stream.
                ComboSourcesBytes = HelperWeb.ToByteArray(ComboSources);
                ProtoBuf.Serializer.Serialize(stream, this);
                return HelperWeb.Compress(stream.ToArray());
            }
        }
        public static MyProgramData Decompress(byte[] mydata)
        {
            mydata = HelperWeb.Decompress(mydata);
            using (MemoryStream stream = new MemoryStream(mydata))
            {
                MyProgramData login = ProtoBuf.Serializer.Deserialize<MyProgramData>(stream);
                if (login.ComboSourcesBytes != null) login.ComboSources = HelperWeb.DatasetFromBytes(login.ComboSourcesBytes);
                return login;
            }
        }
    }
    /// <summary>
    /// One stored procedure parameter with optional choice items; the parameterless constructor
    /// lets protobuf-net create instances when it deserializes.
    /// </summary>
    [ProtoContract]
    public class MySqlParameterInfo
    {
        public MySqlParameterInfo(string name, int sqltype, int index, MySqlParameterComboItem[] items)
        {
            this.Name = name;
            this.SQLDBType = sqltype;
            this.Index = index;
            // A null or empty items array leaves ComboItems null, so callers test for null, not
            // for length.
            if (items != null && items.Length > 0)
                this.ComboItems = items;
        }
        public MySqlParameterInfo() { }
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public int SQLDBType { get; set; }
        [ProtoMember(3)]
        public int Index { get; set; }
        [ProtoMember(4)]
        public MySqlParameterComboItem[] ComboItems { get; set; }
    }
    [ProtoContract]
    public class MySqlParameterComboItem
    {
        public MySqlParameterComboItem() { }
        public MySqlParameterComboItem(string Name, string Value) { this.Name = Name; this.Value = Value; }
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string Value { get; set; }
    }
    /// <summary>
    /// Wraps the parameter list of a stored procedure. Serialize and Deserialize use plain protobuf
    /// bytes with no HelperWeb compression, so they must be used as a pair.
    /// </summary>
    [ProtoContract]
    public class MySqlStoredInfo
    {
        [ProtoMember(1)]
        public MySqlParameterInfo[] Parameters { get; set; }
        public byte[] Serialize()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize<MySqlStoredInfo>(stream, this);
                return stream.ToArray();
            }
        }
        public static MySqlStoredInfo Deserialize(byte[] mydata)
        {
            using (MemoryStream stream = new MemoryStream(mydata))
            {
                MySqlStoredInfo login = ProtoBuf.Serializer.Deserialize<MySqlStoredInfo>(stream);
                return login;
            }
        }
    }
}
