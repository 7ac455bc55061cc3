/*
 * Code-behind for the extension details form, doing the same load-time work as the switch box
 * details view: on Loaded it stores the data context as its view model and translates the controls
 * under mainGrid.
 */
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using Translations.WPF;
using WpfControls.Layout;

namespace SwitchBox.Views
{
    public partial class SwitchBoxExtensionDetailsView : UserControl
    {
        private SwitchBoxExtensionDetailsViewModel viewModel;
               
            public SwitchBoxExtensionDetailsView()
            {
                InitializeComponent();
                this.Loaded += SwitchBoxExtensionDetails_Loaded;
            }
            private void SwitchBoxExtensionDetails_Loaded(object sender, RoutedEventArgs e)
            {
                // viewModel stays null if the data context is not this view model type.
                viewModel = this.DataContext as SwitchBoxExtensionDetailsViewModel;
                WPFFormTranslations.Translate(mainGrid);
            }
    }
}
