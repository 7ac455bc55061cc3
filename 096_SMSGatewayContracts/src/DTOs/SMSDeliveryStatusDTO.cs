/*
 * Reports the delivery status, any error text and the processed flag for one message ID.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class SMSDeliveryStatusDTO
    {
        public int MessageID { get; set; }
        public string DeliveryStatus { get; set; }
        public string Error { get; set; }
        public bool Processed { get; set; }
    }
}
