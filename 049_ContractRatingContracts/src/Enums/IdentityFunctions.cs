/*
 * Function ids, each pinned to an explicit number and listed out of numeric order, so a member's
 * value cannot be inferred from its position.
 */
namespace ContractRating.Contracts.Enums
{
    public enum IdentityFunctions
    {
        //Structure
        jalvano_CrossWhiteLabels = 31,

        //Contracts
        Contracts_ShowOverdraftReports = 10175,
        Contracts_ShowServiceFees = 10710,
        Contracts_Rating_Start = 10174,
        Contracts_EconomicServiceCode_Get = 10172,
        Contracts_EconomicServiceCode_Edit = 10173,
        Contracts_DeleteOverdraftReports = 10702,

        Developer_Manage_Functionality = 10117,

        Contracts_Aggregated_Show = 10321
    }
}
