namespace RecordingSystem.Contracts.DTOs
{
    /// <summary>
    /// A data transfer object for recording specific properties of a company
    /// </summary>
    public class CompanyRecordingDTO
    {
        /// <summary>
        /// Carries only recording-specific company settings, without name or operator, so these can
        /// travel apart from the full company record.
        /// </summary>
        public int CompanyId { get; set; }
        public string RecordingPassword { get; set; }
        public bool EmployeeRecording { get; set; }
        public int RecordingLifetimeId { get; set; }
        /// <summary>
        /// Held as an id, like RecordingLifetimeId, rather than as an enum value.
        /// </summary>
        public int TouchRecordingPolicyId { get; set; }
    }
}
