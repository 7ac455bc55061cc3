/*
 * Drives a modal dialog that builds a draft supplier invoice from a purchase order and submits it.
 * Show first checks the order and returns Abort without opening a window if it is null. Otherwise
 * it groups the order lines by product into a template, wraps the template in an Invoice, sets the
 * theme and opens the window. It then returns the result set by Cancel or by a successful
 * AddButton_Clicked. While the dialog is open, the invoice amount is recomputed from the lines
 * when the sum checkbox is checked, or when a grid row is edited while AutoSumInvoiceLines is
 * true.
 */
using Caliburn.Micro;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Warehouse.Contracts.DTO;
using Warehouse.Presentations.Dialogs;
using Warehouse.Services;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Attributes;
using WpfControls.Commands;
using WpfControls.Layout;
using DialogResult = WPFDialogs.DialogResults.DialogResult;

namespace Warehouse.ViewModels.Dialogs
{
    internal class CreateInvoiceDialogViewModel
        : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private readonly IPurchaseOrderService purchaseOrderService;

        private string title;
        /// <summary>
        /// Set only by Cancel and by a successful add. Show returns whatever this holds once the
        /// window has closed.
        /// </summary>
        private DialogResult response;
        private Invoice invoice;
        private ObservableCollection<ProductDTO> products;
        private bool showBusyIndicator;
        private SupplierInvoiceDTO invoiceDTO;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private int wlOperator;
        /// <summary>
        /// Defaults to true, so grid edits update the invoice amount from the start.
        /// </summary>
        private bool autoSumInvoiceLines = true;

        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");

        public CreateInvoiceDialogViewModel(
            int wlOperator,
            IEventAggregator eventAggregator,
            IWindowManager windowManager,
            IDialogHandler dialogHandler,
            IPurchaseOrderService purchaseOrderService)
        {
            this.wlOperator = wlOperator;
            eventHandler = eventAggregator;
            // Registers this instance with the event aggregator so it can receive published
            // messages.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.purchaseOrderService = purchaseOrderService;
        }

        public ITranslateView TranslateView { get; set; }

