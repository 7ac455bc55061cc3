/*
 * Code-behind whose constructor only loads the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;

namespace BulkMailing.Views
{
    public partial class VariablesView : UserControl
    {
        public VariablesView()
        {
            InitializeComponent();
        }
    }
}
