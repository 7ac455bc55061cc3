// Stand-in for Telerik's WinForms controls: the pivot grid (Telerik.WinControls.UI.RadPivotGrid,
// Telerik.Pivot.Core descriptions and aggregates). The pivot is computed from the data source
// (row groups × column groups, one value per aggregate) and shown in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Telerik.Pivot.Core;
using SortOrder = Telerik.Pivot.Core.SortOrder;
using Telerik.Pivot.Core.Aggregates;
using Telerik.WinControls.Localization;

namespace Telerik.Pivot.Core
{
    public enum SortOrder { None, Ascending, Descending }
    public enum PivotAxis { Rows, Columns }

    public interface IGroup
    {
        object Name { get; }
        IGroup Parent { get; }
        IReadOnlyList<IGroup> Groups { get; }
        bool HasGroups { get; }
        GroupType Type { get; }
    }
    public enum GroupType { BottomLevel, Subheading, Subtotal, GrandTotal }

    public abstract class DescriptionBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public string CustomName { get; set; }
        public virtual string DisplayName => CustomName ?? GetDisplayName();
        protected virtual string GetDisplayName() => "";
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        public override string ToString() => DisplayName;
    }

    public abstract class GroupComparer { public abstract int CompareGroups(IGroup x, IGroup y, PivotAxis axis); }
    public class GroupNameComparer : GroupComparer
    {
        public override int CompareGroups(IGroup x, IGroup y, PivotAxis axis) => Comparer.Default.Compare(Norm(x?.Name), Norm(y?.Name));
        private static object Norm(object o) => o == null || o == DBNull.Value ? "" : o;
    }
    public class GrandTotalComparer : GroupComparer
    {
        public int AggregateIndex { get; set; }
        public override int CompareGroups(IGroup x, IGroup y, PivotAxis axis) => 0;
    }

    public abstract class GroupDescriptionBase : DescriptionBase
    {
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
        public object GroupFilter { get; set; }
        /// <summary>
        /// Neither the comparer set here nor GrandTotalComparer is used anywhere in this stub,
        /// because GroupKeys always sorts groups by their value in SortOrder's direction. In
        /// Telerik the GroupComparer decides the order of the groups.
        /// </summary>
        public GroupComparer GroupComparer { get; set; } = new GroupNameComparer();
        public bool ShowGroupsWithNoData { get; set; }
    }
    public abstract class PropertyGroupDescriptionBase : GroupDescriptionBase
    {
        public string PropertyName { get; set; }
        protected override string GetDisplayName() => PropertyName;
    }
    public class PropertyGroupDescription : PropertyGroupDescriptionBase
    {
        public PropertyGroupDescription() { }
        public PropertyGroupDescription(string propertyName) { PropertyName = propertyName; }
        public PropertyGroupDescription(string propertyName, SortOrder order) { PropertyName = propertyName; SortOrder = order; }
    }
    /// <summary>
    /// Step is ignored in this stub, and each distinct DateTime becomes its own group. In Telerik
    /// the dates are grouped by the chosen step, such as by year or by month.
    /// </summary>
    public class DateTimeGroupDescription : PropertyGroupDescriptionBase { public DateTimeStep Step { get; set; } = DateTimeStep.Day; }
    public enum DateTimeStep { Year, Quarter, Month, Week, Day, Hour, Minute, Second }
    /// <summary>
    /// Step is ignored in this stub, and each distinct number becomes its own group. In Telerik the
    /// numbers are grouped into ranges of width Step.
    /// </summary>
    public class DoubleGroupDescription : PropertyGroupDescriptionBase { public double Step { get; set; } = 1; }

    public abstract class FilterDescription : DescriptionBase { }
    public class PropertyFilterDescription : FilterDescription
    {
        public PropertyFilterDescription() { }
        public PropertyFilterDescription(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public Filtering.Condition Condition { get; set; }
        protected override string GetDisplayName() => PropertyName;
        internal bool Pass(object value) => Condition == null || Condition.PassesFilter(value);
    }

    public interface IAggregateDescription { string DisplayName { get; } }
    public abstract class AggregateDescriptionBase : DescriptionBase, IAggregateDescription
    {
        public string StringFormat { get; set; }
        public object StringFormatSelector { get; set; }
        public object TotalFormat { get; set; }
        public IFormatProvider FormatProvider { get; set; }
    }
    public class PropertyAggregateDescription : AggregateDescriptionBase
    {
        public PropertyAggregateDescription() { }
        public string PropertyName { get; set; }
        public AggregateFunction AggregateFunction { get; set; } = AggregateFunctions.Sum;
        protected override string GetDisplayName() => (AggregateFunction?.DisplayName ?? "Sum") + " of " + PropertyName;
        internal string Format(object v, CultureInfo culture)
        {
            if (v == null) return "";
            if (!string.IsNullOrEmpty(StringFormat))
                try { return StringFormat.Contains("{0") ? string.Format(culture, StringFormat, v) : ((IFormattable)v).ToString(StringFormat, culture); } catch (Exception) { }
            return Convert.ToString(v, culture);
        }
    }

    public class LocalDataSourceProvider
    {
        public object ItemsSource { get; set; }
        /// <summary>The culture the aggregated values are written in; the current culture when null.</summary>
        public CultureInfo Culture { get; set; }
        public Collection<PropertyGroupDescriptionBase> RowGroupDescriptions { get; } = new Collection<PropertyGroupDescriptionBase>();
        public Collection<PropertyGroupDescriptionBase> ColumnGroupDescriptions { get; } = new Collection<PropertyGroupDescriptionBase>();
        public Collection<PropertyAggregateDescription> AggregateDescriptions { get; } = new Collection<PropertyAggregateDescription>();
        public Collection<PropertyFilterDescription> FilterDescriptions { get; } = new Collection<PropertyFilterDescription>();
    }
}

