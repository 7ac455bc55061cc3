/*
 * Loads its XAML-defined content and adds no code-behind logic of its own, so its behaviour comes
 * from the markup and its bindings.
 */
using DDI.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace DDI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for MoveDDIDialogView.xaml
    /// </summary>
    public partial class MoveDDIDialogView : System.Windows.Controls.UserControl
    {
        public MoveDDIDialogView()
        {
            InitializeComponent();
        }
    }
}
