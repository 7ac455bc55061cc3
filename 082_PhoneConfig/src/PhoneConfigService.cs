/*
 * Builds provisioning text for a SIP extension's phone from its function keys and settings, with
 * output formats for the snom and yealink producers. Create loads the extension's company, number,
 * phone type, producer and line from the database, and returns null when none is found.
 * UpdateConfig can reload the keys from the database, then reads the company's pickup flag,
 * generates key text in the producer's format and splices it into the old config, which comes from
 * PhoneConfigs when not supplied. The result ends up in NewConfig and can also be written back to
 * PhoneConfigs by update or insert. Static helpers read and save PhoneFunctionKeys rows and look
 * up extensions, and instance methods share state through Extension, ConfigID, OldConfig and Keys.
 */
using PhoneConfig.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;
using WCFOrderServiceApi;
using WebOrderModel.WCFServiceClasses;
using System.Data.SqlClient;

namespace PhoneConfig
{
    public class PhoneConfigService
    {
        /// <summary>
        /// Every query and save in this class goes through this object, so it must be set before
        /// any database method runs.
        /// </summary>
        public WCFOrderService ERPData { get; set; }

        /// <summary>
        /// The instance methods compare these exactly with Extension.PhoneProducer, so a producer
        /// with other casing or padding matches neither branch and yields an empty config.
        /// IsPhoneProducerSupported trims and lower-cases instead.
        /// </summary>
        public const string SNOM = "snom";
        public const string YEALINK = "yealink";

        /// <summary>
        /// Filled by UpdateConfig from the company row. In Snom output, 0 adds the |8* pickup
        /// suffix to BLF keys, 1 leaves it off, and any other value writes no fkey element for
        /// those keys.
        /// </summary>
        private int noPickupFkeys { get; set; }

        /// <summary>
        /// Filled during Create by ReadExtensionDetails. Its producer, phone type, line, ID and
        /// company drive every generation and lookup step.
        /// </summary>
        private SipExtensionDTO Extension { get; set; }
        public int Company { get; private set; }

        /// <summary>
        /// 0 means the stored config has not been looked up yet, -1 means no PhoneConfigs row
        /// exists, and a positive value is that row's ID. PersistNewConfig chooses update or insert
        /// from it.
        /// </summary>
        private int ConfigID { get; set; }

        /// <summary>
        /// Read only by the Snom path, which writes language, timezone, 24-hour format, call
        /// waiting, missed calls and ringer from it.
        /// </summary>
        public PhoneSettings Settings { get; set; }
        public List<PhoneFunctionKey> Keys { get; set; }

        /// <summary>
        /// Related function keys from other extensions based on the key number
        /// </summary>
        public List<PhoneFunctionKey> functionKeyDifferences = new List<PhoneFunctionKey>();

        /// <summary>
        /// While null, the first method that needs it loads it through GetOldConfig, which gives an
        /// empty string when no row exists.
        /// </summary>
        public string OldConfig { get; private set; }
        public string NewConfig { get; private set; } 

        /// <summary>
        /// Set on each UpdateConfig call. When true, Snom output writes blank keys as plain line
        /// keys instead of leaving them out.
        /// </summary>
        public bool EraseEmptyKeys { get; private set; }


        public PhoneConfigService(WCFOrderService data)
        {
            ERPData = data;         
        }

        public PhoneConfigService()
        {            
        }


        /// <param name="findBySipextensionID">False, The sip suplied is the extension, True the sip suplied is SipExtensionsID</param>
        public static PhoneConfigService Create(WCFOrderService data,
            List<PhoneFunctionKey> keys, string oldConfig, int sipextension,int company, bool findBySipextensionID = false)
        {            
            // Returns null when no SipExtensions row matches the company and the given ID or
            // extension number, so callers must check the result before use.
            PhoneConfigService service = new PhoneConfigService(data);

            // Settings starts as a new PhoneSettings, and callers adjust it, for example with
            // SetSettingValues, before calling UpdateConfig.
            service.Settings = new PhoneSettings();
            service.Keys = keys;
            service.OldConfig = oldConfig;
            // Company must be set before the lookup, because ReadExtensionDetails filters on it.
            service.Company = company;

            service.Extension = new SipExtensionDTO();
            bool success = false;
            if (findBySipextensionID)
            {
                success = service.ReadExtensionDetailsByID(sipextension);
            }
            else
                success = service.ReadExtensionDetailsByExtension(sipextension);

            if (success) return service;            
            else return null;
        }

        /// <summary>
        /// The steps run in a fixed order: keys are reloaded first when asked, the pickup flag is
        /// read next because Snom generation branches on it, and then the key text is generated and
        /// spliced. The user value is written only when an existing row is updated.
        /// </summary>
        public void UpdateConfig(bool persist2db, bool readKeysFromDB = false, bool eraseEmptyKeys = false, string user = "" )
        {
            EraseEmptyKeys = eraseEmptyKeys;

            if(readKeysFromDB) 
                Keys = GetFunctionKeysFromDb();

            noPickupFkeys = GetCompanyNoPickupFkeys();


            string configString = GenerateFunctionKeyConfig();
            UpdateFunctionKeysConfig(configString, persist2db, user);
        }

        

