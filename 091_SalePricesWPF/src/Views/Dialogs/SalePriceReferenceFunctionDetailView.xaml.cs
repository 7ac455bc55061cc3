/*
 * Code-behind for the reference function detail dialog; the constructor only builds the content
 * defined in XAML.
 */
using System.Windows.Controls;

namespace SalePricesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SalePriceReferenceFunctionDetailView.xaml
    /// </summary>
    public partial class SalePriceReferenceFunctionDetailView : UserControl
    {
        public SalePriceReferenceFunctionDetailView()
        {
            InitializeComponent();
        }
    }
}
