/*
 * Data carrier for a single porting line: numbers, SIM and operator details, status fields and
 * audit fields, tied to its porting through PortingID.
 */
using System;
namespace PortingService.Contracts.DTOs
{
    public class PortingLineDTO
    {
        public int ID { get; set; }
        /// <summary>
        /// Non-nullable, so a line built without it carries 0.
        /// </summary>
        public int PortingID { get; set; }
        public int? CountryCodeID { get; set; }
        public string Number { get; set; }
        public string FromNumber { get; set; }
        public string ToNumber { get; set; }
        public string Username { get; set; }
        public string ICC { get; set; }
        public string Operator { get; set; }
        public string NewICC { get; set; }
        public int? OperatorID { get; set; }
        public string ExternalCustomerNumber { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when never set.
        /// </summary>
        public bool IsAuthorizationSent { get; set; }
        public string Comment { get; set; }
        public int? PortingStrategy { get; set; }
        public int? OCHPortingID { get; set; }
        /// <summary>
        /// Held as a nullable int rather than an enum type, so any integer, or null, can be stored
        /// here.
        /// </summary>
        public int? PortingStatusID { get; set; }
        public int? PortingLineActionID { get; set; }
        public DateTime? PortingStarted { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public int? NetworkOperatorID { get; set; }
        /// <summary>
        /// Nullable, unlike PortingID, so a line may have no order.
        /// </summary>
        public int? OrderID { get; set; }
    }
}