        /// <summary>
        /// Returns only rows with KeyType 1 for the given company and extension ID. Type,
        /// KeyActionType and FunctionType stay at their defaults on the returned keys.
        /// </summary>
        public static List<PhoneFunctionKey> GetCompanyFunctionKeys(WCFOrderService ERPData, int company, int extensionID)
        {

            string sql = $@"select * from [PBXdata].[dbo].[PhoneFunctionKeys]  with (nolock) 
                                         where company = {company} AND [SIPExtensionsId] = {extensionID} AND [KeyType] = 1";
            DataTable dt = ERPData.GetDataTable(sql, EnumSelectDB.None);

            // Label and Number go through ToString, so a NULL column becomes an empty string,
            // while the int columns are read with Field<int>.
            List<PhoneFunctionKey> keys = (from DataRow s in dt.Rows
                                           select new PhoneFunctionKey
                                           {
                                               Id = s.Field<int>("Id"),
                                               Company = s.Field<int>("Company"),
                                               SipExtensionsId = s.Field<int>("SipExtensionsId"),
                                               OrderIndex = s.Field<int>("OrderIndex"),
                                               Label = s["Label"].ToString(),
                                               Number = s["Number"].ToString()
                                           }).ToList();



            return keys;


        }

        

        #region Parse Config in UnitTests : PhoneFunctionKeyConfigParsingTest()

        /// <summary>
        /// Parses the old config back into function keys and replaces Keys with the result. If
        /// OldConfig was never supplied, it is fetched first.
        /// </summary>
        public List<PhoneFunctionKey> GetFunctionKeysFromConfig()
        {
            var parserService = new PhoneConfigParserService();

            if (OldConfig == null)
                OldConfig = GetOldConfig();

            PhoneConfigParserType parserType = PhoneConfigParserType.Auto;
            // Producers other than the two constants fall back to the parser's automatic
            // detection.
            if (Extension.PhoneProducer == SNOM)
                parserType = PhoneConfigParserType.Snom;
            else if (Extension.PhoneProducer == YEALINK)
                parserType = PhoneConfigParserType.Yealink;

            PhoneConfigLiteModel m = parserService.ParseConfig(OldConfig, parserType);
            Keys = m.FunctionKeys;

            return m.FunctionKeys;
        }



        #endregion



        /// <summary>
        /// When the producer is neither constant, newConfig stays empty, and that empty string is
        /// still persisted on request and exposed as NewConfig.
        /// </summary>
        private void UpdateFunctionKeysConfig(string keyconfigs, bool persist2db, string user)
        {
            string newConfig = "";

            if (OldConfig == null)
                OldConfig = GetOldConfig();

            if (Extension.PhoneProducer == SNOM)
            {
                newConfig = UpdateFunctionKeysConfigStringSnom(OldConfig, keyconfigs);

            }
            else if (Extension.PhoneProducer == YEALINK)
            {
                newConfig = UpdateFunctionKeysConfigStringYealink(OldConfig, keyconfigs);
            }


            if (persist2db)
                PersistNewConfig(newConfig, user);

            // NewConfig is set after persisting, so it holds the same text that was saved.
            NewConfig = newConfig;

        }

        /// <summary>
        /// Keeps every non-empty line of the old config except those starting with memorykey. or
        /// linekey., then appends the newly generated key lines. For example, "a=1\nlinekey.1.type
        /// = 16\nb=2" with key text K becomes "a=1", "b=2" and then K.
        /// </summary>
        private string UpdateFunctionKeysConfigStringYealink(string oldconfig, string keyconfigs)
        {
            string newConfig = "";

            List<string> keys = new List<string>();
            // Splits on CRLF, LF or CR, whatever the platform's newline is.
            keys.AddRange(oldconfig.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries));

            keys.RemoveAll(c => c.StartsWith("memorykey."));
            // The prefix test is made on the untrimmed line, so an indented linekey line survives.
            keys.RemoveAll(c => c.StartsWith("linekey."));

            // Blank lines are dropped and every line ending becomes Environment.NewLine.
            newConfig = string.Join(Environment.NewLine, keys);

            // When nothing else remained, the result is only the key lines, without a leading
            // newline.
            if (string.IsNullOrWhiteSpace(newConfig))
                newConfig = keyconfigs;
            else
                newConfig = newConfig + Environment.NewLine + keyconfigs;

            return newConfig;
        }

