/*
 * Code-behind for a detail form: keyboard shortcuts on the grid call the view model's Cancel or
 * Ok. When the grid's data context changes, the view registers itself with the view model as its
 * translation target and translates the grid's contents at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerContracts.ViewModels;
using WpfControls.Layout;

namespace CustomerContracts.Views
{
    public partial class FinancingPartnerDetailView : UserControl, ITranslateView
    {
        private FinancingPartnerDetailViewModel viewModel;

        public FinancingPartnerDetailView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            DetailsGrid.KeyDown += DetailsGrid_KeyDown;
        }

        private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                ViewModel.Cancel();
                return;
            }

            // Ctrl+S needs Control alone (exact equality, so Ctrl+Shift+S is ignored); Return
            // triggers Ok whatever modifiers are held.
            if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S) || e.Key == Key.Return)
            {
                ViewModel.Ok();
            }
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // TranslateView is assigned before TranslateNow so the view model has this view to
                // call back on.
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public FinancingPartnerDetailViewModel ViewModel
        {
            // Reads the control's own DataContext; a found view model is kept, while a null result
            // is retried on the next call.
            get { return viewModel ?? (viewModel = DataContext as FinancingPartnerDetailViewModel); }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