namespace Telerik.Pivot.Core
{
    public class SumAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Sum"; public override object Aggregate(IList<object> values) => Numbers(values).Sum(); }
    public class CountAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Count"; public override object Aggregate(IList<object> values) => values.Count(v => v != null && v != DBNull.Value); }
    public class AverageAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Average"; public override object Aggregate(IList<object> values) { var n = Numbers(values).ToList(); return n.Count == 0 ? (object)null : n.Average(); } }
    public class MinAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Min"; public override object Aggregate(IList<object> values) { var n = Numbers(values).ToList(); return n.Count == 0 ? (object)null : n.Min(); } }
    public class MaxAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Max"; public override object Aggregate(IList<object> values) { var n = Numbers(values).ToList(); return n.Count == 0 ? (object)null : n.Max(); } }
    public class ProductAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction { public override string DisplayName => "Product"; public override object Aggregate(IList<object> values) { var n = Numbers(values).ToList(); return n.Count == 0 ? (object)null : n.Aggregate(1m, (a, b) => a * b); } }
    /// <summary>Variance or standard deviation, of a sample or of the whole population.</summary>
    public class StatisticAggregateFunction : Telerik.Pivot.Core.Aggregates.AggregateFunction
    {
        private readonly string name; private readonly bool root, sample;
        public StatisticAggregateFunction(string name, bool root, bool sample) { this.name = name; this.root = root; this.sample = sample; }
        public override string DisplayName => name;
        public override object Aggregate(IList<object> values)
        {
            var n = Numbers(values).Select(d => (double)d).ToList();
            int count = n.Count - (sample ? 1 : 0);
            if (count <= 0) return null;
            double mean = n.Average();
            double v = n.Sum(x => (x - mean) * (x - mean)) / count;
            return root ? Math.Sqrt(v) : v;
        }
    }
}

namespace Telerik.Pivot.Core.Aggregates
{
    /// <summary>Folds a set of values into one.</summary>
    public abstract class AggregateFunction
    {
        public abstract string DisplayName { get; }
        public abstract object Aggregate(IList<object> values);
        protected internal static IEnumerable<decimal> Numbers(IList<object> values)
        {
            foreach (var v in values)
            {
                if (v == null || v == DBNull.Value) continue;
                decimal d;
                try { d = Convert.ToDecimal(v, CultureInfo.InvariantCulture); } catch (Exception) { continue; }
                yield return d;
            }
        }
        public override string ToString() => DisplayName;
    }
    public static class AggregateFunctions
    {
        public static AggregateFunction Sum { get; } = new SumAggregateFunction();
        public static AggregateFunction Count { get; } = new CountAggregateFunction();
        public static AggregateFunction Average { get; } = new AverageAggregateFunction();
        public static AggregateFunction Min { get; } = new MinAggregateFunction();
        public static AggregateFunction Max { get; } = new MaxAggregateFunction();
        public static AggregateFunction Product { get; } = new ProductAggregateFunction();
        public static AggregateFunction StdDev { get; } = new StatisticAggregateFunction("StdDev", true, true);
        public static AggregateFunction StdDevP { get; } = new StatisticAggregateFunction("StdDevP", true, false);
        public static AggregateFunction Var { get; } = new StatisticAggregateFunction("Var", false, true);
        public static AggregateFunction VarP { get; } = new StatisticAggregateFunction("VarP", false, false);
    }
}

namespace Telerik.Pivot.Core.Filtering
{
    public abstract class Condition { public abstract bool PassesFilter(object item); }
    public class SetCondition : Condition
    {
        public SetComparison Comparison { get; set; }
        public IList<object> Items { get; } = new List<object>();
        public override bool PassesFilter(object item) => Comparison == SetComparison.Includes ? Items.Contains(item) : !Items.Contains(item);
    }
    public enum SetComparison { Includes, DoesNotInclude }
    public class ComparisonCondition : Condition
    {
        public Comparison Condition { get; set; }
        public object Than { get; set; }
        public override bool PassesFilter(object item)
        {
            int c = Comparer.Default.Compare(item, Than);
            switch (Condition)
            {
                case Comparison.Equal: return c == 0;
                case Comparison.DoesNotEqual: return c != 0;
                case Comparison.GreaterThan: return c > 0;
                case Comparison.GreaterThanOrEqual: return c >= 0;
                case Comparison.LessThan: return c < 0;
                case Comparison.LessThanOrEqual: return c <= 0;
                default: return true;
            }
        }
    }
    public enum Comparison { Equal, DoesNotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual }
}

