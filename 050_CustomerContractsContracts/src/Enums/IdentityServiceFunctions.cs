/*
 * Assigns explicit, non-sequential numeric ids to function names, so reordering the members
 * changes nothing, but changing a number changes which id is used; ipoffice_CrossWhiteLabels is
 * 31, far below the rest.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum IdentityServiceFunctions
    {
        ProductEdit = 10145,
        ContractCreate = 10154,
        ContractEdit = 10155,
        ContractDelete = 10160,
        Contracts_Contract_ShowContract = 10161,
        ipoffice_CrossWhiteLabels = 31,
        Contracts_Templates_Edit = 10179,
        Contracts_Migration_ShowLogs = 10147,
        Contracts_FinancingPartner_Edit = 10494,
        Contracts_CommunicationArea_Get = 10495,
        Contracts_CommunicationArea_Delete = 10698,
        Contracts_CommunicationArea_DeleteGlobal = 10701,
        Contracts_WhitelabelConfig = 10765,
        Contracts_CompanyConfigs = 10766
    }
}
