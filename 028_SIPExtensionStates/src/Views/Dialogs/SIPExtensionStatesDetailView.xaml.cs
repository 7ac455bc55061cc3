/*
 * Code-behind for the detail dialog's form. Whenever the details grid gets a new DataContext, it
 * registers itself with the detail view model as the view to translate and translates the grid at
 * once.
 */
using System.Windows;
using SIPExtensionStates.ViewModels.Dialogs;
using WpfControls.Layout;

namespace SIPExtensionStates.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SIPExtensionStatesDetailView.xaml
    /// </summary>
    public partial class SIPExtensionStatesDetailView : System.Windows.Controls.UserControl, ITranslateView
    {
        private SIPExtensionStatesDetailViewModel viewModel;

        public SIPExtensionStatesDetailView()
        {
            InitializeComponent();
            this.DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            // Puts keyboard focus in the description box as the view is built.
            this.DescriptionTextBox.Focus();
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Bind in the case of a change on DataContext
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public SIPExtensionStatesDetailViewModel ViewModel
        {
            get
            {
                // The view model is cached on the first non-null read, so a later DataContext
                // change does not replace it.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionStatesDetailViewModel;
                }
                return this.viewModel;
            }
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.DetailsGrid);
        }
    }
}
