/*
 * Holds the settings for one mail forward: account username and password, host and protocol, the
 * employee and task group IDs, two last-email numbers, connection and handling flags, audit fields
 * and a list of rules. The constructor creates an empty Rules list, so rules can be added to a new
 * instance without a null check.
 */
using System;
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class EmailForwardDTO
    {
        public EmailForwardDTO()
        {
            // Only this constructor creates the list. The public setter can still replace it,
            // including with null.
            this.Rules = new List<EmailForward_RuleDTO>();
        }

        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int EmployeeID { get; set; }
        public int TaskGroupID { get; set; }
        public int LastEmailNo { get; set; }
        public string Protocol { get; set; }

        public string Host { get; set; }
        public bool NotSecure { get; set; }
        public bool SkipSslValidation { get; set; }
        public bool ConvertToUtf8 { get; set; }
        public int AutoReplyDocumentID { get; set; }
        public bool IsActive { get; set; }
        public int _LoginID { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public Nullable<DateTime> Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public bool DeleteHandledMessages { get; set; }
        public int SpamLastEmailNo { get; set; }

        public List<EmailForward_RuleDTO> Rules { get; set; }
    }
}
