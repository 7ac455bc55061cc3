/*
 * Code-behind for the config value details form, which translates its grid's texts through the
 * view model. When the grid's data context changes and a WLWebsiteConfigValueDetailsViewModel is
 * available, the view registers itself with the view model and asks for translation at once.
 */
using System.Windows;
using System.Windows.Controls;
using WhitelabelsWPF.ViewModels;
using WpfControls.Layout;

namespace WhitelabelsWPF.Views
{
    /// <summary>
    /// Interaction logic for WLWebsiteConfigValueDetailsView.xaml
    /// </summary>
    public partial class WLWebsiteConfigValueDetailsView : UserControl, ITranslateView
    {
        private WLWebsiteConfigValueDetailsViewModel viewModel;

        public WLWebsiteConfigValueDetailsView()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent because DetailsGrid only exists
            // once the XAML has loaded.
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        /// <summary>
        /// Once a view model is found, it is cached, so later DataContext changes do not replace
        /// it; a null cast is retried on the next read.
        /// </summary>
        public WLWebsiteConfigValueDetailsViewModel ViewModel => viewModel ?? (viewModel = DataContext as WLWebsiteConfigValueDetailsViewModel);

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
        }
    }
}
