/*
 * Code-behind for a UserControl that only loads its XAML-defined layout, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityClientSecretFunctionDetailsView.xaml
    /// </summary>
    public partial class IdentityClientSecretFunctionDetailsView : UserControl
    {
        public IdentityClientSecretFunctionDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
