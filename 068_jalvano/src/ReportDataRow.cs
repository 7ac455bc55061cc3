/*
 * Holds one report line: an account row with its actual and budget sums, and Title copied from the
 * row's Name column at construction.
 */
using System.Data;
using System.Security.Principal;

namespace jalvano
{
    internal class ReportDataRow
    {
        public string Title;
        public decimal Value;
        public decimal Budget;

        public DataRow account;
        public ReportDataRow(DataRow account, decimal balance, decimal budget)
        {
            this.account = account;
            Title = account["Name"].ToString();
            Value = balance;
            Budget = budget;
        }
    }
}
