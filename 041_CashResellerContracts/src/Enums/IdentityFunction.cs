/*
 * Names functions by fixed integer ids: one entry at 31 and nine Reseller_Manage entries numbered
 * in sequence from 10185 to 10193. No member is zero, so the default value matches no name.
 */
namespace CashReseller.Contracts.Enums
{
    public enum IdentityFunction
    {
        jalvano_CrossWhiteLabels = 31,

        Reseller_Manage_Functionality = 10185,
        Reseller_Manage_UploadCSV = 10186,
        Reseller_Manage_ClearData = 10187,
        Reseller_Manage_GetRows = 10188,
        Reseller_Manage_GetMobiles = 10189,
        Reseller_Manage_EditMobiles = 10190,
        Reseller_Manage_ReNormalize = 10191,
        Reseller_Manage_EditImported = 10192,
        Reseller_Manage_InvoiceCompany = 10193

    }
}
