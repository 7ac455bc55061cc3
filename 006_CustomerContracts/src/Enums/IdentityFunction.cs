/*
 * Lists the permission functions of the contracts module, and pins each one to a fixed number.
 */
namespace CustomerContracts.Enums
{
    /// <summary>
    /// The values are set explicitly and are not in sequence, so members can be moved or added
    /// without shifting any number. Casting a member to int yields its listed value; for example,
    /// Contracts_Product_Edit gives 10145.
    /// </summary>
    public enum IdentityFunction
    {
        Contracts_EconomicServiceCode_Edit = 10173,
        Contracts_EconomicServiceCode_Get = 10172,
        Contracts_Mobile_EditBulkIncluded = 10181,
        Contracts_Migration_ShowLogs = 10147,
        Contracts_Product_Edit = 10145,
        Contracts_Templates_Edit = 10179,
        Contracts_Rating_Start = 10174,
        Contracts_ShowOverdraftReports = 10175,
        Contracts_Aggregated_Show = 10321,
        Contracts_Contract_Create = 10154,
        Contracts_Contract_Edit = 10155,
        Contracts_Contract_Remove = 10160,
        Contracts_Contract_ShowContract = 10161,
        Contracts_CommunicationArea_Get = 10495,
        Contracts_FinancingPartner_Edit = 10494,
        Contracts_Admin_EditLockedAreas = 10591
    }
}
