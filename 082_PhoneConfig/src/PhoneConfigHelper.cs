/*
 * Reads and writes per-extension phone configurations in the "PhoneConfigs" table of a DataSet,
 * and offers small conversion helpers. FindProperConfig stores the service in the static ERPData,
 * loads the table once per DataSet through FillPhoneConfigs and GetPhoneConfigData2, and returns
 * the first matching Config. UpdatePhoneConfig edits or adds the matching row in that loaded
 * table, so it must run after the load. ERPData is shared by all callers, and a load uses
 * whichever service was passed last.
 */
using JavaScriptValidation;
using JavaScriptValidation.Domain;
using PhoneConfig.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using WCFOrderServiceApi;
using WebOrderModel.WCFServiceClasses;

namespace PhoneConfig
{
    public class PhoneConfigHelper
    {
        private static WCFOrderService ERPData { get; set; }
        /// <summary>
        /// Writes each UTF-16 code unit of the text as a hex literal, comma-separated, so "AB"
        /// gives "0x41,0x42". Null, empty or whitespace-only input returns an empty string.
        /// </summary>
        public static string ToUnicode(string str)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                var bytes = Encoding.Unicode.GetBytes(str);
                // One short per two-byte code unit; units from 0x8000 up become negative shorts,
                // which the X format still prints as four hex digits.
                var shorts = new short[(int)Math.Ceiling(bytes.Length / 2.0)];
                Buffer.BlockCopy(bytes, 0, shorts, 0, bytes.Length);
                return string.Join(",", shorts.Select(s => string.Format("0x{0:X}", s)));
            }
            else return string.Empty;
        }

        public static void UpdatePhoneConfig(
            DataSet ds,
            string config,
            string extension,
            string phoneType,
            int company,
            PhoneSettings settings,
            bool isPhoneProducerSupported = true
            )
        {
            // Company must be non-null and equal. Phone type and extension compare through
            // IsEquals, and a DBNull cell becomes an empty string here, so it matches an empty
            // argument.
            Func<DataRow, bool> iscompRow = row => !row.IsNull("Company") && (int)row["Company"] == company && IsEquals(row["Phonetype"].ToString(), phoneType) &&
                                                    IsEquals(row["Extension"].ToString(), extension);

            DataTable dt = ds.Tables["PhoneConfigs"];
            DataRow value = dt.Rows.Cast<DataRow>().FirstOrDefault(iscompRow);
            // With no match a new row is added, so later calls with the same key update that row
            // in place.
            if (value == null)
            {
                value = dt.NewRow();
                dt.Rows.Add(value);
            }

            value["Company"] = company;
            value["Extension"] = extension;
            value["PhoneType"] = phoneType;
            value["Language"] = settings.Language;
            value["Timezone"] = settings.Timezone;
            value["CallWaiting"] = settings.CallWaitting;
            value["Use24HourFormat"] = settings.Use24HourFormat;
            value["ShowMissedCalls"] = settings.ShowMissedCalls;
            value["Ringer"] = settings.Ringer;

            // Otherwise only the settings columns change and any stored Config is kept.
            if (isPhoneProducerSupported)
            {
                value["Config"] = config;
            }
        }

        /// <summary>
        /// Unlike UpdatePhoneConfig, matching here is exact: case-sensitive and untrimmed. Rows
        /// with a null Extension or Config are skipped, the first row with a Config wins, and an
        /// empty string means none matched.
        /// </summary>
        public static string FindProperConfig(WCFOrderService erpData, DataSet ds, string extension, string language, int company, string phoneType)
        {
            ERPData = erpData;
            string config = "";
            FillPhoneConfigs(ds, language, company);

            foreach (DataRow row in ds.Tables["PhoneConfigs"].Rows)
            {
                if (!row["Extension"].Equals(DBNull.Value))
                {
                    if (row["Extension"].ToString() == extension && row["Phonetype"].ToString() == phoneType &&
                        (int)row["Company"] == company)
                    {
                        if (!row["Config"].Equals(DBNull.Value))
                        {
                            config = row["Config"].ToString();
                            break;
                        }
                    }
                }
            }

            return config;
        }

        /// <summary>
        /// A load failure is passed on to the caller, as the table is then still missing.
        /// </summary>
        private static void FillPhoneConfigs(DataSet ds, string language, int company)
        {
            if (!ds.Tables.Contains("PhoneConfigs"))
                try
                {
                    DataTable dt = GetPhoneConfigData2(language, company);
                    ds.Merge(dt);
                }
                catch { throw; }
        }

        /// <summary>
        /// Selects SNOM and Yealink rows whose language and company are each null or equal to the
        /// arguments, plus every row of the company regardless of type or language.
        /// </summary>
        private static DataTable GetPhoneConfigData2(string language, int company)
        {
            string sqlSelect = "Select Company, ID, Extension, PhoneType, Config, Config2, Timezone, Language, " +
                               " Ringer, Use24HourFormat, CallWaiting, ShowMissedCalls, LastEdit, LastEditUser " +
                               "FROM PhoneConfigs with (nolock) WHERE (PHONETYPE in ( 'SNOM', 'Yealink') and (language " +
                               " is null or language = @language) " +
                               "and ( company is null or company = @company)) or ( company = @company)";

            return ERPData.GetDataTable(sqlSelect, EnumSelectDB.WOrder, "@language", "@company", language, company);
        }
        /// <summary>
        /// Both null is equal and one null is unequal; otherwise the comparison is trimmed and
        /// case-insensitive, so " SNOM" equals "snom".
        /// </summary>
        public static bool IsEquals(string a, string b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }

            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks function and line keys in list order against the "ExtensionNumber" rule for
        /// "PhoneConfigs". A blank number yields JScriptFunctionResult.Empty, the same result
        /// returned when all keys pass. The first failure returns at once, with the key's label and
        /// number appended to its message. Number must be non-null, as it is trimmed first.
        /// </summary>
        public static JScriptFunctionResult JSValidateNumbers(
            DataTable FieldValidationRulesDataSource,
            DataTable FieldValidationJScriptFunctionsDataSource,
            List<PhoneFunctionKey> PhoneFunctionKeys)
        {
            var checkKeys = PhoneFunctionKeys.Where(p => p.Type == KeyType.FunctionKey || p.Type == KeyType.LineKey).ToList();
            JScript js = new JScript(FieldValidationRulesDataSource, FieldValidationJScriptFunctionsDataSource, false);

            foreach (PhoneFunctionKey k in checkKeys)
            {
                JScriptFunctionResult fres = string.IsNullOrEmpty(k.Number.Trim())
                    ? JScriptFunctionResult.Empty
                    : js.Check("PhoneConfigs", "ExtensionNumber", k.Number.Trim(), new Dictionary<string, object>());
                if (!fres.IsValidated)
                {
                    JScriptFunctionResult result = fres;
                    result.ErrorMessage = result.ErrorMessage + Environment.NewLine +
                                          Environment.NewLine + "Name: " + k.Label + Environment.NewLine +
                                          "Number: " + k.Number;
                    return result;
                }
            }

            return JScriptFunctionResult.Empty;
        }

        /// <summary>
        /// Trims and lower-cases the name first, so " Deutsch " gives "de". Svenska gives "se",
        /// unknown names give an empty string, and null throws.
        /// </summary>
        public static string GetShortNameLanguage(string lang)
        {
            lang = lang.ToLower().Trim();
            switch (lang)
            {
                case "dansk":
                    return "da";
                case "deutsch":
                    return "de";
                case "english":
                    return "en";
                case "espanol":
                    return "es";
                case "francais":
                    return "fr";
                case "svenska":
                    return "se";
                case "nederlands":
                    return "nl";

            }
            return string.Empty;

        }

        /// <summary>
        /// Inverse of GetShortNameLanguage, so GetLanguage(GetShortNameLanguage("deutsch")) is
        /// "Deutsch"; unknown codes give an empty string.
        /// </summary>
        public static string GetLanguage(string shortName)
        {
            shortName = shortName.ToLower().Trim();
            switch (shortName)
            {
                case "da":
                    return "Dansk";
                case "de":
                    return "Deutsch";
                case "en":
                    return "English";
                case "es":
                    return "Espanol";
                case "fr":
                    return "Francais";
                case "se":
                    return "Svenska";
                case "nl":
                    return "Nederlands";
            }
            return string.Empty;
        }
    }
}
