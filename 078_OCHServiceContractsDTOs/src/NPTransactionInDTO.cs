/*
 * A flat data carrier for one transaction: a batch and operator user, state and type codes, a
 * customer address and several porting fields. Every member is an auto-property, so nothing is
 * checked or derived here, and codes stay plain integers.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class NPTransactionInDTO
    {
        public long ID { get; set; }
        public long BatchID { get; set; }
        public int OperatorUser { get; set; }
        /// <summary>
        /// Stored as int, not an enum, so any integer fits; casting to an enum keeps undefined
        /// values rather than rejecting them.
        /// </summary>
        public int State { get; set; }
        public int TransactionType { get; set; }
        public string ChargingInfo { get; set; }
        public Nullable<int> ConfirmationStatus { get; set; }
        /// <summary>
        /// Date and time are split across two nullable members, so combining them needs both
        /// HasValue checks first.
        /// </summary>
        public Nullable<System.DateTime> ConfirmedExecutionDate { get; set; }
        public Nullable<System.TimeSpan> ConfirmedExecutionTime { get; set; }
        public string CurrentNetworkOperator { get; set; }
        public Nullable<int> CurrentNumberType { get; set; }
        public string CurrentRangeHolder { get; set; }
        public string CurrentServiceOperator { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerFloor { get; set; }
        public string CustomerHouseName { get; set; }
        public string CustomerId { get; set; }
        public string CustomerLocationName { get; set; }
        public string CustomerPostalCode { get; set; }
        public string CustomerRightLeftDoor { get; set; }
        public string CustomerStairCase { get; set; }
        public string CustomerStreetName { get; set; }
        public string CustomerStreetNumber { get; set; }
        public Nullable<int> DirectoryInfo { get; set; }
        public string Icc { get; set; }
        public string Municipality { get; set; }
        public Nullable<int> NewNumberType { get; set; }
        public Nullable<bool> NumberPorted { get; set; }
        public string OchOrderNumber { get; set; }
        public string OriginatingOrderNumber { get; set; }
        public string OtherOperator { get; set; }
        public Nullable<int> PointOfConnection { get; set; }
        public Nullable<int> PortingCase { get; set; }
        public Nullable<int> PortingType { get; set; }
        public Nullable<int> Priority { get; set; }
        /// <summary>
        /// Range bounds are numeric longs, so leading zeros are lost: a number written "0123" is
        /// held as 123.
        /// </summary>
        public Nullable<long> RangeEnd { get; set; }
        public Nullable<long> RangeStart { get; set; }
        public Nullable<int> RangeUpdateType { get; set; }
        public string RecipientNetworkOperator { get; set; }
        public string RecipientServiceOperator { get; set; }
        public Nullable<System.DateTime> RequestedExecutionDate { get; set; }
        public Nullable<System.TimeSpan> RequestedExecutionTime { get; set; }
        public string RoutingInfo { get; set; }
        public string Spc { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable TelephoneNumber on PortingDTO.
        /// </summary>
        public Nullable<long> TelephoneNumber { get; set; }
        public string UniqueId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Created { get; set; }
        public System.DateTime LastEdit { get; set; }
        /// <summary>
        /// An array reference: assigning it shares the same bytes rather than copying them.
        /// </summary>
        public byte[] RowVersion { get; set; }
    }
}
