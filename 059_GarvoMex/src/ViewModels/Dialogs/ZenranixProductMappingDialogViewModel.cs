/*
 * A Caliburn.Micro modal dialog for editing one mapping between a whitelabel operator and a
 * product. Show stores the whitelabel list and the mapping, builds the Cancel (Escape) and Ok
 * (Ctrl+S) commands, opens the window through the window manager and, once it closes, returns the
 * response field. LoadProducts fills the product list for a chosen whitelabel from the product
 * service, sorted by name, with the busy indicator on and the product combo disabled meanwhile.
 * The response field is shared state: Ok, Cancel and a failed product load each set it before
 * closing, and Show reads it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using GarvoMex.Models;
using GarvoMex.Presentations;
using GarvoMex.Services;
using Telerik.WinControls;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

namespace GarvoMex.ViewModels.Dialogs
{
    public class ZenranixProductMappingDialogViewModel : Screen
    {
        #region fields

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private readonly IProductService productService;

        /// <summary>
        /// Stays at its previous value, null on first use, if the window closes through DisposeView
        /// or any path that sets nothing.
        /// </summary>
        private DialogResult<ZenranixProductMapping> response;
        private ZenranixProductMapping selectedZenranixProductMapping;
        private List<Item> whitelabels = new List<Item>();
        private ObservableCollection<Item> products = new ObservableCollection<Item>();

        private int gridColumnOneWidth = 130;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private Theme telerikTheme = null;

        private int selectedWhitelabel;

        private bool productComboEnabled;
        private bool showBusyIndicator;

        private SimpleDelegateCommand cancelCommand; 
        private SimpleDelegateCommand okCommand; 

        #endregion

        public ZenranixProductMappingDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager, IProductService productService)
        {
            this.eventHandler = eventAggregator;
            // Registers this instance with the aggregator so published events can reach it.
            this.eventHandler.Subscribe(this);
            this.windowManager = windowManager;
            this.productService = productService;
        }

        public ITranslateView TranslateView { get; set; }

        public ZenranixProductMapping SelectedZenranixProductMapping
        {
            get => selectedZenranixProductMapping;
            set => SetItem(ref selectedZenranixProductMapping, value);
        }

        public List<Item> Whitelabels
        {
            get => whitelabels;
            set => SetItems(ref whitelabels, value);
        }

        public ObservableCollection<Item> Products
        {
            get => products;
            set => SetItems(ref products, value);
        }

        public int SelectedWhitelabel
        {
            get => selectedWhitelabel;
            // Unlike the other settable properties, this setter raises no change notification, so
            // bindings are not refreshed when it is set from code.
            set => selectedWhitelabel = value;
        }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public bool ProductComboEnabled
        {
            get => productComboEnabled;
            set
            {
                productComboEnabled = value;
                NotifyOfPropertyChange(() => ProductComboEnabled);
            }
        }

        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
            set
            {
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                // The reference check skips the recalculation and notification when the same theme
                // is assigned again.
                if (telerikTheme == value) return;

                telerikTheme = value;

                // A null theme leaves ThemeColor as it was.
                if (value != null)
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public DialogResult<ZenranixProductMapping> Show(ZenranixProductMapping value, List<Item> wlOperators, List<Item> products, Theme telerikTheme, string title)
        {
            this.Whitelabels = wlOperators; 
            this.SelectedZenranixProductMapping = value;
            
            // Replaces the field's starting width of 130 for this dialog.
            this.GridColumnOneWidth = 186;

            this.TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme setter, so this value replaces the colour that setter
            // derived from the theme name.
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");

            // The commands are created on each Show call; CancelCommand and OkCommand return null
            // until then.
            this.cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            this.cancelCommand.GestureKey = Key.Escape;
            this.okCommand = new SimpleDelegateCommand(x => this.Ok());
            this.okCommand.GestureKey = Key.S;
            this.okCommand.GestureModifier = ModifierKeys.Control;

            // Each property set on the expando becomes a settings entry that the window manager
            // applies to the created window.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Blocks until the window closes, so by the next line Ok, Cancel or a failed load may
            // have set the response.
            windowManager.ShowDialog(this, null, settings);

            return this.response;
        }


        public async Task LoadProducts(int whitelabel)
        {
            try
            {
                ShowBusyIndicator = true;
                ProductComboEnabled = false;
                // The whitelabel number is passed straight to the service; the await frees the UI
                // while the busy indicator shows.
                var loadedProducts = await this.productService.GetProducts(whitelabel);

                // A new collection replaces the old one, so the Products setter sees a different
                // reference and notifies the combo. The sort uses the default string comparer on
                // Name.
                Products = new ObservableCollection<Item>(loadedProducts.OrderBy(x => x.Name).ToList());
            }
            catch
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not get products for whitelabel"), Translations.Translation.GetTranslation("Could not get products"), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                this.response = new DialogResult<ZenranixProductMapping>(System.Windows.Forms.DialogResult.Abort, SelectedZenranixProductMapping);
                this.TryClose();
            }
            finally
            {
                ProductComboEnabled = true;
                ShowBusyIndicator = false;
            }
        }
     
        public void Ok()
        {
            // First throws InvalidOperationException if no loaded product has the mapping's
            // ProductID, for instance when no products were loaded yet.
            var selectedProduct = this.products.Where(x => x.Id == selectedZenranixProductMapping.ProductID).First();
            selectedZenranixProductMapping.Product = selectedProduct.Name;

            // Copies the whitelabel's display name onto the mapping; as with the product, First
            // throws when no whitelabel Id equals WlOperatorID.
            this.selectedZenranixProductMapping.WlOperator = this.whitelabels.Where(x => x.Id == selectedZenranixProductMapping.WlOperatorID).Select(x => x.Name).First(); 

            this.response = new DialogResult<ZenranixProductMapping>(System.Windows.Forms.DialogResult.OK, SelectedZenranixProductMapping);
            // Passing true gives the window a positive dialog result, while Cancel closes with no
            // result argument.
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.response = new DialogResult<ZenranixProductMapping>(System.Windows.Forms.DialogResult.Cancel, SelectedZenranixProductMapping);
            this.TryClose();
        }

        public void DisposeView()
        {
            // Closes without setting the response, so Show returns whatever the field already
            // held.
            this.TryClose();
        }

        public void TranslateNow()
        {
            // Does nothing when no translating view has been attached.
            this.TranslateView?.TranslateNow();
        }

        private void SetItems<T>(ref List<T> items, List<T> newvalue, [CallerMemberName] string propertyName = "") where T : class 
        {
            // Only reference equality is checked: assigning a different list with the same items
            // still raises a notification.
            if (items == newvalue) return;

            items = newvalue;
            // CallerMemberName supplies the calling property's name, so Whitelabels or Products is
            // announced without a string literal.
            NotifyOfPropertyChange(propertyName);
        }

        private void SetItems<T>(ref ObservableCollection<T> items, ObservableCollection<T> newvalue, [CallerMemberName] string propertyName = "") where T : class
        {
            if (items == newvalue) return;

            items = newvalue;
            NotifyOfPropertyChange(propertyName);
        }

        private void SetItem<T>(ref T item, T newvalue, [CallerMemberName] string propertyName = "") where T : class
        {
            // Same reference check as SetItems, for single objects such as the selected mapping.
            if (item == newvalue) return;

            item = newvalue;
            NotifyOfPropertyChange(propertyName);
        }
    }
}
