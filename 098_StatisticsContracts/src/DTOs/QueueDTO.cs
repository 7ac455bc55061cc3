/*
 * Describes a company's queue. Extension is a decimal, and ServiceLevel is null when unset.
 */
namespace Statistics.Contracts.DTOs
{
    public class QueueDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public string ShowName { get; set; }
        public int? ServiceLevel { get; set; }
    }
}