        /// <summary>
        /// ConfigID comes from GetOldConfig, which runs here when it has not run yet. A value of -1
        /// leads to an insert, with Language NULL and Use24HourFormat 1.
        /// </summary>
        private void PersistNewConfig(string newconfig, string user)
        {
            // Loads the row ID on demand. After this call, ConfigID holds the row's ID or -1.
            if (ConfigID == 0)
                GetOldConfig();

            if (ConfigID > 0)
            {
                string sql = $@"UPDATE 
                                PhoneConfigs 
                            SET 
                                Config=@Config
                                ,LastEditUser = @User
                                ,LastEdit = GETDATE()
                            WHERE 
                                ID=@ID";
                ERPData.ExecuteNonQuery(sql, "@ID", "@Config", "@User", ConfigID, newconfig, user);
            }
            else
            {
                string sql = @"INSERT INTO [dbo].[PhoneConfigs]
                                   ([Language],[Company],[Extension]
                                   ,[PhoneType],[Config],[Use24HourFormat],[Created])
                             VALUES
                                   (NULL,@Company,@Extension
                                   ,@PhoneType,@Config,1,GETDATE())";
                // The insert uses the extension's company, number and phone type, the same three
                // values GetOldConfig searches by, so a later lookup finds this row.
                ERPData.ExecuteNonQuery(sql, "@Company", "@Extension", "@PhoneType", "@Config",
                    Extension.Company, Extension.Extension, Extension.PhoneType, newconfig);

            }



        }

        /// <summary>
        /// Removes the first &lt;functionKeys&gt;…&lt;/functionKeys&gt; block from the old config
        /// and appends the new block at the end. For example,
        /// "head&lt;functionKeys&gt;x&lt;/functionKeys&gt;tail" with keys K gives "headtail"
        /// followed by K. Without a block, the keys are appended after a newline. Each setting is
        /// then written into &lt;phone-settings&gt;.
        /// </summary>
        private string UpdateFunctionKeysConfigStringSnom(string oldconfig, string keyconfigs)
        {
            int idx = oldconfig.IndexOf("<functionKeys>");
            string newconfig = "";
            if (idx == -1)
            {
                newconfig = oldconfig + Environment.NewLine + keyconfigs;
            }
            else
            {
                string c = oldconfig.Substring(0, idx);
                // 15 is the length of "</functionKeys>", so the cut resumes just after the closing
                // tag.
                idx = oldconfig.IndexOf("</functionKeys>") + 15;
                c += oldconfig.Substring(idx);
                newconfig = c + keyconfigs;
            }

            //Set Language
            if (!string.IsNullOrWhiteSpace(Settings.Language))
            {
                newconfig = UpdatePhoneSettingValue(newconfig, "<language>", "</language>", PhoneConfigHelper.GetLanguage(Settings.Language));
            }
            else
            {
                // A blank language removes only an empty <language></language> pair, and a
                // language element with content stays as it is.
                newconfig = newconfig.Replace("<language></language>", "");
            }

            //Set Timezone
            if (!string.IsNullOrWhiteSpace(Settings.Timezone))
            {
                // The timezone is XML-escaped before it is inserted between the tags.
                newconfig = UpdatePhoneSettingValue(newconfig, "<timezone>", "</timezone>", SecurityElement.Escape(Settings.Timezone));
            }
            else
            {
                newconfig = newconfig.Replace("<timezone></timezone>", "");
            }

            //Set 24 hour format
            if (Settings.Use24HourFormat)
                newconfig = UpdatePhoneSettingValue(newconfig, "<time_24_format>", "</time_24_format>", "on");
            else
                newconfig = UpdatePhoneSettingValue(newconfig, "<time_24_format>", "</time_24_format>", "off");


            //Set Call Waiting
            if (Settings.CallWaitting)
                newconfig = UpdatePhoneSettingValue(newconfig, "<call_waiting>", "</call_waiting>", "on");
            else
                newconfig = UpdatePhoneSettingValue(newconfig, "<call_waiting>", "</call_waiting>", "off");

            //Set Show Missed Calls
            if (Settings.ShowMissedCalls)
                newconfig = UpdatePhoneSettingValue(newconfig, $"<record_missed_calls idx=\"{Extension.Line}\" perm=\"\">",
                    "</record_missed_calls>", "on");
            else
                newconfig = UpdatePhoneSettingValue(newconfig, $"<record_missed_calls idx=\"{Extension.Line}\" perm=\"\">",
                    "</record_missed_calls>", "off");

            //Set Ringer
            string ringer = "Ringer6";
            // Ringer6 is used unless Settings.Ringer has text. Both the missed-call and ringer
            // elements carry the extension's Line in their idx attribute.
            if (!string.IsNullOrWhiteSpace(Settings.Ringer))
                ringer = Settings.Ringer;
            // The start tag must match character for character, attributes included. An existing
            // user_ringer element written differently is not found, and a new element is inserted
            // instead.
            newconfig = UpdatePhoneSettingValue(newconfig, $"<user_ringer idx=\"{Extension.Line}\" perm=\"\">", "</user_ringer>", SecurityElement.Escape(ringer));


            return newconfig;
        }

