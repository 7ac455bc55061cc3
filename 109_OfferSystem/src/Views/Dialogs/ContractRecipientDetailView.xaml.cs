/*
 * Code-behind that only loads the control's XAML layout; display and editing come from markup and
 * bindings.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ContractRecipientDetailView.xaml
    /// </summary>
    public partial class ContractRecipientDetailView : UserControl
    {
        public ContractRecipientDetailView()
        {
            InitializeComponent();
        }
    }
}
