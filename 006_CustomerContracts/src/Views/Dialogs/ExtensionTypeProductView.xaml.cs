/*
 * Code-behind for a user control; the constructor only builds the XAML-defined content.
 */
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class ExtensionTypeProductView : UserControl
    {
        public ExtensionTypeProductView()
        {
            InitializeComponent();
        }
    }
}
