/*
 * Shows and edits a list of mobiles for one operator, optionally narrowed to one company, in a
 * grid backed by the Mobiles collection. LoadData fetches products, mobiles and companies, fills
 * in each row's display names and marks every row Unchanged. Edits from HandleNewEvent,
 * RowDoubleClick and the grid's selection handlers change rows in place and leave their
 * ObjectState set. SaveData then sends only the rows whose state is not Unchanged to the mobile
 * service and swaps each successful row for the server's copy. The Products and Companies lists
 * loaded here are the lookup tables that every name fill-in and edit dialog reads.
 */
using AutoMapper;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using Events;
using Microsoft.Extensions.Configuration;
using Reseller.Presentations;
using Reseller.Repositories;
using Reseller.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace Reseller.ViewModels
{
    public class ResellerMobileListViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IMobileService mobileService;
        private readonly IProductService productService;
        private readonly IResellerDialog resellerDialog;
        private readonly ICompanyRepository companyRepository;
        /// <summary>
        /// Starts empty, so Add and Remove in SaveData and HandleNewEvent have a collection to work
        /// on before the first load.
        /// </summary>
        private ObservableCollection<Mobile> mobiles = new();
        private Mobile selectedMobile;
        private List<Mobile> selectedMobiles = new();
        /// <summary>
        /// Lookup table for product names and the product choices in the edit dialog; replaced as a
        /// whole on each successful load.
        /// </summary>
        private List<ProductDTO> products = new();
        /// <summary>
        /// Lookup table for company and invoice company names; it keeps its previous contents when
        /// a company fetch fails.
        /// </summary>
        private List<CompanySimpleDTO> companies = new();

        /// <summary>
        /// The base class gets the configuration and event aggregator; the other services are kept
        /// for loading, saving and dialogs.
        /// </summary>
        public ResellerMobileListViewModel(Caliburn.Micro.IEventAggregator eventAggregator, IConfiguration configuration, IDialogHandler dialogHandler, IMobileService mobileService, IProductService productService, IResellerDialog resellerDialog, ICompanyRepository companyRepository)
             : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.mobileService = mobileService;
            this.productService = productService;
            this.resellerDialog = resellerDialog;
            this.companyRepository = companyRepository;
        }

        /// <summary>
        /// LoadData replaces this collection as a whole, which raises the change notice, while
        /// saving and adding change it in place.
        /// </summary>
        public ObservableCollection<Mobile> Mobiles
        {
            get { return mobiles; }
            set
            {
                if (value == mobiles)
                {
                    return;
                }

                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public Mobile SelectedMobile
        {
            get { return selectedMobile; }
            set
            {
                if (selectedMobile == value)
                {
                    return;
                }

                selectedMobile = value;
                NotifyOfPropertyChange(() => SelectedMobile);
            }
        }

        public List<Mobile> SelectedMobiles
        {
            get { return selectedMobiles; }
            set
            {
                if (selectedMobiles == value)
                {
                    return;
                }

                selectedMobiles = value;
                NotifyOfPropertyChange(() => SelectedMobiles);
            }
        }

        public List<ProductDTO> Products
        {
            get { return products; }
            set
            {
                if (products == value)
                {
                    return;
                }

                products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        public List<CompanySimpleDTO> Companies
        {
            get { return companies; }
            set
            {
                if (companies == value)
                {
                    return;
                }

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }


        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Products are fetched first because a failure here, like a failure fetching
                // mobiles, stops the load before any list is replaced.
                var responseProducts = await productService.GetProducts(WloperatorId);

                // Only a filter named IncludeAllCompanies with a value equal to "true", in any
                // letter case, widens the query; any other value, or no such filter, limits it to
                // CompanyId.
                bool includeAll = Filters.Any(x => x.Key == "IncludeAllCompanies" && x.Value.Any(c => c.ToLower() == "true"));
                ResponseDTO<List<Mobile>> response;
                if (includeAll)
                {
                    response = await mobileService.GetMobiles(WloperatorId);

                }
                else
                {
                    response = await mobileService.GetMobiles(WloperatorId, CompanyId);
                }

                // If either call fails, the errors of each failed response go under their own
                // heading and the method returns, leaving Mobiles, Products and Companies as they
                // were.
                if (response.Success == false || responseProducts.Success == false)
                {
                    // Cleared here as well as in the finally block, so the indicator is already
                    // off when the error dialog opens.
                    ShowBusyIndicator = false;
                    var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();

                    if (response.Errors != null)
                    {
                        errors.Add("Reseller Mobil List", response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList());
                    }

                    if (responseProducts.Errors != null)
                    {
                        errors.Add("Reseller Mobil List - Products", responseProducts.Errors.Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList());
                    }


                    dialogHandler.ShowErrors(errors);
                    return;
                }
                // A failed company fetch is not reported; the names are then looked up in the
                // previous Companies list, which is empty before the first successful load.
                var responseCompany = await companyRepository.GetCompanies(WloperatorId);
                if (responseCompany.Success)
                {
                    Companies = responseCompany.Data;
                }

                Products = responseProducts.Data;
                // Each name comes from the first entry with a matching id, or is null when none
                // matches; for example ProductId 5 with no product of Id 5 gives a null
                // ProductName.
                response.Data.ForEach(x =>
                {
                    x.ProductName = Products.Where(p => p.Id == x.ProductId).FirstOrDefault()?.Name;
                    x.CompanyName = Companies.Where(c => c.Id == x.CompanyId).FirstOrDefault()?.DisplayName;
                    if (x.InvoiceCompanyId.HasValue)
                    {
                        x.InvoiceCompanyName = Companies.Where(c => c.Id == x.InvoiceCompanyId.Value).FirstOrDefault()?.DisplayName;
                    }
                    // Marking loaded rows Unchanged keeps SaveData from sending them back until
                    // they are edited.
                    x.ObjectState = ObjectState.Unchanged;
                });
                Mobiles = new ObservableCollection<Mobile>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }

        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // ToList takes a snapshot, because the loop below removes rows from and adds rows
                // to Mobiles.
                var modified = Mobiles
                    .Where(x => x.ObjectState != ObjectState.Unchanged)
                    .ToList();

                var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
                foreach (var mobile in modified)
                {
                    ResponseDTO<Mobile> response;
                    if (mobile.ObjectState == ObjectState.Added)
                    {
                        var m = await mobileService.CreateMobile(mobile);
                        response = m;
                    }
                    else if (mobile.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await mobileService.DeleteMobile(mobile.WlOperatorId, mobile.Id);
                        // A delete response carries no mobile, so it is turned into an empty
                        // ResponseDTO<Mobile>: success with no Data, or the delete's errors.
                        response = deleted.Success ? new ResponseDTO<Mobile> { Success = true } : new ResponseDTO<Mobile>(deleted.Errors);
                    }
                    else
                    {
                        var updated = await mobileService.UpdateMobile(mobile);
                        response = updated;
                    }

                    // On success the local row is removed; when the server returns a mobile it is
                    // added back with its names filled in and state Unchanged. A deleted row
                    // returns no Data, so it leaves the list.
                    if (response.Success)
                    {
                        Mobiles.Remove(mobile);
                        if (response.Data != null)
                        {
                            response.Data.ProductName = Products.Where(p => p.Id == response.Data.ProductId).FirstOrDefault()?.Name;
                            response.Data.CompanyName = Companies.Where(c => c.Id == response.Data.CompanyId).FirstOrDefault()?.DisplayName;
                            if (response.Data.InvoiceCompanyId.HasValue)
                            {
                                response.Data.InvoiceCompanyName = Companies.Where(c => c.Id == response.Data.InvoiceCompanyId.Value).FirstOrDefault()?.DisplayName;
                            }
                            response.Data.ObjectState = ObjectState.Unchanged;
                            Mobiles.Add(response.Data);
                        }
                    }
                    else
                    {
                        // Failed rows are grouped under their Msisdn, or under "New Mobile" when
                        // it is null. Failed rows with the same title have their errors combined.
                        var title = mobile.Msisdn == null ? Translation.GetTranslation("New Mobile") : mobile.Msisdn;
                        var rowErrors = response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList();
                        errors.AddErrors(title, rowErrors);
                    }
                }
                // Failed rows keep their ObjectState and stay in the list, so a later save sends
                // them again; the method returns true only when no row failed.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }


        }

        /// <summary>
        /// Builds a new Added mobile for the current operator and company with an activation time
        /// of now in UTC, and lets the dialog edit it in place.
        /// </summary>
        public override void HandleNewEvent()
        {

            var newConfig = new Mobile
            {
                Id = 0,
                ObjectState = ObjectState.Added,
                WlOperatorId = WloperatorId,
                CompanyId = CompanyId,
                Activated = System.DateTime.UtcNow
            };

            var titleNew = Translation.GetTranslation("New Mobile");
            var result = resellerDialog.EditMobile(newConfig, Companies, Products, titleNew, TelerikTheme);
            // Only a null result or Cancel discards the row; any other dialog result adds it.
            if (result == null || result.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else
            {
                // An invoice company id of 0 means no invoice company and is stored as null.
                if (newConfig.InvoiceCompanyId == 0)
                {
                    newConfig.InvoiceCompanyId = null;
                }
                newConfig.InvoiceCompanyName = newConfig.InvoiceCompanyId.HasValue ? Companies.Where(x => x.Id == newConfig.InvoiceCompanyId.Value)?.FirstOrDefault()?.DisplayName : null;
                newConfig.CompanyName = Companies.Where(x => x.Id == newConfig.CompanyId)?.FirstOrDefault()?.DisplayName;
                newConfig.ProductName = Products.Where(x => x.Id == newConfig.ProductId)?.FirstOrDefault()?.Name;
                // The row is only added to the grid here; it reaches the service on the next
                // SaveData, as an Added row.
                Mobiles.Add(newConfig);
            }


        }
        /// <summary>
        /// Grid handler: after the product of the selected row changes, its shown product name is
        /// looked up again, and is null when no product matches.
        /// </summary>
        public void ProductSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedMobile == null) { return; }
            SelectedMobile.ProductName = Products.Where(x => x.Id == SelectedMobile.ProductId).FirstOrDefault()?.Name;
        }
        public void CompanySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedMobile == null) { return; }
            // This handler, and the invoice company one below, take the company's Name, whereas
            // loading, saving and the dialogs take DisplayName.
            SelectedMobile.CompanyName = Companies.Where(x => x.Id == SelectedMobile.CompanyId).FirstOrDefault()?.Name;
        }

        /// <summary>
        /// A cleared invoice company also clears its shown name.
        /// </summary>
        public void InvoiceCompanySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedMobile == null) { return; }

            if (SelectedMobile.InvoiceCompanyId.HasValue)
            {
                SelectedMobile.InvoiceCompanyName = Companies.Where(x => x.Id == SelectedMobile.InvoiceCompanyId.Value).FirstOrDefault()?.Name;
            }
            else
            {
                SelectedMobile.InvoiceCompanyName = null;
            }

        }

        /// <summary>
        /// Does nothing without a selected row; otherwise opens the history dialog for that
        /// mobile's Id.
        /// </summary>
        public void ShowMobileHistory()
        {
            if (SelectedMobile == null)
            {
                return;
            }
            var title = Translation.GetTranslation("Reseller Mobile History");
            resellerDialog.ShowMobileHistory(SelectedMobile.Id, title);
        }

        /// <summary>
        /// The base handler runs first so the reload sees whatever filter state it sets; a change
        /// to the IncludeAllCompanies filter therefore takes effect on this reload.
        /// </summary>
        public override async void Handle(FilteringEvent message)
        {
            base.Handle(message);

            await LoadData();
        }

        public void RowDoubleClick(Mobile configValue)
        {
            // A copy is taken before the dialog edits the row in place, so a cancelled edit can be
            // undone.
            var originalValue = new Mobile();
            var existingState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, originalValue);

            var title = string.Format("{0}: {1}", Translation.GetTranslation("Edit"), configValue.Id);

            var result = resellerDialog.EditMobile(configValue, Companies, Products, title, TelerikTheme);
            // Any result but OK copies the saved values back, and the ObjectState read before the
            // dialog is put back explicitly, so a cancelled edit leaves the row in the state it
            // had before.
            if (result == null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(originalValue, configValue);
                configValue.ObjectState = existingState;
            }

            // An invoice company id of 0 is treated as none and stored as null, as it is for new
            // rows. After that the three names are looked up again from the ids.
            if (configValue.InvoiceCompanyId == 0)
            {
                configValue.InvoiceCompanyId = null;
            }
            configValue.InvoiceCompanyName = configValue.InvoiceCompanyId.HasValue ? Companies.Where(x => x.Id == configValue.InvoiceCompanyId.Value)?.FirstOrDefault()?.DisplayName : null;
            configValue.CompanyName = Companies.Where(x => x.Id == configValue.CompanyId)?.FirstOrDefault()?.DisplayName;
            configValue.ProductName = Products.Where(x => x.Id == configValue.ProductId)?.FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Called when the cost price percent changes; the selected mobile recalculates its cost
        /// price, and nothing happens without a selection.
        /// </summary>
        internal void CostPricePercentChange()
        {
            SelectedMobile?.CalculateCostPrice();
        }
        /// <summary>
        /// The reverse of the method above: a changed cost price makes the selected mobile
        /// recalculate its percentage.
        /// </summary>
        internal void CostPriceChanged()
        {
            SelectedMobile?.CalculateCostPricePercentage();
        }
    }
}
