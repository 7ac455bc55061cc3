/*
 * Lets a user build a list of products (by hand from the product group and product combos, or from
 * the lines of an existing order), then drives OrderTasksGenerator to create the first order tasks
 * and advance them one task at a time in a second grid. A second page edits the product group
 * tasks table, which a local repository loads and saves to file. That table, read through
 * ProductGroupTasks, is shared: GetFirstStep checks products against it and the generator receives
 * it. The Load handler must run first, because it fills the lookup tables that the combo handlers
 * and detail lookups read. End Task and Show Next Step reuse the generator and parameters built by
 * Clear and Create Tasks.
 */
using Telerik.WinControls;
using jalvoTra.OrderFlow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace jalvano.OrderTasksGenerators
{
    public partial class frmOrderTasksTest : jalvoTra.mdiChild
    {
        /// <summary>
        /// Selected* fields are set by the two combo handlers, not read back from the combos, and
        /// buttonAddProduct_Click copies them into each new product row.
        /// </summary>
        private int selectedProductID;
        private int selectedProductGroupID;
        private int selectedOrderTypeID;
        private string selectedProductName;
        private string selectedProductGroupName;
        private string selectedOrderTypeName;
        /// <summary>
        /// Gate for SetDataTable: while true the next call binds a product table, after which calls
        /// are ignored until ClearDataSource sets it back to true.
        /// </summary>
        private bool isFirstTime = true;
        /// <summary>
        /// Key passed to LocalData.GetFilePath to show the file behind the product group tasks grid
        /// in the toolbar label.
        /// </summary>
        private string _defaultFileName = "ProductGroupTasks";
        /// <summary>
        /// Built by Clear and Create Tasks and reused by End Task, so tasks advance against the
        /// same generator and parameters.
        /// </summary>
        private OrderTasksGenerator orderTasksGenerator = null;
        private OrderTasksParameters orderTasksParameters = null;
        /// <summary>
        /// Product groups and products are loaded once in Load for the current operator and
        /// filtered in memory by the combo handlers and detail lookups.
        /// </summary>
        private DataTable dtProductGroups = null;
        private DataTable dtProducts = null;
        /// <summary>
        /// Filled on first use by GetOrderTypeName and then cached.
        /// </summary>
        private DataTable dtOrderTypes = null;
        /// <summary>
        /// The grid's data source is the only store for the product group tasks table; a source
        /// that is not a DataTable reads as null.
        /// </summary>
        private DataTable ProductGroupTasks
        {
            get
            {
                return dtgProductGroupTasks.DataSource as DataTable;

            }
            set
            {
                // A null value is ignored, so the grid keeps its current table, for example when a
                // load returns nothing.
                if (value != null )
                {
                    dtgProductGroupTasks.DataSource = value;
                    dtgProductGroupTasks.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);
                }
            }
        }

        /// <summary>
        /// Created in Load; replaced by a repository bound to one task row when a command cell is
        /// clicked, and later saves then go through that replacement.
        /// </summary>
        OrderFlowConditionLocalRepository _orderFlowRepository = null;


        public frmOrderTasksTest()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Saves only when the product group tasks page is active; it reports success either way,
        /// so the order task page has nothing to save.
        /// </summary>
        public override bool OnSave()
        {
            if (tabOrderTask.SelectedPage == tabTestProductGroupTasks)
            {
                SaveFile();
            }
            return true;
        }

        public override bool FormClosing()
        {
            // Clears GroupTaskRepository.TableEditData when the form closes.
            GroupTaskRepository.TableEditData = null;
            return true;
        }

        /// <summary>
        /// Loads lookups for the logged-in operator, binds the three combos, then prepares both
        /// grids; the repository must exist before SetGroupTaskDataSource reads from it.
        /// </summary>
        private void frmOrderTasksTest_Load(object sender, EventArgs e)
        {
            int WLOperatorId = jalvoTra.Helper.loginResult.System.WLOperatorId;
            dtProductGroups = jalvoTra.MDIMain.GetDataTable("select * from ProductGroups with (nolock) Where WLOperatorId = " + WLOperatorId.ToString());
            dtProducts = jalvoTra.MDIMain.GetDataTable("select * from Products with (nolock) Where WLOperatorId = " + WLOperatorId.ToString());

            jalvoTra.mdiChild.SetComboSource(comboBoxProductGroup, dtProductGroups, "Name", "Id");
            jalvoTra.mdiChild.SetComboSource(comboBoxProduct, dtProducts, "Name", "Id");
            jalvoTra.mdiChild.SetComboSource(comBoOrderTypeId, jalvoTra.MDIMain.GetDataTable("select Id,Name from OrderTypes with (nolock)  Where WLOperatorId = " + WLOperatorId.ToString()), "Name", "Id");

            // The handler ignores its arguments, so calling it directly fills the product combo
            // for whichever group the binding left selected.
            comboBox1_SelectedIndexChanged(null, null);
            // isFirstTime is still true here, so this binds an empty products table built by
            // CreateProductsTable.
            SetDataTable(null);
            _orderFlowRepository = new OrderFlowConditionLocalRepository();
            SetGroupTaskDataSource();
            // Reset after binding so that filling the grids does not count as an unsaved edit.
            HasChanges = false;
        }

        private void SetGroupTaskDataSource()
        {
            // Binds the task grid to the repository's conditions and its ProductGroupTasks data,
            // then shows the file path in the label.
            OrderHelper.SetDataSource(dtgProductGroupTasks, _orderFlowRepository.OrderFlowConditions, _orderFlowRepository.LocalData.GetData("ProductGroupTasks"));
            tableNameToolStripLabel.Text = _orderFlowRepository.LocalData.GetFilePath(_defaultFileName);
        }

        /// <summary>
        /// Binds at most once per clear cycle. Example: after Clear, the first Add creates and
        /// binds an empty table; the second Add returns here at once and reuses that table.
        /// </summary>
        private void SetDataTable(DataTable products)
        {
            if (!isFirstTime) return;
            isFirstTime = false;
            if (products == null) products = CreateProductsTable();
            // Matches the table name "OrderLines" given by CreateProductsTable.
            radGridViewProduct.DataMember = "OrderLines";
            radGridViewProduct.DataSource = products;
            // Hides every column, including IDs and schema columns, then shows only the four
            // display columns.
            foreach (Telerik.WinControls.UI.GridViewDataColumn Grd in radGridViewProduct.Columns)
            {
                Grd.IsVisible = false;
            }
            radGridViewProduct.Columns["ProductName"].IsVisible = true;
            radGridViewProduct.Columns["ProductGroupName"].IsVisible = true;
            radGridViewProduct.Columns["OrderTypeName"].IsVisible = true;
            radGridViewProduct.Columns["FirstStep"].IsVisible = true;
            radGridViewProduct.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);

        }
      
        /// <summary>
        /// Filters products to the selected group, records the group name and its order type, then
        /// refreshes the selected product.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProductGroup.SelectedValue == null) return;
            // SelectedValue must be a boxed int, which it is when the combo is bound with "Id" as
            // the value member.
            int? productGroupID = (int)comboBoxProductGroup.SelectedValue;
            selectedProductGroupID =(int) productGroupID;
            var productRows = from row in dtProducts.AsEnumerable()
                              where row.Field<int?>("ProductGroupID") == selectedProductGroupID
                              select row;
            // CopyToDataTable throws on an empty sequence, so the count check comes first; with no
            // products the product combo is emptied.
            if (productRows.Count()> 0)
            {
                comboBoxProduct.DataSource =productRows.CopyToDataTable();
                var productGroupRows = from row in dtProductGroups.AsEnumerable()
                                  where row.Field<int?>("ID") == selectedProductGroupID
                                  select row;
                DataTable ProductGroupDt = productGroupRows.CopyToDataTable();
                if (ProductGroupDt.Rows.Count > 0)
                {
                    selectedProductGroupName = ProductGroupDt.Rows[0]["Name"].ToString();
                    int selectedOrderType = 0;
                    // A DBNull or empty OrderTypeID leaves the order type at 0, which
                    // GetOrderTypeName turns into "" when no type has ID 0.
                    if (ProductGroupDt.Rows[0]["OrderTypeID"] != DBNull.Value)
                    {

                        if (!ProductGroupDt.Rows[0]["OrderTypeID"].ToString().Equals(""))
                        {
                               selectedOrderType = int.Parse(ProductGroupDt.Rows[0]["OrderTypeID"].ToString());
                        }
                   
                    }
                    selectedOrderTypeID = selectedOrderType;
                    selectedOrderTypeName = GetOrderTypeName(selectedOrderTypeID);
                }
                // Called directly so selectedProductID and selectedProductName follow the new
                // product list.
                comboBox2_SelectedIndexChanged(null, null);
            }
            else
            {
                comboBoxProduct.DataSource = null;
            }
        }

        /// <summary>
        /// Stores the selected product ID and looks up its name in dtProducts.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProduct.SelectedValue == null) return;
            selectedProductID = (int)comboBoxProduct.SelectedValue;
            var productRows = from row in dtProducts.AsEnumerable()
                              where row.Field<int?>("ID") == selectedProductID
                              select row;
            DataTable SelectedProduct = productRows.CopyToDataTable();
            if (SelectedProduct.Rows.Count<=0) selectedProductName = "";
            selectedProductName = SelectedProduct.Rows[0]["Name"].ToString();
        }

        /// <summary>
        /// Checks run in order: group chosen, product chosen, the group has at least one step in
        /// ProductGroupTasks, then no duplicate product; only then is a row added.
        /// </summary>
        private void buttonAddProduct_Click(object sender, EventArgs e)
        {
            if (comboBoxProductGroup.SelectedValue == null)
            {
                
                RadMessageBox.Show(Translations.Translation.GetTranslation(radLabel1.Text) + " " + Translations.Translation.GetTranslation("cannot be empty!"), Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                comboBoxProductGroup.Focus();
                return;
            }
            if (comboBoxProduct.SelectedValue == null)
            {
                MessageBox.Show("Please select the product");
                comboBoxProduct.Focus();
                return;
            }
            int firstStep = GetFirstStep((int)comboBoxProductGroup.SelectedValue);
            if (firstStep == -1)
            {
                MessageBox.Show("The Selected Product Group Not In Product Group Tasks");
                return;
            }

            // Creates the products table only if none is bound since the last clear;
            // CheckSameProductID needs a bound table.
            SetDataTable(null);
            bool SameProductIDExist = CheckSameProductID();
            if (SameProductIDExist)
            {
                
                MessageBox.Show("The Selected Product Already Exist");
                return;
            }
            DataTable dt = radGridViewProduct.DataSource as DataTable;
            DataRow dr = dt.NewRow();
            dr["ProductID"] = selectedProductID;
            dr["ProductGroupID"] = selectedProductGroupID;
            dr["OrderTypeID"] = selectedOrderTypeID;
            dr["ProductName"] = selectedProductName;
            dr["ProductGroupName"] = selectedProductGroupName;
            dr["OrderTypeName"] = selectedOrderTypeName;
            // FirstStep is a string column, so the int step is stored as text.
            dr["FirstStep"] = firstStep;
            dt.Rows.Add(dr);
            radGridViewProduct.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);


        }

        /// <summary>
        /// Compares IDs as strings because ProductID comes from the OrderLines schema as an untyped
        /// column; deleted rows are skipped because reading their values throws.
        /// </summary>
        private bool CheckSameProductID()
        {
            bool res = false;
            DataTable dtProduct = radGridViewProduct.DataSource as DataTable;
            foreach(DataRow dr in  dtProduct.Rows)
            {
                if(dr.RowState == DataRowState.Deleted)
                    continue;
                if (dr["ProductID"].ToString() == selectedProductID.ToString())
                {
                    res = true;
                    break;
                }
            }
            return res;
          
        }

        /// <summary>
        /// Returns the lowest Step for the group in ProductGroupTasks, or -1 when the group has no
        /// rows. Example: steps 3, 1, 2 give 1. Matching rows need a non-null Step, since
        /// Field&lt;int&gt; cannot read DBNull.
        /// </summary>
        private int GetFirstStep(int productGroupID)
        {
            var productGroupTaskRows = (from row in ProductGroupTasks.AsEnumerable()
                                        where row.Field<int?>("ProductGroupID") == productGroupID
                                        orderby row.Field<int>("Step")
                                        select row.Field<int>("Step"));

            if (productGroupTaskRows.Count() <= 0) return -1;

            return productGroupTaskRows.First();
        }

        /// <summary>
        /// Reads all order types without an operator filter, unlike the combo in Load, and returns
        /// "" for an unknown ID.
        /// </summary>
        private string GetOrderTypeName(int orderTypeId)
        {
            if (dtOrderTypes == null)
            {
                dtOrderTypes = new DataTable();
                dtOrderTypes = jalvoTra.MDIMain.GetDataTable("select ID,Name from OrderTypes with(nolock) ");
            }
            var orderTypeRows = from row in dtOrderTypes.AsEnumerable()
                                where row.Field<int?>("ID") ==  orderTypeId
                                select row;
            if (orderTypeRows.OfType<DataRow>().Count() > 0)
            {
                DataTable OrderTypeIdDT = orderTypeRows.CopyToDataTable();
                if (OrderTypeIdDT.Rows.Count <= 0) return "";
                return OrderTypeIdDT.Rows[0]["Name"].ToString();

            }
            else
                return "";
        }

        /// <summary>
        /// Requires at least one product and a chosen order type, then builds a fresh task table,
        /// generator and parameters and asks for the first tasks.
        /// </summary>
        private void buttonClearCreateTasks_Click(object sender, EventArgs e)
        {
            if(radGridViewProduct.RowCount <=0)
            {
                MessageBox.Show("Please fill the product first ");
                return;
            }
            if(comBoOrderTypeId.SelectedValue==null)
            {
                MessageBox.Show("Please select the type of order");
                return;
            }

            DataTable dtOrderTasksData = CreateOrderTasksColumns();

            DataTable dtProductGroupsToStart = radGridViewProduct.DataSource as DataTable;

            orderTasksParameters = new OrderTasksParameters(dtProductGroupsToStart, (int)comBoOrderTypeId.SelectedValue, ProductGroupTasks);
            orderTasksGenerator = new OrderTasksGenerator(orderTasksParameters);
            // -1 stands for no current task, so the generator returns the tasks that start the
            // flow for the listed products.
            List<DataRow> drResult = orderTasksGenerator.GetNextOrderTasks(false, dtProductGroupsToStart, dtOrderTasksData, -1, true);
            if (drResult != null)
            {
                foreach (DataRow dr in drResult)
                {
                    // IDs run 1..n in add order. Example: three rows on an empty table get IDs 1,
                    // 2 and 3. End Task reads this ID back from the grid.
                    dr["ID"] = (dtOrderTasksData.Rows.Count + 1);
                    dtOrderTasksData.Rows.Add(dr);
                }
            }
            // Marks the new rows as unchanged before binding the table to the task grid.
            dtOrderTasksData.AcceptChanges();
            radGridViewCompanyOrderTask.DataSource = dtOrderTasksData;

            // Hides all columns, then shows the ones a tester follows: group, step, priority, task
            // name, status, times and StopNextSteps.
            foreach (Telerik.WinControls.UI.GridViewDataColumn Grd in radGridViewCompanyOrderTask.Columns)
            {
                Grd.IsVisible = false;
            }

            radGridViewCompanyOrderTask.Columns["ProductGroupName"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["Step"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["Priority"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["ProductGroupTaskName"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["TaskStatus"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["StartTime"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["EndTime"].IsVisible = true;
            radGridViewCompanyOrderTask.Columns["StopNextSteps"].IsVisible = true;

            radGridViewCompanyOrderTask.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);

        }

        /// <summary>
        /// Typed columns come first; every other column of the OrderTasks schema is added by name
        /// only and so has type string, such as StartTime, EndTime and StopNextSteps.
        /// </summary>
        private DataTable CreateOrderTasksColumns()
        {
            DataTable dtNew = new DataTable();
            dtNew.Columns.Add("ID", typeof(int));
            dtNew.Columns.Add("ProductGroupID", typeof(int));
            dtNew.Columns.Add("ProductGroupTaskID", typeof(int));
            // Typed as int so the cast in radGridViewCompanyOrderTask_SelectionChanged reads it.
            dtNew.Columns.Add("TaskStatusID", typeof(int));
            dtNew.Columns.Add("OrderTypeID", typeof(int));

            dtNew.Columns.Add("ProductGroupName", typeof(string));
            dtNew.Columns.Add("Step", typeof(string));
            dtNew.Columns.Add("Priority", typeof(string));
            dtNew.Columns.Add("ProductGroupTaskName", typeof(string));
            dtNew.Columns.Add("TaskStatus", typeof(string));

            // The query is used only for its column list.
            DataTable dtFilds = jalvoTra.MDIMain.GetDataTable("select * from OrderTasks  with(nolock) where id = -1");
            foreach (System.Data.DataColumn Dcol in dtFilds.Columns)
            {
                if (!dtNew.Columns.Contains(Dcol.ColumnName))
                    dtNew.Columns.Add(Dcol.ColumnName);
            }

            return dtNew;
        }

        private void buttonClearProducts_Click(object sender, EventArgs e)
        {
            ClearDataSource();
        }

        /// <summary>
        /// Unbinds the products and reopens SetDataTable, so the next Add or order load binds a new
        /// table.
        /// </summary>
        private void ClearDataSource()
        {
            isFirstTime = true;
            radGridViewProduct.DataSource = null;

        }

        /// <summary>
        /// sender doubles as a flag: Show Next Step passes true, and a real click passes the
        /// Button, which becomes false.
        /// </summary>
        private void buttonEndTask_Click(object sender, EventArgs e)
        {
            if (!(sender is bool))
            {
                sender = false;
            }
            bool showNextStep = (bool)sender;
            if (radGridViewCompanyOrderTask.CurrentRow == null) return;



            if (orderTasksGenerator == null)
            {
                orderTasksGenerator = new OrderTasksGenerator(orderTasksParameters);
            }
            // Uses the sequential ID written when the task row was added.
            int orderTaskId = int.Parse(radGridViewCompanyOrderTask.CurrentRow.Cells["ID"].Value.ToString());
            // The grid row index is used as the row position in the DataTable, so the two orders
            // must match.
            int index = (radGridViewCompanyOrderTask.CurrentRow.Index);
            DataTable dtOrderTasksData = radGridViewCompanyOrderTask.DataSource as DataTable;
            // StopNextSteps is a string column; "True" closes the task as status 4, filling
            // StartTime if empty and EndTime, and returns before the generator is asked for
            // follow-up tasks.
            if (dtOrderTasksData.Rows[index]["StopNextSteps"] != DBNull.Value)
            {
                        if (bool.Parse(dtOrderTasksData.Rows[index]["StopNextSteps"].ToString()))
                        {
                            dtOrderTasksData.Rows[index]["TaskStatus"] = "Closed";
                            dtOrderTasksData.Rows[index]["TaskStatusID"] = 4;
                            if (dtOrderTasksData.Rows[index]["StartTime"] == DBNull.Value)
                            {
                                dtOrderTasksData.Rows[index]["StartTime"] = DateTime.Now;
                            }
                            dtOrderTasksData.Rows[index]["EndTime"] = DateTime.Now;
                            return;
                        }
            }
            
            DataTable dtProductGroupsToStart = radGridViewProduct.DataSource as DataTable;
            // Passes the current task ID and the flag so the generator returns the tasks that
            // follow; each is appended with the next sequential ID.
            List<DataRow> drResult = orderTasksGenerator.GetNextOrderTasks(showNextStep, dtProductGroupsToStart, dtOrderTasksData, orderTaskId, true);
            if (drResult != null)
            {
                foreach (DataRow dr in drResult)
                {
                    dr["ID"] = (dtOrderTasksData.Rows.Count + 1);
                    dtOrderTasksData.Rows.Add(dr);
                }
            }
            dtOrderTasksData.AcceptChanges();
            radGridViewCompanyOrderTask.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);

        }

        /// <summary>
        /// Loads the order's lines whose products belong to groups with task rows for the current
        /// operator in the database, then fills the display columns.
        /// </summary>
        private void buttonCreateNewOrder_Click(object sender, EventArgs e)
        {
            string strQ = "select * from OrderLines with(nolock) where orderid = " + ((int)numericOrderID.Value).ToString();
            strQ += " and ProductId in (Select Id from Products with(nolock)  Where ProductGroupID in";
            strQ += " (Select ProductGroupId from ProductGroupTasks with(nolock) Where WlOperatorId = "+ jalvoTra.Helper.loginResult.System.WLOperatorId.ToString()+"))";
            DataTable dtOrders = jalvoTra.MDIMain.GetDataTable(strQ);
            if (dtOrders.Rows.Count == 0)
            {
                MessageBox.Show("The order Id do not have any products");
                numericOrderID.Focus();
                return;
            }
            // Sets the order type combo from the Orders row so Clear and Create Tasks uses the
            // order's own type.
            comBoOrderTypeId.SelectedValue = (int)jalvoTra.MDIMain.ExecuteScalar("select OrderTypeId from Orders with (nolock) where Id = " + ((int)numericOrderID.Value).ToString());
            // Must run before SetDataTable below; otherwise isFirstTime may be false and the
            // loaded lines would not be bound.
            ClearDataSource();
            dtOrders.Columns.Add("ProductGroupID", typeof(int));
            dtOrders.Columns.Add("OrderTypeID", typeof(int));
            dtOrders.Columns.Add("ProductName", typeof(string));
            dtOrders.Columns.Add("ProductGroupName", typeof(string));
            dtOrders.Columns.Add("OrderTypeName", typeof(string));
            dtOrders.Columns.Add("FirstStep", typeof(string));
            int OrderTypeId = 0;
            int ProductGroupId = 0;
            int ProductId;
            string ProdcutGroupName,ProductName="";
            foreach (DataRow dr in dtOrders.Rows)
            {
                ProductId =int.Parse(dr["ProductID"].ToString());
                ProductGroupId= GetProductsDetails(ProductId,ref ProductName);
                dr["ProductGroupID"] = ProductGroupId;
                ProdcutGroupName = GetProdcutGroupDetails(ProductGroupId,ref OrderTypeId);
                dr["ProductGroupName"] = ProdcutGroupName;
                dr["OrderTypeID"] = OrderTypeId;
                dr["OrderTypeName"] = GetOrderTypeName(OrderTypeId);
                dr["ProductName"] = ProductName;
                // Read from the in-memory ProductGroupTasks table, not the database used by the
                // query, so a group missing there shows -1.
                dr["FirstStep"] = GetFirstStep(ProductGroupId);
                
            }
            SetDataTable(dtOrders);
            radGridViewProduct.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedDataCells | Telerik.WinControls.UI.BestFitColumnMode.AllCells | Telerik.WinControls.UI.BestFitColumnMode.HeaderCells);
        }

        /// <summary>
        /// Returns the group name and passes its order type back through the ref, which is 0 when
        /// the group is unknown or has no type.
        /// </summary>
        private string GetProdcutGroupDetails(int ProductGroupID,ref int OrderTypeID)
        {
            OrderTypeID = 0;
            var ProductGroupRows = from row in dtProductGroups.AsEnumerable()
                              where row.Field<int?>("ID") == ProductGroupID
                              select row;
            if (ProductGroupRows.OfType<DataRow>().Count() > 0)
            {
                DataTable tempDt = ProductGroupRows.CopyToDataTable();
                if (tempDt.Rows.Count <= 0) return "";
                if (tempDt.Rows[0]["OrderTypeID"] != DBNull.Value)
                {
                    OrderTypeID = int.Parse(tempDt.Rows[0]["OrderTypeID"].ToString());
                }
                return tempDt.Rows[0]["Name"].ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Returns the product's group ID, or 0 when the product is unknown or has no group; the
        /// name is reset to "" first so a failed lookup leaves nothing from the last row.
        /// </summary>
        private int  GetProductsDetails(int ProductID,ref string ProductName)
        {
            int  ProductGroupID = 0;
            ProductName = "";
            var productRows = from row in dtProducts.AsEnumerable()
                              where row.Field<int?>("ID") ==  ProductID
                              select row;
            if (productRows.OfType<DataRow>().Count() > 0)
            {
                DataTable tempDt = productRows.CopyToDataTable();
                if (tempDt.Rows.Count <= 0) return 0;
                ProductName = tempDt.Rows[0]["Name"].ToString();
                if (tempDt.Rows[0]["ProductGroupID"] != DBNull.Value)
                {
                    ProductGroupID = int.Parse(tempDt.Rows[0]["ProductGroupID"].ToString());
                }
                return ProductGroupID;

            }
            else
                return 0;
        }

        private void buttonShowNextStep_Click(object sender, EventArgs e)
        {
            // Passes true in place of a sender so buttonEndTask_Click asks the generator to show
            // the next step.
            buttonEndTask_Click(true,null);
        }

        /// <summary>
        /// Starts with the display columns, then adds every OrderLines schema column by name, each
        /// as a string column.
        /// </summary>
        private DataTable CreateProductsTable()
        {
            DataTable dtNew = new DataTable("OrderLines");
            dtNew.TableName = "OrderLines";
            dtNew.Columns.Add("ProductGroupID", typeof(int));
            dtNew.Columns.Add("OrderTypeID", typeof(int));

            dtNew.Columns.Add("ProductName", typeof(string));
            dtNew.Columns.Add("ProductGroupName", typeof(string));
            dtNew.Columns.Add("OrderTypeName", typeof(string));
            dtNew.Columns.Add("FirstStep", typeof(string));

            DataTable dtFilds = jalvoTra.MDIMain.GetDataTable("select * from OrderLines  where id =-1 ");
            foreach (System.Data.DataColumn Dcol in dtFilds.Columns)
            {
                if (!dtNew.Columns.Contains(Dcol.ColumnName))
                    dtNew.Columns.Add(Dcol.ColumnName);
            }

            return dtNew;
        }

        private void numericOrderID_Enter(object sender, EventArgs e)
        {
            // A zero value has its text cleared on entry so the user can type an ID without
            // deleting the 0 first.
            if (numericOrderID.Value == 0)
            {
                numericOrderID.ResetText();
                numericOrderID.Focus();
            }
        }

        /// <summary>
        /// Enables End Task and Show Next Step only for a task that is not status 4, the closed
        /// status set by buttonEndTask_Click; a null status leaves the buttons unchanged.
        /// </summary>
        private void radGridViewCompanyOrderTask_SelectionChanged(object sender, EventArgs e)
        {
            if (radGridViewCompanyOrderTask.Rows.Count == 0) return;
            if (radGridViewCompanyOrderTask.CurrentRow.Cells["TaskstatusID"].Value == null) return;
            int TaskStatusId = (int)radGridViewCompanyOrderTask.CurrentRow.Cells["TaskstatusID"].Value;
            if (TaskStatusId == 4)
            {
                buttonShowNextStep.Enabled = buttonEndTask.Enabled = false;
                return;
            }
            buttonShowNextStep.Enabled = buttonEndTask.Enabled = true;
        }

        #region ProductGroup Tasks

        /// <summary>
        /// Inserts a row at the top with default step, priority, description and department for the
        /// current operator; ProductGroupTasks must hold these columns.
        /// </summary>
        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            DataRow row = ProductGroupTasks.NewRow();
            row["WLOperatorID"] = jalvoTra.Helper.loginResult.System.WLOperatorId;
            row["Step"] = 0;
            row["Priority"] = 0;
            row["Description"] = "Description";
            row["DepartmentID"] = 1;
            ProductGroupTasks.Rows.InsertAt(row, 0);

        }

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            // Loads the table through the repository's local data; if the load returns null, the
            // setter keeps the current grid.
            DataTable openDt = _orderFlowRepository.LocalData.LoadFile(this.Text,"ProductGroupTasks");
            BindData(openDt);
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        private void saveAstoolStripButton_Click(object sender, EventArgs e)
        {
            // After a successful save of the tasks table, the repository's OrderFlowConditions are
            // saved too and the grid is rebound to the repository's saved copy.
            if (_orderFlowRepository.LocalData.SaveFileAs(ProductGroupTasks))
            {
                _orderFlowRepository.LocalData.SaveFile(_orderFlowRepository.OrderFlowConditions);
                BindData(_orderFlowRepository.LocalData.GetData("ProductGroupTasks"));
            }
        }

        private void SaveFile()
        {
            if (_orderFlowRepository.LocalData.SaveFile(ProductGroupTasks))
            {
                _orderFlowRepository.LocalData.SaveFile(_orderFlowRepository.OrderFlowConditions);
                BindData(_orderFlowRepository.LocalData.GetData("ProductGroupTasks"));
            }
        }

        /// <summary>
        /// Rebinds the grid and refreshes the file path label.
        /// </summary>
        private void BindData( DataTable dt)
        {
            ProductGroupTasks = dt;
            tableNameToolStripLabel.Text = _orderFlowRepository.LocalData.GetFilePath(_defaultFileName);
        }

        /// <summary>
        /// Opens the dependent product group dialog for the current row's ID; the new repository
        /// stays in use after the dialog closes.
        /// </summary>
        private void dtgProductGroupTasks_CommandCellClick(object sender, EventArgs e)
        {
            if (dtgProductGroupTasks.CurrentRow != null && dtgProductGroupTasks.Columns.Contains("DependentProductGroup"))
            {
                _orderFlowRepository = new OrderFlowConditionLocalRepository((int)dtgProductGroupTasks.CurrentRow.Cells["ID"].Value);
                frmDependentProductGroup form = new frmDependentProductGroup(_orderFlowRepository);
                if (form.ShowDialog(jalvoTra.RadMain.Instance) == DialogResult.OK)
                {
                    // After OK, when the new repository has no ProductGroupTasks data yet, the
                    // current table is saved into it and the grid is rebound from it.
                    if (!_orderFlowRepository.LocalData.IsExist("ProductGroupTasks"))
                    {
                        _orderFlowRepository.LocalData.SaveFile(ProductGroupTasks);
                        BindData(_orderFlowRepository.LocalData.GetData("ProductGroupTasks"));
                    }
                }
            }
        }
        #endregion

    }
}
