/*
 * Code-behind for the schedule detail dialog: it maps keys to the view model's Ok and Cancel, and
 * when its data context arrives it registers itself as the view model's translator and translates
 * the grid at once.
 */
using MobileCIDPlanner.ViewModels;
using WpfControls.Layout;
using System.Windows;
using System.Windows.Input;

namespace MobileCIDPlanner.Views
{
    /// <summary>
    /// Interaction logic for MobileScheduleDetailView.xaml
    /// </summary>
    public partial class MobileScheduleDetailView : ITranslateView
    {
        private MobileScheduleDetailViewModel viewModel;
        public MobileScheduleDetailView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            DetailsGrid.KeyDown += DetailsGrid_KeyDown;
            Title.Focus();
        }

        private void DetailsGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (e.Key == System.Windows.Input.Key.Escape)
            {
                ViewModel.Cancel();
            }
            else if ((e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Control && e.Key == System.Windows.Input.Key.S)
                || (e.Key == System.Windows.Input.Key.Return))
            {
                // Ctrl+S counts only with Control alone held, since Modifiers must equal Control
                // exactly; Return triggers Ok whatever modifiers are down.
                ViewModel.Ok();
            }
        }

        private void DetailsGrid_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Must precede TranslateNow, which calls through TranslateView.
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public MobileScheduleDetailViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // The first successful cast is cached, so a later DataContext change is not
                    // picked up; a failed cast is retried on the next read.
                    viewModel = this.DataContext as MobileScheduleDetailViewModel;
                }
                return viewModel;
            }
        }
        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
