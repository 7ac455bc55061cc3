using elbeLix;
namespace jalvoTra
{
    partial class frmRadJalvoTra
    {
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRadJalvoTra));
            this.rlbMenuName = new Telerik.WinControls.UI.RadLabel();
            this.rtxtMenuName = new Telerik.WinControls.UI.RadTextBox();
            this.rlbMenuID = new Telerik.WinControls.UI.RadLabel();
            this.rlbMenuPosition = new Telerik.WinControls.UI.RadLabel();
            this.rtxtSqlName = new Telerik.WinControls.UI.RadTextBox();
            this.rlbSQLName = new Telerik.WinControls.UI.RadLabel();
            this.rlbCommandType = new Telerik.WinControls.UI.RadLabel();
            this.rlbPivotTable = new Telerik.WinControls.UI.RadLabel();
            this.rlbChildTableID = new Telerik.WinControls.UI.RadLabel();
            this.rtxtChildTableColumn = new Telerik.WinControls.UI.RadTextBox();
            this.rlbChildTableColumn = new Telerik.WinControls.UI.RadLabel();
            this.rtxtParentTableColumn = new Telerik.WinControls.UI.RadTextBox();
            this.rlbParentTableColumn = new Telerik.WinControls.UI.RadLabel();
            this.rlbReadOnly = new Telerik.WinControls.UI.RadLabel();
            this.rlbAllowToDelete = new Telerik.WinControls.UI.RadLabel();
            this.rlbMenuSplitBefore = new Telerik.WinControls.UI.RadLabel();
            this.rtxtShortCutKey = new Telerik.WinControls.UI.RadTextBox();
            this.rlbShortCutKey = new Telerik.WinControls.UI.RadLabel();
            this.rlbSearchBox = new Telerik.WinControls.UI.RadLabel();
            this.rlbImage = new Telerik.WinControls.UI.RadLabel();
            this.rtxtVisibleColumnList = new Telerik.WinControls.UI.RadTextBox();
            this.rlbVisibleColumnList = new Telerik.WinControls.UI.RadLabel();
            this.rtxtHiddenColumns = new Telerik.WinControls.UI.RadTextBox();
            this.rlbHiddenColumns = new Telerik.WinControls.UI.RadLabel();
            this.rtxtReadOnlyColumns = new Telerik.WinControls.UI.RadTextBox();
            this.rlbReadOnlyColumns = new Telerik.WinControls.UI.RadLabel();
            this.rtxtEditableColumns = new Telerik.WinControls.UI.RadTextBox();
            this.rlbEditableColumns = new Telerik.WinControls.UI.RadLabel();
            this.rtxtFilter = new Telerik.WinControls.UI.RadTextBox();
            this.rlbFilter = new Telerik.WinControls.UI.RadLabel();
            this.rtxtClsName = new Telerik.WinControls.UI.RadTextBox();
            this.rlbClsName = new Telerik.WinControls.UI.RadLabel();
            this.rtxtLastEditUser = new Telerik.WinControls.UI.RadTextBox();
            this.rlbLastEditUser = new Telerik.WinControls.UI.RadLabel();
            this.rtxtLastEdit = new Telerik.WinControls.UI.RadTextBox();
            this.rlbLastEdit = new Telerik.WinControls.UI.RadLabel();
            this.rtxtCreatedUser = new Telerik.WinControls.UI.RadTextBox();
            this.rlbCreatedUser = new Telerik.WinControls.UI.RadLabel();
            this.rtxtCreated = new Telerik.WinControls.UI.RadTextBox();
            this.rlbCreated = new Telerik.WinControls.UI.RadLabel();
            this.rtxtFriendJalvoTra = new Telerik.WinControls.UI.RadTextBox();
            this.rlblFriendJalvoTra = new Telerik.WinControls.UI.RadLabel();
            this.rlbDescription = new Telerik.WinControls.UI.RadLabel();
            this.rtxtSelectTop = new Telerik.WinControls.UI.RadTextBox();
            this.rtxtDatabase = new Telerik.WinControls.UI.RadTextBox();
            this.rlbSelectTop = new Telerik.WinControls.UI.RadLabel();
            this.rlbDatabase = new Telerik.WinControls.UI.RadLabel();
            this.rlbGotoNewRowAfterRowAdded = new Telerik.WinControls.UI.RadLabel();
            this.rtxtRibbonGroupIDs = new Telerik.WinControls.UI.RadTextBox();
            this.rlbRibbonGroupIDs = new Telerik.WinControls.UI.RadLabel();
            this.rlbCloseOnCompanyChange = new Telerik.WinControls.UI.RadLabel();
            this.rtxtSQLforSelect = new Telerik.WinControls.UI.RadTextBox();
            this.rlbSQLForSelect = new Telerik.WinControls.UI.RadLabel();
            this.rlbShowDialog = new Telerik.WinControls.UI.RadLabel();
            this.rlbShowIDs = new Telerik.WinControls.UI.RadLabel();
            this.rlbNoWhiteLabelFilter = new Telerik.WinControls.UI.RadLabel();
            this.rlbNoCompanyFilter = new Telerik.WinControls.UI.RadLabel();
            this.rtxtExtensionStartNo = new Telerik.WinControls.UI.RadTextBox();
            this.rlbExtensionStartNo = new Telerik.WinControls.UI.RadLabel();
            this.rtxtProgramParameter = new Telerik.WinControls.UI.RadTextBox();
            this.rlbAccessLevel = new Telerik.WinControls.UI.RadLabel();
            this.rlbProgramParameter = new Telerik.WinControls.UI.RadLabel();
            this.rtxtFormName = new Telerik.WinControls.UI.RadTextBox();
            this.rlbFormName = new Telerik.WinControls.UI.RadLabel();
            this.rddlMenuID = new elbeLix.iRadDropDownList();
            this.rddlChildTableID = new elbeLix.iRadDropDownList();
            this.rcbxPivotTable = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxReadOnly = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxAllowToDelete = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxMenuSplitBefore = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxSearchBox = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxNoCompanyFilter = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxNoWhitelabelFilter = new Telerik.WinControls.UI.RadCheckBox();
            this.iedImage = new ImageEditor();
            this.rlstAccessLevel = new Telerik.WinControls.UI.RadListView();
            this.rcbxShowIDs = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxShowDialog = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxCloseOnCompanyChange = new Telerik.WinControls.UI.RadCheckBox();
            this.rcbxGotoNewRowAfterRowAdded = new Telerik.WinControls.UI.RadCheckBox();
            this.rtxtDefaultTimeout = new Telerik.WinControls.UI.RadTextBox();
            this.rlbDefaultTimeout = new Telerik.WinControls.UI.RadLabel();
            this.rlstVisibleForOperator = new Telerik.WinControls.UI.RadListView();
            this.rlbVisibleInOperator = new Telerik.WinControls.UI.RadLabel();
            this.rddlCommandType = new elbeLix.iRadDropDownList();
            this.rspeMenuPosition = new Telerik.WinControls.UI.RadSpinEditor();
            this.radScrollablePanel1 = new Telerik.WinControls.UI.RadScrollablePanel();
            this.RtxtID = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.rlblWpfViewModel = new Telerik.WinControls.UI.RadLabel();
            this.rtxtWpfViewModel = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.chkDateControlAutoRefresh = new Telerik.WinControls.UI.RadCheckBox();
            this.lblDateControlAutoRefresh = new Telerik.WinControls.UI.RadLabel();
            this.btnCopyAsNew = new Telerik.WinControls.UI.RadButton();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.checkedListFriendjalvoTraType = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.comboDateControlType = new elbeLix.iRadDropDownList();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.rlstWidgets = new Telerik.WinControls.UI.RadListView();
            this.comboDefaultStartDateForm = new elbeLix.iRadDropDownList();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.rcbxPressF5ToRefresh = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.rlAttachedFileSQL = new Telerik.WinControls.UI.RadLabel();
            this.rtxtAttachedFileSQL = new Telerik.WinControls.UI.RadTextBox();
            this.rlHtmlColumns = new Telerik.WinControls.UI.RadLabel();
            this.rtbHTMLColumns = new Telerik.WinControls.UI.RadTextBox();
            this.rcbEnableActionRibbon = new Telerik.WinControls.UI.RadCheckBox();
            this.rlAttachedFileTableName = new Telerik.WinControls.UI.RadLabel();
            this.rtbAttachedFileTableName = new Telerik.WinControls.UI.RadTextBox();
            this.rcbxHideComboxesInRibbbon = new Telerik.WinControls.UI.RadCheckBox();
            this.rlbHideComboxesInRibbbon = new Telerik.WinControls.UI.RadLabel();
            this.rtxtDescription = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.rtxtGroupbyColumns = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtMenuName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSqlName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSQLName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCommandType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbPivotTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbChildTableID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtChildTableColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbChildTableColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtParentTableColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbParentTableColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbReadOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbAllowToDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuSplitBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtShortCutKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShortCutKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSearchBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtVisibleColumnList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbVisibleColumnList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtHiddenColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbHiddenColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtReadOnlyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbReadOnlyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtEditableColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbEditableColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtClsName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbClsName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFriendJalvoTra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlblFriendJalvoTra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSelectTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSelectTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbGotoNewRowAfterRowAdded)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRibbonGroupIDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbRibbonGroupIDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCloseOnCompanyChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSQLforSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSQLForSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShowDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShowIDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbNoWhiteLabelFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbNoCompanyFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtExtensionStartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbExtensionStartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtProgramParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbAccessLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbProgramParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFormName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbFormName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlMenuID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlChildTableID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxPivotTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxReadOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxAllowToDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxMenuSplitBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxSearchBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNoCompanyFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNoWhitelabelFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstAccessLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxShowIDs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxShowDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxCloseOnCompanyChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxGotoNewRowAfterRowAdded)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDefaultTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDefaultTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstVisibleForOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbVisibleInOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlCommandType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rspeMenuPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).BeginInit();
            this.radScrollablePanel1.PanelContainer.SuspendLayout();
            this.radScrollablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RtxtID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlblWpfViewModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtWpfViewModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateControlAutoRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateControlAutoRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCopyAsNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListFriendjalvoTraType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDateControlType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstWidgets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDefaultStartDateForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxPressF5ToRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAttachedFileSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtAttachedFileSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlHtmlColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbHTMLColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbEnableActionRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAttachedFileTableName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAttachedFileTableName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxHideComboxesInRibbbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbHideComboxesInRibbbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtGroupbyColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rlbMenuName
            // 
            this.rlbMenuName.Location = new System.Drawing.Point(11, 11);
            this.rlbMenuName.Name = "rlbMenuName";
            this.rlbMenuName.Size = new System.Drawing.Size(77, 18);
            this.rlbMenuName.TabIndex = 104;
            this.rlbMenuName.Text = "Programname";
            // 
            // rtxtMenuName
            // 
            this.rtxtMenuName.Location = new System.Drawing.Point(169, 10);
            this.rtxtMenuName.Name = "rtxtMenuName";
            this.rtxtMenuName.Size = new System.Drawing.Size(160, 20);
            this.rtxtMenuName.TabIndex = 0;
            // 
            // rlbMenuID
            // 
            this.rlbMenuID.Location = new System.Drawing.Point(11, 36);
            this.rlbMenuID.Name = "rlbMenuID";
            this.rlbMenuID.Size = new System.Drawing.Size(70, 18);
            this.rlbMenuID.TabIndex = 105;
            this.rlbMenuID.Text = "Parent menu";
            // 
            // rlbMenuPosition
            // 
            this.rlbMenuPosition.Location = new System.Drawing.Point(11, 63);
            this.rlbMenuPosition.Name = "rlbMenuPosition";
            this.rlbMenuPosition.Size = new System.Drawing.Size(79, 18);
            this.rlbMenuPosition.TabIndex = 106;
            this.rlbMenuPosition.Text = "Menu position";
            // 
            // rtxtSqlName
            // 
            this.rtxtSqlName.AutoSize = false;
            this.rtxtSqlName.Location = new System.Drawing.Point(11, 111);
            this.rtxtSqlName.Multiline = true;
            this.rtxtSqlName.Name = "rtxtSqlName";
            this.rtxtSqlName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtSqlName.Size = new System.Drawing.Size(318, 114);
            this.rtxtSqlName.TabIndex = 3;
            // 
            // rlbSQLName
            // 
            this.rlbSQLName.Location = new System.Drawing.Point(11, 87);
            this.rlbSQLName.Name = "rlbSQLName";
            this.rlbSQLName.Size = new System.Drawing.Size(57, 18);
            this.rlbSQLName.TabIndex = 107;
            this.rlbSQLName.Text = "SQL name";
            // 
            // rlbCommandType
            // 
            this.rlbCommandType.Location = new System.Drawing.Point(11, 231);
            this.rlbCommandType.Name = "rlbCommandType";
            this.rlbCommandType.Size = new System.Drawing.Size(82, 18);
            this.rlbCommandType.TabIndex = 108;
            this.rlbCommandType.Text = "CommandType";
            // 
            // rlbPivotTable
            // 
            this.rlbPivotTable.Location = new System.Drawing.Point(11, 257);
            this.rlbPivotTable.Name = "rlbPivotTable";
            this.rlbPivotTable.Size = new System.Drawing.Size(56, 18);
            this.rlbPivotTable.TabIndex = 109;
            this.rlbPivotTable.Text = "Pivottable";
            // 
            // rlbChildTableID
            // 
            this.rlbChildTableID.Location = new System.Drawing.Point(11, 281);
            this.rlbChildTableID.Name = "rlbChildTableID";
            this.rlbChildTableID.Size = new System.Drawing.Size(57, 18);
            this.rlbChildTableID.TabIndex = 110;
            this.rlbChildTableID.Text = "Childtable";
            // 
            // rtxtChildTableColumn
            // 
            this.rtxtChildTableColumn.Location = new System.Drawing.Point(169, 307);
            this.rtxtChildTableColumn.Name = "rtxtChildTableColumn";
            this.rtxtChildTableColumn.Size = new System.Drawing.Size(160, 20);
            this.rtxtChildTableColumn.TabIndex = 7;
            // 
            // rlbChildTableColumn
            // 
            this.rlbChildTableColumn.Location = new System.Drawing.Point(11, 307);
            this.rlbChildTableColumn.Name = "rlbChildTableColumn";
            this.rlbChildTableColumn.Size = new System.Drawing.Size(97, 18);
            this.rlbChildTableColumn.TabIndex = 111;
            this.rlbChildTableColumn.Text = "Childtable column";
            // 
            // rtxtParentTableColumn
            // 
            this.rtxtParentTableColumn.Location = new System.Drawing.Point(169, 333);
            this.rtxtParentTableColumn.Name = "rtxtParentTableColumn";
            this.rtxtParentTableColumn.Size = new System.Drawing.Size(160, 20);
            this.rtxtParentTableColumn.TabIndex = 8;
            // 
            // rlbParentTableColumn
            // 
            this.rlbParentTableColumn.Location = new System.Drawing.Point(11, 334);
            this.rlbParentTableColumn.Name = "rlbParentTableColumn";
            this.rlbParentTableColumn.Size = new System.Drawing.Size(104, 18);
            this.rlbParentTableColumn.TabIndex = 112;
            this.rlbParentTableColumn.Text = "Parenttable column";
            // 
            // rlbReadOnly
            // 
            this.rlbReadOnly.Location = new System.Drawing.Point(11, 358);
            this.rlbReadOnly.Name = "rlbReadOnly";
            this.rlbReadOnly.Size = new System.Drawing.Size(53, 18);
            this.rlbReadOnly.TabIndex = 113;
            this.rlbReadOnly.Text = "Readonly";
            // 
            // rlbAllowToDelete
            // 
            this.rlbAllowToDelete.Location = new System.Drawing.Point(11, 382);
            this.rlbAllowToDelete.Name = "rlbAllowToDelete";
            this.rlbAllowToDelete.Size = new System.Drawing.Size(82, 18);
            this.rlbAllowToDelete.TabIndex = 114;
            this.rlbAllowToDelete.Text = "Allow to delete";
            // 
            // rlbMenuSplitBefore
            // 
            this.rlbMenuSplitBefore.Location = new System.Drawing.Point(11, 405);
            this.rlbMenuSplitBefore.Name = "rlbMenuSplitBefore";
            this.rlbMenuSplitBefore.Size = new System.Drawing.Size(140, 18);
            this.rlbMenuSplitBefore.TabIndex = 115;
            this.rlbMenuSplitBefore.Text = "Show menu-splitter before";
            // 
            // rtxtShortCutKey
            // 
            this.rtxtShortCutKey.Location = new System.Drawing.Point(169, 428);
            this.rtxtShortCutKey.Name = "rtxtShortCutKey";
            this.rtxtShortCutKey.Size = new System.Drawing.Size(160, 20);
            this.rtxtShortCutKey.TabIndex = 12;
            // 
            // rlbShortCutKey
            // 
            this.rlbShortCutKey.Location = new System.Drawing.Point(11, 429);
            this.rlbShortCutKey.Name = "rlbShortCutKey";
            this.rlbShortCutKey.Size = new System.Drawing.Size(70, 18);
            this.rlbShortCutKey.TabIndex = 116;
            this.rlbShortCutKey.Text = "Shortcut Key";
            // 
            // rlbSearchBox
            // 
            this.rlbSearchBox.Location = new System.Drawing.Point(11, 453);
            this.rlbSearchBox.Name = "rlbSearchBox";
            this.rlbSearchBox.Size = new System.Drawing.Size(58, 18);
            this.rlbSearchBox.TabIndex = 117;
            this.rlbSearchBox.Text = "Searchbox";
            // 
            // rlbImage
            // 
            this.rlbImage.Location = new System.Drawing.Point(11, 480);
            this.rlbImage.Name = "rlbImage";
            this.rlbImage.Size = new System.Drawing.Size(37, 18);
            this.rlbImage.TabIndex = 118;
            this.rlbImage.Text = "Image";
            // 
            // rtxtVisibleColumnList
            // 
            this.rtxtVisibleColumnList.AutoSize = false;
            this.rtxtVisibleColumnList.Location = new System.Drawing.Point(348, 35);
            this.rtxtVisibleColumnList.Multiline = true;
            this.rtxtVisibleColumnList.Name = "rtxtVisibleColumnList";
            this.rtxtVisibleColumnList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtVisibleColumnList.Size = new System.Drawing.Size(318, 85);
            this.rtxtVisibleColumnList.TabIndex = 17;
            // 
            // rlbVisibleColumnList
            // 
            this.rlbVisibleColumnList.Location = new System.Drawing.Point(348, 11);
            this.rlbVisibleColumnList.Name = "rlbVisibleColumnList";
            this.rlbVisibleColumnList.Size = new System.Drawing.Size(84, 18);
            this.rlbVisibleColumnList.TabIndex = 119;
            this.rlbVisibleColumnList.Text = "Visible columns";
            // 
            // rtxtHiddenColumns
            // 
            this.rtxtHiddenColumns.AutoSize = false;
            this.rtxtHiddenColumns.Location = new System.Drawing.Point(348, 155);
            this.rtxtHiddenColumns.Multiline = true;
            this.rtxtHiddenColumns.Name = "rtxtHiddenColumns";
            this.rtxtHiddenColumns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtHiddenColumns.Size = new System.Drawing.Size(318, 85);
            this.rtxtHiddenColumns.TabIndex = 18;
            // 
            // rlbHiddenColumns
            // 
            this.rlbHiddenColumns.Location = new System.Drawing.Point(348, 131);
            this.rlbHiddenColumns.Name = "rlbHiddenColumns";
            this.rlbHiddenColumns.Size = new System.Drawing.Size(88, 18);
            this.rlbHiddenColumns.TabIndex = 120;
            this.rlbHiddenColumns.Text = "Hidden columns";
            // 
            // rtxtReadOnlyColumns
            // 
            this.rtxtReadOnlyColumns.AutoSize = false;
            this.rtxtReadOnlyColumns.Location = new System.Drawing.Point(348, 274);
            this.rtxtReadOnlyColumns.Multiline = true;
            this.rtxtReadOnlyColumns.Name = "rtxtReadOnlyColumns";
            this.rtxtReadOnlyColumns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtReadOnlyColumns.Size = new System.Drawing.Size(318, 85);
            this.rtxtReadOnlyColumns.TabIndex = 19;
            // 
            // rlbReadOnlyColumns
            // 
            this.rlbReadOnlyColumns.Location = new System.Drawing.Point(348, 250);
            this.rlbReadOnlyColumns.Name = "rlbReadOnlyColumns";
            this.rlbReadOnlyColumns.Size = new System.Drawing.Size(98, 18);
            this.rlbReadOnlyColumns.TabIndex = 121;
            this.rlbReadOnlyColumns.Text = "Readonly columns";
            // 
            // rtxtEditableColumns
            // 
            this.rtxtEditableColumns.AutoSize = false;
            this.rtxtEditableColumns.Location = new System.Drawing.Point(348, 395);
            this.rtxtEditableColumns.Multiline = true;
            this.rtxtEditableColumns.Name = "rtxtEditableColumns";
            this.rtxtEditableColumns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtEditableColumns.Size = new System.Drawing.Size(318, 85);
            this.rtxtEditableColumns.TabIndex = 20;
            // 
            // rlbEditableColumns
            // 
            this.rlbEditableColumns.Location = new System.Drawing.Point(348, 371);
            this.rlbEditableColumns.Name = "rlbEditableColumns";
            this.rlbEditableColumns.Size = new System.Drawing.Size(91, 18);
            this.rlbEditableColumns.TabIndex = 122;
            this.rlbEditableColumns.Text = "Editable columns";
            // 
            // rtxtFilter
            // 
            this.rtxtFilter.AutoSize = false;
            this.rtxtFilter.Location = new System.Drawing.Point(348, 633);
            this.rtxtFilter.Multiline = true;
            this.rtxtFilter.Name = "rtxtFilter";
            this.rtxtFilter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtFilter.Size = new System.Drawing.Size(318, 85);
            this.rtxtFilter.TabIndex = 21;
            // 
            // rlbFilter
            // 
            this.rlbFilter.Location = new System.Drawing.Point(348, 612);
            this.rlbFilter.Name = "rlbFilter";
            this.rlbFilter.Size = new System.Drawing.Size(31, 18);
            this.rlbFilter.TabIndex = 123;
            this.rlbFilter.Text = "Filter";
            // 
            // rtxtClsName
            // 
            this.rtxtClsName.Location = new System.Drawing.Point(846, 10);
            this.rtxtClsName.Name = "rtxtClsName";
            this.rtxtClsName.Size = new System.Drawing.Size(160, 20);
            this.rtxtClsName.TabIndex = 22;
            // 
            // rlbClsName
            // 
            this.rlbClsName.Location = new System.Drawing.Point(688, 10);
            this.rlbClsName.Name = "rlbClsName";
            this.rlbClsName.Size = new System.Drawing.Size(96, 18);
            this.rlbClsName.TabIndex = 124;
            this.rlbClsName.Text = "Ribbonclass name";
            // 
            // rtxtLastEditUser
            // 
            this.rtxtLastEditUser.Enabled = false;
            this.rtxtLastEditUser.Location = new System.Drawing.Point(1207, 680);
            this.rtxtLastEditUser.Name = "rtxtLastEditUser";
            this.rtxtLastEditUser.NullText = "<LasteditUser>";
            this.rtxtLastEditUser.ReadOnly = true;
            this.rtxtLastEditUser.Size = new System.Drawing.Size(160, 20);
            this.rtxtLastEditUser.TabIndex = 103;
            this.rtxtLastEditUser.TabStop = false;
            // 
            // rlbLastEditUser
            // 
            this.rlbLastEditUser.Location = new System.Drawing.Point(1026, 681);
            this.rlbLastEditUser.Name = "rlbLastEditUser";
            this.rlbLastEditUser.Size = new System.Drawing.Size(68, 18);
            this.rlbLastEditUser.TabIndex = 147;
            this.rlbLastEditUser.Text = "LasteditUser";
            // 
            // rtxtLastEdit
            // 
            this.rtxtLastEdit.Enabled = false;
            this.rtxtLastEdit.Location = new System.Drawing.Point(1207, 654);
            this.rtxtLastEdit.Name = "rtxtLastEdit";
            this.rtxtLastEdit.NullText = "<Lastedit>";
            this.rtxtLastEdit.ReadOnly = true;
            this.rtxtLastEdit.Size = new System.Drawing.Size(160, 20);
            this.rtxtLastEdit.TabIndex = 102;
            this.rtxtLastEdit.TabStop = false;
            // 
            // rlbLastEdit
            // 
            this.rlbLastEdit.Location = new System.Drawing.Point(1026, 655);
            this.rlbLastEdit.Name = "rlbLastEdit";
            this.rlbLastEdit.Size = new System.Drawing.Size(45, 18);
            this.rlbLastEdit.TabIndex = 146;
            this.rlbLastEdit.Text = "Lastedit";
            // 
            // rtxtCreatedUser
            // 
            this.rtxtCreatedUser.Enabled = false;
            this.rtxtCreatedUser.Location = new System.Drawing.Point(1207, 628);
            this.rtxtCreatedUser.Name = "rtxtCreatedUser";
            this.rtxtCreatedUser.NullText = "<CreatedUser>";
            this.rtxtCreatedUser.ReadOnly = true;
            this.rtxtCreatedUser.Size = new System.Drawing.Size(160, 20);
            this.rtxtCreatedUser.TabIndex = 101;
            this.rtxtCreatedUser.TabStop = false;
            // 
            // rlbCreatedUser
            // 
            this.rlbCreatedUser.Location = new System.Drawing.Point(1026, 629);
            this.rlbCreatedUser.Name = "rlbCreatedUser";
            this.rlbCreatedUser.Size = new System.Drawing.Size(68, 18);
            this.rlbCreatedUser.TabIndex = 145;
            this.rlbCreatedUser.Text = "CreatedUser";
            // 
            // rtxtCreated
            // 
            this.rtxtCreated.Enabled = false;
            this.rtxtCreated.Location = new System.Drawing.Point(1207, 602);
            this.rtxtCreated.Name = "rtxtCreated";
            this.rtxtCreated.NullText = "<Created>";
            this.rtxtCreated.ReadOnly = true;
            this.rtxtCreated.Size = new System.Drawing.Size(160, 20);
            this.rtxtCreated.TabIndex = 100;
            this.rtxtCreated.TabStop = false;
            // 
            // rlbCreated
            // 
            this.rlbCreated.Location = new System.Drawing.Point(1026, 603);
            this.rlbCreated.Name = "rlbCreated";
            this.rlbCreated.Size = new System.Drawing.Size(45, 18);
            this.rlbCreated.TabIndex = 144;
            this.rlbCreated.Text = "Created";
            // 
            // rtxtFriendJalvoTra
            // 
            this.rtxtFriendJalvoTra.Location = new System.Drawing.Point(1207, 498);
            this.rtxtFriendJalvoTra.Name = "rtxtFriendJalvoTra";
            this.rtxtFriendJalvoTra.Size = new System.Drawing.Size(160, 20);
            this.rtxtFriendJalvoTra.TabIndex = 49;
            this.rtxtFriendJalvoTra.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rlblFriendJalvoTra
            // 
            this.rlblFriendJalvoTra.Location = new System.Drawing.Point(1026, 526);
            this.rlblFriendJalvoTra.Name = "rlblFriendJalvoTra";
            this.rlblFriendJalvoTra.Size = new System.Drawing.Size(140, 18);
            this.rlblFriendJalvoTra.TabIndex = 142;
            this.rlblFriendJalvoTra.Text = "FriendjalvoTra Options";
            // 
            // rlbDescription
            // 
            this.rlbDescription.Location = new System.Drawing.Point(1026, 472);
            this.rlbDescription.Name = "rlbDescription";
            this.rlbDescription.Size = new System.Drawing.Size(63, 18);
            this.rlbDescription.TabIndex = 141;
            this.rlbDescription.Text = "Description";
            // 
            // rtxtSelectTop
            // 
            this.rtxtSelectTop.Location = new System.Drawing.Point(1207, 445);
            this.rtxtSelectTop.Name = "rtxtSelectTop";
            this.rtxtSelectTop.Size = new System.Drawing.Size(160, 20);
            this.rtxtSelectTop.TabIndex = 47;
            this.rtxtSelectTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rtxtDatabase
            // 
            this.rtxtDatabase.Location = new System.Drawing.Point(1207, 419);
            this.rtxtDatabase.Name = "rtxtDatabase";
            this.rtxtDatabase.Size = new System.Drawing.Size(160, 20);
            this.rtxtDatabase.TabIndex = 46;
            // 
            // rlbSelectTop
            // 
            this.rlbSelectTop.Location = new System.Drawing.Point(1026, 446);
            this.rlbSelectTop.Name = "rlbSelectTop";
            this.rlbSelectTop.Size = new System.Drawing.Size(56, 18);
            this.rlbSelectTop.TabIndex = 140;
            this.rlbSelectTop.Text = "Select top";
            // 
            // rlbDatabase
            // 
            this.rlbDatabase.Location = new System.Drawing.Point(1026, 420);
            this.rlbDatabase.Name = "rlbDatabase";
            this.rlbDatabase.Size = new System.Drawing.Size(53, 18);
            this.rlbDatabase.TabIndex = 139;
            this.rlbDatabase.Text = "Database";
            // 
            // rlbGotoNewRowAfterRowAdded
            // 
            this.rlbGotoNewRowAfterRowAdded.Location = new System.Drawing.Point(1026, 298);
            this.rlbGotoNewRowAfterRowAdded.Name = "rlbGotoNewRowAfterRowAdded";
            this.rlbGotoNewRowAfterRowAdded.Size = new System.Drawing.Size(159, 18);
            this.rlbGotoNewRowAfterRowAdded.TabIndex = 138;
            this.rlbGotoNewRowAfterRowAdded.Text = "Goto new row after row added";
            // 
            // rtxtRibbonGroupIDs
            // 
            this.rtxtRibbonGroupIDs.Location = new System.Drawing.Point(1207, 343);
            this.rtxtRibbonGroupIDs.Name = "rtxtRibbonGroupIDs";
            this.rtxtRibbonGroupIDs.Size = new System.Drawing.Size(160, 20);
            this.rtxtRibbonGroupIDs.TabIndex = 43;
            // 
            // rlbRibbonGroupIDs
            // 
            this.rlbRibbonGroupIDs.Location = new System.Drawing.Point(1026, 344);
            this.rlbRibbonGroupIDs.Name = "rlbRibbonGroupIDs";
            this.rlbRibbonGroupIDs.Size = new System.Drawing.Size(88, 18);
            this.rlbRibbonGroupIDs.TabIndex = 137;
            this.rlbRibbonGroupIDs.Text = "RibbongroupIDs";
            // 
            // rlbCloseOnCompanyChange
            // 
            this.rlbCloseOnCompanyChange.Location = new System.Drawing.Point(1026, 274);
            this.rlbCloseOnCompanyChange.Name = "rlbCloseOnCompanyChange";
            this.rlbCloseOnCompanyChange.Size = new System.Drawing.Size(138, 18);
            this.rlbCloseOnCompanyChange.TabIndex = 136;
            this.rlbCloseOnCompanyChange.Text = "Close on company change";
            // 
            // rtxtSQLforSelect
            // 
            this.rtxtSQLforSelect.AutoSize = false;
            this.rtxtSQLforSelect.Location = new System.Drawing.Point(1026, 35);
            this.rtxtSQLforSelect.Multiline = true;
            this.rtxtSQLforSelect.Name = "rtxtSQLforSelect";
            this.rtxtSQLforSelect.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtSQLforSelect.Size = new System.Drawing.Size(341, 112);
            this.rtxtSQLforSelect.TabIndex = 33;
            // 
            // rlbSQLForSelect
            // 
            this.rlbSQLForSelect.Location = new System.Drawing.Point(1026, 11);
            this.rlbSQLForSelect.Name = "rlbSQLForSelect";
            this.rlbSQLForSelect.Size = new System.Drawing.Size(75, 18);
            this.rlbSQLForSelect.TabIndex = 130;
            this.rlbSQLForSelect.Text = "SQL for select";
            // 
            // rlbShowDialog
            // 
            this.rlbShowDialog.Location = new System.Drawing.Point(1026, 226);
            this.rlbShowDialog.Name = "rlbShowDialog";
            this.rlbShowDialog.Size = new System.Drawing.Size(81, 18);
            this.rlbShowDialog.TabIndex = 134;
            this.rlbShowDialog.Text = "Show as dialog";
            // 
            // rlbShowIDs
            // 
            this.rlbShowIDs.Location = new System.Drawing.Point(1026, 202);
            this.rlbShowIDs.Name = "rlbShowIDs";
            this.rlbShowIDs.Size = new System.Drawing.Size(52, 18);
            this.rlbShowIDs.TabIndex = 133;
            this.rlbShowIDs.Text = "Show IDs";
            // 
            // rlbNoWhiteLabelFilter
            // 
            this.rlbNoWhiteLabelFilter.Location = new System.Drawing.Point(1026, 179);
            this.rlbNoWhiteLabelFilter.Name = "rlbNoWhiteLabelFilter";
            this.rlbNoWhiteLabelFilter.Size = new System.Drawing.Size(101, 18);
            this.rlbNoWhiteLabelFilter.TabIndex = 132;
            this.rlbNoWhiteLabelFilter.Text = "No whitelabel filter";
            // 
            // rlbNoCompanyFilter
            // 
            this.rlbNoCompanyFilter.Location = new System.Drawing.Point(1026, 153);
            this.rlbNoCompanyFilter.Name = "rlbNoCompanyFilter";
            this.rlbNoCompanyFilter.Size = new System.Drawing.Size(96, 18);
            this.rlbNoCompanyFilter.TabIndex = 131;
            this.rlbNoCompanyFilter.Text = "No company filter";
            // 
            // rtxtExtensionStartNo
            // 
            this.rtxtExtensionStartNo.Location = new System.Drawing.Point(1207, 394);
            this.rtxtExtensionStartNo.Name = "rtxtExtensionStartNo";
            this.rtxtExtensionStartNo.Size = new System.Drawing.Size(160, 20);
            this.rtxtExtensionStartNo.TabIndex = 45;
            // 
            // rlbExtensionStartNo
            // 
            this.rlbExtensionStartNo.Location = new System.Drawing.Point(1026, 395);
            this.rlbExtensionStartNo.Name = "rlbExtensionStartNo";
            this.rlbExtensionStartNo.Size = new System.Drawing.Size(98, 18);
            this.rlbExtensionStartNo.TabIndex = 129;
            this.rlbExtensionStartNo.Text = "Extension start no.";
            // 
            // rtxtProgramParameter
            // 
            this.rtxtProgramParameter.Location = new System.Drawing.Point(846, 62);
            this.rtxtProgramParameter.Name = "rtxtProgramParameter";
            this.rtxtProgramParameter.Size = new System.Drawing.Size(160, 20);
            this.rtxtProgramParameter.TabIndex = 24;
            // 
            // rlbAccessLevel
            // 
            this.rlbAccessLevel.Location = new System.Drawing.Point(688, 212);
            this.rlbAccessLevel.Name = "rlbAccessLevel";
            this.rlbAccessLevel.Size = new System.Drawing.Size(33, 18);
            this.rlbAccessLevel.TabIndex = 127;
            this.rlbAccessLevel.Text = "Roles";
            // 
            // rlbProgramParameter
            // 
            this.rlbProgramParameter.Location = new System.Drawing.Point(688, 63);
            this.rlbProgramParameter.Name = "rlbProgramParameter";
            this.rlbProgramParameter.Size = new System.Drawing.Size(109, 18);
            this.rlbProgramParameter.TabIndex = 126;
            this.rlbProgramParameter.Text = "Program parameters";
            // 
            // rtxtFormName
            // 
            this.rtxtFormName.Location = new System.Drawing.Point(846, 36);
            this.rtxtFormName.Name = "rtxtFormName";
            this.rtxtFormName.Size = new System.Drawing.Size(160, 20);
            this.rtxtFormName.TabIndex = 23;
            // 
            // rlbFormName
            // 
            this.rlbFormName.Location = new System.Drawing.Point(688, 36);
            this.rlbFormName.Name = "rlbFormName";
            this.rlbFormName.Size = new System.Drawing.Size(63, 18);
            this.rlbFormName.TabIndex = 125;
            this.rlbFormName.Text = "Form name";
            // 
            // rddlMenuID
            // 
            this.rddlMenuID.Location = new System.Drawing.Point(169, 36);
            this.rddlMenuID.Name = "rddlMenuID";
            this.rddlMenuID.Size = new System.Drawing.Size(160, 20);
            this.rddlMenuID.TabIndex = 1;
            // 
            // rddlChildTableID
            // 
            this.rddlChildTableID.Location = new System.Drawing.Point(169, 281);
            this.rddlChildTableID.Name = "rddlChildTableID";
            this.rddlChildTableID.Size = new System.Drawing.Size(160, 20);
            this.rddlChildTableID.TabIndex = 6;
            // 
            // rcbxPivotTable
            // 
            this.rcbxPivotTable.Location = new System.Drawing.Point(169, 257);
            this.rcbxPivotTable.Name = "rcbxPivotTable";
            this.rcbxPivotTable.Size = new System.Drawing.Size(23, 18);
            this.rcbxPivotTable.TabIndex = 5;
            this.rcbxPivotTable.Text = " ";
            // 
            // rcbxReadOnly
            // 
            this.rcbxReadOnly.Location = new System.Drawing.Point(169, 359);
            this.rcbxReadOnly.Name = "rcbxReadOnly";
            this.rcbxReadOnly.Size = new System.Drawing.Size(23, 18);
            this.rcbxReadOnly.TabIndex = 9;
            this.rcbxReadOnly.Text = " ";
            // 
            // rcbxAllowToDelete
            // 
            this.rcbxAllowToDelete.Location = new System.Drawing.Point(169, 383);
            this.rcbxAllowToDelete.Name = "rcbxAllowToDelete";
            this.rcbxAllowToDelete.Size = new System.Drawing.Size(23, 18);
            this.rcbxAllowToDelete.TabIndex = 10;
            this.rcbxAllowToDelete.Text = " ";
            // 
            // rcbxMenuSplitBefore
            // 
            this.rcbxMenuSplitBefore.Location = new System.Drawing.Point(169, 407);
            this.rcbxMenuSplitBefore.Name = "rcbxMenuSplitBefore";
            this.rcbxMenuSplitBefore.Size = new System.Drawing.Size(23, 18);
            this.rcbxMenuSplitBefore.TabIndex = 11;
            this.rcbxMenuSplitBefore.Text = " ";
            // 
            // rcbxSearchBox
            // 
            this.rcbxSearchBox.Location = new System.Drawing.Point(169, 454);
            this.rcbxSearchBox.Name = "rcbxSearchBox";
            this.rcbxSearchBox.Size = new System.Drawing.Size(23, 18);
            this.rcbxSearchBox.TabIndex = 13;
            this.rcbxSearchBox.Text = " ";
            // 
            // rcbxNoCompanyFilter
            // 
            this.rcbxNoCompanyFilter.Location = new System.Drawing.Point(1207, 155);
            this.rcbxNoCompanyFilter.Name = "rcbxNoCompanyFilter";
            this.rcbxNoCompanyFilter.Size = new System.Drawing.Size(23, 18);
            this.rcbxNoCompanyFilter.TabIndex = 34;
            this.rcbxNoCompanyFilter.Text = " ";
            // 
            // rcbxNoWhitelabelFilter
            // 
            this.rcbxNoWhitelabelFilter.Location = new System.Drawing.Point(1207, 179);
            this.rcbxNoWhitelabelFilter.Name = "rcbxNoWhitelabelFilter";
            this.rcbxNoWhitelabelFilter.Size = new System.Drawing.Size(23, 18);
            this.rcbxNoWhitelabelFilter.TabIndex = 35;
            this.rcbxNoWhitelabelFilter.Text = " ";
            // 
            // iedImage
            // 
            this.iedImage.AutoSize = true;
            this.iedImage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.iedImage.Location = new System.Drawing.Point(11, 504);
            this.iedImage.Name = "iedImage";
            this.iedImage.Size = new System.Drawing.Size(53, 75);
            this.iedImage.TabIndex = 14;
            // 
            // rlstAccessLevel
            // 
            this.rlstAccessLevel.Location = new System.Drawing.Point(846, 212);
            this.rlstAccessLevel.Name = "rlstAccessLevel";
            this.rlstAccessLevel.Size = new System.Drawing.Size(160, 154);
            this.rlstAccessLevel.TabIndex = 30;
            // 
            // rcbxShowIDs
            // 
            this.rcbxShowIDs.Location = new System.Drawing.Point(1207, 202);
            this.rcbxShowIDs.Name = "rcbxShowIDs";
            this.rcbxShowIDs.Size = new System.Drawing.Size(23, 18);
            this.rcbxShowIDs.TabIndex = 36;
            this.rcbxShowIDs.Text = " ";
            // 
            // rcbxShowDialog
            // 
            this.rcbxShowDialog.Location = new System.Drawing.Point(1207, 226);
            this.rcbxShowDialog.Name = "rcbxShowDialog";
            this.rcbxShowDialog.Size = new System.Drawing.Size(23, 18);
            this.rcbxShowDialog.TabIndex = 37;
            this.rcbxShowDialog.Text = " ";
            // 
            // rcbxCloseOnCompanyChange
            // 
            this.rcbxCloseOnCompanyChange.Location = new System.Drawing.Point(1207, 274);
            this.rcbxCloseOnCompanyChange.Name = "rcbxCloseOnCompanyChange";
            this.rcbxCloseOnCompanyChange.Size = new System.Drawing.Size(23, 18);
            this.rcbxCloseOnCompanyChange.TabIndex = 40;
            this.rcbxCloseOnCompanyChange.Text = " ";
            // 
            // rcbxGotoNewRowAfterRowAdded
            // 
            this.rcbxGotoNewRowAfterRowAdded.Location = new System.Drawing.Point(1207, 298);
            this.rcbxGotoNewRowAfterRowAdded.Name = "rcbxGotoNewRowAfterRowAdded";
            this.rcbxGotoNewRowAfterRowAdded.Size = new System.Drawing.Size(23, 18);
            this.rcbxGotoNewRowAfterRowAdded.TabIndex = 41;
            this.rcbxGotoNewRowAfterRowAdded.Text = " ";
            // 
            // rtxtDefaultTimeout
            // 
            this.rtxtDefaultTimeout.Location = new System.Drawing.Point(1207, 550);
            this.rtxtDefaultTimeout.Name = "rtxtDefaultTimeout";
            this.rtxtDefaultTimeout.Size = new System.Drawing.Size(160, 20);
            this.rtxtDefaultTimeout.TabIndex = 51;
            this.rtxtDefaultTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rlbDefaultTimeout
            // 
            this.rlbDefaultTimeout.Location = new System.Drawing.Point(1026, 551);
            this.rlbDefaultTimeout.Name = "rlbDefaultTimeout";
            this.rlbDefaultTimeout.Size = new System.Drawing.Size(85, 18);
            this.rlbDefaultTimeout.TabIndex = 143;
            this.rlbDefaultTimeout.Text = "Default timeout";
            // 
            // rlstVisibleForOperator
            // 
            this.rlstVisibleForOperator.Location = new System.Drawing.Point(846, 373);
            this.rlstVisibleForOperator.Name = "rlstVisibleForOperator";
            this.rlstVisibleForOperator.Size = new System.Drawing.Size(160, 205);
            this.rlstVisibleForOperator.TabIndex = 31;
            // 
            // rlbVisibleInOperator
            // 
            this.rlbVisibleInOperator.Location = new System.Drawing.Point(688, 373);
            this.rlbVisibleInOperator.Name = "rlbVisibleInOperator";
            this.rlbVisibleInOperator.Size = new System.Drawing.Size(98, 18);
            this.rlbVisibleInOperator.TabIndex = 128;
            this.rlbVisibleInOperator.Text = "Visible in operator";
            // 
            // rddlCommandType
            // 
            this.rddlCommandType.Location = new System.Drawing.Point(169, 231);
            this.rddlCommandType.Name = "rddlCommandType";
            this.rddlCommandType.Size = new System.Drawing.Size(160, 20);
            this.rddlCommandType.TabIndex = 4;
            // 
            // rspeMenuPosition
            // 
            this.rspeMenuPosition.Location = new System.Drawing.Point(169, 63);
            this.rspeMenuPosition.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.rspeMenuPosition.Name = "rspeMenuPosition";
            this.rspeMenuPosition.Size = new System.Drawing.Size(160, 20);
            this.rspeMenuPosition.TabIndex = 2;
            this.rspeMenuPosition.TabStop = false;
            this.rspeMenuPosition.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.rspeMenuPosition.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // radScrollablePanel1
            // 
            this.radScrollablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radScrollablePanel1.Location = new System.Drawing.Point(0, 0);
            this.radScrollablePanel1.Name = "radScrollablePanel1";
            // 
            // radScrollablePanel1.PanelContainer
            // 
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel8);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtGroupbyColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.RtxtID);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel7);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlblWpfViewModel);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtWpfViewModel);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel6);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.chkDateControlAutoRefresh);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.lblDateControlAutoRefresh);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.btnCopyAsNew);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel5);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.checkedListFriendjalvoTraType);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.comboDateControlType);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel4);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel3);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlstWidgets);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.comboDefaultStartDateForm);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel2);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxPressF5ToRefresh);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel1);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlAttachedFileSQL);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtAttachedFileSQL);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlHtmlColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtbHTMLColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbEnableActionRibbon);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlAttachedFileTableName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtbAttachedFileTableName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxHideComboxesInRibbbon);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbHideComboxesInRibbbon);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbExtensionStartNo);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtExtensionStartNo);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtDescription);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbMenuName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rspeMenuPosition);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbMenuID);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbMenuPosition);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlstVisibleForOperator);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbSQLName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtDefaultTimeout);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbCommandType);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxGotoNewRowAfterRowAdded);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbPivotTable);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxCloseOnCompanyChange);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbChildTableID);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbChildTableColumn);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxShowDialog);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbParentTableColumn);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxShowIDs);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbReadOnly);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlstAccessLevel);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbAllowToDelete);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.iedImage);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbMenuSplitBefore);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxNoWhitelabelFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbShortCutKey);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxNoCompanyFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbSearchBox);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxSearchBox);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbImage);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxMenuSplitBefore);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbHiddenColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxAllowToDelete);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbReadOnlyColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxReadOnly);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbEditableColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rcbxPivotTable);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbVisibleColumnList);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rddlChildTableID);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rddlCommandType);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbClsName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rddlMenuID);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbFormName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtLastEditUser);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbProgramParameter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtLastEdit);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbAccessLevel);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtCreatedUser);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtCreated);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbSQLForSelect);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtFriendJalvoTra);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbVisibleInOperator);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbNoCompanyFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtSelectTop);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbNoWhiteLabelFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtDatabase);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbShowIDs);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtRibbonGroupIDs);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbShowDialog);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtSQLforSelect);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbCloseOnCompanyChange);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtProgramParameter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbRibbonGroupIDs);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtFormName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbGotoNewRowAfterRowAdded);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtClsName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbDatabase);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtFilter);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbSelectTop);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtEditableColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbDescription);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtReadOnlyColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlblFriendJalvoTra);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtHiddenColumns);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbCreated);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtVisibleColumnList);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbCreatedUser);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtShortCutKey);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbLastEdit);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtParentTableColumn);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbLastEditUser);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtChildTableColumn);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rlbDefaultTimeout);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtSqlName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.rtxtMenuName);
            this.radScrollablePanel1.PanelContainer.Size = new System.Drawing.Size(1384, 732);
            this.radScrollablePanel1.Size = new System.Drawing.Size(1386, 734);
            this.radScrollablePanel1.TabIndex = 148;
            this.radScrollablePanel1.Text = "radScrollablePanel1";
            // 
            // RtxtID
            // 
            this.RtxtID.Enabled = false;
            this.RtxtID.Location = new System.Drawing.Point(1207, 576);
            this.RtxtID.Name = "RtxtID";
            this.RtxtID.NullText = "<ID>";
            this.RtxtID.ReadOnly = true;
            this.RtxtID.Size = new System.Drawing.Size(160, 20);
            this.RtxtID.TabIndex = 180;
            this.RtxtID.TabStop = false;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(1026, 577);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(17, 18);
            this.radLabel7.TabIndex = 181;
            this.radLabel7.Text = "ID";
            // 
            // rlblWpfViewModel
            // 
            this.rlblWpfViewModel.Location = new System.Drawing.Point(688, 88);
            this.rlblWpfViewModel.Name = "rlblWpfViewModel";
            this.rlblWpfViewModel.Size = new System.Drawing.Size(88, 18);
            this.rlblWpfViewModel.TabIndex = 179;
            this.rlblWpfViewModel.Text = "WPF ViewModel";
            // 
            // rtxtWpfViewModel
            // 
            this.rtxtWpfViewModel.Location = new System.Drawing.Point(846, 88);
            this.rtxtWpfViewModel.Name = "rtxtWpfViewModel";
            this.rtxtWpfViewModel.Size = new System.Drawing.Size(160, 20);
            this.rtxtWpfViewModel.TabIndex = 178;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(1026, 319);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(114, 18);
            this.radLabel6.TabIndex = 177;
            this.radLabel6.Text = "Enable Action Ribbon";
            // 
            // chkDateControlAutoRefresh
            // 
            this.chkDateControlAutoRefresh.Location = new System.Drawing.Point(846, 188);
            this.chkDateControlAutoRefresh.Name = "chkDateControlAutoRefresh";
            this.chkDateControlAutoRefresh.Size = new System.Drawing.Size(23, 18);
            this.chkDateControlAutoRefresh.TabIndex = 170;
            this.chkDateControlAutoRefresh.Text = " ";
            this.chkDateControlAutoRefresh.Visible = false;
            // 
            // lblDateControlAutoRefresh
            // 
            this.lblDateControlAutoRefresh.Location = new System.Drawing.Point(688, 188);
            this.lblDateControlAutoRefresh.Name = "lblDateControlAutoRefresh";
            this.lblDateControlAutoRefresh.Size = new System.Drawing.Size(138, 18);
            this.lblDateControlAutoRefresh.TabIndex = 169;
            this.lblDateControlAutoRefresh.Text = "Date Control Auto Refresh";
            this.lblDateControlAutoRefresh.Visible = false;
            // 
            // btnCopyAsNew
            // 
            this.btnCopyAsNew.Location = new System.Drawing.Point(1257, 7);
            this.btnCopyAsNew.Name = "btnCopyAsNew";
            this.btnCopyAsNew.Size = new System.Drawing.Size(110, 24);
            this.btnCopyAsNew.TabIndex = 52;
            this.btnCopyAsNew.Text = "Copy As New";
            this.btnCopyAsNew.Visible = false;
            this.btnCopyAsNew.Click += new System.EventHandler(this.btnCopyAsNew_Click);
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(1026, 499);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(97, 18);
            this.radLabel5.TabIndex = 167;
            this.radLabel5.Text = "FriendjalvoTra";
            // 
            // checkedListFriendjalvoTraType
            // 
            this.checkedListFriendjalvoTraType.Location = new System.Drawing.Point(1207, 524);
            this.checkedListFriendjalvoTraType.Name = "checkedListFriendjalvoTraType";
            this.checkedListFriendjalvoTraType.Size = new System.Drawing.Size(160, 20);
            this.checkedListFriendjalvoTraType.TabIndex = 50;
            // 
            // comboDateControlType
            // 
            this.comboDateControlType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboDateControlType.Location = new System.Drawing.Point(846, 164);
            this.comboDateControlType.Name = "comboDateControlType";
            this.comboDateControlType.Size = new System.Drawing.Size(160, 20);
            this.comboDateControlType.TabIndex = 27;
            this.comboDateControlType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboDateControlType_SelectedIndexChanged);
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(688, 164);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(97, 18);
            this.radLabel4.TabIndex = 164;
            this.radLabel4.Text = "Date Type Control";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(688, 585);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(47, 18);
            this.radLabel3.TabIndex = 163;
            this.radLabel3.Text = "Widgets";
            // 
            // rlstWidgets
            // 
            this.rlstWidgets.Location = new System.Drawing.Point(846, 585);
            this.rlstWidgets.Name = "rlstWidgets";
            this.rlstWidgets.Size = new System.Drawing.Size(160, 126);
            this.rlstWidgets.TabIndex = 32;
            this.rlstWidgets.ItemMouseDoubleClick += new Telerik.WinControls.UI.ListViewItemEventHandler(this.RlstWidgets_ItemMouseDoubleClick);
            // 
            // comboDefaultStartDateForm
            // 
            this.comboDefaultStartDateForm.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboDefaultStartDateForm.Location = new System.Drawing.Point(846, 138);
            this.comboDefaultStartDateForm.Name = "comboDefaultStartDateForm";
            this.comboDefaultStartDateForm.Size = new System.Drawing.Size(160, 20);
            this.comboDefaultStartDateForm.TabIndex = 26;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(688, 138);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(120, 18);
            this.radLabel2.TabIndex = 160;
            this.radLabel2.Text = "Default start date form";
            // 
            // rcbxPressF5ToRefresh
            // 
            this.rcbxPressF5ToRefresh.Location = new System.Drawing.Point(1207, 250);
            this.rcbxPressF5ToRefresh.Name = "rcbxPressF5ToRefresh";
            this.rcbxPressF5ToRefresh.Size = new System.Drawing.Size(23, 18);
            this.rcbxPressF5ToRefresh.TabIndex = 38;
            this.rcbxPressF5ToRefresh.Text = " ";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(1026, 250);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(98, 18);
            this.radLabel1.TabIndex = 159;
            this.radLabel1.Text = "Press F5 to refresh";
            // 
            // rlAttachedFileSQL
            // 
            this.rlAttachedFileSQL.Location = new System.Drawing.Point(11, 585);
            this.rlAttachedFileSQL.Name = "rlAttachedFileSQL";
            this.rlAttachedFileSQL.Size = new System.Drawing.Size(94, 18);
            this.rlAttachedFileSQL.TabIndex = 157;
            this.rlAttachedFileSQL.Text = "Attached File SQL";
            // 
            // rtxtAttachedFileSQL
            // 
            this.rtxtAttachedFileSQL.AutoSize = false;
            this.rtxtAttachedFileSQL.Location = new System.Drawing.Point(11, 605);
            this.rtxtAttachedFileSQL.Multiline = true;
            this.rtxtAttachedFileSQL.Name = "rtxtAttachedFileSQL";
            this.rtxtAttachedFileSQL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtAttachedFileSQL.Size = new System.Drawing.Size(318, 113);
            this.rtxtAttachedFileSQL.TabIndex = 16;
            // 
            // rlHtmlColumns
            // 
            this.rlHtmlColumns.Location = new System.Drawing.Point(1026, 370);
            this.rlHtmlColumns.Name = "rlHtmlColumns";
            this.rlHtmlColumns.Size = new System.Drawing.Size(83, 18);
            this.rlHtmlColumns.TabIndex = 155;
            this.rlHtmlColumns.Text = "HTML Columns";
            // 
            // rtbHTMLColumns
            // 
            this.rtbHTMLColumns.Location = new System.Drawing.Point(1207, 369);
            this.rtbHTMLColumns.Name = "rtbHTMLColumns";
            this.rtbHTMLColumns.Size = new System.Drawing.Size(160, 20);
            this.rtbHTMLColumns.TabIndex = 44;
            // 
            // rcbEnableActionRibbon
            // 
            this.rcbEnableActionRibbon.Location = new System.Drawing.Point(1207, 322);
            this.rcbEnableActionRibbon.Name = "rcbEnableActionRibbon";
            this.rcbEnableActionRibbon.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.rcbEnableActionRibbon.Size = new System.Drawing.Size(15, 15);
            this.rcbEnableActionRibbon.TabIndex = 42;
            this.rcbEnableActionRibbon.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rlAttachedFileTableName
            // 
            this.rlAttachedFileTableName.Location = new System.Drawing.Point(11, 556);
            this.rlAttachedFileTableName.Name = "rlAttachedFileTableName";
            this.rlAttachedFileTableName.Size = new System.Drawing.Size(129, 18);
            this.rlAttachedFileTableName.TabIndex = 152;
            this.rlAttachedFileTableName.Text = "Attached File Tablename";
            // 
            // rtbAttachedFileTableName
            // 
            this.rtbAttachedFileTableName.Location = new System.Drawing.Point(169, 555);
            this.rtbAttachedFileTableName.Name = "rtbAttachedFileTableName";
            this.rtbAttachedFileTableName.Size = new System.Drawing.Size(160, 20);
            this.rtbAttachedFileTableName.TabIndex = 15;
            // 
            // rcbxHideComboxesInRibbbon
            // 
            this.rcbxHideComboxesInRibbbon.Location = new System.Drawing.Point(846, 113);
            this.rcbxHideComboxesInRibbbon.Name = "rcbxHideComboxesInRibbbon";
            this.rcbxHideComboxesInRibbbon.Size = new System.Drawing.Size(23, 18);
            this.rcbxHideComboxesInRibbbon.TabIndex = 25;
            this.rcbxHideComboxesInRibbbon.Text = " ";
            // 
            // rlbHideComboxesInRibbbon
            // 
            this.rlbHideComboxesInRibbbon.Location = new System.Drawing.Point(688, 113);
            this.rlbHideComboxesInRibbbon.Name = "rlbHideComboxesInRibbbon";
            this.rlbHideComboxesInRibbbon.Size = new System.Drawing.Size(143, 18);
            this.rlbHideComboxesInRibbbon.TabIndex = 149;
            this.rlbHideComboxesInRibbbon.Text = "Hide Comboxes in Ribbbon";
            // 
            // rtxtDescription
            // 
            this.rtxtDescription.Location = new System.Drawing.Point(1207, 471);
            this.rtxtDescription.Name = "rtxtDescription";
            this.rtxtDescription.Size = new System.Drawing.Size(160, 20);
            this.rtxtDescription.TabIndex = 48;
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(348, 489);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(95, 18);
            this.radLabel8.TabIndex = 183;
            this.radLabel8.Text = "Groupby columns";
            // 
            // rtxtGroupbyColumns
            // 
            this.rtxtGroupbyColumns.AutoSize = false;
            this.rtxtGroupbyColumns.Location = new System.Drawing.Point(348, 510);
            this.rtxtGroupbyColumns.Multiline = true;
            this.rtxtGroupbyColumns.Name = "rtxtGroupbyColumns";
            this.rtxtGroupbyColumns.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rtxtGroupbyColumns.Size = new System.Drawing.Size(318, 85);
            this.rtxtGroupbyColumns.TabIndex = 182;
            // 
            // frmRadJalvoTra
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1386, 734);
            this.Controls.Add(this.radScrollablePanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRadJalvoTra";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmRadJalvoTra";
            this.Load += new System.EventHandler(this.FrmRadJalvoTra_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radScrollablePanel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtMenuName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSqlName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSQLName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCommandType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbPivotTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbChildTableID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtChildTableColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbChildTableColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtParentTableColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbParentTableColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbReadOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbAllowToDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbMenuSplitBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtShortCutKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShortCutKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSearchBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtVisibleColumnList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbVisibleColumnList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtHiddenColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbHiddenColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtReadOnlyColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbReadOnlyColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtEditableColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbEditableColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtClsName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbClsName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFriendJalvoTra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlblFriendJalvoTra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSelectTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSelectTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbGotoNewRowAfterRowAdded)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtRibbonGroupIDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbRibbonGroupIDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCloseOnCompanyChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtSQLforSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbSQLForSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShowDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbShowIDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbNoWhiteLabelFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbNoCompanyFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtExtensionStartNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbExtensionStartNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtProgramParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbAccessLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbProgramParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtFormName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbFormName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlMenuID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlChildTableID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxPivotTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxReadOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxAllowToDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxMenuSplitBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxSearchBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNoCompanyFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxNoWhitelabelFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstAccessLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxShowIDs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxShowDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxCloseOnCompanyChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxGotoNewRowAfterRowAdded)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDefaultTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbDefaultTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstVisibleForOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbVisibleInOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlCommandType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rspeMenuPosition)).EndInit();
            this.radScrollablePanel1.PanelContainer.ResumeLayout(false);
            this.radScrollablePanel1.PanelContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).EndInit();
            this.radScrollablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RtxtID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlblWpfViewModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtWpfViewModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateControlAutoRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDateControlAutoRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCopyAsNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListFriendjalvoTraType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDateControlType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstWidgets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDefaultStartDateForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxPressF5ToRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAttachedFileSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtAttachedFileSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlHtmlColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbHTMLColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbEnableActionRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAttachedFileTableName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAttachedFileTableName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbxHideComboxesInRibbbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbHideComboxesInRibbbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtxtGroupbyColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel rlbMenuName;
        private Telerik.WinControls.UI.RadTextBox rtxtMenuName;
        private Telerik.WinControls.UI.RadLabel rlbMenuID;
        private Telerik.WinControls.UI.RadLabel rlbMenuPosition;
        private Telerik.WinControls.UI.RadTextBox rtxtSqlName;
        private Telerik.WinControls.UI.RadLabel rlbSQLName;
        private Telerik.WinControls.UI.RadLabel rlbCommandType;
        private Telerik.WinControls.UI.RadLabel rlbPivotTable;
        private Telerik.WinControls.UI.RadLabel rlbChildTableID;
        private Telerik.WinControls.UI.RadTextBox rtxtChildTableColumn;
        private Telerik.WinControls.UI.RadLabel rlbChildTableColumn;
        private Telerik.WinControls.UI.RadTextBox rtxtParentTableColumn;
        private Telerik.WinControls.UI.RadLabel rlbParentTableColumn;
        private Telerik.WinControls.UI.RadLabel rlbReadOnly;
        private Telerik.WinControls.UI.RadLabel rlbAllowToDelete;
        private Telerik.WinControls.UI.RadLabel rlbMenuSplitBefore;
        private Telerik.WinControls.UI.RadTextBox rtxtShortCutKey;
        private Telerik.WinControls.UI.RadLabel rlbShortCutKey;
        private Telerik.WinControls.UI.RadLabel rlbSearchBox;
        private Telerik.WinControls.UI.RadLabel rlbImage;
        private Telerik.WinControls.UI.RadTextBox rtxtVisibleColumnList;
        private Telerik.WinControls.UI.RadLabel rlbVisibleColumnList;
        private Telerik.WinControls.UI.RadTextBox rtxtHiddenColumns;
        private Telerik.WinControls.UI.RadLabel rlbHiddenColumns;
        private Telerik.WinControls.UI.RadTextBox rtxtReadOnlyColumns;
        private Telerik.WinControls.UI.RadLabel rlbReadOnlyColumns;
        private Telerik.WinControls.UI.RadTextBox rtxtEditableColumns;
        private Telerik.WinControls.UI.RadLabel rlbEditableColumns;
        private Telerik.WinControls.UI.RadTextBox rtxtFilter;
        private Telerik.WinControls.UI.RadLabel rlbFilter;
        private Telerik.WinControls.UI.RadTextBox rtxtClsName;
        private Telerik.WinControls.UI.RadLabel rlbClsName;
        private Telerik.WinControls.UI.RadTextBox rtxtLastEditUser;
        private Telerik.WinControls.UI.RadLabel rlbLastEditUser;
        private Telerik.WinControls.UI.RadTextBox rtxtLastEdit;
        private Telerik.WinControls.UI.RadLabel rlbLastEdit;
        private Telerik.WinControls.UI.RadTextBox rtxtCreatedUser;
        private Telerik.WinControls.UI.RadLabel rlbCreatedUser;
        private Telerik.WinControls.UI.RadTextBox rtxtCreated;
        private Telerik.WinControls.UI.RadLabel rlbCreated;
        private Telerik.WinControls.UI.RadTextBox rtxtFriendJalvoTra;
        private Telerik.WinControls.UI.RadLabel rlblFriendJalvoTra;
        private Telerik.WinControls.UI.RadLabel rlbDescription;
        private Telerik.WinControls.UI.RadTextBox rtxtSelectTop;
        private Telerik.WinControls.UI.RadTextBox rtxtDatabase;
        private Telerik.WinControls.UI.RadLabel rlbSelectTop;
        private Telerik.WinControls.UI.RadLabel rlbDatabase;
        private Telerik.WinControls.UI.RadLabel rlbGotoNewRowAfterRowAdded;
        private Telerik.WinControls.UI.RadTextBox rtxtRibbonGroupIDs;
        private Telerik.WinControls.UI.RadLabel rlbRibbonGroupIDs;
        private Telerik.WinControls.UI.RadLabel rlbCloseOnCompanyChange;
        private Telerik.WinControls.UI.RadTextBox rtxtSQLforSelect;
        private Telerik.WinControls.UI.RadLabel rlbSQLForSelect;
        private Telerik.WinControls.UI.RadLabel rlbShowDialog;
        private Telerik.WinControls.UI.RadLabel rlbShowIDs;
        private Telerik.WinControls.UI.RadLabel rlbNoWhiteLabelFilter;
        private Telerik.WinControls.UI.RadLabel rlbNoCompanyFilter;
        private Telerik.WinControls.UI.RadTextBox rtxtExtensionStartNo;
        private Telerik.WinControls.UI.RadLabel rlbExtensionStartNo;
        private Telerik.WinControls.UI.RadTextBox rtxtProgramParameter;
        private Telerik.WinControls.UI.RadLabel rlbAccessLevel;
        private Telerik.WinControls.UI.RadLabel rlbProgramParameter;
        private Telerik.WinControls.UI.RadTextBox rtxtFormName;
        private Telerik.WinControls.UI.RadLabel rlbFormName;
        private elbeLix.iRadDropDownList rddlMenuID;
        private elbeLix.iRadDropDownList rddlChildTableID;
        private Telerik.WinControls.UI.RadCheckBox rcbxPivotTable;
        private Telerik.WinControls.UI.RadCheckBox rcbxReadOnly;
        private Telerik.WinControls.UI.RadCheckBox rcbxAllowToDelete;
        private Telerik.WinControls.UI.RadCheckBox rcbxMenuSplitBefore;
        private Telerik.WinControls.UI.RadCheckBox rcbxSearchBox;
        private Telerik.WinControls.UI.RadCheckBox rcbxNoCompanyFilter;
        private Telerik.WinControls.UI.RadCheckBox rcbxNoWhitelabelFilter;
        private ImageEditor iedImage;
        private Telerik.WinControls.UI.RadListView rlstAccessLevel;
        private Telerik.WinControls.UI.RadCheckBox rcbxShowIDs;
        private Telerik.WinControls.UI.RadCheckBox rcbxShowDialog;
        private Telerik.WinControls.UI.RadCheckBox rcbxCloseOnCompanyChange;
        private Telerik.WinControls.UI.RadCheckBox rcbxGotoNewRowAfterRowAdded;
        private Telerik.WinControls.UI.RadTextBox rtxtDefaultTimeout;
        private Telerik.WinControls.UI.RadLabel rlbDefaultTimeout;
        private Telerik.WinControls.UI.RadListView rlstVisibleForOperator;
        private Telerik.WinControls.UI.RadLabel rlbVisibleInOperator;
        private elbeLix.iRadDropDownList rddlCommandType;
        private Telerik.WinControls.UI.RadSpinEditor rspeMenuPosition;
        private Telerik.WinControls.UI.RadScrollablePanel radScrollablePanel1;
        private Telerik.WinControls.UI.RadTextBox rtxtDescription;
        private Telerik.WinControls.UI.RadCheckBox rcbxHideComboxesInRibbbon;
        private Telerik.WinControls.UI.RadLabel rlbHideComboxesInRibbbon;
        private Telerik.WinControls.UI.RadLabel rlAttachedFileTableName;
        private Telerik.WinControls.UI.RadTextBox rtbAttachedFileTableName;
        private Telerik.WinControls.UI.RadLabel rlHtmlColumns;
        private Telerik.WinControls.UI.RadTextBox rtbHTMLColumns;
        private Telerik.WinControls.UI.RadCheckBox rcbEnableActionRibbon;
        private Telerik.WinControls.UI.RadLabel rlAttachedFileSQL;
        private Telerik.WinControls.UI.RadTextBox rtxtAttachedFileSQL;
        private Telerik.WinControls.UI.RadCheckBox rcbxPressF5ToRefresh;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private elbeLix.iRadDropDownList comboDefaultStartDateForm;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadListView rlstWidgets;
        private elbeLix.iRadDropDownList comboDateControlType;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadCheckedDropDownList checkedListFriendjalvoTraType;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadButton btnCopyAsNew;
        private Telerik.WinControls.UI.RadCheckBox chkDateControlAutoRefresh;
        private Telerik.WinControls.UI.RadLabel lblDateControlAutoRefresh;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel rlblWpfViewModel;
        private Telerik.WinControls.UI.RadTextBox rtxtWpfViewModel;
        private Telerik.WinControls.UI.RadTextBox RtxtID;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadTextBox rtxtGroupbyColumns;
    }
}
