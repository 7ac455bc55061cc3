/*
 * Code-behind for the placeholder detail dialog that moves keyboard focus to the txtName field
 * once the view has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class PlaceholderDetailView : UserControl
{
    public PlaceholderDetailView()
    {
        InitializeComponent();
        Loaded += PlaceholderDetailView_Loaded;
    }

    private void PlaceholderDetailView_Loaded(object sender, RoutedEventArgs e)
    {
        txtName.Focus();
    }
}
