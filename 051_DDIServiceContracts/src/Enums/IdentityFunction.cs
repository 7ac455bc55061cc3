/*
 * Maps named functions to fixed integer ids; the values are explicit, so reordering members keeps
 * them.
 */
namespace DDIService.Contracts.Enums
{
    public enum IdentityFunction
    {
        DDIService_DDI_Get = 10265,
        DDIService_DDI_Create = 10266,
        DDIService_DDI_Update = 10267,
        DDISERVICE_DDI_DELETE = 10268,
        DDIService_DDI_OtherCompanies = 10269,
        Developer_SyncEvents = 10453,
        DDIService_DDI_History = 10466,
        DDIService_Whitelabel_Others = 10467,
        /// <summary>
        /// Lies outside the range of the other members but keeps its value because it is explicit.
        /// </summary>
        ipoffice_MoveDDIBetweenWLs = 10169
    }
}
