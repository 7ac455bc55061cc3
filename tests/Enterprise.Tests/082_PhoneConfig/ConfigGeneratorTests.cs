/*
 * Tests the phone config generator against a fake SQL provider that answers queries by matching
 * SQL fragments. Each test registers tables and scalar values for fragments the generator's
 * queries contain, calls GenerateConfig or a lookup helper, and checks the rendered text. Line and
 * PhoneType supply the one-line phone and its type row a config needs, and the default template
 * scalar decides the shape of the output. Registration order matters, since the first fragment
 * contained in a query answers it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using PhoneConfig;
using Xunit;

namespace Enterprise.Tests.PhoneConfiguration
{
    /// <summary>
    /// Answers each query with the table or value of the first registered SQL fragment it contains.
    /// </summary>
    internal class SqlProviderFake : ISQLProvider
    {
        /// <summary>
        /// Fragments are checked in the order they were added; a query containing several is
        /// answered only by the first.
        /// </summary>
        public readonly List<KeyValuePair<string, DataTable>> Tables = new List<KeyValuePair<string, DataTable>>();
        public readonly List<KeyValuePair<string, object>> Scalars = new List<KeyValuePair<string, object>>();

        public void FillParameterizedQuery(DataTable table, string sql, params object[] parameters)
        {
            foreach (var t in Tables)
                if (sql.Contains(t.Key))
                {
                    // Merges into the table the caller passed in; when no fragment matches, that
                    // table is left as it was.
                    table.Merge(t.Value);
                    return;
                }
        }

        public object ExecuteParameterizedScalar(string sql, params object[] parameters)
        {
            foreach (var s in Scalars)
                if (sql.Contains(s.Key))
                    return s.Value;
            // An unmatched scalar query gets null.
            return null;
        }

        /// <summary>
        /// Rows come from PhoneConfigOrderService.Table, so they arrive in the Unchanged state.
        /// </summary>
        public void Table(string fragment, string[] columns, Type[] types, params object[][] rows) =>
            Tables.Add(new KeyValuePair<string, DataTable>(fragment, PhoneConfigOrderService.Table("T", columns, types, rows)));

        public void Scalar(string fragment, object value) => Scalars.Add(new KeyValuePair<string, object>(fragment, value));

        /// <summary>Extension 201 of company 1001 as the one line on the phone.</summary>
        public void Line(string phoneType) =>
            Table("ORDER BY SIPExtensions.line",
                new[] { "WLOperatorID", "WLOperator", "Company", "Extension", "Name", "Password", "PhoneType", "HandsetRegistrationStart", "DectHandsetID", "Line", "SIPPort", "EnableVPN", "SRTP", "Proxy", "UserName", "PCVLAN", "VoiceVLAN", "UseProxy", "SipDomain" },
                new[] { typeof(int), typeof(string), typeof(int), typeof(decimal), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(int), typeof(int), typeof(bool), typeof(bool), typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string) },
                new object[] { 1, "WL", 1001, 201m, "Reception", "secret", phoneType, null, null, 1, 5060, false, false, "127.0.0.1", "201_1001", null, null, false, "localhost" });

        /// <summary>The phone type row of the PhoneTypes table that the user agent names.</summary>
        public void PhoneType(string userAgent, string phoneType, bool enforceSecureProvisioning) =>
            Table("[PhoneTypes]",
                new[] { "UserAgent", "PhoneType", "PhoneMake", "FuncKeyCount", "SideCarCount", "EnableRazor", "Encoding", "Producer", "MaxPhoneBookEntries", "EnforceSecureProvisioning" },
                new[] { typeof(string), typeof(string), typeof(string), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(int), typeof(bool) },
                new object[] { userAgent, phoneType, phoneType, 12, 0, 1, "utf-8", "snom", 50, enforceSecureProvisioning });
    }

    public class ConfigGeneratorTests
    {
        [Fact]
        public void RazorTemplateIsFilledWithTheLinesKeysPhoneBookAndCompanyAndLocalConfigs()
        {
            var db = new SqlProviderFake();
            // Type row whose user agent value appears inside the user agent passed to
            // GenerateConfig below.
            db.PhoneType("snom370", "snom370", false);
            // One function key at position 0 with a null function key type.
            db.Table("PhoneFunctionKeys ON", new[] { "KeyType", "OrderIndex", "Label", "Number", "FunctionKeyType" },
                new[] { typeof(int), typeof(int), typeof(string), typeof(string), typeof(int) },
                new object[] { 1, 0, "Anna", "202", DBNull.Value });
            db.Line("snom370");
            db.Table("GetSpeedDialPhoneBook", new[] { "Name", "Number", "IsFavorite", "IsVIP", "IsBlocked" },
                new[] { typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool) },
                new object[] { "Carl", "5556699", false, false, false });
            // Per-phone row: Config2 holds template syntax and placeholders, and its Language wins
            // over the company language registered below.
            db.Table("Config2,[Language]", new[] { "Config2", "Language", "Dnd", "Cfwd", "Timezone", "Ringer", "Use24HourFormat", "CallWaiting", "ShowMissedCalls" },
                new[] { typeof(string), typeof(string), typeof(bool), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool) },
                new object[] { "<user_ringer idx=\"1\">@Model.Lines[0].Ringer</user_ringer><outbound><%Proxy%>:<%SIPPort%></outbound>", "da", false, null, null, "Ringer3", true, true, true });
            // Default template placing the line's user name and proxy, the company and local
            // configs, a loop over the function keys and the phone book.
            db.Scalar("DefaultPhoneConfigs", "<settings><phone-settings><language>@Model.Language</language>\n" +
                "<user_name idx=\"1\">@Model.Lines[0].UserName</user_name><user_host idx=\"1\">@Model.Proxy:@Model.SIPPort</user_host>\n" +
                "@Model.CompanyConfig @Model.LocalConfig</phone-settings>\n" +
                "<functionKeys>@foreach (var k in Model.FunctionKeys) {<fkey idx=\"@k.OrderIndex\" label=\"@k.Label\">blf sip:@k.Number</fkey>}</functionKeys>" +
                "@Model.PhonebookConfig</settings>");
            // Company-wide config, itself a template that refers to the company number.
            db.Scalar("Extension IS NULL", "<company_id>@Model.Company</company_id>");
            db.Scalar("select Language from companies", "en");
            db.Scalar("noPickupFkeys", 0);

            string config = ConfigGenerator.GenerateConfig(db, "000413AABBCC", "test", "Mozilla/4.0 (compatible; snom370-SIP 8.7.5)");

            Assert.StartsWith("<settings><phone-settings><language>da</language>\n<user_name idx=\"1\">201_1001</user_name><user_host idx=\"1\">127.0.0.1:5060</user_host>\n" +
                "<company_id>1001</company_id> <user_ringer idx=\"1\">Ringer3</user_ringer><outbound>127.0.0.1:5060</outbound></phone-settings>\n" +
                "<functionKeys><fkey idx=\"0\" label=\"Anna\">blf sip:202</fkey></functionKeys>", config);
            // The phone book contact appears as a name element after the settings.
            Assert.Contains("<name>Carl</name>", config);
        }

        [Fact]
        public void PhoneThatRequiresSecureProvisioningGetsItsConfigOnlyWithThePassword()
        {
            var db = new SqlProviderFake();
            // Type row that enforces secure provisioning.
            db.PhoneType("snomd785", "snomD785", true);
            db.Line("snomD785");
            db.Scalar("DefaultPhoneConfigs", "<mac>@Model.MAC</mac>");

            // With a wrong password the config is empty and the out flag false; with
            // SECUREPROVSERVER_PASS the template renders the MAC and the flag is true.
            Assert.Equal("", ConfigGenerator.GenerateConfig(db, "000413AABBCD", "test", "snomD785/10.1", "wrong", out bool refused));
            Assert.False(refused);
            Assert.Equal("<mac>000413AABBCD</mac>", ConfigGenerator.GenerateConfig(db, "000413AABBCD", "test", "snomD785/10.1", ConfigGenerator.SECUREPROVSERVER_PASS, out bool enforced));
            Assert.True(enforced);
        }

        [Fact]
        public void PhoneBookContactsAreListedOnceWithTheirMarkupEscaped()
        {
            var db = new SqlProviderFake();
            db.PhoneType("snomd735", "snomD735", false);
            db.Line("snomD735");
            db.Table("GetSpeedDialPhoneBook", new[] { "Name", "Number", "IsFavorite", "IsVIP", "IsBlocked" },
                new[] { typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool) },
                new object[] { "Bo & Co", "5556699", false, false, false });
            // Template counting the speed dials and then appending the rendered phone book.
            db.Scalar("DefaultPhoneConfigs", "<dials>@Model.SpeedDials.Count</dials>@Model.PhonebookConfig");

            string config = ConfigGenerator.GenerateConfig(db, "000413AABBCE", "test", "snomD735/10.1");

            // One contact gives a count of 1, and its ampersand is escaped as &amp; inside
            // first_name.
            Assert.StartsWith("<dials>1</dials>", config);
            Assert.Contains("<first_name>Bo &amp; Co</first_name>", config);
        }

        [Fact]
        public void FallbackConfigIsFoundByPhoneTypeWhateverItsCase()
        {
            var db = new SqlProviderFake();
            // Fallback config 3, linked to a phone type spelled in mixed case.
            db.Table("[FallbackConfigs]", new[] { "Id", "FallbackConfig" }, new[] { typeof(int), typeof(string) }, new object[] { 3, "<fallback/>" });
            db.Table("[FallbackConfig_PhoneTypes]", new[] { "PhoneType", "FallbackConfigID" }, new[] { typeof(string), typeof(int) }, new object[] { "Snom370", 3 });

            // Padding and case are ignored when matching the phone type; an unlisted type gives an
            // empty string rather than null.
            Assert.Equal("<fallback/>", ConfigGenerator.GetFallbackConfig(" SNOM370 ", db));
            Assert.Equal("", ConfigGenerator.GetFallbackConfig("T48", db));
        }

        [Fact]
        public void MacAddressIsTakenFromTheConfigFileNameOrTheQuery()
        {
            // HttpRequest takes file name, URL and query string; a config file named in the URL
            // wins over the mac query value and keeps its case, and otherwise the mac query
            // parameter is used.
            Assert.Equal("000413aabbcc", ConfigGenerator.FindMacAddress(new HttpRequest("", "http://localhost/prov/000413aabbcc.cfg", "mac=other")));
            Assert.Equal("000413AABBCC", ConfigGenerator.FindMacAddress(new HttpRequest("", "http://localhost/autoconfig2.aspx", "mac=000413AABBCC")));
        }
    }
}
