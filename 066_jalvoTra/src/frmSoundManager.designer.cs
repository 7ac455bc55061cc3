namespace jalvoTra
{
    using Telerik.WinControls.UI;
    using System.Windows.Forms;

    partial class frmSoundManager
    {
  
        System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
       
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSoundManager));
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem1 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem2 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem3 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem4 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem5 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            DevExpress.XtraEditors.Controls.RadioGroupItem radioGroupItem6 = new DevExpress.XtraEditors.Controls.RadioGroupItem();
            this.pnlCopyMove = new Telerik.WinControls.UI.RadPanel();
            this.panelControl6 = new Telerik.WinControls.UI.RadPanel();
            this.LstOperations = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panelControl5 = new Telerik.WinControls.UI.RadPanel();
            this.BtnApply = new Telerik.WinControls.UI.RadButton();
            this.panelControl4 = new Telerik.WinControls.UI.RadPanel();
            this.BtnSelectionsClear = new Telerik.WinControls.UI.RadButton();
            this.ChkCheckAll = new Telerik.WinControls.UI.RadCheckBox();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.panel3 = new Telerik.WinControls.UI.RadPanel();
            this.panelControl3 = new Telerik.WinControls.UI.RadPanel();
            this.panelControl9 = new Telerik.WinControls.UI.RadPanel();
            this.GrdTargetComponents = new DevExpress.XtraGrid.GridControl();
            this.GwTargetComponents = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ColExtension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl8 = new Telerik.WinControls.UI.RadPanel();
            this.labelControl1 = new Telerik.WinControls.UI.RadLabel();
            this.gridLookUpCompany = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCompanyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel4 = new Telerik.WinControls.UI.RadPanel();
            this.BtnMove = new Telerik.WinControls.UI.RadButton();
            this.BtnCopy = new Telerik.WinControls.UI.RadButton();
            this.panelControl1 = new Telerik.WinControls.UI.RadPanel();
            this.PopupChangeLanguage = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.panelControl7 = new Telerik.WinControls.UI.RadPanel();
            this.RadioGroupLanguage = new DevExpress.XtraEditors.RadioGroup();
            this.panelControl2 = new Telerik.WinControls.UI.RadPanel();
            this.BtnLangCancel = new Telerik.WinControls.UI.RadButton();
            this.BtnLanguageOk = new Telerik.WinControls.UI.RadButton();
            this.LstSourceFiles = new DevExpress.XtraTreeList.TreeList();
            this.CtxMenuSourceSound = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCopyMove)).BeginInit();
            this.pnlCopyMove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LstOperations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSelectionsClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChkCheckAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
            this.panelControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdTargetComponents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GwTargetComponents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel4)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PopupChangeLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RadioGroupLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnLangCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnLanguageOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LstSourceFiles)).BeginInit();
            this.CtxMenuSourceSound.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // pnlCopyMove
            // 
            this.pnlCopyMove.Controls.Add(this.panelControl6);
            this.pnlCopyMove.Controls.Add(this.panelControl5);
            this.pnlCopyMove.Controls.Add(this.panelControl4);
            this.pnlCopyMove.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlCopyMove.Location = new System.Drawing.Point(1314, 0);
            this.pnlCopyMove.Name = "pnlCopyMove";
            this.pnlCopyMove.Size = new System.Drawing.Size(483, 699);
            this.pnlCopyMove.TabIndex = 4;
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.LstOperations);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl6.Location = new System.Drawing.Point(0, 31);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(483, 636);
            this.panelControl6.TabIndex = 4;
            // 
            // LstOperations
            // 
            this.LstOperations.Appearance.Options.UseTextOptions = true;
            this.LstOperations.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.LstOperations.CheckOnClick = true;
            this.LstOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstOperations.ItemAutoHeight = true;
            this.LstOperations.Location = new System.Drawing.Point(0, 0);
            this.LstOperations.Name = "LstOperations";
            this.LstOperations.Size = new System.Drawing.Size(483, 636);
            this.LstOperations.TabIndex = 0;
            this.LstOperations.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.LstOperations_DrawItem);
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.BtnApply);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl5.Location = new System.Drawing.Point(0, 667);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(483, 32);
            this.panelControl5.TabIndex = 3;
            // 
            // BtnApply
            // 
            this.BtnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnApply.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnApply.Image = ((System.Drawing.Image)(resources.GetObject("BtnApply.Image")));
            this.BtnApply.Location = new System.Drawing.Point(356, 5);
            this.BtnApply.Name = "BtnApply";
            this.BtnApply.Size = new System.Drawing.Size(115, 24);
            this.BtnApply.TabIndex = 1;
            this.BtnApply.Text = "Apply Selections";
            this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.BtnSelectionsClear);
            this.panelControl4.Controls.Add(this.ChkCheckAll);
            this.panelControl4.Controls.Add(this.label2);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(483, 31);
            this.panelControl4.TabIndex = 2;
            // 
            // BtnSelectionsClear
            // 
            this.BtnSelectionsClear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BtnSelectionsClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSelectionsClear.Image = ((System.Drawing.Image)(resources.GetObject("BtnSelectionsClear.Image")));
            this.BtnSelectionsClear.Location = new System.Drawing.Point(356, 3);
            this.BtnSelectionsClear.Name = "BtnSelectionsClear";
            this.BtnSelectionsClear.Size = new System.Drawing.Size(115, 24);
            this.BtnSelectionsClear.TabIndex = 2;
            this.BtnSelectionsClear.Text = "Clear Selections";
            this.BtnSelectionsClear.Click += new System.EventHandler(this.BtnSelectionsClear_Click);
            // 
            // ChkCheckAll
            // 
            this.ChkCheckAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ChkCheckAll.Location = new System.Drawing.Point(6, 6);
            this.ChkCheckAll.Name = "ChkCheckAll";
            this.ChkCheckAll.Size = new System.Drawing.Size(66, 18);
            this.ChkCheckAll.TabIndex = 1;
            this.ChkCheckAll.Text = "Check All";
            this.ChkCheckAll.CheckStateChanged += new System.EventHandler(this.ChkCheckAll_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(197, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Operations";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panelControl3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(756, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(558, 699);
            this.panel3.TabIndex = 2;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.panelControl9);
            this.panelControl3.Controls.Add(this.panelControl8);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(558, 699);
            this.panelControl3.TabIndex = 2;
            // 
            // panelControl9
            // 
            this.panelControl9.Controls.Add(this.GrdTargetComponents);
            this.panelControl9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl9.Location = new System.Drawing.Point(0, 31);
            this.panelControl9.Name = "panelControl9";
            this.panelControl9.Size = new System.Drawing.Size(558, 668);
            this.panelControl9.TabIndex = 2;
            // 
            // GrdTargetComponents
            // 
            this.GrdTargetComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdTargetComponents.Location = new System.Drawing.Point(0, 0);
            this.GrdTargetComponents.MainView = this.GwTargetComponents;
            this.GrdTargetComponents.Name = "GrdTargetComponents";
            this.GrdTargetComponents.Size = new System.Drawing.Size(558, 668);
            this.GrdTargetComponents.TabIndex = 0;
            this.GrdTargetComponents.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GwTargetComponents});
            this.GrdTargetComponents.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.GrdTargetComponents_ViewRegistered);
            // 
            // GwTargetComponents
            // 
            this.GwTargetComponents.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.GwTargetComponents.Appearance.FocusedCell.Options.UseBackColor = true;
            this.GwTargetComponents.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.GwTargetComponents.Appearance.FocusedRow.Options.UseBackColor = true;
            this.GwTargetComponents.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.GwTargetComponents.Appearance.SelectedRow.Options.UseBackColor = true;
            this.GwTargetComponents.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColExtension,
            this.ColName,
            this.ColTypeName});
            this.GwTargetComponents.GridControl = this.GrdTargetComponents;
            this.GwTargetComponents.Name = "GwTargetComponents";
            this.GwTargetComponents.OptionsBehavior.Editable = false;
            this.GwTargetComponents.OptionsView.ShowFooter = true;
            this.GwTargetComponents.OptionsView.ShowGroupPanel = false;
            this.GwTargetComponents.OptionsView.ShowViewCaption = true;
            this.GwTargetComponents.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ColExtension, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.GwTargetComponents.ViewCaption = "Target Components";
            this.GwTargetComponents.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.GwTargetComponents_MasterRowExpanding);
            this.GwTargetComponents.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GwTargetComponents_FocusedRowChanged);
            // 
            // ColExtension
            // 
            this.ColExtension.AppearanceCell.Options.UseTextOptions = true;
            this.ColExtension.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ColExtension.Caption = "Extension";
            this.ColExtension.FieldName = "ExtensionInt";
            this.ColExtension.Name = "ColExtension";
            this.ColExtension.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.List;
            this.ColExtension.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.ColExtension.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "Extension", "Total Components = {0}")});
            this.ColExtension.Visible = true;
            this.ColExtension.VisibleIndex = 0;
            // 
            // ColName
            // 
            this.ColName.Caption = "Name";
            this.ColName.FieldName = "Name";
            this.ColName.Name = "ColName";
            this.ColName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.List;
            // 
            // ColTypeName
            // 
            this.ColTypeName.Caption = "Type";
            this.ColTypeName.FieldName = "TypeName";
            this.ColTypeName.Name = "ColTypeName";
            this.ColTypeName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.List;
            this.ColTypeName.Visible = true;
            this.ColTypeName.VisibleIndex = 1;
            // 
            // panelControl8
            // 
            this.panelControl8.Controls.Add(this.labelControl1);
            this.panelControl8.Controls.Add(this.gridLookUpCompany);
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl8.Location = new System.Drawing.Point(0, 0);
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(558, 31);
            this.panelControl8.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Location = new System.Drawing.Point(3, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(110, 17);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Target Company : ";
            // 
            // gridLookUpCompany
            // 
            this.gridLookUpCompany.EditValue = "Select Company";
            this.gridLookUpCompany.Location = new System.Drawing.Point(114, 5);
            this.gridLookUpCompany.Name = "gridLookUpCompany";
            this.gridLookUpCompany.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.gridLookUpCompany.Properties.View = this.searchLookUpEdit1View;
            this.gridLookUpCompany.Size = new System.Drawing.Size(435, 20);
            this.gridLookUpCompany.TabIndex = 2;
            this.gridLookUpCompany.EditValueChanged += new System.EventHandler(this.gridLookUpCompany_EditValueChanged);
            // 
            // searchLookUpEdit1View
            // 
            this.searchLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnID,
            this.gridColumnCompanyName});
            this.searchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.searchLookUpEdit1View.Name = "searchLookUpEdit1View";
            this.searchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.searchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnID
            // 
            this.gridColumnID.Caption = "ID";
            this.gridColumnID.FieldName = "Id";
            this.gridColumnID.Name = "gridColumnID";
            // 
            // gridColumnCompanyName
            // 
            this.gridColumnCompanyName.Caption = "Company Name";
            this.gridColumnCompanyName.FieldName = "DisplayString";
            this.gridColumnCompanyName.Name = "gridColumnCompanyName";
            this.gridColumnCompanyName.Visible = true;
            this.gridColumnCompanyName.VisibleIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.BtnMove);
            this.panel4.Controls.Add(this.BtnCopy);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(682, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(74, 699);
            this.panel4.TabIndex = 3;
            // 
            // BtnMove
            // 
            this.BtnMove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnMove.Image = ((System.Drawing.Image)(resources.GetObject("BtnMove.Image")));
            this.BtnMove.ImageAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.BtnMove.Location = new System.Drawing.Point(3, 323);
            this.BtnMove.Name = "BtnMove";
            this.BtnMove.Size = new System.Drawing.Size(68, 53);
            this.BtnMove.TabIndex = 1;
            this.BtnMove.Text = "Move To >>";
            this.BtnMove.Click += new System.EventHandler(this.BtnMove_Click);
            // 
            // BtnCopy
            // 
            this.BtnCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnCopy.Image = ((System.Drawing.Image)(resources.GetObject("BtnCopy.Image")));
            this.BtnCopy.ImageAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.BtnCopy.Location = new System.Drawing.Point(3, 260);
            this.BtnCopy.Name = "BtnCopy";
            this.BtnCopy.Size = new System.Drawing.Size(68, 53);
            this.BtnCopy.TabIndex = 0;
            this.BtnCopy.Text = "Copy To >>";
            this.BtnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.PopupChangeLanguage);
            this.panelControl1.Controls.Add(this.LstSourceFiles);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(682, 699);
            this.panelControl1.TabIndex = 5;
            // 
            // PopupChangeLanguage
            // 
            this.PopupChangeLanguage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.PopupChangeLanguage.Controls.Add(this.panelControl7);
            this.PopupChangeLanguage.Controls.Add(this.panelControl2);
            this.PopupChangeLanguage.Location = new System.Drawing.Point(279, 246);
            this.PopupChangeLanguage.Name = "PopupChangeLanguage";
            this.PopupChangeLanguage.Size = new System.Drawing.Size(168, 193);
            this.PopupChangeLanguage.TabIndex = 1;
            this.PopupChangeLanguage.Visible = false;
            // 
            // panelControl7
            // 
            this.panelControl7.Controls.Add(this.RadioGroupLanguage);
            this.panelControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl7.Location = new System.Drawing.Point(0, 0);
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(168, 161);
            this.panelControl7.TabIndex = 1;
            // 
            // RadioGroupLanguage
            // 
            this.RadioGroupLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RadioGroupLanguage.Location = new System.Drawing.Point(0, 0);
            this.RadioGroupLanguage.Name = "RadioGroupLanguage";
            radioGroupItem1.Description = "da";
            radioGroupItem1.Value = "da";
            radioGroupItem2.Description = "en";
            radioGroupItem2.Value = "en";
            radioGroupItem3.Description = "no";
            radioGroupItem3.Value = "no";
            radioGroupItem4.Description = "de";
            radioGroupItem4.Value = "de";
            radioGroupItem5.Description = "fi";
            radioGroupItem5.Value = "fi";
            radioGroupItem6.Description = "se";
            radioGroupItem6.Value = "se";
            this.RadioGroupLanguage.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            radioGroupItem1,
            radioGroupItem2,
            radioGroupItem3,
            radioGroupItem4,
            radioGroupItem5,
            radioGroupItem6});
            this.RadioGroupLanguage.Size = new System.Drawing.Size(168, 161);
            this.RadioGroupLanguage.TabIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.BtnLangCancel);
            this.panelControl2.Controls.Add(this.BtnLanguageOk);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 161);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(168, 32);
            this.panelControl2.TabIndex = 0;
            // 
            // BtnLangCancel
            // 
            this.BtnLangCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnLangCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BtnLangCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnLangCancel.Image")));
            this.BtnLangCancel.Location = new System.Drawing.Point(0, 0);
            this.BtnLangCancel.Name = "BtnLangCancel";
            this.BtnLangCancel.Size = new System.Drawing.Size(83, 32);
            this.BtnLangCancel.TabIndex = 1;
            this.BtnLangCancel.Text = "Cancel";
            this.BtnLangCancel.Click += new System.EventHandler(this.BtnLangCancel_Click);
            // 
            // BtnLanguageOk
            // 
            this.BtnLanguageOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnLanguageOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtnLanguageOk.Image = ((System.Drawing.Image)(resources.GetObject("BtnLanguageOk.Image")));
            this.BtnLanguageOk.Location = new System.Drawing.Point(83, 0);
            this.BtnLanguageOk.Name = "BtnLanguageOk";
            this.BtnLanguageOk.Size = new System.Drawing.Size(85, 32);
            this.BtnLanguageOk.TabIndex = 0;
            this.BtnLanguageOk.Text = "Ok";
            this.BtnLanguageOk.Click += new System.EventHandler(this.BtnLanguageOk_Click);
            // 
            // LstSourceFiles
            // 
            this.LstSourceFiles.Appearance.FocusedCell.BackColor = System.Drawing.Color.Red;
            this.LstSourceFiles.Appearance.FocusedCell.Options.UseBackColor = true;
            this.LstSourceFiles.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.LstSourceFiles.Appearance.FocusedRow.Options.UseBackColor = true;
            this.LstSourceFiles.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.LstSourceFiles.Appearance.SelectedRow.Options.UseBackColor = true;
            this.LstSourceFiles.Caption = "Source Files";
            this.LstSourceFiles.ContextMenuStrip = this.CtxMenuSourceSound;
            this.LstSourceFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstSourceFiles.Location = new System.Drawing.Point(0, 0);
            this.LstSourceFiles.Name = "LstSourceFiles";
            this.LstSourceFiles.OptionsView.ShowCaption = true;
            this.LstSourceFiles.Size = new System.Drawing.Size(682, 699);
            this.LstSourceFiles.TabIndex = 0;
            this.LstSourceFiles.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.LstSourceFiles_FocusedNodeChanged);
            // 
            // CtxMenuSourceSound
            // 
            this.CtxMenuSourceSound.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeLanguageToolStripMenuItem});
            this.CtxMenuSourceSound.Name = "CtxMenuSourceSound";
            this.CtxMenuSourceSound.Size = new System.Drawing.Size(171, 26);
            this.CtxMenuSourceSound.Opening += new System.ComponentModel.CancelEventHandler(this.CtxMenuSourceSound_Opening);
            // 
            // changeLanguageToolStripMenuItem
            // 
            this.changeLanguageToolStripMenuItem.Name = "changeLanguageToolStripMenuItem";
            this.changeLanguageToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.changeLanguageToolStripMenuItem.Text = "Change Language";
            this.changeLanguageToolStripMenuItem.Click += new System.EventHandler(this.changeLanguageToolStripMenuItem_Click);
            // 
            // frmSoundManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1797, 699);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlCopyMove);
            this.Name = "frmSoundManager";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Sound File Manager";
            this.Load += new System.EventHandler(this.frmSoundManager_Load);
            this.Controls.SetChildIndex(this.pnlCopyMove, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCopyMove)).EndInit();
            this.pnlCopyMove.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LstOperations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BtnApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSelectionsClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChkCheckAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
            this.panelControl9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdTargetComponents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GwTargetComponents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            this.panelControl8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel4)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BtnMove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PopupChangeLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RadioGroupLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BtnLangCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnLanguageOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LstSourceFiles)).EndInit();
            this.CtxMenuSourceSound.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private RadPanel pnlCopyMove;
        private RadPanel panel3;
        private RadPanel panel4;
        private RadPanel panelControl1;
        private DevExpress.XtraTreeList.TreeList LstSourceFiles;
        private RadPanel panelControl6;
        private DevExpress.XtraEditors.CheckedListBoxControl LstOperations;
        private RadPanel panelControl5;
        private RadButton BtnApply;
        private RadPanel panelControl4;
        private RadLabel label2;
        private RadPanel panelControl3;
        private RadButton BtnMove;
        private RadButton BtnCopy;
        private DevExpress.XtraGrid.GridControl GrdTargetComponents;
        private DevExpress.XtraGrid.Views.Grid.GridView GwTargetComponents;
        private DevExpress.XtraGrid.Columns.GridColumn ColExtension;
        private DevExpress.XtraGrid.Columns.GridColumn ColName;
        private DevExpress.XtraGrid.Columns.GridColumn ColTypeName;
        private RadCheckBox ChkCheckAll;
        private RadButton BtnSelectionsClear;
        private ContextMenuStrip CtxMenuSourceSound;
        private ToolStripMenuItem changeLanguageToolStripMenuItem;
        private DevExpress.XtraBars.PopupControlContainer PopupChangeLanguage;
        private RadPanel panelControl7;
        private DevExpress.XtraEditors.RadioGroup RadioGroupLanguage;
        private RadPanel panelControl2;
        private RadButton BtnLangCancel;
        private RadButton BtnLanguageOk;
        private RadPanel panelControl9;
        private RadPanel panelControl8;
        private RadLabel labelControl1;
        private DevExpress.XtraEditors.SearchLookUpEdit gridLookUpCompany;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCompanyName;
    }
}
