/*
 * Function IDs for getting, editing and deleting whitelabel and company quotas; each company
 * operation has an _Other variant. Values are explicit and not contiguous, since 11122 is skipped.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum IdentityFunction
    {
        SMSGateway_WhitelabelQuota_Get = 11119,
        SMSGateway_WhitelabelQuota_Edit = 11120,
        SMSGateway_WhitelabelQuota_Delete = 11121,
        SMSGateway_CompanyQuota_Get = 11123,
        SMSGateway_CompanyQuota_Get_Other = 11124,
        SMSGateway_CompanyQuota_Edit = 11125,
        SMSGateway_CompanyQuota_Edit_Other = 11126,
        SMSGateway_CompanyQuota_Delete = 11127,
        SMSGateway_CompanyQuota_Delete_Other = 11128
    }
}
