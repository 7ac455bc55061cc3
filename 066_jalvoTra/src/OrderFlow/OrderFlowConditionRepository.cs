/*
 * Base class for order flow condition storage. It holds a working copy of the rows for one product
 * group task and turns a list of checked product groups into row deletions and additions on that
 * copy. Subclasses supply the full table, from the database or a local file, and persist the
 * working copy. The task constructor must be used before `SelectedProductGroupIds` or `Save`,
 * because the parameterless one leaves the working copy null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra.OrderFlow
{
    public abstract class OrderFlowConditionRepository
    {
        /// <summary>
        /// Working copy filtered to `_productGroupTaskId`; it is a separate table, not a view of
        /// the subclass's full table.
        /// </summary>
        protected DataTable _dtOrderFlowConditions = null;
        protected int _productGroupTaskId = 0;
        #region Constructors
        public OrderFlowConditionRepository(int productGroupTaskId)
        {
            _productGroupTaskId = productGroupTaskId;
            // Calls the subclass's override while the subclass constructor body has not yet run;
            // only field initializers are in place.
            _dtOrderFlowConditions = GetOrderFlowConditions(productGroupTaskId);
        }

        public OrderFlowConditionRepository()
        {

        }
        #endregion
        #region Properties


        /// <summary>
        /// Lists the ProductGroupId of every row in the working copy, in row order.
        /// </summary>
        protected internal List<int> SelectedProductGroupIds
        {
            get
            {

                // Get the selected product group ids
               return _dtOrderFlowConditions.Rows.Cast<DataRow>().Select(p => p.Field<int>("ProductGroupId")).ToList();

            }
        }

        #endregion

        #region Public
        public abstract DataTable GetOrderFlowConditions(int productGroupTaskId);

        public abstract bool SaveChanges(List<ProductGroup> productGroups);


        #endregion

        #region Protected
        /// <summary>
        /// Returns true when any row was deleted or added, and false when the checked list matches
        /// the working copy. Example: rows for groups 1 and 2 with groups 2 and 3 checked delete
        /// the row for 1, add one for 3 and return true.
        /// </summary>
        protected bool Save(List<ProductGroup> productGroups)
        {
            bool hasChanged = false;
            // Delete those not selected (unchecked) product group.
            foreach (var productGroupId in this.SelectedProductGroupIds)
            {
                if (!productGroups.Where(p => p.Id == productGroupId).Any())
                {
                    // not found delete the product group task
                    _dtOrderFlowConditions.Select($"ProductGroupId = {productGroupId}")[0].Delete();

                    hasChanged = true;
                }
            }

            // Save or Update the current selected product group
            foreach (var productGroup in productGroups)
            {
                // `DataTable.Select` skips rows already marked Deleted, so a group unchecked above
                // and present in the list again gets a new row.
                var row = _dtOrderFlowConditions.Select($"ProductGroupId = {productGroup.Id}").FirstOrDefault(); ;
                if (row == null)
                {
                    // Found new product task
                    row = _dtOrderFlowConditions.NewRow();
                    _dtOrderFlowConditions.Rows.Add(row);
                    row["ProductGroupTaskId"] = _productGroupTaskId;
                    row["ProductGroupId"] = productGroup.Id;
                    row["ProductGroupName"] = productGroup.Name;
                    // The new row's ID is left unset here. The local repository numbers it before
                    // saving.
                    hasChanged = true;
                }
            }
            return hasChanged;
        }

        protected DataTable GetOrderFlowConditions(DataTable dataSource,int productGroupTaskId)
        {
            // The filter string is built from the integer id; a table without matches gives an
            // empty array.
            var orderFlowConditionRows = dataSource.Select("ProductGroupTaskId = " + productGroupTaskId);

            if (orderFlowConditionRows != null && orderFlowConditionRows.Count() > 0)
            {
                var filteredOrderFlowsConditions = orderFlowConditionRows.CopyToDataTable();
                // The copy keeps the source's table name so it is stored and found under the same
                // name as the full table.
                filteredOrderFlowsConditions.TableName = dataSource.TableName;

                return filteredOrderFlowsConditions;
            }
            // With no rows for the task, an empty table with the same columns is returned, so
            // `Save` can still add rows to it.
            return dataSource.Clone();
            
        }
        #endregion
    }
}
