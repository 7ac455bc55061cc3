/*
 * Reads order flow conditions for the logged-in operator from the database, joined with each
 * product group's name. The full table is cached on first access. Filtering to one product group
 * task and the add or delete edits come from the base class. `SaveChanges` writes the filtered
 * working copy back to the database.
 */
using System.Collections.Generic;
using System.Data;

namespace jalvoTra.OrderFlow
{
    public class OrderFlowConditionDBRepository : OrderFlowConditionRepository
    {
        private DataTable dtOrderFlowConditions = null;

        /// <summary>
        /// The base constructor calls `GetOrderFlowConditions`, which loads the cached table during
        /// construction.
        /// </summary>
        public OrderFlowConditionDBRepository(int productGroupTaskId) : base(productGroupTaskId)
        {
        }

        /// <summary>
        /// Leaves the working copy null; `OrderFlowConditionLocalRepository` uses this form only to
        /// read `OrderFlowConditions`.
        /// </summary>
        public OrderFlowConditionDBRepository()
        {

        }

        public DataTable OrderFlowConditions
        {
            get
            {
                // The query runs once per instance. Later calls return the same table, and saves
                // through this class do not refresh it.
                if (this.dtOrderFlowConditions == null)
                {
                    var query = "SELECT ofc.*, pg.Name ProductGroupName FROM OrderFlowConditions ofc WITH (NOLOCK) ";
                    query += "  INNER JOIN ProductGroups pg  WITH (NOLOCK) ON pg.ID = ofc.ProductGroupId";
                    query += $" WHERE ofc.WlOperatorId = " + Helper.loginResult.System.WLOperatorId;
                    dtOrderFlowConditions = MDIMain.GetDataTable(query);

                }

                return dtOrderFlowConditions;
            }
        }

        public override bool SaveChanges(List<ProductGroup> productGroups)
        {

            // `Save` edits the working copy, and that copy, not the cached full table, is passed
            // to `SaveDataTable`; nothing is written when no row was added or deleted.
            if (Save(productGroups))
            {
                MDIMain.SaveDataTable(_dtOrderFlowConditions);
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
