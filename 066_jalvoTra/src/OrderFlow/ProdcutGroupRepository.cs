/*
 * Reads the logged-in operator's product groups from the database on every access of
 * `ProductGroups`, building one `ProductGroup` per row with nothing cached between calls.
 */
using System.Data;
using System.Collections.Generic;

namespace jalvoTra.OrderFlow
{
    public class ProdcutGroupRepository
    {

        public static List<ProductGroup> ProductGroups
        { 
            get
            {
                var dt = MDIMain.GetDataTable("SELECT * FROM ProductGroups WITH (NOLOCK) WHERE WlOperatorId = " + Helper.loginResult.System.WLOperatorId);
                var productGroups = new List<ProductGroup>();
                foreach (DataRow row in dt.Rows)
                {
                    productGroups.Add(new ProductGroup { Id = (int)row["Id"], Name = row["Name"].ToString() });
                }
                return productGroups;
            }
        }

    }
}
