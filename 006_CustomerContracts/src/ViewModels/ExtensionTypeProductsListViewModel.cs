/*
 * Maintains links between extension types and products for one operator. LoadData fetches
 * extension types, existing links and products, then reports all failures together. It fills each
 * link's display names by matching Ids against the loaded lists. Rows carry an ObjectState;
 * SaveData sends each pending one to the service. It always rebuilds the collection, keeping
 * failed rows in their pending state, and refreshes the names. The edit dialog receives the live
 * Products and ExtensionTypes collections as its choices, and new links default to the first entry
 * of each.
 */
using System;
using System.Threading.Tasks;
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using CustomerContracts.Layout;
using CustomerContracts.Services;
using Microsoft.Extensions.Configuration;
using Caliburn.Micro;
using CustomerContracts.Model;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WpfControls;
using WPFDialogs.Presentation;
using CommonDTO.Extensions;

namespace CustomerContracts.ViewModels
{
    public class ExtensionTypeProductsListViewModel : CommonListViewModel
    {
        private readonly IExtensionProductTypeService productTypeService;
        private readonly IExtensionTypeService extensionTypeService;
        private readonly IConfiguration configuration;
        private readonly IEventAggregator eventAggregator;
        private readonly IDialogHandler dialogHandler;
        private readonly IContractDialog contractDialog;
        private readonly IProductClient productClient;
        /// <summary>
        /// Grid rows. Their ProductName and ExtensionName are filled from Products and
        /// ExtensionTypes by the two Set methods.
        /// </summary>
        private ObservableCollection<ExtensionProductType> extensionProductTypes = new ObservableCollection<ExtensionProductType>();
        private ExtensionProductType selectedExtensionProductType;
        /// <summary>
        /// Lookup list for extension names and the dialog's extension choices. It is replaced only
        /// by a fully successful LoadData.
        /// </summary>
        private ObservableCollection<ExtensionType> extensionTypes = new ObservableCollection<ExtensionType>();
        /// <summary>
        /// Lookup list for product names and the dialog's product choices. It is replaced only by a
        /// fully successful LoadData.
        /// </summary>
        private ObservableCollection<ProductDTO> products = new ObservableCollection<ProductDTO>();
        private List<ExtensionProductType> selectedExtensionProductTypes = new List<ExtensionProductType>();
        /// <summary>
        /// True only while LoadData or SaveData runs, and reset in their finally blocks.
        /// </summary>
        private bool updatingData;

        public ExtensionTypeProductsListViewModel(IExtensionProductTypeService productTypeService,
          IExtensionTypeService extensionTypeService, IConfiguration configuration, IEventAggregator eventAggregator,
          IDialogHandler dialogHandler, IContractDialog contractDialog, IProductClient productClient)
          : base(configuration, eventAggregator)
        {
            this.productTypeService = productTypeService;
            this.extensionTypeService = extensionTypeService;
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
            this.dialogHandler = dialogHandler;
            this.contractDialog = contractDialog;
            this.productClient = productClient;

                // Subscribes this instance to the shared aggregator so it receives the messages
                // published there.
                this.eventAggregator.Subscribe(this);
        }

        public ObservableCollection<ExtensionProductType> ExtensionProductTypes
        {
            get => this.extensionProductTypes;
            set
            {
                if (this.extensionProductTypes == value)
                {
                    return;
                }
                this.extensionProductTypes = value;
                this.NotifyOfPropertyChange((() => ExtensionProductTypes));
            }
        }

        public ObservableCollection<ExtensionType> ExtensionTypes
        {
            get => this.extensionTypes;
            set
            {
                if (this.extensionTypes == value)
                {
                    return;
                }
                this.extensionTypes = value;
                this.NotifyOfPropertyChange((() => ExtensionTypes));
            }
        }

        public ObservableCollection<ProductDTO> Products
        {
            get => this.products;
            set
            {
                if (this.products == value)
                {
                    return;
                }
                this.products = value;
                this.NotifyOfPropertyChange((() => Products));
            }
        }

