/*
 * Flattened view of one portability transaction. It holds ids linking it to its parent, the sender
 * and recipient operators, a creation time, four child collections and a wide set of transaction
 * fields, mostly as strings. Unlike NPTransactionDTO, which types execution dates as DateTime? and
 * times as TimeSpan?, this class keeps them as strings, so parsing and formatting happen in
 * whatever code fills or reads it. There is no constructor, so Series, Comments, Rejects and
 * Errors are null until set.
 */
using System;
using System.Collections.Generic;

namespace BackendService.OCH.Contracts.DTO.Flow
{
    public class TransactionExDTO
    {
        /// <summary>
        /// The Id of the transaction
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The Id of the parent (portin/porting)
        /// </summary>
        public long ParentId { get; set; }
        /// <summary>
        /// Sender and recipient each appear as a CPS code and a readable name; the four values are
        /// set independently and nothing here keeps a code and its name in step.
        /// </summary>
        public string SenderCps { get; set; }
        public string SenderName { get; set; }
        public string RecipientCps { get; set; }
        public string RecipientName { get; set; }
        public DateTime CreateDate { get; set; }

        public IEnumerable<SerieDTO> Series { get; set; }
        public IEnumerable<CommentDTO> Comments { get; set; }
        public IEnumerable<RejectDTO> Rejects { get; set; }
        public IEnumerable<ErrorDTO> Errors { get; set; }

        #region Properties
        public string ChargingInfo { get; set; }
        /// <summary>
        /// ConfirmationStatus and DirectoryInfo are non-nullable ints here, so an absent value
        /// shows as 0, whereas NPTransactionDTO uses int? for both.
        /// </summary>
        public int ConfirmationStatus { get; set; }
        public string ConfirmedExecutionDate { get; set; }
        public string ConfirmedExecutionTime { get; set; }
        public string CurrentNetworkOperator { get; set; }
        public string CurrentNumberType { get; set; }
        public string CurrentRangeHolder { get; set; }
        public string CurrentServiceOperator { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerFloor { get; set; }
        public string CustomerHouseName { get; set; }
        public string CustomerLocationName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerId { get; set; }
        public string CustomerPostalCode { get; set; }
        public string CustomerRightLeftDoor { get; set; }
        public string CustomerStairCase { get; set; }
        public string CustomerStreetName { get; set; }
        public string CustomerStreetNumber { get; set; }
        public int DirectoryInfo { get; set; }
        public string ICC { get; set; }
        public string Municipality { get; set; }
        public string NewNumberType { get; set; }
        /// <summary>
        /// NumberPorted is a bool here but a string in NPTransactionDTO, so copying between the two
        /// needs an explicit conversion.
        /// </summary>
        public bool NumberPorted { get; set; }
        public string OchOrderNumber { get; set; }
        public string OriginatingOrderNumber { get; set; }    // Operator’s internal number of the port
        public string OtherOperator { get; set; }
        public string PointOfConnection { get; set; }
        public string PortingCase { get; set; }
        public string PortingType { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// Range bounds are strings, so text comparison does not order numbers of different lengths
        /// numerically, e.g. "9" sorts after "10".
        /// </summary>
        public string RangeStart { get; set; }
        public string RangeEnd { get; set; }    // In ranges there is a start and a end that are not the same
        public string RangeUpdateType { get; set; }
        public string RecipientNetworkOperator { get; set; }
        public string RecipientServiceOperator { get; set; }
        public string RequestedExecutionDate { get; set; }
        public string RequestedExecutionTime { get; set; }
        public string RoutingInfo { get; set; }
        public string SPC { get; set; }
        public string TelephoneNumber { get; set; }
        public string TransactionType { get; set; }
        public string UniqueId { get; set; }
        #endregion
    }
}
