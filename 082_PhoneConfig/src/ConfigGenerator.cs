/*
 * Builds the provisioning text for one desk phone, identified by its MAC address and HTTP user
 * agent. GenerateConfig first resolves the phone type from the user agent, then reads function
 * keys, SIP lines, DECT bases, phone book and per-extension settings. It fills a PhoneConfigModel
 * with these and runs the cached default configuration through TemplateCompiler with that model.
 * Phone types and default configs are kept in MemoryCache instances, and fallback configs are kept
 * in a shared dictionary that is rebuilt under a lock. FindMacAddress pulls the MAC out of the
 * request URL or query string, and GetFallbackConfig returns a stored fallback text per phone
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Linq;
using System.Runtime.Caching;
using System.Security;
using PhoneConfig.Models;

namespace PhoneConfig
{
    public class ConfigGenerator
    {
        /// <summary>
        /// Time of the last fallback reload. It starts two days back, but the first call reloads
        /// anyway because the dictionary is still null.
        /// </summary>
        private static DateTime lastdateFallback = DateTime.Now.AddDays(-2);
        /// <summary>
        /// Serialises fallback reloads so that only one thread fills and swaps the dictionary at a
        /// time.
        /// </summary>
        private static readonly object lockFallback = new object();

        /// <summary>
        /// Holds both fallback config IDs and lowercased phone type names as keys, each mapped to
        /// its FallbackConfigItem. It stays null until the first reload.
        /// </summary>
        private static Dictionary<string, FallbackConfigItem> dicFallbackConfigs = null;
        /// <summary>
        /// GenerateConfig compares this against the caller's SecureProvServer argument for phone
        /// types that enforce secure provisioning.
        /// </summary>
        public const string SECUREPROVSERVER_PASS = "<secure-provisioning-password>";

        /// <summary>
        /// Returns the fallback text for a phone type name, or an empty string for a blank or
        /// unknown name. The lookup ignores case and surrounding whitespace. The shared dictionary
        /// is rebuilt from the two tables when it is missing or more than two minutes old.
        /// </summary>
        public static string GetFallbackConfig(string PhoneType_Name, ISQLProvider CommonDb)
        {
            if (string.IsNullOrWhiteSpace(PhoneType_Name))
                return string.Empty;
            PhoneType_Name = PhoneType_Name.ToLower().Trim();
            if (dicFallbackConfigs == null || DateTime.Now.Subtract(lastdateFallback).TotalMinutes > 2)
            {
                lock (lockFallback)
                {
                    // When a dictionary already exists, the timestamp is pushed forward before
                    // querying. Callers that arrive during the reload then see a fresh time and
                    // keep using the old dictionary instead of waiting on the lock.
                    if (dicFallbackConfigs != null)
                        lastdateFallback = DateTime.Now;

                    DataTable dtFallbackConfigs = new DataTable();
                    CommonDb.FillParameterizedQuery(dtFallbackConfigs, "SELECT Id, FallbackConfig FROM [PBXCommon].[dbo].[FallbackConfigs] (NOLOCK) ");
                    DataTable dtFallbackPhonetypes = new DataTable();
                    CommonDb.FillParameterizedQuery(dtFallbackPhonetypes, "SELECT PhoneType, FallbackConfigID FROM [PBXCommon].[dbo].[FallbackConfig_PhoneTypes] (NOLOCK) ");
                    Dictionary<string, FallbackConfigItem> dicTempFallbackConfigs = new Dictionary<string, FallbackConfigItem>();
                    foreach (DataRow row in dtFallbackConfigs.Rows)
                    {
                        // The first pass keys each config by its numeric Id rendered as text. The
                        // second pass resolves phone types through these keys.
                        dicTempFallbackConfigs[row["Id"].ToString()] = new FallbackConfigItem() { Config = row["FallbackConfig"].ToString() };
                    }

                    foreach (DataRow row in dtFallbackPhonetypes.Rows)
                    {
                        FallbackConfigItem fconfig = null;
                        // Mapping rows whose FallbackConfigID has no matching config are skipped
                        // silently. Each phone type then shares the same item object as its config
                        // Id key.
                        if (dicTempFallbackConfigs.TryGetValue(row["FallbackConfigID"].ToString(), out fconfig))
                        {
                            dicTempFallbackConfigs[row["PhoneType"].ToString().ToLower().Trim()] = fconfig;
                        }
                    }

                    // The new dictionary is built completely before this single reference swap, so
                    // readers outside the lock never see a half-filled table.
                    dicFallbackConfigs = dicTempFallbackConfigs;
                    lastdateFallback = DateTime.Now;
                }
            }

            FallbackConfigItem fbc = null;
            if (dicFallbackConfigs.TryGetValue(PhoneType_Name, out fbc))
            {
                return fbc.Config;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns null for a blank user agent or when no known phone type matches it. Lowercasing
        /// and trimming first makes the cache key and the substring match case-insensitive.
        /// </summary>
        public static PhoneTypeRow GetPhoneTypeRow(string useragent, ISQLProvider CommonDb)
        {
            if (string.IsNullOrWhiteSpace(useragent))
                return null;

            useragent = useragent.ToLower().Trim();

            var r = GetPhoneType(useragent, CommonDb);

            if (r != null)
                return new PhoneTypeRow(r);
            else
                return null;
        }

        /// <summary>
        /// Caches default and company config texts for five minutes, under keys of the form
        /// phoneType___company.
        /// </summary>
        private static readonly MemoryCache DefaultConfigsRazor = new MemoryCache("DefaultConfigsRazor");
        /// <summary>
        /// Caches the resolved phone type row per normalised user agent for two hours.
        /// </summary>
        private static readonly MemoryCache DefaultConfigsRazor2 = new MemoryCache("DefaultConfigsRazor2");

        /// <summary>
        /// Passes a null SecureProvServer, so any phone type that enforces secure provisioning
        /// always gets an empty string from this overload.
        /// </summary>
        public static string GenerateConfig(ISQLProvider sqlprovider, string MAC, string ipnsystem, string UserAgent)
        {
            bool es;
            return GenerateConfig(sqlprovider, MAC, ipnsystem, UserAgent, null, out es);
        }

        /// <summary>
        /// Returns an empty string when the phone type requires secure provisioning and the
        /// password does not match. It also returns empty when any SIP line is registered for a
        /// different phone type, or when no default config text is found. Rows are processed in
        /// line order. The first row sets company-wide fields, the default config and the phone
        /// book. Every row adds a line with its own settings.
        /// </summary>
        public static string GenerateConfig(ISQLProvider sqlprovider, string MAC, string ipnsystem, string UserAgent, string SecureProvServer, out bool EnforceSecureProvisioning)
        {
            EnforceSecureProvisioning = false;

            string Config = "";
            bool completeConfigs = false;
            bool CompanyAdded = false;
            bool CompanyDone = false;
            string p = string.Empty;

            string PhoneMake = "";
            string PhoneType = "";
            string producer = null;
            string PCVlan = null;
            string VoiceVlan = null;

            PhoneConfigModel phoneConfigModel = new PhoneConfigModel();
            phoneConfigModel.UserAgent = UserAgent;
            var apphonetype = GetPhoneTypeRow(UserAgent, sqlprovider);
            // The entry limit defaults to 100 and is replaced by the phone type's
            // MaxPhoneBookEntries when a type is found.
            int phoneBookEntries = 100;
            int funcKeyCount = 0;
            int sideCarCount = 0;

            if (apphonetype != null)
            {

                phoneBookEntries = apphonetype.MaxPhoneBookEntries;

                PhoneMake = apphonetype.PhoneMake;
                PhoneType = apphonetype.PhoneType.Trim();
                producer = apphonetype.Producer;
                funcKeyCount = apphonetype.FuncKeyCount;
                sideCarCount = apphonetype.SideCarCount;

                // Only the one producer value checked by name keeps its own producer. Every other
                // type uses its phone type name as the producer. Because of this, producer is
                // never null once a phone type row exists, which the switch further down relies
                // on.
                if (producer != "snom")
                    producer = PhoneType;


                if (apphonetype.EnforceSecureProvisioning && SECUREPROVSERVER_PASS != SecureProvServer)
                {
                    return "";
                }
                EnforceSecureProvisioning = apphonetype.EnforceSecureProvisioning;
            }

            phoneConfigModel.FunctionKeys = new List<PhoneConfig.Models.PhoneFunctionKey>();

            DataTable dtfunckeys = new DataTable();
            // Loads function keys only for extensions on this MAC that are not closed, meaning
            // Closed is null or still in the future.
            sqlprovider.FillParameterizedQuery(dtfunckeys, @"SELECT PhoneFunctionKeys.KeyType, PhoneFunctionKeys.OrderIndex, PhoneFunctionKeys.Label, PhoneFunctionKeys.Number, PhoneFunctionKeys.FunctionKeyType
                                                                FROM    SIPExtensions INNER JOIN
                                                                        PhoneFunctionKeys ON SIPExtensions.ID = PhoneFunctionKeys.SIPExtensionsId
                                                                WHERE   (SIPExtensions.Closed is null OR SIPExtensions.Closed > @TodaysDate ) AND  SIPExtensions.IPNumber = @MAC", new object[] { "@TodaysDate", "@MAC", DateTime.Now, MAC });

            foreach (DataRow dr in dtfunckeys.Rows)
            {
                PhoneConfig.Models.PhoneFunctionKey fk = new PhoneConfig.Models.PhoneFunctionKey();
                fk.Label = dr["Label"].ToString();
                fk.Number = dr["Number"].ToString();
                fk.OrderIndex = (int)dr["OrderIndex"];
                fk.Type = (PhoneConfig.Models.KeyType)(int)dr["KeyType"];
                // A null FunctionKeyType column becomes enum value 0 rather than failing the cast.
                fk.FunctionType = (PhoneConfig.Models.FunctionKeyType)(dr["FunctionKeyType"] != DBNull.Value ? (int)(PhoneConfig.Models.FunctionKeyType)dr["FunctionKeyType"] : 0); // null value allowed should be none
                phoneConfigModel.FunctionKeys.Add(fk);
            }

            phoneConfigModel.FuncKeyCount = funcKeyCount;
            phoneConfigModel.SideCarCount = sideCarCount;

            DataTable dtSip = new DataTable();
            FillSipsTable(sqlprovider, dtSip, MAC);

            foreach (DataRow dr in dtSip.Rows)
            {
                PhoneConfigLine phoneConfigLine = new PhoneConfigLine();
                // The line is added to the model before its fields are set, so an early empty
                // return below leaves the model partly filled. That model is discarded in that
                // case anyway.
                phoneConfigModel.Lines.Add(phoneConfigLine);
                string phonetypeDev = dr["PhoneType"].ToString().Trim();

                // The comparison ignores case. When no phone type was resolved, PhoneType is
                // empty, so any row with a non-empty type ends generation with an empty string.
                if (string.Compare(phonetypeDev, PhoneType, true) != 0)
                {
                    return string.Empty;
                }

                phoneConfigLine.Extension = dr["Extension"].ToString();
                phoneConfigLine.Name = dr["Name"].ToString();
                phoneConfigLine.Password = dr["Password"].ToString();
                phoneConfigLine.DectHandsetID = dr["DectHandsetID"].ToString();
                phoneConfigLine.UserName = dr["UserName"].ToString();
                phoneConfigLine.Line = ConvertToInt32(dr["Line"].ToString());

                DataTable dtDectBases = new DataTable();
                if (phoneConfigLine.Line == 1)
                {
                    FillDectBasesTable(sqlprovider, dtDectBases, phoneConfigLine.Extension, (int)dr["Company"]);
                    DectBasesAddToConfigModel(dtDectBases, phoneConfigModel);
                }



                // VLAN values are overwritten by each row that has them, so the last non-null
                // value in line order wins.
                if (!dr.IsNull("VoiceVLAN"))
                {
                    VoiceVlan = dr["VoiceVLAN"].ToString();
                }
                if (!dr.IsNull("PCVLAN"))
                {

                    PCVlan = dr["PCVLAN"].ToString();
                }

                bool UseProxy = !dr.IsNull("UseProxy") && Convert.ToBoolean(dr["UseProxy"]);
                phoneConfigLine.UseProxy = UseProxy;
                phoneConfigLine.SipDomain = dr["SipDomain"].ToString();

                // With an unknown phone type this whole block is skipped. Config stays empty, so
                // the method returns an empty string.
                if (!string.IsNullOrEmpty(PhoneType))
                {
                    if (!completeConfigs)
                    {
                        phoneConfigModel.wloperatorID = Convert.ToInt32(dr["WLOperatorID"]);
                        phoneConfigModel.Company = Convert.ToInt32(dr["Company"]);
                        phoneConfigModel.EnableVPN = !dr.IsNull("EnableVPN") && (bool)dr["EnableVPN"];
                        phoneConfigModel.SRTP = !dr.IsNull("SRTP") && (bool)dr["SRTP"];
                        // When UseProxy is set, the white-label SipDomain replaces the server
                        // address that the SIP query selected as Proxy.
                        phoneConfigModel.Proxy = UseProxy ? dr["SipDomain"].ToString() : dr["Proxy"].ToString();
                        phoneConfigModel.SIPPort = ConvertToInt32(dr["SIPPort"].ToString());
                        phoneConfigModel.Model = PhoneType;
                        phoneConfigModel.WhiteLabel = dr["WLOperator"].ToString();
                        if (dr.IsNull("HandsetRegistrationStart"))
                        {
                            phoneConfigModel.HandsetRegistrationStart = null;
                        }
                        else
                        {
                            phoneConfigModel.HandsetRegistrationStart = dr["HandsetRegistrationStart"].ToString();
                        }
                        // The default config is looked up by PhoneMake, not PhoneType. Every later
                        // template step runs only when this text is non-empty.
                        Config = GetDefaultConfig(PhoneMake, sqlprovider);
                        phoneConfigModel.MAC = MAC;
                        phoneConfigModel.TIME = GetTimetoSecond();

                        // Reduces the company number to a single digit. For example, 1234 gives
                        // 10, which then gives 1.
                        phoneConfigModel.CompanySum = GetSumOfDigits(phoneConfigModel.Company);
                        phoneConfigModel.Language = GetCompanyLanguage(sqlprovider, phoneConfigModel.Company);
                        phoneConfigModel.NoPickupFkeys = GetCompanyNoPickupFkeys(sqlprovider, phoneConfigModel.Company);

                        List<string> LimitedPhoneBookXmlSupport = new List<string>() { "snomd717", "snomd735", "snomd345", "snom715", "snomd785", "snomd385", "snom725" };
                        switch (producer.ToLower())
                        {
                            case "snom":
                            case "m9":
                            case "mp":
                                DataTable phoneBookTable = new DataTable();
                                // The first procedure argument is the entry limit, joined into the
                                // command as a number. Company and MAC are passed as parameters.
                                sqlprovider.FillParameterizedQuery(phoneBookTable, "EXEC [GetSpeedDialPhoneBook] " + phoneBookEntries.ToString() + ", @Company, @MAC", new object[] { "@Company", "@MAC", phoneConfigModel.Company, MAC });
                                // An empty phone book leaves PhonebookConfig unset, but
                                // completeConfigs is still set afterwards, so the phone book is
                                // not tried again for later lines.
                                if (phoneBookTable.Rows.Count == 0)
                                    break;

                                int index = 1;

                                // This first pass numbers speed dials from 1 for every producer in
                                // the case list. The branches below may rebuild that list.
                                foreach (DataRow row in phoneBookTable.Rows)
                                {
                                    SpeedDial speedDial = new SpeedDial();
                                    speedDial.Index = index;
                                    speedDial.Name = row["Name"].ToString();
                                    speedDial.Number = row["Number"].ToString();
                                    // Nullable columns are read with as bool?, so DBNull or any
                                    // non-bool value becomes false.
                                    speedDial.IsFavorite = row["IsFavorite"] as bool? ?? false;
                                    speedDial.IsVIP = row["IsVIP"] as bool? ?? false;
                                    speedDial.IsBlocked = row["IsBlocked"] as bool? ?? false;

                                    phoneConfigModel.SpeedDials.Add(speedDial);

                                    index++;
                                }

                                // This phone type gets items indexed as contact_index(1),
                                // contact_index(2) and so on, with 1-based speed dial indexes.
                                if (PhoneType.ToLower() == "m9")
                                {
                                    p = "<tbook complete=\"true\">" + Environment.NewLine;
                                    phoneConfigModel.SpeedDials.Clear();

                                    int i = 1;
                                    foreach (DataRow row in phoneBookTable.Rows)
                                    {
                                        SpeedDial speedDial = new SpeedDial();
                                        speedDial.Index = i;
                                        speedDial.Name = row["Name"].ToString();
                                        speedDial.Number = row["Number"].ToString();
                                        speedDial.IsFavorite = row["IsFavorite"] as bool? ?? false;
                                        speedDial.IsVIP = row["IsVIP"] as bool? ?? false;
                                        speedDial.IsBlocked = row["IsBlocked"] as bool? ?? false;

                                        phoneConfigModel.SpeedDials.Add(speedDial);

                                        p += $"<item context=\"global\" type=\"\" index=\"contact_index({i})\">" + Environment.NewLine;
                                        // SecurityElement.Escape replaces the XML special
                                        // characters in names and numbers, so a name containing &
                                        // or < does not break the document.
                                        p += $"<name>{SecurityElement.Escape(row["Name"].ToString())}</name>" + Environment.NewLine;
                                        p += $"<number>{SecurityElement.Escape(row["Number"].ToString())}</number>" + Environment.NewLine;
                                        p += "</item>" + Environment.NewLine;
                                        i++;
                                    }

                                    p += "</tbook>";
                                }
                                else if (LimitedPhoneBookXmlSupport.Contains(PhoneType.ToLower()))
                                {
                                    p = "<tbook complete=\"true\" e=\"2\" version=\"2.0\">" + Environment.NewLine;
                                    phoneConfigModel.SpeedDials.Clear();
                                    foreach (DataRow row in phoneBookTable.Rows)
                                    {
                                        SpeedDial speedDial = new SpeedDial();
                                        speedDial.Name = row["Name"].ToString();
                                        speedDial.Number = row["Number"].ToString();
                                        speedDial.IsFavorite = row["IsFavorite"] as bool? ?? false;
                                        speedDial.IsVIP = row["IsVIP"] as bool? ?? false;
                                        speedDial.IsBlocked = row["IsBlocked"] as bool? ?? false;
                                        // The index is derived from the list size after Clear,
                                        // which gives 1 for the first contact, 2 for the next, and
                                        // so on.
                                        speedDial.Index = phoneConfigModel.SpeedDials.Count + 1;
                                        phoneConfigModel.SpeedDials.Add(speedDial);

                                        p += $"<contact fav=\"{speedDial.IsFavorite.ToString()}\" vip=\"{speedDial.IsVIP.ToString()}\" blocked=\"{speedDial.IsBlocked.ToString()}\">" + Environment.NewLine;
                                        p += $"<first_name>{SecurityElement.Escape(speedDial.Name)}</first_name>" + Environment.NewLine;
                                        p += "<numbers>" + Environment.NewLine;
                                        p += $"<number no=\"{SecurityElement.Escape(speedDial.Number)}\" />" + Environment.NewLine;
                                        p += "</numbers>" + Environment.NewLine;
                                        p += "</contact>" + Environment.NewLine;
                                    }
                                    p += "</tbook>";
                                }
                                else
                                {
                                    // The generic format indexes items from 0. The model's
                                    // SpeedDials list is not cleared here, so it keeps the 1-based
                                    // entries from the first pass.
                                    p = "<tbook complete=\"true\">";
                                    int i = 0;
                                    foreach (DataRow row in phoneBookTable.Rows)
                                    {
                                        p += $"<item context=\"active\" type=\"none\" index=\"{i}\">" + Environment.NewLine;
                                        p += $"<name>{SecurityElement.Escape(row["Name"].ToString())}</name>" + Environment.NewLine;
                                        p += $"<number>{SecurityElement.Escape(row["Number"].ToString())}</number>" + Environment.NewLine;
                                        p += "<search></search></item>" + Environment.NewLine;
                                        i++;
                                    }
                                    p += "</tbook>";
                                }

                                // A leading newline separates the phone book XML from whatever the
                                // template puts before it.
                                phoneConfigModel.PhonebookConfig = Environment.NewLine + p;

                                break;
                        }

                        completeConfigs = true;
                    }

                    // The company config is fetched once per call, using the company taken from
                    // the first row.
                    if (!CompanyDone)
                    {
                        phoneConfigModel.CompanyConfig = GetDefaultCompanyConfig(PhoneType, phoneConfigModel.Company, sqlprovider);
                        CompanyDone = true;
                    }
                    phoneConfigModel.CompanySum = GetSumOfDigits(phoneConfigModel.Company);
                    phoneConfigModel.PCVLAN = PCVlan;
                    phoneConfigModel.VoiceVLAN = VoiceVlan;
                    DataTable dt1 = new DataTable();
                    // ConfigField supplies the column name. The row is matched on phone type,
                    // company and this line's extension.
                    sqlprovider.FillParameterizedQuery(dt1, "SELECT " + ConfigField + ",[Language],[Dnd],[Cfwd],[Timezone],[Ringer],[Use24HourFormat],[CallWaiting],[ShowMissedCalls]  FROM PhoneConfigs with (nolock) WHERE PhoneType = @PhoneType AND Company = @Company AND Extension = @Extension", new object[] { "@PhoneType", "@Company", "@Extension", PhoneType, phoneConfigModel.Company, phoneConfigLine.Extension });

                    if (dt1.Rows.Count > 0)
                    {
                        DataRow lcl = dt1.Rows[0];
                        // Model-wide settings come only from the first line that has a
                        // PhoneConfigs row. Dnd, missed calls, call forwarding and ringer further
                        // down are set for every line.
                        if (!CompanyAdded)
                        {
                            if (!lcl.IsNull("Use24HourFormat"))
                            {
                                phoneConfigModel.Use24HourFormat = (bool)lcl["Use24HourFormat"];
                            }
                            if (!lcl.IsNull("Language"))
                            {
                                phoneConfigModel.Language = lcl["Language"].ToString();
                            }
                            if (!lcl.IsNull("CallWaiting"))
                            {
                                phoneConfigModel.CallWaiting = (bool)lcl["CallWaiting"];
                            }
                            if (!lcl.IsNull("Timezone"))
                            {
                                phoneConfigModel.Timezone = (lcl["Timezone"]).ToString();
                            }


                            // The Proxy and SIPPort placeholders are replaced directly here.
                            // TemplateCompiler then processes the rest of LocalConfig at the end.
                            phoneConfigModel.LocalConfig = (lcl[ConfigField]).ToString();

                            if(!string.IsNullOrWhiteSpace(phoneConfigModel.LocalConfig))
                            {
                                phoneConfigModel.LocalConfig = phoneConfigModel.LocalConfig.Replace("<%Proxy%>", phoneConfigModel.Proxy).Replace("<%SIPPort%>", phoneConfigModel.SIPPort.ToString());
                            }

                            CompanyAdded = true;
                        }

                        if (!lcl.IsNull("Dnd"))
                        {
                            phoneConfigLine.Dnd = (bool)lcl["Dnd"];
                        }
                        if (!lcl.IsNull("ShowMissedCalls"))
                        {
                            phoneConfigLine.ShowMissedCalls = (bool)lcl["ShowMissedCalls"];
                        }
                        if (!lcl.IsNull("Cfwd"))
                        {
                            phoneConfigLine.Cfwd = (lcl["Cfwd"]).ToString();
                        }
                        if (!lcl.IsNull("Ringer"))
                        {
                            phoneConfigLine.Ringer = (lcl["Ringer"]).ToString();
                        }
                    }
                    // This check runs on the raw user agent, so it is case-sensitive. When both
                    // markers match, it appends a setting_server line for each row processed.
                    if (UserAgent.Contains("snom3"))
                    {
                        if (UserAgent.Contains(" 6.5."))
                        {
                            Config += Environment.NewLine + "setting_server:http://provisioning.snom.com/update6to7/update_and_back.php?back_url=http://config.provisioning.example/autoconfig.aspx?mac={mac}";
                        }
                    }
                }
            }

            // The template steps run only when Config is non-empty. CompanyConfig and LocalConfig
            // are compiled first, so the main template can use their compiled text.
            if (!string.IsNullOrEmpty(Config))
            {
                phoneConfigModel.ipnsystem = "&ipnsystem=" + Uri.EscapeUriString(ipnsystem);
                phoneConfigModel.CompanyConfig = TemplateCompiler.CompileTemplate(phoneConfigModel.CompanyConfig, phoneConfigModel);
                phoneConfigModel.LocalConfig = TemplateCompiler.CompileTemplate(phoneConfigModel.LocalConfig, phoneConfigModel);

                Config = TemplateCompiler.CompileTemplate(Config, phoneConfigModel);
            }

            return Config;
        }

        private static int GetCompanyNoPickupFkeys(ISQLProvider db, int Company)
        {
            // ISNULL turns a null column into 0. When no company row exists, the scalar is null
            // and Convert.ToInt32 returns 0 as well.
            return Convert.ToInt32(db.ExecuteParameterizedScalar("SELECT noPickupFkeys = ISNULL(noPickupFkeys,0) FROM Companies with (nolock) WHERE ID = @Company", new object[] { "@Company", Company }));
        }

        /// <summary>
        /// Adds one DectBases entry per row. Null Cluster, SyncLevel or TxPower become 0, while
        /// Active and ID are cast directly and must not be null.
        /// </summary>
        private static void DectBasesAddToConfigModel(DataTable dtDectBases, PhoneConfigModel configModel)
        {
            if (dtDectBases != null && dtDectBases.Rows.Count > 0)
            {
                foreach (DataRow drowDectBase in dtDectBases.Rows)
                {
                    DectBases newDectBase = new DectBases();
                    configModel.DectBases.Add(newDectBase);
                    newDectBase.Active = (bool)drowDectBase["Active"];
                    newDectBase.Cluster = drowDectBase["Cluster"] != DBNull.Value ?
                        (int)drowDectBase["Cluster"] : 0;
                    newDectBase.DectManager = drowDectBase["DectManager"].ToString();
                    newDectBase.ID = (int)drowDectBase["ID"];
                    newDectBase.Mac = drowDectBase["Mac"].ToString();
                    newDectBase.Manager = drowDectBase["Manager"].ToString();
                    newDectBase.Name = drowDectBase["Name"].ToString();
                    newDectBase.SyncLevel = drowDectBase["SyncLevel"] != DBNull.Value ?
                        (int)drowDectBase["SyncLevel"] : 0;
                    newDectBase.TxPower = drowDectBase["TxPower"] != DBNull.Value?
                        (int)drowDectBase["TxPower"] : 0;
                }
            }
        }

        private static void FillDectBasesTable(ISQLProvider prvd, DataTable dtTable, string Extension, int CompanyID)
        {
            // Selects the bases managed by the given extension within the given company.
            prvd.FillParameterizedQuery(dtTable, @"SELECT ID, Mac, DectManager, Manager, Name, Active, Cluster, SyncLevel, TxPower  FROM DectBases (NOLOCK) WHERE Manager = @Extension and Company = @Cmp", new object[] { "@Extension", "@Cmp", Extension, CompanyID });
        }

        private static void FillSipsTable(ISQLProvider prvd, DataTable dtTable, string Mac)
        {
            // Proxy is the server's external IP when Nat is 1 and its internal IP otherwise.
            // UserName joins extension and company, so extension 201 in company 55 gives 201_55.
            // The VLAN subquery sorts SIPExtension descending, which puts NULL last, so an
            // extension-specific row wins over the company-wide one.
            prvd.FillParameterizedQuery(dtTable, @"SELECT W.ID as 'WLOperatorID', W.Name as 'WLOperator', SIPExtensions.Company, SIPExtensions.Extension,
                                                         SIPExtensions.Name, SIPExtensions.Password, SIPExtensions.PhoneType, SIPExtensions.HandsetRegistrationStart, SIPExtensions.DectHandsetID, SIPExtensions.Line, SIPExtensions.bLine,SIPExtensions.SIPPort,SIPExtensions.EnableVPN,SIPExtensions.SRTP,
                                                          CASE WHEN Nat = 1 THEN s.extIP ELSE s.intIP END AS Proxy, 
                                                          CAST(SIPExtensions.Extension AS VARCHAR(50)) + '_' + CAST(SIPExtensions.Company AS VARCHAR(50)) AS UserName, vlan.PCVLAN, vlan.VoiceVLAN,
                                                          SIPExtensions.UseProxy,
                                                          WL.SipDomain
                                                          FROM SIPExtensions (NOLOCK) 
                                                          INNER JOIN Companies (NOLOCK) ON SIPExtensions.Company = Companies.ID 
                                                          INNER JOIN [PBXCommon].[dbo].[WLOperators] W (NOLOCK) ON W.Id = Companies.WlOperatorId 
                                                          INNER JOIN Servers s (NOLOCK) ON Companies.Server = s.ID 
                                                          LEFT OUTER JOIN Servers b (NOLOCK) ON Companies.bServer = b.ID 
                                                          LEFT OUTER JOIN PBXCommon.dbo.WLOperators WL (NOLOCK) ON Companies.WLOperatorID = WL.ID 
                                                          OUTER APPLY ( 
                                                              (SELECT TOP 1 v.PCVLAN, v.VoiceVLAN 
                                                               FROM VirtualLANConfig v (NOLOCK)
                                                               WHERE v.company = SIPExtensions.Company And (SIPExtension = SIPExtensions.Extension Or SIPExtension Is NULL) 
                                                               ORDER BY SIPExtension DESC) 
                                                               ) vlan 
                                                            WHERE SIPExtensions.IPNumber = @MAC 
                                                            ORDER BY SIPExtensions.line", new object[] { "@MAC", Mac });
        }

        /// <summary>
        /// Formats the current local time as two-digit year, month, day, 12-hour hour and minutes,
        /// followed by the AM or PM designator.
        /// </summary>
        private static string GetTimetoSecond()
        {
            return string.Format("{0:yyMMddhhmmtt}", DateTime.Now);
        }

        /// <summary>
        /// Unparsable or empty text, such as a DBNull rendered as an empty string, becomes 0.
        /// </summary>
        private static int ConvertToInt32(string p)
        {
            int number = 0;
            int.TryParse(p, out number);
            return number;
        }

        /// <summary>
        /// Falls back to the fixed default language code when the company has no row or a null
        /// Language.
        /// </summary>
        private static string GetCompanyLanguage(ISQLProvider db, int Company)
        {
            object r = db.ExecuteParameterizedScalar("select Language from companies with (nolock) where Id = @Comp", new object[] { "@Comp", Company });
            if (r == null || r == DBNull.Value)
                return "da";
            else
                return (string)r;
        }

        /// <summary>
        /// Repeats the digit sum until one digit remains. For example, 99 gives 18, which gives 9.
        /// Zero and negative numbers are returned unchanged because the outer loop never runs for
        /// them.
        /// </summary>
        private static int GetSumOfDigits(int number)
        {

            int remainder = 0;
            int sum = 0;
            while (number > 9)
            {
                sum = 0;
                while (number > 0)
                {
                    remainder = number % 10;
                    sum = sum + remainder;
                    number = number / 10;
                }
                number = sum;
            }

            return number;
        }

        /// <summary>
        /// Maps a null or DBNull scalar to an empty string, so cached config texts are never null.
        /// </summary>
        private static string ScalarToString(object p)
        {
            if (p == null || p == DBNull.Value)
                return "";
            else
                return p.ToString();
        }

        /// <summary>
        /// The branch order matters: phonebook.xml must be tested before the generic .xml case.
        /// Matching uses the lowercased path, but extraction uses the original LocalPath, so the
        /// returned MAC keeps its case.
        /// </summary>
        public static string FindMacAddress(HttpRequest request)
        {
            // profile-000000000000/000000000000.cfg?mac=
            string path = request.Url.LocalPath.ToLower();

            string mac = request["mac"];
            if (path.Contains("phonebook.xml"))
            {
                // Takes everything after the last slash as it stands.
                mac = request.Url.LocalPath;
                mac = mac.Substring(mac.LastIndexOf("/") + 1);
            }
            else if (path.Contains("autoconfig2"))
            {
                mac = request["mac"];
            }
            else if (path.Contains(".cfg") && !(path.Contains("000000000000")))
            {
                // For a .cfg name, the suffixes are removed after taking the last segment. For
                // example, /p/ab12cd-phone.cfg gives ab12cd. Paths containing the all-zero name
                // fall through to the query string value.
                mac = request.Url.LocalPath;
                mac = mac.Substring(mac.LastIndexOf("/") + 1);

                mac = mac.Replace(".cfg", "");
                mac = mac.Replace("-phone", "");
                mac = mac.Replace("-web", "");
            }
            else if (path.Contains(".xml") && !path.Contains("dictionary"))
            {
                mac = request.Url.LocalPath;
                mac = mac.Substring(mac.LastIndexOf("/") + 1);

                // Drops the first three characters of the file name and the .xml extension. For
                // example, xyzab12cd.xml gives ab12cd.
                mac = mac.Substring(3);
                mac = mac.Replace(".xml", "");
            }
            
            return mac;

        }

        /// <summary>
        /// Uses only language-neutral default rows. The cache key uses company 0.
        /// </summary>
        private static string GetDefaultConfig(string phoneType, ISQLProvider sqlProvider)
        {
            string sql = "SELECT " + ConfigField + " FROM PBXCommon.dbo.DefaultPhoneConfigs with(nolock) WHERE Language IS NULL AND PhoneType = @PhoneType";
            return GetConfig(phoneType, 0, sql, new object[] { "@PhoneType", phoneType ?? string.Empty }, sqlProvider);
        }

        /// <summary>
        /// Selects the company-wide row, meaning the one with a null Extension, for this phone
        /// type.
        /// </summary>
        private static string GetDefaultCompanyConfig(string phoneType, int company, ISQLProvider sqlProvider)
        {

            string sql = $"SELECT {ConfigField} FROM PhoneConfigs with (nolock) WHERE Extension IS NULL AND PhoneType = @PhoneType AND Company = @Company";
            return GetConfig(phoneType, company, sql, new object[] { "@PhoneType", "@Company", phoneType ?? string.Empty, company }, sqlProvider);
        }

        /// <summary>
        /// Caches the scalar text for five minutes, keyed only by phone type and company. Callers
        /// that share a key get the first cached text, whatever their SQL.
        /// </summary>
        private static string GetConfig(string phoneType, int company, string sql, object[] parameters, ISQLProvider sqlProvider)
        {

            var policy = new CacheItemPolicy();
            policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(5);
            return CacheHelper.AddOrGetExisting(DefaultConfigsRazor, $"{phoneType}___{company}",
                () => ScalarToString(sqlProvider.ExecuteParameterizedScalar(sql, parameters)), policy);

        }

        private static DataRow GetPhoneType(string useragent, ISQLProvider sqlProvider)
        {
            // Loads every phone type that has a user agent pattern. Matching happens in memory in
            // GetPhoneTypebyUserAgent.
            string sql = @"SELECT[UserAgent], [PhoneType], [PhoneMake],[FuncKeyCount],[SideCarCount],[EnableRazor], [Encoding], Producer, MaxPhoneBookEntries, isnull(EnforceSecureProvisioning,0) EnforceSecureProvisioning FROM[PBXCommon].[dbo].[PhoneTypes] (NOLOCK) WHERE[UserAgent] IS NOT NULL";
            return CachePhoneType(useragent, sql, sqlProvider);
        }

        /// <summary>
        /// The user agent string is the cache key, so each distinct agent is matched against the
        /// table at most once every two hours.
        /// </summary>
        private static DataRow CachePhoneType(string useragent, string sql, ISQLProvider sqlProvider)
        {
            var policy = new CacheItemPolicy();
            policy.AbsoluteExpiration = DateTimeOffset.Now.AddHours(2);
            return CacheHelper.AddOrGetExisting(DefaultConfigsRazor2, useragent,
                () => GetPhoneTypebyUserAgent(useragent, sql, sqlProvider), policy);
        }

        /// <summary>
        /// Picks the longest table pattern contained in the agent string. For example, with
        /// patterns phone and phone 3, the agent abc phone 300 matches phone 3. It returns null
        /// when no pattern is contained.
        /// </summary>
        private static DataRow GetPhoneTypebyUserAgent(string useragent, string sql, ISQLProvider sqlProvider)
        {
            DataTable dt = new DataTable();
            sqlProvider.FillParameterizedQuery(dt, sql);

            var r = (from row in dt.AsEnumerable()
                     where useragent.Contains(row["UserAgent"].ToString().ToLower())
                     orderby row["UserAgent"].ToString().Length descending
                     select row).FirstOrDefault();

            return r;
        }

        /// <summary>
        /// Name of the config text column, used in every config query above.
        /// </summary>
        private static readonly string ConfigField = "Config2";
    }
}
