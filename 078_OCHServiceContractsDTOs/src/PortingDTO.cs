/*
 * A data carrier for a single porting: its operator user, counterpart, state, type, last
 * transaction type, telephone number and execution timestamps. State, Type and LastTransactionType
 * are plain ints, so nothing here ties them to the enum values in the Enums namespace.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class PortingDTO
    {
        public int ID { get; set; }
        public int OperatorUserID { get; set; }
        public string OriginatingOrderNumber { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public string OtherOperatorCPS { get; set; }
        /// <summary>
        /// Any integer fits, including ones that cast to undefined enum values.
        /// </summary>
        public int State { get; set; }
        public int Type { get; set; }
        public int LastTransactionType { get; set; }
        /// <summary>
        /// Non-nullable long: unset reads as 0, and leading zeros are lost.
        /// </summary>
        public long TelephoneNumber { get; set; }
        public Nullable<int> NumberType { get; set; }
        public Nullable<int> PortingCase { get; set; }
        public Nullable<bool> Ported { get; set; }
        public string ChargingInfo { get; set; }
        public string RoutingInfo { get; set; }
        public string Municipality { get; set; }
        public string SPC { get; set; }
        public System.DateTime Created { get; set; }
        public System.DateTime LastEdit { get; set; }
        /// <summary>
        /// Requested, confirmed and completed moments each split into a nullable date and a
        /// nullable time, and either half can be null alone.
        /// </summary>
        public Nullable<System.DateTime> RequestedExecutionDate { get; set; }
        public Nullable<System.TimeSpan> RequestedExecutionTime { get; set; }
        public Nullable<System.DateTime> ConfirmedExecutionDate { get; set; }
        public Nullable<System.TimeSpan> ConfirmedExecutionTime { get; set; }
        public Nullable<System.DateTime> CompletedDate { get; set; }
        public Nullable<System.TimeSpan> CompletedTime { get; set; }
    }
}
