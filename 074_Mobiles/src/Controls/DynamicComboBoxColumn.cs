/*
 * Telerik grid column that edits one property of a row of type T through a single shared
 * DynamicComboBox. The first edit builds the combo with its item list, paths and null option;
 * later edits reuse it and refresh the items only when they depend on the row. Each edit stores
 * the row in _item and preselects its current property value. A selection change writes the chosen
 * value back to that row by reflection and re-raises the event. Display cells highlight matching
 * text.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Telerik.Windows.Controls.GridView;

namespace Mobiles.Controls
{
    public class DynamicComboBoxColumn<T, TValue> : Telerik.Windows.Controls.GridViewBoundColumnBase
    {
        /// <summary>
        /// The row most recently put into edit; selection changes write to this row.
        /// </summary>
        private T _item;
        /// <summary>
        /// Which constructor is used decides which of these is set: a fixed list, or a list
        /// computed from the row.
        /// </summary>
        private Func<IEnumerable> _comboList = null;
        private Func<T, IEnumerable> _sourceComboList = null;
        private DynamicComboBox _combo;
        private bool _allowNull = false;
        private string _displayMember;
        private string _valueMember;
        private PropertyInfo _targetProperty;

        public DynamicComboBoxColumn(Func<T, IEnumerable> comboList, string displayMember, string valueMember, Expression<Func<T, TValue>> propertySelector, bool allowNull = false)
        {
            _allowNull = allowNull;
            _sourceComboList = comboList;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _targetProperty = GetProperty(propertySelector);
        }
        public DynamicComboBoxColumn(Func<IEnumerable> comboList, string displayMember, string valueMember, Expression<Func<T, TValue>> propertySelector, bool allowNull = false)
        {
            _allowNull = allowNull;
            _comboList = comboList;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _targetProperty = GetProperty(propertySelector);
        }
        public DynamicComboBoxColumn(Func<T, IEnumerable> comboList, Expression<Func<T, TValue>> propertySelector, bool allowNull = false) : this(comboList, null, null, propertySelector, allowNull)
        {
        }
        public DynamicComboBoxColumn(Func<IEnumerable> comboList, Expression<Func<T, TValue>> propertySelector, bool allowNull = false) : this(comboList, null, null, propertySelector, allowNull)
        {

        }
        /// <summary>
        /// A fixed list takes precedence over a per-row list. allowNull and the display and value
        /// paths are applied only when the combo is first made.
        /// </summary>
        public void InitializeComboBox(T item)
        {
            if (_combo == null)
            {
                _combo = new DynamicComboBox(_allowNull);
                if (_comboList != null)
                {
                    _combo.ItemsSource = _comboList();
                }
                else if (_sourceComboList != null)
                {
                    _combo.ItemsSource = _sourceComboList(item);
                }
                // Paths are set only when a display member is given; the two shorter constructors
                // pass null and leave the combo's defaults.
                if (_displayMember != null)
                {
                    _combo.DisplayMemberPath = _displayMember;
                    _combo.SelectedValuePath = _valueMember;
                }
                _combo.SelectionChanged += Combo_SelectionChanged;
                _combo.DropDownClosed += Combo_DropDownClosed;
            }
            else if (_sourceComboList != null)
            {
                // Detaching the handler around the swap keeps a selection change caused by the new
                // items from being written into the current row.
                _combo.SelectionChanged -= Combo_SelectionChanged;
                _combo.ItemsSource = _sourceComboList(item);
                _combo.SelectionChanged += Combo_SelectionChanged;
            }
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            // One combo instance serves every cell of this column; _item is set first so that the
            // write-back targets this row.
            _item = (T)dataItem;
            if (_item != null)
            {
                InitializeComboBox(_item);
                _combo.SelectedValue = _targetProperty.GetValue(_item);
            }
            return _combo;
        }

        public event SelectionChangedEventHandler SelectionChanged;

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object value = _combo.SelectedValue;
            object val = _targetProperty.GetValue(_item);
            if (value == null && val == null) { return; } //Do not fire event if no changes
            // Writes only when exactly one side is null or the values differ by Equals. For
            // example, current 3 and selected 3 leave the row alone, but SelectionChanged is still
            // raised below.
            if (_item != null && (value == null || val == null || !val.Equals(value)))
            {
                _targetProperty.SetValue(_item, value);
            }
            SelectionChanged?.Invoke(sender, e);
        }

        public event EventHandler DropDownClosed;

        private void Combo_DropDownClosed(object sender, EventArgs e)
        {
            DropDownClosed?.Invoke(sender, e);
        }

        /// <summary>
        /// Accepts only a selector whose body is a member access, such as x =&gt; x.Id; any other
        /// body throws InvalidOperationException, and a field member fails the cast. For example,
        /// an int property with TValue object produces a Convert body and throws.
        /// </summary>
        private PropertyInfo GetProperty<TItem, TProp>(Expression<Func<TItem, TProp>> selector)
        {
            System.Linq.Expressions.Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    return (PropertyInfo)((MemberExpression)body).Member;
                default:
                    throw new InvalidOperationException();
            }
        }
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellElement(cell, dataItem);
            if (element is HighlightTextBlock highlight)
            {
                highlight.DataContext = dataItem;
                highlight.Text = highlight.GetValue(TextBlock.TextProperty).ToString();
                highlight.HighlightBrush = Brushes.DarkGreen;
                if (!string.IsNullOrWhiteSpace(highlight.HighlightText) && highlight.Text.Contains(highlight.HighlightText))
                {
                    highlight.FontWeight = FontWeights.ExtraBold;
                }
                else
                {
                    highlight.FontWeight = FontWeights.Normal;
                }
            }

            return element;
        }
    }
}
