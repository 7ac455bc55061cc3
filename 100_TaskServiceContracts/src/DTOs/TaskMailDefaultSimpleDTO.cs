/*
 * Reduced mail template holding ids, subject and text, without DefaultHeadLine or audit fields.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskMailDefaultSimpleDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// From where this record is. 
        /// </summary>
        public int WLOperatorID { get; set; }

        public int DepartmentID { get; set; }
        public string MailSubject { get; set; }
        public string MailText { get; set; }

    }
    
}
