/*
 * Code-behind for a WPF control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class FunctionDetailView : UserControl
    {
        public FunctionDetailView()
        {
            InitializeComponent();
        }
    }
}
