/*
 * Code-behind for the plan closing dialog: once the control has loaded, it takes its
 * PlanClosingViewModel from DataContext, registers itself as that view model's TranslateView and
 * asks for an immediate translation, which WPFFormTranslations applies to the controls under
 * PageGrid.
 */
using Employees.ViewModels.Dialogs;
using System.Windows.Controls;
using System.Windows;
using WpfControls.Layout;
using Translations.WPF;
using Telerik.Windows.Controls;

namespace Employees.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for PlanClosingView.xaml
    /// </summary>
    public partial class PlanClosingView : UserControl, ITranslateView
    {
        #region Private/Internal/Protected Fields

        private PlanClosingViewModel? viewModel;

        #endregion Private/Internal/Protected Fields

        #region Public Constructors

        public PlanClosingView()
        {
            InitializeComponent();
            Loaded += PlanClosiongView_Loaded;
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// If DataContext is not a PlanClosingViewModel when Loaded fires, viewModel stays null and
        /// the view is neither registered nor translated.
        /// </summary>
        private void PlanClosiongView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as PlanClosingViewModel;
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
                viewModel.TranslateNow();
            }
        }

        /// <summary>
        /// The view model calls back into this when it wants the text translated again.
        /// </summary>
        public void TranslateNow()
        {
            WPFFormTranslations.Translate(PageGrid);
        }

        #endregion Private Methods
    }
}