        /// <summary>
        /// Sets the text between StartTag and the next Endtag. If there is no
        /// &lt;phone-settings&gt; block, it first puts an empty one at the start. StartTag is
        /// searched in the whole config, not only inside that block. Example:
        /// "&lt;phone-settings&gt;\n&lt;/phone-settings&gt;" with &lt;call_waiting&gt; and "on"
        /// gives
        /// "&lt;phone-settings&gt;\n&lt;call_waiting&gt;on&lt;/call_waiting&gt;\n&lt;/phone-settings&gt;".
        /// </summary>
        private string UpdatePhoneSettingValue(string config, string StartTag, string Endtag, string value)
        {
            int idx = config.IndexOf("<phone-settings>");
            if (idx == -1)
            {
                config = "<phone-settings>" + Environment.NewLine + "</phone-settings>" + Environment.NewLine + config;
                idx = 0;
            }

            int idxt = config.IndexOf(StartTag);
            string c = "";

            if (idxt == -1)
            {
                // 16 is the length of "<phone-settings>", so a new element goes right after the
                // opening tag.
                idx += 16;
                c = config.Substring(0, idx);
                c = c + Environment.NewLine + StartTag + value + Endtag;
                c += config.Substring(idx);
                config = c;
            }
            else
            {
                c = config.Substring(0, idxt + StartTag.Length);
                c += value;
                // Takes the first Endtag after StartTag.
                idx = config.IndexOf(Endtag, idxt + StartTag.Length);
                c += config.Substring(idx);
                config = c;
            }

            return config;

        }

        /// <summary>
        /// Reads the PhoneConfigs row for the extension's company, number and phone type, and uses
        /// the first row returned. It sets ConfigID to that row's ID, or -1 when there is none, and
        /// returns the Config text or an empty string.
        /// </summary>
        private string GetOldConfig()
        {

            string sql = "SELECT ID, Config FROM PhoneConfigs WHERE Company=@Company AND Extension = @Extension AND PhoneType = @PhoneType";

            DataTable dtConfig = ERPData.GetDataTable(sql, EnumSelectDB.None, "@Company", "@Extension", "@PhoneType", Extension.Company, Extension.Extension, Extension.PhoneType);

            string oldConfig = string.Empty;

            if (dtConfig.Rows.Count > 0)
            {
                ConfigID = (int)dtConfig.Rows[0]["ID"];
                oldConfig = dtConfig.Rows[0]["Config"].ToString();
            }
            else
            {
                ConfigID = -1;
            }


            return oldConfig;
        }

        


        #region Function Key Service

        /// <summary>
        /// Producers other than the two constants produce an empty string.
        /// </summary>
        private string GenerateFunctionKeyConfig()
        {
            string configString = "";
            if (Extension.PhoneProducer == SNOM)
                configString = GenerateFunctionKeyConfigSnom();
            else if (Extension.PhoneProducer == YEALINK)
                configString = GenerateFunctionKeyConfigYealink();

            return configString;

        }


        /// <summary>
        /// Changes only the ringer, 24-hour format and missed-calls settings, and leaves language,
        /// timezone and call waiting as they are.
        /// </summary>
        public void SetSettingValues(string ringer,bool use24HourFormat, bool showMissedCalls)
        {
            Settings.Ringer = ringer;
            Settings.Use24HourFormat = use24HourFormat;
            Settings.ShowMissedCalls = showMissedCalls;
        }


