/*
 * A data carrier for one operator's charging and routing info entry, with an approval flag and a
 * creation time.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class OperatorRICIDTO
    {
        public int ID { get; set; }
        public long OperatorID { get; set; }
        public bool IsApproved { get; set; }
        public string ChargingInfo { get; set; }
        public string RoutingInfo { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public System.DateTime Created { get; set; }
    
    }
}
