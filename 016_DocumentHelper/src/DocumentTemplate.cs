namespace DocumentHelper
{
    /// <summary>
    /// A template file of a document: its name, the ERP document it belongs to and its content.
    /// </summary>
    public class DocumentTemplate
    {
        public string Filename { get; set; }

        public int DocumentId { get; set; }

        public byte[] Data { get; set; }
    }
}
