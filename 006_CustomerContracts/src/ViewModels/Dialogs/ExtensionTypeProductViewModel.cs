/*
 * View model for a modal dialog that edits one ExtensionProductType by picking a product and an
 * extension type from two combo boxes. Show loads both lists, preselects the entries whose Id
 * matches the record, and opens the window. The two selection-changed handlers write each pick
 * straight into the same record. Ok or Cancel stores a DialogResult wrapping that record and
 * closes the window, and Show then returns it.
 */
using Butterfly.Contracts.DTOs;
using Caliburn.Micro;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CustomerContracts.ViewModels.Dialogs
{
    public class ExtensionTypeProductViewModel : Caliburn.Micro.Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Set only by Ok or Cancel. If the window closes any other way, Show returns its earlier
        /// value, which is null on first use.
        /// </summary>
        private DialogResult<ExtensionProductType> response;
        private ObservableCollection<ProductDTO> products;

        public ExtensionTypeProductViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public ObservableCollection<ProductDTO> Products
        {
            get { return products; }
            set
            {
                // A reference equal to the current one raises no change notification. The same
                // check is used by every setter below.
                if (products == value) return;
                products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        private ObservableCollection<ExtensionType> extensionTypes;

        public ObservableCollection<ExtensionType> ExtensionTypes
        {
            get { return extensionTypes; }
            set
            {
                if (extensionTypes == value) return;
                extensionTypes = value;
                NotifyOfPropertyChange(() => ExtensionTypes);
            }
        }

        private ProductDTO selectedProduct;

        public ProductDTO SelectedProduct
        {
            get { return selectedProduct; }
            set
            {
                if (selectedProduct == value) return;
                selectedProduct = value;
                NotifyOfPropertyChange(() => SelectedProduct);
            }
        }

        private ExtensionType selectedExtensionType;

        public ExtensionType SelectedExtensionType
        {
            get { return selectedExtensionType; }
            set
            {
                if (selectedExtensionType == value) return;
                selectedExtensionType = value;
                NotifyOfPropertyChange(() => SelectedExtensionType);
            }
        }

        private ExtensionProductType extensionProductType;

        public ExtensionProductType ExtensionProductType
        {
            get { return extensionProductType; }
            set
            {
                if (extensionProductType == value) return;
                extensionProductType = value;
                NotifyOfPropertyChange(() => ExtensionProductType);
            }
        }

        public void ProductsSelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            // Runs after a pick in the view. It needs ExtensionProductType to be set already, and
            // ignores a cleared selection.
            if (SelectedProduct == null) return;
            ExtensionProductType.ProductId = SelectedProduct.Id;
            // A record still marked Added keeps that state so that it stays an insert. Any other
            // state, such as Unchanged, becomes Modified.
            if (ExtensionProductType.ObjectState != ObjectState.Added) ExtensionProductType.ObjectState = ObjectState.Modified;
        }

        public void ExtensionTypeSelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            if (SelectedExtensionType == null) return;
            ExtensionProductType.ExtensionTypeId = SelectedExtensionType.Id;
            // Both the Id and the navigation object are set, so the record shows the new type
            // without a reload.
            ExtensionProductType.ExtensionType = SelectedExtensionType;
            if (ExtensionProductType.ObjectState != ObjectState.Added) ExtensionProductType.ObjectState = ObjectState.Modified;
        }

        public string LabelProduct { get { return Translation.GetTranslation("Product"); } }
        public string LabelExtensionType { get { return Translation.GetTranslation("Extension Type"); } }

        public void Ok()
        {
            response = new DialogResult<ExtensionProductType>(DialogResult.OK, ExtensionProductType);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel hands back the same instance as Ok. Edits made by the handlers are not
            // undone, so the caller must check the result code before using the record.
            response = new DialogResult<ExtensionProductType>(DialogResult.Cancel, ExtensionProductType);
            TryClose(false);
        }

        public DialogResult<ExtensionProductType> Show(ObservableCollection<ProductDTO> products, ObservableCollection<ExtensionType> extensionTypes, string title, ExtensionProductType extensionProductType)
        {
            Products = products;
            ExtensionTypes = extensionTypes;
            // When no product has a matching Id, FirstOrDefault gives null and the combo box
            // starts with nothing selected.
            this.SelectedProduct = products.Where(x => x.Id == extensionProductType.ProductId).FirstOrDefault();
            this.SelectedExtensionType = extensionTypes.Where(x => x.Id == extensionProductType.ExtensionTypeId).FirstOrDefault();
            ExtensionProductType = extensionProductType;
            ExtensionProductType.ObjectState = extensionProductType.ObjectState;

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;

            // This call is modal. It returns only after Ok, Cancel or the window's own close
            // button ends the dialog, so the return value reflects the last button pressed.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
