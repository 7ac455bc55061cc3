using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for OfferStatusDetailView.xaml
    /// </summary>
    public partial class OfferStatusDetailView : UserControl
    {
        /// <summary>
        /// Layout only; content is supplied by bindings.
        /// </summary>
        public OfferStatusDetailView()
        {
            InitializeComponent();
        }
    }
}
