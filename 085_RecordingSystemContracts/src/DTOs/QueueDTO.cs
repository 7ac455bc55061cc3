/*
 * Plain queue record; Extension is a decimal, not a string or an integer.
 */
namespace RecordingSystem.Contracts.DTOs
{
    public class QueueDTO
    {
        public int QueueId { get; set; }
        public int CompanyId { get; set; }
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public bool RecordIn { get; set; }
    }
}
