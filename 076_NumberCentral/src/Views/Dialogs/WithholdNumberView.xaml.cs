using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for WithholdNumberView.xaml
    /// </summary>
    public partial class WithholdNumberView : UserControl
    {
        /// <summary>
        /// No code-behind logic; behaviour comes from XAML and its view model.
        /// </summary>
        public WithholdNumberView()
        {
            InitializeComponent();
        }
    }
}
