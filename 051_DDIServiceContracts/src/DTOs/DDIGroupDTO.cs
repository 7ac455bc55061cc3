/*
 * Pairs a group name with an integer count.
 */
namespace DDIService.Contracts.DTOs
{
    public class DDIGroupDTO
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
