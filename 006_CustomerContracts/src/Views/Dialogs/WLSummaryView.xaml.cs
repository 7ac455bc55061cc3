/*
 * Code-behind for a user control whose sole work is loading its XAML.
 */
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class WLSummaryView : UserControl
    {
        public WLSummaryView()
        {
            InitializeComponent();
        }
    }
}
