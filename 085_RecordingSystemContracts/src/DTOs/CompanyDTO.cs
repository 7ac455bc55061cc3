/*
 * Plain property bag for a company; it carries the same recording fields as CompanyRecordingDTO,
 * plus WLOperatorId and Name.
 */
namespace RecordingSystem.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string RecordingPassword { get; set; }
        public bool EmployeeRecording { get; set; }
        public int RecordingLifetimeId { get; set; }
        public int TouchRecordingPolicyId { get; set; }
    }
}
