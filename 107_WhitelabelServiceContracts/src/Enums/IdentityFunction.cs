/*
 * Named permission identifiers with explicit numeric values, mostly Get, Edit and Delete per
 * resource, with _Other variants for website configs and invoice settings.
 */
namespace WhitelabelService.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// Values are fixed, not sequential: 10426 and 10433 to 10435 have no member, and
        /// default(IdentityFunction), 0, matches none.
        /// </summary>
        WhitelabelService_WLSoftware_Get = 10423,
        WhitelabelService_WLSoftware_Edit = 10424,
        WhitelabelService_WLSoftware_Delete = 10425,
        WhitelabelService_WLWebsiteConfig_Get = 10427,
        WhitelabelService_WLWebsiteConfig_Get_Other = 10428,
        WhitelabelService_WLWebsiteConfig_Edit = 10429,
        WhitelabelService_WLWebsiteConfig_Edit_Other = 10430,
        WhitelabelService_WLWebsiteConfig_Delete = 10431,
        WhitelabelService_WLWebsiteConfig_Delete_Other = 10432,
        WhitelabelService_WLOperators_Get = 10436,
        WhitelabelService_WLOperators_Edit = 10437,
        WhitelabelService_WLOperators_Delete = 10438,
        WhitelabelService_CrossWhitelabel_ReadAccess = 10660,
        WhitelabelService_WLInvoiceSetting_Get = 10688,
        WhitelabelService_WLInvoiceSetting_Get_Other = 10689,
    }
}
