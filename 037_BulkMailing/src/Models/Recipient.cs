/*
 * Holds one campaign recipient as the receivers screen edits it: an optional stored ID, the
 * campaign, contact and company details, the address, a selection flag, the send status and the
 * sent time.
 */
using BulkMailing.DTO;
using ErpService.Contracts.DTO;
using System;

namespace BulkMailing.Models
{
    public class Recipient
    {
        public int? ID { get; set; }

        public int BulkCampaignID { get; set; }

        public string Name { get; set; }

        public int? CompanyID { get; set; }

        public int? EmployeeID { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        public bool? Selected { get; set; }

        public string Status { get; set; }

        public DateTime? SentTime { get; set; }

    }
}
