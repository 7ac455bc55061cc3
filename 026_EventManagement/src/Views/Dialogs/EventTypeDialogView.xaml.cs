/*
 * Code-behind for the event-type dialog that links keyboard shortcuts and translation to
 * EventTypeDialogViewModel. When DetailsGrid's data context changes, the view registers itself as
 * the model's translation target and translates at once. Escape cancels the dialog, while Ctrl+S
 * or Enter confirms it.
 */
using EventManagement.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.Layout;

namespace EventManagement.Views.Dialogs
{
    public partial class EventTypeDialogView : UserControl, ITranslateView
    {
        private EventTypeDialogViewModel viewModel;

        public EventTypeDialogViewModel ViewModel
        {
            // The model is cached after the first successful cast, so later DataContext changes do
            // not replace it.
            get { return viewModel ?? (viewModel = DataContext as EventTypeDialogViewModel); }
        }

        public EventTypeDialogView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            DetailsGrid.KeyDown += DetailsGrid_KeyDown;
        }

        private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are ignored until the DataContext is an EventTypeDialogViewModel.
            if (ViewModel == null) return;

            if (e.Key == Key.Escape)
            {
                ViewModel.Cancel();
            }
            else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S)
                     || e.Key == Key.Return)
            {
                // The modifiers must equal Control exactly, so Ctrl+Shift+S does not confirm,
                // while Return confirms with any modifiers held.
                ViewModel.Ok();
            }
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
            Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
