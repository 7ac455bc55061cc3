/*
 * Permission ids with explicit, non-contiguous values, so the numbers stay fixed if members are
 * reordered but cannot be treated as one range.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum IdentityFunction
    {
        TeamsPresence_Manage_Functionality = 10245,
        /// <summary>
        /// Several members come in pairs, a base name and an Other variant, each with its own id.
        /// </summary>
        TeamsPresence_Employees_Get = 10246,
        TeamsPresence_Employees_Get_Other = 10247,
        TeamsPresence_GenerateUrl = 10248,
        TeamsPresence_PresenceLog_Show = 10249,
        TeamsPresence_PresenceLog_Show_Other = 10250,
        TeamsPresence_Tenant_Show = 10331,
        TeamsPresence_Tenant_ShowOther = 10332,
        TeamsPresence_Tenant_Remove = 10333,
        TeamsPresence_Tenant_RemoveOther = 10334,
        TeamsPresence_CompanyConfiguration_Edit = 10510,
        TeamsPresence_CompanyConfiguration_Get = 10511,
    }
}
