/*
 * Grid column that edits one property of each row of type T through a single DynamicComboBox
 * reused across cells. The property comes from a lambda selector resolved once to a PropertyInfo,
 * and items come either from one shared factory or from a per-row factory. CreateCellEditElement
 * records the row in _item, builds or refreshes the combo and loads the row's current value.
 * Selection changes then write the combo's value back into that row's property and are forwarded
 * through the column's own events.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace WpfControls.Controls
{
    /// <summary>
    /// DataGrid column with editable combobox (click to see dropdown).
    /// </summary>
    public class DynamicComboBoxColumn<T, TValue> : GridViewBoundColumnBase
    {
        /// <summary>
        /// The row currently being edited; the selection handler writes into it, so it must be set
        /// before the combo's value changes.
        /// </summary>
        private T _item;
        private DynamicComboBox _combo;
        private Func<IEnumerable> _comboList = null;
        /// <summary>
        /// Each constructor sets exactly one of these factories; the shared one is called once at
        /// creation, the per-row one on every edit.
        /// </summary>
        private Func<T, IEnumerable> _sourceComboList = null;

        private string _displayMember;
        private string _valueMember;
        private PropertyInfo _targetProperty;
        private bool _allowNull = false;

        /// <summary>
        /// True by default, so filtering is switched on when the combo is first built even if
        /// UseFiter is never called, with the default TextSearchMode.
        /// </summary>
        private bool _useFilter = true;
        private TextSearchMode _textSearchMode;

        #region Constructors

        /// <summary>
        /// Constructor with row-specific items source.
        /// </summary>
        public DynamicComboBoxColumn(Func<T, IEnumerable> comboList, string displayMember, string valueMember, Expression<Func<T, TValue>> propertySelector, bool allowNull = false)
        {
            _allowNull = allowNull;
            _sourceComboList = comboList;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _targetProperty = GetProperty<T, TValue>(propertySelector);
        }

        /// <summary>
        /// Constructor with shared items source.
        /// </summary>
        public DynamicComboBoxColumn(Func<IEnumerable> comboList, string displayMember, string valueMember, Expression<Func<T, TValue>> propertySelector, bool allowNull = false)
        {
            _allowNull = allowNull;
            _comboList = comboList;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _targetProperty = GetProperty<T, TValue>(propertySelector);
        }

        /// <summary>
        /// Constructor without display member (displays whole object as text).
        /// </summary>
        public DynamicComboBoxColumn(Func<T, IEnumerable> comboList, Expression<Func<T, TValue>> propertySelector, bool allowNull = false) : this(comboList, null, null, propertySelector, allowNull)
        {
        }

        /// <summary>
        /// Constructor without display member, shared items.
        /// </summary>
        public DynamicComboBoxColumn(Func<IEnumerable> comboList, Expression<Func<T, TValue>> propertySelector, bool allowNull = false) : this(comboList, null, null, propertySelector, allowNull)
        {
        }

        #endregion

        /// <summary>
        /// Creates and configures the combobox control.
        /// </summary>
        public void InitializeComboBox(T item)
        {
            // The combo is built once and later edits reuse it, so handlers are attached only in
            // this branch.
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

                // Without a display member both paths stay unset, and items are shown and selected
                // as whole objects.
                if (_displayMember != null)
                {
                    _combo.DisplayMemberPath = _displayMember;
                    _combo.SelectedValuePath = _valueMember;
                }

                _combo.SelectionChanged += Combo_SelectionChanged;
                _combo.DropDownClosed += Combo_DropDownClosed;
                _combo.comboBox.DropDownOpened += Combo_DropDownOpened;

                if (_useFilter)
                {
                    _combo.UseFiter(_textSearchMode);
                }
            }
            else
            {
                // Shared items never change after creation. For per-row items the handler is
                // detached while the source is swapped, so selection changes caused by the new
                // list are not written into the row.
                if (_sourceComboList != null)
                {
                    _combo.SelectionChanged -= Combo_SelectionChanged;
                    _combo.ItemsSource = _sourceComboList(item);
                    _combo.SelectionChanged += Combo_SelectionChanged;
                }
            }
        }

        /// <summary>
        /// Enables autocomplete filtering.
        /// </summary>
        public void UseFiter(TextSearchMode textSearchMode)
        {
            _useFilter = true;
            _textSearchMode = textSearchMode;

            if (_combo != null)
            {
                _combo.UseFiter(_textSearchMode);
            }
        }

        /// <summary>
        /// Creates the edit control for this column.
        /// </summary>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            _item = (T)dataItem;

            if (_item != null)
            {
                InitializeComboBox(_item);
                // Runs after the handler is attached; when the value is found in the list, the
                // handler sees the combo equal to the property it was just loaded from, so nothing
                // is written back.
                _combo.SelectedValue = _targetProperty.GetValue(_item);
            }

            return _combo;
        }

        #region Events

        public event SelectionChangedEventHandler SelectionChanged;

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // prevValue is the combo's current selection and newValue the row's stored value.
            // Example: combo 5 and row 3 writes 5; combo null and row 3 writes null; both null
            // returns without raising SelectionChanged.
            object prevValue = _combo.SelectedValue;
            object newValue = _targetProperty.GetValue(_item);

            if (prevValue == null && newValue == null) return;

            if (_item != null && (!(prevValue != null && newValue != null) || !newValue.Equals(prevValue)))
            {
                _targetProperty.SetValue(_item, prevValue);
            }

            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        public event EventHandler DropDownClosed;

        private void Combo_DropDownClosed(object sender, EventArgs e)
        {
            DropDownClosed?.Invoke(sender, e);
        }

        public event EventHandler DropDownOpened;

        private void Combo_DropDownOpened(object sender, EventArgs e)
        {
            DropDownOpened?.Invoke(sender, e);
        }

        /// <summary>
        /// Resolves a selector such as x =&gt; x.Name to the Name PropertyInfo; any other body,
        /// such as a method call, throws InvalidOperationException.
        /// </summary>
        private PropertyInfo GetProperty<TItem, TProp>(Expression<Func<TItem, TProp>> selector)
        {
            System.Linq.Expressions.Expression body = selector;
            if (body is LambdaExpression)
                body = ((LambdaExpression)body).Body;

            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    return (PropertyInfo)((MemberExpression)body).Member;
                default:
                    throw new InvalidOperationException();
            }
        }
        #endregion
    }
}
