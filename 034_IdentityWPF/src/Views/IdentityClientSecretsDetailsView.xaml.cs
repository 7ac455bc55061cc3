/*
 * Code-behind for the client secret details UserControl, which only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityClientSecretsDetailsView.xaml
    /// </summary>
    public partial class IdentityClientSecretsDetailsView : UserControl
    {
        public IdentityClientSecretsDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
