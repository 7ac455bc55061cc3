/*
 * Collects the data that task generation needs for one order type, read for the logged-in
 * operator. All the work happens in the constructor. It loads the product group tasks, excluding
 * step 999, unless a table is passed in. It then reads ForceOrderFlow from the order type row and
 * checks whether the order lines contain the suppress product group. Next it filters the tasks to
 * this order type, falling back to tasks with no order type, and narrows them to the suppress
 * group or no group when that flag is set. Finally it loads the operator's product groups and
 * products.
 */
using jalvoTra;
using System;
using System.Data;
using System.Linq;

namespace jalvano.OrderTasksGenerators
{
    /// <summary>
    /// Represents order task generation parameters
    /// </summary>
    public class OrderTasksParameters
    {
        /// <summary>
        /// Represents product group tasks
        /// </summary>
        public DataTable ProductGroupTasks { get; private set; }

        /// <summary>
        /// Represents product groups
        /// </summary>
        public DataTable ProductGroups { get; private set; }

        /// <summary>
        /// Represents products
        /// </summary>
        public DataTable Products { get; private set; }

        /// <summary>
        /// סימון על הזמנת המכירה פרט קבוצת מוצר אופסטרט
        /// </summary>
        public bool IsSuppressOtherProductGroups { get; private set; }

        /// <summary>
        /// סימון שנכון לבצע ב"מכירות ושת"פ" ג"ת 
        /// </summary>
        public bool ForceOrderFlow { get; private set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dtOrderLines"></param>
        /// <param name="orderTypeId"></param>
        /// <param name="dtProductGroupTasks"></param>
        public OrderTasksParameters(DataTable dtOrderLines, int orderTypeId, DataTable dtProductGroupTasks = null)
        {
            // Scopes each direct query in the constructor. The order type lookup uses
            // Helper.WLOperatorID instead.
            int operatorId = Helper.loginResult.System.WLOperatorId;
            int suppresOtherProductGroupsID = Helper.SuppressOtherProductGroupsID;

            if (dtProductGroupTasks == null)
            {
                string query = $"select * from ProductGroupTasks with (nolock) where step != 999 and WLOperatorId = {operatorId} ";
                dtProductGroupTasks = MDIMain.GetDataTable(query);
            }

            DataRow row = GetOrderType(orderTypeId);
            // A missing order type row or a null column both give false.
            ForceOrderFlow = row?.Field<bool?>("ForceOrderFlow")??false;
            
            IsSuppressOtherProductGroups = HasSuppressOtherProductGroups(dtOrderLines, suppresOtherProductGroupsID);

            // Example: suppress group 42 gives " AND  (ProductGroupID IS NULL or  ProductGroupID =
            // 42)  ", which keeps only tasks with no group or in group 42.
            string suppressFilter = IsSuppressOtherProductGroups
                ? " AND " + GetSuppressFilter(suppresOtherProductGroupsID)
                : string.Empty;

            ProductGroupTasks = GetProductGroupTasks(dtProductGroupTasks, orderTypeId, suppressFilter);
            ProductGroupTasks.TableName = "ProductGroupTasks";

            ProductGroups = MDIMain.GetDataTable("select * from ProductGroups with (nolock) Where WLOperatorId = " + operatorId);
            Products = MDIMain.GetDataTable("select * from Products with (nolock) Where WLOperatorId = " + operatorId);
        }

        /// <summary>
        /// Reads from the cached ordertypes table and returns the first row with the matching ID,
        /// or null.
        /// </summary>
        private DataRow GetOrderType(int? id)
        {
            if (!id.HasValue)
            {
                return null;
            }

            return MDIMain.GetCachedDataTable("ordertypes", "select * from OrderTypes with (nolock) WHERE WLOperatorID = @wlo",
                new object[] { "@wlo", Helper.WLOperatorID }).AsEnumerable()
                .Where(x => x.Field<int>("ID") == id).FirstOrDefault();
           
        }

        private string GetSuppressFilter(int suppressOtherProductGroupId)
        {
            return $" (ProductGroupID IS NULL or  ProductGroupID = {suppressOtherProductGroupId})  ";
        }

        /// <summary>
        /// Steps specific to the order type come first. If there are none, steps with no order type
        /// are used. If that also matches nothing, an empty table with the same columns is returned.
        /// </summary>
        private DataTable GetProductGroupTasks(DataTable dtProductGroupTasks, int orderTypeId, string suppressFilter)
        {
            // Example: order type 3 with no suppress filter gives " OrderTypeId = 3".
            string filter = " OrderTypeId = " + orderTypeId.ToString() + suppressFilter;
            var drs = dtProductGroupTasks.Select(filter);
            if (drs.Count() > 0)
            {
                return drs.CopyToDataTable();
            }
            else
            {
                filter = " OrderTypeId is null " + suppressFilter;
                drs = dtProductGroupTasks.Select(filter);
                // Clone copies only the columns, so callers still get the expected schema with no
                // rows.
                return drs.Length > 0 ? drs.CopyToDataTable() : dtProductGroupTasks.Clone();
            }
        }

        /// <summary>
        /// A group ID of -1 or missing order lines means no suppression. Lines that carry
        /// ProductGroupID are checked directly. Otherwise the product IDs are resolved to groups
        /// through the Products table.
        /// </summary>
        private bool HasSuppressOtherProductGroups(DataTable dtOrderLines, int productGroupId)
        {
            if (dtOrderLines == null || productGroupId == -1)
            {
                return false;
            }

            if (dtOrderLines.Columns.Contains("ProductGroupID")) //case SalesMobile
            {
                return dtOrderLines.Select("ProductGroupID = " + productGroupId).Count() > 0;
            }

            int[] productIDs = dtOrderLines.Rows.Cast<DataRow>().Select(row => row.Field<int>("ProductID")).ToArray();

            string filter = string.Empty;
            // Example: products 4 and 9 give " where Id in (  4,9) ". With no lines the filter
            // stays empty, so the query checks every row of Products.
            if (productIDs.Count() > 0)
            {
                filter = " where Id in (  " + string.Join(",", productIDs) + ") ";
            }

            string query = $@"select Y.* from( select ProductGroupID  from Products with(nolock) {filter} )Y where Y.ProductGroupID= {productGroupId}";
            return MDIMain.GetDataTable(query).Rows.Count > 0;
        }
    }
}
