/*
 * Counts up from Urgent at one to Eventually at five.
 */
namespace ErpService.Contracts.Enums
{
    public enum TaskPriority
    {
        Urgent = 1,
        High,
        Normal,
        Soon,
        Eventually
    }
}
