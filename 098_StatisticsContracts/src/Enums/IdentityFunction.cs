/*
 * Gives each member a fixed, explicit, non-contiguous number. No member is 0, so
 * default(IdentityFunction) matches no name, and a new member needs its own value.
 */
namespace Statistics.Contracts.Enums
{
    public enum IdentityFunction
    {
        ipoffice_CrossWhiteLabels = 31,

        Statistics_Manage_ShowNumber = 10184,

        statistics_ViewOtherCompanies = 10243,
        statistics_ViewCrossWhiteLabels = 10244,

        Contracts_Migration_ShowLogs = 10147,

        Statistics_TeleStatistics = 10572,

        /// <summary>
        /// In each _Get and _Get_Other pair here, the _Other value is one higher.
        /// </summary>
        Statistics_CompanyCalls_Get = 10691,
        Statistics_CompanyCalls_Get_Other = 10692,

        Statistics_MobileUsage_Get = 10704,
        Statistics_MobileUsage_Get_Other = 10705,

        Statistics_CallHistory_IncomingCall_Get = 10707,
        Statistics_CallHistory_IncomingCall_Get_Other = 10708,

        Statistics_QueueCallbacks_Get = 10712,

    }
}
