/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class CreateOvedraftInvoiceView : UserControl
    {
        public CreateOvedraftInvoiceView()
        {
            InitializeComponent();
        }
    }
}