namespace Telerik.Charting
{
    public class DataPoint { public object Label { get; set; } public bool IsSelected { get; set; } }
    public class CategoricalDataPoint : DataPoint
    {
        public CategoricalDataPoint() { }
        public CategoricalDataPoint(double value) { Value = value; }
        public CategoricalDataPoint(double value, object category) { Value = value; Category = category; }
        public CategoricalDataPoint(double? value, object category) { Value = value; Category = category; }
        public double? Value { get; set; }
        public object Category { get; set; }
    }
    public enum AxisLabelFitMode { None, MultiLine, Rotate }
}

namespace Telerik.WinControls.UI
{
    public enum TotalsPos { None, First, Last }
    public enum PivotLayout { Compact, Tabular, Outline }
    public enum GeneratedSeriesType { Bar, Line, Area }
    public enum PivotPrintScaleMode { None, FitAll, FitWidth }
    public class PivotGridPrintStyle { public PivotPrintScaleMode ScaleMode { get; set; } }

    /// <summary>A group of rows or columns in the computed pivot.</summary>
    public class PivotGroupNode : IGroup
    {
        private readonly List<IGroup> groups = new List<IGroup>();
        private readonly object groupName;
        internal PivotGroupNode(object name, PivotGroupNode parent, Telerik.Pivot.Core.GroupType type) { groupName = name; ParentNode = parent; Type = type; }
        /// <summary>The group's name as text; Group.Name keeps the value itself (a date stays a DateTime).</summary>
        public string Name => Convert.ToString(groupName);
        object IGroup.Name => groupName;
        public PivotGroupNode ParentNode { get; }
        public PivotGroupNode Parent => ParentNode;
        IGroup IGroup.Parent => ParentNode;
        public int PreferredSize { get; set; }
        public IGroup Group => this;
        public IReadOnlyList<IGroup> Groups => groups;
        internal List<IGroup> GroupList => groups;
        public bool HasGroups => groups.Count > 0;
        public Telerik.Pivot.Core.GroupType Type { get; }
        public PivotAxis Axis { get; internal set; }
        public int Level { get; internal set; }
        public string GetText() => Convert.ToString(groupName);
        public override string ToString() => GetText();
    }

    public class PivotCellElement : LightVisualElement
    {
        public PivotGroupNode Row { get; internal set; }
        public PivotGroupNode Column { get; internal set; }
        public object Value { get; internal set; }
        public PivotCellElement RowElement => this;
        public PivotGroupNode Data => Row;
        public bool IsInGrandTotalRow => Row?.Type == Telerik.Pivot.Core.GroupType.GrandTotal;
        public bool IsInGrandTotalColumn => Column?.Type == Telerik.Pivot.Core.GroupType.GrandTotal;
        public bool IsInSubTotalRow => Row?.Type == Telerik.Pivot.Core.GroupType.Subtotal;
        public bool IsInSubTotalColumn => Column?.Type == Telerik.Pivot.Core.GroupType.Subtotal;
        public IAggregateDescription AggregateDescription { get; internal set; }
    }
    public class PivotGroupElement : LightVisualElement
    {
        public PivotGroupNode Data { get; internal set; }
        public bool IsExpanded { get; set; } = true;
    }

    public class PivotCellEventArgs : EventArgs
    {
        public PivotCellEventArgs(PivotCellElement cell) { CellElement = cell; }
        public PivotCellElement CellElement { get; }
    }
    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
    public class PivotCellCreatingEventArgs : EventArgs
    {
        public PivotCellCreatingEventArgs(PivotCellElement cell) { CellElement = cell; }
        public PivotCellElement CellElement { get; set; }
    }
    public delegate void PivotCellCreatingEventHandler(object sender, PivotCellCreatingEventArgs e);
    public class PivotGroupElementCreatingEventArgs : EventArgs
    {
        public PivotGroupElementCreatingEventArgs(PivotGroupElement e) { GroupElement = e; }
        public PivotGroupElement GroupElement { get; set; }
    }
    public delegate void PivotGroupElementCreatingEventHandler(object sender, PivotGroupElementCreatingEventArgs e);
    public class PivotGroupElementEventArgs : EventArgs
    {
        public PivotGroupElementEventArgs(PivotGroupElement e) { GroupElement = e; }
        public PivotGroupElement GroupElement { get; }
    }
    public delegate void PivotGroupElementEventHandler(object sender, PivotGroupElementEventArgs e);
    public class DescriptorElementCreatingEventArgs : EventArgs { public LightVisualElement DescriptorElement { get; set; } }
    public class GroupDescriptorElementCreatingEventArgs : EventArgs { public PivotDescriptorElement GroupDescriptorElement { get; set; } }
    public class FilterDescriptorElementCreatingEventArgs : EventArgs { public PivotDescriptorElement FilterDescriptorElement { get; set; } }
    public class AggregateDescriptorElementCreatingEventArgs : EventArgs { public PivotDescriptorElement AggregateDescriptorElement { get; set; } }
    public delegate void GroupDescriptorElementCreatingEventHandler(object sender, GroupDescriptorElementCreatingEventArgs e);
    public delegate void FilterDescriptorElementCreatingEventHandler(object sender, FilterDescriptorElementCreatingEventArgs e);
    public delegate void AggregateDescriptorElementCreatingEventHandler(object sender, AggregateDescriptorElementCreatingEventArgs e);
    public class PivotDescriptorElement : LightVisualElement { public string FieldName { get; set; } }

