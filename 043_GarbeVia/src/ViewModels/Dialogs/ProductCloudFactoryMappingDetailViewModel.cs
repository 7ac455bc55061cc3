/*
 * Hosts one mapping for editing in two modes. Embedded, the buttons stay hidden and the label
 * column is 130 wide. Show switches to dialog mode: it sets the lists, the row, the buttons, a 186
 * column and the theme, builds the window settings and the Escape and Ctrl+S commands, then blocks
 * in ShowDialog. Ok and Cancel store a result holding the current row and close, and Show returns
 * that stored value. DisposeView clears the row and closes without storing anything.
 */
using System.Collections.Generic;
using System.Windows;
using GarbeVia.Models;
using GarbeVia.Presentations;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using System.Windows.Input;
using DialogResult = System.Windows.Forms.DialogResult;

namespace GarbeVia.ViewModels.Dialogs
{
    /// <summary>
    /// Detail of one product mapping, shown in the details panel beside the list or as a modal
    /// dialog through Show; Products and CFProducts are the choices for the two sides of the
    /// mapping.
    /// </summary>
    public class ProductCloudFactoryMappingDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written by Ok and Cancel before the window closes, and read by Show once ShowDialog
        /// returns.
        /// </summary>
        private DialogResult<ProductCloudFactoryMapping> response;
        private bool showBusyIndicator;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public ProductCloudFactoryMappingDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }
        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme keeps the previous colour instead of resetting it.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        private ProductCloudFactoryMapping selectedProductCloudFactoryMapping;
        public ProductCloudFactoryMapping SelectedProductCloudFactoryMapping
        {
            get => selectedProductCloudFactoryMapping;
            set
            {
                if (selectedProductCloudFactoryMapping == value) return;
                selectedProductCloudFactoryMapping = value;
                NotifyOfPropertyChange(() => SelectedProductCloudFactoryMapping);
            }
        }

        private List<Item> products = new List<Item>();
        public List<Item> Products
        {
            get => products;
            set
            {
                // Uses reference comparison: passing the same list instance again raises nothing,
                // even if its items changed.
                if (products == value) return;
                products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        private List<Item> cfProducts = new List<Item>();
        public List<Item> CFProducts
        {
            get => cfProducts;
            set
            {
                if (cfProducts == value) return;
                cfProducts = value;
                NotifyOfPropertyChange(() => CFProducts);
            }
        }

        /// <summary>
        /// This is the label column width for embedded use; Show widens it to 186 for the dialog
        /// window.
        /// </summary>
        private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth) return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        /// <summary>
        /// Off for the embedded panel; Show turns the buttons on for the dialog.
        /// </summary>
        private bool showButtons = false;
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        public void Ok()
        {
            // TryClose(true) sets the window's dialog result to true. The row passed on is the
            // same instance the dialog edited.
            response = new DialogResult<ProductCloudFactoryMapping>(DialogResult.OK, SelectedProductCloudFactoryMapping);
            TryClose(true);
        }
        public void Cancel()
        {
            // Cancel hands back the same row instance as Ok, so edits made before cancelling are
            // already in it. Callers must decide by the DialogResult value.
            response = new DialogResult<ProductCloudFactoryMapping>(DialogResult.Cancel, SelectedProductCloudFactoryMapping);
            TryClose();
        }
        public void DisposeView()
        {
            // This writes the field directly, so no change notification is raised for the cleared
            // row.
            selectedProductCloudFactoryMapping = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Does nothing while TranslateView is unset.
            TranslateView?.TranslateNow();
        }
        private SimpleDelegateCommand cancelCommand;
        /// <summary>
        /// Both commands stay null until Show builds them, so embedded use never creates them.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;
        private SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand => okCommand;
        /// <summary>
        /// Blocks until the dialog window closes; null when it was closed without Ok or Cancel.
        /// </summary>
        public DialogResult<ProductCloudFactoryMapping> Show(ProductCloudFactoryMapping value, List<Item> products, List<Item> cfProducts, Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            // The lists are set before the row, so the row's ids find their choices.
            Products = products;
            CFProducts = cfProducts;
            SelectedProductCloudFactoryMapping = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // This runs after TelerikTheme, so the colour always ends as the one GetLabelColor
            // gives for an empty name, replacing the theme-based value.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // The window manager applies these dynamic properties to the created window. The
            // dialog's width is bounded between 300 and 600, and its height is capped at 750.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
            // The commands are rebuilt on every Show, before ShowDialog, so the view finds them
            // when it binds. Their properties raise no change notification.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
