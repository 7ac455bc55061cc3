/*
 * Names queue ring strategies with fixed values 0 to 6. The member names are all lowercase.
 */
namespace QueueService.Contracts.Enums
{
    public enum QueueStrategy
    {
        ringall = 0,
        rrmemory = 1,
        random = 2,
        leastrecent = 3,
        fewestcalls = 4,
        linear = 5,
        rrordered = 6
    }
}
