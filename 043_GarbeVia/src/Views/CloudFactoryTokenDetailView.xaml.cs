/*
 * Code-behind whose constructor only loads the view's XAML and adds no logic.
 */
using System.Windows.Controls;

namespace GarbeVia.Views
{
    public partial class CloudFactoryTokenDetailView : UserControl
    {
        public CloudFactoryTokenDetailView()
        {
            InitializeComponent();
        }
    }
}
