/*
 * Holds the settings of one bulk email campaign as plain settable properties: identity, name,
 * subject, sender, body, task-group options, creation time and the TestCompany value.
 */
using System;

namespace BulkMailing.DTO
{
    public class BulkEmailCampaign
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string EmailSubject { get; set; }

        public string EmailFrom { get; set; }

        public string EmailBody { get; set; }

        public bool CreateTask { get; set; }

        public int TaskGroupID { get; set; }

        public DateTime Created { get; set; }

        public int TestCompany { get; set; }
    }
}
