using System.Windows.Controls;

namespace SalePricesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SalePriceDetailView.xaml
    /// </summary>
    public partial class SalePriceDetailView : UserControl
    {
        /// <summary>
        /// Markup only; no logic in code-behind.
        /// </summary>
        public SalePriceDetailView()
        {
            InitializeComponent();
        }
    }
}
