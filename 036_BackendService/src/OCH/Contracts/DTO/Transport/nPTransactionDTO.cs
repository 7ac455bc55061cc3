/*
 * WCF data contract for one number-portability transaction. It holds its ID, direction, operator
 * user and transaction type, then a wide set of typed fields: nullable dates, times and ints,
 * strings for the rest, and four child collections. The Properties getter turns whichever values
 * are set into a name-to-value dictionary, so code can walk the populated fields generically
 * instead of naming each property.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    [DataContract()]
    public class NPTransactionDTO
    {
        /// <summary>
        /// Comments, Errors and Rejects start as empty lists so callers can enumerate them without
        /// a null check. Series gets no list and stays null until set, which also keeps it out of
        /// Properties.
        /// </summary>
        public NPTransactionDTO()
        {
            Comments = new List<CommentDTO>();
            Errors = new List<ErrorDTO>();
            Rejects = new List<RejectDTO>();
        }

        /// <summary>
        /// Properties carries no DataMember attribute, so it is not serialized. It is rebuilt by
        /// reflection on every read and returns a new dictionary each time.
        /// </summary>
        public Dictionary<string, object> Properties
        {
            // The getter reads each public instance property, skipping itself by name because
            // reading Properties from its own getter would recurse without end, and drops null
            // values. Value types are never null, so for a new instance with only ID = 5 set, the
            // result holds ID, Direction, OperatorUser, TransactionType, Priority, Created and
            // LastEdit with their defaults. It also holds the three empty lists, but no Series and
            // no string field.
            get => GetType().GetProperties()
                .Where(p => p.Name != "Properties")
                .Select(p => (Name: p.Name, Value: p.GetValue(this)))
                .Where(p => p.Value != null)
                .ToDictionary(p => p.Name, p => p.Value);
        }

        [DataMember()]
        public int ID { get; set; }

        [DataMember()]
        public TransactionDirection Direction { get; set; }

        [DataMember()]
        public int OperatorUser { get; set; }

        [DataMember()]
        public TransactionType TransactionType { get; set; }

        #region properties

        [DataMember()]
        public string ChargingInfo { get; set; }

        /// <summary>
        /// Nullable ints, dates and times let an absent field stay null and so drop out of
        /// Properties, unlike Priority, which always appears.
        /// </summary>
        [DataMember()]
        public int? ConfirmationStatus { get; set; }

        [DataMember()]
        public DateTime? ConfirmedExecutionDate { get; set; }

        [DataMember()]
        public TimeSpan? ConfirmedExecutionTime { get; set; }

        [DataMember()]
        public string CurrentNetworkOperator { get; set; }

        [DataMember()]
        public string CurrentNumberType { get; set; }

        [DataMember()]
        public string CurrentRangeHolder { get; set; }

        [DataMember()]
        public string CurrentServiceOperator { get; set; }

        [DataMember()]
        public string CustomerCity { get; set; }

        [DataMember()]
        public string CustomerFirstName { get; set; }

        [DataMember()]
        public string CustomerFloor { get; set; }

        [DataMember()]
        public string CustomerHouseName { get; set; }

        [DataMember()]
        public string CustomerId { get; set; }

        [DataMember()]
        public string CustomerLastName { get; set; }

        [DataMember()]
        public string CustomerLocationName { get; set; }

        [DataMember()]
        public string CustomerPostalCode { get; set; }

        [DataMember()]
        public string CustomerRightLeftDoor { get; set; }

        [DataMember()]
        public string CustomerStairCase { get; set; }

        [DataMember()]
        public string CustomerStreetName { get; set; }

        [DataMember()]
        public string CustomerStreetNumber { get; set; }

        [DataMember()]
        public int? DirectoryInfo { get; set; }

        [DataMember()]
        public string Icc { get; set; }

        [DataMember()]
        public string Municipality { get; set; }

        [DataMember()]
        public string NewNumberType { get; set; }

        /// <summary>
        /// NumberPorted is a string here while TransactionExDTO holds it as a bool.
        /// </summary>
        [DataMember()]
        public string NumberPorted { get; set; }

        [DataMember()]
        public string OchOrderNumber { get; set; }

        [DataMember()]
        public string OriginatingOrderNumber { get; set; }

        [DataMember()]
        public string OtherOperator { get; set; }

        [DataMember()]
        public string PointOfConnection { get; set; }

        [DataMember()]
        public string PortingCase { get; set; }

        [DataMember()]
        public string PortingType { get; set; }

        [DataMember()]
        public int Priority { get; set; }

        [DataMember()]
        public string RangeEnd { get; set; }

        [DataMember()]
        public string RangeStart { get; set; }

        [DataMember()]
        public RangeUpdateType? RangeUpdateType { get; set; }

        [DataMember()]
        public string RecipientNetworkOperator { get; set; }

        [DataMember()]
        public string RecipientServiceOperator { get; set; }

        [DataMember()]
        public DateTime? RequestedExecutionDate { get; set; }

        [DataMember()]
        public TimeSpan? RequestedExecutionTime { get; set; }

        [DataMember()]
        public string RoutingInfo { get; set; }

        [DataMember()]
        public IEnumerable<CommentDTO> Comments { get; set; }

        [DataMember()]
        public IEnumerable<ErrorDTO> Errors { get; set; }

        [DataMember()]
        public IEnumerable<RejectDTO> Rejects { get; set; }

        [DataMember()]
        public IEnumerable<SerieDTO> Series { get; set; }

        [DataMember()]
        public string Spc { get; set; }

        [DataMember()]
        public string TelephoneNumber { get; set; }

        [DataMember()]
        public string UniqueId { get; set; }

        [DataMember()]
        public DateTime Created { get; set; }

        [DataMember()]
        public DateTime LastEdit { get; set; }

        #endregion
    }
}
