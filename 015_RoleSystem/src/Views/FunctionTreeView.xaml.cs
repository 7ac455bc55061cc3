/*
 * Code-behind for a WPF control whose constructor does nothing beyond loading its XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class FunctionTreeView : UserControl
    {

        public FunctionTreeView()
        {
            InitializeComponent();         
        }
    }
}
