#pragma warning disable 1591

namespace jalvano
{
    partial class frmTradeOverview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTradeOverview));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition3 = new Telerik.WinControls.UI.TableViewDefinition();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.searchTextbox = new System.Windows.Forms.TextBox();
            this.searchOptionPanel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.comboTargetGroup = new System.Windows.Forms.ComboBox();
            this.lastContactPicker = new System.Windows.Forms.NumericUpDown();
            this.createCampaignButton = new System.Windows.Forms.Button();
            this.labelGenerating = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dataAgePicker = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.minEmployees = new System.Windows.Forms.NumericUpDown();
            this.maxEmployees = new System.Windows.Forms.NumericUpDown();
            this.tabMainTabControl = new System.Windows.Forms.TabControl();
            this.tradeOverviewTab = new System.Windows.Forms.TabPage();
            this.dataGridViewTrades = new Telerik.WinControls.UI.RadGridView();
            this.tradesLoadingPicture = new System.Windows.Forms.PictureBox();
            this.tabServiceOperators = new System.Windows.Forms.TabPage();
            this.gridViewServiceOperators = new Telerik.WinControls.UI.RadGridView();
            this.pictureBoxServiceOperators = new System.Windows.Forms.PictureBox();
            this.campaignsTab = new System.Windows.Forms.TabPage();
            this.campaignOverview = new jalvano.Leads.AdminCampaignOverview();
            this.tabSubjectExplorer = new System.Windows.Forms.TabPage();
            this.gridSubjectExplorer = new Telerik.WinControls.UI.RadGridView();
            this.subjectLoadingPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.searchOptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lastContactPicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataAgePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEmployees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEmployees)).BeginInit();
            this.tabMainTabControl.SuspendLayout();
            this.tradeOverviewTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTrades)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTrades.MasterTemplate)).BeginInit();
            this.dataGridViewTrades.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tradesLoadingPicture)).BeginInit();
            this.tabServiceOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServiceOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServiceOperators.MasterTemplate)).BeginInit();
            this.gridViewServiceOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxServiceOperators)).BeginInit();
            this.campaignsTab.SuspendLayout();
            this.tabSubjectExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubjectExplorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubjectExplorer.MasterTemplate)).BeginInit();
            this.gridSubjectExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subjectLoadingPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.searchTextbox);
            this.splitContainer1.Panel1.Controls.Add(this.searchOptionPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabMainTabControl);
            this.splitContainer1.Size = new System.Drawing.Size(1296, 693);
            this.splitContainer1.SplitterDistance = 69;
            this.splitContainer1.TabIndex = 14;
            // 
            // searchTextbox
            // 
            this.searchTextbox.Location = new System.Drawing.Point(17, 25);
            this.searchTextbox.Name = "searchTextbox";
            this.searchTextbox.Size = new System.Drawing.Size(362, 20);
            this.searchTextbox.TabIndex = 198;
            this.searchTextbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchTextbox_KeyUp);
            // 
            // searchOptionPanel
            // 
            this.searchOptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchOptionPanel.Controls.Add(this.label5);
            this.searchOptionPanel.Controls.Add(this.comboTargetGroup);
            this.searchOptionPanel.Controls.Add(this.lastContactPicker);
            this.searchOptionPanel.Controls.Add(this.createCampaignButton);
            this.searchOptionPanel.Controls.Add(this.labelGenerating);
            this.searchOptionPanel.Controls.Add(this.label3);
            this.searchOptionPanel.Controls.Add(this.label4);
            this.searchOptionPanel.Controls.Add(this.label2);
            this.searchOptionPanel.Controls.Add(this.dataAgePicker);
            this.searchOptionPanel.Controls.Add(this.label1);
            this.searchOptionPanel.Controls.Add(this.minEmployees);
            this.searchOptionPanel.Controls.Add(this.maxEmployees);
            this.searchOptionPanel.Location = new System.Drawing.Point(617, 3);
            this.searchOptionPanel.Name = "searchOptionPanel";
            this.searchOptionPanel.Size = new System.Drawing.Size(671, 63);
            this.searchOptionPanel.TabIndex = 197;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(161, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 198;
            this.label5.Text = "Target Group";
            // 
            // comboTargetGroup
            // 
            this.comboTargetGroup.FormattingEnabled = true;
            this.comboTargetGroup.Items.AddRange(new object[] {
            "Only new leads",
            "Both",
            "Only old customers"});
            this.comboTargetGroup.Location = new System.Drawing.Point(161, 22);
            this.comboTargetGroup.Name = "comboTargetGroup";
            this.comboTargetGroup.Size = new System.Drawing.Size(98, 21);
            this.comboTargetGroup.TabIndex = 197;
            // 
            // lastContactPicker
            // 
            this.lastContactPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lastContactPicker.Location = new System.Drawing.Point(265, 23);
            this.lastContactPicker.Name = "lastContactPicker";
            this.lastContactPicker.Size = new System.Drawing.Size(84, 20);
            this.lastContactPicker.TabIndex = 196;
            this.lastContactPicker.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // createCampaignButton
            // 
            this.createCampaignButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createCampaignButton.Location = new System.Drawing.Point(8, 22);
            this.createCampaignButton.Name = "createCampaignButton";
            this.createCampaignButton.Size = new System.Drawing.Size(147, 21);
            this.createCampaignButton.TabIndex = 191;
            this.createCampaignButton.Text = "Create campaign";
            this.createCampaignButton.UseVisualStyleBackColor = true;
            this.createCampaignButton.Click += new System.EventHandler(this.createCampaignButton_Click);
            // 
            // labelGenerating
            // 
            this.labelGenerating.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGenerating.AutoSize = true;
            this.labelGenerating.BackColor = System.Drawing.Color.Transparent;
            this.labelGenerating.Location = new System.Drawing.Point(10, 6);
            this.labelGenerating.Name = "labelGenerating";
            this.labelGenerating.Size = new System.Drawing.Size(145, 13);
            this.labelGenerating.TabIndex = 190;
            this.labelGenerating.Text = "Generating campaign list...";
            this.labelGenerating.Visible = false;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(352, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 193;
            this.label3.Text = "Data age";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(262, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 195;
            this.label4.Text = "Last contacted";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(548, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Max Employees";
            // 
            // dataAgePicker
            // 
            this.dataAgePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dataAgePicker.Location = new System.Drawing.Point(355, 23);
            this.dataAgePicker.Name = "dataAgePicker";
            this.dataAgePicker.Size = new System.Drawing.Size(84, 20);
            this.dataAgePicker.TabIndex = 194;
            this.dataAgePicker.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(442, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Min Employees";
            // 
            // minEmployees
            // 
            this.minEmployees.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.minEmployees.Location = new System.Drawing.Point(445, 23);
            this.minEmployees.Name = "minEmployees";
            this.minEmployees.Size = new System.Drawing.Size(100, 20);
            this.minEmployees.TabIndex = 0;
            this.minEmployees.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // maxEmployees
            // 
            this.maxEmployees.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxEmployees.Location = new System.Drawing.Point(551, 23);
            this.maxEmployees.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.maxEmployees.Name = "maxEmployees";
            this.maxEmployees.Size = new System.Drawing.Size(100, 20);
            this.maxEmployees.TabIndex = 0;
            this.maxEmployees.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // tabMainTabControl
            // 
            this.tabMainTabControl.Controls.Add(this.tradeOverviewTab);
            this.tabMainTabControl.Controls.Add(this.tabServiceOperators);
            this.tabMainTabControl.Controls.Add(this.campaignsTab);
            this.tabMainTabControl.Controls.Add(this.tabSubjectExplorer);
            this.tabMainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMainTabControl.Location = new System.Drawing.Point(0, 0);
            this.tabMainTabControl.Name = "tabMainTabControl";
            this.tabMainTabControl.SelectedIndex = 0;
            this.tabMainTabControl.Size = new System.Drawing.Size(1296, 620);
            this.tabMainTabControl.TabIndex = 195;
            // 
            // tradeOverviewTab
            // 
            this.tradeOverviewTab.Controls.Add(this.dataGridViewTrades);
            this.tradeOverviewTab.Location = new System.Drawing.Point(4, 22);
            this.tradeOverviewTab.Name = "tradeOverviewTab";
            this.tradeOverviewTab.Padding = new System.Windows.Forms.Padding(3);
            this.tradeOverviewTab.Size = new System.Drawing.Size(1288, 594);
            this.tradeOverviewTab.TabIndex = 0;
            this.tradeOverviewTab.Text = "Trades";
            this.tradeOverviewTab.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTrades
            // 
            this.dataGridViewTrades.Controls.Add(this.tradesLoadingPicture);
            this.dataGridViewTrades.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTrades.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewTrades.Margin = new System.Windows.Forms.Padding(10);
            // 
            // 
            // 
            this.dataGridViewTrades.MasterTemplate.AllowAddNewRow = false;
            this.dataGridViewTrades.MasterTemplate.AllowDeleteRow = false;
            this.dataGridViewTrades.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewTrades.MasterTemplate.EnableFiltering = true;
            this.dataGridViewTrades.MasterTemplate.EnableGrouping = false;
            this.dataGridViewTrades.MasterTemplate.MultiSelect = true;
            this.dataGridViewTrades.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dataGridViewTrades.Name = "dataGridViewTrades";
            this.dataGridViewTrades.Padding = new System.Windows.Forms.Padding(10);
            this.dataGridViewTrades.ReadOnly = true;
            this.dataGridViewTrades.ShowGroupPanel = false;
            this.dataGridViewTrades.Size = new System.Drawing.Size(1282, 588);
            this.dataGridViewTrades.TabIndex = 183;
            this.dataGridViewTrades.Text = "radGridView1";
            this.dataGridViewTrades.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.dataGridViewTrades_ContextMenuOpening);

            // 
            // tradesLoadingPicture
            // 
            this.tradesLoadingPicture.BackColor = System.Drawing.Color.White;
            this.tradesLoadingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tradesLoadingPicture.Image = ((System.Drawing.Image)(resources.GetObject("tradesLoadingPicture.Image")));
            this.tradesLoadingPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("tradesLoadingPicture.InitialImage")));
            this.tradesLoadingPicture.Location = new System.Drawing.Point(10, 10);
            this.tradesLoadingPicture.Name = "tradesLoadingPicture";
            this.tradesLoadingPicture.Size = new System.Drawing.Size(1262, 568);
            this.tradesLoadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.tradesLoadingPicture.TabIndex = 6;
            this.tradesLoadingPicture.TabStop = false;
            this.tradesLoadingPicture.Visible = false;
            // 
            // tabServiceOperators
            // 
            this.tabServiceOperators.Controls.Add(this.gridViewServiceOperators);
            this.tabServiceOperators.Location = new System.Drawing.Point(4, 22);
            this.tabServiceOperators.Name = "tabServiceOperators";
            this.tabServiceOperators.Padding = new System.Windows.Forms.Padding(3);
            this.tabServiceOperators.Size = new System.Drawing.Size(1288, 594);
            this.tabServiceOperators.TabIndex = 3;
            this.tabServiceOperators.Text = "ServiceOperators";
            this.tabServiceOperators.UseVisualStyleBackColor = true;
            // 
            // gridViewServiceOperators
            // 
            this.gridViewServiceOperators.Controls.Add(this.pictureBoxServiceOperators);
            this.gridViewServiceOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridViewServiceOperators.Location = new System.Drawing.Point(3, 3);
            this.gridViewServiceOperators.Margin = new System.Windows.Forms.Padding(10);
            // 
            // 
            // 
            this.gridViewServiceOperators.MasterTemplate.AllowAddNewRow = false;
            this.gridViewServiceOperators.MasterTemplate.AllowDeleteRow = false;
            this.gridViewServiceOperators.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.gridViewServiceOperators.MasterTemplate.EnableFiltering = true;
            this.gridViewServiceOperators.MasterTemplate.EnableGrouping = false;
            this.gridViewServiceOperators.MasterTemplate.MultiSelect = true;
            this.gridViewServiceOperators.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.gridViewServiceOperators.Name = "gridViewServiceOperators";
            this.gridViewServiceOperators.Padding = new System.Windows.Forms.Padding(10);
            this.gridViewServiceOperators.ReadOnly = true;
            this.gridViewServiceOperators.ShowGroupPanel = false;
            this.gridViewServiceOperators.Size = new System.Drawing.Size(1282, 588);
            this.gridViewServiceOperators.TabIndex = 187;
            this.gridViewServiceOperators.Text = "radGridView1";
            this.gridViewServiceOperators.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.gridViewServiceOperators_ContextMenuOpening);
            // 
            // pictureBoxServiceOperators
            // 
            this.pictureBoxServiceOperators.BackColor = System.Drawing.Color.White;
            this.pictureBoxServiceOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxServiceOperators.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxServiceOperators.Image")));
            this.pictureBoxServiceOperators.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxServiceOperators.InitialImage")));
            this.pictureBoxServiceOperators.Location = new System.Drawing.Point(10, 10);
            this.pictureBoxServiceOperators.Name = "pictureBoxServiceOperators";
            this.pictureBoxServiceOperators.Size = new System.Drawing.Size(1262, 568);
            this.pictureBoxServiceOperators.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxServiceOperators.TabIndex = 7;
            this.pictureBoxServiceOperators.TabStop = false;
            this.pictureBoxServiceOperators.Visible = false;
            // 
            // campaignsTab
            // 
            this.campaignsTab.Controls.Add(this.campaignOverview);
            this.campaignsTab.Location = new System.Drawing.Point(4, 22);
            this.campaignsTab.Name = "campaignsTab";
            this.campaignsTab.Padding = new System.Windows.Forms.Padding(3);
            this.campaignsTab.Size = new System.Drawing.Size(1288, 594);
            this.campaignsTab.TabIndex = 1;
            this.campaignsTab.Text = "Campaigns";
            this.campaignsTab.UseVisualStyleBackColor = true;
            // 
            // campaignOverview
            // 
            this.campaignOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.campaignOverview.Location = new System.Drawing.Point(3, 3);
            this.campaignOverview.Name = "campaignOverview";
            this.campaignOverview.Size = new System.Drawing.Size(1282, 588);
            this.campaignOverview.TabIndex = 0;
            this.campaignOverview.ContextMenuOpening += new jalvano.Leads.CampaignOverviewControl<jalvano.Leads.DTO.CampaignDTO>.ContextMenuOpeningHandler(this.campaignOverview_ContextMenuOpening);
            // 
            // tabSubjectExplorer
            // 
            this.tabSubjectExplorer.Controls.Add(this.gridSubjectExplorer);
            this.tabSubjectExplorer.Location = new System.Drawing.Point(4, 22);
            this.tabSubjectExplorer.Name = "tabSubjectExplorer";
            this.tabSubjectExplorer.Padding = new System.Windows.Forms.Padding(3);
            this.tabSubjectExplorer.Size = new System.Drawing.Size(1288, 594);
            this.tabSubjectExplorer.TabIndex = 2;
            this.tabSubjectExplorer.Text = "Subject Explorer";
            this.tabSubjectExplorer.UseVisualStyleBackColor = true;
            // 
            // gridSubjectExplorer
            // 
            this.gridSubjectExplorer.Controls.Add(this.subjectLoadingPicture);
            this.gridSubjectExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSubjectExplorer.Location = new System.Drawing.Point(3, 3);
            this.gridSubjectExplorer.Margin = new System.Windows.Forms.Padding(10);
            // 
            // 
            // 
            this.gridSubjectExplorer.MasterTemplate.AllowAddNewRow = false;
            this.gridSubjectExplorer.MasterTemplate.AllowDeleteRow = false;
            this.gridSubjectExplorer.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.gridSubjectExplorer.MasterTemplate.EnableFiltering = true;
            this.gridSubjectExplorer.MasterTemplate.EnableGrouping = false;
            this.gridSubjectExplorer.MasterTemplate.MultiSelect = true;
            this.gridSubjectExplorer.MasterTemplate.ViewDefinition = tableViewDefinition3;
            this.gridSubjectExplorer.Name = "gridSubjectExplorer";
            this.gridSubjectExplorer.Padding = new System.Windows.Forms.Padding(10);
            this.gridSubjectExplorer.ShowGroupPanel = false;
            this.gridSubjectExplorer.Size = new System.Drawing.Size(1282, 588);
            this.gridSubjectExplorer.TabIndex = 184;
            this.gridSubjectExplorer.Text = "radGridView1";
            this.gridSubjectExplorer.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.gridSubjectExplorer_RowFormatting);
            this.gridSubjectExplorer.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grid_CellValueChanged);
            // 
            // subjectLoadingPicture
            // 
            this.subjectLoadingPicture.BackColor = System.Drawing.Color.White;
            this.subjectLoadingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subjectLoadingPicture.Image = ((System.Drawing.Image)(resources.GetObject("subjectLoadingPicture.Image")));
            this.subjectLoadingPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("subjectLoadingPicture.InitialImage")));
            this.subjectLoadingPicture.Location = new System.Drawing.Point(10, 10);
            this.subjectLoadingPicture.Name = "subjectLoadingPicture";
            this.subjectLoadingPicture.Size = new System.Drawing.Size(1262, 568);
            this.subjectLoadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.subjectLoadingPicture.TabIndex = 5;
            this.subjectLoadingPicture.TabStop = false;
            this.subjectLoadingPicture.Visible = false;
            // 
            // frmTradeOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1296, 693);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmTradeOverview";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmTradeOverview";
            this.Load += new System.EventHandler(this.frmTradeOverview_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.searchOptionPanel.ResumeLayout(false);
            this.searchOptionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lastContactPicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataAgePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minEmployees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxEmployees)).EndInit();
            this.tabMainTabControl.ResumeLayout(false);
            this.tradeOverviewTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTrades.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTrades)).EndInit();
            this.dataGridViewTrades.ResumeLayout(false);
            this.dataGridViewTrades.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tradesLoadingPicture)).EndInit();
            this.tabServiceOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServiceOperators.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServiceOperators)).EndInit();
            this.gridViewServiceOperators.ResumeLayout(false);
            this.gridViewServiceOperators.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxServiceOperators)).EndInit();
            this.campaignsTab.ResumeLayout(false);
            this.tabSubjectExplorer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSubjectExplorer.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubjectExplorer)).EndInit();
            this.gridSubjectExplorer.ResumeLayout(false);
            this.gridSubjectExplorer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subjectLoadingPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown maxEmployees;
        private System.Windows.Forms.NumericUpDown minEmployees;
        private System.Windows.Forms.Label labelGenerating;
        private System.Windows.Forms.Button createCampaignButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown dataAgePicker;
        private System.Windows.Forms.TabControl tabMainTabControl;
        private System.Windows.Forms.TabPage tradeOverviewTab;
        private Telerik.WinControls.UI.RadGridView dataGridViewTrades;
        private System.Windows.Forms.TabPage campaignsTab;
        private System.Windows.Forms.PictureBox subjectLoadingPicture;
        private System.Windows.Forms.NumericUpDown lastContactPicker;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabSubjectExplorer;
        private Telerik.WinControls.UI.RadGridView gridSubjectExplorer;
        private System.Windows.Forms.PictureBox tradesLoadingPicture;
        private System.Windows.Forms.TabPage tabServiceOperators;
        private System.Windows.Forms.Panel searchOptionPanel;
        private Telerik.WinControls.UI.RadGridView gridViewServiceOperators;
        private System.Windows.Forms.PictureBox pictureBoxServiceOperators;
        private System.Windows.Forms.TextBox searchTextbox;
        private jalvano.Leads.AdminCampaignOverview campaignOverview;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboTargetGroup;
    }
}
