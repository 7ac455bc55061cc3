/*
 * Code-behind for a user control whose constructor just loads its XAML layout.
 */
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class EconomicServiceCodeView : UserControl
    {
        public EconomicServiceCodeView()
        {
            InitializeComponent();
        }
    }
}
