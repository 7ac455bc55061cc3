/*
 * Keeps a grid of product mappings in sync with the billing data service. LoadData fetches the
 * mappings and the operator list; productMappingsData holds the full working set and UpdateView
 * filters and sorts it into ProductMappings for binding. New mappings come from HandleNewEvent,
 * and edits (or retries of unsaved rows) come from OpenProductMappingDialog. Both open the
 * factory's dialog with operator items and pass the result to AddProductMapping or
 * UpdateProductMapping, which call the service and set each row's ObjectState. Every mutation ends
 * in UpdateView, and all error dialogs receive ErrorTranslations so integer error codes are shown
 * as translated text.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using TaldeFen.Contracts;
using GarvoMex.Models;
using GarvoMex.Presentations;
using GarvoMex.Services;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Telerik.WinControls;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using Layout = WpfControls.Layout;

namespace GarvoMex.ViewModels
{
    /// <summary>
    /// Product-to-operator mappings. Rows with ID 0 are unsaved mappings kept only in the local
    /// list, marked Error after a failed save.
    /// </summary>
    public class ProductMappingViewModel : CommonListViewModel
    {
        /// <summary>
        /// Maps integer error codes to translated messages; it is exposed as ErrorTranslations and
        /// passed to every ShowErrors call in this class.
        /// </summary>
        private Dictionary<int, string> errorMessageTranslations;
        private ObservableCollection<ZenranixProductMapping> productMappings = new ObservableCollection<ZenranixProductMapping>();
        public Dictionary<int, string> ErrorTranslations => errorMessageTranslations;
        /// <summary>
        /// Called from the constructor and from Translate, so the messages follow the current
        /// language.
        /// </summary>
        private void SetTranslations()
        {
            SetErrorTranslations();
        }
        private void SetErrorTranslations()
        {
            errorMessageTranslations = new Dictionary<int, string>()
            {
                { 14, Translation.GetTranslation("Mapping already exists")},
                { 10, Translation.GetTranslation("Could not create mapping")},
                { 11, Translation.GetTranslation("Could not edit mapping")},
                { 12, Translation.GetTranslation("Could not delete mapping")},
                { 13, Translation.GetTranslation("Could not get mappings")},
            };
        }

        /// <summary>
        /// Stays null until an operator fetch succeeds; a later failed fetch keeps the previously
        /// loaded list.
        /// </summary>
        private List<TaldeFen.Contracts.WlOperatorDTO> wlOperators;
        public ObservableCollection<ZenranixProductMapping> ProductMappings
        {
            get => productMappings;
            set
            {
                productMappings = value;
                NotifyOfPropertyChange(() => ProductMappings);
            }
        }
        /// <summary>
        /// Server rows plus any locally added rows marked Error; UpdateView reads only from this
        /// list.
        /// </summary>
        private List<ZenranixProductMapping> productMappingsData = new List<ZenranixProductMapping>();
        private ZenranixProductMapping selectedProductMapping;
        public ZenranixProductMapping SelectedProductMapping
        {
            get => selectedProductMapping;
            // Plain setter with no change notification.
            set => selectedProductMapping = value;
        }
        /// <summary>
        /// UpdateView treats both null and 0 as "no filter". This class only ever holds the initial
        /// 0, so every row passes.
        /// </summary>
        private int? wlOpFilter = 0;

        private readonly IBillingDataService billingDataService;
        private readonly IDialogHandler dialogHandler;
        private readonly IZenranixBillingDialogFactory dialogFactory;
        private readonly IMapper mapper;
        public ProductMappingViewModel(IEventAggregator eventAggregator, IConfiguration configuration,
            IBillingDataService billingDataService, IDialogHandler dialogHandler,
            IZenranixBillingDialogFactory dialogFactory, IMapper mapper) : base(configuration, eventAggregator)
        {
            this.billingDataService = billingDataService;
            this.dialogHandler = dialogHandler;
            this.dialogFactory = dialogFactory;
            this.mapper = mapper;
            SetTranslations();
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var res = await billingDataService.GetProductMappings();
                // The two requests run one after the other, and both are always made even when the
                // first one fails.
                var wlOpsResp = await billingDataService.GetWlOperators();

                var title = Translation.GetTranslation("Error");

                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get product mappings"), res.Errors, title, ErrorTranslations);
                    // Returning here keeps the previous mappings and operators untouched.
                    return;
                }

                // Mappings still load without operators, but the create and edit dialogs cannot
                // build their operator list, so HandleNewEvent and OpenProductMappingDialog return
                // early.
                if (!wlOpsResp.Success)
                    dialogHandler.ShowErrors(Translation.GetTranslation("Couldn't get support data. Editing mappings is impossible without."), wlOpsResp.Errors, title, ErrorTranslations);
                else
                    wlOperators = wlOpsResp.Data;

                // Replacing the list drops any local Error rows left over from earlier failed
                // creates.
                productMappingsData = res.Data;
                UpdateView();
            }
            finally { ShowBusyIndicator = false; }
        }
        /// <summary>
        /// Edits a copy made by the mapper, so cancelling leaves the original row unchanged. Only
        /// after OK are the dialog values mapped back onto value. Being async void, callers cannot
        /// await it or catch its exceptions.
        /// </summary>
        public async void OpenProductMappingDialog(ZenranixProductMapping value)
        {
            if (wlOperators == null)
            {
                UpdateView();
                return;
            }

            var data = mapper.Map<ZenranixProductMapping>(value);

            var title = value.ID == 0 ?
                $"{Translation.GetTranslation("Create new product mapping")}" :
                $"{Translation.GetTranslation("Edit product mapping")}: {value.ID}";


            // The second item list passed to the dialog is always empty here.
            DialogResult<ZenranixProductMapping> dialogResponse = dialogFactory.ShowProductMappingDialog(data, GetWlOpItems(), new List<Item>(), TelerikTheme, title);

            if (dialogResponse is null || dialogResponse.Response != System.Windows.Forms.DialogResult.OK) // Not valid data, reset view state
            {
                UpdateView();
                return;
            }

            // Set editted values
            mapper.Map(dialogResponse.Data, value);

            // An ID of 0 means an unsaved row kept locally after a failed create, so a confirmed
            // edit retries the create.
            if (value.ID == 0)
            {
                var res = await AddProductMapping(value);

                if (res)
                {
                    // On success AddProductMapping has already added the server's row, so the
                    // local placeholder is removed to avoid a duplicate. For example, a row with
                    // ID 0 whose retry returns ID 42 ends up as a single row with ID 42.
                    productMappingsData.Remove(value);
                    UpdateView();
                }
            }
            else
            {
                await UpdateProductMapping(value);
            }
        }
        private async Task UpdateProductMapping(ZenranixProductMapping data)
        {

            // Sends the already edited row; on failure the in-memory changes stay on the row
            // rather than being reverted.
            var res = await billingDataService.UpdateProductMapping(data);

            if (!res.Success)
            {
                // A failed update marks the row Error, which sorts it to the top of the
                // grid.
                data.ObjectState = Layout.ObjectState.Error;
                dialogHandler.ShowErrors(Translation.GetTranslation("Message"), res.Errors, "Failed to save", ErrorTranslations);
            }
            else
            {
                res.Data.ObjectState = Layout.ObjectState.Unchanged;
            }
            UpdateView();
        }

        /// <summary>
        /// Does nothing without at least one operator. The blank DTO defaults WlOperatorID to 1,
        /// and the dialog edits a fresh presentation object built from it.
        /// </summary>
        public async override void HandleNewEvent()
        {
            if (wlOperators == null || !wlOperators.Any()) return;

            var newDto = new ProductMappingDTO()
            {
                ID = 0,
                Description = "",
                ZenranixProductIdentifier = "",
                ProductID = 0,
                WlOperatorID = 1
            };
            Presentations.ZenranixProductMapping newValue = new Presentations.ZenranixProductMapping(newDto);

            var title = Translation.GetTranslation("New Product Mapping");
            DialogResult<Presentations.ZenranixProductMapping> dialogResponse = dialogFactory.ShowProductMappingDialog(newValue, GetWlOpItems(), new List<Item>(), TelerikTheme, title);

            if (dialogResponse is null || dialogResponse.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // The returned flag is not needed here, because AddProductMapping already updates the
            // list, shows errors and refreshes the view.
            var res = await AddProductMapping(dialogResponse.Data);
        }
        /// <summary>
        /// Returns the service's success flag. On success the server's returned row, marked
        /// Unchanged, is added. On failure the submitted row itself is kept as an Error row so the
        /// user can edit and retry it.
        /// </summary>
        private async Task<bool> AddProductMapping(ZenranixProductMapping data)
        {
            var res = await billingDataService.AddProductMapping(data);

            if (!res.Success)
            {
                // A row already marked Error is in the list, so it is not added twice on a
                // repeated failure.
                if (data.ObjectState != Layout.ObjectState.Error) // Add erronous but edited mapping to list
                {
                    data.ObjectState = Layout.ObjectState.Error;
                    productMappingsData.Add(data);
                }

                var title = Translation.GetTranslation("Failed to save");
                dialogHandler.ShowErrors(Translation.GetTranslation("Message"), res.Errors, title, ErrorTranslations);
            }
            else
            {
                res.Data.ObjectState = Layout.ObjectState.Unchanged;
                productMappingsData.Add(res.Data);
            }
            UpdateView();

            return res.Success;
        }

        public async Task<bool> DeleteProductMapping(ZenranixProductMapping zenranixProductMapping)
        {
            var id = zenranixProductMapping.ID;
            // Unsaved rows are removed only from productMappingsData, with no prompt and no
            // service call.
            if(id == 0) // Deleting new mapping that hasn't been added yet success
            {
                var removeRes = productMappingsData.Remove(zenranixProductMapping);
                return true;
            }

            var boxRes = MessageBox.Show(Translation.GetTranslation("Are you sure that you want to delete mapping"), Translation.GetTranslation("Are you sure?"), MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Only an explicit No aborts; any other box result proceeds to the delete.
            if (boxRes == MessageBoxResult.No)
                return false;

            ResponseDTO res = await billingDataService.DeleteProductMapping(id);

            if (res.Success)
            {
                // Rebuilds the list without every row carrying that ID rather than removing a
                // single instance.
                productMappingsData = productMappingsData.Where(x => x.ID != id).ToList();
                UpdateView();

                return true;
            }
            else
            {
                var title = Translation.GetTranslation("Failed to delete");
                dialogHandler.ShowErrors(Translation.GetTranslation("Message"), res.Errors, title, ErrorTranslations);
                return false;
            }
        }

        public override void Translate()
        {
            // Refreshes only the error message texts; the grid itself is not rebuilt here.
            SetTranslations();
            base.Translate();
        }
        private void UpdateView()
        {
            // Rows pass when no operator filter applies or the operator matches; ID 0 rows always
            // pass. Sorting puts Error rows first, because true sorts above false in descending
            // order, and then orders by ID. For example, IDs 2, 5 and an Error row with ID 7
            // display as 7, 2, 5.
            var dataToUpdate = productMappingsData.Where(x => (!wlOpFilter.HasValue || x.WlOperatorID == wlOpFilter.Value || wlOpFilter == 0) || x.ID == 0)
                .OrderByDescending(x => x.ObjectState == Layout.ObjectState.Error)
                .ThenBy(x => x.ID)
                .ToList();
            // A new collection each time so that the property setter raises the change
            // notification.
            ProductMappings = new ObservableCollection<ZenranixProductMapping>(dataToUpdate);
        }
        /// <summary>
        /// Throws if operators never loaded; the callers return early when wlOperators is null.
        /// </summary>
        private List<Item> GetWlOpItems() => wlOperators.Select(x => new Item(x.ID, x.Name)).ToList();
    }
}
