/*
 * Checks HistoryTabItem's derived views of its HistoryData: newest-first ordering, the distinct
 * column list, and the column filter that applies only while FilterByColumnName is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ErpService.Contracts.DTO;
using WPFDialogs.Presentation;
using Xunit;

namespace Enterprise.Tests.Dialogs
{
    public class HistoryTabItemTests
    {
        [Fact]
        public void HistoryShowsNewestFirstAndTheColumnFilterNarrowsUntilFilteringIsTurnedOff()
        {
            var tab = new HistoryTabItem("Employees", 12);
            tab.HistoryData = new List<DataHistoryDTO>
            {
                new DataHistoryDTO { Id = 1, ColumnName = "Name", LastEdit = new DateTime(2024, 1, 1) },
                new DataHistoryDTO { Id = 2, ColumnName = "Phone", LastEdit = new DateTime(2024, 3, 1) },
                new DataHistoryDTO { Id = 3, ColumnName = "Name", LastEdit = new DateTime(2024, 2, 1) },
            };

            // LastEdit descending puts id 2 first, then 3, then 1; the column list holds Name once
            // though two rows use it.
            Assert.Equal(new[] { 2, 3, 1 }, tab.FilteredHistoryData.Select(h => h.Id));
            Assert.Equal(new[] { "Name", "Phone" }, tab.ColumnNames);

            tab.FilterByColumnName = true;
            tab.SelectedColumn = "Name";
            // Filtering keeps the newest-first order, so 3 comes before 1.
            Assert.Equal(new[] { 3, 1 }, tab.FilteredHistoryData.Select(h => h.Id));

            tab.FilterByColumnName = false;
            // Turning filtering off also clears the chosen column.
            Assert.Null(tab.SelectedColumn);
            Assert.Equal(new[] { 2, 3, 1 }, tab.FilteredHistoryData.Select(h => h.Id));
        }
    }
}
