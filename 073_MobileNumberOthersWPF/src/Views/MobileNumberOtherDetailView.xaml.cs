/*
 * Code-behind for the detail dialog that adds keyboard shortcuts and hands itself to the view
 * model for translation. When the grid's DataContext changes, the view registers as TranslateView
 * and translates at once. Key presses on the grid map Escape to Cancel, and Ctrl+S or Enter to Ok.
 */
using System.Windows;
using System.Windows.Input;
using MobileNumberOthersWPF.ViewModels;
using Translations.WPF;
using WpfControls.Layout;

namespace MobileNumberOthersWPF.Views
{
    /// <summary>
    /// Interaction logic for MobileNumberOtherDetailView.xaml
    /// </summary>
    public partial class MobileNumberOtherDetailView : ITranslateView
    {
        private MobileNumberOtherDetailViewModel viewModel;

        public MobileNumberOtherDetailView()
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
            }
            else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S) ||
                     e.Key == Key.Return)
            {
                // The modifier check is exact equality, so Ctrl+Shift+S does not call Ok, while
                // Return calls it whatever modifiers are held.
                ViewModel.Ok();
            }
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // We assign translateView so ViewModel can call it
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public MobileNumberOtherDetailViewModel ViewModel
        {
            get
            {
                // The cast result is cached after the first non-null match, so a later DataContext
                // change still returns the first view model.
                if (viewModel == null)
                {
                    viewModel = DataContext as MobileNumberOtherDetailViewModel;
                }

                return viewModel;
            }
        }

        public void TranslateNow()
        {
            DetailsGrid.Translate();
        }
    }
}
