/*
 * Describes one program entry. It holds the menu it sits in, the SQL text and command type behind
 * it, column lists for visible, hidden, read-only, editable and HTML columns, a filter, ribbon and
 * date-control settings, attachment settings, audit fields and a list of widgets. Column lists and
 * RibbonGroupIds are single strings, not collections. Most of its flags are bool?, so an unset
 * option stays distinct from false.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class MyjalvoTraSystemDTO
    {
        public int ID { get; set; }
        public string MenuName { get; set; }
        public int MenuID { get; set; }
        public int? MenuPosition { get; set; }
        public string SQLName { get; set; }
        public int CommandType { get; set; }
        public bool? PivotTable { get; set; }
        public int? ChildTableID { get; set; }
        public string ChildTableColumn { get; set; }
        public string ParentTableColumn { get; set; }
        /// <summary>
        /// A plain bool, unlike EditInFormWhenReadonly, so it defaults to false. ShowMonthPicker
        /// and DateControlAutoRefresh are the only other plain bool flags.
        /// </summary>
        public bool ReadOnly { get; set; }
        public bool? EditInFormWhenReadonly { get; set; }
        public bool? AllowToDelete { get; set; }
        public bool? MenuSplitBefore { get; set; }
        public string ShortCutKey { get; set; }
        public bool? SearchBox { get; set; }
        /// <summary>
        /// Raw bytes, with no image format fixed here.
        /// </summary>
        public byte[] Image { get; set; }
        public string VisibleColumnsList { get; set; }
        public string HiddenColumns { get; set; }
        public string ReadOnlyColumns { get; set; }
        public string EditableColumns { get; set; }
        public string Filter { get; set; }
        public string clsName { get; set; }
        public string FormName { get; set; }
        public string ProgramParameter { get; set; }
        public int? ExtensionStartNo { get; set; }
        public bool? NoCompanyFilter { get; set; }
        public bool? NoWhiteLabelFilter { get; set; }
        public bool? ShowIDs { get; set; }
        public bool? ShowDialog { get; set; }
        public bool? PressF5ToRefresh { get; set; }
        public string SQLforSelect { get; set; }
        public bool? ReloadAsterisk { get; set; }
        public bool? CloseOnCompanyChange { get; set; }
        public string RibbonGroupIds { get; set; }
        public bool? GotoNewRowAfterRowAdded { get; set; }
        public string Database { get; set; }
        public int? SelectTop { get; set; }
        public string Description { get; set; }
        public int? FriendjalvoTra { get; set; }
        public int? FriendjalvoTraOptions { get; set; }
        public int? DefaultTimeout { get; set; }
        public bool? HideComboxesInRibbbon { get; set; }
        public string HtmlColumns { get; set; }
        public bool? EnableActionRibbon { get; set; }
        public string AttachedFileTableName { get; set; }
        public string AttachedFileSQL { get; set; }
        public bool? AttachedFileReadOnly { get; set; }
        public int? DefaultStartDateForm { get; set; }
        public bool ShowMonthPicker { get; set; }
        public int? DateControlType { get; set; }
        public bool DateControlAutoRefresh { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public string WpfViewModel { get; set; }
        public string GroupbyColumns { get; set; }
        /// <summary>
        /// Not created here, so it is null until set. Each widget carries its own JalvoTraID.
        /// </summary>
        public System.Collections.Generic.List<MyjalvoTraWidgetDTO> Widgets { get; set; }
    }
}
