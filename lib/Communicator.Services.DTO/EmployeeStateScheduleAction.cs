namespace Communicator.Services.DTO
{
    /// <summary>
    /// A phone action on one extension, run when the schedule begins (BeginAction true) or ends.
    /// </summary>
    public class EmployeeStateScheduleAction
    {
        public bool BeginAction { get; set; }

        public string Extension { get; set; }

        public int PhoneActionID { get; set; }
    }
}
