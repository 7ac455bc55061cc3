/*
 * Code-behind for a WPF panel that loads its markup and selects a text box's full contents
 * whenever its keyboard focus changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zalmenix.OCH.View.OperatorInformation
{
    /// <summary>
    /// Interaction logic for OperatorInfoPanel.xaml
    /// </summary>
    public partial class OperatorInfoPanel : UserControl
    {
        public OperatorInfoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any sender that is not a TextBox is skipped without effect.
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
