/*
 * Code-behind that only loads this control's XAML layout; its fields and behavior come from markup
 * and bindings.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CustomPlaceholderDetailView.xaml
    /// </summary>
    public partial class CustomPlaceholderDetailView : UserControl
    {
        public CustomPlaceholderDetailView()
        {
            InitializeComponent();
        }
    }
}
