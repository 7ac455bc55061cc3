/*
 * Code-behind for the phone-book detail form. Once the details grid has a data context, the form
 * sets itself as the view model's translation target and translates the grid, with focus starting
 * on the Name field.
 */
using SpeedDialsWPF.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Layout;
using Translations.WPF;

namespace SpeedDialsWPF.Views
{
    /// <summary>
    /// Interaction logic for SpeedDialPhoneBookDetailView
    /// </summary>
    public partial class SpeedDialPhoneBookDetailView : UserControl, ITranslateView
    {
        private SpeedDialPhoneBookDetailViewModel viewModel;

        public SpeedDialPhoneBookDetailView()
        {
            InitializeComponent();
            // Translation waits for this event because the view model only arrives through the
            // data context.
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;

            // Set focus on first input
            Name.Focus();
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                // Runs again on every data context change while the cached view model is non-null.
                ViewModel.TranslateNow();
            }
        }

        public SpeedDialPhoneBookDetailViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // A data context of another type leaves this null, and the handler above then
                    // skips translation.
                    viewModel = DataContext as SpeedDialPhoneBookDetailViewModel;
                }
                return viewModel;
            }
        }

        public void TranslateNow()
        {
            WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
