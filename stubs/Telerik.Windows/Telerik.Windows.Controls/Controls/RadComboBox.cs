// Stand-in for Telerik's WPF controls: the combo box, built on WPF's ComboBox.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public enum TextSearchMode
    {
        StartsWith,
        Contains,
        StartsWithCaseSensitive,
        ContainsCaseSensitive
    }

    public class RadComboBox : ComboBox
    {
        /// <summary>
        /// TextSearchMode, IsFilteringEnabled and the two clear-selection button properties are
        /// only stored here. This stub never searches, filters or shows a clear button by them, as
        /// Telerik's combo box does.
        /// </summary>
        public static readonly DependencyProperty TextSearchModeProperty =
            DependencyProperty.Register("TextSearchMode", typeof(TextSearchMode), typeof(RadComboBox), new PropertyMetadata(TextSearchMode.StartsWith));

        public static readonly DependencyProperty IsFilteringEnabledProperty =
            DependencyProperty.Register("IsFilteringEnabled", typeof(bool), typeof(RadComboBox), new PropertyMetadata(false));

        public static readonly DependencyProperty ClearSelectionButtonVisibilityProperty =
            DependencyProperty.Register("ClearSelectionButtonVisibility", typeof(Visibility), typeof(RadComboBox), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ClearSelectionButtonContentProperty =
            DependencyProperty.Register("ClearSelectionButtonContent", typeof(object), typeof(RadComboBox), new PropertyMetadata(null));

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();

        /// <summary>
        /// The selected items; with single selection, the selected item alone.
        /// </summary>
        public IList SelectedItems
        {
            get { return selectedItems; }
        }

        public TextSearchMode TextSearchMode
        {
            get { return (TextSearchMode)GetValue(TextSearchModeProperty); }
            set { SetValue(TextSearchModeProperty, value); }
        }

        public bool IsFilteringEnabled
        {
            get { return (bool)GetValue(IsFilteringEnabledProperty); }
            set { SetValue(IsFilteringEnabledProperty, value); }
        }

        public Visibility ClearSelectionButtonVisibility
        {
            get { return (Visibility)GetValue(ClearSelectionButtonVisibilityProperty); }
            set { SetValue(ClearSelectionButtonVisibilityProperty, value); }
        }

        public object ClearSelectionButtonContent
        {
            get { return GetValue(ClearSelectionButtonContentProperty); }
            set { SetValue(ClearSelectionButtonContentProperty, value); }
        }

        /// <summary>
        /// The text an item shows: its DisplayMemberPath value, else the item itself.
        /// </summary>
        internal string GetItemText(object item)
        {
            if (item == null || string.IsNullOrEmpty(DisplayMemberPath))
            {
                return item?.ToString();
            }

            var probe = new TextBlock { DataContext = item };
            BindingOperations.SetBinding(probe, TextBlock.TextProperty, new Binding(DisplayMemberPath));
            return probe.Text;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            foreach (var item in e.RemovedItems)
            {
                selectedItems.Remove(item);
            }

            foreach (var item in e.AddedItems)
            {
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }
            }
        }
    }
}
