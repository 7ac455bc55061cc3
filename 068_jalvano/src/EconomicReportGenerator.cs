/*
 * Builds report tables for a company's accounts, optionally projecting profit-and-loss accounts
 * forward from average month-to-month changes or per-account user rates. GenerateReport loads and
 * caches the account and period tables, runs the simulation when asked, and then builds one result
 * DataTable for each PeriodicYear. Each table follows the layout rows of the chosen report, with
 * headings, account ranges and total rows, and can have one column per month. Sum and Diff.
 * columns are added last. Instance state is shared between calls: turnprefix is set by
 * GenerateReport and read by AddDataRow, and simulateRatesLast keeps the rates of the last run
 * that was not turnover-only so that a later turnover-only run can reuse its cost rates.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using jalvoTra;
using System;
using Caliburn.Micro;
using System.Linq;

namespace jalvano
{
    class EconomicReportGenerator
    {
        private string token;
        private string appToken;
        private int agreementID;
        private string username;
        private string password;
        /// <summary>
        /// Profit-and-loss accounts numbered up to 1099 are simulated as turnover in the first pass
        /// of CalculateAverageForAllAccounts; higher numbers are treated as cost accounts in the
        /// second pass.
        /// </summary>
        public const int MAX_TURNOVER_ACCOUNTNO = 1099;
        /// <summary>
        /// Loaded on the first GenerateReport call for that call's year, and reused as is by later
        /// calls even when their fromtime falls in another year.
        /// </summary>
        public DataSet dsAccounts = null;
        /// <summary>
        /// Set by GenerateReport and read by AddDataRow, which negates Balance, Budget and
        /// MonthBudget1 when it is true.
        /// </summary>
        bool turnprefix = false;
        /// <summary>
        /// Per-account overrides keyed by account number, consulted during simulation before any
        /// averaged rate is used.
        /// </summary>
        public Dictionary<int, UserSimulateRates> UserRates = new Dictionary<int, UserSimulateRates>();
        public DataSet dsDataPrevious = null;
        public bool isSimulated = false;
        /// <summary>
        /// Written only by runs that are not turnover-only; a turnover-only simulation takes
        /// cost-account rates from here for accounts without a user entry.
        /// </summary>
        public Dictionary<int, CalculatedRate> simulateRatesLast = null;

        /// <summary>
        /// A new DateTimeFormatInfo is culture-independent, so the month names used as headers and
        /// column names do not depend on the machine's culture.
        /// </summary>
        public static DateTimeFormatInfo formatInfoinfo = new DateTimeFormatInfo();

        public int From { get; set; }
        public int Year { get; set; }
        public int To { get; set; }
        /// <summary>
        /// Filled by getProfilLossAccounts and used only as a set of account numbers; its values
        /// are always 0.
        /// </summary>
        private Dictionary<int, int> hProfilLossAccounts = null;

        public EconomicReportGenerator(string token, string appToken, int agreementID, string username, string password)
        {
            this.token = token;
            this.appToken = appToken;
            this.agreementID = agreementID;
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Every query made by this class goes through MDIMain.GetDataset with -1 as its first
        /// argument.
        /// </summary>
        private DataSet GetDataset(string query, params object[] parameters)
        {
            return MDIMain.GetDataset(-1, query, parameters);
        }

        /// <summary>
        /// Returns the actual year first, followed by any simulated years; each PeriodicYear comes
        /// back with dtResult filled in.
        /// </summary>
        public List<PeriodicYear> GenerateReport(int reportnameId, DateTime fromtime, DateTime totime, bool splitmonths, bool turnprefix, bool simulate, int simulatemonths, int genyears, bool turnoveronly)
        {
            this.turnprefix = turnprefix;
            // The caller's end date is kept so that the first year can record the month where
            // actual data stops and simulated months begin.
            DateTime totimeOrginal = totime;

            // The query text joins two table requests with '|'; later code reads the results by
            // the names r4aAccounts and r4aPeriods.
            if (dsAccounts == null)
            {
                dsAccounts = GetDataset(
                "r4aAccounts,Company=@Company" +
                "|r4aPeriods,Company=@Company and Year = @Year", 
                "@Company", "@Year", Helper.company.Id, fromtime.Year);
            }
            PeriodDataGenerator periodGenerator = null;
            Dictionary<int, CalculatedRate> simulateRates = null;

            isSimulated = simulate;
            if (simulate)
            {
                //calculate calculateAverageForAllAccounts for month
                //update fromtime todatetime
                periodGenerator = CalculateAverageForAllAccounts(totime, simulatemonths, dsAccounts,turnprefix,turnoveronly, genyears);
                // When simulating, the first year is stretched to December so that its remaining
                // months come from the projection; for example, an April end date becomes 1
                // December of the same year.
                simulateRates = periodGenerator.simulateRates;
                totime = new DateTime(totime.Year, 12, 1);
            }

            // The actual year is built from the arguments, and the generated future years are
            // appended from periodGenerator.
            List<PeriodicYear> py = ToArrays(periodGenerator, dsAccounts, fromtime, totime, totimeOrginal);
            foreach (PeriodicYear p in py)
            {
                GenerateResultForPeriodYear(p, splitmonths, reportnameId, turnprefix, simulate, simulateRates,turnoveronly, dsAccounts);
            }
         
            return py;
        }

        /// <summary>
        /// Fills py.dtResult. In split mode, per-month tables are merged into one table with a
        /// column per month; otherwise a single Balance column is used. Sum is then added from the
        /// header columns or from formulas, and Diff. is computed against Budget.
        /// </summary>
        void GenerateResultForPeriodYear(PeriodicYear py,bool splitmonths, int reportnameId, bool turnprefix, bool simulate,Dictionary<int, CalculatedRate> simulateRates,bool turnoveronly,DataSet dsAccounts)
        {
            // The full-period dictionary supplies each data row's yearly Budget and is the only
            // data source when months are not split.
            Dictionary<int, ReportDataRow> hAllPeriodsAccounts = py.GetAccountDictionary(dsAccounts);
            List<string> headers = new List<string>();


            DataTable dtResult = null;
            if (splitmonths)
            {
                // Only month numbers are walked, within fromtime's year; for example, March to
                // June yields four month columns.
                for (int month = py.fromtime.Month; month <= py.totime.Month; month++)
                {
                    DateTime month_fromtime = new DateTime(py.fromtime.Year, month, 1);
                    // The end is set to 23:59:59 on the last day so that the whole final day falls
                    // inside the month.
                    DateTime month_totime = new DateTime(py.fromtime.Year, month, DateTime.DaysInMonth(month_fromtime.Year, month), 23, 59, 59);

                    Dictionary<int, ReportDataRow> hAccounts = py.GetAccountDictionary(month_fromtime, month_totime, dsAccounts);

                    DataTable dt = CreateReportData(reportnameId, hAccounts, hAllPeriodsAccounts, simulate);

                    headers.Add(formatInfoinfo.GetMonthName(month));
                    // Months later than simulationMonthStart are listed as simulated; with a start
                    // of 4, May onward are marked.
                    if (month > py.simulationMonthStart) py.listOfSimulationMonth.Add(formatInfoinfo.GetMonthName(month));

                    // The first month's table becomes the result. Its Balance column is renamed to
                    // the month name, and its Budget and MonthBudget1 columns stay, so
                    // MonthBudget1 holds the first month's budget even when that month is not
                    // January.
                    if (dtResult == null)
                    {
                        dtResult = dt;
                        dtResult.Columns["Balance"].ExtendedProperties.Add("month", month);
                        dtResult.Columns["Balance"].ColumnName = formatInfoinfo.GetMonthName(month);
                    }
                    else
                    {

                        string strPrevious = formatInfoinfo.GetMonthName(month - 1);
                        DataColumn c = dtResult.Columns.Add( formatInfoinfo.GetMonthName(month), typeof(decimal));
                        c.ExtendedProperties.Add("month", month);
                        // Later months get a budget column named MonthBudget plus the month
                        // number; for example, March adds MonthBudget3.
                        DataColumn dcMonthly = dtResult.Columns.Add( "MonthBudget" + month, typeof(decimal));
                        // Values are copied by row index, so every month's table must have the
                        // same rows in the same order as the first one.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dtResult.Rows[i][c] = dt.Rows[i]["Balance"];
                            dtResult.Rows[i][dcMonthly]= dt.Rows[i]["MonthBudget1"];
                        }
                    }
                }
            }
            else
            {
                // Without splitting, Balance is the only header that Sum adds up.
                headers.Add("Balance");
                dtResult = CreateReportData(reportnameId, hAllPeriodsAccounts, hAllPeriodsAccounts, simulate);
            }
            dtResult.Columns.Add("Sum", typeof(decimal));

            foreach (DataRow row in dtResult.Rows)
            {
                // SimulateRate exists only when simulating, which is also the only case in which
                // simulateRates is not null.
                if (simulateRates != null && !row.IsNull("No."))
                {
                    int no = (int)row["No."];
                    if (simulateRates.ContainsKey(no))
                        row["SimulateRate"] = simulateRates[no].RateAsString;
                }

                // For non-status data and total rows, rows without a formula add all header
                // columns. Total rows re-run their formula on the Sum column, and because rows are
                // visited in order, the rows above them already have their Sum.
                if (((int)row["Type"] == (int)ReportTypeID.DATA || (int)row["Type"] == (int)ReportTypeID.TOTAL) && !IsStatusAccount(row))
                {
                    if (row.IsNull("Formula"))
                    {
                        decimal sum = 0;
                        foreach (String header in headers)
                        {
                            sum += (decimal)row[header];
                        }
                        row["Sum"] = sum;
                    }
                    else
                    {
                        RunSumOrFormula(dtResult, row, row["Formula"].ToString(), new string[] { "Sum" });
                    }
                }
                else if (((int)row["Type"] == (int)ReportTypeID.DATA || (int)row["Type"] == (int)ReportTypeID.TOTAL) && IsStatusAccount(row))
                {
                    // Status rows take the last month's value instead of a total; for example, Jan
                    // 100 and Feb 120 give a Sum of 120.
                    row["Sum"] = row[headers[headers.Count - 1]]; 
                }
            }

            // Rates from turnover-only runs are not kept, so simulateRatesLast always reflects a
            // full run.
            if (!turnoveronly) simulateRatesLast = simulateRates;
            // Budget is moved to the end so that the final column order is months, Sum, Budget,
            // Diff.
            dtResult.Columns["Budget"].SetOrdinal(dtResult.Columns.Count - 1);
            dtResult.Columns.Add("Diff.", typeof(decimal));
            // A missing Budget or Sum counts as 0, and if both are missing, Diff. stays null; for
            // example, Sum 500 and Budget 650 give -150.
            foreach (DataRow row in dtResult.Rows)
            {
                if (!row.IsNull("Budget") && !row.IsNull("Sum"))
                    row["Diff."] = System.Convert.ToDecimal(row["Sum"]) - System.Convert.ToDecimal(row["Budget"]);
                else if (!row.IsNull("Budget"))
                    row["Diff."] = -System.Convert.ToDecimal(row["Budget"]);
                else if (!row.IsNull("Sum"))
                    row["Diff."] = System.Convert.ToDecimal(row["Sum"]);
            }
            
            py.dtResult = dtResult;
        }

        /// <summary>
        /// The first PeriodicYear covers fromtime to the possibly extended totime; any simulated
        /// years follow it.
        /// </summary>
        private List<PeriodicYear> ToArrays(PeriodDataGenerator periodGenerator,DataSet dsAccounts, DateTime fromtime, DateTime totime,DateTime totimeOrginal)
        {
            List<PeriodicYear> pyl = new List<PeriodicYear>
            {
                new PeriodicYear(totime.Year, dsAccounts.Tables["r4aPeriods"])
            };
            pyl[0].fromtime = fromtime;
            pyl[0].totime = totime;
            // Keeps the month of the caller's end date so that GenerateResultForPeriodYear can
            // mark the months after it.
            pyl[0].simulationMonthStart = totimeOrginal.Month;

            if (periodGenerator != null)
            {
                pyl.AddRange(periodGenerator.nextYearsData);
            }

            return pyl;
        }

        /// <summary>
        /// Works in two passes over the profit-and-loss rows. Turnover accounts are set first, then
        /// periodData.CalculateTurnovers runs, and only then are cost accounts set, so cost
        /// handling comes after the turnover values exist. The display rates collected along the
        /// way are attached to the returned generator.
        /// </summary>
        private PeriodDataGenerator CalculateAverageForAllAccounts(DateTime totime, int simulatemonths, DataSet dsAccounts, bool isTurnPrefix, bool Isturnoveronly, int genyears)
        {
            hProfilLossAccounts = getProfilLossAccounts(dsAccounts);
            Dictionary<int, CalculatedRate> simulateRates = new Dictionary<int, CalculatedRate>();
            PeriodDataGenerator periodData = new PeriodDataGenerator(dsAccounts.Tables["r4aPeriods"], genyears, totime, simulatemonths);
           
            foreach (PeriodDataRow row in periodData.Rows)
            {
                int account = row.Account;
                // Accounts outside the profit-and-loss set are left untouched by both passes.
                if (account <= MAX_TURNOVER_ACCOUNTNO && hProfilLossAccounts.ContainsKey(account))
                {
                    // The value at the last actual month is the base that setByAverage receives.
                    decimal val = periodData.getMonthValue(totime, account);

                    double dif = 0;
                    // With a valid formula rate, the row gets a fixed monthly value. The rate is
                    // recorded as the user gave it before the sign is flipped for turnprefix.
                    if (UserRates.ContainsKey(account) && UserRates[account].IsValidUserRate() && UserRates[account].IsFormula)
                    {
                        
                        double userRate = UserRates[account].getUserRate();
                        simulateRates[account] = new CalculatedRate(UserRates[account].SimulateRate, userRate);
                        if (isTurnPrefix)
                        {
                            userRate = userRate*-1;
                        }
                            
                        row.SetFixedValue((decimal)userRate);
                        
                    } else
                    {
                        // A valid absolute user rate is recorded in the user's sign and negated
                        // only for the row when turnprefix is set.
                        if (UserRates.ContainsKey(account) && UserRates[account].IsValidUserRate())
                        {
                            dif = UserRates[account].getUserRate();
                            simulateRates[account] = new CalculatedRate(dif.ToString("N2"), dif);
                            if (isTurnPrefix) dif = (-1) * dif;
                        }
                        else
                        {
                            // Without a usable user rate, the account's own average monthly change
                            // is used.
                            dif = getEvarageDifference(totime, simulatemonths, periodData, account);
                        }

                        row.setByAverage((decimal)dif, val);

                        // Only accounts absent from UserRates get their computed rate recorded
                        // here, negated for display when turnprefix is set.
                        if (!UserRates.ContainsKey(account))
                        { // no user defined absolute rate => need to adjust sign
                            if (isTurnPrefix)
                            {
                                dif = dif*-1;
                            }
                            simulateRates[account] = new CalculatedRate(dif.ToString("N2"), dif);
                        }
                    }
                   



                }
            }

            periodData.CalculateTurnovers(hProfilLossAccounts);

            foreach (PeriodDataRow row in periodData.Rows)
            {
                int account = row.Account;
                // Second pass: cost accounts above 1099.
                if (account > MAX_TURNOVER_ACCOUNTNO &&
                    hProfilLossAccounts.ContainsKey(account))
                {
                    decimal avgcost = 0;
                    bool isPercentage = false;
                    // A valid user rate is read, and percentages become fractions (25 becomes
                    // 0.25). The user's text is recorded as the display rate with a value of 0,
                    // and may later be replaced on the percentage path.
                    if (UserRates.ContainsKey(account))
                    {
                        if (UserRates[account].IsValidUserRate())
                        {
                            isPercentage = UserRates[account].IsPercantageUserRate();
                            avgcost = (decimal)UserRates[account].getUserRate();
                            if (isPercentage) avgcost = avgcost / 100;
                        }
                        simulateRates[account] = new CalculatedRate(UserRates[account].SimulateRate, 0);
                    }
                    else
                    {
                        // A turnover-only run reuses the rate of the last full run when one exists
                        // for the account.
                        if (Isturnoveronly && simulateRatesLast != null && simulateRatesLast.ContainsKey(account))
                        {
                            avgcost = (decimal)simulateRatesLast[account].Rate;
                        }
                        else
                        {
                            avgcost = (decimal)getEvarageDifference(totime, simulatemonths, periodData, account);
                        }
                    }

                    // A formula entry is applied through SetCostByFormula. A zero rate freezes the
                    // row at its last actual month, for example row["Apr"] for an April end.
                    // Otherwise the rate is applied as a ratio or as an average change.
                    if (UserRates.ContainsKey(account) && UserRates[account].IsFormula)
                    {
                        row.SetCostByFormula(UserRates, account, isTurnPrefix);
                    }
                    else if (avgcost == 0)
                    {
                        row.SetFixedValue((decimal)row[getMonthName(totime.Month)]);
                    }
                    else
                    {
                        // rateValue keeps the rate before any sign change, so 0.25 stays 0.25 in
                        // the stored CalculatedRate.
                        double rateValue = (double)(double)avgcost;

                        // isPercentage is only true for valid user entries. Without turnprefix,
                        // the ratio is negated for SetCostByRatio and then restored for display,
                        // so 0.25 is applied as -0.25 and shown as "25.00%".
                        if (isPercentage)
                        {
                            if (!isTurnPrefix && UserRates.ContainsKey(account))
                            {
                                avgcost = avgcost * decimal.MinusOne;
                            }
                            row.SetCostByRatio(avgcost);
                            if (!isTurnPrefix)
                            {
                                avgcost = avgcost * decimal.MinusOne;
                            }
                            simulateRates[account] = new CalculatedRate(((double)(double)avgcost * 100).ToString("N2") + "%", rateValue);
                        }
                        else
                        {

                            // With turnprefix, a user amount is negated before setByAverage and
                            // flipped back for display; for example, a user value of 100 is
                            // applied as -100 and shown as 100.
                            if (isTurnPrefix && UserRates.ContainsKey(account))
                            {
                                avgcost = avgcost * decimal.MinusOne;
                            }

                            decimal monthlyVal = periodData.getMonthValue(totime, account);
                            row.setByAverage(avgcost,
                                monthlyVal
                                );

                            if (isTurnPrefix)
                            {
                                avgcost = avgcost * decimal.MinusOne;
                            }

                            // Accounts with a user entry already have their display text from the
                            // earlier step, so only computed rates are written here.
                            if (!simulateRates.ContainsKey(account))
                                simulateRates[account] = new CalculatedRate(((double)(double)avgcost).ToString("N2"), rateValue);
                        }

                    }
                }
            }

            periodData.simulateRates = simulateRates;
            return periodData;
        }

        /// <summary>
        /// Averages the month-to-month changes over the simulatemonths months ending at totime.
        /// With 3 months and an April end, it averages Feb-to-Mar and Mar-to-Apr. simulatemonths
        /// must be at least 2, because Average on an empty list throws InvalidOperationException.
        /// </summary>
        private double getEvarageDifference(DateTime totime, int simulatemonths, PeriodDataGenerator periodData, int account)
        {
            List<decimal> rates = new List<decimal>();
            for (int i = 1; i < simulatemonths; i++)
            {
                decimal cTotal = periodData.getMonthValue(totime.AddMonths(i - simulatemonths), account);
                decimal mTotal = periodData.getMonthValue(totime.AddMonths(i + 1 - simulatemonths), account);
                rates.Add(mTotal - cTotal);
            }
            decimal val = rates.Average();
            return Convert.ToDouble(val);
        }

        /// <summary>
        /// Joins the year and month with a space and no zero padding, so month 4 gives a month part
        /// of "4".
        /// </summary>
        public static string getTurnOverKey(DateTime ctime)
        {
            return ctime.Year.ToString() + " " + ctime.Month.ToString();
        }

        /// <summary>
        /// Only account rows whose Type is exactly "ProfitAndLoss" are included.
        /// </summary>
        private static Dictionary<int, int> getProfilLossAccounts(DataSet dsAccounts)
        {
            Dictionary<int, int> profitLoss = new Dictionary<int, int>();
            foreach (DataRow row in dsAccounts.Tables["r4aAccounts"].Rows)
            {
                if (row["Type"].ToString() == "ProfitAndLoss") profitLoss[(int)row["Account"]] = 0;
            }
            return profitLoss;
        }

        /// <summary>
        /// The SubType of a data row is copied from the account's Type by AddDataRow, so this
        /// checks the account type.
        /// </summary>
        private static bool IsStatusAccount(DataRow row)
        {
            return (!row.IsNull("SubType") && row["SubType"].ToString() == "Status");
        }

        /// <summary>
        /// Short month keys used to index PeriodDataRow values, as in the zero-rate case of the
        /// cost pass; any number outside 1 to 12 returns an empty string.
        /// </summary>
        public static string getMonthName(int month)
        {
            switch (month)
            {
                case 1:
                    return "Jan";
                case 2:
                    return "Feb";
                case 3:
                    return "Mar";
                case 4:
                    return "Apr";
                case 5:
                    return "May";
                case 6:
                    return "Jun";
                case 7:
                    return "Jul";
                case 8:
                    return "Aug";
                case 9:
                    return "Sep";
                case 10:
                    return "Oct";
                case 11:
                    return "Nov";
                case 12:
                    return "Dec";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reads the layout rows of the report, sorted by Line through the DefaultView, and turns
        /// each into heading, data or total rows in the new table's schema.
        /// </summary>
        private DataTable CreateReportData(int reportnameId, Dictionary<int, ReportDataRow> hAccounts, Dictionary<int, ReportDataRow> hAllPeriodsAccounts, bool simitulate)
        {
            DataTable dtreporttable = GetDataset(
                "r4aReports,ReportNameID=@report",
                "@report", reportnameId
                ).Tables[0];

            dtreporttable.DefaultView.Sort = "Line";

            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("Id", typeof(int));
            dtResult.Columns.Add("No.", typeof(int));
            dtResult.Columns.Add("Title");

            // The column is added only when simulating, and GenerateResultForPeriodYear checks
            // simulateRates before writing to it.
            if (simitulate) dtResult.Columns.Add("SimulateRate", typeof(string));

            dtResult.Columns.Add("Balance", typeof(decimal));
            dtResult.Columns.Add("Budget", typeof(decimal));
            dtResult.Columns.Add("LineNo", typeof(int));
            dtResult.Columns.Add("Type", typeof(int));
            dtResult.Columns.Add("SubType", typeof(string));
            dtResult.Columns.Add("MonthBudget1", typeof(decimal) );

            dtResult.Columns.Add("Formula", typeof(string));

            // DoNotShow is non-nullable and defaults to false, so every row carries an explicit
            // flag.
            dtResult.Columns.Add("DoNotShow", typeof(bool)).DefaultValue = false;
            dtResult.Columns["DoNotShow"].AllowDBNull = false;
            

            // Ids are assigned in sequence across every row added, whatever its type.
            int id = 0;
            foreach (DataRowView row in dtreporttable.DefaultView)
            {
                int Type = (int)row["Type"];
                if (Type == (int)ReportTypeID.HEADING)
                {
                    AddTitleRow(dtResult, id++, row, Type);
                }
                else if (Type == (int)ReportTypeID.DATA)
                {
                    int fromAccount = Helper.GetInt(row.Row, "FromAccount");
                    int toAccount = Helper.GetInt(row.Row, "ToAccount");
                    // A ToAccount of 0 means the layout row covers only FromAccount.
                    if (toAccount == 0) toAccount = fromAccount;
                    // Each account number in the range that has data gets its own row under the
                    // same layout line. The full-period dictionary must also contain every account
                    // found in hAccounts, because it supplies the Budget.
                    for (int i = fromAccount; i <= toAccount; i++)
                    {
                        
                        if (hAccounts.ContainsKey(i))
                        {
                            AddDataRow(dtResult, id++, hAccounts[i], (int)row.Row["Line"], Type, hAllPeriodsAccounts[i].Budget);
                        }
                    }
                }
                else if (Type == (int)ReportTypeID.TOTAL)
                {
                    // Totals are computed as they are inserted, so they can only draw on rows
                    // added earlier in Line order.
                    AddSumRow(dtResult, id++, row, Type);
                }
            }

            return dtResult;
        }

        /// <summary>
        /// The SumFromLine text is kept in Formula so that GenerateResultForPeriodYear can later
        /// compute Sum with the same rule. Balance and both budget columns are computed now.
        /// </summary>
        private void AddSumRow(DataTable dtResult, int id, DataRowView row, int Type)
        {
            DataRow newrow = dtResult.NewRow();
            newrow["Type"] = Type;
            newrow["Id"] = id;
            newrow["Title"] = Helper.GetText(row.Row, "Text");
            newrow["LineNo"] = (int)row.Row["Line"];
            if(!row.Row.IsNull("DoNotShow")) newrow["DoNotShow"] = row["DoNotShow"];
            else newrow["DoNotShow"] = false;

            string a = Helper.GetText(row.Row, "SumFromLine");
            newrow["Formula"] = a;
            string[] columns = { "Balance", "MonthBudget1", "Budget" };
            RunSumOrFormula(dtResult, newrow, a, columns);
            dtResult.Rows.Add(newrow);
        }

        /// <summary>
        /// Accepts three forms: text starting with '=' is a formula; text containing '..' is a list
        /// of ranges separated by semicolons, such as "10..20;30..35"; anything else is a single
        /// start line. An empty rule leaves the columns unset.
        /// </summary>
        private void RunSumOrFormula(DataTable dtResult, DataRow newrow, string a, string[] columns)
        {
            if (string.IsNullOrEmpty(a)) return;
            if (a.StartsWith("="))
            {
                // for formula calc algorithm
                CalculateFormula(dtResult, newrow, a, columns);
            }
            else if (a.Contains(".."))
            {
                decimal[] rowsum = new decimal[columns.Length];
                foreach (string s in a.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    // "10..20" splits into start 10 and end 20, and the sums of all ranges are
                    // added per column.
                    string[] minmax = s.Split(new string[] { ".." }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        rowsum[i] += GetSum(dtResult, int.Parse(minmax[0]), int.Parse(minmax[1]), columns[i], newrow);
                    }
                }

                for (int i = 0; i < columns.Length; i++)
                {
                    newrow[columns[i]] = rowsum[i];
                }
            }
            else
            {
                // A single line number sums data rows from that line onward, up to the end row or
                // the end of the table.
                for (int i = 0; i < columns.Length; i++)
                {
                    newrow[columns[i]] = GetSum(dtResult, int.Parse(a), -1, columns[i], newrow);
                }
            }
        }

        /// <summary>
        /// Each L&lt;n&gt; reference becomes a variable a1, a2 and so on, holding line n's value
        /// for each column, and Substring(1) removes the leading '='. "=L10-L20" becomes " a1 - a2
        /// ". Repeated references create separate variables, and any evaluation error stores 0.
        /// </summary>
        private void CalculateFormula(DataTable dtResult, DataRow newrow, string a, string[] columns)
        {
            CalcEngine.CalcEngine engine = new CalcEngine.CalcEngine();
            List<List<decimal>> variables = new List<List<decimal>>();

            string newformula = Regex.Replace(a, @"[Ll](\d+)", match => {
                List<decimal> variable = new List<decimal>();
                foreach (string col in columns)
                {
                    variable.Add(GetLineValue(dtResult, int.Parse(match.Groups[1].Value), col));
                }
                variables.Add(variable);
                return " a" + variables.Count.ToString()+ " " ;
                            }
                ).Substring(1);

            for (int i = 0; i < columns.Length; i++)
            {
                for (int j = 1; j <= variables.Count; j++)
                {
                    engine.Variables["a"+j.ToString()] = variables[j - 1][i];
                }
                try
                {
                    newrow[columns[i]] = engine.Evaluate(newformula);
                }
                catch (Exception)
                {
                    newrow[columns[i]] = 0;
                }
            }
        }

        /// <summary>
        /// Adds every row of any type whose LineNo matches, so a line that covers an account range
        /// gives the total of all its accounts. Rows with a null value in the column are skipped.
        /// </summary>
        private decimal GetLineValue(DataTable dtResult, int sumfromline, string col)
        {
            decimal val = decimal.Zero;
            foreach (DataRow r in dtResult.Rows)
            {
                if (!r.IsNull("LineNo") && (int)r["LineNo"] == sumfromline &&
                     !r.IsNull(col)
                )
                {
                    val += (decimal)r[col];
                }
            }
            return val;
        }

        /// <summary>
        /// Only DATA rows count. The scan stops at endRow when endRow is already in the table; a
        /// row not yet added, as in AddSumRow, lets the whole table be scanned.
        /// </summary>
        private decimal GetSum(DataTable dtResult, int sumfromline, int toline, string col, DataRow endRow)
        {
            decimal val = 0;
            foreach (DataRow r in dtResult.Rows)
            {
                if (r == endRow)
                {
                    break;
                }
                if(!r.IsNull(col) && (int)r["Type"] == (int)ReportTypeID.DATA &&
                     !r.IsNull("LineNo") && (int)r["LineNo"] >= sumfromline && (toline==-1 || (int)r["LineNo"] <= toline) 
                ) 
                {
                    val += (decimal)r[col];
                }
            }
            return val;
        }

        /// <summary>
        /// Budget is the full-period budget, while MonthBudget1 holds this dictionary's budget,
        /// which is the month's budget in split mode. No. and SubType come from the account row.
        /// </summary>
        private void AddDataRow(DataTable dtResult, int id, ReportDataRow reportDataRow, int lineno, int Type, decimal budget)
        {
            DataRow newrow = dtResult.NewRow();
            newrow["Id"] = id;
            newrow["Type"] = Type;
            newrow["Title"] = reportDataRow.Title;
            newrow["DoNotShow"] = false;

            newrow["Balance"] = reportDataRow.Value;
            newrow["Budget"] = budget;
            newrow["MonthBudget1"] = reportDataRow.Budget;

            if (turnprefix)
            {
                newrow["Balance"] = (decimal)newrow["Balance"] * -1;
                newrow["Budget"] = (decimal)newrow["Budget"] *-1;
                newrow["MonthBudget1"] = (decimal)newrow["MonthBudget1"] * -1;
            }
            newrow["LineNo"] = lineno;
            newrow["No."] = (int)reportDataRow.account["Account"];
            newrow["SubType"] = reportDataRow.account["Type"];
            dtResult.Rows.Add(newrow);
        }

        /// <summary>
        /// Heading rows leave all value columns null, so sums and the Diff. step skip them.
        /// </summary>
        private static void AddTitleRow(DataTable dtResult, int id, DataRowView row, int Type)
        {
            DataRow newrow = dtResult.NewRow();
            newrow["Id"] = id;
            newrow["Type"] = Type;
            newrow["DoNotShow"] = false;
            newrow["Title"] = Helper.GetText(row.Row, "Text");
            dtResult.Rows.Add(newrow);
        }
    }
}
