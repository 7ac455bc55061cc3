/*
 * Carries one import log entry as plain settable properties with no logic, so nothing keeps its
 * counts, flags and dates consistent with each other.
 */
using TaldeFen.Enums;
using System;

namespace TaldeFen.Contracts
{
    public class ImportLogDTO
    {
        public int ID {
            get; set; }

        public BillingType Type {
            get; set; }

        public System.DateTime Period {
            get; set; }

        public string FileName {
            get; set; }

        public System.DateTime ImportedDate {
            get; set; }

        public string ImportedBy {
            get; set; }

        public TimeSpan ImportDuration {
            get; set; }

        /// <summary>
        /// Nullable, so it stays null until set; nothing here ties it to IsNormalized or
        /// IsImported.
        /// </summary>
        public System.Nullable<System.DateTime> NormalizedDate {
            get; set; }

        public bool IsNormalized {
            get; set; }

        public int Records {
            get; set; }

        public int FailedNormalizations {
            get; set; }

        public decimal InvoiceSum {
            get; set; }

        public bool IsImported {
            get; set; }
    }
}
