using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ReleaseNumberView.xaml
    /// </summary>
    public partial class ReleaseNumberView : UserControl
    {
        /// <summary>
        /// No code-behind logic; behaviour comes from XAML and its view model.
        /// </summary>
        public ReleaseNumberView()
        {
            InitializeComponent();
        }
    }
}
