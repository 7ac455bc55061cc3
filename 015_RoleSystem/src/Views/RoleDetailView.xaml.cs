/*
 * Code-behind for a WPF control; its constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class RoleDetailView : UserControl
    {
        public RoleDetailView()
        {
            InitializeComponent();
        }
    }
}
