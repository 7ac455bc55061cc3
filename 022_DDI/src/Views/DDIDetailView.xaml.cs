/*
 * Code-behind for a detail form that wires itself to its view model once a data context arrives.
 * It registers as the view model's translator, runs a translation at once, and turns key presses
 * on the details grid into the view model's Cancel and Ok actions.
 */
using DDI.ViewModels;
using System.Windows;
using System.Windows.Input;
using WpfControls.Layout;

namespace DDI.Views
{
    /// <summary>
    /// Interaction logic for DDIDetailView.xaml
    /// </summary>
    public partial class DDIDetailView : System.Windows.Controls.UserControl, ITranslateView
    {
        private DDIDetailViewModel viewModel;

        public DDIDetailView()
        {
            InitializeComponent();

            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            DetailsGrid.KeyDown += DetailsGrid_KeyDown;
        }

        private void DetailsGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                ViewModel.Cancel();
            }
            else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S) || e.Key == Key.Return)
            {
                // Ctrl+S counts only when Control is the sole modifier, so Ctrl+Shift+S is
                // ignored, while Return triggers Ok with any modifiers.
                ViewModel.Ok();
            }
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();

                // The field is non-null here because the ViewModel getter above has just filled
                // it.
                ShowHiddenNumber.IsEnabled = viewModel.CompanyAnonymousInboundCalls;
            }
        }

        public DDIDetailViewModel ViewModel
        {
            // Caches the first DataContext that casts to DDIDetailViewModel, so a later change of
            // DataContext does not replace an instance already cached.
            get
            {
                if (viewModel == null)
                    viewModel = this.DataContext as DDIDetailViewModel;

                return viewModel;
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.DetailsGrid);
        }
    }
}
