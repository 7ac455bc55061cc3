/*
 * Links the outgoing and incoming tallies of one conversion by TallyOutID and TallyInID, with
 * comment, acknowledgement and transaction stamp.
 */
using System;

namespace Warehouse.Contracts.DTO
{
    public class WareConversionDTO
    {
        public int ID { get; set; }
        public int WlOperatorID { get; set; }
        public int TallyOutID { get; set; }
        public int TallyInID { get; set; }
        public string Comment { get; set; }
        public bool Acknowledged { get; set; }
        public string AcknowledgedBy { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionUser { get; set; }
    }
}
