/*
 * Holds one rated sales line with operator, company and product IDs and their names side by side;
 * nothing keeps an ID in step with its name.
 */
using System;

namespace TaldeFen.Contracts
{
    public class ZenranixSalesRecordRatedDTO
    {
        public Int64 ID {
            get; set; }

        public int ImportBatchID {
            get; set; }

        public System.DateTime Period {
            get; set; }

        public string Description {
            get; set; }

        public int WlOperatorID {
            get; set; }

        public string WlOperator {
            get; set; }

        public int CompanyID {
            get; set; }

        public string Company {
            get; set; }

        public int ProductID {
            get; set; }

        public string ProductName {
            get; set; }

        public int Quantity {
            get; set; }

        public decimal UnitNetPrice {
            get; set; }

        public decimal DiscountAsPercent {
            get; set; }

        /// <summary>
        /// InvoiceAmount is stored, not computed, so it need not equal Quantity times UnitNetPrice
        /// less DiscountAsPercent.
        /// </summary>
        public decimal InvoiceAmount {
            get; set; }
    }
}
