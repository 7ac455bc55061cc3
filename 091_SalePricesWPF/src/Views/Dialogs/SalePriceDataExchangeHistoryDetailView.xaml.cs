/*
 * Code-behind for the data exchange history detail dialog; the constructor only builds the content
 * defined in XAML.
 */
using System.Windows.Controls;

namespace SalePricesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SalePriceDataExchangeHistoryDetailView.xaml
    /// </summary>
    public partial class SalePriceDataExchangeHistoryDetailView : UserControl
    {
        public SalePriceDataExchangeHistoryDetailView()
        {
            InitializeComponent();
        }
    }
}
