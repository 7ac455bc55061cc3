/*
 * Carries a named system record with an icon as raw bytes and a sender email.
 */
namespace TaskService.Contracts.DTOs
{
    public class WLSystemDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public byte[] Icon { get; set; }
        public string TaskSenderEmail { get; set; }
    }
}
