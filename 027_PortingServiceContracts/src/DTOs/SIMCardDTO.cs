/*
 * Data carrier for a SIM card record: its ICC plus two operator identifiers.
 */
namespace PortingService.Contracts.DTOs
{
    public class SIMCardDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string ICC { get; set; }
        public int MobileNetworkOperatorId { get; set; }
    }
}
