/*
 * Code-behind for a dialog detail view. Whenever the details grid's data context changes, it
 * registers itself with its SoftwareListDetailViewModel as the view to translate and runs the
 * translation over that grid at once.
 */
using ReleaseNotesWPF.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Layout;

namespace ReleaseNotesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SoftwareListDetailView.xaml
    /// </summary>
    public partial class SoftwareListDetailView : UserControl, ITranslateView
    {
        private SoftwareListDetailViewModel? viewModel;
        public SoftwareListDetailView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        }

        /// <summary>
        /// The cast result is cached after the first success, so a later DataContext change keeps
        /// the first view model.
        /// </summary>
        public SoftwareListDetailViewModel? ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as SoftwareListDetailViewModel;
                }

                return viewModel;
            }
        }

        private void DetailsGrid_DataContextChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing happens while the DataContext is not a SoftwareListDetailViewModel.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
