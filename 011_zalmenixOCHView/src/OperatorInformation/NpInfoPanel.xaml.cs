/*
 * Code-behind for a WPF panel that loads its markup and, on a keyboard focus change, selects
 * everything in the sending text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zalmenix.OCH.View.OperatorInformation
{
    /// <summary>
    /// Interaction logic for NpInfoPanel.xaml
    /// </summary>
    public partial class NpInfoPanel : UserControl
    {
        public NpInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only a TextBox sender has its text selected; any other sender is left untouched.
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
