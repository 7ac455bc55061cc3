using System.Windows.Controls;

namespace Mobiles.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ErrorsDialogView.xaml
    /// </summary>
    public partial class ErrorsDialogView : UserControl
    {
        /// <summary>
        /// Code-behind only; the view holds no logic of its own.
        /// </summary>
        public ErrorsDialogView()
        {
            InitializeComponent();
        }
    }
}
