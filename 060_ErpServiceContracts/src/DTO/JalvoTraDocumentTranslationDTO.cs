/*
 * Holds a subject and body for a RecId in one Language string, with a WLOperatorID, an optional
 * company and audit fields. Only LastEdit of the two audit dates is nullable.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class JalvoTraDocumentTranslationDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public int? Company { get; set; }
        public int RecId { get; set; }
        public string Language { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
