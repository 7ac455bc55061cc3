using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// A mail to queue with its own sender, recipient and body; the tags are replaced in the body
    /// before it is sent.
    /// </summary>
    public class QMailDTO
    {
        public int? QMailSenderID { get; set; }
        public int RecID { get; set; }
        public int WLOperatorID { get; set; }
        public int? CompanyID { get; set; }
        public string Name { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
        public string EmailBody { get; set; }
        public bool IsHtml { get; set; }
        public List<TagDTO> Tags { get; set; }
    }
}
