/*
 * Carries a mail template record with headline, subject and text, plus nullable audit fields.
 * TaskMailDefaultSimpleDTO drops the headline and audit fields.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskMailDefaultDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// From where this record is. 
        /// </summary>
        public int WLOperatorID { get; set; }
       
        public int DepartmentID { get; set; }
        public string DefaultHeadLine { get; set; }
        public string MailSubject { get; set; }
        public string MailText { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
    
}
