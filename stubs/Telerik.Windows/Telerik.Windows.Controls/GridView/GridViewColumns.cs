// Stand-in for Telerik's WPF controls: grid columns, built on WPF's DataGridColumn; a bound column
// shows its DataMemberBinding in a TextBlock and edits it in a TextBox, as DataGridTextColumn does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// IsFilterable is only stored in this stub and changes nothing in the grid. In Telerik, false
    /// removes the column's filtering UI.
    /// </summary>
    public abstract class GridViewColumn : DataGridColumn
    {
        public static readonly DependencyProperty UniqueNameProperty =
            DependencyProperty.Register("UniqueName", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty IsFilterableProperty =
            DependencyProperty.Register("IsFilterable", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(GridViewColumn), new PropertyMetadata(TextAlignment.Left));

        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null));

        public static readonly DependencyProperty CellEditTemplateProperty =
            DependencyProperty.Register("CellEditTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null));

        public string UniqueName
        {
            get { return (string)GetValue(UniqueNameProperty); }
            set { SetValue(UniqueNameProperty, value); }
        }

        public bool IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsFilterable
        {
            get { return (bool)GetValue(IsFilterableProperty); }
            set { SetValue(IsFilterableProperty, value); }
        }

        public bool IsResizable
        {
            get { return CanUserResize; }
            set { CanUserResize = value; }
        }

        public bool IsReorderable
        {
            get { return CanUserReorder; }
            set { CanUserReorder = value; }
        }

        public bool IsFrozen
        {
            get { return DataGridOwner != null && DisplayIndex >= 0 && DisplayIndex < DataGridOwner.FrozenColumnCount; }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public new GridViewLength Width
        {
            get { return GridViewLength.FromDataGridLength(base.Width); }
            set { base.Width = value.ToDataGridLength(); }
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        public DataTemplate CellEditTemplate
        {
            get { return (DataTemplate)GetValue(CellEditTemplateProperty); }
            set { SetValue(CellEditTemplateProperty, value); }
        }

        public Style Style { get; set; }

        public ContextMenu ContextMenu { get; set; }

        /// <summary>
        /// The aggregate functions are only kept here and are never evaluated, so no footer results
        /// are computed. Telerik calculates them and shows the results in the column footer.
        /// </summary>
        public AggregateFunctionCollection AggregateFunctions { get; } = new AggregateFunctionCollection();

        /// <summary>
        /// The filter of this column, kept among the owner grid's FilterDescriptors.
        /// </summary>
        public IColumnFilterDescriptor ColumnFilterDescriptor
        {
            get
            {
                if (columnFilterDescriptor == null)
                {
                    columnFilterDescriptor = new ColumnFilterDescriptor(this);
                }

                return columnFilterDescriptor;
            }
        }

        private ColumnFilterDescriptor columnFilterDescriptor;

        internal DataGrid Owner
        {
            get { return DataGridOwner; }
        }

        public void ClearFilters()
        {
            columnFilterDescriptor?.Clear();
        }

        internal virtual object GetCellValue(object item)
        {
            return item;
        }

        /// <summary>
        /// Whether the cell of this item may be edited; the grid cancels editing otherwise.
        /// </summary>
        public virtual bool CanEdit(object item)
        {
            return !IsReadOnly;
        }

        /// <summary>
        /// The element shown in a cell of this column.
        /// </summary>
        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null)
            {
                return new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate };
            }

            return new TextBlock { TextAlignment = TextAlignment, Text = System.Convert.ToString(GetCellValue(dataItem)) };
        }

        /// <summary>
        /// The editor shown in a cell of this column in edit mode.
        /// </summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (CellEditTemplate != null)
            {
                return new ContentPresenter { Content = dataItem, ContentTemplate = CellEditTemplate };
            }

            return CreateCellElement(cell, dataItem);
        }

        protected sealed override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = new GridViewCell(this, dataItem);
            gridViewCell.Content = CreateCellElement(gridViewCell, dataItem);
            return gridViewCell;
        }

        protected sealed override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = new GridViewCell(this, dataItem);
            gridViewCell.Content = new GridViewEditorPresenter { Content = CreateCellEditElement(gridViewCell, dataItem) };
            return gridViewCell;
        }
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public static readonly DependencyProperty DataFormatStringProperty =
            DependencyProperty.Register("DataFormatString", typeof(string), typeof(GridViewBoundColumnBase), new PropertyMetadata(null));

        private Binding dataMemberBinding;

        public Binding DataMemberBinding
        {
            get
            {
                return dataMemberBinding;
            }

            set
            {
                dataMemberBinding = value;
                if (value is Binding binding && binding.Path != null)
                {
                    SortMemberPath = binding.Path.Path;
                    if (string.IsNullOrEmpty(UniqueName))
                    {
                        UniqueName = binding.Path.Path;
                    }
                }
            }
        }

        /// <summary>
        /// The member the column's filter applies to, when not the bound member.
        /// </summary>
        public string FilterMemberPath { get; set; }

        public Type FilterMemberType { get; set; }

        /// <summary>
        /// The path of the bound member, or null.
        /// </summary>
        public string GetDataMemberName()
        {
            return (DataMemberBinding as Binding)?.Path?.Path;
        }

        public string DataFormatString
        {
            get { return (string)GetValue(DataFormatStringProperty); }
            set { SetValue(DataFormatStringProperty, value); }
        }

        /// <summary>
        /// The bound member's value for the item.
        /// </summary>
        public object GetValueForItem(object item)
        {
            return GetCellValue(item);
        }

        internal override object GetCellValue(object item)
        {
            if (!(DataMemberBinding is Binding binding) || binding.Path == null || item == null)
            {
                return item;
            }

            object current = item;
            foreach (string part in binding.Path.Path.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }

                var property = current.GetType().GetProperty(part);
                current = property?.GetValue(current);
            }

            return current;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.CreateCellElement(cell, dataItem);
            }

            var textBlock = new TextBlock { TextAlignment = TextAlignment };
            BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, WithFormat(DataMemberBinding));
            return textBlock;
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (CellEditTemplate != null || DataMemberBinding == null)
            {
                return base.CreateCellEditElement(cell, dataItem);
            }

            var textBox = new TextBox { TextAlignment = TextAlignment };
            BindingOperations.SetBinding(textBox, TextBox.TextProperty, DataMemberBinding);
            return textBox;
        }

        private BindingBase WithFormat(BindingBase source)
        {
            if (string.IsNullOrEmpty(DataFormatString) || !(source is Binding binding))
            {
                return source;
            }

            return new Binding { Path = binding.Path, Mode = BindingMode.OneWay, StringFormat = DataFormatString, Converter = binding.Converter };
        }
    }

    /// <summary>
    /// Cells show the bound member's own value through the inherited text element.
    /// </summary>
    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>
    /// Shows the bound value (an ImageSource or a path) as an image.
    /// </summary>
    public class GridViewImageColumn : GridViewDataColumn
    {
        public Stretch ImageStretch { get; set; } = Stretch.Uniform;

        public double ImageWidth { get; set; } = double.NaN;

        public double ImageHeight { get; set; } = double.NaN;

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var image = new Image { Stretch = ImageStretch, Width = ImageWidth, Height = ImageHeight };
            if (DataMemberBinding != null)
            {
                BindingOperations.SetBinding(image, Image.SourceProperty, DataMemberBinding);
            }

            return image;
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }
    }

    /// <summary>
    /// Edits the bound value with a combo box of ItemsSource.
    /// </summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        public System.Collections.IEnumerable ItemsSource { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedValueMemberPath { get; set; }

        /// <summary>
        /// Only the editor is a combo box here. Outside edit mode the cell shows the bound value
        /// itself as text, not the DisplayMemberPath of the matching ItemsSource entry as in
        /// Telerik.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var comboBox = new RadComboBox
            {
                ItemsSource = ItemsSource,
                DisplayMemberPath = DisplayMemberPath,
                SelectedValuePath = SelectedValueMemberPath
            };
            if (DataMemberBinding != null)
            {
                BindingOperations.SetBinding(comboBox, Selector.SelectedValueProperty, DataMemberBinding);
            }

            return comboBox;
        }
    }

    /// <summary>
    /// A column whose cells toggle the row details of their row.
    /// </summary>
    public class GridViewToggleRowDetailsColumn : GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // The toggle always starts unchecked, whatever the row's current DetailsVisibility is.
            var toggle = new System.Windows.Controls.Primitives.ToggleButton { Content = "+" };
            toggle.Click += (s, e) =>
            {
                var row = DataGridRow.GetRowContainingElement(toggle);
                if (row != null)
                {
                    row.DetailsVisibility = toggle.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                }
            };
            return toggle;
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }
    }

    /// <summary>
    /// The grid's columns; also found by UniqueName.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName]
        {
            get { return this.FirstOrDefault(c => c.UniqueName == uniqueName); }
        }

        public void AddRange(IEnumerable<GridViewColumn> columns)
        {
            foreach (var column in columns.ToList())
            {
                Add(column);
            }
        }
    }
}
