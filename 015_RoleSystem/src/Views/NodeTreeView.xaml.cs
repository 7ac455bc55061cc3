/*
 * Code-behind for a WPF control; construction only loads the markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class NodeTreeView : UserControl
    {
        public NodeTreeView()
        {
            InitializeComponent();
        }
    }
}
