/*
 * Works out which order tasks come next for an order from a table of product group task templates,
 * ordered by step and priority, and builds them as new rows of the order task table.
 * GetNextOrderTasks is the entry point. It tags the order lines with product group and order type,
 * then asks the private GetNextTasks for the next batch. While every row of a batch carries the
 * auto-next-step flag, it stores that batch and asks again from the newest task. Each batch comes
 * from splitting the pending templates from OrderTasksBlock into per-group tables, optionally
 * adding order type 0 and -1 tables, and scanning those tables step by step. The templates, the
 * product group map and the description map are built once in the constructor and afterwards only
 * read, while IsTestProgram is reset on every call.
 */
using jalvoTra;
using jalvano.RibbonClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvano.OrderTasksGenerators
{
    public class OrderTasksGenerator
    {
        /// <summary>
        /// Static, so the value from the most recently constructed generator is what every instance
        /// sees.
        /// </summary>
        public static bool _isSuppressOtherProductGroups = false;
        private readonly DataTable _productGroupTask;
        /// <summary>
        /// Shared by all instances and starts at -1. A constructor overwrites it only when its
        /// groups contain one marked IsOpstart, so otherwise the earlier value stays.
        /// </summary>
        public static int OpstartProductGroupId = -1;
        /// <summary>
        /// Set at the start of every GetNextOrderTasks call. When true, new rows also get step,
        /// priority, names and "Open"/"Closed" text, and generated rows are added in memory with
        /// IDs count + 1 instead of being saved.
        /// </summary>
        private bool IsTestProgram = false;
        /// <summary>
        /// Maps a template task ID to its Description, with key 0 mapped to an empty string. It is
        /// read only when building rows in test mode.
        /// </summary>
        private readonly Dictionary<int, string> _productGroupTasksIDWithDesc = null;
        /// <summary>
        /// Keyed by group ID and always includes placeholder group 0 with order type -1, which
        /// stands for templates and products without a group.
        /// </summary>
        private Dictionary<int, ProductGroup> ProductGroups { get; }
        /// <summary>
        /// When true, GetNextOrderTasks generates tasks even for orders whose lines total below
        /// zero.
        /// </summary>
        private readonly bool forceOrderFlow = false;

        /// <summary>
        /// The order of steps matters: groups are built first because filling OrderTypeID looks
        /// each template's group up in ProductGroups, and the sort by OrderTypeID can only run once
        /// that column is filled.
        /// </summary>
        public OrderTasksGenerator(OrderTasksParameters taskParameter)
        {
            _productGroupTask = taskParameter.ProductGroupTasks;
            forceOrderFlow = taskParameter.ForceOrderFlow;

            ProductGroups = GetProductGroups(taskParameter.ProductGroups, taskParameter.Products);
            var opStartProductGroup = ProductGroups.Values.Where(x => x.IsOpstart).FirstOrDefault();
            if (opStartProductGroup != null)
            {
                OpstartProductGroupId = opStartProductGroup.ID;
            }
            _productGroupTasksIDWithDesc = GetAllProductGroupTasksDescByID(_productGroupTask);
            if (!_productGroupTask.Columns.Contains("OrderTypeID"))
                _productGroupTask.Columns.Add("OrderTypeID", typeof(int));

            foreach (DataRow row in _productGroupTask.Rows)
            {
                // A template with a null ProductGroupID takes group 0's order type -1. Any other
                // ProductGroupID must exist in ProductGroups, or the indexer throws
                // KeyNotFoundException.
                row["OrderTypeID"] = ProductGroups[!row.IsNull("ProductGroupID") ? row.Field<int>("ProductGroupID") : 0].OrderTypeID;
            }
            // CopyToDataTable makes a new table, so the caller's table keeps its original order
            // and only gains the added OrderTypeID column. With no task rows there is nothing to
            // sort and the table stays as it is.
            if (_productGroupTask.Rows.Count > 0)
                _productGroupTask = _productGroupTask.AsEnumerable().OrderBy(c => c["Step"]).ThenBy(c => c["Priority"]).ThenBy(c => c["OrderTypeID"]).CopyToDataTable();
            _isSuppressOtherProductGroups = taskParameter.IsSuppressOtherProductGroups;
        }

        /// <summary>
        /// Seeds key 0 with a placeholder group (order type -1, one product with ID 0), so product
        /// 0 and templates without a group still resolve.
        /// </summary>
        private Dictionary<int, ProductGroup> GetProductGroups(DataTable productGroup, DataTable dtProducts)
        {
            var productGroups = new Dictionary<int, ProductGroup> { { 0, new ProductGroup() { ID = 0, Name = "", OrderTypeID = -1, IsOpstart = false, Products = new List<Product> { new Product() { ID = 0 } } } } };
            foreach (DataRow row in productGroup.Rows)
            {
                var productGroupID = row.Field<int>("ID");
                var products = dtProducts.AsEnumerable()
                                .Where(x => x.Field<int>("ProductGroupID") == productGroupID)
                                .Select(x => new Product { ID = x.Field<int>("ID") })
                                .ToList();
                // Each group collects the products whose ProductGroupID matches its ID; a null
                // OrderTypeID becomes 0 and a null IsOpstart becomes false.
                var group = new ProductGroup { ID = productGroupID, OrderTypeID = row.Field<int?>("OrderTypeID").GetValueOrDefault(), Name = row.Field<string>("Name"), IsOpstart = row.Field<bool?>("IsOpstart").GetValueOrDefault(), Products = products };
                // A duplicate group ID, or a real group with ID 0, makes Add throw
                // ArgumentException.
                productGroups.Add(group.ID, group);
            }

            return productGroups;
        }
        /// <summary>
        /// Sums every non-deleted line as Price × Quantity minus Discount, first turning a
        /// percentage discount into an amount; nulls count as 0. Example: price 10, quantity 2 and
        /// a 10 percent discount give 20 − 2 = 18. Only a total below zero counts as a credit note,
        /// so an order with no lines is not one.
        /// </summary>
        private bool IsCreditNote(DataTable orderLines)
        {
            decimal sum = orderLines.AsEnumerable().Where(x => !(x.RowState == DataRowState.Deleted)).Sum(x =>
            {
                decimal ttl = x.Field<decimal?>("Price").GetValueOrDefault() * x.Field<decimal?>("Quantity").GetValueOrDefault();
                decimal discount = x.Field<decimal?>("Discount").GetValueOrDefault();
                if (x.Field<bool?>("isPercentageDiscount").GetValueOrDefault())
                {
                    discount = ttl * discount / 100;
                }
                return ttl - discount;
            }
            );
            return sum < 0;
        }
        /// <summary>
        /// Returns the tasks that follow the task with ID orderTaskID. In test mode the rows are
        /// added to orderTasks in memory and the last batch is returned, sorted by step and
        /// priority. Outside test mode, a batch with no auto-next-step chain is returned unsaved.
        /// Once the chain loop runs, batches are saved and null is returned, so callers must handle
        /// an empty list, a list and null.
        /// </summary>
        public List<DataRow> GetNextOrderTasks(bool isShowNextStep, DataTable orderLines, DataTable orderTasks, int orderTaskID, bool isTestProgram = false)
        {
            this.IsTestProgram = isTestProgram;
            bool isAutoNextStep = false;
            // Tags the lines with ProductGroupID and OrderTypeID before they reach IsCreditNote
            // and OrderTasksBlock.
            orderLines = AddExtraColumns(orderLines);
            // Runs before the credit-note check, so UpdateCurrentRow has already changed the
            // current task row even when an empty list is then returned.
            List<DataRow> dr = GetNextTasks(isShowNextStep, orderLines, orderTasks, orderTaskID, ref isAutoNextStep);
            if (IsCreditNote(orderLines) && !forceOrderFlow)
            {
                return new List<DataRow>();
            }

            if (isTestProgram)
            {
                dr = dr.OrderBy(a => a["Step"]).ThenBy(a => a["Priority"]).ToList();
            }

            // Repeats while every row of the last batch came from an AutoNextStep template. Inside
            // the loop isAutoNextStep goes into GetNextTasks as true, so UpdateCurrentRow returns
            // early and only the first call touches the selected task.
            while (isAutoNextStep)
            {
                // Always looks up the ID passed in, not the newest one, so every saved batch is
                // filled relative to the originally selected task. Outside test mode a missing row
                // ends the loop and the current batch is returned unsaved.
                DataRow selectedOrderTaskRow = orderTasks.Select("ID = " + orderTaskID.ToString()).FirstOrDefault();
                if (isTestProgram == false && selectedOrderTaskRow == null)
                {
                    break;
                }
                int ordertaskId = -1;
                if (isTestProgram)
                {
                    foreach (var newRow in dr)
                    {
                        // IDs come from the row count: with 5 rows the next row gets ID 6.
                        // ordertaskId ends as the last added row's ID and becomes the task the
                        // next batch is built from.
                        ordertaskId = orderTasks.Rows.Count + 1;
                        newRow["ID"] = ordertaskId;
                        orderTasks.Rows.Add(newRow);
                    }
                }
                else
                {
                    // Saving replaces orderTasks with the table SaveDataTable returns, and the
                    // highest ID in it is taken as the task to continue from.
                    orderTasks = SaveOrderTasksDataTable(dr, orderTasks, selectedOrderTaskRow);
                    ordertaskId = GetLatestrderTaskID(orderTasks);
                }

                dr = this.GetNextTasks(isShowNextStep, orderLines, orderTasks, ordertaskId, ref isAutoNextStep);
                if (isTestProgram)
                {
                    dr = dr.OrderBy(a => a["Step"]).ThenBy(a => a["Priority"]).ToList();
                }
                // Outside test mode the chain ends here; a last non-empty batch is saved too, and
                // null tells the caller everything has been written.
                if (isTestProgram == false && isAutoNextStep == false)
                {
                    if (dr.Count > 0)
                    {
                        orderTasks = SaveOrderTasksDataTable(dr, orderTasks, selectedOrderTaskRow);
                    }
                    return null;
                }
            }

            return dr;
        }
        /// <summary>
        /// Fills the generated rows into the task table relative to selectedOrderTask, then saves
        /// it. Callers continue with the returned table rather than the one they passed in.
        /// </summary>
        public DataTable SaveOrderTasksDataTable(List<DataRow> newrows, DataTable dtOrderTasks, DataRow selectedOrderTask)
        {
            dtOrderTasks = OrderTasks.FillGeneratedOrderTaskToOrderTasksDataTable(newrows, dtOrderTasks, selectedOrderTask);
            dtOrderTasks = MDIMain.SaveDataTable(dtOrderTasks);
            return dtOrderTasks;
        }
        /// <summary>
        /// Returns the largest ID in the table, or -1 when it has no rows; for IDs 3, 7 and 5 it
        /// returns 7.
        /// </summary>
        private int GetLatestrderTaskID(DataTable orderTasks)
        {
            DataRow row = orderTasks.Rows.Cast<DataRow>().OrderByDescending(id => id.Field<int>("ID")).FirstOrDefault();
            int count = -1;
            if (row != null)
            {
                count = row.Field<int>("ID");
            }
            return count;
        }
        /// <summary>
        /// Builds one batch for task orderTaskID. OrderTasksBlock supplies the selected row, the
        /// pending templates, and through the ref arguments and list the step, order type and
        /// product group IDs still open. On return isAutoNextStep is true only when the batch is
        /// non-empty and every row has StopNextSteps set. Example: two rows from AutoNextStep
        /// templates give true, but adding one ordinary row gives false.
        /// </summary>
        private List<DataRow> GetNextTasks(bool isShowNextStep, DataTable orderLines, DataTable orderTasks, int orderTaskID, ref bool isAutoNextStep)
        {
            var arrangeOrderTasks = new OrderTasksBlock(orderLines, orderTasks, ProductGroups);
            DataRow selectedRow = arrangeOrderTasks.GetSelectedRowDetails(orderTaskID);
            int orderTypeId = 0;
            int step = 0;
            List<int> taskGroupIds = new List<int>();

            var dtPendingOrderTasks = arrangeOrderTasks.GetPendingOrderTasks(_productGroupTask, orderTaskID,
                                                                                ref step, ref orderTypeId, taskGroupIds);

            // With no pending templates the current task is still updated, using the incoming
            // flag, before the chain is stopped.
            if (dtPendingOrderTasks.Rows.Count == 0)
            {
                UpdateCurrentRow(isShowNextStep, orderTasks, selectedRow, isAutoNextStep);
                isAutoNextStep = false;
                return new List<DataRow>();
            }

            arrangeOrderTasks.SetCurrentProductGroupId(taskGroupIds);
            bool isOpStartAdded = false;
            // step becomes the start step for order type -1 templates and orderTypeId is passed as
            // the current step; GetNextTasksAsDataRowList also receives orderTypeId as its
            // currentStep.
            var dtPendingOrderTasksList = ArrangeOpstartAndNoProductGroupID(dtPendingOrderTasks,
                                                                                taskGroupIds, step,
                                                                                    orderTypeId, arrangeOrderTasks.CurrentOrderTypeID,
                                                                                        ref isOpStartAdded);


            var nextTasks = GetNextTasksAsDataRowList(orderTasks, dtPendingOrderTasks, dtPendingOrderTasksList,
                                                        taskGroupIds, orderTypeId, arrangeOrderTasks, isOpStartAdded);

            // Gets the incoming flag, so only a call from outside the auto-next-step loop closes
            // or marks the current task.
            UpdateCurrentRow(isShowNextStep, orderTasks, selectedRow, isAutoNextStep);
            isAutoNextStep = nextTasks.Count != 0 && nextTasks.Where(dr => !dr.IsNull("StopNextSteps") && bool.Parse(dr["StopNextSteps"].ToString())).Count() == nextTasks.Count;
            return nextTasks;
        }

        /// <summary>
        /// Searches stage by stage from currentStep and stops when rows are found, when
        /// OrderTasksBlock reports a matching product or order type, or once the step passes 1000.
        /// When an AutoNextStep chain is found while more templates are pending, the found rows are
        /// kept in dataRowList2 and the next stage's rows are appended to them.
        /// </summary>
        private List<DataRow> GetNextTasksAsDataRowList(DataTable orderTasks, DataTable dtPendingOrderTasks, List<DataTable> dtPendingOrderTasksList,
                                                        List<int> remainProdcutGroupIdList, int currentStep, OrderTasksBlock arrangeOrderTasks, 
                                                        bool isOpStartAdded = false)
        {
            List<DataRow> dataRowList = new List<DataRow>();
            List<DataRow> dataRowList2 = null;
            bool isLastTaskHasAutoNextStep = false;

            while (true)
            {
                isLastTaskHasAutoNextStep = false;
                // With an Opstart block and no other order type, each remaining product group
                // except 0 is searched on its own and the results are gathered.
                if (arrangeOrderTasks.IsOpstart && !arrangeOrderTasks.IsOtherOrderTypeExist)
                {
                    List<DataRow> taskArray = null;
                    int checkedPGIDCount = 0;
                    var currentStep_Temp = currentStep;

                    // Records the order types already handled, so each order type gets at most one
                    // probe a step ahead. Example: groups 5 and 6 share order type 2 and neither
                    // has tasks at step 3. Group 5 records 2 and tries step 4, while group 6 finds
                    // 2 recorded and stops at step 3.
                    ArrayList addedPGIDList = new ArrayList();
                    while(checkedPGIDCount < remainProdcutGroupIdList.Count)
                    {
                        var a = remainProdcutGroupIdList[checkedPGIDCount];
                        if (a == 0)
                        {
                            checkedPGIDCount++;
                            continue;
                        }
                        var pgID = ProductGroups[a].OrderTypeID;
                        currentStep = currentStep_Temp;
                        while (true)
                        {
                            // isSpecialCase keeps a priority-1 template of this group from
                            // widening the scan to other groups.
                            taskArray = GetNextTasks(dtPendingOrderTasksList, orderTasks, currentStep, a, ref isLastTaskHasAutoNextStep, false, false, true);
                            if (taskArray.Count > 0)
                            {
                                if (addedPGIDList.Contains(pgID) == false) addedPGIDList.Add(pgID);
                                break;
                            }
                            if (currentStep > 1000)
                            {
                                break;
                            }
                            if (addedPGIDList.Contains(pgID) == false)
                            {
                                addedPGIDList.Add(pgID);
                                currentStep++;
                            }else
                            {
                                break;
                            }
                        }
                        if (taskArray.Count != 0)
                            dataRowList.AddRange(taskArray);
                        checkedPGIDCount++;
                    }
                }
                else
                {
                    // Otherwise only the current group is searched at currentStep. If that finds
                    // nothing and another group owns the priority-1 template at this step, the
                    // search is repeated with other groups allowed.
                    dataRowList = GetNextTasks(dtPendingOrderTasksList, orderTasks, currentStep, arrangeOrderTasks.CurrentProductGroupId, 
                                                ref isLastTaskHasAutoNextStep, false, false, false);
                    if(dataRowList.Count == 0 && this.IsRequiredToSearchNewGroup(dtPendingOrderTasksList, arrangeOrderTasks.CurrentProductGroupId, currentStep))
                        dataRowList = GetNextTasks(dtPendingOrderTasksList, orderTasks, currentStep, arrangeOrderTasks.CurrentProductGroupId, 
                                                ref isLastTaskHasAutoNextStep, true, false, false);
                }

                List<DataTable> otherOrderTypeTasksList = new List<DataTable>();

                if (dataRowList.Count > 0)
                {
                    int pendingRowCount = 0;
                    foreach (DataTable dr in dtPendingOrderTasksList)
                    {
                        pendingRowCount += dr.Rows.Count;
                    }
                    // Stops unless the batch ends in an AutoNextStep task, more templates are
                    // pending than were found, and no order type 0 table was added. Example: three
                    // rows found out of eight pending, ending in an auto-next task, continue;
                    // three out of three stop.
                    if (!isLastTaskHasAutoNextStep || !(pendingRowCount > dataRowList.Count) || isOpStartAdded)
                    {
                        break;
                    }
                    dataRowList2 = dataRowList;
                    // Each pending table is reduced to templates whose ProductGroupTaskId was not
                    // just used, so the next stage works on the rest; if none are left, the full
                    // pending list is used below.
                    List<int> listIds = dataRowList.AsEnumerable().Select(row => (int)row["ProductGroupTaskId"]).ToList();
                    foreach (DataTable dt in dtPendingOrderTasksList)
                    {
                        DataTable dtNotExist = dt.Copy();
                        var dtExist = dtPendingOrderTasks.Clone();
                        foreach (DataRow row in dtNotExist.Rows)
                        {
                            if (listIds.Contains((int)row["ProductGroupTaskId"]) == false)
                            {
                                var newRow = row;
                                dtExist.ImportRow(newRow);
                            }
                        }
                        if (dtExist.Rows.Count > 0)
                            otherOrderTypeTasksList.Add(dtExist);
                    }
                }

                // Unless the current order type is 0, either flag ends the search with whatever
                // was found so far, possibly an empty list.
                if (arrangeOrderTasks.CurrentOrderTypeID != 0)
                {
                    if (arrangeOrderTasks.IsSameProductIdExist)
                    {
                        break;
                    }
                    else if (arrangeOrderTasks.IsSameOrderTypeIdExist)
                    {
                        break;
                    }
                }

                // In the next stage, isNewStage ignores each template's step and searchOtherGroup
                // ignores its group. Each table therefore yields its first template plus any
                // AutoNextStep chain after it.
                currentStep++;
                isLastTaskHasAutoNextStep = false;
                if (otherOrderTypeTasksList.Count <= 0)
                {
                    otherOrderTypeTasksList = dtPendingOrderTasksList;
                }
                dataRowList = GetNextTasks(otherOrderTypeTasksList, orderTasks, currentStep, arrangeOrderTasks.CurrentProductGroupId, 
                                            ref isLastTaskHasAutoNextStep, true, true, false);
                if (dataRowList.Count > 0)
                {
                    // When OrderTasksBlock reports another order type, templates with
                    // ProductGroupID 0 are dropped, the rest follow any rows kept from the earlier
                    // stage, and the search ends even if nothing remains.
                    if(arrangeOrderTasks.IsOtherOrderTypeExist)
                    {
                        var dataRowList4 = dataRowList;
                        dataRowList = new List<DataRow>();
                        for (int i = 0; i < dataRowList4.Count; i++)
                        {
                            if (int.Parse(dataRowList4[i]["ProductGroupID"].ToString()) != 0)
                            {
                                dataRowList.Add(dataRowList4[i]);
                            }
                        }
                        if (dataRowList2 != null)
                        {
                            if (dataRowList != null && dataRowList.Count > 0)
                                dataRowList2.AddRange(dataRowList);
                            dataRowList = dataRowList2;
                        }
                        break;
                    }
                }
                if (dataRowList2 != null)
                {
                    if (dataRowList != null && dataRowList.Count > 0)
                        dataRowList2.AddRange(dataRowList);
                    dataRowList = dataRowList2;
                }
                if (dataRowList.Count > 0)
                {
                    break;
                }
                // The step counter is the only bound on this loop; a search that never finds rows
                // ends here.
                if (currentStep > 1000)
                {
                    break;
                }
            }
            return dataRowList;
        }
        /// <summary>
        /// Takes the first priority-1 template at currentStep from each pending table. Returns
        /// false when there are none or any belongs to currentProductGroupId, and true when all
        /// belong to other groups. Example: priority-1 templates of groups 4 and 7 at step 2 give
        /// true for group 5 but false for group 4.
        /// </summary>
        private bool IsRequiredToSearchNewGroup(List<DataTable> dtPendingOrderTasksList, int currentProductGroupId, int currentStep)
        {
            List<DataRow> drList = new List<DataRow>();
            foreach (DataTable dt in dtPendingOrderTasksList)
            {
                var dr = dt.Select(" Step = " + currentStep.ToString() + "AND Priority=1 ").FirstOrDefault();
                if (dr != null)
                {
                    drList.Add(dr);
                }
            }

            if (drList.Count == 0) return false;

            foreach(var d in drList)
            {
                if (d.Field<int>("ProductGroupID") == currentProductGroupId) return false;
            }

            return true;
        }
        /// <summary>
        /// Turns pending templates into new, unsaved rows of orderTasks. Each table is read in
        /// Step, Priority order. Its scan stops at a row from another group (unless the group is -1
        /// or other groups are allowed) or from another step (unless isNewStage). Rows are taken
        /// while AutoNextStep is true, and the first row without it is taken and ends that table.
        /// Example: A (auto), B, C at one step yield A and B.
        /// </summary>
        private List<DataRow> GetNextTasks(List<DataTable> dtPendingOrderTasksList, DataTable orderTasks, int currentStep, int currentProductGroupId,
                                                ref bool isLastTaskHasAutoNextStep, bool searchOtherGroup = false, bool isNewStage = false, bool isSpecialCase = false)
        {
            var dataRowList = new List<DataRow>();
            foreach (DataTable dtPendingOrderTasks in dtPendingOrderTasksList)
            {
                for (int i = 0; i < dtPendingOrderTasks.Rows.Count; i++)
                {
                    int step = int.Parse(dtPendingOrderTasks.Rows[i]["Step"].ToString());
                    int orderTypeID = int.Parse(dtPendingOrderTasks.Rows[i]["OrderTypeID"].ToString());
                    int productGroupID = int.Parse(dtPendingOrderTasks.Rows[i]["ProductGroupID"].ToString());
                    int priority = int.Parse(dtPendingOrderTasks.Rows[i]["Priority"].ToString());
                    // AutoNextStep must hold a boolean in every pending row; bool.Parse of an
                    // empty value throws FormatException.
                    var ANS = bool.Parse(dtPendingOrderTasks.Rows[i]["AutoNextStep"].ToString());
                    // A priority-1 template of the current group switches searchOtherGroup on for
                    // the rest of this call, including later tables, so following rows of other
                    // groups are taken as well.
                    if (priority == 1 && productGroupID == currentProductGroupId && !isSpecialCase)
                        searchOtherGroup = true;
                    if ((productGroupID != currentProductGroupId && currentProductGroupId != -1 && !searchOtherGroup) ||
                                (step != currentStep && !isNewStage))
                    {
                        break;
                    }
                    DataRow dataRow = orderTasks.NewRow();
                    dataRow["ProductGroupID"] = dtPendingOrderTasks.Rows[i]["ProductGroupID"].ToString();
                    dataRow["ProductGroupTaskID"] = dtPendingOrderTasks.Rows[i]["ProductGroupTaskID"].ToString();
                    if (IsTestProgram)
                    {
                        dataRow["OrderTypeID"] = dtPendingOrderTasks.Rows[i]["OrderTypeID"].ToString();
                        dataRow["Step"] = dtPendingOrderTasks.Rows[i]["Step"].ToString();
                        dataRow["Priority"] = dtPendingOrderTasks.Rows[i]["Priority"].ToString();
                        dataRow["TaskStatus"] = "Open";
                        dataRow["ProductGroupName"] = this.ProductGroups[int.Parse(dtPendingOrderTasks.Rows[i]["ProductGroupID"].ToString())].Name;
                        dataRow["ProductGroupTaskName"] = this._productGroupTasksIDWithDesc[int.Parse(dtPendingOrderTasks.Rows[i]["ProductGroupTaskID"].ToString())];
                    }
                    // New rows start at status 1, the status paired with the "Open" text in test
                    // mode.
                    dataRow["TaskStatusID"] = 1;
                    if (ANS)
                    {
                        // Written only for AutoNextStep templates; GetNextTasks reads this column
                        // to decide whether the chain continues.
                        dataRow["StopNextSteps"] = ANS;
                    }
                    dataRow["ProductGroupTaskID"] = dtPendingOrderTasks.Rows[i]["ProductGroupTaskID"];
                    dataRow["ActionDate"] = DateTime.Now;
                    // The template must be present in _productGroupTask, or indexing an empty
                    // Select result throws.
                    var pGTDr = _productGroupTask.Select("Id = " + dtPendingOrderTasks.Rows[i]["ProductGroupTaskID"].ToString())[0];
                    dataRow["DepartmentID"] = pGTDr["DepartmentID"];
                    if (!pGTDr.IsNull("DaysForward"))
                    {
                        // DaysForward moves the action date ahead, so 3 gives now plus three days;
                        // a null value leaves it at now.
                        dataRow["ActionDate"] = DateTime.Now.AddDays((int)pGTDr["DaysForward"]);
                    }

                    dataRowList.Add(dataRow);
                    // Reflects only the last row taken, which callers read as whether the batch
                    // ended in an AutoNextStep task.
                    isLastTaskHasAutoNextStep = ANS;
                    if (!ANS)
                    {
                        break;
                    }
                }
            }
            return dataRowList;
        }
        /// <summary>
        /// Does nothing without a selected row or while the auto-next-step loop runs. If the next
        /// step is not just being shown and the task is not at status 4, it is closed: status 4,
        /// end time now, a start time if it had none, and "Closed" text in test mode. Otherwise
        /// only StopNextSteps is set. The login user is recorded whenever isShowNextStep is false.
        /// </summary>
        private void UpdateCurrentRow(bool isShowNextStep, DataTable orderTasks, DataRow selectedRow, bool isAutoNextStep)
        {
            if (selectedRow == null | isAutoNextStep)
            {
                return;
            }
            int orderTaskID = int.Parse(selectedRow["ID"].ToString());
            DataRow orderTask = orderTasks.Select("ID = " + orderTaskID.ToString()).FirstOrDefault();
            if (!isShowNextStep && int.Parse(orderTask["TaskStatusID"].ToString()) != 4)
            {
                // The start-time check reads the selected row, but the value is written to the row
                // found in orderTasks.
                if (selectedRow["StartTime"] == DBNull.Value)
                {
                    orderTask["StartTime"] = DateTime.Now;
                }
                if (this.IsTestProgram)
                {
                    orderTask["TaskStatus"] = "Closed";
                }
                orderTask["TaskStatusID"] = 4;
                orderTask["EndTime"] = DateTime.Now;
            }
            else
            {
                orderTask["StopNextSteps"] = isShowNextStep;
            }
            if (!isShowNextStep)
                orderTask["EmployeeID"] = Helper.loginResult.UserLogin.ID;
        }

        /// <summary>
        /// Builds the pending tables the step search reads, one per remaining product group. If
        /// there are none, or order type 0 templates are pending at currentStep while the current
        /// order type has none there, they are replaced by the order type 0 templates alone. Order
        /// type -1 templates are appended once nothing earlier than noProductGroupStartStep is
        /// pending.
        /// </summary>
        private List<DataTable> ArrangeOpstartAndNoProductGroupID(DataTable dtPendingOrderTasks, List<int> remainProdcutGroupIdList,
                                                                            int noProductGroupStartStep, int currentStep, int currentOrderTypeID, ref bool isOpStartAdded)
        {
            var listOfremainOrderTasks = SpliteRemainOrderTasksIntoListDataTable(dtPendingOrderTasks, remainProdcutGroupIdList);

            //OpStart
            if (listOfremainOrderTasks.Count == 0 || IsAllTasksFinishedBeforeOpstart(dtPendingOrderTasks, currentStep, currentOrderTypeID))
            {
                listOfremainOrderTasks = new List<DataTable>();
                AddSelectedOrderTypeIDToList(dtPendingOrderTasks, listOfremainOrderTasks, 0);
                isOpStartAdded = listOfremainOrderTasks.Count != 0;
            }
            //No ProductGroup
            if (IsAllTasksFinishedBeforeNoProductGroupID(dtPendingOrderTasks, noProductGroupStartStep))
            {
                AddSelectedOrderTypeIDToList(dtPendingOrderTasks, listOfremainOrderTasks, -1);
            }

            return listOfremainOrderTasks;
        }

        /// <summary>
        /// Leaves out order types 0 and -1 and skips groups with no qualifying templates, so the
        /// result can be shorter than the ID list or empty. The Step, Priority sort is what the
        /// step scan depends on.
        /// </summary>
        private List<DataTable> SpliteRemainOrderTasksIntoListDataTable(DataTable dtPendingOrderTasks, List<int> prodcutGroupIdList)
        {
            var dtRemainOrderTasksList = new List<DataTable>();
            foreach (var productGroupID in prodcutGroupIdList)
            {
                var query = dtPendingOrderTasks.AsEnumerable().Where(x => x.Field<int>("ProductGroupID") == productGroupID && x.Field<int>("OrderTypeID") != 0 && x.Field<int>("OrderTypeID") != -1);
                if (query.Count() == 0)
                    continue;
                dtRemainOrderTasksList.Add(query.OrderBy(c => c["Step"]).ThenBy(c => c["Priority"]).CopyToDataTable());
            }
            return dtRemainOrderTasksList;
        }

        /// <summary>
        /// Appends one sorted table of all pending templates with the given order type, or nothing
        /// when there are none.
        /// </summary>
        private static void AddSelectedOrderTypeIDToList(DataTable dtPendingOrderTasks,
                                                            List<DataTable> dtRemainOrderTasksList, int orderTypeID)
        {
            var query = dtPendingOrderTasks.AsEnumerable().Where(x => x.Field<int>("OrderTypeID") == orderTypeID);
            if (query.Count() > 0)
            {
                dtRemainOrderTasksList.Add(query.OrderBy(c => c["Step"]).ThenBy(c => c["Priority"]).CopyToDataTable());
            }
        }
        /// <summary>
        /// True when no pending template has a step below the start step. With start step 5,
        /// pending steps 5 and 6 give true and a pending step 4 gives false; an empty table gives
        /// true.
        /// </summary>
        private bool IsAllTasksFinishedBeforeNoProductGroupID(DataTable dtPendingOrderTasks, int noProductGroupStartStep)
        {
            bool isNoProductGroupTask = dtPendingOrderTasks.AsEnumerable().Where(dr => dr.Field<int>("Step") < noProductGroupStartStep).Count() <= 0;
            return isNoProductGroupTask;
        }
        /// <summary>
        /// True when an order type 0 template is pending at currentStep and the current order type
        /// has none at that step. With currentOrderTypeID 0 the second query is always empty, so
        /// any order type 0 template at the step is enough.
        /// </summary>
        private bool IsAllTasksFinishedBeforeOpstart(DataTable dtPendingOrderTasks, int currentStep, int currentOrderTypeID)
        {
            var dtpendingOpstartOrderTasks = dtPendingOrderTasks.AsEnumerable().Where(x => x.Field<int>("OrderTypeID") == 0 && x.Field<int>("Step") == currentStep);
            var dtPendingOrderTasksForCurrentOrderType = dtPendingOrderTasks.AsEnumerable().Where(x => x.Field<int>("OrderTypeID") == currentOrderTypeID &&
                                                                                                x.Field<int>("Step") == currentStep && currentOrderTypeID != 0);
            if (dtpendingOpstartOrderTasks.Count() > 0 &&
                dtPendingOrderTasksForCurrentOrderType.Count() <= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Key 0 maps to an empty string. A duplicate template ID, or a template with ID 0, makes
        /// Add throw ArgumentException.
        /// </summary>
        private Dictionary<int, string> GetAllProductGroupTasksDescByID(DataTable productGroupTask)
        {
            Dictionary<int, string> productGroupTasksFromID = new Dictionary<int, string>()
            {
                { 0, ""}
            };
            foreach (DataRow row in productGroupTask.Rows)
            {
                int key = int.Parse(row["ID"].ToString());
                string name = row["Description"].ToString();
                productGroupTasksFromID.Add(key, name);
            }
            return productGroupTasksFromID;
        }
        /// <summary>
        /// Adds and fills ProductGroupID and OrderTypeID on the caller's table in place for
        /// non-deleted lines. A table that already has OrderTypeID is returned unchanged and must
        /// already carry ProductGroupID.
        /// </summary>
        private DataTable AddExtraColumns(DataTable orderLines)
        {
            if (orderLines == null)
                return orderLines;
            if (orderLines.Columns.Contains("OrderTypeID"))
                return orderLines;
            orderLines.Columns.Add("OrderTypeID", typeof(int));
            orderLines.Columns.Add("ProductGroupID", typeof(int));
            foreach (DataRow dr in orderLines.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                // Takes the first group listing the line's ProductID, so product 0 resolves to
                // placeholder group 0 and order type -1. A product in no group makes First throw
                // InvalidOperationException.
                dr["ProductGroupID"] = ProductGroups.Values.Where(x => x.Products.Any(y => y.ID == dr.Field<int>("ProductID"))).First().ID;
                dr["OrderTypeID"] = ProductGroups[int.Parse(dr["ProductGroupID"].ToString())].OrderTypeID;
            }
            return orderLines;
        }
    }
}
