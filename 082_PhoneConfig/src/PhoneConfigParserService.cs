/*
 * Parses a raw phone configuration into a PhoneConfigLiteModel holding the raw text, a settings
 * dictionary and a list of function keys. It also strips DND and call-forward settings from such
 * text. ParseConfig resolves the format through GetParserType, then hands the text to the Snom
 * parser, which reads XML sections, or the Yealink parser, which reads key = value lines. Snom
 * text is made XML-loadable first by masking <% %> placeholders and dropping spaced ampersands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PhoneConfig.Models;
using System.Xml;
using System.Text.RegularExpressions;

namespace PhoneConfig
{
    public class PhoneConfigParserService
    {
        public PhoneConfigLiteModel ParseConfig(string config, PhoneConfigParserType parsertype)
        {
            PhoneConfigLiteModel ret = new PhoneConfigLiteModel();
            ret.RawConfig = config;
            // An empty config, or one with no recognised markers under Auto, resolves to NAN,
            // which matches no case below, so no parser runs and only RawConfig is assigned here.
            parsertype = GetParserType(config, parsertype);
            switch (parsertype)
            {
                case PhoneConfigParserType.Snom:
                    ParseConfigSnom(ret, config);
                    break;
                case PhoneConfigParserType.Yealink:
                    ParseConfigYealink(ret, config);
                    break;
            }
            return ret;
        }

        private void ParseConfigYealink(PhoneConfigLiteModel ret, string config)
        {
            ret.PhoneSettings = new Dictionary<string, string>();
            // Lines are split on CRLF, LF or CR, whatever the platform's newline is.
            string[] lines = config.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                // Only the first two non-empty pieces around '=' are used, so "a = b=c" gives key
                // "a" and value "b", and a line with nothing after '=' is skipped. Key lines are
                // left to the regex below.
                string[] parts = line.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2 || parts[0].Trim().StartsWith("linekey") || parts[0].Trim().StartsWith("memorykey"))
                {
                    continue;
                }
                ret.PhoneSettings[parts[0].Trim()] = parts[1].Trim();
            }
            ret.FunctionKeys = new List<PhoneFunctionKey>();
            // Needs exactly one whitespace character on each side of '='. "linekey.3.label =
            // Reception" gives the LineKey with OrderIndex 2 and Label "Reception", since the
            // 1-based index becomes 0-based. Label and value lines of the same key merge into one
            // PhoneFunctionKey found by index and type.
            var r = new Regex(@"(?<datakeytype>memorykey|linekey)\.(?<dataindex>\d*)\.(?<datatype>label|value)\s=\s(?<datavalue>.*)");
            var matches = r.Matches(config);
            foreach (Match m in matches)
            {
                int id = int.Parse(m.Groups["dataindex"].Value) - 1;
                string keyType = m.Groups["datakeytype"].Value;
                KeyType keyT = KeyType.None;
                if (keyType == "memorykey") keyT = KeyType.MemoryKey;
                if (keyType == "linekey") keyT = KeyType.LineKey;
                var key = ret.FunctionKeys.Where(k => k.OrderIndex == id && k.Type == keyT).SingleOrDefault();
                if (key == null)
                {
                    key = new PhoneFunctionKey() { OrderIndex = id, Type = keyT, Label = "" };
                    ret.FunctionKeys.Add(key);
                }
                string wtt = m.Groups["datatype"].Value;
                if (wtt == "label") key.Label = m.Groups["datavalue"].Value.Trim();
                if (wtt == "value") key.Number = m.Groups["datavalue"].Value.Trim();
            }
        }

        private void ParseConfigSnom(PhoneConfigLiteModel ret, string config)
        {
            int indexStart;
            int indexEnd;

            ret.PhoneSettings = new Dictionary<string, string>();
            // Only the first phone-settings section is read; 17 is the length of the closing tag,
            // so the substring includes it.
            indexStart = config.IndexOf("<phone-settings>");
            indexEnd = config.IndexOf("</phone-settings>");
            if (indexStart > -1 && indexEnd > -1)
            {
                indexEnd += 17;
                string phoneSettingsString = config.Substring(indexStart, indexEnd - indexStart);
                // <% %> placeholders are not valid XML, so they are masked before LoadXml and
                // restored in each value.
                phoneSettingsString = phoneSettingsString.Replace("<%", "@#START_PARAMETER#@").Replace("%>", "@#END_PARAMETER#@");
                var xmldoc = new XmlDocument();
                xmldoc.LoadXml(phoneSettingsString);

                var node = xmldoc.SelectSingleNode("/phone-settings");
                if (node != null)
                {
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        string value = n.InnerText;
                        value = value.Replace("@#START_PARAMETER#@", "<%");
                        value = value.Replace("@#END_PARAMETER#@", "%>");
                        // Each child's element name becomes the key, so a repeated name keeps the
                        // last value.
                        ret.PhoneSettings[n.Name] = value;
                    }
                }
            }

            ret.FunctionKeys = new List<PhoneFunctionKey>();
            indexStart = config.IndexOf("<functionKeys>");
            indexEnd = config.IndexOf("</functionKeys>");
            if (indexStart > -1 && indexEnd > -1)
            {
                indexEnd += 15;
                string sa = config.Substring(indexStart, indexEnd - indexStart);
                sa = sa.Replace("<%Proxy%>", "");
                sa = sa.Replace("<%SIPPort%>", "");
                sa = RemoveEscapeCharacters(sa);
                var xmldoc = new XmlDocument();
                xmldoc.LoadXml(sa);
                var nodes = xmldoc.SelectNodes("/functionKeys/fkey");
                foreach (XmlNode fkeyNode in nodes)
                {
                    string snum = "";
                    var xsnum = fkeyNode.InnerText;
                    // Every fkey needs idx and label attributes, and idx must parse as an int.
                    var idx = fkeyNode.Attributes["idx"].Value;
                    var label = fkeyNode.Attributes["label"].Value.Trim();
                    var keyActionType = -1;
                    var functionKeyType = FunctionKeyType.BLF;
                    // A BLF target keeps the text between "sip:" and the first '@', so "blf
                    // <sip:201@host>" gives "201" with action type 0.
                    if (xsnum.StartsWith("blf <sip:"))
                    {
                        var separators = new char[] { '@' };
                        var parts = xsnum.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length > 0)
                        {
                            int snumIndex = parts[0].IndexOf("sip:") + 4;
                            if (snumIndex > -1)
                            {
                                snum = parts[0].Substring(snumIndex).Trim();
                                keyActionType = 0;
                                functionKeyType = FunctionKeyType.BLF;
                            }
                        }
                    }
                    else if (xsnum.StartsWith("transfer"))
                    {
                        keyActionType = 1;
                        // Removes every "transfer" in the text, so "transfer 555" gives "555".
                        snum = xsnum.Replace("transfer", "").Trim();
                        functionKeyType = FunctionKeyType.Transfer;
                    }
                    else
                    {
                        // Any other text is kept whole as the number with action type 1, and the
                        // function type stays BLF.
                        keyActionType = 1;
                        snum = xsnum;
                    }

                    ret.FunctionKeys.Add(new PhoneFunctionKey()
                    {
                        Label = label,
                        Number = snum,
                        OrderIndex = int.Parse(idx),
                        Type = KeyType.FunctionKey,
                        KeyActionType = keyActionType,
                        FunctionType = functionKeyType,
                    });
                }
            }
        }

        /// <summary>
        /// Removes the '&amp;' of each whitespace-ampersand-whitespace run, so "A &amp; B" becomes
        /// "A  B", which XmlDocument can load; ampersands without whitespace on both sides stay.
        /// Each pass removes one match, so the loop ends.
        /// </summary>
        private string RemoveEscapeCharacters(string text)
        {
            Regex whitespacedAmpersand = new Regex(@"\s&\s");
            while (true)
            {
                Match match = whitespacedAmpersand.Match(text);
                if (!match.Success)
                {
                    break;
                }
                text = text.Remove(match.Index + 1, 1);
            }
            return text;
        }


        private PhoneConfigParserType GetParserType(string config, PhoneConfigParserType parsertype)
        {
            if (string.IsNullOrWhiteSpace(config)) return PhoneConfigParserType.NAN;
            if (parsertype == PhoneConfigParserType.Auto)
            {
                // Snom markers are checked first, so text holding both kinds is parsed as Snom.
                if (config.Contains("<functionKeys>") || config.Contains("<phone-settings>")) return PhoneConfigParserType.Snom;
                if (config.Contains("linekey") || config.Contains("memorykey")) return PhoneConfigParserType.Yealink;
                return PhoneConfigParserType.NAN;
            }
            return parsertype;
        }

        #region [- Premium Service Configs -]

        /// <summary>
        /// Removes the Yealink DND and always-forward lines for account 1 and the Snom dnd_mode,
        /// redirect_allways and redirect_number elements; the same text passes through both kinds
        /// of removal.
        /// </summary>
        public string Remove_DND_Cfwd_Tags(string PhoneType, string config) {
            config = RemoveTag(PhoneType, config, "features.dnd.enable = ", true);
            config = RemoveTag(PhoneType, config, "account.1.always_fwd.enable = ", true);
            config = RemoveTag(PhoneType, config, "account.1.always_fwd.target = ", true);
            config = RemoveTag(PhoneType, config, "dnd_mode", false);
            config = RemoveTag(PhoneType, config, "redirect_allways", false);
            config = RemoveTag(PhoneType, config, "redirect_number", false);

            return config;
        }

        private string RemoveTag(string PhoneType, string config, string tagName, bool IsYeaLink = false) {
            if (IsYeaLink) {
                string YealinkPattern = String.Format(@"({0})(.*)(\r\n)", tagName);
                // Line ends are unified to CRLF first, and a blank line between two lines
                // collapses, so the pattern can require a trailing CRLF; a last line without a
                // break is not removed.
                string xConfig = Regex.Replace(config, "\r\n\r\n|\n\n|(?<!\r)\n", "\r\n");
                if (Regex.IsMatch(xConfig, YealinkPattern)) {
                    // The normalised text is returned only when a line matched; otherwise the
                    // original text comes back unchanged at the end.
                    return Regex.Replace(xConfig, YealinkPattern, "");
                }
            } else {
                // Pattern for Snom
                string SnomPattern = String.Format(@"(<{0}[^>]*>)([^\<]*)(</{0}>)", tagName);
                // Removes each <tag ...>text</tag> element whose text has no '<', including
                // elements that carry attributes.
                return Regex.Replace(config, SnomPattern, "");
            }

            return config;
        }

        #endregion
    }
}
