/*
 * Lets the company configuration view model drive translation. When the grid's DataContext
 * changes, the view registers itself as the model's TranslateView and asks it to translate;
 * TranslateNow then translates the grid.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerContracts.ViewModels;
using WpfControls.Layout;
using Translations.WPF;

namespace CustomerContracts.Views
{
    public partial class CompanyConfigurationView : UserControl, ITranslateView
    {
       private CompanyConfigurationViewModel viewModel;
        public CompanyConfigurationView()
        {
            InitializeComponent();
            mainGrid.DataContextChanged += MainGrid_DataContextChanged;
        }

        private void MainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Returns early while the DataContext is not a CompanyConfigurationViewModel.
            if (ViewModel == null)
                return;

            ViewModel.TranslateView = this;
            ViewModel.Translate();
        }

        public CompanyConfigurationViewModel ViewModel => viewModel ??= this.DataContext as CompanyConfigurationViewModel;

        public void TranslateNow()
        {
            mainGrid.Translate();
        }
    }
}
