using System;

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// A named appointment status of one white-label operator.
    /// </summary>
    public class AppointmentStatusDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
