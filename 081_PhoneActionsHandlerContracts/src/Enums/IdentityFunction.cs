/*
 * Gives fixed numeric identifiers for the permission functions that cover getting, editing and
 * deleting phone automations, getting action logs and getting automation data history. Most of
 * these come in plain, _Other and _WL variants.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum IdentityFunction
    {
        PhoneActionsHandler_PhoneAutomation_Get = 10745,
        PhoneActionsHandler_PhoneAutomation_Get_Other = 10746,
        PhoneActionsHandler_PhoneAutomation_Get_Other_WL = 10747,
        PhoneActionsHandler_PhoneAutomation_Edit = 10748,
        PhoneActionsHandler_PhoneAutomation_Edit_Other = 10749,
        PhoneActionsHandler_PhoneAutomation_Edit_Other_WL = 10750,
        PhoneActionsHandler_PhoneAutomation_Delete_Other = 10751,
        PhoneActionsHandler_PhoneAutomation_Delete_Other_WL = 10752,
        /// <summary>
        /// The values skip 10753 and 10757, so the range is not contiguous.
        /// </summary>
        PhoneActionsHandler_ActionLogs_Get = 10754,
        PhoneActionsHandler_ActionLogs_Get_Other = 10755,
        PhoneActionsHandler_ActionLogs_Get_Other_WL = 10756,
        PhoneActionsHandler_PhoneAutomation_DataHistory_Get = 10758,
        PhoneActionsHandler_PhoneAutomation_DataHistory_Get_WL = 10759
    }
}
