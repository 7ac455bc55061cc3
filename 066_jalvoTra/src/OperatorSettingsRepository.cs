using System.Data;

namespace jalvoTra
{
    /// <summary>
    /// Reads a whitelabel operator's defaults from the WLOperators table.
    /// </summary>
    internal class OperatorSettingsRepository : IOperatorSettingsRepository
    {
        /// <summary>
        /// Null when the operator does not exist; a NULL flag counts as false.
        /// </summary>
        public WlOperator GetIdentityMessageOperatorDefaults(int WlOperatorID)
        {
            DataTable table = MDIMain.GetDataTable("SELECT ID, IdentityEmail, IdentitySms " +
                "FROM WLOperators WITH (NOLOCK) WHERE ID = @wloperatorid",
                "@wloperatorid", WlOperatorID);
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new WlOperator
            {
                ID = row.Field<int>("ID"),
                IdentityEmail = row.Field<bool?>("IdentityEmail") == true,
                IdentitySms = row.Field<bool?>("IdentitySms") == true
            };
        }
    }
}
