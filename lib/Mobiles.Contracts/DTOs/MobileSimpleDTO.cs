using System;

namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A short form of a mobile subscription: its number, the employee it is assigned to, if any,
    /// and when it was closed, if it is.
    /// </summary>
    public class MobileSimpleDTO
    {
        public int Id { get; set; }
        public string MobileNumber { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
    }
}
