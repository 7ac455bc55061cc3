/*
 * Code-behind for the void offer contract dialog that only loads its XAML.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class VoidOfferContractView : UserControl
{
    public VoidOfferContractView()
    {
        InitializeComponent();
    }

}
