/*
 * Computes the summary-row cells for the queue report's average-time columns. Each average column
 * is a weighted average rather than an average of per-row averages. AverageTime maps every average
 * column to a hidden column holding a total duration and another holding an occurrence count.
 * CustomAverageTimeSummaryItem looks up that mapping by its own name, sums both columns over the
 * child rows, and divides.
 */
using Telerik.WinControls.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using jalvoTra;

namespace jalvano
{
    class CustomAverageTimeSummaryItem : GridViewSummaryItem
    {
        public CustomAverageTimeSummaryItem(string name, string formatString, GridAggregateFunction aggregate)
            : base(name, formatString, aggregate)
        {

        }
        public override object Evaluate(IHierarchicalRow row)
        {
            // The summary item's Name must match a FieldName in AverageTimeList; otherwise the
            // cell is left empty.
            AverageTime averageTime = AverageTime.AverageTimeList.Where(at => at.FieldName.IsEquals(this.Name)).FirstOrDefault();
            if (averageTime == null) return null;

            // Total columns hold duration strings that TimeSpan.Parse accepts. Null and DBNull
            // cells count as 0 in both sums.
            double totalSeconds = row.ChildRows.Select(x => x.Cells[averageTime.TotalFieldName]?.Value).Sum(y => y == null || y == DBNull.Value ? 0 : TimeSpan.Parse(y as string).TotalSeconds);
            double totalOccur = row.ChildRows.Select(x => x.Cells[averageTime.TotalOccurFieldName]?.Value).Sum(y => y == null || y == DBNull.Value ? 0 : Convert.ToDouble(y));

            // Returns blank when no time was recorded or when there are no occurrences to divide by.
            if (totalSeconds > 0d && totalOccur > 0d)
            {
                // For example, "00:10:00" summed over 4 occurrences gives 600 / 4 = 150 seconds,
                // shown as "00:02:30". Only the hours, minutes and seconds are printed, so a day
                // part is not shown.
                TimeSpan ts = TimeSpan.FromSeconds(totalSeconds / totalOccur);
                return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            }
            return null;
        }
    }

    /// <summary>
    /// Each instance ties a displayed average column to its duration-total column and its
    /// occurrence-count column. Instances are created only through GetAverageTime.
    /// </summary>
    class AverageTime
    {
        private AverageTime() { }
        public string FieldName { get; set; }
        public string TotalFieldName { get; set; }
        public string TotalOccurFieldName { get; set; }
        private static List<AverageTime> _averageTimeList;
        public static List<AverageTime> AverageTimeList
        {
            get
            {
                // The list is built on first access and reused afterwards. "TotalCallOccur" is the
                // divisor for both call time and hold time.
                if (_averageTimeList == null)
                {
                    _averageTimeList = new List<AverageTime>
                    {
                        GetAverageTime("Avg. Calltime", "TotalCallTime", "TotalCallOccur"),
                        GetAverageTime("Avg. Holdtime", "TotalHoldtime", "TotalCallOccur"),
                        GetAverageTime("Avg. Aban. Holdtime", "TotalAbandonHoldTime", "Abandoned"),
                        GetAverageTime("Avg. Exit Holdtime", "TotalExitHoldTime", "ExitEmpty"),
                       
                    };
                }
                return _averageTimeList;
            }
        }

        private static AverageTime GetAverageTime(string fieldName, string totalFieldName, string totalOccurFieldName)
        {
            return new AverageTime
            {
                FieldName = fieldName,
                TotalFieldName = totalFieldName,
                TotalOccurFieldName = totalOccurFieldName
            };
        }
    }
}
