/*
 * Edits one record of the jalvoTra table and its linked access-level, operator and widget rows,
 * chosen by SelectedRowId. On load, lookup lists fill the dropdowns and list views first, then the
 * record is read and bound. When no row matches, a detached new row is created instead. Saving
 * runs in a fixed order: validate, copy the controls into jalvotraRow, save the main table, then
 * use the returned ID to save the three link tables. The copyAsNew flag turns a loaded record into
 * an insert, so the same form works for editing, adding and duplicating.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using System.Collections.Generic;
using System.Linq;
using WebOrderModel;

namespace jalvoTra
{
    public partial class frmRadJalvoTra : mdiChild
    {
        /// <summary>
        /// Result of the main query filtered by ID, so it holds zero or one row; OnSave replaces it
        /// with the table that SaveDataTable returns.
        /// </summary>
        DataTable dtJalvotras;
        /// <summary>
        /// Link rows tying this program to access levels through AccessLevelID; they are loaded for
        /// this ID and synced with the checked rlstAccessLevel items on save.
        /// </summary>
        DataTable dtJalvotraAccesslevels;
        /// <summary>
        /// Link rows tying this program to operators through WLOperatorID; they back the
        /// rlstVisibleForOperator checks.
        /// </summary>
        DataTable dtWloperatorErpprograms;
        /// <summary>
        /// Widget link rows keyed by WidgetControlID, each with an optional serialized Parameter;
        /// both CreateWidgetDataSource and SetWidgetsParameters read it.
        /// </summary>
        DataTable dtJalvoTraWidgets;
        /// <summary>
        /// Either the loaded row or, for a new record, a detached NewRow that OnSave adds to
        /// dtJalvotras before saving.
        /// </summary>
        DataRow jalvotraRow;
        /// <summary>
        /// Set by btnCopyAsNew_Click on a fresh instance before it opens; LoadData and OnSave read
        /// it to treat the loaded row and its links as new records.
        /// </summary>
        bool copyAsNew = false;
        /// <summary>
        /// Created on the first validation and reused afterwards.
        /// </summary>
        ErrorProvider ErrProvider = null;

        public frmRadJalvoTra()
        {
            InitializeComponent();
        }

        void FrmRadJalvoTra_Load(object sender, EventArgs e)
        {
            try
            {
                // Turns off the designer's grow-and-shrink sizing so the image editor keeps a
                // fixed 318x55 box at runtime.
                iedImage.AutoSize = false;
                iedImage.Size = new System.Drawing.Size(318, 55);
                iedImage.Editor.DialogClosed += new DialogClosedEventHandler(Editor_DialogClosed);
                iedImage.OnClearImage += new System.Action(IedImage_ClearImageClick);
                // The data sources must be in place before LoadData, because BindData selects
                // combo values and checks list items that only exist once these lists are bound.
                LoadDatalists();
                LoadData();
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                // Runs even when loading throws, so the form opens without a pending-changes state
                // from the bindings.
                HasChanges = false;
            }
        }


        void IedImage_ClearImageClick()
        {
            // Writes DBNull into the row directly, because UpdateData only touches Image when the
            // editor holds a file path.
            jalvotraRow["Image"] = DBNull.Value;
            // Clearing the path stops UpdateData from reading a file back into Image on the next
            // save.
            iedImage.Editor.Value = null;
            iedImage.SetImage(null);
            HasChanges = true;
        }

        void Editor_DialogClosed(object sender, DialogClosedEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
                // Only shows the picked file as a preview here; its bytes are copied into the row
                // later, in UpdateData.
                iedImage.SetImage(File.ReadAllBytes(iedImage.Editor.Value));

                HasChanges = true;
            }
            else
            {
                iedImage.Editor.Text = string.Empty;
            }
        }

        /// <summary>
        /// This function loads all relevant datalists from the database into
        /// the corresponding comboboxes
        /// </summary>
        void LoadDatalists()
        {

            string cmdMenus = @"SELECT [ID],[Name] FROM [PBXCommon].[dbo].[jalvoTraMenus] WITH (NOLOCK) ORDER BY [Name]";
            string cmdCommandTypes = @"SELECT [ID],[Name] FROM [PBXCommon].[dbo].[CommandTypes] WITH (NOLOCK) ORDER BY [Name]";
            string cmdJalvoTras = @"SELECT [ID],[MenuName] FROM [PBXCommon].[dbo].[jalvoTra] WITH (NOLOCK) ORDER BY [MenuName]";
            string cmdAccessLevels = @"SELECT [ID],[Name],[AccessLevel] FROM [PBXCommon].[dbo].[AccessLevels] WITH (NOLOCK) ORDER BY [AccessLevel]";
            string cmdWLOperators = @"SELECT w.[ID],w.[Name],i.[Icon] FROM [PBXCommon].[dbo].[WLOperators] w WITH (NOLOCK) LEFT JOIN [PBXCommon].[dbo].[zalmenixSystems] i WITH (NOLOCK) ON w.[ID] = i.[WLOperatorId] ORDER BY [ID]";

            // Runs all five lookup queries in one call and returns a DataSet whose tables carry
            // the names in the first array, matched by position with the second array. None of
            // these queries refers to a parameter.
            DataSet ds = MDIMain.GetDataset(new string[] { "jalvoTraMenus", "CommandTypes", "jalvoTra", "AccessLevels", "WLOperators" },
                new string[] { cmdMenus, cmdCommandTypes, cmdJalvoTras, cmdAccessLevels, cmdWLOperators }, new object[] { "@dummy", 0 });


            // Set datasource for all drowdowns and lists
            DataTable dt = ds.Tables["jalvoTraMenus"];
            rddlMenuID.DisplayMember = "Name";
            rddlMenuID.ValueMember = "ID";
            rddlMenuID.DataSource = dt;
            rddlMenuID.AutoCompleteMode = AutoCompleteMode.Suggest;

            DataTable dtCommandTypes = ds.Tables["CommandTypes"];
            rddlCommandType.DisplayMember = "Name";
            rddlCommandType.ValueMember = "ID";
            rddlCommandType.DataSource = dtCommandTypes;
            rddlCommandType.AutoCompleteMode = AutoCompleteMode.Suggest;

            DataTable dtJalvoTras = ds.Tables["jalvoTra"];
            // Gives the child-table dropdown an entry with an empty MenuName; UpdateData stores
            // DBNull for ChildTableID when the selected value is null or not above 0.
            Helper.AddEmptyRow(dtJalvoTras, new object[] { "MenuName", "" });
            rddlChildTableID.DisplayMember = "MenuName";
            rddlChildTableID.ValueMember = "ID";
            rddlChildTableID.DataSource = dtJalvoTras;
            rddlChildTableID.AutoCompleteMode = AutoCompleteMode.Suggest;

            DataTable dtAccessLevel = ds.Tables["AccessLevels"];
            // Check boxes, not selection, decide which access levels are linked; BindData sets
            // them and OnSave reads them.
            rlstAccessLevel.ShowCheckBoxes = true;
            rlstAccessLevel.MultiSelect = true;
            rlstAccessLevel.AllowEdit = false;
            rlstAccessLevel.DisplayMember = "Name";
            rlstAccessLevel.ValueMember = "ID";
            rlstAccessLevel.DataSource = dtAccessLevel;

            DataTable dtWLOperators = ds.Tables["WLOperators"];
            rlstVisibleForOperator.ShowCheckBoxes = true;
            rlstVisibleForOperator.MultiSelect = true;
            rlstVisibleForOperator.AllowEdit = false;
            rlstVisibleForOperator.DisplayMember = "Name";
            rlstVisibleForOperator.ValueMember = "ID";
            rlstVisibleForOperator.DataSource = dtWLOperators;

            comboDefaultStartDateForm.DataSource = Helper.GetEnumValuesAsList<StatisticDateForm>();
            comboDefaultStartDateForm.ValueMember = "Id";
            comboDefaultStartDateForm.DisplayMember = "Name";

            comboDateControlType.DataSource = Helper.GetEnumValuesAsList<DateControlType>();
            comboDateControlType.ValueMember = "Id";
            comboDateControlType.DisplayMember = "Name";

            // Builds the list without a none entry, because each item here is one flag of a bit
            // mask and having no item checked already means no option is set.
            checkedListFriendjalvoTraType.DataSource = Helper.GetEnumValuesAsList<FriendjalvoTraOptions>(addNone: false);
            checkedListFriendjalvoTraType.ValueMember = "Id";
            checkedListFriendjalvoTraType.DisplayMember = "Name";
        }

        /// <summary>
        /// Must run after LoadData has filled dtJalvoTraWidgets, because CreateWidgetDataSource
        /// reads saved parameters from it.
        /// </summary>
        void BindWidget()
        {
            rlstWidgets.ShowCheckBoxes = true;
            rlstWidgets.MultiSelect = true;
            rlstWidgets.AllowEdit = false;
            rlstWidgets.DisplayMember = "Name";
            rlstWidgets.ValueMember = "ID";
            rlstWidgets.DataSource = CreateWidgetDataSource();
        }

        /// <summary>
        /// Builds one WidgetItem for each widget in RadMain.Widgets, whether or not this program
        /// links to it, so the list can offer every widget for checking.
        /// </summary>
        List<WidgetItem> CreateWidgetDataSource()
        {
            List<WidgetItem> lstWidget = new List<WidgetItem>();

            foreach (Rad3Widget item in RadMain.Widgets)
            {
                var widget = new WidgetItem();

                widget.ID = item.ID;
                widget.Name = item.Name;

                // Starts each declared parameter name with an empty value, so the parameter form
                // lists every name even when nothing is stored yet.
                if (item.Parameters != null)
                    widget.Parameters = item.Parameters.ToDictionary(c => c, c => string.Empty);

                // Looks for this program's link row for the widget; a widget without one keeps its
                // empty defaults.
                var dbs = from DataRow w in dtJalvoTraWidgets.Rows where (int)w["WidgetControlID"] == item.ID select w;
                var curWidget = dbs.FirstOrDefault();

                if (curWidget != null && !string.IsNullOrWhiteSpace(curWidget["Parameter"].ToString()))
                {
                    // Stored values overwrite the defaults by key. For example, declared names
                    // From and To with a stored value that deserializes to From=2 give From=2 and
                    // To empty. A stored key that is not declared is added as well.
                    foreach (var param in WidgetHelper.Deserialize(curWidget["Parameter"].ToString()))
                        widget.Parameters[param.Key] = param.Value;
                }

                lstWidget.Add(widget);
            }

            return lstWidget;
        }

        void LoadData()
        {
            string cmdJalvoTra = @"SELECT * FROM [PBXCommon].[dbo].[jalvoTra] WITH (NOLOCK) WHERE [ID] = @rowid";
            string cmdAccessLevels = @"SELECT * FROM [PBXCommon].[dbo].[jalvoTra_AccessLevel] WITH (NOLOCK) WHERE [jalvoTraID] = @rowid";
            string cmdOperators = @"SELECT * FROM [PBXCommon].[dbo].[WLOperator_ERPPrograms] WITH (NOLOCK) WHERE [jalvoTraID] = @rowid";
            string cmdWidgets = @"SELECT * FROM [PBXCommon].[dbo].[jalvoTraWidgets] WITH (NOLOCK) WHERE [jalvoTraID] = @rowid";

            // All four queries share the @rowid parameter, so the record and its link rows load
            // together for SelectedRowId.
            DataSet ds = MDIMain.GetDataset(new string[] { "jalvoTra", "jalvoTra_AccessLevel", "WLOperator_ERPPrograms", "jalvoTraWidgets" },
                new string[] { cmdJalvoTra, cmdAccessLevels, cmdOperators, cmdWidgets }, new object[] { "@rowid", SelectedRowId });

            dtJalvotras = ds.Tables["jalvoTra"];
            dtJalvotraAccesslevels = ds.Tables["jalvoTra_AccessLevel"];
            dtWloperatorErpprograms = ds.Tables["WLOperator_ERPPrograms"];
            dtJalvoTraWidgets = ds.Tables["jalvoTraWidgets"];

            // Runs before BindData, because BindData checks widget items by WidgetControlID and
            // those items only exist once the list is bound.
            BindWidget();

            if (dtJalvotras.Rows.Count > 0)
            {
                jalvotraRow = dtJalvotras.Rows[0];
                this.Text = Translations.Translation.GetTranslation("Edit") + ": " + Helper.GetText(jalvotraRow, "MenuName");
                // Hidden on a copy, so a duplicate cannot be copied again before it has been
                // saved.
                btnCopyAsNew.Visible = !copyAsNew;
                // Keeps the loaded values but empties the audit columns, so the copy does not show
                // the source's creation and edit data.
                if (copyAsNew)
                {
                    this.Text = "Add new jalvoTra";
                    jalvotraRow["Created"] = DBNull.Value;
                    jalvotraRow["CreatedUser"] = DBNull.Value;
                    jalvotraRow["Lastedit"] = DBNull.Value;
                    jalvotraRow["LasteditUser"] = DBNull.Value;
                }
            }
            else
            {
                // NewRow gives the table's schema and defaults but leaves the row detached; OnSave
                // adds it to the table on the first save.
                jalvotraRow = dtJalvotras.NewRow();
                jalvotraRow["ReadOnly"] = false;
                this.Text = "Add new jalvoTra";
            }

            BindData();
        }

        /// <summary>
        /// Pushes every column of jalvotraRow into its control. Columns that are read here must also
        /// be written in UpdateData, or a save will not persist them.
        /// </summary>
        void BindData()
        {
            // Text boxes, checks and combos are filled column by column here; the three link lists
            // follow from their own tables.
            Helper.SetNullableComboBox(comboDefaultStartDateForm, jalvotraRow, "DefaultStartDateForm");
            Helper.SetNullableComboBox(comboDateControlType, jalvotraRow, "DateControlType");
            SetCheckedListComBox(checkedListFriendjalvoTraType, jalvotraRow, "FriendjalvoTraOptions");
            RtxtID.Text = Helper.GetText(jalvotraRow, "ID");
            rtxtMenuName.Text = Helper.GetText(jalvotraRow, "MenuName");
            Helper.SetCombo(rddlMenuID, jalvotraRow, "MenuID");
            rspeMenuPosition.Value = Helper.GetInt(jalvotraRow, "MenuPosition");
            rtxtSqlName.Text = Helper.GetText(jalvotraRow, "SQLName");
            Helper.SetCombo(rddlCommandType, jalvotraRow, "CommandType");
            Helper.SetCheckBox(rcbxPivotTable, jalvotraRow, "PivotTable");
            Helper.SetCombo(rddlChildTableID, jalvotraRow, "ChildTableID");
            rtxtChildTableColumn.Text = Helper.GetText(jalvotraRow, "ChildTableColumn");
            rtxtParentTableColumn.Text = Helper.GetText(jalvotraRow, "ParentTableColumn");
            Helper.SetCheckBox(rcbxReadOnly, jalvotraRow, "ReadOnly");
            Helper.SetCheckBox(rcbxAllowToDelete, jalvotraRow, "AllowToDelete");
            Helper.SetCheckBox(rcbxMenuSplitBefore, jalvotraRow, "MenuSplitBefore");
            rtxtShortCutKey.Text = Helper.GetText(jalvotraRow, "ShortCutKey");
            Helper.SetCheckBox(rcbxSearchBox, jalvotraRow, "SearchBox");
            iedImage.SetImage(Helper.GetImage(jalvotraRow, "Image"));
            rtxtVisibleColumnList.Text = Helper.GetText(jalvotraRow, "VisibleColumnsList");
            rtxtHiddenColumns.Text = Helper.GetText(jalvotraRow, "HiddenColumns");
            rtxtReadOnlyColumns.Text = Helper.GetText(jalvotraRow, "ReadOnlyColumns");
            rtxtGroupbyColumns.Text = Helper.GetText(jalvotraRow, "GroupbyColumns");
            rtxtEditableColumns.Text = Helper.GetText(jalvotraRow, "EditableColumns");
            rtxtFilter.Text = Helper.GetText(jalvotraRow, "Filter");
            rtxtClsName.Text = Helper.GetText(jalvotraRow, "clsName");
            rtxtFormName.Text = Helper.GetText(jalvotraRow, "FormName");
            rtxtProgramParameter.Text = Helper.GetText(jalvotraRow, "ProgramParameter");
            rtxtWpfViewModel.Text = Helper.GetText(jalvotraRow, "WpfViewModel");
            Helper.SetCheckBox(rcbxHideComboxesInRibbbon, jalvotraRow, "HideComboxesInRibbbon");

            // Each call checks the list items whose value appears in the given column of the link
            // table, so an empty table leaves the list unchecked.
            Helper.SetCheckedListBoxItems(rlstAccessLevel, dtJalvotraAccesslevels, "AccessLevelID");
            Helper.SetCheckedListBoxItems(rlstVisibleForOperator, dtWloperatorErpprograms, "WLOperatorID");
            Helper.SetCheckedListBoxItems(rlstWidgets, dtJalvoTraWidgets, "WidgetControlID");

            rtxtExtensionStartNo.Text = Helper.GetText(jalvotraRow, "ExtensionStartNo");
            rtxtSQLforSelect.Text = Helper.GetText(jalvotraRow, "SQLforSelect");
            Helper.SetCheckBox(rcbxNoCompanyFilter, jalvotraRow, "NoCompanyFilter");
            Helper.SetCheckBox(rcbxNoWhitelabelFilter, jalvotraRow, "NoWhiteLabelFilter");
            Helper.SetCheckBox(rcbxShowIDs, jalvotraRow, "ShowIDs");
            Helper.SetCheckBox(rcbxShowDialog, jalvotraRow, "ShowDialog");
            Helper.SetCheckBox(rcbxPressF5ToRefresh, jalvotraRow, "PressF5ToRefresh");
            Helper.SetCheckBox(chkDateControlAutoRefresh, jalvotraRow, "DateControlAutoRefresh");
            Helper.SetCheckBox(rcbxCloseOnCompanyChange, jalvotraRow, "CloseOnCompanyChange");
            rtxtRibbonGroupIDs.Text = Helper.GetText(jalvotraRow, "RibbonGroupIds");
            Helper.SetCheckBox(rcbxGotoNewRowAfterRowAdded, jalvotraRow, "GotoNewRowAfterRowAdded");
            rtxtDatabase.Text = Helper.GetText(jalvotraRow, "Database");
            rtxtSelectTop.Text = Helper.GetText(jalvotraRow, "SelectTop");
            rtxtDescription.Text = Helper.GetText(jalvotraRow, "Description");
            rtxtFriendJalvoTra.Text = Helper.GetText(jalvotraRow, "FriendjalvoTra");
            
            rtxtDefaultTimeout.Text = Helper.GetText(jalvotraRow, "DefaultTimeout");
            rtxtCreated.Text = Helper.GetDateText(jalvotraRow, "Created");
            rtxtCreatedUser.Text = Helper.GetText(jalvotraRow, "CreatedUser");
            rtxtLastEdit.Text = Helper.GetDateText(jalvotraRow, "Lastedit");
            rtxtLastEditUser.Text = Helper.GetText(jalvotraRow, "LasteditUser");
            rtbAttachedFileTableName.Text = Helper.GetText(jalvotraRow, "AttachedFileTableName");
            rtxtAttachedFileSQL.Text = Helper.GetText(jalvotraRow, "AttachedFileSQL");
            rtbHTMLColumns.Text = Helper.GetText(jalvotraRow, "HtmlColumns");
            Helper.SetCheckBox(rcbEnableActionRibbon, jalvotraRow, "EnableActionRibbon");
            // Filling the controls counts as no change, so the flag is reset once they all hold
            // the row's values.
            HasChanges = false;
        }

        /// <summary>
        /// Treats the column as a bit mask over FriendjalvoTraOptions and checks one item per set
        /// flag. For example, a value of 5 with options 1, 2 and 4 checks 1 and 4, because 5 &amp;
        /// 2 = 0. A null column leaves every item unchecked.
        /// </summary>
        private void SetCheckedListComBox(RadCheckedDropDownList checkeddropdownlist, DataRow row, string col)
        {
            int? value = Helper.GetNullableInt(row, col);

            if (value != null)
            {
                Enum.GetValues(typeof(FriendjalvoTraOptions))
                    .Cast<FriendjalvoTraOptions>()
                    .ToList()
                    .ForEach(option =>
                    {
                        // Keeps only the bits that the stored value shares with this option.
                        var count = value.Value & (int)option;
                        // Checks the option when the value shares at least one bit with it and
                        // those shared bits all lie within the option.
                        if (count > 0 && option.HasFlag((FriendjalvoTraOptions)count))
                        {
                            // Items are matched by their bound value, not by position; an option
                            // with no matching item is skipped.
                            var item = checkeddropdownlist.Items.Cast<RadCheckedListDataItem>()
                                .FirstOrDefault(c => (int)c.Value == (int)option);

                            if (item != null)
                            {
                                item.Checked = true;
                            }
                        }
                    });
            }
        }

        private bool ValidateFields()
        {
            bool isValid = true;

            // The provider is created lazily the first time and reused on every later call.
            if (ErrProvider == null)
            {
                ErrProvider = new ErrorProvider();
                ErrProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            // Clears all error marks from the previous attempt, so only the problems found by this
            // pass are shown.
            ErrProvider.Clear();

            // Setting NullText as well shows the message inside the empty box, not only as the
            // provider's error icon.
            if (string.IsNullOrWhiteSpace(rtxtMenuName.Text))
            {
                rtxtMenuName.NullText = Translations.Translation.GetTranslation("<Cannot be empty!>");
                ErrProvider.SetError(rtxtMenuName, rtxtMenuName.NullText);
                isValid = false;
            }
            // The parent menu and the command type have to be selected. A null SelectedValue means
            // nothing was chosen.
            if (rddlMenuID.SelectedValue == null)
            {
                rddlMenuID.NullText = Translations.Translation.GetTranslation("<Cannot be empty!>");
                ErrProvider.SetError(rddlMenuID, rddlMenuID.NullText);
                isValid = false;
            }
            if (string.IsNullOrWhiteSpace(rtxtSqlName.Text))
            {
                rtxtSqlName.NullText = Translations.Translation.GetTranslation("<Cannot be empty!>");
                ErrProvider.SetError(rtxtSqlName, rtxtSqlName.NullText);
                isValid = false;
            }

            if (rddlCommandType.SelectedValue == null)
            {
                rddlCommandType.NullText = Translations.Translation.GetTranslation("<Cannot be empty!>");
                ErrProvider.SetError(rddlCommandType, rddlCommandType.NullText);
                isValid = false;
            }

            // At least one operator has to be checked for the record to be accepted.
            if (rlstVisibleForOperator.CheckedItems.Count < 1)
            {
                ErrProvider.SetError(rlstVisibleForOperator, Translations.Translation.GetTranslation("<At least 1 Operator must be selected!>"));
                isValid = false;
            }

            // Optional numeric fields may be blank; when filled they must parse as an int. For
            // example "250" passes, while "2.5" and "abc" fail.
            if (!string.IsNullOrWhiteSpace(rtxtExtensionStartNo.Text) && !IsNumeric(rtxtExtensionStartNo.Text))
            {
                ErrProvider.SetError(rtxtExtensionStartNo, Translations.Translation.GetTranslation("<If set this must be a number!>"));
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(rtxtSelectTop.Text) && !IsNumeric(rtxtSelectTop.Text))
            {
                ErrProvider.SetError(rtxtSelectTop, Translations.Translation.GetTranslation("<If set this must be a number!>"));
                isValid = false;
            }

            if (!string.IsNullOrWhiteSpace(rtxtFriendJalvoTra.Text) && !IsNumeric(rtxtFriendJalvoTra.Text))
            {
                ErrProvider.SetError(rtxtFriendJalvoTra, Translations.Translation.GetTranslation("<If set this must be a number!>"));
                isValid = false;
            }
            
            if (!string.IsNullOrWhiteSpace(rtxtDefaultTimeout.Text) && !IsNumeric(rtxtDefaultTimeout.Text))
            {
                ErrProvider.SetError(rtxtDefaultTimeout, Translations.Translation.GetTranslation("<If set this must be a number!>"));
                isValid = false;
            }

            // Sets the changed flag on every pass, whether or not the fields were valid.
            HasChanges = true;
            return isValid;
        }

        /// <summary>
        /// Copies the controls into jalvotraRow. Nothing is written to the row when validation
        /// fails. Text values are trimmed before they are stored.
        /// </summary>
        bool UpdateData()
        {
            bool isValid = false;

            // Returns before any assignment, so a failed validation leaves jalvotraRow exactly as
            // it was.
            if (!ValidateFields())
                return false;

            jalvotraRow["MenuName"] = rtxtMenuName.Text.Trim();
            jalvotraRow["MenuID"] = rddlMenuID.SelectedValue;
            // A position of 0 is stored as DBNull; for example 12 is stored as 12, while 0 is
            // stored as DBNull.
            if (rspeMenuPosition.Value > 0)
                jalvotraRow["MenuPosition"] = (int)rspeMenuPosition.Value;
            else
                jalvotraRow["MenuPosition"] = DBNull.Value;
            jalvotraRow["SQLName"] = rtxtSqlName.Text.Trim();
            jalvotraRow["CommandType"] = rddlCommandType.SelectedValue;
            jalvotraRow["PivotTable"] = rcbxPivotTable.Checked;
            // The cast assumes an int value member; null or a value of 0 or below clears the link
            // to a child table.
            if (rddlChildTableID.SelectedValue != null && (int)rddlChildTableID.SelectedValue > 0)
                jalvotraRow["ChildTableID"] = rddlChildTableID.SelectedValue;
            else
                jalvotraRow["ChildTableID"] = DBNull.Value;
            jalvotraRow["ChildTableColumn"] = rtxtChildTableColumn.Text.Trim();
            jalvotraRow["ParentTableColumn"] = rtxtParentTableColumn.Text.Trim();
            jalvotraRow["ReadOnly"] = rcbxReadOnly.Checked;
            jalvotraRow["AllowToDelete"] = rcbxAllowToDelete.Checked;
            jalvotraRow["MenuSplitBefore"] = rcbxMenuSplitBefore.Checked;
            jalvotraRow["ShortCutKey"] = rtxtShortCutKey.Text.Trim();
            jalvotraRow["SearchBox"] = rcbxSearchBox.Checked;
            // A non-empty path means a new file was picked (a cancelled browse leaves it empty).
            // Otherwise the row keeps its current image bytes, or the DBNull set by the clear
            // handler.
            if (!string.IsNullOrEmpty(iedImage.Editor.Value))
            {
                jalvotraRow["Image"] = File.ReadAllBytes(iedImage.Editor.Value);
            }
            jalvotraRow["VisibleColumnsList"] = rtxtVisibleColumnList.Text.Trim();
            jalvotraRow["HiddenColumns"] = rtxtHiddenColumns.Text.Trim();
            jalvotraRow["ReadOnlyColumns"] = rtxtReadOnlyColumns.Text.Trim();
            jalvotraRow["GroupbyColumns"] = rtxtGroupbyColumns.Text.Trim();
            jalvotraRow["EditableColumns"] = rtxtEditableColumns.Text.Trim();
            jalvotraRow["Filter"] = rtxtFilter.Text.Trim();
            jalvotraRow["clsName"] = rtxtClsName.Text.Trim();
            jalvotraRow["FormName"] = rtxtFormName.Text.Trim();
            jalvotraRow["ProgramParameter"] = rtxtProgramParameter.Text.Trim();
            jalvotraRow["WpfViewModel"] = rtxtWpfViewModel.Text.Trim();
            jalvotraRow["HideComboxesInRibbbon"] = rcbxHideComboxesInRibbbon.Checked;
            // Blank optional numeric fields are stored as DBNull rather than as an empty string,
            // and ValidateFields has already checked that any filled one parses as an int.
            if (!string.IsNullOrWhiteSpace(rtxtExtensionStartNo.Text))
                jalvotraRow["ExtensionStartNo"] = rtxtExtensionStartNo.Text.Trim();
            else
                jalvotraRow["ExtensionStartNo"] = DBNull.Value;
            jalvotraRow["SQLforSelect"] = rtxtSQLforSelect.Text.Trim();
            jalvotraRow["NoCompanyFilter"] = rcbxNoCompanyFilter.Checked;
            jalvotraRow["NoWhiteLabelFilter"] = rcbxNoWhitelabelFilter.Checked;
            jalvotraRow["ShowIDs"] = rcbxShowIDs.Checked;
            jalvotraRow["ShowDialog"] = rcbxShowDialog.Checked;
            jalvotraRow["PressF5ToRefresh"] = rcbxPressF5ToRefresh.Checked;
            jalvotraRow["DateControlAutoRefresh"] = chkDateControlAutoRefresh.Checked;
            jalvotraRow["CloseOnCompanyChange"] = rcbxCloseOnCompanyChange.Checked;

            jalvotraRow["RibbonGroupIds"] = rtxtRibbonGroupIDs.Text.Trim();
            jalvotraRow["GotoNewRowAfterRowAdded"] = rcbxGotoNewRowAfterRowAdded.Checked;
            jalvotraRow["Database"] = rtxtDatabase.Text.Trim();
            if (!string.IsNullOrWhiteSpace(rtxtSelectTop.Text))
                jalvotraRow["SelectTop"] = rtxtSelectTop.Text.Trim();
            else
                jalvotraRow["SelectTop"] = DBNull.Value;
            jalvotraRow["Description"] = rtxtDescription.Text.Trim();
            if (!string.IsNullOrWhiteSpace(rtxtFriendJalvoTra.Text))
                jalvotraRow["FriendjalvoTra"] = rtxtFriendJalvoTra.Text.Trim();
            else
                jalvotraRow["FriendjalvoTra"] = DBNull.Value;
            if (!string.IsNullOrWhiteSpace(rtxtDefaultTimeout.Text))
                jalvotraRow["DefaultTimeout"] = rtxtDefaultTimeout.Text.Trim();
            else
                jalvotraRow["DefaultTimeout"] = DBNull.Value;
            // No change of Lastedit, Created, LasteditUser, CreatedUser
            jalvotraRow["AttachedFileTableName"] = rtbAttachedFileTableName.Text.Trim();
            jalvotraRow["AttachedFileSQL"] = rtxtAttachedFileSQL.Text.Trim();
            jalvotraRow["HtmlColumns"] = rtbHTMLColumns.Text.Trim();
            jalvotraRow["EnableActionRibbon"] = rcbEnableActionRibbon.Checked;
            // Both date combos hand their value over through GetNullableComboBoxValue, the
            // write-side partner of Helper.SetNullableComboBox in BindData.
            jalvotraRow["DefaultStartDateForm"] = comboDefaultStartDateForm.GetNullableComboBoxValue();
            jalvotraRow["DateControlType"] = comboDateControlType.GetNullableComboBoxValue();
            jalvotraRow["FriendjalvoTraOptions"] = Helper.GetCheckedValuesListComBox(checkedListFriendjalvoTraType);

            isValid = true;

            return isValid;
        }

        /// <summary>
        /// Override for save operation. 
        /// </summary>
        /// <returns></returns>
        public override bool OnSave()
        {
            bool success = false;
            // Validation and the copy into the row happen inside UpdateData; when it returns
            // false, nothing is saved and the form stays open.
            if (!UpdateData())
            {
                return false;
            }

            if (copyAsNew)
            {
                // SetAdded only works on an Unchanged row, so the loaded row is committed first;
                // it is then inserted as a new record instead of updating the source row.
                jalvotraRow.AcceptChanges();
                jalvotraRow.SetAdded();
            }
            // A new record's row was only created with NewRow in LoadData and has to join the
            // table before it can be saved.
            if (jalvotraRow.RowState == DataRowState.Detached)
            {
                dtJalvotras.Rows.Add(jalvotraRow);
            }

            try
            {
                // The saved table is taken from the return value, and its last row gives the
                // record's ID. For a new record this is the ID the save has just assigned, which
                // the link tables below need.
                dtJalvotras = MDIMain.SaveDataTable(dtJalvotras);
                DataRow row = dtJalvotras.Rows[dtJalvotras.Rows.Count - 1];
                int id = Helper.GetInt(row, "ID");

                // Save access levels
                // ===================
                Helper.GetCheckedListBoxItems(rlstAccessLevel, dtJalvotraAccesslevels, "AccessLevelID", "jalvoTraID", id);
                // On a copy, the link rows loaded from the source are re-marked as inserts that
                // point to the new ID.
                if (copyAsNew)
                {
                    SetRowsAsNew(dtJalvotraAccesslevels, id);
                }

                dtJalvotraAccesslevels = MDIMain.SaveDataTable(dtJalvotraAccesslevels);

                // Save operators rights
                // =====================
                Helper.GetCheckedListBoxItems(rlstVisibleForOperator, dtWloperatorErpprograms, "WLOperatorID", "jalvoTraID", id);
                if (copyAsNew)
                {
                    SetRowsAsNew(dtWloperatorErpprograms, id);
                }
                dtWloperatorErpprograms = MDIMain.SaveDataTable(dtWloperatorErpprograms);

                // Save Widget rights
                // =====================
                Helper.GetCheckedListBoxItems(rlstWidgets, dtJalvoTraWidgets, "WidgetControlID", "jalvoTraID", id);
                // Runs after the checked-item sync, because SetWidgetsParameters only writes into
                // rows already in dtJalvoTraWidgets.
                SetWidgetsParameters();
                if (copyAsNew)
                {
                    SetRowsAsNew(dtJalvoTraWidgets, id);
                }
                dtJalvoTraWidgets = MDIMain.SaveDataTable(dtJalvoTraWidgets);

                success = true;
                // Cleared before Close, so the form closes as a form with no pending changes.
                HasChanges = false;
                Close();
            }
            catch (Exception err)
            {
                success = false;
                Helper.ShowException(err);
            }

            return success;
        }

        private void SetRowsAsNew(DataTable dt, int jalvoTraID)
        {
            // Committing the whole table first removes rows marked Deleted and turns Added or
            // Modified rows into Unchanged ones. Only the rows that remain are re-added.
            dt.AcceptChanges();
            foreach (DataRow item in dt.Rows)
            {
                // For example, a source with access levels 2 and 5 leaves two rows; each gets the
                // new jalvoTraID, is committed, and is then marked Added. The save therefore
                // inserts two new link rows.
                item["jalvoTraID"] = jalvoTraID;
                item.AcceptChanges();
                item.SetAdded();
            }
        }

        /// <summary>
        /// Looping over selected widgets and set the parameter to the widget row
        /// </summary>
        void SetWidgetsParameters()
        {
            foreach (var item in rlstWidgets.CheckedItems)
            {
                WidgetItem widget = (WidgetItem)item.DataBoundItem;
                // The RowState test comes first, so Field is never called on a deleted row, where
                // reading a value would throw.
                var row = (from DataRow c in dtJalvoTraWidgets.Rows
                           where c.RowState != DataRowState.Deleted && c.Field<int>("WidgetControlID") == widget.ID
                           select c).FirstOrDefault();

                if (row != null)
                {
                    // Widgets that are checked but have no matching row are skipped; any other row
                    // gets its Parameter replaced by the serialized dictionary.
                    row["Parameter"] = WidgetHelper.Serialize(widget.Parameters);
                }
            }
        }

        /// <summary>
        /// Open the Parameter form for the Widget.
        /// User can set a list of Parameter to the Widget.
        /// All parameter will serialize and save to the database in OnSave()
        /// and deserialize in CreateWidgetDataSource()
        /// </summary>
        void RlstWidgets_ItemMouseDoubleClick(object sender, ListViewItemEventArgs e)
        {
            WidgetItem widget = (WidgetItem)e.Item.DataBoundItem;
            // The dialog receives the same WidgetItem object that is bound to the list item, so
            // any change it makes to that object is what SetWidgetsParameters serializes on save.
            frmWidgetParameters frm = new frmWidgetParameters(widget);
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Using OpenProgram and choose the program by name
        /// Paramter copyAsNew = true and jalvoTra ID will set in LoadData()
        /// when reload the Data later
        /// </summary>
        void btnCopyAsNew_Click(object sender, EventArgs e)
        {
            // Opens a second instance of this form through the program entry whose FormName is
            // "frmRadJalvoTra". SingleOrDefault throws if more than one entry has that form name.
            var item = Helper.loginResult.jalvoTras.Where(x => x.FormName == "frmRadJalvoTra")
                .SingleOrDefault();
            // The new instance loads the same row through SelectedRowId; the button is only
            // visible on a loaded record, so the ID column holds a value.
            frmRadJalvoTra frm = new frmRadJalvoTra();
            frm.SelectedRowId = (int)jalvotraRow["ID"];
            // Must be set before OpenProgram shows the form, because LoadData reads the flag
            // during Load.
            frm.copyAsNew = true;
            RadMain.Instance.OpenProgram(item, frm);
        }

        /// <summary>
        /// Hide and Show Auto Refresh for the DateControlType Dropdown only if there is any selection
        /// </summary>
        private void comboDateControlType_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Index 0 and -1, meaning no selection, hide the auto-refresh pair, and any later
            // entry shows it. The check box value is still written by UpdateData while it is
            // hidden.
            var hasSelection = comboDateControlType.SelectedIndex > 0;

            lblDateControlAutoRefresh.Visible = hasSelection;
            chkDateControlAutoRefresh.Visible = hasSelection;
        }

        private bool IsNumeric(string input)
        {
            // Accepts only strings that parse as an Int32. For example "-5" and " 12 " pass, while
            // "1.5" and "3000000000" fail; the last one fails because it overflows.
            return int.TryParse(input, out int test);
        }
    }
}
