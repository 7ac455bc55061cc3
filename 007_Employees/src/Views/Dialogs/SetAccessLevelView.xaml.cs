/*
 * Code-behind for the access level dialog: on Loaded it registers itself as its
 * SetAccessLevelViewModel's TranslateView and triggers a translation of PageGrid. It also listens
 * to key presses on AccessLevelCombo and opens the drop-down as soon as the user starts typing
 * into the closed combo box.
 */
using Employees.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;

namespace Employees.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for AccessLevel.xaml
    /// </summary>
    public partial class SetAccessLevelView : UserControl, ITranslateView
    {
        #region Private/Internal/Protected Fields

        private SetAccessLevelViewModel? viewModel;

        #endregion Private/Internal/Protected Fields

        #region Public Constructors

        public SetAccessLevelView()
        {
            InitializeComponent();
            // Loaded is used so that DataContext has been set by the time the view model is looked
            // up.
            Loaded += SetAccessLevelView_Loaded;
            AccessLevelCombo.KeyDown += Combo_KeyDown;
        }

        #endregion Public Constructors

        #region Private Methods

        private void SetAccessLevelView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as SetAccessLevelViewModel;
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

        /// <summary>
        /// Only reacts while the list is closed; once it is open, keys go to the combo box as
        /// usual.
        /// </summary>
        private void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            RadComboBox? combo = sender as RadComboBox;
            if (combo != null)
            {
                // Enter, Tab and Escape are left out so that confirming, moving focus and
                // cancelling don't pop the list open; any other key, arrow keys included, opens
                // it.
                if (!combo.IsDropDownOpen && e.Key != Key.Enter && e.Key != Key.Tab && e.Key != Key.Escape)
                {
                    combo.IsDropDownOpen = true; // auto-open on typing
                }
            }
        }

        #endregion Private Methods
    }
}