        public Invoice Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                // The change notification below is raised on every assignment, whether or not
                // SetProperty stored a new value.
                SetProperty(ref invoice, value);
                NotifyOfPropertyChange(() => Invoice);
            }
        }

        public ObservableCollection<ProductDTO> Products
        {
            get
            {
                return products;
            }
            set
            {
                SetProperty(ref products, value);
                NotifyOfPropertyChange(() => Products);
            }
        }

        public bool AutoSumInvoiceLines {
            get { return autoSumInvoiceLines; }
            set
            {
                SetProperty(ref autoSumInvoiceLines, value);
                NotifyOfPropertyChange(() => AutoSumInvoiceLines);
            }
        }

        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                SetProperty(ref showBusyIndicator, value);
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                // The early return means the theme color and the notification are updated only
                // when the theme actually changes.
                if (telerikTheme == value)
                    return;
                telerikTheme = value;

                // A null theme leaves ThemeColor as it was.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get
            {
                return themeColor;
            }
            set
            {
                SetProperty(ref themeColor, value);
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public DialogResult Show(List<ProductDTO> products, PurchaseOrderDTO purchaseOrder, Theme telerikTheme, string title)
        {
            this.title = title;

            // The title is stored before this call, so a validation error dialog uses the caller's
            // title.
            bool isValidated = Validate(purchaseOrder);
            if (!isValidated)
                return new DialogResult(System.Windows.Forms.DialogResult.Abort);

            invoiceDTO = GenerateInvoiceTemplate(purchaseOrder);
            Invoice = new Invoice(invoiceDTO);
            Products = new ObservableCollection<ProductDTO>(products);

            TelerikTheme = telerikTheme;
            // This runs after the TelerikTheme assignment, so ThemeColor ends up as the color for
            // an empty name, replacing any color taken from the theme there.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn.Micro copies these named properties onto the window it creates for this
            // view model.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            // Binds Escape to the cancel command.
            cancelCommand.GestureKey = System.Windows.Input.Key.Escape;

            // ShowDialog blocks until the window closes, which is why response can be read
            // straight afterwards.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public async Task AddButton_Clicked(object src, object events)
        {
            // Copies each line's edited data back into the invoice DTO before it is sent.
            List<SupplierInvoiceLineDTO> invLines = Invoice.InvoiceLines.Select(x => x.Data).ToList();
            SupplierInvoiceDTO dto = Invoice.Data;
            dto.InvoiceLines = invLines;
            // If the call fails, the dialog stays open with the errors shown and response is left
            // unchanged.
            ResponseDTO resp = await purchaseOrderService.AddInvoiceToPurchaseOrder(wlOperator: wlOperator, dto: dto);

            if (resp.Success)
            {
                response = new DialogResult(System.Windows.Forms.DialogResult.OK);
                // Closes the window with a true dialog result after the OK result is recorded.
                TryClose(true);
            }
            else
            {
                dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Error adding invoice to purchase order"),
                                         resp.Errors,
                                         Translations.Translation.GetTranslation("Error"),
                                         ErrorCodeTranslations.Translations);
            }
        }

        private SupplierInvoiceDTO GenerateInvoiceTemplate(PurchaseOrderDTO poDTO)
        {
            // Two order lines for product 5, with Amount 2 and 3 and PerUnitCost 10 and 20, become
            // one line with Quantity 5 and UnitPrice 15. That price is the plain average of the
            // per-unit costs, not weighted by amount.
            List<SupplierInvoiceLineDTO> invLines = poDTO.PurchaseOrderLines.GroupBy(x => x.ProductID)
                                                        .Select(x => new SupplierInvoiceLineDTO()
                                                        {
                                                            ProductID = x.Key,
                                                            Quantity = x.Sum(pl => pl.Amount),
                                                            UnitPrice = x.Average(pl => pl.PerUnitCost),
                                                            SupplierInvoiceID = 0
                                                        })
                                                        .ToList();

            // The new invoice has ID 0, an empty number and a zero amount. InvoiceDate uses local
            // time while Created uses UTC.
            SupplierInvoiceDTO values = new SupplierInvoiceDTO()
            {
                InvoiceDate = DateTime.Now,
                InvoiceNumber = "",
                PurchaseOrderID = poDTO.Id,
                ID = 0,
                CreatedUser = "",
                Created = DateTime.UtcNow,
                InvoiceAmount = 0.0m,
                InvoiceLines = invLines
            };
            return values;
        }

        public void SumInvoiceAmountComboBox_Toggled(CheckBox src, RoutedEventArgs events)
        {
            // IsChecked is nullable because the checkbox can be three-state. Only a checked state
            // triggers a recompute, and unchecking leaves the amount as it is.
            if (src.IsChecked.GetValueOrDefault(false))
                SetInvoiceAmountFromList();
        }

        public void SetInvoiceAmountFromList()
        {
            if (Invoice != null && Invoice.InvoiceLines != null)
                Invoice.InvoiceAmount = Invoice.InvoiceLines.Sum(x => x.Quantity * x.UnitPrice);
        }

        public void InvoiceLinesGrid_RowEdited(RadGridView src, object events)
        {
            // Uses the same sum as SetInvoiceAmountFromList, but only while AutoSumInvoiceLines is
            // on.
            if (AutoSumInvoiceLines && Invoice != null && Invoice.InvoiceLines != null)
                Invoice.InvoiceAmount = Invoice.InvoiceLines.Sum(x => x.Quantity * x.UnitPrice);
        }

        private bool Validate(PurchaseOrderDTO dto)
        {
            if (dto is null)
            {
                dialogHandler.ShowErrors(title, 
                                         new Error("NO_PURCHASE_ORDER", Translations.Translation.GetTranslation("Select a purchase order")));
                return false;
            }

            return true;
        }

        public void Cancel()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            // Closes without passing a dialog result. The caller of Show reads Cancel from
            // response instead.
            TryClose();
        }

        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        /// <summary>
        /// Returns false only when the current value is non-null and equal to the new one. A null
        /// current value is always overwritten, even by null. For a bool, setting false over false
        /// returns false and stores nothing.
        /// </summary>
        protected bool SetProperty<T>(ref T property, T value)
        {
            if (property != null && property.Equals(value))
                return false;

            property = value;
            return true;
        }
    }
}
