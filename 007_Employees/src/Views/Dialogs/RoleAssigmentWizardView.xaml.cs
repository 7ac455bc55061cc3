/*
 * Code-behind for the role assignment wizard: on Loaded it caches its RoleAssigmentWizardViewModel
 * from DataContext, registers itself as TranslateView and triggers a translation of PageGrid. Its
 * Remove and Assign click handlers forward directly to that cached view model.
 */
using Employees.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;

namespace Employees.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for RoleAssigmentWizardView.xaml
    /// </summary>
    public partial class RoleAssigmentWizardView : UserControl, ITranslateView
    {
        #region Private/Internal/Protected Fields

        private RoleAssigmentWizardViewModel? viewModel;

        #endregion Private/Internal/Protected Fields

        #region Public Constructors

        public RoleAssigmentWizardView()
        {
            InitializeComponent();
            Loaded += RoleAssigmentWizardView_Loaded;
        }

        #endregion Public Constructors

        #region Private Methods

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button goes to the view model as a RadButton; a sender of any other type
            // arrives as null.
            viewModel.Remove(sender as RadButton);
        }

        private void Assign_Click(object sender, RoutedEventArgs e)
        {
            // Uses the view model cached by the Loaded handler, so it depends on Loaded having
            // found a RoleAssigmentWizardViewModel.
            viewModel.Assign();
        }

        private void RoleAssigmentWizardView_Loaded(object sender, RoutedEventArgs e)
        {
            // Caches the view model that both click handlers use.
            viewModel = this.DataContext as RoleAssigmentWizardViewModel;
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
                viewModel.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            WPFFormTranslations.Translate(PageGrid);
        }

        #endregion Private Methods
    }
}
