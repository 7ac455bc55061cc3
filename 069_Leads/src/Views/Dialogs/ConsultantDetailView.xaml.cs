/*
 * Translates the details grid once a view model arrives. The grid's DataContextChanged handler
 * gives this view to the ConsultantDetailViewModel as its TranslateView and triggers its
 * translation. TranslateNow runs the form translator over DetailsGrid.
 */
using Leads.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Layout;

namespace Leads.Views.Dialogs;

/// <summary>
/// Interaction logic for ConsultantDetailView.xaml
/// </summary>
public partial class ConsultantDetailView : UserControl, ITranslateView
{
    private ConsultantDetailViewModel? viewModel;
    public ConsultantDetailView()
    {
        InitializeComponent();
        DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        nameTextBox.Focus();
    }

    private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (ViewModel != null)
        {
            ViewModel.TranslateView = this;
            ViewModel.TranslateNow();
        }
    }

    public ConsultantDetailViewModel? ViewModel
    {
        get
        {
            if (viewModel is null)
            {
                // The cast runs on first use and is cached, so the first non-null view model is
                // kept even if DataContext changes later.
                viewModel = DataContext as ConsultantDetailViewModel;
            }

            return viewModel;
        }
    }

    public void TranslateNow()
    {
        Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
    }
}
