namespace PhoneActionAutomations.Models
{
    /// <summary>
    /// Data handed with the request to open the detail page; ids of zero open a new automation.
    /// </summary>
    public class OpenPhoneAutomationDetail
    {
        public int EmployeeId { get; set; }
        public int PhoneAutomationId { get; set; }
    }
}
