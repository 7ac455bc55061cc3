/*
 * Code-behind for a WPF control that only initializes its XAML-defined components.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class NodeDetailView : UserControl
    {
        public NodeDetailView()
        {
            InitializeComponent();
        }
    }
}
