namespace jalvano.OrderTasksGenerators
{
    partial class frmOrderTasksTest
    {
        private System.Windows.Forms.ComboBox comboBoxProductGroup;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private System.Windows.Forms.ComboBox comboBoxProduct;
        private System.Windows.Forms.Button buttonAddProduct;
        private System.Windows.Forms.Button buttonClearCreateTasks;
        private System.Windows.Forms.Button buttonClearProducts;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private System.Windows.Forms.Button buttonEndTask;
        private System.Windows.Forms.NumericUpDown numericOrderID;
        private System.Windows.Forms.Button buttonCreateNewOrder;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox4;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox5;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private System.Windows.Forms.Button buttonShowNextStep;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        public Telerik.WinControls.UI.RadGridView radGridViewProduct;
        public Telerik.WinControls.UI.RadGridView radGridViewCompanyOrderTask;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private System.Windows.Forms.ComboBox comBoOrderTypeId;
        private Telerik.WinControls.UI.RadPageView tabOrderTask;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage1;
        private Telerik.WinControls.UI.RadPageViewPage tabTestProductGroupTasks;
        private Telerik.WinControls.UI.RadGridView dtgProductGroupTasks;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton saveAstoolStripButton;
        private System.Windows.Forms.ToolStripLabel tableNameToolStripLabel;

