/*
 * Holds a mail subject and mail text for a department, identified by ID and DepartmentID.
 */
namespace ErpService.Contracts.DTO
{
    public class StandardTextDTO
    {
        public int ID { get; set; }
        public int DepartmentID { get; set; }
        public string MailSubject { get; set; }
        public string MailText { get; set; }
    }
}
