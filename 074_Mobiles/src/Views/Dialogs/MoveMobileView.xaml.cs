/*
 * Dialog view that translates its main grid on load and again whenever the grid's data context
 * changes to a MoveMobileViewModel. On that change it hands itself to the view model as its
 * ITranslateView, so the view model can request translation later.
 */
using System.Windows;
using System.Windows.Controls;
using Mobiles.ViewModels.Dialogs;
using WpfControls.Layout;

namespace Mobiles.Views.Dialogs;

public partial class MoveMobileView : UserControl, ITranslateView
{
    public MoveMobileView()
    {
        InitializeComponent();
        mainGrid.DataContextChanged += MainGrid_DataContextChanged;
        Loaded += MoveMobileView_Loaded;
    }

    void MoveMobileView_Loaded(object sender, RoutedEventArgs e)
    {
        this.TranslateNow();
    }

    private void MainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Reads the control's own DataContext rather than e.NewValue; other context types are
        // ignored.
        if (DataContext is MoveMobileViewModel viewModel)
        {
            viewModel.TranslateView = this;
            viewModel.TranslateNow();
        }
    }

    /// <summary>
    /// Called both from Loaded and through the view model.
    /// </summary>
    public void TranslateNow()
    {
        Translations.WPF.WPFFormTranslations.Translate(mainGrid);
    }
}
