/*
 * Holds one calendar year's period table and turns it into per-account report rows.
 * GetAccountDictionary indexes the period rows by account. Then, for each account row typed
 * ProfitAndLoss or Status in the supplied accounts table, it builds a ReportDataRow from an actual
 * sum and a budget sum over a month range. The default range runs from January to December of the
 * year. Only the month parts of the range dates are used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using jalvoTra.Properties;
using jalvano.Properties;
using Microsoft.Win32;

namespace jalvano
{
    internal class PeriodicYear
    {
        public DataTable dtResult { get; set; }
        private int year;
        public int Year { get { return year; } set { year = value; } }

        internal DataTable dataTable;
        public DateTime fromtime, totime;

        /// <summary>
        /// Months after this one are listed by AddSimulationMonths; with 0, all twelve are listed.
        /// </summary>
        public int simulationMonthStart = 0;
        public List<string> listOfSimulationMonth = new List<string>();
        
        public PeriodicYear(int year, DataTable dataTable)
        {
            this.year = year;
            this.dataTable = dataTable;
            this.fromtime = new DateTime(year, 1, 1);
            this.totime = new DateTime(year, 12, 1);
        }
        public override string ToString()
        {
            return year.ToString();
        }

        public void AddSimulationMonths()
        {
            // Appends on each call, so calling it twice repeats the names.
            for (int j = simulationMonthStart + 1; j <= 12; j++)
                listOfSimulationMonth.Add(EconomicReportGenerator.formatInfoinfo.GetMonthName(j));
        }

        public Dictionary<int, ReportDataRow> GetAccountDictionary(DataSet dsAccounts)
        {
            return GetAccountDictionary(fromtime, totime, dsAccounts);
        }

        public Dictionary<int, ReportDataRow> GetAccountDictionary(DateTime fromtime, DateTime totime, DataSet dsAccounts)
        {
            Dictionary<int, ReportDataRow> hAccounts = new Dictionary<int, ReportDataRow>();

            Dictionary<int, DataRow> hPeriods = new Dictionary<int, DataRow>();
            foreach (DataRow peRow in dataTable.Rows)
            {
                // A repeated account keeps its last period row.
                hPeriods[(int)peRow["Account"]] = peRow;
            }
            foreach (DataRow accRow in dsAccounts.Tables["r4aAccounts"].Rows)
            {
                bool isStatusAccount = accRow["Type"].ToString() == "Status";
                // Account rows of any other type get no entry in the result.
                if (accRow["Type"].ToString() == "ProfitAndLoss" | isStatusAccount)
                    hAccounts[(int)accRow["Account"]] = new ReportDataRow(accRow,
                        GetDecimal((int)accRow["Account"], fromtime, totime, hPeriods, isStatusAccount),
                        GetBudget((int)accRow["Account"], fromtime, totime, hPeriods)
                    );
            }
            return hAccounts;
        }

        private static decimal GetBudget(int account, DateTime fromtime, DateTime totime, Dictionary<int, DataRow> hPeriods)
        {
            decimal value;
            value = new decimal();
            DataRow row = null;
            // An account without a period row gets a budget of zero.
            if (hPeriods.ContainsKey(account))
            {
                row = hPeriods[account];

                for (int i = fromtime.Month; i <= totime.Month; i++)
                {
                    // Budget columns carry a "b" prefix on the month column name; null cells are
                    // skipped rather than added.
                    string colm = "b" + EconomicReportGenerator.getMonthName(i);
                    if (!row.IsNull(colm))
                        value += (decimal)row[colm];
                }
            }
            return value;
        }

        private static decimal GetDecimal(int account, DateTime fromtime, DateTime totime, Dictionary<int, DataRow> hPeriods, bool isStatusAccount)
        {
            decimal value;
            value = new decimal();
            DataRow row = null;
            if (hPeriods.ContainsKey(account))
            {
                row = hPeriods[account];
                int start = fromtime.Month;
                // Status accounts add up from January, so for an April-to-June range a
                // ProfitAndLoss account sums months 4 to 6 and a Status account sums months 1 to
                // 6.
                if (isStatusAccount)
                    start = 1;
                for (int i = start; i <= totime.Month; i++)
                {
                    value += (decimal)row[EconomicReportGenerator.getMonthName(i)];
                }
            }
            return value;
        }
    }
}
