/*
 * Holds caller details of a security event: caller id, source, PAI, method and optional customer
 * id.
 */
namespace jalvoTra.Voicemail
{
    public class SecurityLogDataDTO
    {
        public string CallerID { get; set; }
        public string Source { get; set; }
        public string PAI { get; set; }
        public string Method { get; set; }
        public int? MailboxCustomerID { get; set; }
    }
}
