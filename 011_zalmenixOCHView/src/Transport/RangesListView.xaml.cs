/*
 * Code-behind for a WPF list view that, besides loading its markup, selects a text box's whole
 * contents as soon as that box has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// Interaction logic for RangesListView.xaml
    /// </summary>
    public partial class RangesListView : UserControl
    {
        public RangesListView()
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// Senders that are not TextBox are ignored.
        /// </summary>
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
        
    }
}
