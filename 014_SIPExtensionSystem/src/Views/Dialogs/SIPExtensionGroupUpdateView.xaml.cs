/*
 * Code-behind for the group update dialog that only ties translation to the view model. When
 * mainGrid's data context changes, the view takes a SIPExtensionGroupUpdateViewModel from its
 * DataContext, registers itself as the model's translation view and has the model translate.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using SIPExtensionSystem.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using WpfControls.Controls;
using WpfControls.Layout;
using ApiClients;

namespace SIPExtensionSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SIPExtensionGroupUpdateView.xaml
    /// </summary>
    public partial class SIPExtensionGroupUpdateView : UserControl, ITranslateView
    {
        private SIPExtensionGroupUpdateViewModel viewModel;

        public SIPExtensionGroupUpdateView()
        {
            InitializeComponent();
            this.mainGrid.DataContextChanged += this.GroupGrid_DataContextChanged;
        }

        private void GroupGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.TranslateView = this;
                this.ViewModel.TranslateNow();
            }
        }

        public SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionGroupUpdateViewModel ViewModel
        {
            get
            {
                // Caches the first successful cast. A DataContext of another type yields null,
                // which skips registration.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionGroupUpdateViewModel;
                }
                return this.viewModel;
            }
        }

        public void TranslateNow()
        {
            // Translates the texts under mainGrid.
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);
        }

    }
}
