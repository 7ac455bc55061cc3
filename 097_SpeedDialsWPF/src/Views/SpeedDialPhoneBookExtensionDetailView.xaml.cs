/*
 * Code-behind for the extension detail form. Focus starts on the phone-book selector. After the
 * details grid receives its data context, the form registers itself as the view model's
 * translation target and translates the grid's text.
 */
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using WpfControls.Layout;
using Translations.WPF;

namespace SpeedDialsWPF.Views
{
    /// <summary>
    /// Interaction logic for SpeedDialPhoneBookExtensionDetailView
    /// </summary>
    public partial class SpeedDialPhoneBookExtensionDetailView : UserControl, ITranslateView
    {
        private SpeedDialPhoneBookExtensionDetailViewModel viewModel;

        public SpeedDialPhoneBookExtensionDetailView()
        {
            InitializeComponent();
            // Subscribing here means translation runs as soon as the data context is assigned, not
            // when the form is constructed.
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;

            // Set focus on first input
            SpeedDialPhoneBookId.Focus();
        }
        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing is translated when the data context is not a
            // SpeedDialPhoneBookExtensionDetailViewModel.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public SpeedDialPhoneBookExtensionDetailViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // Cached after the first successful cast, so later data context changes keep
                    // the first view model.
                    viewModel = DataContext as SpeedDialPhoneBookExtensionDetailViewModel;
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
