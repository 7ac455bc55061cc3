/*
 * Drives PhoneConfigService against PhoneConfigOrderService, served through OrderServiceHost,
 * which hands host.Client to the code under test. The order service answers queries from Tables
 * entries keyed by SQL fragments and gives ScalarResult for scalar calls. It records writes in
 * NonQueries and SavedTable. The first three tests call Create with extension 201 and company
 * 1001, then UpdateConfig, and inspect NewConfig and whether an UPDATE was sent. The last calls
 * SavePhoneFunctionKeys and checks the row states of the table it saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PhoneConfig;
using PhoneConfig.Models;
using Xunit;

namespace Enterprise.Tests.PhoneConfiguration
{
    public class PhoneConfigServiceTests
    {
        /// <summary>
        /// Builds the one SipExtensions row, ID 55, for company 1001 and extension 201, which
        /// Create(…, 201, 1001) is given. PhoneType and Producer decide which path the tests
        /// expect: snom370/snom gives XML, T48/yealink gives key lines.
        /// </summary>
        private static DataTable ExtensionRow(string phoneType, string producer) =>
            PhoneConfigOrderService.Table("SipExtensions",
                new[] { "ID", "Company", "Extension", "PhoneType", "Producer", "Line" },
                new[] { typeof(int), typeof(int), typeof(decimal), typeof(string), typeof(string), typeof(int) },
                new object[] { 55, 1001, 201m, phoneType, producer, 1 });

        [Fact]
        public void SnomKeysAndSettingsReplaceThoseOfTheStoredConfigWhichIsUpdated()
        {
            // ScalarResult 0 is what scalar queries get during the update. The stored config, ID
            // 7, holds English and an old key, and both must be replaced, not merged.
            var service = new PhoneConfigOrderService { ScalarResult = 0 };
            service.Tables.Add(new KeyValuePair<string, DataTable>("FROM SipExtensions AS se", ExtensionRow("snom370", "snom")));
            service.Tables.Add(new KeyValuePair<string, DataTable>("SELECT ID, Config FROM PhoneConfigs", PhoneConfigOrderService.Table("PhoneConfigs",
                new[] { "ID", "Config" }, new[] { typeof(int), typeof(string) },
                new object[] { 7, "<phone-settings>\n<language>English</language>\n</phone-settings>\n<functionKeys><fkey idx=\"0\">old</fkey></functionKeys>" })));
            using (var host = new OrderServiceHost(service))
            {
                // Key 0's number contains a space, which must vanish from the blf URI. Key 2 is
                // empty and must produce no fkey at all.
                var keys = new List<PhoneFunctionKey>
                {
                    new PhoneFunctionKey { OrderIndex = 0, Label = "Anna", Number = "2 01", Type = KeyType.FunctionKey },
                    new PhoneFunctionKey { OrderIndex = 1, Label = "Desk", Number = "100", Type = KeyType.FunctionKey, FunctionType = FunctionKeyType.Transfer },
                    new PhoneFunctionKey { OrderIndex = 2, Label = "", Number = "", Type = KeyType.FunctionKey },
                };
                var pcs = PhoneConfigService.Create(host.Client, keys, null, 201, 1001);
                // The code da is expected to be written out as Dansk.
                pcs.Settings.Language = "da";

                // With true, one UPDATE is expected and the user is passed along with it. The
                // Yealink test passes false and expects no write.
                pcs.UpdateConfig(true, user: "tester");

                Assert.Contains("<fkey idx=\"0\" context=\"active\" label=\"Anna\" perm=\"\">blf &lt;sip:201@<%Proxy%>:<%SIPPort%>&gt;|8*</fkey>", pcs.NewConfig);
                Assert.Contains(">transfer 100</fkey>", pcs.NewConfig);
                Assert.DoesNotContain("idx=\"2\"", pcs.NewConfig);
                Assert.DoesNotContain(">old<", pcs.NewConfig);
                Assert.Contains("<language>Dansk</language>", pcs.NewConfig);
                Assert.DoesNotContain("English", pcs.NewConfig);
                // The single write is an UPDATE. Its parameters from index 4 on must be stored ID
                // 7, the new config text and the user. Indices 1 to 3 are not checked.
                var update = Assert.Single(service.NonQueries);
                Assert.StartsWith("UPDATE", ((string)update[0]).Trim());
                Assert.Equal(new object[] { 7, pcs.NewConfig, "tester" }, update.Skip(4));
            }
        }

        [Fact]
        public void TransferKeysReadFromTheDatabaseUpdateTheStoredConfigGivenToCreate()
        {
            var service = new PhoneConfigOrderService { ScalarResult = 0 };
            service.Tables.Add(new KeyValuePair<string, DataTable>("FROM SipExtensions AS se", ExtensionRow("snom370", "snom")));
            service.Tables.Add(new KeyValuePair<string, DataTable>("SELECT ID, Config FROM PhoneConfigs", PhoneConfigOrderService.Table("PhoneConfigs",
                new[] { "ID", "Config" }, new[] { typeof(int), typeof(string) }, new object[] { 7, "<functionKeys></functionKeys>" })));
            // This PhoneFunctionKeys row belongs to SipExtensionsId 55, the extension row, and has
            // FunctionKeyType 1. Create gets no keys, so the transfer key asserted below can only
            // come from this row through readKeysFromDB.
            service.Tables.Add(new KeyValuePair<string, DataTable>("FROM PhoneFunctionKeys", PhoneConfigOrderService.Table("PhoneFunctionKeys",
                new[] { "Id", "Company", "SipExtensionsId", "KeyType", "KeyActionType", "OrderIndex", "Label", "Number", "FunctionKeyType" },
                new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(int) },
                new object[] { 1, 1001, 55, 1, 0, 0, "Desk", "100", 1 })));
            using (var host = new OrderServiceHost(service))
            {
                // Create gets null keys and the same config text that the PhoneConfigs row holds.
                var pcs = PhoneConfigService.Create(host.Client, null, "<functionKeys></functionKeys>", 201, 1001);

                pcs.UpdateConfig(true, readKeysFromDB: true);

                Assert.Contains(">transfer 100</fkey>", pcs.NewConfig);
                Assert.StartsWith("UPDATE", ((string)Assert.Single(service.NonQueries)[0]).Trim());
            }
        }

        [Fact]
        public void YealinkLineKeysReplaceTheOldKeyLines()
        {
            var service = new PhoneConfigOrderService { ScalarResult = 0 };
            service.Tables.Add(new KeyValuePair<string, DataTable>("FROM SipExtensions AS se", ExtensionRow("T48", "yealink")));
            using (var host = new OrderServiceHost(service))
            {
                var keys = new List<PhoneFunctionKey>
                {
                    new PhoneFunctionKey { OrderIndex = 0, Label = "Bo", Number = "1001", Type = KeyType.FunctionKey },
                    new PhoneFunctionKey { OrderIndex = 1, Label = "Out", Number = "004512", Type = KeyType.LineKey },
                };
                string nl = Environment.NewLine;
                // The old config has an account line that must stay first and a linekey.1.value of
                // 999 that must disappear.
                var pcs = PhoneConfigService.Create(host.Client, keys, "account.1.label = x" + nl + "linekey.1.value = 999", 201, 1001);

                pcs.UpdateConfig(false);

                Assert.StartsWith("account.1.label = x" + nl, pcs.NewConfig);
                Assert.DoesNotContain("999", pcs.NewConfig);
                // The FunctionKey at OrderIndex 0 becomes linekey.1 with type 16 and a
                // pickup_value of 8*. The LineKey at 1 becomes linekey.2 with type 13 and an empty
                // extension. The double space after "=" is part of the expected text.
                Assert.Contains("linekey.1.type =  16" + nl, pcs.NewConfig);
                Assert.Contains("linekey.1.pickup_value = 8*" + nl, pcs.NewConfig);
                Assert.Contains("linekey.2.type =  13" + nl, pcs.NewConfig);
                Assert.Contains("linekey.2.extension = " + nl, pcs.NewConfig);
                // No PhoneConfigs table is given and false is passed, so nothing may be written.
                Assert.Empty(service.NonQueries);
            }
        }

        [Fact]
        public void SavingKeysSendsOnlyAddedChangedAndEmptiedRows()
        {
            var service = new PhoneConfigOrderService();
            // Stored rows: Anna has FunctionKeyType DBNull, Bo is about to be emptied, and Cy is
            // about to get a new number.
            service.Tables.Add(new KeyValuePair<string, DataTable>("SELECT * FROM PhoneFunctionKeys", PhoneConfigOrderService.Table("PhoneFunctionKeys",
                new[] { "Id", "Company", "SIPExtensionsId", "KeyType", "KeyActionType", "OrderIndex", "Label", "Number", "FunctionKeyType" },
                new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(int) },
                new object[] { 1, 1001, 55, 1, 0, 0, "Anna", "201", DBNull.Value },
                new object[] { 2, 1001, 55, 1, 0, 1, "Bo", "202", 0 },
                new object[] { 3, 1001, 55, 1, 0, 2, "Cy", "203", 0 })));
            using (var host = new OrderServiceHost(service))
            {
                // Expected outcome: Anna matches and is not sent, emptied Bo is Deleted, Cy with
                // 299 is Modified, and Dan at index 3 is Added. Anna therefore shows that a DBNull
                // FunctionKeyType does not count as a change.
                var keys = new List<PhoneFunctionKey>
                {
                    new PhoneFunctionKey { Company = 1001, OrderIndex = 0, Label = "Anna", Number = "201", Type = KeyType.Number },
                    new PhoneFunctionKey { Company = 1001, OrderIndex = 1, Label = "", Number = "", Type = KeyType.Number },
                    new PhoneFunctionKey { Company = 1001, OrderIndex = 2, Label = "Cy", Number = "299", Type = KeyType.Number },
                    new PhoneFunctionKey { Company = 1001, OrderIndex = 3, Label = "Dan", Number = "204", Type = KeyType.Number },
                };

                Assert.True(PhoneConfigService.SavePhoneFunctionKeys(host.Client, keys, 55, "tester"));

                // Sorting the state names makes the check independent of row order. Exactly three
                // entries also proves the unchanged row was left out.
                var states = service.SavedTable.Rows.Cast<DataRow>().Select(r => r.RowState.ToString()).OrderBy(s => s);
                Assert.Equal("Added,Deleted,Modified", string.Join(",", states));
                var added = service.SavedTable.Rows.Cast<DataRow>().Single(r => r.RowState == DataRowState.Added);
                // The added row takes SIPExtensionsId from the 55 passed to SavePhoneFunctionKeys,
                // not from the key object.
                Assert.Equal(55, added["SIPExtensionsId"]);
                Assert.Equal("204", added["Number"]);
            }
        }
    }
}
