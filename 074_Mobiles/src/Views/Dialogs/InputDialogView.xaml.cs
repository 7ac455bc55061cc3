using System.Windows.Controls;

namespace Mobiles.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for InputDialogView.xaml
    /// </summary>
    public partial class InputDialogView : UserControl
    {
        /// <summary>
        /// Code-behind only; the view holds no logic of its own.
        /// </summary>
        public InputDialogView()
        {
            InitializeComponent();
        }
    }
}
