/*
 * Holds one hotdesk phone for a company: its phone type ID, Mac string, placement and PhoneConfig
 * text, with a nullable Closed date and nullable audit fields.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class HotdeskPhoneDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public int PhoneTypeID { get; set; }
        public string Mac { get; set; }
        public string Placement { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public string PhoneConfig { get; set; }
    }
}
