using System;

namespace jalvoTra
{
    /// <summary>
    /// Lookups the offer screens need besides the current company.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// The company of the signed-in whitelabel operator (WLOperators.CompanyID), whose employees
        /// sign the offers; 0 when the operator has none.
        /// </summary>
        public static int GetWhitelabelCompanyId()
        {
            var table = MDIMain.GetCachedDataTable("WhitelabelCompanyId", "SELECT CompanyID FROM WLOperators WITH (NOLOCK) WHERE ID = @wloperatorid",
                "@wloperatorid", loginResult.System.WLOperatorId);
            if (table == null || table.Rows.Count == 0 || table.Rows[0].IsNull(0)) return 0;
            return Convert.ToInt32(table.Rows[0][0]);
        }
    }
}
