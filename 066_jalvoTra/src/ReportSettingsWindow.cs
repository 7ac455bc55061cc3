/*
 * Holds plain report data: ReportDataRow pairs an account row with a balance and a budget, and
 * ReportSettings carries the year and month range, the selected report and the display switches.
 */
using RoleSystem;
using System;
using System.Data;
using System.Windows.Forms;
using WebOrderModel.WCFServiceClasses;

namespace jalvoTra
{
    internal class ReportDataRow
    {
        public ReportDataRow(DataRow account, decimal balance, decimal budget)
        {
            this.account = account;
            // account must be non-null and have a Name column, or the indexer throws. A DBNull
            // name becomes an empty title through ToString.
            Title = account["Name"].ToString();
            Value = balance;
            Budget = budget;
        }
        
        public string Title;
        public decimal Value;
        public decimal Budget;
        public DataRow account;
    }

    [Serializable]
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
