/*
 * Code-behind for the template type sort dialog that turns on drag reordering for rows in listGrid
 * and, when a drag ends, calls SetTemplateTypeSort on the view model set as DataContext.
 */
using OfferSystem.Behaviors;
using OfferSystem.ViewModels.Dialogs;
using System.Windows.Controls;

namespace OfferSystem.Views.Dialogs;

public partial class TemplateTypeSortView : UserControl
{
    public TemplateTypeSortViewModel? ViewModel => DataContext as TemplateTypeSortViewModel;

    public TemplateTypeSortView()
    {
        InitializeComponent();
        RowReorderBehavior.SetIsEnabled(listGrid, true);
        RowReorderBehavior.SubscribeDragEnded(listGrid, DragEnded);
    }

    public void DragEnded()
    {
        ViewModel.SetTemplateTypeSort();
    }
}