        private System.ComponentModel.IContainer components = null;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOrderTasksTest));
            this.dtgProductGroupTasks = new Telerik.WinControls.UI.RadGridView();
            this.comboBoxProductGroup = new System.Windows.Forms.ComboBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.comboBoxProduct = new System.Windows.Forms.ComboBox();
            this.buttonAddProduct = new System.Windows.Forms.Button();
            this.radGroupBox5 = new Telerik.WinControls.UI.RadGroupBox();
            this.comBoOrderTypeId = new System.Windows.Forms.ComboBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.buttonCreateNewOrder = new System.Windows.Forms.Button();
            this.numericOrderID = new System.Windows.Forms.NumericUpDown();
            this.radGroupBox4 = new Telerik.WinControls.UI.RadGroupBox();
            this.buttonClearProducts = new System.Windows.Forms.Button();
            this.buttonClearCreateTasks = new System.Windows.Forms.Button();
            this.radGroupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.buttonShowNextStep = new System.Windows.Forms.Button();
            this.buttonEndTask = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radGridViewProduct = new Telerik.WinControls.UI.RadGridView();
            this.radGridViewCompanyOrderTask = new Telerik.WinControls.UI.RadGridView();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.tabOrderTask = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewPage1 = new Telerik.WinControls.UI.RadPageViewPage();
            this.tabTestProductGroupTasks = new Telerik.WinControls.UI.RadPageViewPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveAstoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tableNameToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProductGroupTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProductGroupTasks.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox5)).BeginInit();
            this.radGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOrderID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox4)).BeginInit();
            this.radGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).BeginInit();
            this.radGroupBox3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewCompanyOrderTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewCompanyOrderTask.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabOrderTask)).BeginInit();
            this.tabOrderTask.SuspendLayout();
            this.radPageViewPage1.SuspendLayout();
            this.tabTestProductGroupTasks.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dtgProductGroupTasks
            // 
            this.dtgProductGroupTasks.AutoGenerateHierarchy = true;
            this.dtgProductGroupTasks.AutoSizeRows = true;
            this.dtgProductGroupTasks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.dtgProductGroupTasks.ColumnChooserSortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            this.dtgProductGroupTasks.Cursor = System.Windows.Forms.Cursors.Default;
            this.dtgProductGroupTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgProductGroupTasks.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.dtgProductGroupTasks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtgProductGroupTasks.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dtgProductGroupTasks.Location = new System.Drawing.Point(0, 25);
            // 
            // 
            // 
            this.dtgProductGroupTasks.MasterTemplate.AllowAddNewRow = false;

            this.dtgProductGroupTasks.Name = "dtgProductGroupTasks";
            //
            // 
            // 
            this.dtgProductGroupTasks.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dtgProductGroupTasks.ShowGroupPanel = false;
            this.dtgProductGroupTasks.Size = new System.Drawing.Size(1361, 566);
            this.dtgProductGroupTasks.TabIndex = 2;
            this.dtgProductGroupTasks.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.dtgProductGroupTasks_CommandCellClick);
            // 
            // comboBoxProductGroup
            // 
            this.comboBoxProductGroup.FormattingEnabled = true;
            this.comboBoxProductGroup.Location = new System.Drawing.Point(89, 22);
            this.comboBoxProductGroup.Name = "comboBoxProductGroup";
            this.comboBoxProductGroup.Size = new System.Drawing.Size(174, 21);
            this.comboBoxProductGroup.TabIndex = 6;
            this.comboBoxProductGroup.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(4, 23);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(80, 18);
            this.radLabel1.TabIndex = 7;
            this.radLabel1.Text = "Product Group";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(39, 61);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(45, 18);
            this.radLabel2.TabIndex = 9;
            this.radLabel2.Text = "Product";
            // 
            // comboBoxProduct
            // 
            this.comboBoxProduct.DisplayMember = "ID";
            this.comboBoxProduct.FormattingEnabled = true;
            this.comboBoxProduct.Location = new System.Drawing.Point(89, 60);
            this.comboBoxProduct.Name = "comboBoxProduct";
            this.comboBoxProduct.Size = new System.Drawing.Size(174, 21);
            this.comboBoxProduct.TabIndex = 8;
            this.comboBoxProduct.ValueMember = "ID";
            this.comboBoxProduct.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // buttonAddProduct
            // 
            this.buttonAddProduct.Location = new System.Drawing.Point(271, 60);
            this.buttonAddProduct.Name = "buttonAddProduct";
            this.buttonAddProduct.Size = new System.Drawing.Size(70, 21);
            this.buttonAddProduct.TabIndex = 10;
            this.buttonAddProduct.Text = "Add";
            this.buttonAddProduct.UseVisualStyleBackColor = true;
            this.buttonAddProduct.Click += new System.EventHandler(this.buttonAddProduct_Click);
            // 
            // radGroupBox5
            // 
            this.radGroupBox5.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox5.Controls.Add(this.comBoOrderTypeId);
            this.radGroupBox5.Controls.Add(this.radLabel4);
            this.radGroupBox5.Controls.Add(this.radLabel3);
            this.radGroupBox5.Controls.Add(this.buttonCreateNewOrder);
            this.radGroupBox5.Controls.Add(this.numericOrderID);
            this.radGroupBox5.HeaderText = "Add Order By ID";
            this.radGroupBox5.Location = new System.Drawing.Point(365, 5);
            this.radGroupBox5.Name = "radGroupBox5";
            this.radGroupBox5.Size = new System.Drawing.Size(224, 89);
            this.radGroupBox5.TabIndex = 15;
            this.radGroupBox5.Text = "Add Order By ID";
           
            // 
            // comBoOrderTypeId
            // 
            this.comBoOrderTypeId.DisplayMember = "ID";
            this.comBoOrderTypeId.FormattingEnabled = true;
            this.comBoOrderTypeId.Location = new System.Drawing.Point(86, 58);
            this.comBoOrderTypeId.Name = "comBoOrderTypeId";
            this.comBoOrderTypeId.Size = new System.Drawing.Size(130, 21);
            this.comBoOrderTypeId.TabIndex = 16;
            this.comBoOrderTypeId.ValueMember = "ID";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(5, 60);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(75, 18);
            this.radLabel4.TabIndex = 15;
            this.radLabel4.Text = "Order Type Id";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(4, 25);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(49, 18);
            this.radLabel3.TabIndex = 14;
            this.radLabel3.Text = "Order ID";
            // 
            // buttonCreateNewOrder
            // 
            this.buttonCreateNewOrder.Location = new System.Drawing.Point(151, 23);
            this.buttonCreateNewOrder.Name = "buttonCreateNewOrder";
            this.buttonCreateNewOrder.Size = new System.Drawing.Size(66, 21);
            this.buttonCreateNewOrder.TabIndex = 13;
            this.buttonCreateNewOrder.Text = "Create";
            this.buttonCreateNewOrder.UseVisualStyleBackColor = true;
            this.buttonCreateNewOrder.Click += new System.EventHandler(this.buttonCreateNewOrder_Click);
            // 
            // numericOrderID
            // 
            this.numericOrderID.Location = new System.Drawing.Point(57, 23);
            this.numericOrderID.Maximum = new decimal(new int[] {
            1569325056,
            23283064,
            0,
            0});
            this.numericOrderID.Name = "numericOrderID";
            this.numericOrderID.Size = new System.Drawing.Size(90, 20);
            this.numericOrderID.TabIndex = 0;
            this.numericOrderID.Enter += new System.EventHandler(this.numericOrderID_Enter);
            // 
            // radGroupBox4
            // 
            this.radGroupBox4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox4.Controls.Add(this.comboBoxProductGroup);
            this.radGroupBox4.Controls.Add(this.buttonClearProducts);
            this.radGroupBox4.Controls.Add(this.radLabel1);
            this.radGroupBox4.Controls.Add(this.buttonAddProduct);
            this.radGroupBox4.Controls.Add(this.radLabel2);
            this.radGroupBox4.Controls.Add(this.comboBoxProduct);
            this.radGroupBox4.HeaderText = "Add Orders Manually";
            this.radGroupBox4.Location = new System.Drawing.Point(10, 5);
            this.radGroupBox4.Name = "radGroupBox4";
            this.radGroupBox4.Size = new System.Drawing.Size(349, 89);
            this.radGroupBox4.TabIndex = 15;
            this.radGroupBox4.Text = "Add Orders Manually";
          
            // 
            // buttonClearProducts
            // 
            this.buttonClearProducts.Location = new System.Drawing.Point(271, 22);
            this.buttonClearProducts.Name = "buttonClearProducts";
            this.buttonClearProducts.Size = new System.Drawing.Size(70, 21);
            this.buttonClearProducts.TabIndex = 11;
            this.buttonClearProducts.Text = "Clear";
            this.buttonClearProducts.UseVisualStyleBackColor = true;
            this.buttonClearProducts.Click += new System.EventHandler(this.buttonClearProducts_Click);
            // 
            // buttonClearCreateTasks
            // 
            this.buttonClearCreateTasks.Location = new System.Drawing.Point(3, 44);
            this.buttonClearCreateTasks.Name = "buttonClearCreateTasks";
            this.buttonClearCreateTasks.Size = new System.Drawing.Size(131, 27);
            this.buttonClearCreateTasks.TabIndex = 13;
            this.buttonClearCreateTasks.Text = "Clear and Create Tasks";
            this.buttonClearCreateTasks.UseVisualStyleBackColor = true;
            this.buttonClearCreateTasks.Click += new System.EventHandler(this.buttonClearCreateTasks_Click);
            // 
            // radGroupBox3
            // 
            this.radGroupBox3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox3.Controls.Add(this.buttonShowNextStep);
            this.radGroupBox3.Controls.Add(this.buttonEndTask);
            this.radGroupBox3.Controls.Add(this.buttonClearCreateTasks);
            this.radGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox3.HeaderText = "";
            this.radGroupBox3.Location = new System.Drawing.Point(603, 3);
            this.radGroupBox3.Name = "radGroupBox3";
            this.radGroupBox3.Size = new System.Drawing.Size(755, 98);
            this.radGroupBox3.TabIndex = 14;
          
            // 
            // buttonShowNextStep
            // 
            this.buttonShowNextStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowNextStep.Enabled = false;
            this.buttonShowNextStep.Location = new System.Drawing.Point(644, 39);
            this.buttonShowNextStep.Name = "buttonShowNextStep";
            this.buttonShowNextStep.Size = new System.Drawing.Size(101, 27);
            this.buttonShowNextStep.TabIndex = 15;
            this.buttonShowNextStep.Text = "Show Next Step";
            this.buttonShowNextStep.UseVisualStyleBackColor = true;
            this.buttonShowNextStep.Click += new System.EventHandler(this.buttonShowNextStep_Click);
            // 
            // buttonEndTask
            // 
            this.buttonEndTask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEndTask.Enabled = false;
            this.buttonEndTask.Location = new System.Drawing.Point(537, 39);
            this.buttonEndTask.Name = "buttonEndTask";
            this.buttonEndTask.Size = new System.Drawing.Size(101, 27);
            this.buttonEndTask.TabIndex = 14;
            this.buttonEndTask.Text = "End Task";
            this.buttonEndTask.UseVisualStyleBackColor = true;
            this.buttonEndTask.Click += new System.EventHandler(this.buttonEndTask_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 600F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.radGridViewProduct, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radGridViewCompanyOrderTask, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.radGroupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radGroupBox3, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 201F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1361, 591);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // radGridViewProduct
            // 
            this.radGridViewProduct.AutoGenerateHierarchy = true;
            this.radGridViewProduct.AutoSizeRows = true;
            this.radGridViewProduct.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.radGridViewProduct.Cursor = System.Windows.Forms.Cursors.Default;
            this.radGridViewProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridViewProduct.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radGridViewProduct.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radGridViewProduct.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radGridViewProduct.Location = new System.Drawing.Point(3, 107);
            // 
            // 
            // 
            this.radGridViewProduct.MasterTemplate.AllowAddNewRow = false;
           
            this.radGridViewProduct.MasterTemplate.DataMember = "Orders";
            this.radGridViewProduct.MasterTemplate.MultiSelect = true;
            this.radGridViewProduct.Name = "radGridViewProduct";
            // 
            // 
            // 
            this.radGridViewProduct.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radGridViewProduct.ShowGroupPanel = false;
            this.radGridViewProduct.Size = new System.Drawing.Size(594, 481);
            this.radGridViewProduct.TabIndex = 17;
            this.radGridViewProduct.Text = "radGridView2";
            // 
            // radGridViewCompanyOrderTask
            // 
            this.radGridViewCompanyOrderTask.AutoGenerateHierarchy = true;
            this.radGridViewCompanyOrderTask.AutoSizeRows = true;
            this.radGridViewCompanyOrderTask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.radGridViewCompanyOrderTask.Cursor = System.Windows.Forms.Cursors.Default;
            this.radGridViewCompanyOrderTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridViewCompanyOrderTask.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radGridViewCompanyOrderTask.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radGridViewCompanyOrderTask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radGridViewCompanyOrderTask.Location = new System.Drawing.Point(603, 107);
            // 
            // 
            // 
            this.radGridViewCompanyOrderTask.MasterTemplate.AllowAddNewRow = false;
            
            this.radGridViewCompanyOrderTask.MasterTemplate.DataMember = "Orders";
            this.radGridViewCompanyOrderTask.MasterTemplate.MultiSelect = true;
            this.radGridViewCompanyOrderTask.Name = "radGridViewCompanyOrderTask";
            this.radGridViewCompanyOrderTask.ReadOnly = true;
            // 
            // 
            // 
            this.radGridViewCompanyOrderTask.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radGridViewCompanyOrderTask.ShowGroupPanel = false;
            this.radGridViewCompanyOrderTask.Size = new System.Drawing.Size(755, 481);
            this.radGridViewCompanyOrderTask.TabIndex = 16;
            this.radGridViewCompanyOrderTask.Text = "RadGridView1";
            this.radGridViewCompanyOrderTask.SelectionChanged += new System.EventHandler(this.radGridViewCompanyOrderTask_SelectionChanged);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.radGroupBox5);
            this.radGroupBox1.Controls.Add(this.radGroupBox4);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(594, 98);
            this.radGroupBox1.TabIndex = 11;
            
            // 
            // tabOrderTask
            // 
            this.tabOrderTask.Controls.Add(this.radPageViewPage1);
            this.tabOrderTask.Controls.Add(this.tabTestProductGroupTasks);
            this.tabOrderTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabOrderTask.Location = new System.Drawing.Point(0, 0);
            this.tabOrderTask.Name = "tabOrderTask";
            //
            // 
            // 
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.tabOrderTask.GetChildAt(0))).StripButtons = ((Telerik.WinControls.UI.StripViewButtons)(-1));
            this.tabOrderTask.SelectedPage = this.radPageViewPage1;
            this.tabOrderTask.Size = new System.Drawing.Size(1382, 639);
            this.tabOrderTask.TabIndex = 16;
            this.tabOrderTask.Text = "radPageView1";
            // 
            // radPageViewPage1
            // 
            this.radPageViewPage1.Controls.Add(this.tableLayoutPanel1);
            this.radPageViewPage1.ItemSize = new System.Drawing.SizeF(94F, 28F);
            this.radPageViewPage1.Location = new System.Drawing.Point(10, 37);
            this.radPageViewPage1.Name = "radPageViewPage1";
            this.radPageViewPage1.Size = new System.Drawing.Size(1361, 591);
            this.radPageViewPage1.Text = "Test Order Task";
            // 
            // tabTestProductGroupTasks
            // 
            this.tabTestProductGroupTasks.Controls.Add(this.dtgProductGroupTasks);
            this.tabTestProductGroupTasks.Controls.Add(this.toolStrip1);
            this.tabTestProductGroupTasks.ItemSize = new System.Drawing.SizeF(143F, 28F);
            this.tabTestProductGroupTasks.Location = new System.Drawing.Point(10, 37);
            this.tabTestProductGroupTasks.Name = "tabTestProductGroupTasks";
            this.tabTestProductGroupTasks.Size = new System.Drawing.Size(1361, 591);
            this.tabTestProductGroupTasks.Text = "Test Product Group Tasks";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator1,
            this.saveAstoolStripButton,
            this.tableNameToolStripLabel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1361, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // saveAstoolStripButton
            // 
            this.saveAstoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAstoolStripButton.Image = global::jalvano.Properties.Resources.SaveAs;
            this.saveAstoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAstoolStripButton.Name = "saveAstoolStripButton";
            this.saveAstoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveAstoolStripButton.Text = "Save As";
            this.saveAstoolStripButton.Click += new System.EventHandler(this.saveAstoolStripButton_Click);
            // 
            // tableNameToolStripLabel
            // 
            this.tableNameToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tableNameToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tableNameToolStripLabel.Name = "tableNameToolStripLabel";
            this.tableNameToolStripLabel.Size = new System.Drawing.Size(71, 22);
            this.tableNameToolStripLabel.Text = "Table Name";
            // 
            // frmOrderTasksTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1382, 639);
            this.Controls.Add(this.tabOrderTask);
            this.Name = "frmOrderTasksTest";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "";
            this.Load += new System.EventHandler(this.frmOrderTasksTest_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.tabOrderTask, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProductGroupTasks.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgProductGroupTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox5)).EndInit();
            this.radGroupBox5.ResumeLayout(false);
            this.radGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericOrderID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox4)).EndInit();
            this.radGroupBox4.ResumeLayout(false);
            this.radGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).EndInit();
            this.radGroupBox3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewCompanyOrderTask.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewCompanyOrderTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabOrderTask)).EndInit();
            this.tabOrderTask.ResumeLayout(false);
            this.radPageViewPage1.ResumeLayout(false);
            this.tabTestProductGroupTasks.ResumeLayout(false);
            this.tabTestProductGroupTasks.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
