/*
 * Values follow declaration order, so reordering members changes their numbers.
 */
namespace MobileScheduleService.Contracts.Enums
{
    public enum SMSGatewayAccess
    {
        None,       //0
        Self,       //1
        Selected,   //2
        All         //3
    }
}
