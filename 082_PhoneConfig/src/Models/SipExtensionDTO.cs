namespace PhoneConfig.Models
{
    /// <summary>
    /// The SIP extension whose phone configuration is being edited, with its phone's producer.
    /// </summary>
    public class SipExtensionDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public decimal Extension { get; set; }
        public string PhoneType { get; set; }
        public string PhoneProducer { get; set; }
        public int Line { get; set; }
    }
}
