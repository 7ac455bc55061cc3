/*
 * Loads per-operator product flags from the database. Each public async wrapper starts a private
 * synchronous query on a background task. Every query skips obsolete products and filters by the
 * operator id, passed as the @operatorid parameter, then walks the returned DataTable rows. Two
 * queries yield id/flag pairs. The decimal-quantity query yields only the ids whose flag is set,
 * so being in its set stands for the flag.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace jalvano
{
    class DataRetrival
    {
        /// <summary>
        /// Returns a task right away; awaiting it yields the pairs, and any exception thrown by the
        /// query surfaces through the task.
        /// </summary>
        internal Task<List<KeyValuePair<int, bool>>> GetListOfProductIdsWithFlagAsync(int operatorid, string flagcolumnname)
        {
            Task<List<KeyValuePair<int, bool>>> returntask = Task.Factory.StartNew(() => GetListOfProductIdsWithFlag(operatorid, flagcolumnname));
            return returntask;
        }

        /// <summary>
        /// Reads the named flag column from the product's group, so every product in one group gets
        /// the same flag value.
        /// </summary>
        private List<KeyValuePair<int, bool>> GetListOfProductIdsWithFlag(int operatorid, string flagcolumnname)
        {
            List<KeyValuePair<int, bool>> returnlist = new List<KeyValuePair<int, bool>>();
            // A column name cannot be a SQL parameter, so it is wrapped in brackets with each
            // closing bracket doubled: "Edit]Price" becomes "[Edit]]Price]", and null becomes
            // "[]".
            string quotedcolumnname = "[" + (flagcolumnname ?? string.Empty).Replace("]", "]]") + "]";
            string sqlproductgroup = " SELECT Products.Id, Productgroups." + quotedcolumnname + " FROM Productgroups WITH (nolock)" +
               " INNER JOIN Products WITH (nolock) ON Products.ProductGroupId = Productgroups.Id WHERE (Products.Obsolete IS NULL OR Products.Obsolete = 0)" +
               " AND Products.WLOperatorId = @operatorid";

            DataTable dt = MDIMain.GetDataTable(sqlproductgroup, new object[] { "@operatorid", operatorid });
            foreach (var row in dt.AsEnumerable())
            {
                int id = row.Field<int>("ID");
                // Looks the flag up by the unquoted name, since that is the column name the result
                // set carries.
                bool flag = Helper.GetBool(row, flagcolumnname);

                KeyValuePair<int, bool> rowtoadd = new KeyValuePair<int, bool>(id, flag);
                returnlist.Add(rowtoadd);
            }

            return returnlist;
        }

        internal Task<List<KeyValuePair<int, bool>>> GetListOfStockItemProductIdWithCreateFinancialFlagAsync(int operatorid)
        {
            Task<List<KeyValuePair<int, bool>>> returntask = Task.Factory.StartNew(() => GetListOfStockItemProductIdWithCreateFinancialFlag(operatorid));
            return returntask;
        }

        private List<KeyValuePair<int, bool>> GetListOfStockItemProductIdWithCreateFinancialFlag(int operatorid)
        {
            List<KeyValuePair<int, bool>> returnlist = new List<KeyValuePair<int, bool>>();
            // Only stock items are returned, and each pair's value comes from the product's own
            // CreateFinancials column rather than from a group-level flag.
            string sqlproduct = @"SELECT Products.Id, Products.CreateFinancials 
                                FROM Products WITH (nolock)
                                WHERE (Products.Obsolete IS NULL OR Products.Obsolete = 0) 
                                AND (Products.isStockItem = 1)
                                AND Products.WLOperatorId = @operatorid";

            DataTable dt = MDIMain.GetDataTable(sqlproduct, new object[] { "@operatorid", operatorid });
            foreach (var row in dt.AsEnumerable())
            {
                int id = row.Field<int>("ID");
                bool flag = Helper.GetBool(row, "CreateFinancials");

                KeyValuePair<int, bool> rowtoadd = new KeyValuePair<int, bool>(id, flag);
                returnlist.Add(rowtoadd);
            }

            return returnlist;
        }

        internal Task<HashSet<int>> GetListOfProductsThatAllowDecimalsAsync(int operatorid)
        {
            Task<HashSet<int>> returntask = Task.Factory.StartNew(() => GetListOfProductsThatAllowDecimals(operatorid));
            return returntask;
        }

        private HashSet<int> GetListOfProductsThatAllowDecimals(int operatorid)
        {
            HashSet<int> returnlistOfIDs = new HashSet<int>();
            // The WHERE clause keeps only rows with allowQuantityDecimal = 1, so the selected flag
            // column never needs to be read below.
            string sqlproduct = @"SELECT Products.Id, Products.allowQuantityDecimal 
                                FROM Products WITH (nolock)
                                WHERE (Products.Obsolete IS NULL OR Products.Obsolete = 0) 
                                AND (Products.allowQuantityDecimal = 1)
                                AND Products.WLOperatorId = @operatorid";

            DataTable dt = MDIMain.GetDataTable(sqlproduct, new object[] { "@operatorid", operatorid });
            foreach (var row in dt.AsEnumerable())
            {
                int id = row.Field<int>("ID");

                returnlistOfIDs.Add(id);
            }

            return returnlistOfIDs;
        }
    }
}
