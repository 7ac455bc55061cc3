/*
 * Plain property bag in which every field except Id and Company is nullable, so those values may
 * be absent.
 */
namespace RecordingSystem.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public bool? HasNoAccess { get; set; }
    }
}
