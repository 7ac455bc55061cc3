/*
 * Code-behind for the reset password dialog: it links itself to its ResetPasswordViewModel as that
 * view model's TranslateView and then asks the view model to translate, which applies
 * WPFFormTranslations to PageGrid.
 */
using Employees.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations.WPF;
using WpfControls.Layout;

namespace Employees.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ResetPasswordView.xaml
    /// </summary>
    public partial class ResetPasswordView : UserControl, ITranslateView
    {
        #region Private/Internal/Protected Fields

        private ResetPasswordViewModel? viewModel;

        #endregion Private/Internal/Protected Fields

        #region Public Constructors

        public ResetPasswordView()
        {
            InitializeComponent();
            // Registration is driven by the DataContextChanged event of the emloyeeInfo element,
            // not by Loaded as in the other dialogs.
            emloyeeInfo.DataContextChanged += EmloyeeInfo_DataContextChanged;
        }

        #endregion Public Constructors

        #region Private Methods

        private void EmloyeeInfo_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler reads the UserControl's own DataContext, not the emloyeeInfo element's,
            // and re-registers and re-translates each time emloyeeInfo's DataContext changes.
            viewModel = this.DataContext as ResetPasswordViewModel;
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
