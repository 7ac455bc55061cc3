// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): grid columns. Each column
// keeps its settings and, once it is in a grid, drives the DataGridViewColumn that shows it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public enum PinnedColumnPosition { None, Left, Right }
    public enum BestFitColumnMode { None, HeaderCells, DataCells, DisplayedDataCells, DisplayedCells, FilterCells, SummaryRowCells, SystemCells, AllCells }
    public enum GridViewAutoSizeColumnsMode { None, Fill }
    public enum RadSortOrder { None, Ascending, Descending }
    public enum GridViewDateTimeEditorType { DateTimePicker, TimePicker }
    public enum ExcelExportType { General, Text, Number, Currency, Percent, Date, DateTime, Time, Boolean, Custom }
    public enum GridViewColumnState { Initial }

    public class GridViewColumn : INotifyPropertyChanged
    {
        internal DataGridViewColumn dgv;
        internal RadGridView grid;
        private string name, headerText, fieldName, formatString = "";
        private int width = 100, minWidth = 5, maxWidth;
        private bool visible = true, readOnly, wrapText, allowSort = true, allowResize = true;
        private ContentAlignment textAlignment = ContentAlignment.MiddleLeft, headerTextAlignment = ContentAlignment.MiddleCenter;
        private PinnedColumnPosition pin;
        private BestFitColumnMode autoSizeMode;
        private RadSortOrder sortOrder;
        private object tag;
        public event PropertyChangedEventHandler PropertyChanged;

        public GridViewColumn() { }
        public GridViewColumn(string fieldName) { FieldName = fieldName; Name = fieldName; HeaderText = fieldName; }
        public GridViewColumn(string uniqueName, string fieldName) { Name = uniqueName; FieldName = fieldName; HeaderText = uniqueName; }

        public string Name { get => name ?? fieldName; set { name = value; if (dgv != null) dgv.Name = value ?? ""; Changed(nameof(Name)); } }
        public string UniqueName { get => Name; set => Name = value; }
        public string HeaderText { get => headerText ?? Name; set { headerText = value; if (dgv != null) dgv.HeaderText = value ?? ""; Changed(nameof(HeaderText)); } }
        public virtual string FieldName
        {
            get => fieldName ?? name;
            set { fieldName = value; if (name == null) name = value; if (dgv != null) dgv.DataPropertyName = value ?? ""; Changed(nameof(FieldName)); }
        }
        public int Width { get => dgv?.Width ?? width; set { width = value; if (dgv != null) dgv.Width = Math.Max(dgv.MinimumWidth, value); Changed(nameof(Width)); } }
        public int MinWidth { get => minWidth; set { minWidth = Math.Max(2, value); if (dgv != null) dgv.MinimumWidth = minWidth; } }
        /// <summary>
        /// MaxWidth is only stored in this stub and never reaches the shown column, so a column can
        /// grow past it. Telerik keeps the column no wider than MaxWidth when MaxWidth is above
        /// zero.
        /// </summary>
        public int MaxWidth { get => maxWidth; set => maxWidth = value; }
        public bool IsVisible { get => dgv?.Visible ?? visible; set { visible = value; if (dgv != null) dgv.Visible = value; Changed(nameof(IsVisible)); } }
        public bool VisibleInColumnChooser { get; set; } = true;
        public bool ReadOnly { get => readOnly; set { readOnly = value; if (dgv != null) dgv.ReadOnly = value; } }
        public bool WrapText { get => wrapText; set { wrapText = value; if (dgv != null) dgv.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.NotSet; } }
        public bool AllowSort { get => allowSort; set { allowSort = value; if (dgv != null) dgv.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; } }
        /// <summary>
        /// AllowFiltering, AllowGroup, AllowReorder and AllowHide are only stored in this stub and
        /// change nothing on the shown column. Telerik honors them for filtering, grouping, drag
        /// reordering and hiding.
        /// </summary>
        public bool AllowFiltering { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowReorder { get; set; } = true;
        public bool AllowResize { get => allowResize; set { allowResize = value; if (dgv != null) dgv.Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; } }
        public bool AllowHide { get; set; } = true;
        public bool AllowNaNValues { get; set; }
        public bool EnableExpressionEditor { get; set; }
        public bool DisableHTMLRendering { get; set; } = true;
        public bool StretchVertically { get; set; }
        public ContentAlignment TextAlignment { get => textAlignment; set { textAlignment = value; ApplyAlignment(); } }
        public ContentAlignment HeaderTextAlignment { get => headerTextAlignment; set { headerTextAlignment = value; ApplyAlignment(); } }
        public Image HeaderImage { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public ImageLayout ImageLayout { get; set; }
        /// <summary>
        /// Right is frozen the same way as Left here, because a DataGridView freezes only columns
        /// on its left side. Telerik keeps right-pinned columns at the grid's right edge.
        /// </summary>
        public PinnedColumnPosition PinPosition { get => pin; set { pin = value; if (dgv != null) dgv.Frozen = value != PinnedColumnPosition.None; } }
        public bool IsPinned { get => pin != PinnedColumnPosition.None; set => PinPosition = value ? PinnedColumnPosition.Left : PinnedColumnPosition.None; }
        /// <summary>
        /// In this stub, every mode other than None maps to AllCells. Setting None afterwards
        /// leaves the shown column auto-sizing. Telerik keeps the chosen modes distinct.
        /// </summary>
        public BestFitColumnMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; if (dgv != null && value != BestFitColumnMode.None) dgv.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells; } }
        public RadSortOrder SortOrder { get => sortOrder; set { sortOrder = value; if (grid != null) grid.SortByColumn(this, value); } }
        public object Tag { get => tag; set => tag = value; }
        public int Index => grid != null && this is GridViewDataColumn d ? grid.Columns.IndexOf(d) : -1;
        public GridViewTemplate OwnerTemplate => grid?.MasterTemplate;
        public RadGridView GridViewControl => grid;
        public bool IsCurrent => grid?.CurrentColumn == this;
        public bool IsGrouped => grid != null && grid.GroupDescriptors.Contains(FieldName);
        public bool IsSorted => sortOrder != RadSortOrder.None;
        public bool IsDataBound => !string.IsNullOrEmpty(FieldName);
        public bool IsAutoGenerated { get; set; }
        public string ColumnExpression { get; set; }
        public string Expression { get; set; }
        public object HeaderCellTag { get; set; }
        /// <summary>
        /// FilterDescriptor is only stored in this stub and filters nothing. In Telerik, setting it
        /// filters the grid by this column.
        /// </summary>
        public FilterDescriptor FilterDescriptor { get; set; }
        public GridViewColumnConditionalFormattingObjectCollection ConditionalFormattingObjectList { get; } = new GridViewColumnConditionalFormattingObjectCollection();
        public ExcelExportType ExcelExportType { get; set; }
        public string ExcelExportFormatString { get; set; }

        public virtual Type GetCellType(GridViewRowInfo row) => typeof(GridDataCellElement);
        public virtual void BestFit() { if (dgv?.DataGridView != null) dgv.DataGridView.AutoResizeColumn(dgv.Index, DataGridViewAutoSizeColumnMode.AllCells); }

        protected void Changed(string prop) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));

        /// <summary>Makes the DataGridViewColumn for this column.</summary>
        internal virtual DataGridViewColumn CreateDgvColumn() => new DataGridViewTextBoxColumn();

        internal DataGridViewColumn Realize()
        {
            if (dgv != null) return dgv;
            dgv = CreateDgvColumn();
            dgv.Tag = this;
            Apply(dgv);
            return dgv;
        }

        /// <summary>Keeps the settings when the DataGridView drops the shown column (it regenerates columns on rebinding).</summary>
        internal void Retire() { if (dgv != null) { width = dgv.Width; visible = dgv.Visible; } dgv = null; }
        internal void Reattach(DataGridViewColumn c) { dgv = c; c.Tag = this; Apply(c); }

        internal void Adopt(DataGridViewColumn c)
        {
            dgv = c; c.Tag = this;
            if (name == null) name = c.Name;
            if (fieldName == null) fieldName = c.DataPropertyName;
            if (headerText == null) headerText = c.HeaderText;
            width = c.Width;
            IsAutoGenerated = true;
            Apply(c);
        }

        internal virtual void Apply(DataGridViewColumn c)
        {
            c.Name = Name ?? "";
            c.HeaderText = HeaderText ?? "";
            c.DataPropertyName = FieldName ?? "";
            c.MinimumWidth = minWidth;
            c.Width = Math.Max(minWidth, width);
            c.Visible = visible;
            c.ReadOnly = readOnly;
            c.Frozen = pin != PinnedColumnPosition.None;
            c.SortMode = allowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            if (wrapText) c.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            if (!string.IsNullOrEmpty(formatString)) c.DefaultCellStyle.Format = NetFormat(formatString);
            ApplyAlignment();
        }

        private void ApplyAlignment()
        {
            if (dgv == null) return;
            dgv.DefaultCellStyle.Alignment = ToDgv(textAlignment);
            dgv.HeaderCell.Style.Alignment = ToDgv(headerTextAlignment);
        }
        internal static DataGridViewContentAlignment ToDgv(ContentAlignment a) => (DataGridViewContentAlignment)(int)a;

        /// <summary>"{0:N2}" (Telerik's form) → "N2" (DataGridView's form); the full pattern is kept for Format().</summary>
        internal static string NetFormat(string f)
        {
            // Only a pattern that is exactly "{0:...}" reduces to a DataGridView format, so
            // "{0:N2}" gives "N2". A pattern with text around the placeholder, such as "{0:N2}
            // kg", gives "" and leaves the shown column unformatted, while FormatValue still
            // applies the whole pattern. Telerik shows cells with the whole pattern.
            var m = Regex.Match(f ?? "", @"^\{0:([^}]*)\}$");
            return m.Success ? m.Groups[1].Value : (f != null && f.Contains("{0") ? "" : f);
        }

        public string FormatString
        {
            get => formatString;
            set { formatString = value ?? ""; if (dgv != null) dgv.DefaultCellStyle.Format = NetFormat(formatString); }
        }
        public IFormatProvider FormatInfo { get; set; }
        public string NullValue { get; set; }

        internal string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value) return NullValue ?? "";
            if (string.IsNullOrEmpty(formatString)) return Convert.ToString(value, FormatInfo ?? System.Globalization.CultureInfo.CurrentCulture);
            try { return formatString.Contains("{0") ? string.Format(FormatInfo ?? System.Globalization.CultureInfo.CurrentCulture, formatString, value) : (value is IFormattable f ? f.ToString(formatString, FormatInfo) : Convert.ToString(value)); }
            catch (FormatException) { return Convert.ToString(value); }
        }

        public override string ToString() => Name;
    }

    public class GridViewDataColumn : GridViewColumn
    {
        private Type dataType;
        public GridViewDataColumn() { }
        public GridViewDataColumn(string fieldName) : base(fieldName) { }
        public GridViewDataColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { }
        public Type DataType { get => dataType ?? (dgv?.ValueType) ?? typeof(string); set { dataType = value; if (dgv != null) dgv.ValueType = value; } }
        public object DataSourceNullValue { get; set; }
        public Type DataEditorType { get; set; }
        public TypeConverter DataTypeConverter { get; set; }
        public bool AutoEllipsis { get; set; }
        public bool IsFieldNamePath => FieldName?.Contains(".") == true;
        public virtual Type GetDefaultEditorType() => typeof(RadTextBoxEditor);
        public virtual IInputEditor GetDefaultEditor() => new RadTextBoxEditor();
        internal override void Apply(DataGridViewColumn c) { base.Apply(c); if (dataType != null) c.ValueType = dataType; }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() { }
        public GridViewTextBoxColumn(string fieldName) : base(fieldName) { }
        public GridViewTextBoxColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { }
        public int MaxLength { get; set; }
        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }
        public bool Multiline { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        /// <summary>
        /// This stub reads MaxLength only when it creates the shown column, so later changes never
        /// reach the column. Zero becomes 32767, the DataGridView default. Telerik applies
        /// MaxLength whenever the cell is edited.
        /// </summary>
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewTextBoxColumn { MaxInputLength = MaxLength > 0 ? MaxLength : 32767 };
    }

    public class GridViewDecimalColumn : GridViewDataColumn
    {
        public GridViewDecimalColumn() { TextAlignment = ContentAlignment.MiddleRight; DataType = typeof(decimal); }
        public GridViewDecimalColumn(string fieldName) : base(fieldName) { TextAlignment = ContentAlignment.MiddleRight; DataType = typeof(decimal); }
        public GridViewDecimalColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { TextAlignment = ContentAlignment.MiddleRight; DataType = typeof(decimal); }
        public GridViewDecimalColumn(Type dataType, string fieldName) : base(fieldName) { TextAlignment = ContentAlignment.MiddleRight; DataType = dataType; }
        public int DecimalPlaces { get; set; } = 2;
        public decimal Minimum { get; set; } = decimal.MinValue;
        public decimal Maximum { get; set; } = decimal.MaxValue;
        public decimal Step { get; set; } = 1;
        public bool ShowUpDownButtons { get; set; } = true;
        public bool ThousandsSeparator { get; set; }
        public override IInputEditor GetDefaultEditor() => new GridSpinEditor();
    }

    public class GridViewDateTimeColumn : GridViewDataColumn
    {
        public GridViewDateTimeColumn() { DataType = typeof(DateTime); }
        public GridViewDateTimeColumn(string fieldName) : base(fieldName) { DataType = typeof(DateTime); }
        public GridViewDateTimeColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { DataType = typeof(DateTime); }
        public DateTimePickerFormat Format { get; set; } = DateTimePickerFormat.Short;
        public string CustomFormat { get; set; }
        public GridViewDateTimeEditorType EditorType { get; set; }
        public DateTimeKind DateTimeKind { get; set; }
        public FilteringMode FilteringMode { get; set; }
        public DateTime MinDate { get; set; } = DateTimePicker.MinimumDateTime;
        public DateTime MaxDate { get; set; } = DateTimePicker.MaximumDateTime;
        internal override void Apply(DataGridViewColumn c)
        {
            base.Apply(c);
            if (string.IsNullOrEmpty(FormatString))
                c.DefaultCellStyle.Format = Format == DateTimePickerFormat.Custom && !string.IsNullOrEmpty(CustomFormat) ? CustomFormat : Format == DateTimePickerFormat.Time ? "T" : Format == DateTimePickerFormat.Long ? "D" : "d";
        }
        public override IInputEditor GetDefaultEditor() => EditorType == GridViewDateTimeEditorType.TimePicker ? (IInputEditor)new GridTimePickerEditor() : new RadDateTimeEditor();
    }
    public enum FilteringMode { DateTime, Date, Time }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn() { DataType = typeof(bool); TextAlignment = ContentAlignment.MiddleCenter; }
        public GridViewCheckBoxColumn(string fieldName) : base(fieldName) { DataType = typeof(bool); TextAlignment = ContentAlignment.MiddleCenter; }
        public GridViewCheckBoxColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { DataType = typeof(bool); TextAlignment = ContentAlignment.MiddleCenter; }
        /// <summary>
        /// EnableHeaderCheckBox does nothing in this stub. Telerik puts a check box in the header
        /// that checks or clears the whole column. ThreeState is read only when the shown column is
        /// created, so later changes are lost.
        /// </summary>
        public bool EnableHeaderCheckBox { get; set; }
        public bool ThreeState { get; set; }
        public EditMode EditMode { get; set; }
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewCheckBoxColumn { ThreeState = ThreeState };
    }
    public enum EditMode { OnValueChange, OnCellClick, OnCellSelect }

    /// <summary>A column edited with a drop-down of (display, value) pairs.</summary>
    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        private object dataSource;
        private string displayMember, valueMember;
        public GridViewComboBoxColumn() { }
        public GridViewComboBoxColumn(string fieldName) : base(fieldName) { }
        public GridViewComboBoxColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { }
        public object DataSource { get => dataSource; set { dataSource = value; ApplySource(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; ApplySource(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; ApplySource(); } }
        public RadDropDownStyle DropDownStyle { get; set; } = RadDropDownStyle.DropDownList;
        public System.Windows.Forms.AutoCompleteMode AutoCompleteMode { get; set; }
        public bool DisplayMemberSort { get; set; }
        public bool SyncSelectionWithText { get; set; }
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
        internal override void Apply(DataGridViewColumn c) { base.Apply(c); ApplySource(); }
        private void ApplySource()
        {
            if (!(dgv is DataGridViewComboBoxColumn cb)) return;
            cb.DataSource = null;
            if (dataSource == null) return;
            cb.DisplayMember = displayMember ?? ""; cb.ValueMember = valueMember ?? "";
            cb.DataSource = dataSource is System.Data.DataTable dt ? dt.DefaultView : dataSource;
        }
        /// <summary>The text shown for a value (looked up in the data source).</summary>
        public virtual object GetLookupValue(object cellValue)
        {
            foreach (var o in ListBinding.Enumerate(dataSource))
                if (Equals(ListBinding.GetMember(o, valueMember), cellValue)) return ListBinding.GetMember(o, displayMember);
            return null;
        }
        public override IInputEditor GetDefaultEditor() => new RadDropDownListEditor();
    }

    public class GridViewMultiComboBoxColumn : GridViewComboBoxColumn { }
    public class GridViewMaskBoxColumn : GridViewDataColumn
    {
        public GridViewMaskBoxColumn() { }
        public GridViewMaskBoxColumn(string fieldName) : base(fieldName) { }
        public string Mask { get; set; }
        public MaskType MaskType { get; set; }
    }
    public class GridViewColorColumn : GridViewDataColumn
    {
        public GridViewColorColumn() { DataType = typeof(Color); }
        public GridViewColorColumn(string fieldName) : base(fieldName) { DataType = typeof(Color); }
        public override IInputEditor GetDefaultEditor() => new GridColorPickerEditor();
    }
    public class GridViewBrowseColumn : GridViewDataColumn
    {
        public GridViewBrowseColumn() { }
        public GridViewBrowseColumn(string fieldName) : base(fieldName) { }
        public override IInputEditor GetDefaultEditor() => new GridBrowseEditor();
    }
    public class GridViewHyperlinkColumn : GridViewDataColumn
    {
        public GridViewHyperlinkColumn() { }
        public GridViewHyperlinkColumn(string fieldName) : base(fieldName) { }
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewLinkColumn();
    }
    public class GridViewImageColumn : GridViewDataColumn
    {
        public GridViewImageColumn() { }
        public GridViewImageColumn(string fieldName) : base(fieldName) { }
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
    }

    /// <summary>A column of buttons; a click raises the grid's CommandCellClick.</summary>
    public class GridViewCommandColumn : GridViewDataColumn
    {
        private string defaultText;
        private bool useDefaultText;
        public GridViewCommandColumn() { }
        public GridViewCommandColumn(string uniqueName) : base(uniqueName) { }
        public GridViewCommandColumn(string uniqueName, string fieldName) : base(uniqueName, fieldName) { }
        public string DefaultText { get => defaultText; set { defaultText = value; if (dgv is DataGridViewButtonColumn b) b.Text = value; } }
        public bool UseDefaultText { get => useDefaultText; set { useDefaultText = value; if (dgv is DataGridViewButtonColumn b) b.UseColumnTextForButtonValue = value; } }
        /// <summary>
        /// This stub never draws Image on the buttons, unlike Telerik, which shows it in the
        /// command cells.
        /// </summary>
        public Image Image { get; set; }
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewButtonColumn { Text = defaultText, UseColumnTextForButtonValue = useDefaultText };
        public override string FieldName { get => base.FieldName; set => base.FieldName = value; }
    }

    public class GridViewRowHeaderColumn : GridViewColumn { }
    public class GridViewIndentColumn : GridViewColumn { }
    public class GridViewCalculatorColumn : GridViewDecimalColumn { }
    public class GridViewRatingColumn : GridViewDataColumn { }

    public class GridViewColumnCollection : Telerik.WinControls.Data.NotifyCollection<GridViewDataColumn>
    {
        private readonly RadGridView grid;
        internal bool internalChange;
        internal GridViewColumnCollection(RadGridView grid) { this.grid = grid; }
        public GridViewColumnCollection() { }
        public GridViewDataColumn this[string name] => this.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) ?? this.FirstOrDefault(c => string.Equals(c.FieldName, name, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => this[name] != null;
        public int IndexOf(string name) { var c = this[name]; return c == null ? -1 : IndexOf(c); }
        public bool Remove(string name) { var c = this[name]; return c != null && Remove(c); }
        public GridViewDataColumn Add(string name) { var c = new GridViewTextBoxColumn(name); Add(c); return c; }
        public GridViewDataColumn Add(string name, string headerText, string fieldName) { var c = new GridViewTextBoxColumn(name, fieldName) { HeaderText = headerText }; Add(c); return c; }
        public void AddRange(params GridViewDataColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Move(int oldIndex, int newIndex)
        {
            var c = this[oldIndex];
            internalChange = true; try { base.RemoveItem(oldIndex); base.InsertItem(newIndex, c); } finally { internalChange = false; }
            if (c.dgv != null) c.dgv.DisplayIndex = Math.Min(newIndex, c.dgv.DataGridView?.Columns.Count - 1 ?? newIndex);
        }
        public GridViewDataColumn[] GetColumnByFieldName(string fieldName) => this.Where(c => c.FieldName == fieldName).ToArray();

        protected override void InsertItem(int index, GridViewDataColumn item)
        {
            base.InsertItem(index, item);
            if (!internalChange && grid != null) grid.OnColumnAdded(index, item);
        }
        protected override void RemoveItem(int index)
        {
            var c = this[index];
            base.RemoveItem(index);
            if (!internalChange && grid != null) grid.OnColumnRemoved(c);
        }
        protected override void ClearItems()
        {
            var all = this.ToList();
            base.ClearItems();
            if (!internalChange && grid != null) foreach (var c in all) grid.OnColumnRemoved(c);
        }
    }

    public class GridViewColumnConditionalFormattingObjectCollection : Collection<BaseFormattingObject> { }

    public abstract class BaseFormattingObject
    {
        public string Name { get; set; }
        public bool ApplyToRow { get; set; }
        public bool ApplyOnSelectedRows { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Color CellBackColor { get; set; }
        public Color CellForeColor { get; set; }
        public Color RowBackColor { get; set; }
        public Color RowForeColor { get; set; }
        public Font CellFont { get; set; }
        public Font RowFont { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public abstract bool Evaluate(GridViewRowInfo row, GridViewColumn column);
    }

    public enum ConditionTypes { None, Equal, NotEqual, StartsWith, EndsWith, Contains, DoesNotContain, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween }

    /// <summary>Colors the cells (or rows) of a column whose value meets a condition.</summary>
    public class ConditionalFormattingObject : BaseFormattingObject
    {
        public ConditionalFormattingObject() { }
        public ConditionalFormattingObject(string name, ConditionTypes type, string tvalue1, string tvalue2, bool applyToRow)
        { Name = name; ConditionType = type; TValue1 = tvalue1; TValue2 = tvalue2; ApplyToRow = applyToRow; }
        public ConditionTypes ConditionType { get; set; }
        public string TValue1 { get; set; }
        public string TValue2 { get; set; }
        public override bool Evaluate(GridViewRowInfo row, GridViewColumn column)
        {
            var v = row.Cells[column.Name]?.Value;
            string s = Convert.ToString(v);
            int Cmp(string t)
            {
                if (decimal.TryParse(s, out var a) && decimal.TryParse(t, out var b)) return a.CompareTo(b);
                if (DateTime.TryParse(s, out var da) && DateTime.TryParse(t, out var db)) return da.CompareTo(db);
                return string.Compare(s, t, StringComparison.CurrentCultureIgnoreCase);
            }
            switch (ConditionType)
            {
                case ConditionTypes.Equal: return Cmp(TValue1) == 0;
                case ConditionTypes.NotEqual: return Cmp(TValue1) != 0;
                case ConditionTypes.StartsWith: return s.StartsWith(TValue1 ?? "", StringComparison.CurrentCultureIgnoreCase);
                case ConditionTypes.EndsWith: return s.EndsWith(TValue1 ?? "", StringComparison.CurrentCultureIgnoreCase);
                case ConditionTypes.Contains: return s.IndexOf(TValue1 ?? "", StringComparison.CurrentCultureIgnoreCase) >= 0;
                case ConditionTypes.DoesNotContain: return s.IndexOf(TValue1 ?? "", StringComparison.CurrentCultureIgnoreCase) < 0;
                case ConditionTypes.Greater: return Cmp(TValue1) > 0;
                case ConditionTypes.GreaterOrEqual: return Cmp(TValue1) >= 0;
                case ConditionTypes.Less: return Cmp(TValue1) < 0;
                case ConditionTypes.LessOrEqual: return Cmp(TValue1) <= 0;
                case ConditionTypes.Between: return Cmp(TValue1) >= 0 && Cmp(TValue2) <= 0;
                case ConditionTypes.NotBetween: return Cmp(TValue1) < 0 || Cmp(TValue2) > 0;
                default: return false;
            }
        }
    }

    /// <summary>Colors cells whose row meets an expression (a DataView filter expression).</summary>
    public class ExpressionFormattingObject : BaseFormattingObject
    {
        public ExpressionFormattingObject() { }
        public ExpressionFormattingObject(string name, string expression, bool applyToRow) { Name = name; Expression = expression; ApplyToRow = applyToRow; }
        public string Expression { get; set; }
        public override bool Evaluate(GridViewRowInfo row, GridViewColumn column)
        {
            // This stub evaluates the expression only for rows bound to a DataRowView, by
            // filtering the row's table. Any other bound item returns false, and so does an
            // expression the filter rejects. Telerik evaluates formatting expressions for rows
            // from any data source.
            if (row.DataBoundItem is System.Data.DataRowView drv)
            {
                try
                {
                    var dv = new System.Data.DataView(drv.Row.Table) { RowFilter = Expression };
                    foreach (System.Data.DataRowView r in dv) if (r.Row == drv.Row) return true;
                }
                catch (Exception) { }
            }
            return false;
        }
    }
}
