namespace PhoneActionAutomations.Models
{
    /// <summary>
    /// One number (SIP extension or mobile) belonging to an employee, offered as an extension
    /// choice.
    /// </summary>
    public class EmployeeExtension
    {
        public int EmployeeId { get; set; }
        public decimal Number { get; set; }
    }
}
