/*
 * Task update kinds plus numbered task status and priority values; OrderTaskUpdateType alone uses
 * implicit values from 0.
 */
namespace jalvano
{
    public enum OrderTaskUpdateType
    {
        StartTime,
        EndTime,
        ActionDate
    }

    public enum EnumOrderTaskStatus
    {
        Created = 1,
        Waiting = 2,
        Started = 3,
        Closed = 4
    }

    enum TaskPriorityState
    {
        Urgent = 1,
        High = 2,
        Normal = 3,
        Soon = 4,
        Eventually = 5
    }
}
