/*
 * Works out which product group task rows are still pending for one order, from its order lines,
 * its existing order tasks and a dictionary of product groups keyed by ID. Callers first use
 * GetSelectedRowDetails to set the current order type, product group, task ID and IsOpstart flag,
 * then call GetPendingOrderTasks. That call reads this state, records conflict flags from the
 * existing open tasks, collects product group IDs from the order lines, and filters the product
 * group task rows into a new table. It also fills a caller's list with group IDs ordered by their
 * first step, so the order of calls matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalvoTra;

namespace jalvano.OrderTasksGenerators
{
    class OrderTasksBlock
    {
        public int CurrentOrderTypeID { get; set; }
        public int CurrentProductGroupId { get; set; }
        private DataTable _orderLines;
        private DataTable _orderTasks;
        public bool IsOpstart { get; set; }
        public int CurrentProductGroupTaskId { get; private set; }
        public bool IsSameProductIdExist { get; private set; }
        public bool IsSameOrderTypeIdExist { get; private set; }
        public bool IsOtherOrderTypeExist { get; private set; }


        /// <summary>
        /// Keyed by product group ID. Rows with an empty ProductGroupId are looked up under key 0,
        /// so the dictionary needs an entry 0; a missing key makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<int, ProductGroup> ProductGroups = null;

        public OrderTasksBlock(DataTable orderLines, DataTable orderTasks, Dictionary<int, ProductGroup> productGroups)
        {
            _orderLines = orderLines;
            _orderTasks = orderTasks;
            ProductGroups = productGroups;

        }

        /// <summary>
        /// Resets the current state to -1 and false, then fills it from the task row with the given
        /// ID. Passing -1 leaves the state reset and returns null.
        /// </summary>
        public DataRow GetSelectedRowDetails(int orderTaskID)
        {
            DataRow OrderTaskDr = null;
            CurrentOrderTypeID = -1;
            CurrentProductGroupTaskId = -1;
            CurrentProductGroupId = -1;
            IsOpstart = false;

            if (orderTaskID != -1)
            {
                OrderTaskDr = FindRowById(_orderTasks, orderTaskID);
                CurrentProductGroupId = 0;
                // An empty ProductGroupId means no product group and is kept as 0, which then
                // selects ProductGroups[0] for the order type.
                if (OrderTaskDr["ProductGroupId"].ToString() != "")
                {
                    CurrentProductGroupId = int.Parse(OrderTaskDr["ProductGroupId"].ToString());
                }
                CurrentOrderTypeID = ProductGroups[CurrentProductGroupId].OrderTypeID;
                CurrentProductGroupTaskId = int.Parse(OrderTaskDr["ProductGroupTaskId"].ToString());
                // Example: a row in group 8 whose group has order type 0 sets IsOpstart. A row
                // with no group (0) does not set it, even when its order type is 0.
                if (CurrentOrderTypeID == 0 && CurrentProductGroupId != 0)
                    IsOpstart = true;
            }
            // When the order has no tasks yet, the order type is forced to 0 and IsOpstart is set,
            // whatever ID was passed.
            if (_orderTasks.Rows.Count == 0)
            {
                CurrentOrderTypeID = 0;
                IsOpstart = true;
            }
            return OrderTaskDr;
        }

        /// <summary>
        /// Returns the first row whose int ID column matches, or null when none does.
        /// </summary>
        private static DataRow FindRowById(DataTable companyOrderTasks, int orderTaskID)
        {
            var dd = companyOrderTasks.AsEnumerable().Where(a => a.Field<int>("ID") == orderTaskID);
            return dd.FirstOrDefault();
        }


        /// <summary>
        /// Returns the distinct ProductGroupTaskId of every existing task, whatever its status. It
        /// sets the three conflict flags from open tasks only: those that are not Closed and have
        /// no StopNextSteps value. It reads CurrentOrderTypeID, so GetSelectedRowDetails must run
        /// first.
        /// </summary>
        private List<int> FillAvailableOrderTasksUniqueKeysIntoList()
        {
            IsSameProductIdExist = false;
            IsSameOrderTypeIdExist = false;
            IsOtherOrderTypeExist = false;
            ArrayList alProductGroupID = new ArrayList();
            ArrayList alOrderTypeId = new ArrayList();
            ArrayList alUniqueIDs = new ArrayList();

            List<int> availableProductGroupsTask = new List<int>();

            foreach (DataRow dr in _orderTasks.Rows)
            {
                int productGroupTaskId = (int)dr["ProductGroupTaskId"];
                if (!availableProductGroupsTask.Contains(productGroupTaskId))
                {
                    availableProductGroupsTask.Add(productGroupTaskId);
                }


                if (dr.Field<EnumOrderTaskStatus>("TaskStatusID") != EnumOrderTaskStatus.Closed && dr["StopNextSteps"] == DBNull.Value)
                {
                    int productGroupId = 0;
                    if (dr["ProductGroupId"].ToString() != "")
                        productGroupId = int.Parse(dr["ProductGroupId"].ToString());
                    int orderTypeId = ProductGroups[productGroupId].OrderTypeID;

                    // Every task that gets here has the current order type, so alOrderTypeId never
                    // holds more than one value. Example: open tasks in groups 5 and 7, both of
                    // current type 2, set IsSameOrderTypeIdExist but not IsSameProductIdExist. Two
                    // open tasks in group 5 set both flags.
                    if (CurrentOrderTypeID == orderTypeId)  // ( פתוחות הזמנות שהקבוצות שלהם מתאימות לסוג ההזמנה (
                    {
                        if (!alProductGroupID.Contains(productGroupId))
                        {
                            alProductGroupID.Add(productGroupId);
                        }
                        else
                        {
                            IsSameProductIdExist = true;
                        }
                        if (!alOrderTypeId.Contains(orderTypeId))
                        {
                            alOrderTypeId.Add(orderTypeId);
                        }
                        else
                        {
                            IsSameOrderTypeIdExist = true;
                        }
                  
                    }
                    else
                    {
                        if (orderTypeId != 0) //  אם ישנה הזמנה שאינה "אופסטרט" (כל המקרים שהיא שלפי סוג ההזמנה)
                            IsOtherOrderTypeExist = true;
                    }
                }
            }
            //  מקרה מס' 3 : אם ישנו כבר סוג הזמנה ונמצאות קבוצות מוצרים תואמות אך ישנה הזמנה "אופסטרט"
            if (IsOpstart && IsSameOrderTypeIdExist)
            {
                IsOpstart = false;
            }
            return availableProductGroupsTask;
        }

        /// <summary>
        /// Acts only in Opstart mode and only when the list has at least two entries. It takes the
        /// first entry, or the second if the first is 0. Example: [0, 12] gives 12. A one-item list
        /// leaves the current group unchanged.
        /// </summary>
        public void SetCurrentProductGroupId(List<int> prodcutGroupIdList)
        {
            if (!IsOpstart)
                return;
            if (prodcutGroupIdList.Count > 1)
            {
                CurrentProductGroupId = prodcutGroupIdList[0];
                if (CurrentProductGroupId == 0)
                {
                    CurrentProductGroupId = prodcutGroupIdList[1];
                }
            }
        }

        /// <summary>
        /// Returns an empty list when there are no order lines. This method can switch the block
        /// into Opstart mode after FillAvailableOrderTasksUniqueKeysIntoList has cleared it.
        /// </summary>
        private List<int> FillProductsGroupIDIntoList()
        {
            List<int> productsGroupIDList = new List<int>();
            if (_orderLines == null) return productsGroupIDList;
            // With no tasks yet and at least one line in the Opstart group, the list starts with
            // only that group, and the order type becomes 0.
            if (_orderTasks.Rows.Count == 0 && _orderLines.Select(" ProductGroupID = " + OrderTasksGenerator.OpstartProductGroupId.ToString()).Count() > 0)
            {
                CurrentOrderTypeID = 0;
                CurrentProductGroupId = OrderTasksGenerator.OpstartProductGroupId;
                IsOpstart = true;
                productsGroupIDList.Add(CurrentProductGroupId);
            }
            // Otherwise, or when other groups are suppressed, the distinct group IDs of the order
            // lines are added. After the Opstart branch they are added on top of the Opstart
            // group.
            if (productsGroupIDList.Count <= 0 || OrderTasksGenerator._isSuppressOtherProductGroups)
            {
                foreach (DataRow dr in _orderLines.Rows)
                {
                    // Reading a field of a Deleted row throws, so these rows must be skipped.
                    if (dr.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    int productGroupID = dr.Field<int>("ProductGroupID");
                    if (!productsGroupIDList.Contains(productGroupID))
                    {
                        productsGroupIDList.Add(productGroupID);
                    }
                }
                // Appending 0 lets task rows with no product group match, because a null
                // ProductGroupID is read as 0 when filtering.
                productsGroupIDList.Add(0);
            }
            return productsGroupIDList;

        }




        /// <summary>
        /// The two ref steps are set even for task rows that are skipped later.
        /// noProductGroupStartStep takes the step of the first row with no group, unless it is
        /// already non-zero. currentStep takes the step of the current task row when that step is
        /// non-zero. The group IDs are appended to remainProdcutGroupIdList, which is not cleared
        /// first.
        /// </summary>
        public DataTable GetPendingOrderTasks(DataTable productGroupTask, int orderTaskID, ref int noProductGroupStartStep, ref int currentStep, List<int> remainProdcutGroupIdList)
        {
                        
            DataTable dt = CreateDataTableOrderTasksStructure();
            List<int> alUniqueIDs = FillAvailableOrderTasksUniqueKeysIntoList();
            List<int> productsGroupIDList = FillProductsGroupIDIntoList();

            Dictionary<int, int> productGroupsTasks = new Dictionary<int, int>();
          
            var groupsByProductGroupId = productGroupTask.AsEnumerable()
                                            .Where(x => productsGroupIDList.Contains(x.Field<int?>("ProductGroupID")??0))
                                             ;
            foreach (var productGroupTask2 in groupsByProductGroupId)
            {
                int productGroupId = productGroupTask2.Field<int?>("ProductGroupID") ?? 0;
                var productTaskStep = productGroupTask2.Field<int>("Step");
                if (productGroupId == 0 && noProductGroupStartStep == 0)
                {
                      noProductGroupStartStep = productTaskStep;
                }
                var id = (int)productGroupTask2["ID"];

                if (id == CurrentProductGroupTaskId && productTaskStep != 0)
                {
                    currentStep = productTaskStep;
                }

                // Task rows that already exist on the order are never proposed again.
                if (alUniqueIDs.Contains(id))
                {
 	                continue;
                }

                int orderTypeID = ProductGroups[productGroupId].OrderTypeID;

                // In Opstart mode, the first order-type-0 row that is not already used becomes the
                // only result added from here on. Rows already added stay in the table.
                if (IsOpstart && orderTypeID == 0)
                {
                    AddToPendingOrderTasks(dt, productGroupTask2, productGroupId ,productTaskStep, orderTypeID);
                    break;// we dont need anymore orders because we have opstart
                }


                // Outside Opstart mode, rows of another real order type are dropped. Example:
                // current type 2 drops a type-3 row, but keeps rows of type 0 or -1.
                if (!IsOpstart && CurrentOrderTypeID != -1 && orderTypeID != CurrentOrderTypeID && orderTypeID != 0 && orderTypeID != -1)
                {
                    continue;
                }

                if (IsOpstart && orderTypeID == 0 && !(orderTaskID == -1))
                {
                    if (!(!IsSameProductIdExist && !IsSameOrderTypeIdExist && !IsOtherOrderTypeExist) || _orderTasks.Rows.Count == 1)
                    {
                        continue;
                    }

                }

                // When any conflict flag is set, order-type-0 rows tied to a real group are
                // dropped. Rows with no group (0) stay.
                if ((IsSameProductIdExist || IsSameOrderTypeIdExist || IsOtherOrderTypeExist) && orderTypeID == 0 && productGroupId!=0)
                {
                    continue;
                }

                // If no step has been found yet, the first row that passes all the filters
                // supplies it.
                if (currentStep == 0)
                    currentStep = productTaskStep;


                // Keeps the step of the first row that passes for each group, in table order. This
                // is not necessarily the group's lowest step.
                if (!productGroupsTasks.ContainsKey(productGroupId))
                {   
                   productGroupsTasks.Add(productGroupId, productTaskStep);
                }

                AddToPendingOrderTasks(dt, productGroupTask2, productGroupId,productTaskStep, orderTypeID);
            }

            // Marks the added rows as Unchanged, so the result carries no pending Added state.
            dt.AcceptChanges();

            // Orders groups by step, then by ID. Example: {7:3, 0:1, 5:3} gives 0, 5, 7.
            var list = productGroupsTasks.OrderBy(c=>c.Value).ThenBy(c => c.Key).ToList();

            foreach (KeyValuePair<int, int> dr in list)
            {
                remainProdcutGroupIdList.Add(dr.Key);
            }

            return dt;
        }

        /// <summary>
        /// Builds a result row with the task ID and Priority copied from the source row. The group,
        /// step and order type come from the arguments, so a null source group is stored as 0.
        /// </summary>
        private void AddToPendingOrderTasks(DataTable dtPendingOrderTasks, DataRow poductGTaskDr, int _productGroupID, int step, int orderid)
        {
            DataRow dr = dtPendingOrderTasks.NewRow();
            
            dr["ProductGroupTaskId"] = poductGTaskDr["ID"];
            dr["ProductGroupID"] = _productGroupID;
            dr["Step"] = step;
            dr["Priority"] = poductGTaskDr["Priority"];
            dr["AutoNextStep"] = GetValueOrDefault(poductGTaskDr,"AutoNextStep",typeof(bool));
            dr["OrderTypeID"] = orderid;
                        
            dtPendingOrderTasks.Rows.Add(dr);
        }

        private static DataTable CreateDataTableOrderTasksStructure()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ProductGroupTaskId", typeof(int));
            dt.Columns.Add("ProductGroupID", typeof(int));
            dt.Columns.Add("Step", typeof(int));
            dt.Columns.Add("Priority", typeof(int));
            dt.Columns.Add("AutoNextStep", typeof(bool));
            dt.Columns.Add("OrderTypeID", typeof(int));
            return dt;
        }


        /// <summary>
        /// Only bool is handled. DBNull gives false, any other value is parsed from its text, and
        /// any other type gives null.
        /// </summary>
        private object GetValueOrDefault(DataRow poductGTaskDr, string fieldName, Type type)
        {
            object result = null;
            if (type == typeof(bool))
            {
                if (poductGTaskDr[fieldName] == DBNull.Value)
                    result = false;
                else
                    result = bool.Parse(poductGTaskDr[fieldName].ToString());
            }

            return result;

        }





    }
}