        public List<ExtensionProductType> SelectedExtensionProductTypes
        {
            get => this.selectedExtensionProductTypes;
            set
            {
                if (this.selectedExtensionProductTypes == value)
                {
                    return;
                }
                this.selectedExtensionProductTypes = value;
                this.NotifyOfPropertyChange((() => SelectedExtensionProductTypes));
            }
        }

        public ExtensionProductType SelectedExtensionProductType
        {
            get => this.selectedExtensionProductType;
            set
            {
                if (this.selectedExtensionProductType == value)
                {
                    return;
                }
                this.selectedExtensionProductType = value;
                this.NotifyOfPropertyChange((() => SelectedExtensionProductType));
            }
        }

        public bool UpdatingData
        {
            get => this.updatingData;
            set
            {
                if (this.updatingData == value)
                {
                    return;
                }
                this.updatingData = value;
                this.NotifyOfPropertyChange((() => UpdatingData));
            }
        }

        public override void SetRowCountText()
        {
            // Two lines of text: the count of selected links, then the total count of links.
            var txt = $"Valgt: {this.SelectedExtensionProductTypes.Count()}{Environment.NewLine}I alt: {this.ExtensionProductTypes.Count()}";
            RowCountText = txt;
        }

        /// <summary>
        /// All three requests run in turn, and later ones run even if an earlier one fails. Each
        /// failure adds one keyed entry, so a single dialog can list up to three sources.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                this.UpdatingData = true;

                var errors = new Dictionary<string, List<Error>>();

                var types = await this.extensionTypeService.GetExtensionTypes(this.WloperatorId);
                if (!types.Success)
                {
                    errors.Add("ExtensionTypes", types.Errors
                        .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                        .ToList());
                }

                var productTypes = await this.productTypeService.GetExtensionProductTypes(this.WloperatorId);

                if (!productTypes.Success)
                {
                    errors.Add("ExtensionProductTypes", productTypes.Errors
                        .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                        .ToList());
                }

                var products = await this.productClient.GetProducts(this.WloperatorId);

                if (!products.Success)
                {
                    errors.Add("Products", products.Errors
                        .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                        .ToList());
                }

                // On any failure none of the three collections is replaced, so the grid and the
                // dialog choices keep their previous contents.
                if (errors.Any())
                {
                    this.dialogHandler.ShowErrors(errors);
                    return;
                }

                // The links must be assigned before the lookups, and the name passes must run
                // after both. Otherwise the passes would match Ids against stale lists.
                this.ExtensionProductTypes = new ObservableCollection<ExtensionProductType>(productTypes.Data);
                this.ExtensionTypes = new ObservableCollection<ExtensionType>(types.Data);
                this.Products = new ObservableCollection<ProductDTO>(products.Data);

