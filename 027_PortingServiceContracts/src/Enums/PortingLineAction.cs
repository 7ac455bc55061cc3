/*
 * Porting line actions numbered from 1; the default value 0 has no name.
 */
namespace PortingService.Contracts.Enums
{
    public enum PortingLineAction
    {
        AwaitingAction = 1,
        CreateAndPort = 2,
        ReschedulePorting = 3,
        ChangePorting = 4,
        CancelPorting = 5
    }
}
