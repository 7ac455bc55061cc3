namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// A stored mail document (template) in one language: sender, subject and HTML body.
    /// </summary>
    public class ERPDocumentDTO
    {
        public string EmailFrom { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
    }
}
