/*
 * Holds one raw CDR row as imported, plus fields for a normalization result and message; the
 * properties carry no logic or validation.
 */
using TaldeFen.Enums;
using System;

namespace TaldeFen.Contracts
{
    public class ZenranixCDRRawDTO
    {
        public NormalizationResult NormalizationResult {
            get; set; }

        public string NormalizationMessage {
            get; set; }

        public Int64 ID {
            get; set; }

        public int ImportBatchId {
            get; set; }

        /// <summary>
        /// ImportPeriod is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public System.DateTime ImportPeriod {
            get; set; }

        public int CustomerNumber {
            get; set; }

        public string CustomerName {
            get; set; }

        public string ChannelId {
            get; set; }

        /// <summary>
        /// Date and Time are separate strings, so no parsing or format check happens here; any
        /// conversion to a date must be done by the caller.
        /// </summary>
        public string Date {
            get; set; }

        public string Time {
            get; set; }

        public string Sender {
            get; set; }

        public string Destination {
            get; set; }

        /// <summary>
        /// Duration and the three tariff fields are plain ints with no unit or range given here;
        /// negative values are not rejected.
        /// </summary>
        public int Duration {
            get; set; }

        public string Platform {
            get; set; }

        public int TotalTariff {
            get; set; }

        public int StartTariff {
            get; set; }

        public int MinuteTarifff {
            get; set; }

        public int TraficClass {
            get; set; }

        public string Direction {
            get; set; }

        public string Type {
            get; set; }

        public string Extension {
            get; set; }

        public string Roaming {
            get; set; }

        public string Bundel {
            get; set; }

        public string Ordernumber {
            get; set; }

        public int AccountID {
            get; set; }
    }
}
