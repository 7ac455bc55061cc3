/*
 * Code-behind that only loads the view's XAML-defined layout.
 */
using System.Windows.Controls;

namespace VelroRa.Views
{
    public partial class WhitelabelResellerDetailView : UserControl
    {
        public WhitelabelResellerDetailView()
        {
            InitializeComponent();
        }
    }
}
