/*
 * Gives each service function an explicit numeric id; declaration order is not numeric order, and
 * 0 matches no member.
 */
namespace MobileScheduleService.Contracts.Enums
{
    public enum IdentityFunction
    {
        MobileScheduleService_Other_Companies = 10635,
        MobileScheduleService_Other_WLOperators = 10634,
        MobileScheduleService_Schedules_Get = 10637,
        MobileScheduleService_Schedules_Create = 10638,
        MobileScheduleService_Schedules_Update = 10639,
        MobileScheduleService_Schedules_Delete = 10640
    }
}
