/*
 * Code-behind that only loads this view's XAML layout; everything it shows and edits comes from
 * markup and bindings.
 */
using System.Windows.Controls;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for WhitelabelContractConfigurationDetailView.xaml
    /// </summary>
    public partial class WhitelabelContractConfigurationDetailView : UserControl
    {
        public WhitelabelContractConfigurationDetailView()
        {
            InitializeComponent();
        }
    }
}
