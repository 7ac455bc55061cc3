/*
 * Code-behind that only loads the XAML layout for the dialog that copies website config values.
 */
using System.Windows.Controls;

namespace WhitelabelsWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CopyWLWebsiteConfigValuesView.xaml
    /// </summary>
    public partial class CopyWLWebsiteConfigValuesView : UserControl
    {
        public CopyWLWebsiteConfigValuesView()
        {
            InitializeComponent();
        }
    }
}
