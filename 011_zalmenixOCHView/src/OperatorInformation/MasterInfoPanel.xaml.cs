/*
 * Code-behind for a WPF panel whose only logic, besides loading its markup, selects all of a text
 * box's contents on a keyboard focus change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zalmenix.OCH.View.OperatorInformation
{
    /// <summary>
    /// Interaction logic for MasterInfoPanel.xaml
    /// </summary>
    public partial class MasterInfoPanel : UserControl
    {
        public MasterInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles keyboard focus change events; senders that are not TextBox are ignored.
        /// </summary>
        private void SelectAll(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
    }
}
