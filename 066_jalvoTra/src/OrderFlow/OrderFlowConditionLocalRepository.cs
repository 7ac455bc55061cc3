/*
 * Keeps order flow conditions in a local XML file named after `DefaultFileName` instead of the
 * database. It reads the OrderFlowConditions table from that file and falls back to the database
 * rows when the file has no such table. Saving merges the task's edited working copy into a copy
 * of the full table, numbers the new rows and writes the whole table back to the file. It then
 * reloads the working copy from the saved data.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace jalvoTra.OrderFlow
{
    public class OrderFlowConditionLocalRepository : OrderFlowConditionRepository
    {
        #region members

        public const string DefaultFileName = "ProductGroupTasks";
        private OrderFlowConditionDBRepository _orderFlowDB = null;

        #endregion
        #region Properties

        /// <summary>
        /// Created by a field initializer, which runs before the base constructor, so it is ready
        /// when the base constructor loads the working copy.
        /// </summary>
        public DataTableSerializer LocalData = new DataTableSerializer(DefaultFileName);

        #endregion

        public OrderFlowConditionLocalRepository(int productGroupTaskId) : base(productGroupTaskId)
        {
        }

        public OrderFlowConditionLocalRepository():base()
        {
        }

        public DataTable OrderFlowConditions
        {
            get
            {
                // The file is read again on every access. `_orderFlowDB` is created lazily and
                // only when the file lacks the table.
                var dtOrderFlowConditions = LocalData.GetData("OrderFlowConditions");
                if (dtOrderFlowConditions == null)
                {
                    if (_orderFlowDB == null)
                    {
                        _orderFlowDB = new OrderFlowConditionDBRepository();
                    }
                    dtOrderFlowConditions = _orderFlowDB.OrderFlowConditions;

                }

                return dtOrderFlowConditions;
            }
        }

        public override bool SaveChanges(List<ProductGroup> productGroups)
        {
            if (Save(productGroups))
            {
                // Get the latest copy from the local then merge with.
                var dtOrderFlowConditions = this.OrderFlowConditions.Copy();
               
                // New rows get Ids above the highest existing one. Example: highest Id 7 and two
                // new rows give Ids 8 and 9; an empty table starts at 1.
                int id = 0;

                if (dtOrderFlowConditions.Rows.Count > 0)
                {
                    id = dtOrderFlowConditions.Rows.Cast<DataRow>().Max(x => x.Field<int>("ID"));
                }

                for (int i = 0; i < _dtOrderFlowConditions.Rows.Count; i++)
                {
                    // Deleted rows are skipped because their values cannot be written to, and rows
                    // that already have an Id keep it.
                    if (_dtOrderFlowConditions.Rows[i].RowState != DataRowState.Deleted && _dtOrderFlowConditions.Rows[i].IsNull("ID"))
                    {
                        _dtOrderFlowConditions.Rows[i]["ID"] = ++id;
                    }
                }


                // The working rows, including their row states, are merged into the full copy.
                // `SaveData` then accepts changes, which drops the rows marked Deleted before
                // writing.
                dtOrderFlowConditions.Merge(_dtOrderFlowConditions);

                // A cancelled or failed save returns false and keeps the current working copy.
                if (!LocalData.SaveFile(dtOrderFlowConditions))
                {
                    return false;
                }

                // Change the pointer that current working copy from the new saved local copy.
                _dtOrderFlowConditions = GetOrderFlowConditions(_productGroupTaskId);

                return true;
            }
            return false;
        }

        public override DataTable GetOrderFlowConditions(int productGroupTaskId)
        {
            return GetOrderFlowConditions(this.OrderFlowConditions, productGroupTaskId);
        }
    }
}
