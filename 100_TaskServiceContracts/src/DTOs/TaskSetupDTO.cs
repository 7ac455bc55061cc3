/*
 * Carries settings tied to an EmployeeId. Its nullable bools have three states (true, false or
 * unset), whereas AutoCloseOnSave is always true or false.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskSetupDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int? TaskGroupId { get; set; }
        public bool? NoTaskEmail { get; set; }
        public string SenderForTask { get; set; }
        public bool AutoCloseOnSave { get; set; }
        public bool? GroupEmployee { get; set; }
    }

}
