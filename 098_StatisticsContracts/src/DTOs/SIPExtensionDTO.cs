/*
 * Describes a company's SIP extension, with a decimal Extension, an optional EmployeeID and a
 * Closed time that stays null when unset.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Closed { get; set; }
    }
}