    public class PivotGridChartDataProvider
    {
        public GeneratedSeriesType GeneratedSeriesType { get; set; }
        /// <summary>
        /// Only UpdateCompleted works in this stub. The series type, axis and include-totals
        /// settings are stored but never read, whereas in Telerik they shape the generated chart
        /// series.
        /// </summary>
        public PivotAxis SeriesAxis { get; set; }
        public bool SelectionOnly { get; set; }
        public bool IncludeRowSubTotals { get; set; }
        public bool IncludeRowGrandTotals { get; set; }
        public bool IncludeColumnSubTotals { get; set; }
        public bool IncludeColumnGrandTotals { get; set; }
        public bool DelayUpdate { get; set; }
        public event EventHandler UpdateCompleted;
        internal void RaiseUpdateCompleted() => UpdateCompleted?.Invoke(this, EventArgs.Empty);
    }

    public class PivotGridBestFitHelper
    {
        private readonly RadPivotGrid owner;
        internal PivotGridBestFitHelper(RadPivotGrid owner) { this.owner = owner; }
        public void BestFitColumns() => owner.Table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        /// <summary>
        /// This fits every column, exactly as BestFitColumns does. In Telerik it fits only the row
        /// header area.
        /// </summary>
        public void BestFitRowHeaders() => owner.Table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    public class PivotGridElement : LightVisualElement
    {
        private readonly RadPivotGrid owner;
        internal PivotGridElement(RadPivotGrid owner) { this.owner = owner; BestFitHelper = new PivotGridBestFitHelper(owner); }
        public PivotGridBestFitHelper BestFitHelper { get; }
        public RadContextMenu ContextMenu { get; set; } = new RadContextMenu();
        public bool ShowFilterArea { get; set; }
        public PivotLayout RowHeadersLayout { get => owner.RowHeadersLayout; set => owner.RowHeadersLayout = value; }
        public override ComponentThemableElementTree ElementTree => owner.ElementTree;
        public void UpdateUI() => owner.ReloadData();
        public bool IsCellSelected(PivotGroupNode row, PivotGroupNode column) => owner.IsSelected(row, column);
        public IEnumerable<PivotGroupNode> GetRowGroups() => owner.RowNodes;
        public IEnumerable<PivotGroupNode> GetColumnGroups() => owner.ColumnNodes;
        public PivotCellElement GetCellElement(PivotGroupNode row, PivotGroupNode column) => owner.CellFor(row, column);
    }

    public class RadPivotGridLocalizationStrings { }

