/*
 * Runs a WPF product-editing screen for one company. InitializeProduct fetches a product's
 * details, maps them into an editable Product, and builds checkable lists of service codes and of
 * country zones for the selected communication area. View actions such as checkbox toggles,
 * searches, tab changes, templates and deletions change Product and SelectedComArea in place, then
 * rebuild the derived lists and raise change notices. A SaveEvent maps the edited prices and areas
 * back to DTO lists, sends them to the service and reloads from the returned product. ContractData
 * must be set and InitializeProduct must have run before most members are used, because they read
 * both.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Telerik.Windows.Controls;
using CustomerContracts.Configuration;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.PresentationTypes;
using CustomerContracts.Services;
using Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace CustomerContracts.ViewModels
{
    /// <summary>
    /// The constructor subscribes the instance to the aggregator for the four handled event types,
    /// and only TryClose removes that subscription.
    /// </summary>
    public class ProductViewModel : Screen,
        IHandle<SaveEvent>,
        IHandle<ThemeChangedEvent>,
        IHandle<CompanyChangedEvent>,
        IHandle<FilteringEvent>
    {
        private readonly ICustomerContractsService customerContractsService;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// Optional. When it is null, AllowEditContractProduct treats the user as allowed to edit.
        /// </summary>
        private readonly Authentication.ITokenManager tokenManager;
        private readonly IMapper mapper;
        private readonly IDialogHandler dialogHandler;
        private readonly ITemplateService templateService;
        /// <summary>
        /// Backing field of Product. ShowErrorMessageDialog and CreateTemplate read this field
        /// directly instead of going through the property.
        /// </summary>
        private Product product;
        /// <summary>
        /// The values 0 and 1 are meant to line up with tab indexes, because ChangedZoneTab casts
        /// the tab control's SelectedIndex straight into this enum.
        /// </summary>
        public enum SelectedTab { FromZones, ToZones };

        /// <summary>
        /// The DTO exactly as returned by GetProductDetails, before mapping. GenerateHash
        /// serializes this, not the edited Product.
        /// </summary>
        private ProductDTO originalProduct;

        public ProductViewModel(IEventAggregator eventAggregator, ICustomerContractsService customerContractsService, IMapper mapper, IDialogHandler dialogHandler, ITemplateService templateService, Authentication.ITokenManager tokenManager = null)
        {
            this.eventAggregator = eventAggregator;
            this.eventAggregator.Subscribe(this);
            this.customerContractsService = customerContractsService;
            this.tokenManager = tokenManager;
            this.mapper = mapper;
            this.dialogHandler = dialogHandler;
            this.templateService = templateService;
        }
        public ProductDTO OriginalProduct { get => originalProduct; set => originalProduct = value; }
        private string zoneSearch;
        private string serviceCodeSearch;
        public string ZoneSearch { get => zoneSearch; set => zoneSearch = value; }
        public string ServiceCodeSearch { get => serviceCodeSearch; set => serviceCodeSearch = value; }

        private List<CountryCodeListItem> countryCodeList = null;
        private bool showBusyIndicator = false;
        /// <summary>
        /// Snapshot that the Product setter refills on every new assignment. TryClose writes it
        /// back to discard unsaved edits.
        /// </summary>
        private Product unchanged = new Product();
        private List<Product> allProducts = null;

        private int parentProductId = 0;
        /// <summary>
        /// Company id passed to GetProductDetails and UpdateProduct, and given to an area when it
        /// is made non-global. A CompanyChangedEvent replaces it.
        /// </summary>
        private int selectedCompany = 0;

        /// <summary>
        /// Set by a FilteringEvent. When true, HideCommunicationAreas shows every area regardless
        /// of its dates.
        /// </summary>
        private bool showAllComAreas = false;

        public int CurrentCompany { get => selectedCompany; set => selectedCompany = value; }
        public int ParentProductId { get => parentProductId; set => parentProductId = value; }

        public Product Product
        {
            get => product;
            set
            {
                // This is a reference check, so assigning the same instance again neither retakes
                // the snapshot nor raises a notice.
                if (product == value) return;
                product = value;
                // A new Product receives the assigned one's values through UpdateValues, which
                // gives TryClose a state to restore.
                unchanged = new Product();
                unchanged.UpdateValues(product);
                NotifyOfPropertyChange(() => Product);
            }
        }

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

        private ContractDataDTO contractData;
        public ContractDataDTO ContractData
        {
            get => contractData;
            set
            {
                // The company search list is rebuilt from the new contract data before the data is
                // stored.
                CompanySearchList = value.Companies.ToList();
                contractData = value;

                NotifyOfPropertyChange(() => CompanySearchList);
                NotifyOfPropertyChange(() => ContractData);
                NotifyOfPropertyChange(() => serviceCodes);
                // ServiceCodes and the service-code bindings derive from ContractData, so they are
                // told to re-read.
                NotifyOfPropertyChange(() => ServiceCodeItems);
                NotifyOfPropertyChange(() => ServiceCodes);
            }
        }
        private ProductZoneFrom selectedZoneFrom;
        public ProductZoneFrom SelectedZoneFrom
        {
            get => selectedZoneFrom;
            set
            {
                if (selectedZoneFrom == value) return;
                selectedZoneFrom = value;
                NotifyOfPropertyChange(() => SelectedZoneFrom);
            }
        }
        private ProductZoneTo selectedZoneTo;
        public ProductZoneTo SelectedZoneTo
        {
            get => selectedZoneTo;
            set
            {
                if (selectedZoneTo == value) return;
                selectedZoneTo = value;
                NotifyOfPropertyChange(() => SelectedZoneTo);
            }
        }
        /// <summary>
        /// Serializes OriginalProduct to compact JSON with OrderedContractResolver and MD5-hashes
        /// the JSON bytes in the default encoding. It then returns the 16 hash bytes decoded back
        /// through that same encoding as a string. The result depends only on the loaded DTO, so
        /// edits made to Product since loading don't change it.
        /// </summary>
        public string GenerateHash()
        {
            var jsonSerializerSettings = new JsonSerializerSettings { ContractResolver = new OrderedContractResolver() };
            var str = JsonConvert.SerializeObject(originalProduct, Formatting.None, jsonSerializerSettings);
            var inputBytes = Encoding.Default.GetBytes(str);
            using MD5 md5 = MD5.Create();
            var hash = md5.ComputeHash(inputBytes);
            var poststring = Encoding.Default.GetString(hash);
            return poststring;
        }

        private ProductPrice selectedPrice;

        public List<CountryCodeListItem> CountryCodeItems
        {
            get => countryCodeList;
        }
        /// <summary>
        /// Recomputed on every read from ServiceCodeItems. The ServiceCodeItems setter raises this
        /// property's notice whenever that list is replaced.
        /// </summary>
        public List<ServiceCodeDTO> SelectableServiceCodes
        {
            get
            {
                return ServiceCodeItems.Where(x => x.IsChecked)
                    .Select(x => x.ServiceCode)
                    .ToList();
            }
        }
        /// <summary>
        /// Lists every PriceGroup value in declaration order, for a picker.
        /// </summary>
        public List<PriceGroup> PriceGroupTypes
        {
            get
            {
                return Enum.GetValues(typeof(PriceGroup)).Cast<PriceGroup>().ToList();
            }
        }
        /// <summary>
        /// These backing lists stay null until UpdateSelectableZones or a zone search builds them.
        /// A CompanyChangedEvent sets both back to null.
        /// </summary>
        private List<CountryCodeListItem> fromZoneCountries = null;
        private List<CountryCodeListItem> toZoneCountries = null;
        private List<ServiceCodeItem> serviceCodes = null;
        public List<CountryCodeListItem> CountryCodeItemsFrom
        {
            get
            {
                // Each read returns a new list with checked items first, then sorted by name.
                // Adding to or removing from the returned list leaves the backing field unchanged.
                if (fromZoneCountries != null)
                {
                    return fromZoneCountries.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();
                }
                else
                    return new List<CountryCodeListItem>();
            }
            set
            {
                // A freshly built list never equals the stored one by reference, so every rebuild
                // raises the notice.
                if (fromZoneCountries == value)
                    return;
                fromZoneCountries = value;
                NotifyOfPropertyChange("CountryCodeItemsFrom");
            }
        }
        public List<CountryCodeListItem> CountryCodeItemsTo
        {
            get
            {
                if (toZoneCountries != null)
                {
                    return toZoneCountries.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();
                }
                else
                    return new List<CountryCodeListItem>();
            }
            set
            {
                if (toZoneCountries == value)
                    return;
                toZoneCountries = value;
                NotifyOfPropertyChange("CountryCodeItemsTo");
            }
        }

        public List<ServiceCodeItem> ServiceCodeItems
        {
            get => serviceCodes;
            set
            {
                if (serviceCodes == value)
                    return;

                // Stores a sorted copy, not the list passed in, with checked codes first and then
                // sorted by name.
                serviceCodes = value.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();

                NotifyOfPropertyChange("ServiceCodeItems");
                NotifyOfPropertyChange(() => SelectableServiceCodes);
            }
        }

        /// <summary>
        /// The areas shown in the view. HideCommunicationAreas fills it with either all of
        /// Product.CommunicationObsAreas or the subset that is current by date.
        /// </summary>
        private List<CommunicationArea> availableCommunicationArea = new List<CommunicationArea>();

        public List<CommunicationArea> AvailableCommunicationArea
        {
            get => availableCommunicationArea; 
            set
            {
                if (availableCommunicationArea == value)
                    return;
                availableCommunicationArea = value;
                NotifyOfPropertyChange(() => AvailableCommunicationArea);
            }
        }

        /// <summary>
        /// Creates a new ServiceCodeItem for each contract service code whose lower-cased name
        /// followed by its id contains the filter, and checks those the product already has. For
        /// example, the filter "post1" matches a code named "Post" with id 12, because "post12"
        /// contains it. The filter is not lower-cased here, so callers pass it lower-cased already.
        /// The empty default keeps every code.
        /// </summary>
        public void InitializeServiceCodeItems(string filter = "")
        {
            List<ServiceCodeItem> serviceCodeList = contractData.ServiceCodes
                .Where(x => (x.Name + x.Id.ToString()).ToLower().Contains(filter) || filter == "")
                .Select(x => new ServiceCodeItem(x)).ToList();
           
            var productServiceCodes = Product.ProductServiceCodes.Select(x => x.ServiceCodeId);
            if (productServiceCodes.Any())
            {
                serviceCodeList.ForEach(x =>
                {
                    if (productServiceCodes.Contains(x.ServiceCode.Id))
                    {
                        x.IsChecked = true;
                    }
                });
            }

            this.ServiceCodeItems = serviceCodeList;
            // The count covers only the filtered list, so a search that hides checked codes also
            // lowers the number shown in the title.
            ServiceCodeTitle = $"Servicekoder ({ServiceCodeItems.Count(x => x.IsChecked)})";
        }

        /// <summary>
        /// Builds one item per country code, and all items share one enabled flag. Items are
        /// enabled when the selected area is new (Id 0) or company-specific (CompanyId non-zero),
        /// the user may edit products, and the area is not locked. The
        /// Product_Edit_CheckedAreasLocked right overrides all of that. For example, a saved global
        /// area with Id 5 and CompanyId 0 yields disabled items unless that right is held. Requires
        /// SelectedComArea to be set.
        /// </summary>
        private List<CountryCodeListItem> CreateListOfCheckableZones(IEnumerable<int> alreadyChecked, string filter = "")
        {
            bool isEnabled = (SelectedComArea.Id == 0 || SelectedComArea.CompanyId != 0);
            isEnabled &= AllowEditContractProduct;

            if (SelectedComArea.IsLocked)
            {
                isEnabled = false;
            }

            if (tokenManager.ValidateEmployeeAccessToFunction((int)FunctionDTO.Product_Edit_CheckedAreasLocked))
            {
                isEnabled = true;
            }

            // The filter is matched against name, both ISO codes and the numeric code joined and
            // lower-cased, so typing either ISO code or the number finds a country.
            var retList = CountryCodes
                       .Where( x => (x.Name + x.Iso3Code + x.Iso2Code + x.Code.ToString()).ToLower().Contains(filter) || filter == "" )
                       .Select(c => new CountryCodeListItem(c, isEnabled))
                       .ToList();

            retList.ForEach(x =>
            {
                if (alreadyChecked.Contains(x.CountryCode.Id))
                {
                    x.IsChecked = true;
                }
            });

            return retList.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Once a multi-select combo has no selected items left, this forces its SelectedValue to
        /// 0.
        /// </summary>
        public void SetToZeroWhenClearSel(RadComboBox source, EventArgs e)
        {
            if (source.SelectedItems.Count == 0)
            {
                source.SelectedValue = 0;
            }
        }

        /// <summary>
        /// Each read returns a new name-sorted list, or null while ContractData is unset.
        /// </summary>
        public List<CountryCodeDTO> CountryCodes
        {
            get => ContractData != null ? ContractData.CountryCodes.OrderBy(c => c.Name).ToList() : null;
        }
        public List<ServiceCodeDTO> ServiceCodes
        {
            get => ContractData != null ? ContractData.ServiceCodes.OrderBy(c => c.Name).ToList() : null;
        }

        /// <summary>
        /// The title shows the zone count only when the selected area has at least one zone.
        /// </summary>
        public string FromZoneTitle
        {
            get => SelectedComArea == null || SelectedComArea.FromZones.Count == 0 ? "Fra zoner" : $"Fra zoner ({SelectedComArea.FromZones.Count})";
        }

        public string ToZoneTitle
        {
            get => SelectedComArea == null || SelectedComArea.ToZones.Count == 0 ? "Til zoner" : $"Til zoner ({SelectedComArea.ToZones.Count})";
        }

        private List<CompanyDTO> searchCompanies;

        public List<CompanyDTO> CompanySearchList
        {
            get => searchCompanies;
            set
            {
                searchCompanies = value;
                NotifyOfPropertyChange(() => CompanySearchList);
            }
        }
        public List<Product> AllProducts
        {
            get => allProducts;
            set
            {
                allProducts = value;
                NotifyOfPropertyChange(() => AllProducts);
            }
        }
        private List<ServiceCodeDTO> searchServiceCodes;

        public List<ServiceCodeDTO> ServiceCodeSearchList
        {
            get => searchServiceCodes;
            set
            {
                searchServiceCodes = value;
                NotifyOfPropertyChange(() => ServiceCodeSearchList);
            }
        }
        private List<CommunicationAreaTemplate> templates;

        public List<CommunicationAreaTemplate> Templates
        {
            get => templates;
            set
            {
                if (templates == value) return;
                this.templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }

        private CommunicationAreaTemplate selectedTempate;
        public CommunicationAreaTemplate SelectedTemplate
        {
            get => selectedTempate;
            set
            {
                if (value == selectedTempate) return;

                this.selectedTempate = value;
                NotifyOfPropertyChange(() => SelectedTemplate);
            }
        }

        private bool enableApplyTemplate = false;
        public bool EnableApplyTemplate
        {
            get => enableApplyTemplate;
            set
            {
                if (value == enableApplyTemplate) return;

                enableApplyTemplate = value;
                NotifyOfPropertyChange(() => EnableApplyTemplate);
            }
        }

        private bool enableClearBtn = false;
        public bool EnableClearBtn
        {
            get => enableClearBtn;
            set
            {
                if (value == enableClearBtn) return;

                enableClearBtn = value;
                NotifyOfPropertyChange(() => EnableClearBtn);
            }
        }
        private string serviceCodeTitle = "Servicekoder";

        public string ServiceCodeTitle
        {
            get => serviceCodeTitle; set
            {
                if (value == serviceCodeTitle) return;
                serviceCodeTitle = value;
                NotifyOfPropertyChange(() => ServiceCodeTitle);
            }
        }

        public void ClearFromZones(object source, EventArgs events)
        {
            // Empties the existing list in place, so the area keeps the same list instance. The
            // rebuild then shows every zone unchecked.
            this.SelectedComArea.FromZones.RemoveAll(x => true);
            UpdateSelectableZones();
        }

        public void ClearToZones(object source, EventArgs events)
        {
            this.SelectedComArea.ToZones.RemoveAll(x => true);
            UpdateSelectableZones();
        }

        /// <summary>
        /// Only prod.Id and prod.WLOperatorId are read from the argument. The product is refetched
        /// for CurrentCompany and mapped into a new editable Product, which also retakes the close
        /// snapshot. Templates for the operator are loaded before the service-code and area lists
        /// are rebuilt. Any unsaved edits on the current Product are replaced.
        /// </summary>
        public async Task InitializeProduct(Product prod)
        {
            this.ShowBusyIndicator = true;
            OriginalProduct = await customerContractsService.GetProductDetails(prod.Id, CurrentCompany);
            this.Product = mapper.Map<Product>(OriginalProduct);

            // A failed template request leaves Templates as it was and shows no error.
            await GetTemplates(prod.WLOperatorId);

            this.InitializeServiceCodeItems();
            this.InitializeCommunicationAreas();
            this.ShowBusyIndicator = false;
        }

        /// <summary>
        /// Wraps each area DTO in a CommunicationArea. An area with CompanyId 0 is global and not
        /// editable unless the Product_Edit_CheckedAreasLocked right is held. Prices are then
        /// wrapped into the observable PriceList, with each price's area name looked up by id.
        /// PriceList and CommunicationObsAreas are the collections that a save maps back to DTOs.
        /// </summary>
        private void InitializeCommunicationAreas()
        {
            List<CommunicationArea> communicationAreas = Product.CommunicationAreas.Select(x => new CommunicationArea(x)).ToList();

            foreach (CommunicationArea communicationArea in communicationAreas)
            {
                communicationArea.IsGlobal = communicationArea.CompanyId == 0;
                communicationArea.CanEdit = !communicationArea.IsGlobal;
                if (tokenManager.ValidateEmployeeAccessToFunction((int)FunctionDTO.Product_Edit_CheckedAreasLocked))
                {
                    communicationArea.CanEdit = true;
                }
            }
            List<ProductPrice> PriceList = Product.Prices.Select(x => new ProductPrice(x)).ToList();
            Product.PriceList = new System.Collections.ObjectModel.ObservableCollection<ProductPrice>(PriceList);
            
            foreach(var productPrice in Product.PriceList)
            {
                // A price whose area id matches no area gets an empty name rather than null.
                productPrice.CommunicationAreaName = communicationAreas.Where(x => x.Id == productPrice.CommunicationAreaId).FirstOrDefault()?.Name ?? "";
            }

            this.AvailableCommunicationArea = communicationAreas;
            // The observable collection holds the same CommunicationArea objects as
            // AvailableCommunicationArea, so edits made through either view reach both.
            Product.CommunicationObsAreas = new System.Collections.ObjectModel.ObservableCollection<CommunicationArea>(communicationAreas);

            HideCommunicationAreas();
            NotifyOfPropertyChange(() => Product);
        }

        /// <summary>
        /// Shows an area when the current UTC time falls within its start and end dates. A missing
        /// bound counts as open, and both bounds are inclusive. For example, a start of yesterday
        /// with no end is shown, while an end of yesterday or a start of tomorrow is hidden. Each
        /// call assigns a new list, so bindings always get a change notice.
        /// </summary>
        private void HideCommunicationAreas()
        {
            if (this.showAllComAreas)
            {
                this.AvailableCommunicationArea = Product.CommunicationObsAreas.ToList();
            }
            else
            {
                List<CommunicationArea> filteredlist = new List<CommunicationArea>();

                foreach (CommunicationArea communicationArea in Product.CommunicationObsAreas)
                {
                    bool isValidArea = false;

                    // The area is valid if it has no valid dates.
                    if (communicationArea.StartDate == null && communicationArea.EndDate == null)
                    {
                        isValidArea = true;
                    }

                    //The area is valid if created area is in an indefinite interval
                    else if (communicationArea.StartDate != null && communicationArea.StartDate <= DateTime.UtcNow && communicationArea.EndDate == null)
                    {
                        isValidArea = true;
                    }

                    //The area is valid if it can only end and the end dates are not exceded.
                    else if (communicationArea.StartDate == null && communicationArea.EndDate != null && communicationArea.EndDate >= DateTime.UtcNow)
                    {
                        isValidArea = true;
                    }

                    else if (communicationArea.StartDate != null && communicationArea.EndDate != null && communicationArea.StartDate <= DateTime.UtcNow && communicationArea.EndDate >= DateTime.UtcNow)
                    {
                        // Both bounds are set, and the area counts only when now lies between them
                        // inclusively.
                        isValidArea = true;
                    }

                    // An area with only a future start, or with any end date in the past, matches
                    // no branch and is left out.
                    if(isValidArea)
                    {
                        filteredlist.Add(communicationArea);
                    }
                }
                this.AvailableCommunicationArea = filteredlist;
            }
        }


        /// <summary>
        /// Replaces Templates only when the request succeeds.
        /// </summary>
        private async Task GetTemplates(int wlOperatorId)
        {
            ResponseDTO<List<CommunicationAreaTemplate>> response = await this.templateService.GetTemplates(wlOperatorId);

            if (!response.Success)
            {
                return;
            }

            this.Templates = response.Data;
        }

        public void ZoneCheckBox_Toggled(CheckBox checkbox)
        {
            if (checkbox is null) return;
            var codeItem = checkbox.DataContext as CountryCodeListItem;

            // A null IsChecked counts as unchecked and removes the zone.
            var isChecked = checkbox.IsChecked ?? false;
            EditZoneList(codeItem.Id, isChecked);
        }

        /// <summary>
        /// The active tab decides whether the From or To list of the selected area is changed.
        /// Adding does not check for an existing entry, while removing drops every entry with that
        /// country id. The lists are not rebuilt; the getters re-sort the same items, so a toggled
        /// item moves into or out of the checked group.
        /// </summary>
        private void EditZoneList(int countryCodeId, bool addTo)
        {
            if (this.activeTab == SelectedTab.FromZones)
            {
                if (addTo)
                {
                    this.SelectedComArea.FromZones.Add(new CommunicationAreaFromZoneDTO()
                    {
                        CountryCodeId = countryCodeId
                    });
                } else
                {
                    this.SelectedComArea.FromZones.RemoveAll(x => x.CountryCodeId == countryCodeId);
                }
                NotifyOfPropertyChange(() => CountryCodeItemsFrom);
                NotifyOfPropertyChange(() => FromZoneTitle);

            } else if (this.activeTab == SelectedTab.ToZones)
            {
                if (addTo)
                {
                    this.SelectedComArea.ToZones.Add(new CommunicationAreaToZoneDTO()
                    {
                        CountryCodeId = countryCodeId
                    });
                } else
                {
                    this.SelectedComArea.ToZones.RemoveAll(x => x.CountryCodeId == countryCodeId);
                }
                NotifyOfPropertyChange(() => CountryCodeItemsTo);
                NotifyOfPropertyChange(() => ToZoneTitle);
            }
        }

        /// <summary>
        /// Defaults to FromZones (value 0) until ChangedZoneTab first runs.
        /// </summary>
        private SelectedTab activeTab;
        private Theme telerikTheme = null;

        /// <summary>
        /// Recomputes CanEdit for the selected area: it is editable unless it is global or locked,
        /// and the locked-areas right overrides both. The method then updates both button flags and
        /// rebuilds both zone lists unfiltered, so any search filter previously applied to the
        /// lists is dropped.
        /// </summary>
        public void UpdateSelectableZones()
        {
            if (this.SelectedComArea == null)
                return;
            
            SelectedComArea.CanEdit = true;

            if ((SelectedComArea.CompanyId == 0) || SelectedComArea.IsLocked)
            {
                SelectedComArea.CanEdit = false;
            }

            if (tokenManager.ValidateEmployeeAccessToFunction((int)FunctionDTO.Product_Edit_CheckedAreasLocked))
            {
                SelectedComArea.CanEdit = true;
            }

            UpdateApplyTemplateBtn();
            UpdateEnableClearBtn();

            var currentFromZones = this.SelectedComArea.FromZones.Select(x => x.CountryCodeId);
            var currentToZones = this.SelectedComArea.ToZones.Select(x => x.CountryCodeId);
            this.CountryCodeItemsFrom = CreateListOfCheckableZones(currentFromZones);
            this.CountryCodeItemsTo = CreateListOfCheckableZones(currentToZones);

            NotifyOfPropertyChange(() => SelectedComArea);
            NotifyOfPropertyChange(() => ToZoneTitle);
            NotifyOfPropertyChange(() => FromZoneTitle);
            
        }


        public void ChangedZoneTab(RadTabControl source, EventArgs events)
        {
            // An index of -1 means no tab is selected and is ignored. An index of 0 maps to From
            // and 1 maps to To.
            if (source.SelectedIndex == -1)
            {
                return;
            }
            activeTab = (SelectedTab)source.SelectedIndex;
        }

        //Search for From/To Zone
        public void ZoneSearch_TextChanged(TextBox source, TextChangedEventArgs events)
        {
            // Both lists are filtered with the same text whichever tab is active. Checks still
            // come from the area's current zones, so checked zones that match the filter stay
            // checked.
            string lowerCaseFilter = source.Text.ToLower();
            var currentFromZones = this.SelectedComArea.FromZones.Select(x => x.CountryCodeId);
            var currentToZones = this.SelectedComArea.ToZones.Select(x => x.CountryCodeId);
            this.CountryCodeItemsFrom = CreateListOfCheckableZones(currentFromZones, lowerCaseFilter);
            this.CountryCodeItemsTo = CreateListOfCheckableZones(currentToZones, lowerCaseFilter);
        }

        public void ServiceCode_SearchTextChanged(TextBox source, TextChangedEventArgs events)
        {
            string lowerCaseFilter = source.Text.ToLower();
            // Rebuilds the items from ContractData, so any check state not yet recorded in Product
            // would be lost. ServiceCode_Checked records every toggle in Product first.
            InitializeServiceCodeItems(lowerCaseFilter);
        }

        /// <summary>
        /// Keeps three things in step: the item's flag, the product's service codes, and the list
        /// order with its title count.
        /// </summary>
        public void ServiceCode_Checked(CheckBox checkbox)
        {
            if (checkbox is null) return;
            var codeItem = checkbox.DataContext as ServiceCodeItem;

            codeItem.IsChecked = checkbox.IsChecked ?? false;
            if (checkbox.IsChecked.Value)
            {
                Product.AddServiceCode(codeItem.ServiceCode.Id);
            }
            else
            {
                Product.RemoveServiceCode(codeItem.ServiceCode.Id);
            }

            // A new list instance passes the setter's reference check, so the setter re-sorts it
            // and notifies both ServiceCodeItems and SelectableServiceCodes.
            ServiceCodeItems = ServiceCodeItems.OrderByDescending(x => x.IsChecked).ThenBy(x => x.Name).ToList();
            ServiceCodeTitle = $"Servicekoder ({ServiceCodeItems.Count(x => x.IsChecked)})";
        }

        /// <summary>
        /// Checking the box makes the area global (CompanyId 0), and unchecking gives it
        /// CurrentCompany. CanEdit stays as it was until UpdateSelectableZones runs again.
        /// </summary>
        public void ToggleComAreaGlobal(CheckBox chkBox)
        {
            if (chkBox is null)
            {
                return;
            }

            if (chkBox.DataContext is not CommunicationArea comArea)
            {
                return;
            }

            if (chkBox.IsChecked.Value)
            {
                comArea.CompanyId = 0;
            }
            else
            {
                comArea.CompanyId = CurrentCompany;
            }
            comArea.IsGlobal = comArea.CompanyId == 0;
        }

        private CommunicationArea selectedComArea;
        /// <summary>
        /// The setter only raises notices. The zone list getters keep returning the previous area's
        /// items until UpdateSelectableZones or a search rebuilds them.
        /// </summary>
        public CommunicationArea SelectedComArea
        {
            get => selectedComArea;
            set
            {
                if (selectedComArea == value)
                    return;

                selectedComArea = value;
                this.NotifyOfPropertyChange("SelectedComArea");

                NotifyOfPropertyChange(() => CountryCodeItemsFrom);
                NotifyOfPropertyChange(() => CountryCodeItemsTo);
                NotifyOfPropertyChange(() => FromZoneTitle);
                NotifyOfPropertyChange(() => ToZoneTitle);
            }
        }

        public ProductPrice SelectedPrice
        {
            get => selectedPrice; set
            {
                if (selectedPrice == value)
                    return;
                selectedPrice = value;
                NotifyOfPropertyChange(() => SelectedPrice);
            }
        }

        /// <summary>
        /// The grid's own delete is always cancelled. Stored
        /// prices (with Created set) get a tombstone timestamp that is set only once. New, unsaved
        /// prices are removed from the price list and mark the product dirty.
        /// </summary>
        public void DeletePrices(RadGridView sender, GridViewDeletingEventArgs e)
        {
            var isdirty = false;
            if (e is not null)
            {
                var addedItems = new List<ProductPrice>();
                foreach (var item in e.Items)
                {
                    if (item is ProductPrice price)
                    {
                        // A price with Created set stays in PriceList with a TombStone, and that
                        // entry goes into Prices on the next save. Deleting it again keeps the
                        // first timestamp and does not mark the product dirty.
                        if (price.Created.HasValue)
                        {
                            if (!price.TombStone.HasValue)
                            {
                                price.TombStone = DateTime.UtcNow;
                                isdirty = true;
                            }
                        }
                        else
                        {
                            addedItems.Add(price);
                        }
                    }
                }
                foreach (var item in addedItems)
                {
                    Product.PriceList.Remove(item);
                    isdirty = true;
                }
            }
            e.Cancel = true;
            if (isdirty)
            {
                NotifyOfPropertyChange(() => Product);
            }

        }

        /// <summary>
        /// Saves the product for CurrentCompany. ShowBusyIndicator works as a guard, so a save that
        /// arrives while a load or another save is in progress is dropped. The finally block clears
        /// the flag even when UpdateProduct throws. On success, Product is replaced, which retakes
        /// the snapshot, and the lists are rebuilt before SaveDoneEvent is published. The date
        /// filter is reapplied whether or not the save succeeded.
        /// </summary>
        public async void Handle(SaveEvent message)
        {
            // The && binds tighter than ||. The event is skipped when there is no product, or when
            // it names a viewmodel type other than this one. A null ViewModelType reaches every
            // screen.
            if (Product == null || message.ViewModelType != null && message.ViewModelType != GetType()) return;

            if (ShowBusyIndicator)
            {
                return;
            }

            ShowBusyIndicator = true;

            this.MapCommunicationAreas();

            // Both DTO lists are rebuilt from the editable collections right before sending, so
            // the tombstoned prices and any new areas go out with this save.
            Product.Prices = mapper.Map<List<ProductPriceDTO>>(Product.PriceList);
            Product.CommunicationAreas = mapper.Map<List<CommunicationAreaDTO>>(Product.CommunicationObsAreas.ToList());
        
            ResponseDTO<Product> result;
            try
            {
                result = await customerContractsService.UpdateProduct(Product, CurrentCompany);
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
            if (result.Success && result.Data is not null)
            {
                Product = result.Data;
                this.InitializeServiceCodeItems();
                this.InitializeCommunicationAreas();
                
                // The returned product is marked Unchanged, so TryClose does not restore over it.
                Product.ObjectState = ObjectState.Unchanged;
               
                if(this.eventAggregator is not null)
                {
                    await this.eventAggregator.PublishOnUIThreadAsync(new SaveDoneEvent(message));
                }
            }
            else
            {
                // A failed result with a null Errors list shows no dialog.
                if (result.Errors != null)
                {
                    ShowErrorMessageDialog(result);
                }
            }

            this.HideCommunicationAreas();
        }

        /// <summary>
        /// Walks the displayed areas and appends each unsaved one (Id 0) that is not already in
        /// CommunicationObsAreas as a newly mapped CommunicationArea. A null mapping result is
        /// skipped.
        /// </summary>
        private void MapCommunicationAreas()
        {
            foreach (var area in this.AvailableCommunicationArea)
            {
                CommunicationArea newArea;
                if (area.Id == 0)
                {
                    if (this.Product.CommunicationObsAreas.Contains(area))
                    {
                        continue;
                    }
                    newArea = mapper.Map<CommunicationArea>(area);
                    if (newArea == null)
                    {
                        continue;
                    }
                    this.Product.CommunicationObsAreas.Add(newArea);
                }
                else
                {
                    newArea = Product.CommunicationObsAreas.Where(x => x.Id == area.Id).FirstOrDefault();
                    if (newArea == null)
                        continue;

                    newArea = mapper.Map<CommunicationArea>(area);
                }
            }
        }

        public Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// The event's theme name is only checked for being non-blank. The theme actually applied
        /// comes from StyleManager.ApplicationTheme, and it is set only when it differs from the
        /// current one.
        /// </summary>
        public void Handle(ThemeChangedEvent e)
        {
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                var theme = StyleManager.ApplicationTheme;
                if (theme is not null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                }
            }
        }

        /// <summary>
        /// Grouped errors keep their group keys. Without groups, every error is listed under the
        /// product's name, which is also the dialog title. Numeric error codes become strings.
        /// </summary>
        private void ShowErrorMessageDialog(ResponseDTO response)
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
            if (response.GroupedErrors.Any())
            {
                foreach (var errorType in response.GroupedErrors)
                {
                    errors.Add(errorType.Key,
                        errorType.Value.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                }
            }
            else
            {
                errors.Add(product.Name, response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
            }


            dialogHandler.ShowErrors(errors, product.Name);

        }

        /// <summary>
        /// Unsubscribes first, so no events arrive during teardown. Unsaved edits are undone by
        /// copying the snapshot back. That snapshot comes from the last Product assignment, which
        /// happens after a load or a successful save.
        /// </summary>
        public override void TryClose(bool? dialogResult = null)
        {
            eventAggregator.Unsubscribe(this);
            if (Product.ObjectState is not ObjectState.Unchanged)
            {
                Product.UpdateValues(unchanged);
                Product.ObjectState = ObjectState.Unchanged;
            }
            base.TryClose(dialogResult);
        }

        /// <summary>
        /// Reloads the same product for the new company. Afterwards both zone lists are set to
        /// null, and their getters return empty lists until they are rebuilt.
        /// </summary>
        public async void Handle(CompanyChangedEvent e)
        {
            CurrentCompany = e.CompanyId;
            await this.InitializeProduct(Product);
            CountryCodeItemsFrom = null;
            CountryCodeItemsTo = null;
        }

        public bool IsReadOnly
        {
            get => !AllowEditContractProduct;
        }

        /// <summary>
        /// Evaluated on every read with no change notice. It is true when there is no token
        /// manager; otherwise it follows the Product_Edit_Modal right.
        /// </summary>
        public bool AllowEditContractProduct
        {
            get
            {
                if (this.tokenManager == null) { return true; }

                bool allowEdit = this.tokenManager.ValidateEmployeeAccessToFunction((int)FunctionDTO.Product_Edit_Modal);

                return allowEdit;
            }
        }

        /// <summary>
        /// Appends the template's zone ids to the active tab's list without removing duplicates.
        /// Any tab other than FromZones gets ToZones. For example, a template with zones 3 and 7
        /// applied on the From tab to an area with From zone 3 leaves 3, 3 and 7.
        /// UpdateSelectableZones then rebuilds both lists.
        /// </summary>
        public void ApplyTemplate()
        {
            if(SelectedTemplate == null)
            {
                return;
            }

            if (SelectedComArea == null)
            {
                return;
            }
            List<int> zones = SelectedTemplate.Zones.Select(x => x.CountryCodeId).ToList();

            if (activeTab == SelectedTab.FromZones)
            {
                this.SelectedComArea.FromZones.AddRange(zones.Select(x => new CommunicationAreaFromZoneDTO() { CountryCodeId = x }).ToList());
            }
            else
            {
                this.SelectedComArea.ToZones.AddRange(zones.Select(x => new CommunicationAreaToZoneDTO() { CountryCodeId = x }).ToList());
            }
            
            this.UpdateSelectableZones();
            NotifyOfPropertyChange(() => ToZoneTitle);
            NotifyOfPropertyChange(() => FromZoneTitle);
        }

        /// <summary>
        /// Needs both an area and a template, and the area must not be locked. A saved global area
        /// (Id &gt; 0, CompanyId 0) is always excluded, while a new area with CompanyId 0 is still
        /// allowed.
        /// </summary>
        public void UpdateApplyTemplateBtn()
        {
            EnableApplyTemplate = SelectedComArea != null && SelectedTemplate != null && !SelectedComArea.IsLocked;
            if(SelectedComArea != null && SelectedComArea.Id > 0 && SelectedComArea.CompanyId == 0)
            {
                EnableApplyTemplate = false;
            }
        }

        /// <summary>
        /// Any selected area enables clearing except a saved global one (Id &gt; 0, CompanyId 0).
        /// </summary>
        public void UpdateEnableClearBtn()
        {
            EnableClearBtn = (SelectedComArea != null);
            if (SelectedComArea != null && SelectedComArea.Id > 0 && SelectedComArea.CompanyId == 0)
            {
                EnableClearBtn = false;
            }
        }

        /// <summary>
        /// Checks that an area is selected and has a name, then builds the template from that
        /// area's To zones only, under the product's operator. Failures are shown in a dialog and
        /// leave Templates unchanged.
        /// </summary>
        public async void CreateTemplate()
        {
            if(SelectedComArea == null)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                errors.Add(Translations.Translation.GetTranslation("New Template"), new List<Error>() 
                { new Error("COMMUNICATION_AREA_NOT_SELECTED","You need to select a communication area") });
                dialogHandler.ShowErrors(errors);
                return;
            }

            if(string.IsNullOrWhiteSpace(SelectedComArea.Name))
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                errors.Add(Translations.Translation.GetTranslation("New Template"), new List<Error>()
                { new Error("NAME_MISSING","Communication area is missing a name") });
                dialogHandler.ShowErrors(errors);
                return;
            }

            List<CommunicationAreaTemplateZoneDTO> zones = SelectedComArea.ToZones.Select(x => new CommunicationAreaTemplateZoneDTO() { CountryCodeId = x.CountryCodeId }).ToList();

            //Empty Id so it gets gerenated.
            CommunicationAreaTemplate template = new CommunicationAreaTemplate()
            { 
                Id = 0,
                WLOperatorId = product.WLOperatorId,
                Name = SelectedComArea.Name,
                Zones = zones
            };

            ResponseDTO<CommunicationAreaTemplate> created = await this.templateService.CreateTemplate(template);

            if(!created.Success)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                errors.Add(Translations.Translation.GetTranslation("New Template"), created.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                dialogHandler.ShowErrors(errors);
                return;
            }
            // The new template is added to a new copy of the list, so Templates raises a change
            // notification.
            Templates = (Templates ?? new List<CommunicationAreaTemplate>()).Append(created.Data).ToList();
        }

        /// <summary>
        /// Asks for Yes/No confirmation, then deletes the area directly on the service without
        /// waiting for a save. Access-denied failures show only the first such error as a
        /// permission dialog. Other failures list every error. On success the product is reloaded,
        /// which replaces any unsaved local edits.
        /// </summary>
        public async void DeleteCommunicationArea(int id)
        {
            ErrorCode accessDeniedCode = ErrorCode.ACCESS_DENIED;
            string message = Translations.Translation.GetTranslation("DeleteCommunicationArea");
            string caption = "";
            var result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No) return;
            ResponseDTO deletedResp = await this.customerContractsService.DeleteCommunicationArea(id);
            if (!deletedResp.Success && deletedResp.Errors.Where(x => x.ErrorCode == (int)accessDeniedCode).Any())
            {
                Error error = deletedResp.Errors.Where(x => x.ErrorCode == (int)accessDeniedCode).Select(x => new Error()
                {
                    Code = x.ErrorCode.ToString(),
                    Message = x.Message
                }).First();

                dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Permission denied"), error, Translations.Translation.GetTranslation("Permission denied"));
            }
            else if (!deletedResp.Success)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                errors.Add($"{Translations.Translation.GetTranslation("Unexpected Error")}", deletedResp.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                dialogHandler.ShowErrors(errors);
            }
            else
            {
                await InitializeProduct(Product);
            }
        }

        /// <summary>
        /// Only the ShowAllCommunicationAreas column counts. Any value exactly equal to "True"
        /// shows all areas; otherwise the date filter is applied.
        /// </summary>
        public void Handle(FilteringEvent message)
        {
            if (message.ColumnName != "ShowAllCommunicationAreas")
            {
                return;
            }
            this.showAllComAreas = message.Values.Any(x => x == "True");
            this.HideCommunicationAreas();
        }
    }
}
