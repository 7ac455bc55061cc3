using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Translations;

namespace WpfControls.Controls
{
    /// <summary>
    /// A flexible combobox control with optional null value and filtering support.
    /// </summary>
    public partial class DynamicComboBox : UserControl
    {
        /// <summary>
        /// The inner RadComboBox events are forwarded unchanged, so subscribers receive the inner
        /// combo as sender, not this control.
        /// </summary>
        public DynamicComboBox()
        {
            InitializeComponent();
            comboBox.SelectionChanged += ComboBox_SelectionChanged;
            comboBox.DropDownClosed += ComboBox_DropDownClosed;
        }

        /// <summary>
        /// Constructor that allows setting nullable option.
        /// </summary>
        public DynamicComboBox(bool allowNull) : this()
        {
            // With allowNull, the clear button lets the user pick no value. Its caption comes from
            // the translation key as written.
            if (allowNull)
            {
                comboBox.ClearSelectionButtonVisibility = Visibility.Visible;
                comboBox.ClearSelectionButtonContent = Translation.GetTranslation("Ingen");
            }
        }

        #region Events

        /// <summary>
        /// Event raised when selection changes.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(sender, e);
        }

        /// <summary>
        /// Event raised when drop-down closes.
        /// </summary>
        public event EventHandler DropDownClosed;

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (DropDownClosed != null)
                DropDownClosed(sender, e);
        }

        /// <summary>
        /// Opens drop-down when user starts typing.
        /// </summary>
        public void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key except Return, Tab and Escape opens the list. Those three stay free to
            // commit, move focus or cancel without popping it open.
            var combo = sender as RadComboBox;
            if (combo != null && !combo.IsDropDownOpen && e.Key != Key.Return
                && e.Key != Key.Tab && e.Key != Key.Escape)
            {
                combo.IsDropDownOpen = true;
            }
        }

        #endregion

        /// <summary>
        /// Enables filtering/autocomplete functionality.
        /// </summary>
        public void UseFiter(TextSearchMode textSearchMode)
        {
            // Editing, filtering and StaysOpenOnEdit go together: typed text filters the list and
            // the list stays open while typing. Each call adds another KeyDown handler, and
            // opening an already open list has no further effect.
            comboBox.IsEditable = true;
            comboBox.TextSearchMode = textSearchMode;
            comboBox.IsFilteringEnabled = true;
            comboBox.StaysOpenOnEdit = true;
            comboBox.KeyDown += Combo_KeyDown;
        }

        #region Properties

        /// <summary>
        /// Collection of items to display.
        /// </summary>
        public IEnumerable ItemsSource
        {
            // These properties pass straight through to the inner combo, so they can be set before
            // or after UseFiter.
            get { return comboBox.ItemsSource; }
            set { comboBox.ItemsSource = value; }
        }

        /// <summary>
        /// Property name to display as text.
        /// </summary>
        public string DisplayMemberPath
        {
            get { return comboBox.DisplayMemberPath; }
            set { comboBox.DisplayMemberPath = value; }
        }

        /// <summary>
        /// Property name to use as value.
        /// </summary>
        public string SelectedValuePath
        {
            get { return comboBox.SelectedValuePath; }
            set { comboBox.SelectedValuePath = value; }
        }

        /// <summary>
        /// Currently selected value.
        /// </summary>
        public object SelectedValue
        {
            get { return comboBox.SelectedValue; }
            set { comboBox.SelectedValue = value; }
        }

        #endregion
    }
}
