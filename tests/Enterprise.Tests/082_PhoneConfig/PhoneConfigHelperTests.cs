/*
 * Tests the phone-config helper and JavaScript field validation, using an order service that runs
 * in process. PhoneConfigOrderService holds named DataTables, and the helper reads them through
 * the client of an OrderServiceHost. Table builds a typed DataTable from column names, column
 * types and row values. Rules and Functions build the two validation tables, which link a table
 * column to a script function and a message; JavaScriptValidationTests reuses them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using JavaScriptValidation;
using JavaScriptValidation.Domain;
using PhoneConfig;
using PhoneConfig.Models;
using Xunit;

namespace Enterprise.Tests.PhoneConfiguration
{
    public class PhoneConfigHelperTests
    {
        /// <summary>
        /// Each rule row names the table and column, the function to run, the message for a
        /// failure, and IsConfirm; the JScript test shows that IsConfirm rules are reported only
        /// when asked for.
        /// </summary>
        internal static DataTable Rules(params object[][] rows) => PhoneConfigOrderService.Table("FieldValidationRules",
            new[] { "TableName", "ColumnName", "FunctionName", "ErrorMessage", "IsConfirm" },
            new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool) }, rows);

        /// <summary>
        /// Each function row pairs a name used in Rules with JavaScript source; the function
        /// receives the value and the whole row.
        /// </summary>
        internal static DataTable Functions(params object[][] rows) => PhoneConfigOrderService.Table("FieldValidationJScriptFunctions",
            new[] { "FunctionName", "Script" }, new[] { typeof(string), typeof(string) }, rows);

        [Fact]
        public void StoredConfigIsFoundAndLocalUpdatesAreReadBack()
        {
            var service = new PhoneConfigOrderService();
            // Two stored configs for company 1001 on the same phone type, which differ in
            // extension and in their Config value.
            service.Tables.Add(new KeyValuePair<string, DataTable>("FROM PhoneConfigs", PhoneConfigOrderService.Table("PhoneConfigs",
                new[] { "Company", "ID", "Extension", "PhoneType", "Config", "Language", "Timezone", "Ringer", "Use24HourFormat", "CallWaiting", "ShowMissedCalls" },
                new[] { typeof(int), typeof(int), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(bool) },
                new object[] { 1001, 1, "201", "snom370", "A", null, null, null, true, true, true },
                new object[] { 1001, 2, "202", "snom370", "B", null, null, null, true, true, true })));
            using (var host = new OrderServiceHost(service))
            {
                var ds = new DataSet();
                // The DataSet starts empty, and the lookup fills it from the service (it holds two
                // rows afterwards). Extension 202 selects config B.
                Assert.Equal("B", PhoneConfigHelper.FindProperConfig(host.Client, ds, "202", "da", 1001, "snom370"));

                var settings = new PhoneSettings { Language = "da", Ringer = "Ringer3" };
                // A leading space on the extension and an upper-case phone type still match row
                // 202, so the row is updated in place and no third row is added.
                PhoneConfigHelper.UpdatePhoneConfig(ds, "NEW", " 202", "SNOM370", 1001, settings);
                // With isPhoneProducerSupported set to false, this call leaves the config as it
                // is; the following lookup still returns NEW.
                PhoneConfigHelper.UpdatePhoneConfig(ds, "IGNORED", "202", "snom370", 1001, settings, isPhoneProducerSupported: false);

                Assert.Equal(2, ds.Tables["PhoneConfigs"].Rows.Count);
                // The lookup now returns the local value instead of the service's B.
                Assert.Equal("NEW", PhoneConfigHelper.FindProperConfig(host.Client, ds, "202", "da", 1001, "snom370"));
                // Rows[1] is the 202 row, and the Ringer from the settings has been copied onto
                // it.
                Assert.Equal("Ringer3", ds.Tables["PhoneConfigs"].Rows[1]["Ringer"]);
            }
        }

        [Fact]
        public void AConfigLoadThatFailsReachesTheCallerAsTheServicesError()
        {
            // Disposing the host before use makes the client call fail, and the test expects that
            // communication error to reach the caller.
            var host = new OrderServiceHost(new PhoneConfigOrderService());
            host.Dispose();

            Assert.ThrowsAny<CommunicationException>(() => PhoneConfigHelper.FindProperConfig(host.Client, new DataSet(), "202", "da", 1001, "snom370"));
        }

        [Fact]
        public void FirstFunctionOrLineKeyFailingTheNumberRuleIsReportedWithItsNameAndNumber()
        {
            // A single rule on ExtensionNumber, which the helper applies to each key's Number.
            var rules = Rules(new object[] { "PhoneConfigs", "ExtensionNumber", "isDialable", "Only digits, * and # are allowed", false });
            var functions = Functions(new object[] { "isDialable", "function isDialable(value, row) { return /^[0-9*#+]+$/.test(value); }" });
            // "abc" and the single space would both fail the rule, so passing on the first three
            // keys shows that memory keys and blank numbers are not checked. Bad is the only
            // function or line key that fails.
            var keys = new List<PhoneFunctionKey>
            {
                new PhoneFunctionKey { Type = KeyType.MemoryKey, Label = "Memo", Number = "abc" },
                new PhoneFunctionKey { Type = KeyType.FunctionKey, Label = "Anna", Number = "201" },
                new PhoneFunctionKey { Type = KeyType.FunctionKey, Label = "Blank", Number = " " },
                new PhoneFunctionKey { Type = KeyType.LineKey, Label = "Bad", Number = "12a" },
            };

            var result = PhoneConfigHelper.JSValidateNumbers(rules, functions, keys);

            Assert.False(result.IsValidated);
            string nl = Environment.NewLine;
            // The message is the rule's text, then a blank line, then the key's label and number.
            Assert.Equal("Only digits, * and # are allowed" + nl + nl + "Name: Bad" + nl + "Number: 12a", result.ErrorMessage);
            // Once Bad is dropped, the remaining three keys pass.
            Assert.True(PhoneConfigHelper.JSValidateNumbers(rules, functions, keys.GetRange(0, 3)).IsValidated);
        }

        [Fact]
        public void LanguageNamesAndShortCodesMapBothWays()
        {
            // Name lookup ignores surrounding spaces and case. The reverse lookup needs a known
            // code and returns an empty string for an unknown code such as sv.
            Assert.Equal("se", PhoneConfigHelper.GetShortNameLanguage(" SVENSKA "));
            Assert.Equal("Svenska", PhoneConfigHelper.GetLanguage("se"));
            Assert.Equal("", PhoneConfigHelper.GetLanguage("sv"));
        }
    }

    public class JavaScriptValidationTests
    {
        [Fact]
        public void TableCheckReportsEachFailedFieldWithItsRowAndConfirmRulesOnlyWhenAsked()
        {
            var rules = PhoneConfigHelperTests.Rules(
                new object[] { "Companies", "Name", "notEmpty", "Name is required", false },
                new object[] { "Companies", "Phone", "danishLength", "Phone number looks short", true });
            var functions = PhoneConfigHelperTests.Functions(
                new object[] { "notEmpty", "function notEmpty(value, row) { return value !== null && value !== ''; }" },
                new object[] { "danishLength", "function danishLength(value, row) { return row.Country !== 'DK' || value.length >= 8; }" });
            // Row 1 fails notEmpty. Row 2 is Danish with a three-digit phone and fails
            // danishLength. Row 3 has the same short phone but country SE, and passes because the
            // function reads the row's Country.
            var table = PhoneConfigOrderService.Table("Companies", new[] { "ID", "Name", "Phone", "Country" },
                new[] { typeof(int), typeof(string), typeof(string), typeof(string) },
                new object[] { 1, null, "12345678", "DK" },
                new object[] { 2, "Acme", "123", "DK" },
                new object[] { 3, "Globex", "123", "SE" });

            // The third argument decides whether confirm-only rules are reported.
            var all = new JScript(rules, functions, true).GetJScriptCheckingResult(table);
            var errorsOnly = new JScript(rules, functions, false).GetJScriptCheckingResult(table);

            // Results come in row order; each carries the row's id, the column, the rule's
            // IsConfirm flag and its message.
            Assert.Equal(new[] { "1|Name|False|Name is required", "2|Phone|True|Phone number looks short" },
                all.ConvertAll(r => $"{r.RowId}|{r.ColumnName}|{r.IsConfirm}|{r.ErrorMessage}"));
            // With confirm rules switched off, only row 1's Name error remains.
            Assert.Equal(1, Assert.Single(errorsOnly).RowId);
        }
    }
}
