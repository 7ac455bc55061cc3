/*
 * Company id with a nullable EmployeeRecording, so null stays distinct from false.
 */
namespace RecordingSystem.Contracts.DTOs
{
    public class CompanyPBXDTO
    {
        public int CompanyId { get; set; }
        public bool? EmployeeRecording { get; set; }
    }
}
