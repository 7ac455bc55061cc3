using System.Windows.Controls;

namespace Mobiles.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ListMobilesView.xaml
    /// </summary>
    public partial class ListMobilesView : UserControl
    {
        /// <summary>
        /// Code-behind only; the view holds no logic of its own.
        /// </summary>
        public ListMobilesView()
        {
            InitializeComponent();
        }
    }
}
