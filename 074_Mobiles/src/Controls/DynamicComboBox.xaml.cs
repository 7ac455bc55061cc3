/*
 * User control that wraps an inner combo box from its XAML and exposes a small pass-through
 * surface. Its SelectionChanged and DropDownClosed events re-raise the inner combo's events with
 * the inner combo as sender. Its four properties read and write the inner combo directly.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;

namespace Mobiles.Controls
{
    public partial class DynamicComboBox : UserControl
    {
        public event SelectionChangedEventHandler SelectionChanged;

        public DynamicComboBox()
        {
            InitializeComponent();
            comboBox.SelectionChanged += ComboBox_SelectionChanged;
            comboBox.DropDownClosed += ComboBox_DropDownClosed;
        }

        /// <summary>
        /// With allowNull the inner combo shows its clear-selection button with a fixed label, so
        /// the user can clear the selection.
        /// </summary>
        public DynamicComboBox(bool allowNull) : this()
        {
            if (allowNull)
            {
                comboBox.ClearSelectionButtonVisibility = Visibility.Visible;
                comboBox.ClearSelectionButtonContent = "Ingen";
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(sender, e);
        }

        public event EventHandler DropDownClosed;

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            DropDownClosed?.Invoke(sender, e);
        }

        //Interface
        public IEnumerable ItemsSource { get => comboBox.ItemsSource; set => comboBox.ItemsSource = value; }
        public string DisplayMemberPath { get => comboBox.DisplayMemberPath; set => comboBox.DisplayMemberPath = value; }
        public string SelectedValuePath { get => comboBox.SelectedValuePath; set => comboBox.SelectedValuePath = value; }
        public object SelectedValue { get => comboBox.SelectedValue; set => comboBox.SelectedValue = value; }
    }
}
