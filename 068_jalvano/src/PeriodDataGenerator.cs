/*
 * Projects an account-by-month period table forward in time. It wraps each row of the given table,
 * makes a copy of the table for each of the next genyears years, and indexes by year and account
 * all of these tables plus actual rows loaded from the database for earlier years inside the
 * simulation window. getMonthValue reads any month from that index. CalculateTurnovers uses it to
 * fill monthly turnover totals and per-account amounts, which PeriodDataRow then reads when
 * writing projected values. The index holds the same DataRow objects that PeriodDataRow writes
 * into, so projected values show up in later lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace jalvano
{
    internal class PeriodDataGenerator
    {
        /// <summary>
        /// Length of the look-back window in months, counted back from and including the month of
        /// totime; it decides which earlier years are loaded and how many months CalculateTurnovers
        /// walks.
        /// </summary>
        private readonly int simulatemonths;
        private readonly DataTable dataTable;
        /// <summary>
        /// Last month of actual data; PeriodDataRow fills months after this one in the current
        /// year.
        /// </summary>
        internal DateTime totime;
        public Dictionary<int, CalculatedRate> simulateRates { get; set; }
        /// <summary>
        /// One wrapper per source row, in table order, so each wrapper's row index matches the same
        /// row in every copied year table.
        /// </summary>
        internal List<PeriodDataRow> Rows = new List<PeriodDataRow>();
        internal List<PeriodicYear> nextYearsData = new List<PeriodicYear>();
        /// <summary>
        /// Total turnover per month, keyed by EconomicReportGenerator.getTurnOverKey;
        /// SetCostByRatio reads it, so it must cover every projected month.
        /// </summary>
        internal Dictionary<string, decimal> turnovers = new Dictionary<string, decimal>();
        /// <summary>
        /// Amount per account per month, keyed by the helper's account-turnover key; passed to user
        /// formulas in SetCostByFormula.
        /// </summary>
        internal Dictionary<string, decimal> turnoverbyAccount = new Dictionary<string, decimal>();
        internal int genyears;

        public PeriodDataGenerator(DataTable dataTable, int genyears, DateTime totime, int simulatemonths)
        {
            this.simulatemonths = simulatemonths;
            this.totime = totime;
            this.dataTable = dataTable;
            this.genyears = genyears;

            foreach (DataRow row in dataTable.Rows)
                Rows.Add(new PeriodDataRow(row, this));

            // Creates years totime.Year+1 through totime.Year+genyears; a genyears of zero or less
            // creates none.
            for (int k = 1; k <= genyears; k++)
                nextYearsData.Add(new PeriodicYear(totime.Year + k, dataTable.Copy()));

            // Must run after the loop above, because the index also registers every table in
            // nextYearsData.
            similateDic = createSimulateDicByYearAndAccount(totime, simulatemonths);
        }

        private readonly Dictionary<int, Dictionary<int, DataRow>> similateDic = null;
        
        private Dictionary<int, Dictionary<int, DataRow>> createSimulateDicByYearAndAccount(DateTime fromtime, int simulatemonths)
        {
            var myRows = new Dictionary<int, Dictionary<int, DataRow>>();
            AddSimulateRows(myRows, fromtime.Year, dataTable);

            // Example: totime in March 2024 with simulatemonths 6 gives October 2023, so the loop
            // loads year 2023 only; a window inside the current year loads nothing.
            DateTime simulatefromtime = fromtime.AddMonths(1 - simulatemonths);
            for (int y = simulatefromtime.Year; y < fromtime.Year; y++)
            {
                // Only the first table of the returned set is indexed for that year.
                var ds = GetDataset("r4aPeriods,Company=@Company and Year = @Year", "@Company", "@Year", jalvoTra.Helper.loginResult.UserLogin.Company, y);

                AddSimulateRows(myRows, y, ds.Tables[0]);
            }

            // The copied tables themselves are indexed, not snapshots, so values written into them
            // later are what getMonthValue returns.
            foreach (var ny in nextYearsData)
                AddSimulateRows(myRows, ny.Year, ny.dataTable);

            return myRows;
        }

        private DataSet GetDataset(string query, params object[] parameters)
        {
            return jalvoTra.MDIMain.GetDataset(-1, query, parameters);
        }

        // Cache rows of every DataTable by Account number
        private void AddSimulateRows(Dictionary<int, Dictionary<int, DataRow>> myRows, int year, DataTable dataTable)
        {
            var rowAccounts = new Dictionary<int, DataRow>();
            foreach (DataRow dr1 in dataTable.Rows)
                rowAccounts[((int)dr1["Account"])] = dr1;
            myRows[year] = rowAccounts;
        }

        public decimal getMonthValue(DateTime totime, int account)
        {
            // A missing year or account yields zero, so accounts absent from a year add nothing to
            // turnover.
            if (similateDic.ContainsKey(totime.Year) )
            {
                if (similateDic[totime.Year].ContainsKey(account))
                {
                    DataRow row = similateDic[totime.Year][account];
                    return ((decimal)row[EconomicReportGenerator.getMonthName(totime.Month)]);
                }
            }
            return (decimal.Zero);
        }

        internal void CalculateTurnovers(Dictionary<int, int> hProfilLossAccounts)
        {
            DateTime yearend = new DateTime(totime.Year, 12, 1);
            // Months walked back from December: with totime in March and simulatemonths 6, 6 + 9 =
            // 15 steps cover December 2024 back to October 2023.
            int hide = simulatemonths + (12 - totime.Month);
            for (int c = 0; c < hide; c++)
            {
                CalculateTurnOverFromDatatable(hProfilLossAccounts, yearend, c, dataTable);
            }
            foreach(var nextYear in nextYearsData )
            {
                yearend = new DateTime(nextYear.Year, 12, 1);
                for (int c = 0; c < 12 ; c++)
                {
                    CalculateTurnOverFromDatatable(hProfilLossAccounts, yearend, c, nextYear.dataTable);
                }
            }
        }

        private void CalculateTurnOverFromDatatable(Dictionary<int, int> hProfilLossAccounts, DateTime yearend, int c, DataTable dataTable)
        {
            decimal turnover;
            turnover = new decimal();
            DateTime lookDate = yearend.AddMonths(-c);
            foreach (DataRow row in dataTable.Rows)
            {
                int account = (int)row["Account"];
                // Only accounts numbered 1099 or lower that are also in the profit-and-loss set
                // count as turnover.
                if (account <= 1099 && hProfilLossAccounts.ContainsKey(account))
                {
                    decimal simAmount = getMonthValue(lookDate, account);
                    turnover += simAmount;
                    var monthlyKey = jalvoTra.Helper.GetKeyForAccountTurnover(account, lookDate.Year, lookDate.Month);
                    turnoverbyAccount[monthlyKey] = simAmount;
                }
            }
            // A month is stored even when its total is zero, so later lookups for walked months
            // always find a key.
            turnovers[EconomicReportGenerator.getTurnOverKey(lookDate)] = turnover;
        }
    }
}
