namespace Communicator.Services.DTO
{
    /// <summary>
    /// Shares a message template with an employee.
    /// </summary>
    public class TemplateEmployee
    {
        public int TemplateID { get; set; }

        public int EmployeeID { get; set; }
    }
}
