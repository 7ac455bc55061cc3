namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// A bulk email campaign of one white-label operator: its name, the mail to send, and whether
    /// a task is created in TaskGroupID for each recipient.
    /// </summary>
    public class BulkEmailCampaignDTO
    {
        public int ID { get; set; }
        public int WhiteLabelOperatorID { get; set; }
        public string Name { get; set; }
        public string EmailSubject { get; set; }
        public string EmailFrom { get; set; }
        public string EmailBody { get; set; }
        public bool CreateTask { get; set; }
        public int TaskGroupID { get; set; }
    }
}