        /// <summary>
        /// Writes linekey.* lines for T42, T46 and T48 models (plain or S) and memorykey/linekey
        /// lines for T28 and T38. Any other phone type gives an empty string. The number in each
        /// setting name is OrderIndex + 1, so OrderIndex 0 becomes linekey.1.
        /// </summary>
        private string GenerateFunctionKeyConfigYealink()
        {
            StringBuilder sb = new StringBuilder();
            // Returns 16 for T42 and T46 models (plain or S). Other models get 16 when the trimmed
            // text is at most four characters and 13 otherwise. On a T48, "202" gives 16 and
            // "0123456" gives 13.
            var lineKeyTypeGeneratorFunc = new Func<string, string, string>((phoneType, text) =>
            {
                if (phoneType == "T46" || phoneType == "T42" ||  phoneType == "T46S"
                    || phoneType == "T42S")
                {
                    return "16";
                }
                else
                {
                    if (text.Trim().Length > 4)
                        return "13";

                    return "16";
                }
                
            });


            // Only FunctionKey and LineKey entries are written on these models, and memory keys
            // are ignored.
            if (Extension.PhoneType == "T46" || Extension.PhoneType == "T48" || Extension.PhoneType == "T42"
                || Extension.PhoneType == "T46S" || Extension.PhoneType == "T48S"
                || Extension.PhoneType == "T42S")
            {
                // T46 | T46S| T48 | T48S
                // e.g> added as linekey instead of memory key
                //linekey.1.type = 16 
                //linekey.1.line= 0 
                //linekey.1.value= 202 
                //linekey.1.extension= 
                //linekey.1.pickup_value= 8* 
                //linekey.1.label= 
                //linekey.1.xml_phonebook= 
                IEnumerable<PhoneFunctionKey> checkLabelAndNumber = Keys.Where(x => 
                    x.Type == KeyType.FunctionKey || x.Type == KeyType.LineKey);
                foreach (PhoneFunctionKey key in checkLabelAndNumber)
                {
                    // A key with an empty label and an empty number is skipped
                    string checkValue = ClearSpecialChars(key.Number);
                    // Nothing is written for such a key, and its old linekey lines are removed
                    // anyway during the splice, so the key ends up unset on the phone.
                    if (String.IsNullOrWhiteSpace(key.Label) && String.IsNullOrWhiteSpace(checkValue))
                    {
                    }
                    else
                    {
                        int keyOrderIndex = key.OrderIndex + 1;
                        sb.AppendFormat("linekey.{0}.type =  {1}", keyOrderIndex, lineKeyTypeGeneratorFunc.Invoke(Extension.PhoneType, checkValue)).Append(Environment.NewLine);
                        sb.AppendFormat("linekey.{0}.line = 0", keyOrderIndex).Append(Environment.NewLine);

                        sb.AppendFormat("linekey.{0}.value = {1}", keyOrderIndex, checkValue).Append(Environment.NewLine);
                        // Type 16 adds a pickup_value of 8*, and any other type writes an empty
                        // extension entry instead.
                        if (lineKeyTypeGeneratorFunc.Invoke(Extension.PhoneType, key.Number) == "16")
                            sb.AppendFormat("linekey.{0}.pickup_value = 8*", keyOrderIndex).Append(Environment.NewLine);
                        else
                            sb.AppendFormat("linekey.{0}.extension = ", keyOrderIndex).Append(Environment.NewLine);

                        sb.AppendFormat("linekey.{0}.label = {1}", keyOrderIndex, key.Label).Append(Environment.NewLine);
                        // xml_phonebook is -1 on T42 and T42S and empty on the other models.
                        sb.AppendFormat("linekey.{0}.xml_phonebook = {1}", keyOrderIndex, (Extension.PhoneType == "T42" || Extension.PhoneType == "T42S") ? "-1" : string.Empty).Append(Environment.NewLine);
                    }
                }
            }
            //Yealink BLF parameters are different from T28/T38
            //e.g. Programmable key is configured as BLF.
            // memorykey.3.line = 0
            // memorykey.3.value = 1001
            // memorykey.3.pickup_value = 8*
            // memorykey.3.type = 16
            else if (Extension.PhoneType == "T28" || Extension.PhoneType == "T38")
            {
                // Key types other than MemoryKey and LineKey are ignored. Both types get type 16
                // with pickup 8*, and no key is skipped for being empty.
                foreach (PhoneFunctionKey key in Keys)
                {
                    string checkValue = ClearSpecialChars(key.Number);
                    int keyOrderIndex = key.OrderIndex + 1;
                    if (key.Type == KeyType.MemoryKey)
                    {
                        sb.AppendFormat("memorykey.{0}.line = 0", keyOrderIndex).Append(Environment.NewLine);
                        sb.AppendFormat("memorykey.{0}.value = {1}", keyOrderIndex, checkValue).Append(Environment.NewLine);
                        sb.AppendFormat("memorykey.{0}.pickup_value = 8*", keyOrderIndex).Append(Environment.NewLine);
                        sb.AppendFormat("memorykey.{0}.type =  16", keyOrderIndex).Append(Environment.NewLine);
                    }
                    else if (key.Type == KeyType.LineKey)
                    {
                        sb.AppendFormat("linekey.{0}.type =  {1}", keyOrderIndex, 16).Append(Environment.NewLine);
                        sb.AppendFormat("linekey.{0}.line = 0", keyOrderIndex).Append(Environment.NewLine);

                        sb.AppendFormat("linekey.{0}.value = {1}", keyOrderIndex, checkValue).Append(Environment.NewLine);

                        sb.AppendFormat("linekey.{0}.pickup_value = 8*", keyOrderIndex).Append(Environment.NewLine);
                        // The label is trimmed here, unlike on the T42/T46/T48 path, where it is
                        // written as stored.
                        sb.AppendFormat("linekey.{0}.label = {1}", keyOrderIndex, key.Label.Trim()).Append(Environment.NewLine);
                        sb.AppendFormat("linekey.{0}.xml_phonebook = ", keyOrderIndex).Append(Environment.NewLine);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes spaces, tabs, CR and LF anywhere in the value, so " 20 2\r\n" becomes "202".
        /// </summary>
        private string ClearSpecialChars(string input)
        {
            string ret = input;
            ret = ret.Replace(" ", "");
            ret = ret.Replace("\n", "");
            ret = ret.Replace("\r", "");
            ret = ret.Replace("\t", "");

            return ret;
        }

        /// <summary>
        /// Returns an empty string when Keys is empty, so the splice then drops any old
        /// &lt;functionKeys&gt; block without adding a new one. Otherwise each key becomes one fkey
        /// line whose idx is OrderIndex itself, not OrderIndex + 1 as on Yealink.
        /// </summary>
        private string GenerateFunctionKeyConfigSnom()
        {
            StringBuilder sb = new StringBuilder();
            //if function key exits
            if (Keys.Count > 0)
            {
                sb.Append($"<functionKeys>\n");

                foreach (PhoneFunctionKey key in Keys)
                {
                    //Remove Windows formatting
                    string label = string.IsNullOrEmpty(key.Label) ? "" : key.Label.Trim();
                    // Ampersands are removed from the label before XML escaping, and the other
                    // special characters are escaped, so "A&B <1>" becomes "AB &lt;1&gt;".
                    label = SecurityElement.Escape(label.Replace("&", ""));
                    string value = SecurityElement.Escape(ClearSpecialChars(key.Number));

                    bool emptyKeyWillCompanyIsConfiguredToErase = false;
                    // Emptiness is judged on the raw Label and Number. Blank keys become a plain
                    // line key when EraseEmptyKeys is set and are skipped otherwise.
                    if (string.IsNullOrWhiteSpace(key.Label) && string.IsNullOrWhiteSpace(key.Number) && EraseEmptyKeys)
                        emptyKeyWillCompanyIsConfiguredToErase = true;
                    else if (string.IsNullOrWhiteSpace(key.Label) && string.IsNullOrWhiteSpace(key.Number) && !EraseEmptyKeys) 
                    {
                        continue;
                    }

                    if (emptyKeyWillCompanyIsConfiguredToErase)
                    {
                        sb.AppendFormat("<fkey idx=\"{0}\" context=\"active\" label=\"\" perm=\"\">line</fkey>", key.OrderIndex);
                    }
                    else
                    {
                        // The action is chosen in this order: KeyActionType 1 writes the cleaned
                        // value alone, and a Transfer function prefixes "transfer ". Otherwise a
                        // blf SIP URI is written with the <%Proxy%> and <%SIPPort%> placeholders
                        // left as literal text, and |8* is appended only when noPickupFkeys is 0.
                        if (key.KeyActionType == 1) //BLF/SPEED
                            sb.AppendFormat("<fkey idx=\"{0}\" context=\"active\" label=\"{1}\" perm=\"\">{2}</fkey>", key.OrderIndex, label, value);
                        else if (key.FunctionType == FunctionKeyType.Transfer)// BlindTransfer
                            sb.AppendFormat("<fkey idx=\"{0}\" context=\"active\" label=\"{1}\" perm=\"\">transfer {2}</fkey>", key.OrderIndex, label, value);
                        else if (noPickupFkeys == 0)                         // BLF - Pickup
                            sb.AppendFormat("<fkey idx=\"{0}\" context=\"active\" label=\"{1}\" perm=\"\">blf &lt;sip:{2}@<%Proxy%>:<%SIPPort%>&gt;|8*</fkey>", key.OrderIndex, label, value);
                        else if (noPickupFkeys == 1)
                            sb.AppendFormat("<fkey idx=\"{0}\" context=\"active\" label=\"{1}\" perm=\"\">blf &lt;sip:{2}@<%Proxy%>:<%SIPPort%>&gt;</fkey>", key.OrderIndex, label, value);
                    }

                    // The newline is added even when no branch wrote an fkey, which leaves a blank
                    // line.
                    sb.Append(Environment.NewLine);
                }
                sb.Append($"</functionKeys>\n");
            }

            return sb.ToString();
        }

        

        #endregion

        #region Phone Data


        /// <summary>
        /// Looks up by SipExtensions ID when sipextid is positive and by extension number
        /// otherwise, always within Company. It copies the first matching row into Extension and
        /// returns false when there is none. Because of the inner join, an extension whose
        /// PhoneType has no PhoneTypes row is not found.
        /// </summary>
        private bool ReadExtensionDetails(int sipextid, int extension = 0)
        {
            string sql = $@"SELECT se.ID, se.Company, se.Extension, se.PhoneType, pt.Producer,se.Line
                        FROM SipExtensions AS se WITH(NOLOCK) INNER JOIN
                        PBXCommon.dbo.PhoneTypes AS pt WITH(NOLOCK) ON se.PhoneType = pt.Name 
                        WHERE  Company=@Company AND  ";

            int sipvariable = 0;
            if (sipextid > 0)
            {
                sql += " se.ID=@Extension ";
                sipvariable = sipextid;
            }
            else
            {
                sql += " se.Extension=@Extension ";
                sipvariable = extension;
            }
                

            // The same @Extension parameter carries either the row ID or the extension number,
            // depending on the branch above.
            DataTable dt = ERPData.GetDataTable(sql, EnumSelectDB.None, "@Company", "@Extension", Company, sipvariable);

            if (dt.Rows.Count > 0)
            {
                Extension.Id = (int)dt.Rows[0]["ID"];
                Extension.Company = (int)dt.Rows[0]["Company"];
                Extension.Extension = (decimal)dt.Rows[0]["Extension"];
                Extension.PhoneType = dt.Rows[0]["PhoneType"].ToString();
                Extension.PhoneProducer = dt.Rows[0]["Producer"].ToString();
                Extension.Line = (int)dt.Rows[0]["Line"];

                return true;
            }
            return false;
        }


        private bool ReadExtensionDetailsByExtension(int extension)
        {
            // Passing 0 as the ID forces the lookup by extension number.
            return ReadExtensionDetails(0, extension);
        }

        private bool ReadExtensionDetailsByID(int sipextid, int extension = 0)
        {
            return ReadExtensionDetails(sipextid, 0);
        }

        /// <summary>
        /// Returns 0 when the company has no such extension. If several rows match, the first row's
        /// ID is used.
        /// </summary>
        public static int GetExtensionID(WCFOrderService erpData, int company, int extension)
        {
            string sql = $@"SELECT ID  FROM SipExtensions  WITH(NOLOCK) 
                        WHERE Company=@Company AND Extension=@Extension";

            DataTable dt = erpData.GetDataTable(sql, EnumSelectDB.None, "@Company", "@Extension", company, extension);

            if (dt.Rows.Count > 0)
            {
                return (int)dt.Rows[0]["ID"];
            }

            return 0;

        }
        public static bool IsPhoneProducerSupported(WCFOrderService service, int company, int extension)
        {            
            string sql = $@"SELECT pt.Producer FROM [PBXdata].[dbo].[SipExtensions] AS se WITH(NOLOCK) 
                           INNER JOIN PBXCommon.dbo.PhoneTypes AS pt WITH(NOLOCK) ON se.PhoneType = pt.Name
                           WHERE se.Extension=@Extension AND Company=@Company ";
            DataTable dt = service.GetDataTable(sql, EnumSelectDB.None, "@Extension", "@Company", extension, company);

            if (dt.Rows.Count > 0)
            {
                string producer = dt.Rows[0]["Producer"].ToString().Trim().ToLower();
                // The producer is trimmed and compared without case, so " Snom " counts as
                // supported. When no row matches, the result is false.
                return (producer == SNOM.ToLower() || producer == YEALINK.ToLower());
            }
            else
                return false;
        }

        #endregion


        private List<PhoneFunctionKey> GetFunctionKeysFromDb()
        {
            return GetFunctionKeysFromDb(Extension.Id, Extension.Company);
        }
        /// <summary>
        /// Loads every key of the extension, whatever its KeyType, sorted by KeyType and then
        /// OrderIndex.
        /// </summary>
        private List<PhoneFunctionKey> GetFunctionKeysFromDb(int ExtensionID, int CompanyID)
        {
            List<PhoneFunctionKey> keys = new List<PhoneFunctionKey>();

            string sql = @"SELECT Id,Company,SipExtensionsId,KeyType,KeyActionType,OrderIndex,Label,Number,FunctionKeyType 
                            FROM PhoneFunctionKeys 
                            WHERE SIPExtensionsId = @SIPExtensionsId AND Company = @Company ORDER BY KeyType,OrderIndex 
                            ";
            DataTable dt = ERPData.GetDataTable(sql, EnumSelectDB.None, "@SIPExtensionsId", "@Company", 
                ExtensionID, CompanyID);

            foreach (DataRow dr in dt.Rows)
            {
                PhoneFunctionKey key = new PhoneFunctionKey();
                key.Id = (int)dr["Id"];
                key.Company = (int)dr["Company"];
                key.SipExtensionsId = (int)dr["SipExtensionsId"];
                key.Type = (KeyType)(int)dr["KeyType"];
                key.KeyActionType = (int)dr["KeyActionType"];
                key.OrderIndex = (int)dr["OrderIndex"];
                key.Label = dr["Label"].ToString();
                key.Number = dr["Number"].ToString();
                string functionType = dr["FunctionKeyType"].ToString();
                // Enum.Parse accepts either a member name or a numeric string such as "2". A NULL
                // or empty column leaves FunctionType at its default.
                if (!string.IsNullOrEmpty(functionType))
                    key.FunctionType = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), functionType);

                keys.Add(key);
            }

            return keys;
        }

        /// <summary>
        /// Synchronizes the given keys with PhoneFunctionKeys through a DataTable. It loads all
        /// rows of the companies and extensions involved, then matches each key by Company,
        /// extension, KeyType and OrderIndex. Blank keys delete their row and other keys add or
        /// change one, and only the changes are saved. Returns false when no key has a positive
        /// company or when nothing changed.
        /// </summary>
        public static bool SavePhoneFunctionKeys(WCFOrderService ERPData, List<PhoneFunctionKey> keys, int extension, string login)
        {
            string comapaniesWhere = string.Join(",", keys.Where(w => w.Company > 0).Select(s => s.Company).Distinct().ToList());
            // Keys without their own SipExtensionsId fall back to the extension argument. For
            // example, keys with IDs 0 and 12 and extension 5 give "5,12".
            string sipextensionWhere = string.Join(",", keys.Select(s => s.SipExtensionsId > 0 ? s.SipExtensionsId : extension).Distinct().ToList());

            if (string.IsNullOrWhiteSpace(comapaniesWhere))
                return false;

            if (!string.IsNullOrWhiteSpace(sipextensionWhere))
                sipextensionWhere = $" AND SIPExtensionsId in ({sipextensionWhere}) ";

            //Company, SipExtensionsId OrderIndex
            string sql = $"SELECT * FROM PhoneFunctionKeys  WHERE Company in ({comapaniesWhere}) {sipextensionWhere}  ";

            // The loaded rows are the baseline that GetChanges compares against later, so every
            // row to update or delete must be part of this query.
            DataTable dt = ERPData.GetDataTable(sql, EnumSelectDB.Connect);


            // IF form at least one SipExtensionsId is supplied for each function key
            // then Update Only Specific Extention
            foreach (PhoneFunctionKey key in keys)
            {
                
                int id = key.SipExtensionsId > 0 ? key.SipExtensionsId : extension;
                // A key is left alone when neither it nor the fallback has a positive extension
                // ID.
                if (!(id > 0)) continue;



                string selectsql = $" Company ={key.Company} AND SIPExtensionsId ={id} AND KeyType ={(int)key.Type} AND OrderIndex={key.OrderIndex}";
                DataRow row = dt.Select(selectsql).FirstOrDefault();

                //If no Label/Number Then remove
                if (string.IsNullOrWhiteSpace(key.Label) && string.IsNullOrWhiteSpace(key.Number))
                {
                    if (row != null)
                    {
                        // Delete only marks the row, so GetChanges includes it as a deletion when
                        // the table is saved.
                        row.Delete();
                    }
                    continue;
                }

                // A new row gets its identifying columns once. The content columns are filled by
                // the comparison below, which always differs for a new row.
                if (row == null)
                {
                    row = dt.NewRow();
                    dt.Rows.Add(row);

                    row["Company"] = key.Company;
                    row["SIPExtensionsId"] = id;
                    row["OrderIndex"] = key.OrderIndex;
                    row["KeyType"] = (int)key.Type;
                }


                // A blank FunctionKeyType column is read as "BLF" for the comparison. Writing only
                // on a real difference keeps untouched rows out of GetChanges, since assigning an
                // equal value would still mark a row modified.
                if (row["Label"].ToString() != (key.Label ?? "") || row["Number"].ToString() != (key.Number ?? "") ||
                   row["KeyActionType"].ToString() != key.KeyActionType.ToString()
                    || (row["FunctionKeyType"].ToString() == "" ? "BLF" : row["FunctionKeyType"].ToString()) != key.FunctionType.ToString())
                {
                    row["Label"] = key.Label ?? "";
                    row["Number"] = key.Number ?? "";
                    row["KeyActionType"] = key.KeyActionType;
                    // The enum is stored as its integer value, while the comparison above uses its
                    // name.
                    row["FunctionKeyType"] = Convert.ToInt32(key.FunctionType);
                }
            }

            // GetChanges returns null when no row was added, changed or deleted, which leads to a
            // false result.
            DataTable newdt = dt.GetChanges();

            if (newdt == null)
                return false;

            if (newdt != null)
                ERPData.SaveTable(newdt, -1, -1);

            return true;
        }

        public bool SavePhoneFunctionKeys(List<PhoneFunctionKey> keys, string login)
        {
            // Falls back to the loaded extension's ID, or 0 when Extension is null. With 0, keys
            // without their own SipExtensionsId are skipped.
            return SavePhoneFunctionKeys(ERPData, keys, Extension?.Id ?? 0 , login);
        }




        private int GetCompanyNoPickupFkeys()
        {
            int noPickupFkeys = 0;
            // COALESCE turns a NULL column into 0 before the value is cast to int.
            string stringSql = @"SELECT COALESCE(noPickupFkeys,0) FROM Companies WHERE ID = @ID";

            object result = ERPData.ExecuteScalar(stringSql, "@ID", Extension.Company);
            noPickupFkeys = (int)result;

            return noPickupFkeys;
        }

        //Finds the stored function keys of the extension that are empty in the new function keys
        public List<PhoneFunctionKey> GetFunctionKeyDifferences(List<PhoneFunctionKey> newFunctionKeys)
        {
            List<PhoneFunctionKey> diffs = new List<PhoneFunctionKey>();
            // The extension and company come from the first new key. newFunctionKeys is indexed by
            // each stored key's OrderIndex, so it must be positioned by OrderIndex and must cover
            // every stored index.
            List<PhoneFunctionKey> dbKeys = GetFunctionKeysFromDb(newFunctionKeys[0].SipExtensionsId,
                newFunctionKeys[0].Company);

            foreach (PhoneFunctionKey dbKey in dbKeys)
            {
                if (string.IsNullOrEmpty(newFunctionKeys[dbKey.OrderIndex].Number) &&
                    string.IsNullOrEmpty(newFunctionKeys[dbKey.OrderIndex].Label))
                {
                    diffs.Add(dbKey);
                }
            }
            return diffs;
        }




    }


}
