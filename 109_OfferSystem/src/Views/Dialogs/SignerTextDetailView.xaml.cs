/*
 * Code-behind for the signer text detail dialog that only loads its XAML.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class SignerTextDetailView : UserControl
{
    public SignerTextDetailView()
    {
        InitializeComponent();
    }
}
