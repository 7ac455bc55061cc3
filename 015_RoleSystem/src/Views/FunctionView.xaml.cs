/*
 * Code-behind whose constructor only builds the control from its XAML.
 */
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class FunctionView : UserControl
    {
        public FunctionView()
        {
            InitializeComponent();
        }
    }
}
