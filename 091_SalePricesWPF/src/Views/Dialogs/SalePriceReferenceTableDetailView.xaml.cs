/*
 * Code-behind for the reference table detail dialog; the constructor only builds the content
 * defined in XAML.
 */
using System.Windows.Controls;

namespace SalePricesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SalePriceReferenceTableDetailView.xaml
    /// </summary>
    public partial class SalePriceReferenceTableDetailView : UserControl
    {
        public SalePriceReferenceTableDetailView()
        {
            InitializeComponent();
        }
    }
}
