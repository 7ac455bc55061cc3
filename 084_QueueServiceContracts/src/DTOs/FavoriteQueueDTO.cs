/*
 * Records that an employee marked a queue as favourite, with a sort position and an optional
 * creation time.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class FavoriteQueueDTO
    {
        public int Id { get; set; }
        public int QueueId { get; set; }
        public int EmployeeId { get; set; }
        public int SortKey { get; set; }
        public DateTime? Created { get; set; }
    }
}
