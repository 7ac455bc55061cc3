/*
 * Code-behind for the automation detail list. When DetailsGrid's data context changes, the control
 * registers itself as the view model's translate view and then asks the view model to translate.
 * TranslateNow runs the form translations over DetailsGrid only.
 */
using PhoneActionAutomations.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;

namespace PhoneActionAutomations.Views
{
    /// <summary>
    /// Interaction logic for PhoneAutomationDetailListView.xaml
    /// </summary>
    public partial class PhoneAutomationDetailListView : UserControl, ITranslateView
    {
        private PhoneAutomationDetailListViewModel viewModel;
        public PhoneAutomationDetailListView()
        {
            InitializeComponent();
            // The handler is hooked on DetailsGrid, not on the control, so translation runs
            // whenever the grid's data context changes.
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ViewModel is resolved from the control's own DataContext; if that is not a
            // PhoneAutomationDetailListViewModel, nothing is registered or translated.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        /// <summary>
        /// Caches the first successful cast; later DataContext changes do not replace it.
        /// </summary>
        public PhoneAutomationDetailListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as PhoneAutomationDetailListViewModel;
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
