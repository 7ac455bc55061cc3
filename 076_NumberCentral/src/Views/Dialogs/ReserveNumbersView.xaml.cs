using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ReserveNumbersView.xaml
    /// </summary>
    public partial class ReserveNumbersView : UserControl
    {
        /// <summary>
        /// No code-behind logic; behaviour comes from XAML and its view model.
        /// </summary>
        public ReserveNumbersView()
        {
            InitializeComponent();
        }
    }
}
