/*
 * Code-behind for the Whitelabel configuration view; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Leads.Views
{
    /// <summary>
    /// Interaction logic for WhitelabelConfigurationView.xaml
    /// </summary>
    public partial class WhitelabelConfigurationView : UserControl
    {
        public WhitelabelConfigurationView()
        {
            InitializeComponent();
        }
    }
}
