/*
 * Carries the extension number and priority used when adding a member to a queue.
 */
namespace QueueService.Contracts.DTOs
{
    public class AddQueueMemberDTO
    {
        public int Extension { get; set; }
        public int Priority { get; set; }
    }
}
