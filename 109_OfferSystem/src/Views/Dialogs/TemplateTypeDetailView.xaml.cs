/*
 * Code-behind for the template type detail dialog that only loads its XAML.
 */
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class TemplateTypeDetailView : UserControl
{
    public TemplateTypeDetailView()
    {
        InitializeComponent();
    }
}