                this.SetProductNames();
                this.SetExtensionNames();
            }
            finally
            {
                this.UpdatingData = false;
            }
        }


        /// <summary>
        /// Returns true only when every pending row succeeded. Unlike a failed load, the collection
        /// is rebuilt even after errors, so successful rows are kept and failed rows stay pending
        /// for a retry.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                this.UpdatingData = true;

                // Rows in any state other than Unchanged are sent to the service, one request
                // each, in collection order.
                var modifiedTypes = this.ExtensionProductTypes.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                
                var errors = new Dictionary<string, List<Error>>();

                // The list starts with only the unchanged rows, so the Remove below only matters
                // for rows that were already dropped. A failed row is added back with its pending state.
                var newList = this.ExtensionProductTypes.Where(x => x.ObjectState == ObjectState.Unchanged).ToList();

                foreach (var type in modifiedTypes)
                {
                    ResponseDTO<ExtensionProductType> response;
                    if (type.ObjectState == ObjectState.Added)
                    {
                        response = await this.productTypeService.CreateExtensionProductType(type);
                    }
                    else if (type.ObjectState == ObjectState.Deleted)
                    {
                        var removeResponse = await this.productTypeService.RemoveExtensionProductType(this.WloperatorId, type.Id);
                        // A removal response is wrapped so success and failure take the same path
                        // as create and update. Its Data is not set here.
                        response = new ResponseDTO<ExtensionProductType>
                        {
                            Success = removeResponse.Success,
                            Errors = removeResponse.Errors
                        };
                    }
                    else
                    {
                        // Any state that is neither Added nor Deleted is treated as an update.
                        response = await this.productTypeService.UpdateExtensionProductType(type);
                    }

                    if(!response.Success)
                    {
                        // Errors are keyed by row Id, so failing new rows with Id 0 share one entry.
                        var rowErrors = response.Errors
                            .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                            .ToList();
                        errors.AddErrors(type.Id.ToString(), rowErrors);
                        // The failed row goes back into the list unchanged, state included, so the
                        // next SaveData resends it.
                        newList.Add(type);
                    }
                    else
                    {
                        newList.Remove(type);
                        // A successful row is replaced by the server's returned object when there
                        // is one. Without returned data, as for a removal here, the row drops out
                        // of the list.
                        if (response.Data != null)
                        {
                            newList.Add(response.Data);
                        }
                    }
                }

                if (errors.Any())
                {
                    // Errors are shown, but saving does not stop. The rebuilt list below still
                    // replaces the grid.
                    this.dialogHandler.ShowErrors(errors);
                }

                this.ExtensionProductTypes = new ObservableCollection<ExtensionProductType>(newList);

                // Names are filled again because returned objects may lack the display names,
                // which come only from the lookup lists.
                this.SetProductNames();
                this.SetExtensionNames();

                return !errors.Any();
            }
            finally
            {
                this.UpdatingData = false;
            }
        }

        /// <summary>
        /// Copies each link's product name from the first product with a matching Id. Links with no
        /// match keep their current name.
        /// </summary>
        private void SetProductNames()
        {
            foreach (var productType in this.ExtensionProductTypes)
            {
                var product = this.Products.Where(x => x.Id == productType.ProductId).FirstOrDefault();
                if (product == null) continue;
                productType.ProductName = product.Name;
            }
        }
        /// <summary>
        /// Copies each link's extension name from the first extension type with a matching Id.
        /// Links with no match keep their current name.
        /// </summary>
        private void SetExtensionNames()
        {
            foreach (var productType in this.ExtensionProductTypes)
            {
                var extension = this.ExtensionTypes.Where(x => x.Id == productType.ExtensionTypeId).FirstOrDefault();
                if (extension == null) continue;
                productType.ExtensionName = extension.Name;
            }
        }

        public void RowDoubleClick(ExtensionProductType extensionProductType)
        {
            var title = Translations.Translation.GetTranslation("Edit for Extension Product Type") + $": {extensionProductType.Id}";
            // The state is captured before the dialog opens so a cancel can put it back.
            var previousState = extensionProductType.ObjectState;
            var result = this.contractDialog.ShowEditExtensionProductType(this.Products, this.ExtensionTypes, title, extensionProductType);
            // A null result is treated as a cancel. Restoring the state from before the dialog keeps
            // the cancel out of the next save, but any edits already made to the object remain.
            if (result == null || result.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                extensionProductType.ObjectState = previousState;
            }
            else
            {
                // After an accepted edit the Ids may point elsewhere, so both names are looked up
                // again for every row.
                this.SetProductNames();
                this.SetExtensionNames();
            }
        }

        /// <summary>
        /// Defaults the new link to the first extension type and the first product. If either list
        /// is empty, that Id is left as 0.
        /// </summary>
        public override void HandleNewEvent()
        {
            // Id 0 marks the link as new. Its state is Added, so the next SaveData creates it.
            var extensionProductType = new ExtensionProductType
            {
                Id = 0,
                WLOperatorId = this.WloperatorId,
                ObjectState = ObjectState.Added,
                ExtensionTypeId = this.ExtensionTypes.FirstOrDefault()?.Id ?? 0,
                ProductId = this.Products.FirstOrDefault()?.Id ?? 0
            };
            var title = Translations.Translation.GetTranslation("New Extension Product Type");
            var result = this.contractDialog.ShowEditExtensionProductType(this.Products, this.ExtensionTypes,title, extensionProductType);
            // Any result other than OK discards the new link.
            if (result.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // Names are filled after adding, so the new row shows the names for the Ids chosen in
            // the dialog.
            this.ExtensionProductTypes.Add(extensionProductType);
            this.SetProductNames();
            this.SetExtensionNames();
        }
    }
}
