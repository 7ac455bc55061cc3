/*
 * Identifies a mail by QID and RecId in one language, for an operator with an optional company and
 * sender ID. It carries a list of placeholder and value tags.
 */
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class QMailByRecDTO
    {
        public int QID { get; set; }
        public int? QMailSenderId { get; set; }
        public int RecId { get; set; }
        public string Language { get; set; }
        public int WLOperatorId { get; set; }
        public int? CompanyId { get; set; }
        public string Name { get; set; }
        public List<TagDTO> Tags { get; set; }
    }
}
