/*
 * Code-behind for the switch box details form: when the control loads, it stores its data context
 * as the details view model and translates the controls under mainGrid.
 */
using SwitchBox.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations.WPF;

namespace SwitchBox.Views
{
    public partial class SwitchBoxDetailsView : UserControl
    {        
            private SwitchBoxDetailsViewModel viewModel;
            
            public SwitchBoxDetailsView()
            {
                InitializeComponent();
                this.Loaded += SwitchBoxDetailsView_Loaded;
            }
            private void SwitchBoxDetailsView_Loaded(object sender, RoutedEventArgs e)
            {
                // The as cast leaves viewModel null if the data context is of another type.
                viewModel = this.DataContext as SwitchBoxDetailsViewModel;
                WPFFormTranslations.Translate(mainGrid);
            }
        }
    }
