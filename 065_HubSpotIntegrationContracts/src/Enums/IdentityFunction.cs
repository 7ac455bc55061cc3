/*
 * Permission identifiers for the integration's functions, with fixed numbers from 10646 through
 * 10656.
 */
namespace HubSpotIntegration.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// Values are explicit and consecutive, and each _Other entry is one above its base entry.
        /// </summary>
        HubSpotIntegration_Contacts_Get = 10646,
        HubSpotIntegration_Contacts_Get_Other = 10647,
        /// <summary>
        /// The Whitelabel functions have no _Other variant.
        /// </summary>
        HubSpotIntegration_Whitelabel_Get = 10648,
        HubSpotIntegration_Whitelabel_Edit = 10649,
        HubSpotIntegration_Whitelabel_Delete = 10650,
        HubSpotIntegration_Company_Invite = 10651,
        HubSpotIntegration_Company_Invite_Other = 10652,

        HubSpotIntegration_Logs_View = 10653,
        HubSpotIntegration_Logs_View_Other = 10654,

        HubSpotIntegration_Company_Import = 10655,
        HubSpotIntegration_Company_Import_Other = 10656,
    }
}
