/*
 * Stores report choices: year, month range, selected report id and display switches, with no
 * logic.
 */
using Telerik.WinControls.UI;

namespace jalvano
{
    /// <summary>
    /// Marked serializable so .NET serializers can persist instances.
    /// </summary>
    [System.Serializable]
    public class ReportSettings
    {
        public int Year { get; set; }
        public int MonthStart { get; set; }
        public int MonthEnd { get; set; }
        public int SelectedReportId { get; set; }
        public bool ShowAccounts { get; set; }
        public bool ShowLinesWithZero { get; set; }
        public bool ShowBudget { get; set; }
        public bool ShowHeaders { get; set; }
        public bool YearToDate { get; set; }
        public bool TurnPrefix { get; set; }
        public bool SplitMonths { get; set; }
    }
}
