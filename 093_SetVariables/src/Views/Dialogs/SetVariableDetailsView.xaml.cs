/*
 * Routes keyboard shortcuts on the details grid to the view model and lets the view model trigger
 * translation of this view. Both handlers are attached after InitializeComponent so that
 * DetailsGrid exists. When the grid's data context changes, the view registers itself as the view
 * model's TranslateView and translates at once.
 */
using SetVariables.Presentations;
using System.Windows.Input;
using SetVariables.ViewModels.Dialogs;
using WpfControls.Layout;
using Translations.WPF;
using System.Windows;

namespace SetVariables.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SetVariableDetailsView.xaml
    /// </summary>
    public partial class SetVariableDetailsView : System.Windows.Controls.UserControl, ITranslateView
    {
        private SetVariableDetailsViewModel viewModel;
        public SetVariableDetailsViewModel ViewModel
        {
            get
            {
                // DataContext is re-read on every access, so the property follows data-context
                // swaps; the field only holds the last value read.
                viewModel = this.DataContext as SetVariableDetailsViewModel;
                return viewModel;
            }

        }
        public SetVariableDetailsView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            DetailsGrid.KeyDown += DetailsGrid_KeyDown;
        }

        void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed before a details view model is bound are ignored.
            if (ViewModel == null)
                return;

            // Escape cancels. Because && binds tighter than ||, the Ok branch fires for Ctrl+S, or
            // for Return with any modifiers.
            if (e.Key == Key.Escape)
                ViewModel.Cancel();

            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S || e.Key == Key.Return)
                ViewModel.Ok();
        }            

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }
        public void TranslateNow()
        {
            // Translation runs over the details grid only.
            WPFFormTranslations.Translate(this.DetailsGrid);
        }
    }
}
