/*
 * Checks PhoneConfigParserService on two config formats, both read with
 * PhoneConfigParserType.Auto: Snom-style XML and Yealink-style "key = value" lines. It also checks
 * Remove_DND_Cfwd_Tags, which drops DND and call-forward entries from either format, chosen by the
 * model name. Each test builds its config text inline. Keys are flattened to joined strings, so
 * one assertion covers every field of every key.
 */
using System;
using System.Linq;
using PhoneConfig;
using PhoneConfig.Models;
using Xunit;

namespace Enterprise.Tests.PhoneConfiguration
{
    public class PhoneConfigParserServiceTests
    {
        [Fact]
        public void SnomConfigGivesSettingsAndBlfTransferAndSpeedKeys()
        {
            string config = "<phone-settings>\n<language perm=\"\">Dansk</language>\n<user_host idx=\"1\"><%Proxy%></user_host>\n</phone-settings>\n" +
                            "<functionKeys>\n" +
                            "<fkey idx=\"0\" context=\"active\" label=\"Anna\" perm=\"\">blf &lt;sip:201@<%Proxy%>:<%SIPPort%>&gt;|8*</fkey>\n" +
                            "<fkey idx=\"1\" context=\"active\" label=\"Desk\" perm=\"\">transfer 100</fkey>\n" +
                            "<fkey idx=\"2\" context=\"active\" label=\"Mum\" perm=\"\">004512345678</fkey>\n" +
                            "</functionKeys>";

            // With Auto, the XML text alone leads to the Snom reading asserted below. Placeholders
            // such as <%Proxy%> come through verbatim as setting values.
            var m = new PhoneConfigParserService().ParseConfig(config, PhoneConfigParserType.Auto);

            Assert.Equal("Dansk", m.PhoneSettings["language"]);
            Assert.Equal("<%Proxy%>", m.PhoneSettings["user_host"]);
            // Each key flattens to Number|KeyActionType|FunctionType. The blf entry's sip URI is
            // cut down to 201 with action 0, the transfer keeps 100 with action 1, and a bare
            // number becomes BLF with action 1. Keys are sorted by OrderIndex first, because parse
            // order is not part of the check.
            Assert.Equal(new[] { "201|0|BLF", "100|1|Transfer", "004512345678|1|BLF" },
                m.FunctionKeys.OrderBy(k => k.OrderIndex).Select(k => $"{k.Number}|{k.KeyActionType}|{k.FunctionType}"));
        }

        [Fact]
        public void YealinkConfigMergesLabelAndValueLinesIntoZeroBasedKeys()
        {
            string nl = Environment.NewLine;
            // The line numbers in the text are one-based and OrderIndex is zero-based: linekey.3
            // must come out at 2 and memorykey.1 at 0. The label and value lines of linekey.3
            // merge into one key, and the account line becomes the only setting.
            string config = "account.1.label = Anna" + nl + "linekey.3.label = Bo" + nl + "linekey.3.value = 1001" + nl + "memorykey.1.value = 2002";

            var m = new PhoneConfigParserService().ParseConfig(config, PhoneConfigParserType.Auto);

            Assert.Equal("Anna", Assert.Single(m.PhoneSettings).Value);
            Assert.Equal(new[] { "LineKey|2|Bo|1001", "MemoryKey|0||2002" },
                m.FunctionKeys.Select(k => $"{k.Type}|{k.OrderIndex}|{k.Label}|{k.Number}"));
        }

        [Fact]
        public void DndAndCallForwardEntriesAreRemovedFromBothFormats()
        {
            var parser = new PhoneConfigParserService();

            // Model T48 selects line handling and snom370 selects XML handling. Only the DND and
            // forward lines or elements go, and the kept line keeps its trailing CRLF.
            Assert.Equal("account.1.label = A\r\n",
                parser.Remove_DND_Cfwd_Tags("T48", "features.dnd.enable = 1\r\naccount.1.label = A\r\naccount.1.always_fwd.target = 555\r\n"));
            Assert.Equal("<language>da</language>",
                parser.Remove_DND_Cfwd_Tags("snom370", "<dnd_mode perm=\"\">on</dnd_mode><language>da</language><redirect_number perm=\"\">555</redirect_number>"));
        }
    }
}
