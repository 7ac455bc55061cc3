/*
 * Covers the pivot grid support: reading and rewriting its settings file, formatting minutes as
 * time, reloading a layout onto bound data, and the hider that hides some fields in one analysis
 * only.
 */
using System;
using System.Data;
using System.IO;
using elbeLix;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class PivotTests
    {
        [Fact]
        public void SettingsFileInTheOlderFormatIsWrappedAsLayoutAndRewritten()
        {
            string file = Path.GetTempFileName();
            try
            {
                // These bytes are not in the current settings format, so Load has to take them
                // whole as the layout.
                byte[] legacyLayout = { 0xFF, 0xFF, 0xFF, 0xFF, 0x0F };
                File.WriteAllBytes(file, legacyLayout);

                var loaded = new iPivotGridSetting().Load(file);
                Assert.Equal(legacyLayout, loaded.PivotLayout);

                loaded.FormattingItems.Add(new iPivotFormattingItem { GroupName = "Minutes", FormattingType = EnumiPivotFormattingItemType.TimeFormatting });
                // Save writes the current format, so the second load must return both the same
                // layout bytes and the added formatting item.
                loaded.Save(file);
                var again = new iPivotGridSetting().Load(file);
                Assert.Equal(legacyLayout, again.PivotLayout);
                Assert.Equal(EnumiPivotFormattingItemType.TimeFormatting, again.FormattingItems[0].FormattingType);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MinutesAreShownAsTimeWithWholeDaysInFront()
        {
            var item = new iPivotFormattingItem { FormattingType = EnumiPivotFormattingItemType.TimeFormatting };

            // Minutes become days and a time: 1500 is 25 hours, so one day and 01:00:00; 1440 is
            // exactly one day; 150 stays under a day and gets no day part.
            Assert.Equal("1 d. 01:00:00", item.FormatData(1500));
            Assert.Equal("1 d. 00:00:00", item.FormatData(1440));
            Assert.Equal("02:30:00", item.FormatData(150));
        }

        [Fact]
        public void ALayoutLoadedOntoABoundPivotKeepsItsData()
        {
            var table = new DataTable();
            table.Columns.Add("Company", typeof(string));
            table.Columns.Add("Minutes", typeof(int));
            table.Rows.Add("Acme", 90);
            using (var pivot = new iPivotGrid())
            {
                pivot.LoadDefaultPivot(null, table);
                pivot.DataSource = table;
                var layout = new MemoryStream();
                pivot.SaveLayout(layout);

                // A null table here keeps the bound one: after the layout is applied, DataSource
                // is still the same table.
                pivot.LoadDefaultPivot(layout.ToArray(), null);

                Assert.Same(table, pivot.DataSource);
            }
        }

        [Fact]
        public void FieldHiderHidesTimeFieldsOnlyInMobileAnalysis()
        {
            var hider = new RadPivotFieldHider();
            var hour = new RadTreeNode("Hour");
            var company = new RadTreeNode("Company");
            var otherHour = new RadTreeNode("Hour");

            // Hour is hidden only under Mobile Analysis; Company under that analysis and Hour
            // under Orders both stay visible.
            hider.HideFieldNode(hour, "Mobile Analysis");
            hider.HideFieldNode(company, "Mobile Analysis");
            hider.HideFieldNode(otherHour, "Orders");

            Assert.False(hour.Visible);
            Assert.True(company.Visible);
            Assert.True(otherHour.Visible);
        }
    }
}
