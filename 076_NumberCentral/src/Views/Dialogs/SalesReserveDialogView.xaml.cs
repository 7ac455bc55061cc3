/*
 * The constructor of this WPF user control only calls InitializeComponent to load the
 * markup-defined content.
 */
using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SalesReserveDialogView.xaml
    /// </summary>
    public partial class SalesReserveDialogView : UserControl
    {
        public SalesReserveDialogView()
        {
            InitializeComponent();
        }
    }
}
