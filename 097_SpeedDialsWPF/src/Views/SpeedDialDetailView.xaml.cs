/*
 * Code-behind for the speed-dial detail form. When the details grid gets a data context, the form
 * registers itself with the view model as its translation target and translates the grid's text
 * straight away.
 */
using SpeedDialsWPF.ViewModels;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Layout;
using Translations.WPF;

namespace SpeedDialsWPF.Views
{
    /// <summary>
    /// Interaction logic for SpeedDialDetailView
    /// </summary>
    public partial class SpeedDialDetailView : UserControl, ITranslateView
    {
        private SpeedDialDetailViewModel viewModel;

        public SpeedDialDetailView()
        {
            InitializeComponent();
            // Translation cannot run until the view model arrives through the data context, so it
            // waits for this event.
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;

            // Set focus on first input
            Extension.Focus();
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing happens when the data context is not a SpeedDialDetailViewModel.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public SpeedDialDetailViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // The cast result is cached once it is non-null, so a later data context
                    // change does not replace it.
                    viewModel = DataContext as SpeedDialDetailViewModel;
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
