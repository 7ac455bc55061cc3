/*
 * Runs from Open at one to Closed at four; zero matches no member.
 */
namespace ErpService.Contracts.Enums
{
    public enum TaskStatus
    {
        Open = 1,
        AwaitingAnswer,
        Started,
        Closed
    }
}
