/*
 * A data carrier for an operator user: login details, batch and order counters, and charging and
 * routing info split into Fixed and GSM sets, each turned on by its own bool.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class OperatorUserDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public long OperatorId { get; set; }
        public string NetworkOperatorCPS { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public long Batch { get; set; }
        /// <summary>
        /// A long here but a string on PortingDTO and NPTransactionInDTO, so moving it between them
        /// needs a conversion.
        /// </summary>
        public long OriginatingOrderNumber { get; set; }
        public bool IsFixed { get; set; }
        public string ChargingInfoFixed { get; set; }
        public string RoutingInfoFixed { get; set; }
        public bool IsGSM { get; set; }
        public string ChargingInfoGSM { get; set; }
        public string RoutingInfoGSM { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// A TimeSpan that is zero when unset, not null.
        /// </summary>
        public System.TimeSpan DefaultPortingTime { get; set; }
    }
}
