/*
 * Holds a heading and two free text lines, as used by InvoiceTemplateDTO.Notes.
 */
namespace Economics.Contracts.DTOs
{
    public class NoteDTO
    {
        public string Heading { get; set; }
        public string TextLine1 { get; set; }
        public string TextLine2 { get; set; }
    }
}
