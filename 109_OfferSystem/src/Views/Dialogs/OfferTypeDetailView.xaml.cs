/*
 * Code-behind for the offer type detail dialog that only loads its XAML.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class OfferTypeDetailView : UserControl
{
    public OfferTypeDetailView()
    {
        InitializeComponent();
    }
}
