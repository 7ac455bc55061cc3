/*
 * Code-behind for the product mapping dialog. It translates the details grid once on construction
 * and asks the view model to load products whenever a white label is picked in the combo box.
 */
using GarvoMex.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Translations.WPF;

namespace GarvoMex.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ZenranixProductMappingDialogView.xaml
    /// </summary>
    public partial class ZenranixProductMappingDialogView : UserControl
    {
        private ZenranixProductMappingDialogViewModel viewModel = null;

        /// <summary>
        /// Caches the DataContext on first successful cast. It returns null and retries while the
        /// DataContext is not a ZenranixProductMappingDialogViewModel.
        /// </summary>
        public ZenranixProductMappingDialogViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ZenranixProductMappingDialogViewModel;
                }

                return viewModel;
            }
        }

        public ZenranixProductMappingDialogView()
        {
            InitializeComponent();

            // DetailsGrid only exists after InitializeComponent, so it can be translated only from
            // here on.
            DetailsGrid.Translate();
        }

        /// <summary>
        /// Async void event handler, so an exception from LoadProducts is not returned to any
        /// caller.
        /// </summary>
        private async void cmb_WhitelabelChanged(object sender, SelectionChangedEventArgs e)
        {
            var wlCombo = sender as RadComboBox;

            // A cleared selection is ignored, so the product list keeps its current contents.
            if (wlCombo.SelectedValue == null)
            {
                return;
            }

            // The unboxing cast requires SelectedValue to hold an int and throws for any other
            // type.
            int whiteLabelID = (int)wlCombo.SelectedValue;
            
            await ViewModel.LoadProducts(whiteLabelID);
        }
    }
}
