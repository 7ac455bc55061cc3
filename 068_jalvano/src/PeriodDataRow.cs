/*
 * Writes projected month values into one row of the generator's period table and into the same row
 * position of each following-year copy. In the current year it fills the months after the
 * generator's totime month, and in each projected year it fills all twelve months. The fill can be
 * a fixed value, a linear trend, a share of monthly turnover, or a per-account formula. The last
 * two read the turnover that PeriodDataGenerator.CalculateTurnovers has stored.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace jalvano
{
    internal class PeriodDataRow
    {
        private readonly PeriodDataGenerator Parent;
        private readonly DataRow row;
        /// <summary>
        /// Position in the source table; it reaches the matching row in each copied year table, so
        /// it depends on the copies keeping the same row order.
        /// </summary>
        private readonly int rowIndex=0;

        public PeriodDataRow(DataRow row, PeriodDataGenerator Parent) 
        {
            this.Parent = Parent;
            this.row = row;
            rowIndex = this.row.Table.Rows.IndexOf(this.row);
        }

        public int Account
        {
            get { return (int)row["Account"]; }
        }

        public object this[string index]
        {
            get { return row[index]; }
        }

        internal void SetFixedValue(decimal fixedValue)
        {
            // When totime is December this loop is empty and only the projected years change.
            for (int k = totime.Month + 1; k <= 12; k++)
                row[EconomicReportGenerator.getMonthName(k)] = fixedValue;

            foreach (var ny in Parent.nextYearsData)
                for (int k = 1; k <= 12; k++)
                {
                    ny.dataTable.Rows[rowIndex][getMonthName(k)] = fixedValue;
                }
        }

        internal void setByAverage(decimal average, decimal x)
        {

            // Linear trend from x: with totime in September, x 100 and average 5, October gets
            // 105, November 110 and December 115.
            for (int j = totime.Month + 1; j <= 12; j++)
                row[getMonthName(j)] = x + average * (j - totime.Month);

            // Continues the trend from the stored December value, so the next year runs from 120
            // in January to 175 in December.
            x = (decimal)row[getMonthName(12)];

            foreach (var ny in Parent.nextYearsData)
            {
                for (int k = 1; k <= 12; k++)
                    ny.dataTable.Rows[rowIndex][getMonthName(k)] = x + average * (k);
                x = (decimal)ny.dataTable.Rows[rowIndex][getMonthName(12)];
            }
        }

        private DateTime totime
        {
            get { return Parent.totime; }
        }
        private string getMonthName(int k)
        {
            return EconomicReportGenerator.getMonthName(k);
        }

        internal void SetCostByFormula(Dictionary<int, UserSimulateRates> UserRates, int account, bool isTurnPrefix)
        {
            for (int j = totime.Month + 1; j <= 12; j++)
            {
                // UserRates must contain the account, or the lookup throws KeyNotFoundException.
                decimal ratioVal = UserRates[account].RunFormula(totime.Year, j, Parent.turnoverbyAccount, isTurnPrefix);
                row[getMonthName(j)] = ratioVal;
            }

            foreach (var ny in Parent.nextYearsData)
            {
                for (int k = 1; k <= 12; k++)
                {
                    decimal ratioVal = UserRates[account].RunFormula(ny.Year, k, Parent.turnoverbyAccount, isTurnPrefix);
                    ny.dataTable.Rows[rowIndex][getMonthName(k)] = ratioVal;
                }
            }
        }

        internal void SetCostByRatio(decimal ratio)
        {
            for (int j = totime.Month + 1; j <= 12; j++)
            {
                DateTime lookDate = new DateTime(totime.Year, j, 1);
                // Month turnover times ratio, for example 50,000 × 0.3 = 15,000; the key must
                // already exist in turnovers or the lookup throws.
                row[getMonthName(j)] = Parent.turnovers[EconomicReportGenerator.getTurnOverKey(lookDate)] * ratio;
            }

            foreach (var ny in Parent.nextYearsData)
            {
                for (int j = 1; j <= 12; j++)
                {
                    DateTime lookDate = new DateTime(ny.Year, j, 1);
                    ny.dataTable.Rows[rowIndex][getMonthName(j)] = Parent.turnovers[EconomicReportGenerator.getTurnOverKey(lookDate)] * ratio;
                }
            }
        }
    }
}