    /// <summary>The strings of the pivot grid.</summary>
    public class PivotGridLocalizationProvider : LocalizationProvider<PivotGridLocalizationProvider>
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case PivotStringId.GrandTotal: return "Grand Total";
                case PivotStringId.Total: return "Total";
                case PivotStringId.Values: return "Values";
                case PivotStringId.Sum: return "Sum";
                case PivotStringId.Count: return "Count";
                case PivotStringId.Average: return "Average";
                case PivotStringId.Min: return "Min";
                case PivotStringId.Max: return "Max";
                case PivotStringId.Of: return "of";
                default: return id;
            }
        }
    }
    public static class PivotStringId
    {
        public const string GrandTotal = "GrandTotal";
        public const string Total = "Total";
        public const string Values = "Values";
        public const string Sum = "Sum";
        public const string Count = "Count";
        public const string Average = "Average";
        public const string Min = "Min";
        public const string Max = "Max";
        public const string Of = "Of";
    }

    /// <summary>A pivot table control: shows the computed pivot in a DataGridView.</summary>
    public class RadPivotGrid : RadControl
    {
        internal readonly DataGridView Table = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, BackgroundColor = SystemColors.Window };
        private object dataSource;
        private readonly List<PivotGroupNode> rowNodes = new List<PivotGroupNode>();
        private readonly List<PivotGroupNode> columnNodes = new List<PivotGroupNode>();
        private readonly Dictionary<(PivotGroupNode, PivotGroupNode, int), object> values = new Dictionary<(PivotGroupNode, PivotGroupNode, int), object>();
        private readonly Dictionary<(int, int), PivotCellElement> cellMap = new Dictionary<(int, int), PivotCellElement>();
        public event PivotCellEventHandler CellFormatting;
        public event PivotCellCreatingEventHandler CellCreating;
        public event PivotGroupElementCreatingEventHandler GroupElementCreating;
        public event PivotGroupElementEventHandler GroupElementFormatting;
        public event EventHandler UpdateCompleted;
        public event GroupDescriptorElementCreatingEventHandler GroupDescriptorElementCreating;
        public event FilterDescriptorElementCreatingEventHandler FilterDescriptorElementCreating;
        public event AggregateDescriptorElementCreatingEventHandler AggregateDescriptorElementCreating;

        public RadPivotGrid()
        {
            Controls.Add(Table);
            PivotGridElement = new PivotGridElement(this);
            Table.CellFormatting += OnTableCellFormatting;
            // The menu is offered on every right click: its DropDownOpening handlers may add the items it shows (an empty menu is not shown).
            Table.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && PivotGridElement.ContextMenu != null) PivotGridElement.ContextMenu.Show(Table, e.Location); };
            Table.DoubleClick += (s, e) => OnDoubleClick(e);
            Table.MouseDown += (s, e) => OnMouseDown(e);
        }
        public PivotGridElement PivotGridElement { get; }
        public RadPivotGrid PivotGrid => this;
        public PivotGridChartDataProvider ChartDataProvider { get; } = new PivotGridChartDataProvider();
        public ObservableCollection<PropertyGroupDescriptionBase> RowGroupDescriptions { get; } = new ObservableCollection<PropertyGroupDescriptionBase>();
        public ObservableCollection<PropertyGroupDescriptionBase> ColumnGroupDescriptions { get; } = new ObservableCollection<PropertyGroupDescriptionBase>();
        public ObservableCollection<PropertyAggregateDescription> AggregateDescriptions { get; } = new ObservableCollection<PropertyAggregateDescription>();
        public ObservableCollection<PropertyFilterDescription> FilterDescriptions { get; } = new ObservableCollection<PropertyFilterDescription>();
        /// <summary>
        /// AggregatesPosition, AggregatesLevel, both subtotal positions and both header layouts are
        /// stored but never read in this stub. Values always go on columns, and no subtotal rows or
        /// columns are made. In Telerik these settings rearrange the table.
        /// </summary>
        public PivotAxis AggregatesPosition { get; set; } = PivotAxis.Columns;
        public int AggregatesLevel { get; set; } = -1;
        public TotalsPos RowGrandTotalsPosition { get; set; } = TotalsPos.Last;
        public TotalsPos ColumnGrandTotalsPosition { get; set; } = TotalsPos.Last;
        public TotalsPos RowsSubTotalsPosition { get; set; } = TotalsPos.Last;
        public TotalsPos ColumnsSubTotalsPosition { get; set; } = TotalsPos.Last;
        public PivotLayout RowHeadersLayout { get; set; }
        public PivotLayout ColumnHeadersLayout { get; set; }
        public bool AutoExpandRowHeaders { get; set; } = true;
        public bool AutoExpandColumnHeaders { get; set; } = true;
        public int ColumnWidth { get; set; } = 80;
        public string EmptyValueString { get; set; } = "";
        public string ErrorString { get; set; } = "Error";
        public bool ShowFilterArea { get; set; }
        public RadElement FocusedElement { get; set; }
        /// <summary>
        /// Only Culture is read from this provider. Its ItemsSource and description collections are
        /// ignored, because the pivot comes from DataSource and the grid's own collections. In
        /// Telerik the provider's data and descriptions drive the grid.
        /// </summary>
        public LocalDataSourceProvider DataProvider { get; set; }
        public PivotGridPrintStyle PrintStyle { get; set; } = new PivotGridPrintStyle();
        private int updating;
        public void BeginUpdate() => updating++;
        public void EndUpdate() { if (--updating <= 0) { updating = 0; ReloadData(); } }
        internal IEnumerable<PivotGroupNode> RowNodes => rowNodes;
        internal IEnumerable<PivotGroupNode> ColumnNodes => columnNodes;

        /// <summary>
        /// The pivot is rebuilt only here and in EndUpdate, LoadLayout and UpdateUI. Editing the
        /// description collections alone leaves the table stale in this stub, whereas Telerik
        /// refreshes when they change.
        /// </summary>
        public object DataSource { get => dataSource; set { dataSource = value; ReloadData(); } }

        /// <summary>Recomputes the pivot from the data source and shows it.</summary>
        public void ReloadData()
        {
            rowNodes.Clear(); columnNodes.Clear(); values.Clear(); cellMap.Clear();
            var items = Telerik.WinControls.UI.ListBinding.Enumerate(dataSource).Cast<object>()
                .Where(o => FilterDescriptions.All(f => f.Pass(Telerik.WinControls.UI.ListBinding.GetMember(o, f.PropertyName)))).ToList();
            var aggs = AggregateDescriptions.ToList();
            var rowDescs = RowGroupDescriptions.ToList(); var colDescs = ColumnGroupDescriptions.ToList();
            var rowKeys = GroupKeys(items, rowDescs, rowNodes, PivotAxis.Rows);
            var colKeys = GroupKeys(items, colDescs, columnNodes, PivotAxis.Columns);
            var rowGrand = new PivotGroupNode(LocalizationProvider<PivotGridLocalizationProvider>.CurrentProvider.GetLocalizedString(PivotStringId.GrandTotal), null, Telerik.Pivot.Core.GroupType.GrandTotal) { Axis = PivotAxis.Rows };
            var colGrand = new PivotGroupNode(((IGroup)rowGrand).Name, null, Telerik.Pivot.Core.GroupType.GrandTotal) { Axis = PivotAxis.Columns };
            if (RowGroupDescriptions.Count > 0 && RowGrandTotalsPosition != TotalsPos.None) { if (RowGrandTotalsPosition == TotalsPos.First) rowNodes.Insert(0, rowGrand); else rowNodes.Add(rowGrand); }
            if (ColumnGroupDescriptions.Count > 0 && ColumnGrandTotalsPosition != TotalsPos.None) { if (ColumnGrandTotalsPosition == TotalsPos.First) columnNodes.Insert(0, colGrand); else columnNodes.Add(colGrand); }
            if (RowGroupDescriptions.Count == 0) rowNodes.Add(rowGrand);
            if (ColumnGroupDescriptions.Count == 0) columnNodes.Add(colGrand);
            foreach (var r in rowNodes)
                foreach (var c in columnNodes)
                {
                    var subset = items.Where(o => (r.Type == Telerik.Pivot.Core.GroupType.GrandTotal || Matches(rowKeys, r, o, rowDescs)) && (c.Type == Telerik.Pivot.Core.GroupType.GrandTotal || Matches(colKeys, c, o, colDescs))).ToList();
                    for (int a = 0; a < aggs.Count; a++)
                    {
                        var vals = subset.Select(o => Telerik.WinControls.UI.ListBinding.GetMember(o, aggs[a].PropertyName)).ToList();
                        values[(r, c, a)] = (aggs[a].AggregateFunction ?? AggregateFunctions.Sum).Aggregate(vals);
                    }
                }
            Show(aggs);
            UpdateCompleted?.Invoke(this, EventArgs.Empty);
            ChartDataProvider.RaiseUpdateCompleted();
        }

        private Dictionary<PivotGroupNode, object[]> GroupKeys(List<object> items, List<PropertyGroupDescriptionBase> descs, List<PivotGroupNode> nodes, PivotAxis axis)
        {
            var map = new Dictionary<PivotGroupNode, object[]>();
            if (descs.Count == 0) return map;
            var keys = items.Select(o => descs.Select(d => Telerik.WinControls.UI.ListBinding.GetMember(o, d.PropertyName)).ToArray())
                .GroupBy(k => string.Join("\u0001", k.Select(x => Convert.ToString(x)))).Select(g => g.First()).ToList();
            IEnumerable<object[]> ordered = keys;
            for (int level = descs.Count - 1; level >= 0; level--)
            {
                int l = level; var d = descs[l];
                var cmp = Comparer<object>.Create((x, y) => Comparer.Default.Compare(x == null || x == DBNull.Value ? "" : x, y == null || y == DBNull.Value ? "" : y));
                ordered = d.SortOrder == SortOrder.Descending ? ordered.OrderByDescending(k => k[l], cmp).ToList() : ordered.OrderBy(k => k[l], cmp).ToList();
            }
            // one node per distinct key path (the bottom level holds the full key)
            var parents = new Dictionary<string, PivotGroupNode>();
            foreach (var k in ordered)
            {
                PivotGroupNode parent = null;
                for (int level = 0; level < k.Length; level++)
                {
                    var path = string.Join("\u0001", k.Take(level + 1).Select(x => Convert.ToString(x)));
                    if (!parents.TryGetValue(path, out var node))
                    {
                        node = new PivotGroupNode(k[level] == DBNull.Value ? null : k[level], parent, level == k.Length - 1 ? Telerik.Pivot.Core.GroupType.BottomLevel : Telerik.Pivot.Core.GroupType.Subheading) { Axis = axis, Level = level };
                        parent?.GroupList.Add(node);
                        parents[path] = node;
                        map[node] = k.Take(level + 1).ToArray();
                        if (level == k.Length - 1) nodes.Add(node);
                    }
                    parent = node;
                }
            }
            return map;
        }
        private static bool Matches(Dictionary<PivotGroupNode, object[]> keys, PivotGroupNode node, object item, List<PropertyGroupDescriptionBase> descs)
        {
            if (!keys.TryGetValue(node, out var key)) return false;
            for (int i = 0; i < key.Length; i++)
                if (Convert.ToString(Telerik.WinControls.UI.ListBinding.GetMember(item, descs[i].PropertyName)) != Convert.ToString(key[i])) return false;
            return true;
        }

        private void Show(List<PropertyAggregateDescription> aggs)
        {
            Table.SuspendLayout();
            Table.Columns.Clear(); Table.Rows.Clear();
            var rowDescs = RowGroupDescriptions.ToList();
            int headerCols = Math.Max(1, rowDescs.Count);
            for (int i = 0; i < headerCols; i++) Table.Columns.Add("h" + i, i < rowDescs.Count ? rowDescs[i].DisplayName : "");
            var colSpecs = new List<(PivotGroupNode col, int agg)>();
            foreach (var c in columnNodes)
                for (int a = 0; a < aggs.Count; a++) colSpecs.Add((c, a));
            foreach (var (c, a) in colSpecs)
            {
                var path = new List<string>();
                for (var n = c; n != null; n = n.ParentNode) path.Insert(0, n.GetText());
                var header = string.Join(" / ", path) + (aggs.Count > 1 || ColumnGroupDescriptions.Count == 0 ? (path.Count > 0 && ColumnGroupDescriptions.Count > 0 ? " - " : "") + aggs[a].DisplayName : "");
                var dc = Table.Columns.Add("v" + Table.Columns.Count, header);
                Table.Columns[dc].Width = ColumnWidth;
                Table.Columns[dc].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            foreach (var r in rowNodes)
            {
                var cells = new object[headerCols + colSpecs.Count];
                if (r.Type == Telerik.Pivot.Core.GroupType.GrandTotal) cells[0] = r.GetText();
                else { var path = new List<PivotGroupNode>(); for (var n = r; n != null; n = n.ParentNode) path.Insert(0, n); for (int i = 0; i < path.Count && i < headerCols; i++) cells[i] = path[i].GetText(); }
                for (int k = 0; k < colSpecs.Count; k++)
                {
                    values.TryGetValue((r, colSpecs[k].col, colSpecs[k].agg), out var v);
                    cells[headerCols + k] = v == null ? EmptyValueString : aggs[colSpecs[k].agg].Format(v, DataProvider?.Culture ?? CultureInfo.CurrentCulture);
                }
                int ri = Table.Rows.Add(cells);
                if (r.Type == Telerik.Pivot.Core.GroupType.GrandTotal) Table.Rows[ri].DefaultCellStyle.Font = new Font(Table.Font, FontStyle.Bold);
                for (int k = 0; k < colSpecs.Count; k++)
                {
                    values.TryGetValue((r, colSpecs[k].col, colSpecs[k].agg), out var v);
                    var cell = new PivotCellElement { Row = r, Column = colSpecs[k].col, Value = v, AggregateDescription = aggs[colSpecs[k].agg] };
                    cell.SetValue(RadElement.TextProperty, Convert.ToString(cells[headerCols + k]));
                    var ca = new PivotCellCreatingEventArgs(cell);
                    CellCreating?.Invoke(this, ca);
                    cellMap[(ri, headerCols + k)] = ca.CellElement ?? cell;
                }
                var ge = new PivotGroupElement { Data = r };
                ge.SetValue(RadElement.TextProperty, r.GetText());
                GroupElementCreating?.Invoke(this, new PivotGroupElementCreatingEventArgs(ge));
                GroupElementFormatting?.Invoke(this, new PivotGroupElementEventArgs(ge));
            }
            Table.ResumeLayout(true);
        }

        private void OnTableCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (CellFormatting == null || !cellMap.TryGetValue((e.RowIndex, e.ColumnIndex), out var cell)) return;
            var text = cell.Text;
            foreach (var p in new[] { VisualElement.BackColorProperty, VisualElement.ForeColorProperty, VisualElement.FontProperty })
                cell.ResetValue(p, ValueResetFlags.Local);
            CellFormatting(this, new PivotCellEventArgs(cell));
            if (cell.HasLocalValue(VisualElement.BackColorProperty) && cell.DrawFill) e.CellStyle.BackColor = cell.BackColor;
            if (cell.HasLocalValue(VisualElement.ForeColorProperty)) e.CellStyle.ForeColor = cell.ForeColor;
            if (cell.HasLocalValue(VisualElement.FontProperty)) e.CellStyle.Font = cell.Font;
            if (cell.Text != text) { e.Value = cell.Text; e.FormattingApplied = true; }
        }

        internal bool IsSelected(PivotGroupNode row, PivotGroupNode col) => cellMap.Any(kv => kv.Value.Row == row && kv.Value.Column == col && Table.Rows[kv.Key.Item1].Cells[kv.Key.Item2].Selected);
        internal PivotCellElement CellFor(PivotGroupNode row, PivotGroupNode col) => cellMap.Values.FirstOrDefault(c => c.Row == row && c.Column == col);

        /// <summary>Saves the descriptions (fields, sort, aggregates) as XML.</summary>
        public void SaveLayout(string fileName) { using (var s = File.Create(fileName)) SaveLayout(s); }
        public void SaveLayout(Stream stream)
        {
            new XElement("RadPivotGrid",
                new XElement("Rows", RowGroupDescriptions.Select(d => new XElement("Group", new XAttribute("PropertyName", d.PropertyName ?? ""), new XAttribute("SortOrder", d.SortOrder), new XAttribute("CustomName", d.CustomName ?? "")))),
                new XElement("Columns", ColumnGroupDescriptions.Select(d => new XElement("Group", new XAttribute("PropertyName", d.PropertyName ?? ""), new XAttribute("SortOrder", d.SortOrder), new XAttribute("CustomName", d.CustomName ?? "")))),
                new XElement("Aggregates", AggregateDescriptions.Select(d => new XElement("Aggregate", new XAttribute("PropertyName", d.PropertyName ?? ""), new XAttribute("Function", d.AggregateFunction?.DisplayName ?? "Sum"), new XAttribute("CustomName", d.CustomName ?? ""), new XAttribute("StringFormat", d.StringFormat ?? "")))),
                new XElement("Filters", FilterDescriptions.Select(d => new XElement("Filter", new XAttribute("PropertyName", d.PropertyName ?? ""))))).Save(stream);
        }
        public void LoadLayout(string fileName) { using (var s = File.OpenRead(fileName)) LoadLayout(s); }
        public void LoadLayout(Stream stream)
        {
            var x = XElement.Load(stream);
            string N(XElement e, string a) { var v = (string)e.Attribute(a); return string.IsNullOrEmpty(v) ? null : v; }
            RowGroupDescriptions.Clear(); ColumnGroupDescriptions.Clear(); AggregateDescriptions.Clear(); FilterDescriptions.Clear();
            foreach (var e in x.Element("Rows")?.Elements() ?? Enumerable.Empty<XElement>()) RowGroupDescriptions.Add(new PropertyGroupDescription { PropertyName = N(e, "PropertyName"), SortOrder = (SortOrder)Enum.Parse(typeof(SortOrder), (string)e.Attribute("SortOrder")), CustomName = N(e, "CustomName") });
            foreach (var e in x.Element("Columns")?.Elements() ?? Enumerable.Empty<XElement>()) ColumnGroupDescriptions.Add(new PropertyGroupDescription { PropertyName = N(e, "PropertyName"), SortOrder = (SortOrder)Enum.Parse(typeof(SortOrder), (string)e.Attribute("SortOrder")), CustomName = N(e, "CustomName") });
            foreach (var e in x.Element("Aggregates")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                var f = (string)e.Attribute("Function");
                // Only Count, Average, Min and Max are read back, and every other function name
                // (Product, StdDev, Var and so on) loads as Sum. Telerik restores the aggregate
                // function that was saved.
                AggregateDescriptions.Add(new PropertyAggregateDescription { PropertyName = N(e, "PropertyName"), CustomName = N(e, "CustomName"), StringFormat = N(e, "StringFormat"), AggregateFunction = f == "Count" ? AggregateFunctions.Count : f == "Average" ? AggregateFunctions.Average : f == "Min" ? AggregateFunctions.Min : f == "Max" ? AggregateFunctions.Max : AggregateFunctions.Sum });
            }
            foreach (var e in x.Element("Filters")?.Elements() ?? Enumerable.Empty<XElement>()) FilterDescriptions.Add(new PropertyFilterDescription(N(e, "PropertyName")));
            ReloadData();
        }

        public void Print() { using (var d = new System.Drawing.Printing.PrintDocument()) { d.PrintPage += PrintTable; d.Print(); } }
        /// <summary>Prints the table; with showPrinterSettings the printer dialog comes first and Cancel prints nothing.</summary>
        public void Print(bool showPrinterSettings)
        {
            using (var d = new System.Drawing.Printing.PrintDocument())
            using (var dialog = new PrintDialog { Document = d, UseEXDialog = true })
            {
                if (showPrinterSettings && dialog.ShowDialog(this) != DialogResult.OK) return;
                d.PrintPage += PrintTable;
                d.Print();
            }
        }
        public void PrintPreview() { using (var d = new System.Drawing.Printing.PrintDocument()) using (var p = new PrintPreviewDialog { Document = d }) { d.PrintPage += PrintTable; p.ShowDialog(this); } }
        /// <summary>Previews the table printed with the given document's page settings and header.</summary>
        public void PrintPreview(RadPrintDocument document)
        {
            var d = document ?? new RadPrintDocument();
            d.AssociatedObject = this;
            d.PrintPage += PrintTable;
            try { using (var p = new PrintPreviewDialog { Document = d }) p.ShowDialog(this); }
            finally { d.PrintPage -= PrintTable; }
        }
        /// <summary>
        /// Only one page is printed, because HasMorePages is never set. Rows past the bottom margin
        /// are dropped. Telerik prints the whole grid across several pages.
        /// </summary>
        private void PrintTable(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            float y = e.MarginBounds.Top;
            foreach (DataGridViewRow r in Table.Rows)
            {
                float x = e.MarginBounds.Left;
                foreach (DataGridViewCell c in r.Cells) { e.Graphics.DrawString(Convert.ToString(c.FormattedValue), Table.Font, Brushes.Black, x, y); x += Table.Columns[c.ColumnIndex].Width; }
                y += 18;
                if (y > e.MarginBounds.Bottom) break;
            }
        }
    }

    /// <summary>The field chooser of a pivot grid: lists the data fields.</summary>
    public class RadPivotFieldList : RadControl
    {
        private RadPivotGrid grid;
        /// <summary>
        /// Ticking a field here does not change the grid in this stub. Telerik's field list adds or
        /// removes the field from the pivot's descriptions.
        /// </summary>
        public RadPivotFieldList() { FieldsControl = new RadTreeView { Dock = DockStyle.Fill, CheckBoxes = true }; Controls.Add(FieldsControl); }
        /// <summary>The tree of the data fields (checked when the pivot uses them).</summary>
        public RadTreeView FieldsControl { get; }
        public RadPivotGrid AssociatedPivotGrid
        {
            get => grid;
            set
            {
                grid = value;
                FieldsControl.Nodes.Clear();
                var first = ListBinding.Enumerate(grid?.DataSource).Cast<object>().FirstOrDefault();
                if (first == null) return;
                foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(first))
                {
                    var node = new RadTreeNode(pd.Name) { Name = pd.Name };
                    FieldsControl.Nodes.Add(node);
                    node.Checked = grid.RowGroupDescriptions.Any(d => d.PropertyName == pd.Name) || grid.ColumnGroupDescriptions.Any(d => d.PropertyName == pd.Name) || grid.AggregateDescriptions.Any(d => d.PropertyName == pd.Name);
                }
            }
        }
        /// <summary>
        /// DeferredUpdate is stored but never read here. In Telerik it holds field-list changes
        /// back until they are applied.
        /// </summary>
        public bool DeferredUpdate { get; set; }
    }
}

namespace Telerik.WinControls.UI.PivotGrid { internal static class NamespaceMarker { } }
