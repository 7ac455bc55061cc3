/*
 * Backs the editing screen for one offer on a company's order. LoadData fetches the offer, or
 * builds a blank Added one when OfferId is not positive, along with the order, products, statuses,
 * types, templates and configs. It then derives product lines, the template selection and the
 * contract buttons. Template choice moves shared Template instances between Templates and
 * SelectedTemplates, guided by offer type, the order's product groups and lock flags. SaveData
 * writes the edited collections back into Offer, creates or updates it, and reloads. Sending and
 * the contract actions require a saved offer and report to the host through the ribbon and send
 * events.
 */
using ApiClients.CompanyServiceAPI;
using ApiClients.OrderAPI;
using Authentication;
using AutoMapper;
using Butterfly.Contracts.DTOs;
using Caliburn.Micro;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Services;
using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Contracts.Enums;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Delegates;
using ITemplateService = OfferSystem.Interfaces.Services.ITemplateService;
using OfferSystem.Models;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Translations;
using WPFDialogs;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.ViewModels
{
    /// <summary>
    /// OfferId, OrderId and CompanyName must be set before LoadData runs, because LoadData reads
    /// them to decide whether to fetch a saved offer or build a new one and which order to load.
    /// </summary>
    public class OfferDetailViewModel : CommonDetailsViewModel
    {
        /// <summary>
        /// The injected clients are stored once and never reassigned. Most of their calls return a
        /// ResponseDTO, whose Success and Errors are checked here before Data is used.
        /// </summary>
        private readonly IOfferService offerService;
        private readonly IOfferTypeService typeService;
        private readonly IOfferStatusService statusService;
        private readonly IDialogHandler dialogHandler;
        private readonly ITemplateService templateService;
        private readonly IOrderClient orderClient;
        private readonly IProductClient productClient;
        private readonly IOfferDialogs offerDialogs;
        private readonly IOfferContractService contractService;
        private readonly IContractConfigurationService contractConfigurationService;
        private readonly IContractRecipientService contractRecipientService;
        private readonly IMapper mapper;
        private readonly ICompanyClient companyClient;
        private readonly ICustomerContractsService customerContractService;
        private readonly ITemplateTypeService templateTypeService;
        private readonly IEmployeeSignerService employeeSignerService;
        private readonly ISignerTextService signerTextService;
        private readonly IOfferTypeConfigService offerTypeConfigService;
        /// <summary>
        /// employeeClient and tokenManager are used only by SendOfferEmail, to find the employee
        /// who appears as the sender of the offer mail.
        /// </summary>
        private readonly ApiClients.EmployeeAPI.IEmployeeClient employeeClient;
        private readonly ITokenManager tokenManager;

        private OfferSupportData supportData;
        /// <summary>
        /// The offer being edited. Its ObjectState gates the actions: SendOfferEmail and
        /// CreateOfferContract require Unchanged, and template edits turn Unchanged into Modified.
        /// </summary>
        private OfferDetail offer;
        /// <summary>
        /// OfferId decides the path. LoadData fetches the offer when it is above zero and builds a
        /// new one otherwise. SaveData creates when it is zero and updates otherwise. A successful
        /// save replaces it with the id the service returns.
        /// </summary>
        private int orderId;
        private int offerId;
        /// <summary>
        /// Only copied into a newly built offer; a saved offer brings its own company name from the
        /// service.
        /// </summary>
        private string companyName;
        /// <summary>
        /// RemoveSelectedTemplate takes SelectedTemplateItem out of SelectedTemplates, and
        /// AddSelectedTemplate takes SelectedAvailableTemplateItem out of Templates.
        /// </summary>
        private Template selectedTemplateItem;
        private Template selectedAvailableTemplateItem;
        /// <summary>
        /// The order fetched by OrderId. Its lines, salesman and IsContract flag feed the product
        /// lines, default templates, sender lookup and contract loading.
        /// </summary>
        private OrderDTO order;
        /// <summary>
        /// Holds the provider and tombstone used for EnableCreateContract, plus the EmployeeSigner
        /// option and FirstSignerType that shape the signer list in CreateOfferContract.
        /// </summary>
        private WhitelabelContractConfig whitelabelContractConfig;
        /// <summary>
        /// Company details of the offer's customer. The contact person and email become a contract
        /// signer, and the whole object goes into the offer mail as the customer.
        /// </summary>
        private CompanyDetailDTO companyInformation;
        private OfferContract selectedContract;
        /// <summary>
        /// Customer contract for orders flagged IsContract; only LoadContract assigns it.
        /// </summary>
        private Contract contract;

        /// <summary>
        /// Raised by SendOfferEmail with the temp PDF path, title, sender and customer details. The
        /// handler's bool result says whether the mail went out, and only true leads to the status
        /// update.
        /// </summary>
        public event OfferDelegates.SendOfferEmail SendOffer;

        /// <summary>
        /// Ribbon events keyed by button name. CheckContractIsSigned passes true to HideRibbon for
        /// buttons that do not fit the contract state and false for those that do. SendOfferEmail
        /// uses EnableRibbon to switch its own button off and back on. SalemanCompanyId turns an
        /// order id into the company id passed with the salesman id to the employee lookup.
        /// </summary>
        public event OfferDelegates.EnableRibbonTab EnableRibbon;
        public event OfferDelegates.HideRibbonTab HideRibbon;
        public event OfferDelegates.GetSalemanCompanyId SalemanCompanyId;

        /// <summary>
        /// Only stores the services; configuration and the event aggregator go to the base class.
        /// Nothing is loaded until LoadData.
        /// </summary>
        public OfferDetailViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferService offerService,
            IOfferTypeService typeService,
            IOfferStatusService statusService,
            IDialogHandler dialogHandler,
            ITemplateService templateService,
            IOrderClient orderClient,
            IProductClient productClient,
            IOfferDialogs offerDialogs,
            IOfferContractService contractService,
            IContractConfigurationService contractConfigurationService,
            IContractRecipientService contractRecipientService,
            IMapper mapper,
            ICompanyClient companyClient,
            ICustomerContractsService customerContractService,
            ITemplateTypeService templateTypeService,
            IEmployeeSignerService employeeSignerService,
            ISignerTextService signerTextService,
            IOfferTypeConfigService offerTypeConfigService,
            ApiClients.EmployeeAPI.IEmployeeClient employeeClient,
            ITokenManager tokenManager) : base(configuration, eventAggregator)
        {
            this.offerService = offerService;
            this.typeService = typeService;
            this.statusService = statusService;
            this.dialogHandler = dialogHandler;
            this.templateService = templateService;
            this.orderClient = orderClient;
            this.productClient = productClient;
            this.offerDialogs = offerDialogs;
            this.contractService = contractService;
            this.contractConfigurationService = contractConfigurationService;
            this.contractRecipientService = contractRecipientService;
            this.mapper = mapper;
            this.companyClient = companyClient;
            this.customerContractService = customerContractService;
            this.templateTypeService = templateTypeService;
            this.employeeSignerService = employeeSignerService;
            this.signerTextService = signerTextService;
            this.offerTypeConfigService = offerTypeConfigService;
            this.employeeClient = employeeClient;
            this.tokenManager = tokenManager;
        }

        /// <summary>
        /// Like every property in this class, the setter returns early when the value is unchanged,
        /// so reassigning the same instance raises no notification. Changes made inside an object,
        /// such as Offer.ObjectState, raise none either.
        /// </summary>
        public OfferSupportData SupportData
        {
            get => supportData;
            set
            {
                if (supportData == value) return;
                supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }

        public OfferDetail Offer
        {
            get => offer;
            set
            {
                if (offer == value) return;
                offer = value;
                NotifyOfPropertyChange(() => Offer);
            }
        }

        public int OrderId
        {
            get => orderId;
            set
            {
                if (orderId == value) return;
                orderId = value;
                NotifyOfPropertyChange(() => OrderId);
            }
        }

        public int OfferId
        {
            get => offerId;
            set
            {
                if (offerId == value) return;
                offerId = value;
                NotifyOfPropertyChange(() => OfferId);
            }
        }

        public string CompanyName
        {
            get => companyName;
            set
            {
                if (companyName == value) return;
                companyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        /// <summary>
        /// Each type's and status's name as first received, keyed by id. TranslateSupportData
        /// always translates from this source name rather than from an already translated one.
        /// Entries are never removed, so an id keeps its first name across reloads.
        /// </summary>
        private readonly Dictionary<int, string> typeTranslations = new Dictionary<int, string>();
        private readonly Dictionary<int, string> statusesTranslations = new Dictionary<int, string>();
        public ObservableCollection<OfferStatus> OfferStatuses
        {
            get => offerStatuses;
            set
            {
                if (offerStatuses == value) return;
                offerStatuses = value;
                NotifyOfPropertyChange(() => OfferStatuses);
            }
        }

        public ObservableCollection<OfferType> OfferTypes
        {
            get => offerTypes;
            set
            {
                if (offerTypes == value) return;
                offerTypes = value;
                NotifyOfPropertyChange(() => OfferTypes);
            }
        }

        public ObservableCollection<Template> Templates
        {
            get => templates;
            set
            {
                if (templates == value) return;
                templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }

        public ObservableCollection<Template> SelectedTemplates
        {
            get => selectedTemplates;
            set
            {
                if (selectedTemplates == value) return;
                selectedTemplates = value;
                NotifyOfPropertyChange(() => SelectedTemplates);
            }
        }

        public Template SelectedTemplateItem
        {
            get => selectedTemplateItem;
            set
            {
                if (selectedTemplateItem == value) return;
                selectedTemplateItem = value;
                NotifyOfPropertyChange(() => SelectedTemplateItem);
            }
        }

        public Template SelectedAvailableTemplateItem
        {
            get => selectedAvailableTemplateItem;
            set
            {
                if (selectedAvailableTemplateItem == value) return;
                selectedAvailableTemplateItem = value;
                NotifyOfPropertyChange(() => SelectedAvailableTemplateItem);
            }
        }

        public ObservableCollection<OfferProductLine> ProductLines
        {
            get => productLines;
            set
            {
                if (productLines == value) return;
                productLines = value;
                NotifyOfPropertyChange(() => ProductLines);
            }
        }

        public ObservableCollection<OfferTextLine> TextLines
        {
            get => textLines;
            set
            {
                if (textLines == value) return;
                textLines = value;
                NotifyOfPropertyChange(() => TextLines);
            }
        }

        public List<ProductDTO> Products
        {
            get => products;
            set
            {
                if (products == value) return;
                products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        public OrderDTO Order
        {
            get => order;
            set
            {
                if (order == value) return;
                order = value;
                NotifyOfPropertyChange(() => Order);
            }
        }

        public ObservableCollection<OrderLineDTO> OrderLines
        {
            get => orderLines;
            set
            {
                if (orderLines == value) return;
                orderLines = value;
                NotifyOfPropertyChange(() => OrderLines);
            }
        }

        public ObservableCollection<OfferContract> Contracts
        {
            get => contracts;
            set
            {
                if (contracts == value) return;
                contracts = value;
                NotifyOfPropertyChange(() => Contracts);
            }
        }

        /// <summary>
        /// Statuses counted as in progress. Any of them makes HasActiveContract true unless a
        /// contract is SIGNED, and the first such contract is the one ResendOfferContract and
        /// VoidOfferContract act on. COMPLETED is listed here, while only SIGNED counts as signed.
        /// </summary>
        private readonly List<EnvelopeStatus> activeStatuses = new List<EnvelopeStatus>()
        {
            EnvelopeStatus.SENT,
            EnvelopeStatus.DELIVERED,
            EnvelopeStatus.COMPLETED
        };

        /// <summary>
        /// Set only when a saved offer is loaded, from Offer.IsLocked; building a new offer leaves
        /// the earlier value.
        /// </summary>
        public bool IsReadOnly
        {
            get => isReadOnly;
            set
            {
                if (isReadOnly == value) return;
                isReadOnly = value;
                NotifyOfPropertyChange(() => IsReadOnly);
            }
        }

        /// <summary>
        /// CheckContractIsSigned and CreateOfferContract return at once while this is false. It is
        /// recomputed only when the white-label config loads successfully.
        /// </summary>
        public bool EnableCreateContract
        {
            get => enableCreateContract;
            set
            {
                if (enableCreateContract == value) return;
                enableCreateContract = value;
                NotifyOfPropertyChange(() => EnableCreateContract);
            }
        }

        public WhitelabelContractConfig WhitelabelContractConfig
        {
            get => whitelabelContractConfig;
            set
            {
                if (whitelabelContractConfig == value) return;
                whitelabelContractConfig = value;
                NotifyOfPropertyChange(() => WhitelabelContractConfig);
            }
        }

        public CompanyDetailDTO CompanyInformation
        {
            get => companyInformation;
            set
            {
                if (companyInformation == value) return;
                companyInformation = value;
                NotifyOfPropertyChange(() => CompanyInformation);
            }
        }

        /// <summary>
        /// HasSignedContract and HasActiveContract are set together by CheckContractIsSigned. They
        /// are never both true, because active requires that nothing is signed.
        /// </summary>
        public bool HasSignedContract
        {
            get => hasSignedContract;
            set
            {
                if (hasSignedContract == value) return;
                hasSignedContract = value;
                NotifyOfPropertyChange(() => HasSignedContract);
            }
        }

        public bool HasActiveContract
        {
            get => hasActiveContract;
            set
            {
                if (hasActiveContract == value) return;
                hasActiveContract = value;
                NotifyOfPropertyChange(() => HasActiveContract);
            }
        }

        public OfferContract SelectedContract
        {
            get => selectedContract;
            set
            {
                if (selectedContract == value) return;
                selectedContract = value;
                NotifyOfPropertyChange(() => SelectedContract);
            }
        }

        public Contract Contract
        {
            get => contract;
            set
            {
                if (contract == value) return;
                contract = value;
                NotifyOfPropertyChange(() => Contract);
            }
        }

        /// <summary>
        /// LoadData sorts these by SortBy, and that order is the order in which AddDefaultTemplates
        /// walks the types.
        /// </summary>
        public List<TemplateType> TemplateTypes
        {
            get => templateTypes;
            set
            {
                if (templateTypes == value) return;
                templateTypes = value;
                NotifyOfPropertyChange(() => TemplateTypes);
            }
        }

        /// <summary>
        /// Read by OfferTypeChanged to set ShowPrices for the chosen offer type.
        /// </summary>
        public List<OfferTypeConfig> OfferTypeConfigs
        {
            get => offerTypeConfigs;
            set
            {
                if (offerTypeConfigs == value) return;
                offerTypeConfigs = value;
                NotifyOfPropertyChange(() => OfferTypeConfigs);
            }
        }

        /// <summary>
        /// Loads the offer and all support data, then derives the view state. The derivation steps
        /// depend on their order: contract data needs Order, product lines must exist before used
        /// order lines are removed, and the saved template selection is restored before the
        /// available list is rebuilt. Totals and default templates apply only to new offers. Every
        /// early return still clears the busy indicator through finally.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // A failed fetch stops before any support data loads, so every collection keeps
                // what it held before.
                if (OfferId > 0)
                {
                    ResponseDTO<OfferDetail> response = await offerService.GetOffer(WloperatorId, CompanyId,
                        OrderId, OfferId);
                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer"), response.Errors);
                        return;
                    }

                    Offer = response.Data;
                    // Marking the offer Unchanged allows sending and contract creation until
                    // something is edited.
                    Offer.ObjectState = ObjectState.Unchanged;

                    ResponseDTO<List<OfferContract>> contractResponse = 
                        await contractService.GetOfferContracts(WloperatorId, CompanyId, OfferId);
                    // A failed contract query is silent: Contracts keeps its previous collection,
                    // which is empty on the first load.
                    if (contractResponse.Success)
                    {
                        Contracts = new ObservableCollection<OfferContract>(contractResponse.Data);
                    }

                    IsReadOnly = Offer.IsLocked;
                    ChangeProgramText($"{Translation.GetTranslation("Offer")}: {Offer.Id}");
                }
                else
                {
                    // A new offer starts empty and in the Added state, which later triggers
                    // order-line import, totals and default templates. Id 0 stays until the first
                    // save returns the server id.
                    Offer = new OfferDetail
                    {
                        Id = 0,
                        WLOperatorId = WloperatorId,
                        CompanyName = CompanyName,
                        CompanyId = CompanyId,
                        OrderId = OrderId,
                        ObjectState = ObjectState.Added,
                        ProductLines = new List<OfferProductLine>(),
                        Templates = new List<OfferTemplate>(),
                        TextLines = new List<OfferTextLine>(),
                        ContractInformation = new OfferContractInformation()
                    };
                    
                    ChangeProgramText(Translation.GetTranslation("New Offer"));
                }

                // The config loads first so that EnableCreateContract is known when
                // CheckContractIsSigned runs at the end. A failed call leaves both the config and
                // the flag as they were.
                ResponseDTO<WhitelabelContractConfig> contractConfigResponse = 
                    await contractConfigurationService.GetWhitelabelContractConfig(WloperatorId);
                if (contractConfigResponse.Success)
                {
                    WhitelabelContractConfig = contractConfigResponse.Data;
                    // Contracts are enabled only for DocuSign, and only while the tombstone date
                    // is missing or still in the future (compared in UTC).
                    EnableCreateContract = WhitelabelContractConfig.Provider == ContractProvider.DOCUSIGN
                        && (!WhitelabelContractConfig.TombStone.HasValue || (WhitelabelContractConfig.TombStone.HasValue && WhitelabelContractConfig.TombStone.Value > DateTime.UtcNow));
                }

                // These eight calls run one after another, not in parallel. Company details use
                // Offer.CompanyId, which for a saved offer comes from the service and for a new
                // one from CompanyId.
                ResponseDTO<CompanyDetailDTO> companyResponse = await companyClient.GetCompanyDetails(Offer.CompanyId);
                ResponseDTO<OrderDTO> orderResponse = await orderClient.GetOrder(OrderId);
                ResponseDTO<List<OfferStatus>> statusResponse = await statusService.GetOfferStatuses();
                ResponseDTO<List<ProductDTO>> productResponse = await productClient.GetProducts(WloperatorId);
                ResponseDTO<List<OfferType>> typeResponse = await typeService.GetOfferTypes();
                ResponseDTO<List<Template>> templateResponse = await templateService.GetTemplates(WloperatorId);
                ResponseDTO<List<TemplateType>> templateTypeResponse = await templateTypeService.GetTemplateTypes(WloperatorId);
                ResponseDTO<List<OfferTypeConfig>> offerTypeConfigResponse = await offerTypeConfigService.GetOfferTypeConfigs(WloperatorId);

                // Errors of all eight responses are pooled so one dialog lists every failure. If
                // any exist, nothing from this batch is applied, not even the successful
                // responses. The offer, contract list and contract config set above stay in place.
                List<ErrorDTO> errors = new List<ErrorDTO>();
                errors.AddRange(statusResponse.Errors);
                errors.AddRange(typeResponse.Errors);
                errors.AddRange(templateResponse.Errors);
                errors.AddRange(orderResponse.Errors);
                errors.AddRange(productResponse.Errors);
                errors.AddRange(companyResponse.Errors);
                errors.AddRange(templateTypeResponse.Errors);
                errors.AddRange(offerTypeConfigResponse.Errors);
                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Support Data"), errors);
                    return;
                }

                Order = orderResponse.Data;
                // Copies the order's salesman onto the offer, overwriting any saved value; an
                // order without a salesman gives 0.
                offer.SalesManId = Order.Salesman.GetValueOrDefault();

                // allTemplates keeps only templates without a TomeStone date. Templates starts as
                // a copy of it, and later steps move items out.
                allTemplates = templateResponse.Data.Where(x => !x.TomeStone.HasValue).ToList();
                OfferTypes = new ObservableCollection<OfferType>(typeResponse.Data);
                OrderLines = new ObservableCollection<OrderLineDTO>(Order.OrderLines);
                Templates = new ObservableCollection<Template>(allTemplates);
                OfferStatuses = new ObservableCollection<OfferStatus>(statusResponse.Data);
                ProductLines = new ObservableCollection<OfferProductLine>(offer.ProductLines);
                TextLines = new ObservableCollection<OfferTextLine>(offer.TextLines);
                // A fresh, empty selection. MapTemplates fills it from the offer's saved templates
                // and, for new offers, AddDefaultTemplates adds to it.
                SelectedTemplates = new ObservableCollection<Template>();
                TemplateTypes = templateTypeResponse.Data.OrderBy(x => x.SortBy).ToList();
                Products = productResponse.Data;
                CompanyInformation = companyResponse.Data;
                OfferTypeConfigs = offerTypeConfigResponse.Data;

                // Needs Order, so it runs after the support data is applied.
                await LoadContract();

                // AddOrderDetails turns order lines into product lines, but only for new offers.
                // RemoveSelectedOrderLines then drops every order line a product line refers to.
                // For a new offer each order line has just become a product line, so OrderLines
                // ends up empty.
                AddOrderDetails();
                RemoveSelectedOrderLines();
                TranslateSupportData();
                // MapTemplates restores the saved selection before HandleAvailableTemplates
                // rebuilds the available list, so selected templates are left out of it.
                // SetOrderLineProductGroups fills the group list that the lock check reads.
                MapTemplates();
                SetOrderLineProductGroups();
                HandleAvailableTemplates();

                // New offers get totals summed from the imported lines, while saved offers keep
                // the totals from the service. For Added offers, AddDefaultTemplates has already
                // run inside HandleAvailableTemplates. Because it first returns the selection to
                // Templates, this call rebuilds the selection from the current lists.
                if (Offer.ObjectState == ObjectState.Added)
                {
                    SetTotals();
                    AddDefaultTemplates();
                }

                // Runs last so the buttons reflect both the contract list and the config loaded
                // above.
                CheckContractIsSigned();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Works only for orders whose IsContract is true; otherwise it returns before touching
        /// Contract, which keeps any earlier value. The contract's numbers, dates and binding
        /// period are copied into ContractInformation only for new offers, so a saved offer keeps
        /// what it was saved with.
        /// </summary>
        private async Task LoadContract()
        {
            if (!Order.IsContract.HasValue || !Order.IsContract.Value) return;

            Contract = await customerContractService.GetContract(CompanyId, OrderId);
            if (Contract == null) return;

            if (Offer.ObjectState != ObjectState.Added) return;

            Offer.ContractInformation.ContractNumber = Contract.ContractNumber;
            Offer.ContractInformation.AgreementNumber = Contract.AgreementNumber;
            Offer.ContractInformation.StartDate = Contract.StartDate;
            Offer.ContractInformation.EndDate = Contract.EndDate;
            Offer.ContractInformation.BindingPeriod = Contract.Binding;
        }

        /// <summary>
        /// HandleLines first copies positions and the edited collections into Offer. The offer is
        /// then created when OfferId is 0 and updated otherwise. On success the returned offer and
        /// id replace the local ones and LoadData rebuilds everything, clearing the busy indicator
        /// in its own finally. A reload that reports errors still returns true, because LoadData
        /// shows those errors itself.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;

                HandleLines();

                ResponseDTO<OfferDetail> response;
                if (OfferId == 0)
                {
                    response = await offerService.CreateOffer(WloperatorId, Offer.CompanyId, Offer.OrderId, Offer);
                }
                else
                {
                    response = await offerService.UpdateOffer(WloperatorId, Offer.CompanyId, Offer.OrderId, Offer);
                }

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Save Offer"), response.Errors);
                    return false;
                }

                Offer = response.Data;
                OfferId = response.Data.Id;
                Offer.ObjectState = ObjectState.Unchanged;
                await LoadData();

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Numbers lines in their current order in the bound collections, starting at 1. For
        /// example, three product lines reordered by the user to C, A, B get positions 1, 2, 3 in
        /// that order. Text lines are numbered separately, also from 1.
        /// </summary>
        private void HandleLines()
        {
            int i = 0;
            foreach (OfferProductLine productLine in ProductLines)
            {
                i++;
                productLine.Position = i;
            }

            i = 0;
            foreach (OfferTextLine textLine in TextLines)
            {
                i++;
                textLine.Position = i;
            }

            // The offer's lists are replaced with copies of the bound collections, so later edits
            // to the collections reach Offer only on the next call.
            Offer.TextLines = TextLines.ToList();
            Offer.ProductLines = ProductLines.ToList();

            // Offer.Templates is rebuilt from SelectedTemplates. An existing OfferTemplate with
            // the same TemplateId is reused, keeping its Id and ObjectState, and only its Position
            // is updated. A newly selected template gets Id 0 and Added. A template no longer
            // selected is left out of the list sent to the service.
            i = 0;
            List<OfferTemplate> offerTemplates = new List<OfferTemplate>();
            foreach (Template template in SelectedTemplates)
            {
                i++;
                OfferTemplate offerTemplate =
                    Offer.Templates.Where(x => x.TemplateId == template.Id).FirstOrDefault();
                if (offerTemplate != null)
                {
                    offerTemplate.Position = i;
                    offerTemplates.Add(offerTemplate);
                }
                else
                {
                    offerTemplates.Add(new OfferTemplate
                    {
                        Id = 0,
                        Position = i,
                        OfferId = Offer.Id,
                        TemplateId = template.Id,
                        ObjectState = ObjectState.Added
                    });
                }
            }

            Offer.Templates = offerTemplates;
        }

        /// <summary>
        /// Moves the offer's saved templates, in Position order, from Templates into
        /// SelectedTemplates. A saved template missing from Templates, such as one with a TomeStone
        /// date that LoadData filtered out, is skipped and drops from the selection.
        /// </summary>
        private void MapTemplates()
        {
            List<OfferTemplate> offerTemplates = Offer.Templates.OrderBy(x => x.Position).ToList();
            foreach (OfferTemplate selected in offerTemplates)
            {
                Template template = Templates.Where(x => x.Id == selected.TemplateId).FirstOrDefault();
                if (template == null) continue;
                SelectedTemplates.Add(template);
                Templates.Remove(template);
            }
        }

        /// <summary>
        /// Each product line removes at most one order line with its OrderLineId from OrderLines.
        /// This keeps order lines already in the offer out of the list still offered for adding.
        /// </summary>
        private void RemoveSelectedOrderLines()
        {
            if (ProductLines.Count == 0) return;

            foreach (OfferProductLine productLine in ProductLines)
            {
                OrderLineDTO orderLine =
                    OrderLines.Where(x => x.Id == productLine.OrderLineId).FirstOrDefault();
                if (orderLine == null) continue;
                OrderLines.Remove(orderLine);
            }
        }

        /// <summary>
        /// Distinct product group ids of the order's products. The list is never cleared, so a
        /// reload only adds groups not seen before.
        /// </summary>
        private List<int> orderLineProductGroups = new List<int>();

        /// <summary>
        /// Order lines whose product is not in Products are skipped, and the Any check keeps each
        /// group once. For example, products in groups 4, 4 and 9 give [4, 9].
        /// </summary>
        private void SetOrderLineProductGroups()
        {
            foreach (OrderLineDTO orderLine in Order.OrderLines)
            {
                ProductDTO product =
                    Products.Where(x => x.Id == orderLine.ProductId).FirstOrDefault();
                if (product == null) continue;
                if (orderLineProductGroups.Any(x => x == product.ProductGroupId)) continue;
                orderLineProductGroups.Add(product.ProductGroupId);
            }
        }

        /// <summary>
        /// Runs only for new offers. Order lines are read in Sort order and become Added product
        /// lines at positions 1, 2, 3 and so on. The text falls back to the order line's
        /// description when its product is not in Products.
        /// </summary>
        private void AddOrderDetails()
        {
            if (OfferId > 0) return;

            int sort = 0;
            foreach (OrderLineDTO orderLine in OrderLines.OrderBy(x => x.Sort).ToList())
            {
                ProductDTO product = Products.Where(x => x.Id == orderLine.ProductId).FirstOrDefault();

                sort++;
                // Missing discounts and percentage flags count as 0 and false. Convert.ToInt32
                // rounds a fractional quantity to a whole number, with halves going to the even
                // neighbour (2.5 gives 2). Both totals, however, use the unrounded decimal
                // quantity.
                ProductLines.Add(new OfferProductLine
                {
                    Id = 0,
                    ObjectState = ObjectState.Added,
                    OfferId = OfferId,
                    OrderLineId = orderLine.Id,
                    Position = sort,
                    Text = product?.Name ?? orderLine.Description,
                    ProductDescrtiption = product?.Description,
                    Quantity = Convert.ToInt32(orderLine.Quantity),
                    Price = orderLine.Price,
                    Discount = orderLine.Discount,
                    IsPercentageDiscount = orderLine.IsPercentageDiscount.GetValueOrDefault(),
                    Total = CalculateTotal(orderLine.Quantity, orderLine.Price, orderLine.Discount.GetValueOrDefault(), orderLine.IsPercentageDiscount.GetValueOrDefault()),
                    MonthlyPrice = orderLine.MonthlyFee,
                    MonthlyDiscount = orderLine.MonthlyFeeDiscount,
                    IsMonethlyPercentageDiscount = orderLine.IsPercentageMonthlyFeeDiscount.GetValueOrDefault(),
                    MonthlyTotal = CalculateTotal(orderLine.Quantity, orderLine.MonthlyFee, orderLine.MonthlyFeeDiscount.GetValueOrDefault(), orderLine.IsPercentageMonthlyFeeDiscount.GetValueOrDefault())
                });
            }
        }

        /// <summary>
        /// Offer totals are plain sums of the line totals, since discounts are already applied per
        /// line. For example, lines of 540 and 590 give 1130.
        /// </summary>
        private void SetTotals()
        {
            Offer.Total = ProductLines.Sum(x => x.Total);
            Offer.MonthlyTotal = ProductLines.Sum(x => x.MonthlyTotal);
        }

        /// <summary>
        /// Builds the default template selection for the order. Product groups are gathered from
        /// the order's products; repeats do no harm, because only membership is checked. Templates
        /// are walked grouped in TemplateTypes order and by Id within a type. Templates whose type
        /// is not in TemplateTypes are never picked.
        /// </summary>
        public void AddDefaultTemplates()
        {
            List<int> productGroups = new List<int>();
            foreach (OrderLineDTO orderLine in Order.OrderLines)
            {
                ProductDTO product =
                    Products.Where(x => x.Id == orderLine.ProductId).FirstOrDefault();
                if (product == null) continue;
                productGroups.Add(product.ProductGroupId);
            }
            // The selection is cleared first, so calling this again starts over. Templates cleared
            // here are put back into Templates before the defaults are picked again.
            foreach (Template selected in SelectedTemplates)
            {
                Templates.Add(selected);
            }
            SelectedTemplates.Clear();

            List<Template> templates = new List<Template>();
            foreach (TemplateType templateType in TemplateTypes)
            {
                List<Template> filteredTemplates =
                    Templates.Where(x => x.TemplateTypeId == templateType.Id).ToList();
                templates.AddRange(filteredTemplates.ToList().OrderBy(x => x.Id).ToList());
            }

            // A template is selected when IsDefault is set or when any of its product groups
            // appears in the order. For example, with the order in group 7, a template with groups
            // {7, 12} is selected and one with {3} stays available. The loop runs over the
            // separate templates list, so removing from Templates does not affect it.
            foreach (Template template in templates)
            {
                if (template.IsDefault)
                {
                    SelectedTemplates.Add(template);
                    Templates.Remove(template);
                    continue;
                }

                bool hasProductGroups = template.ProductGroups
                    .Any(x => productGroups.Contains(x.ProductGroupId));
                if (!hasProductGroups)
                {
                    continue;
                }

                SelectedTemplates.Add(template);
                Templates.Remove(template);
            }

            // Only Unchanged becomes Modified; an Added offer stays Added. A save is then needed
            // before sending or creating a contract.
            if (Offer.ObjectState == ObjectState.Unchanged)
            {
                Offer.ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// The discount applies once to the whole line, not per unit. With quantity 3 and price
        /// 200, a 10 percent discount gives 600 − 60 = 540, and a flat discount of 10 gives 600 −
        /// 10 = 590. The result is not clamped, so a flat discount above quantity × price yields a
        /// negative total.
        /// </summary>
        private decimal CalculateTotal(decimal quantity, decimal price, decimal discount, bool isPercentageDiscount)
        {
            decimal total;
            if (isPercentageDiscount)
            {
                total = (quantity * price) - ((quantity * price) * discount / 100);
            }
            else
            {
                total = (quantity * price) - discount;
            }

            return total;
        }

        /// <summary>
        /// The first time an id is seen, its current name is stored as the source text; every run
        /// then sets Name to the translation of that stored text. Without this, a second run after
        /// a language switch would translate an already translated name. For example, a status
        /// first named Draft keeps being translated from Draft.
        /// </summary>
        private void TranslateSupportData()
        {
            foreach (OfferType offerType in OfferTypes)
            {
                if (!typeTranslations.ContainsKey(offerType.Id))
                {
                    typeTranslations.Add(offerType.Id, offerType.Name);
                }

                offerType.Name = Translation.GetTranslation(typeTranslations[offerType.Id]);
            }

            foreach (OfferStatus offerStatus in OfferStatuses)
            {
                if (!statusesTranslations.ContainsKey(offerStatus.Id))
                {
                    statusesTranslations.Add(offerStatus.Id, offerStatus.Name);
                }

                offerStatus.Name = Translation.GetTranslation(statusesTranslations[offerStatus.Id]);
            }
        }

        /// <summary>
        /// Retranslates types and statuses and lets the base class translate its texts. It then
        /// resets the title to New Offer for Added offers and to Offer: &lt;id&gt; otherwise.
        /// </summary>
        public override void Translate()
        {
            TranslateSupportData();
            base.Translate();
            if (Offer.ObjectState == ObjectState.Added)
            {                
                ChangeProgramText(Translation.GetTranslation("New Offer"));
            }
            else
            {
                ChangeProgramText($"{Translation.GetTranslation("Offer")}: {Offer.Id}");
            }
        }

        /// <summary>
        /// A new offer has no server PDF and is refused, and a signed contract redirects to the
        /// signed document. Otherwise the user picks a path before anything is fetched, so
        /// cancelling sends no request. The PDF is fetched by the saved offer's ids, so unsaved
        /// edits in the view are not in it. No busy indicator is shown here.
        /// </summary>
        public async void DownloadPDF()
        {
            if (OfferId == 0)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Download PDF"), new List<ErrorDTO>() { new ErrorDTO(0, "Cannot download pdf on new offer") });
                return;
            }

            if (HasSignedContract)
            {
                await DownloadSignedOffer();
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "PDF file (*.pdf)|*.pdf",
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = Offer.FileName
            };

            DialogResult result = dialog.ShowDialog();
            if (result != DialogResult.OK) return;

            ResponseDTO<MemoryStream> response = await offerService.DownloadOffer(Offer.WLOperatorId, Offer.CompanyId, Offer.OrderId, Offer.Id);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Download PDF"), response.Errors);
                return;
            }

            // FileMode.Create overwrites an existing file at the chosen path. After writing, the
            // path is handed to Process.Start to open the PDF.
            using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.ReadWrite))
            {
                byte[] bytes = response.Data.ToArray();
                file.Write(bytes, 0, bytes.Length);
                file.Close();
            }

            Process.Start(dialog.FileName);
        }

        /// <summary>
        /// Delete and Enter both remove the highlighted selected template; other keys are ignored.
        /// </summary>
        public void SelectedTemplate_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Delete:
                    RemoveSelectedTemplate();
                    break;
                case Key.Enter:
                    RemoveSelectedTemplate();
                    break;
            }
        }

        /// <summary>
        /// Looks up the highlighted item in allTemplates by Id; a template not found there is left
        /// alone. Unless IsTemplateLocked refuses, that instance returns to the end of Templates
        /// and the item leaves SelectedTemplates. Only an Unchanged offer becomes Modified.
        /// </summary>
        private void RemoveSelectedTemplate()
        {
            if (SelectedTemplateItem == null) return;

            Template originalTemplate = allTemplates.Where(x => x.Id == SelectedTemplateItem.Id).FirstOrDefault();
            if (originalTemplate == null) return;

            bool templateIsLocked = IsTemplateLocked(originalTemplate);
            if (templateIsLocked)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Error"), new Error("TEMPLATE_LOCKED", Translation.GetTranslation("Selected template is locked and cannot be removed")));
                return;
            }

            Templates.Add(originalTemplate);
            SelectedTemplates.Remove(SelectedTemplateItem);

            if (Offer.ObjectState == ObjectState.Unchanged)
            {
                Offer.ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// A template is locked when its own LockTemplate is set, or when one of its product groups
        /// flagged LockTemplate is among the order's groups. For example, with group 4 locked and
        /// group 7 unlocked on the template, an order in group 7 only can remove it, while an order
        /// with group 4 cannot. This relies on orderLineProductGroups having been filled by
        /// LoadData.
        /// </summary>
        private bool IsTemplateLocked(Template template)
        {
            if (template.LockTemplate) return true;

            bool templateHasProductGroups = template.ProductGroups.Any(x => x.LockTemplate == true);
            if (!templateHasProductGroups) return false;

            List<int> lockedProductGroups = template.ProductGroups.Where(x => x.LockTemplate == true)
                .Select(x => x.ProductGroupId).ToList();
            return orderLineProductGroups.Any(x => lockedProductGroups.Contains(x));
        }

        /// <summary>
        /// Only Enter adds an available template.
        /// </summary>
        public void SelectedAvailableTemplate_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            switch (e.Key)
            {
                case Key.Enter:
                    AddSelectedTemplate();
                    break;
            }
        }

        /// <summary>
        /// Double-clicking an available template selects it. Double-clicking a selected one, below,
        /// removes it under the same lock check as the keys.
        /// </summary>
        public void SelectedAvailableTemplate_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AddSelectedTemplate();
        }

        public void SelectedTemplate_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RemoveSelectedTemplate();
        }

        /// <summary>
        /// Appends the allTemplates instance with the same Id to the end of SelectedTemplates, so
        /// the order of additions becomes the template positions on the next save. No lock check
        /// applies when adding.
        /// </summary>
        private void AddSelectedTemplate()
        {
            if (SelectedAvailableTemplateItem == null) return;

            Template originalTemplate = allTemplates.Where(x => x.Id == SelectedAvailableTemplateItem.Id).FirstOrDefault();
            if (originalTemplate == null) return;

            SelectedTemplates.Add(originalTemplate);
            Templates.Remove(SelectedAvailableTemplateItem);

            if (Offer.ObjectState == ObjectState.Unchanged)
            {
                Offer.ObjectState = ObjectState.Modified;
            }
        }

        /// <summary>
        /// Sends the saved offer's PDF through the SendOffer handler, then records status id 2. It
        /// returns silently when nothing handles SendOffer, and it refuses offers with unsaved
        /// changes because the PDF comes from the service. Both checks run before the try, so they
        /// leave the busy indicator and the button untouched. From the try on, finally always
        /// switches the button back on.
        /// </summary>
        public async void SendOfferEmail()
        {
            if (SendOffer == null) return;

            if (Offer.ObjectState != ObjectState.Unchanged)
            {
                dialogHandler.ShowErrors(
                    Translation.GetTranslation("Send Offer"),
                    new Error("NOT_SAVED", "Save offer before sending"));
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                // Passes false for the SendOfferEmail button while the send runs; finally passes
                // true again.
                EnableRibbon?.Invoke("SendOfferEmail", false);

                ResponseDTO<MemoryStream> response =
                    await offerService.DownloadOffer(
                        WloperatorId,
                        CompanyId,
                        OrderId,
                        Offer.Id);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Send Offer"), response.Errors);
                    return;
                }

                // The sender is the order's salesman, looked up with the company id from the
                // SalemanCompanyId handler. When the order has no salesman or that lookup fails,
                // the logged-in employee from the token manager is used instead. An error is shown
                // only if that fallback fails too.
                ResponseDTO<EmployeeDTO> salemanResponse = null;
                if (Order.Salesman.HasValue)
                {
                    int salemanCompanyId = SalemanCompanyId.Invoke(Offer.OrderId);
                    salemanResponse = await employeeClient.GetEmployee(salemanCompanyId, Order.Salesman.Value);
                }

                if (salemanResponse == null || !salemanResponse.Success)
                {
                    salemanResponse = await employeeClient.GetEmployee(tokenManager.GetEmployeeCompanyId(), tokenManager.GetEmployeeId());
                }

                if (!salemanResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Send Offer"), salemanResponse.Errors);
                    return;
                }

                // The sender's company details go into the mail data next to the customer's
                // CompanyInformation loaded by LoadData.
                ResponseDTO<CompanyDetailDTO> salemanCompany = await companyClient.GetCompanyDetails(salemanResponse.Data.Company);
                if (!salemanCompany.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Send Offer"), salemanCompany.Errors);
                    return;
                }

                // The PDF goes to the temp folder under a name built from the company name and
                // order id, with only forward slashes stripped. For example, company Alpha/Beta
                // and order 1520 give "Offer for AlphaBeta 1520.pdf" when "Offer for" translates
                // to itself. WriteAllBytes overwrites an earlier file of that name.
                string title = $"{Translation.GetTranslation("Offer for order")}: {OrderId}";
                string fileName = $"{Translation.GetTranslation("Offer for")} {Offer.CompanyName} {OrderId}.pdf";
                fileName = fileName.Replace("/", "");
                string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);
                File.WriteAllBytes(filePath, response.Data.ToArray());

                OfferEmailData data = new OfferEmailData
                {
                    FilePath = filePath,
                    Title = title,
                    Saleman = salemanResponse.Data,
                    SalemanCompany = salemanCompany.Data,
                    Customer = CompanyInformation
                };

                // A false result means the handler did not send, and the status stays as it was.
                bool sended = SendOffer.Invoke(data);
                if (!sended) return;

                // Status id 2 is written to the service and, on success, copied onto the local
                // offer. The offer is then marked Unchanged so the status change does not count as
                // an edit.
                ResponseDTO updatedResponse = await offerService.UpdateOfferStatus(
                        WloperatorId,
                        CompanyId,
                        OrderId,
                        Offer.Id,
                        2);

                if (!updatedResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Send Offer"), updatedResponse.Errors);
                    return;
                }

                Offer.OfferStatusId = 2;
                Offer.ObjectState = ObjectState.Unchanged;
            }
            finally
            {
                ShowBusyIndicator = false;
                EnableRibbon?.Invoke("SendOfferEmail", true);
            }
        }

        /// <summary>
        /// Derives the contract flags from Contracts and sets the buttons to match. While contracts
        /// are disabled it does nothing, so the flags and buttons keep their earlier values. For
        /// example, statuses [VOIDED, SENT] give active only, [SIGNED, SENT] give signed only, and
        /// [VOIDED] gives neither.
        /// </summary>
        public void CheckContractIsSigned()
        {
            if (!EnableCreateContract) return;

            HasSignedContract = this.Contracts.Any(x => x.Status == EnvelopeStatus.SIGNED);
            HasActiveContract = this.Contracts.Any(x => activeStatuses.Contains(x.Status)) && !HasSignedContract;

            // Each case passes false to HideRibbon for its own buttons and true for the others.
            // Signed shows and enables DownloadSignedOffer, active shows and enables VoidContract
            // and ResendContract, and otherwise CreateContract is shown and enabled.
            if (HasSignedContract)
            {
                HideRibbon?.Invoke("CreateContract", true);
                HideRibbon?.Invoke("DownloadSignedOffer", false);
                HideRibbon?.Invoke("VoidContract", true);
                HideRibbon?.Invoke("ResendContract", true);
                EnableRibbon?.Invoke("DownloadSignedOffer", true);
            }
            else if (HasActiveContract)
            {
                HideRibbon?.Invoke("VoidContract", false);
                HideRibbon?.Invoke("ResendContract", false);
                HideRibbon?.Invoke("DownloadSignedOffer", true);
                HideRibbon?.Invoke("CreateContract", true);
                EnableRibbon?.Invoke("VoidContract", true);
                EnableRibbon?.Invoke("ResendContract", true);
            }
            else
            {
                HideRibbon?.Invoke("CreateContract", false);
                HideRibbon?.Invoke("DownloadSignedOffer", true);
                HideRibbon?.Invoke("VoidContract", true);
                HideRibbon?.Invoke("ResendContract", true);
                EnableRibbon?.Invoke("CreateContract", true);
            }
        }

        /// <summary>
        /// Builds the signer list, lets the user edit it in a dialog, then creates the contract and
        /// appends it to Contracts. It does nothing when contracts are disabled, company details
        /// did not load, or a signed contract exists, and it requires an Unchanged offer. Only the
        /// final service call shows the busy indicator.
        /// </summary>
        public async Task CreateOfferContract()
        {
            if (!EnableCreateContract || CompanyInformation == null || HasSignedContract) return;

            if (Offer.ObjectState != ObjectState.Unchanged)
            {
                dialogHandler.ShowErrors(
                    Translation.GetTranslation("Create Offer Contract"),
                    new Error("NOT_SAVED", "Save changes before creating contract"));
                return;
            }

            // Signer texts are optional: a failed call leaves the list empty, and signers then get
            // no preset text.
            List<SignerText> defaultTextSigners = new List<SignerText>();
            ResponseDTO<List<SignerText>> defaultTextSignerResponse = await signerTextService.GetSignerTexts(WloperatorId);
            if (defaultTextSignerResponse.Success)
            {
                defaultTextSigners = defaultTextSignerResponse.Data;
            }

            List<ContractSigner> whitelabelSigners = new List<ContractSigner>();
            // With the EmployeeSigner option and a salesman on the order, whitelabelSigners holds
            // one entry: the signer configured for that salesman, ignoring entries with a
            // TombStone date. A missing match stops the whole action. Otherwise every contract
            // recipient without a TombStone date becomes a signer.
            if (WhitelabelContractConfig.EmployeeSigner && Order.Salesman.HasValue)
            {
                ResponseDTO<List<EmployeeSigner>> employeeSignerResponse = await employeeSignerService.GetEmployeeSigners(WloperatorId);
                if (!employeeSignerResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create Offer Contract"), employeeSignerResponse.Errors);
                    return;
                }

                EmployeeSigner employeeSigner = employeeSignerResponse.Data
                    .Where(x => x.EmployeeId == Order.Salesman.Value && !x.TombStone.HasValue).FirstOrDefault();
                if (employeeSigner == null)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create Offer Contract"), new Error("NO_EMPLOYEE_SIGNER", "Could not find employee signer"));
                    return;
                }

                whitelabelSigners.Add(new ContractSigner()
                {
                    Name = employeeSigner.SignerEmployeeName,
                    Email = employeeSigner.SignerEmployeeEmailAddress,
                    SignText = defaultTextSigners.Where(x => x.SignerType == SignerType.CUSTOMER && !x.TombStone.HasValue).FirstOrDefault()?.Text,
                    SignerType = SignerType.CUSTOMER
                });
            }
            else
            {
                ResponseDTO<List<ContractRecipient>> recipientResponse = await contractRecipientService.GetContractRecipients(WloperatorId);
                if (!recipientResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create Offer Contract"), recipientResponse.Errors);
                    return;
                }

                whitelabelSigners = recipientResponse.Data.Where(x => !x.TombStone.HasValue)
                    .Select(x => new ContractSigner()
                    {
                        Name = x.Name,
                        Email = x.EmailAddress,
                        SignerType = SignerType.CUSTOMER
                    }).ToList();

                // Each recipient takes the next unused CUSTOMER text, which is then removed from
                // the list so no two recipients share one. For example, three recipients and two
                // CUSTOMER texts give the first two texts in list order and an empty string to the
                // third.
                foreach (ContractSigner signer in whitelabelSigners)
                {
                    SignerText defaultSignerText = defaultTextSigners.Where(
                        x => x.SignerType == SignerType.CUSTOMER && !x.TombStone.HasValue).FirstOrDefault();
                    if (defaultSignerText != null)
                    {
                        defaultTextSigners.Remove(defaultSignerText);
                    }

                    signer.SignText = defaultSignerText?.Text ?? string.Empty;
                }
            }

            // The company's contact person and email form the other signer, with the first
            // WHITELABEL text that has no TombStone date. The removals above took only CUSTOMER
            // texts, so this lookup is unaffected.
            ContractSigner customerSigner = new ContractSigner()
            {
                Name = CompanyInformation.ContactPerson,
                Email = CompanyInformation.Email,
                SignText = defaultTextSigners.Where(
                    x => x.SignerType == SignerType.WHITELABEL && !x.TombStone.HasValue).FirstOrDefault()?.Text,
                SignerType = SignerType.WHITELABEL
            };

            List<ContractSigner> signers = new List<ContractSigner>();
            // FirstSignerType sets the signing order. CUSTOMER puts whitelabelSigners ahead of the
            // contact person, and any other value puts the contact first.
            if (WhitelabelContractConfig.FirstSignerType == SignerType.CUSTOMER)
            {
                signers.AddRange(whitelabelSigners);
                signers.Add(customerSigner);
            }
            else
            {
                signers.Add(customerSigner);
                signers.AddRange(whitelabelSigners);
            }

            CreateContract create = new CreateContract()
            {
                Title = $"{Translation.GetTranslation("Contract")} - {Offer.Id}",
                FilePresentationName = $"{Translation.GetTranslation("Contract")}_{Offer.Id}.pdf",
                Signers = signers
            };

            // The dialog may change the title, file name and signers. A null result, a non-OK
            // answer or missing data cancels without any request.
            WPFDialogs.DialogResults.DialogResult<CreateContract> dialogResponse = 
                offerDialogs.ShowCreateContractDialog(create, TelerikTheme, Translation.GetTranslation("Create Contract"));

            if (dialogResponse == null || dialogResponse.Response != DialogResult.OK || dialogResponse.Data == null) return;

            try
            {
                ShowBusyIndicator = true;

                // Signers from the dialog are mapped to SignerDTO through AutoMapper, and the ids
                // come from Offer rather than from this class's own id properties.
                CreateOfferContractDTO dto = new CreateOfferContractDTO()
                {
                    WLOperatorId = Offer.WLOperatorId,
                    CompanyId = Offer.CompanyId,
                    OfferId = Offer.Id,
                    Title = dialogResponse.Data.Title,
                    FilePresentationName = dialogResponse.Data.FilePresentationName,
                    Signers = mapper.Map<List<SignerDTO>>(dialogResponse.Data.Signers)
                };

                ResponseDTO<OfferContract> response = 
                    await contractService.CreateOfferContract(Offer.WLOperatorId, Offer.CompanyId, Offer.Id, dto);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create Contract"), response.Errors);
                    return;
                }

                // The new contract is appended locally instead of reloading the list, then the
                // flags and buttons are recomputed. For example, a returned SENT contract makes
                // the offer active and shows void and resend.
                this.Contracts.Add(response.Data);
                CheckContractIsSigned();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Saves the first SIGNED contract's document, returning without a message when nothing is
        /// signed or the contract has no Document. The Document's FileName is the suggested name.
        /// The path is chosen before the download, so cancelling makes no request. The file is
        /// overwritten if present and then opened.
        /// </summary>
        public async Task DownloadSignedOffer()
        {
            if (!HasSignedContract) return;

            OfferContract signedContract =
                this.Contracts.Where(x => x.Status == EnvelopeStatus.SIGNED).FirstOrDefault();
            if (signedContract?.Document == null) return;
            
            SaveFileDialog dialog = new SaveFileDialog()
            {
                Filter = "PDF file (*.pdf)|*.pdf",
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = signedContract.Document.FileName
            };

            DialogResult result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<MemoryStream> response =
                    await contractService.DownloadSignedOfferContract(Offer.WLOperatorId, Offer.CompanyId, Offer.Id, signedContract.Id);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Download Signed Offer", response.Errors);
                    return;
                }

                using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.ReadWrite))
                {
                    byte[] bytes = response.Data.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }

                Process.Start(dialog.FileName);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Resends the first contract with an in-progress status after the user confirms; both No
        /// and Cancel abort. It runs without the busy indicator and leaves the local contract list
        /// unchanged, so the flags and buttons stay as they were.
        /// </summary>
        public async Task ResendOfferContract()
        {
            if (!HasActiveContract || HasSignedContract) return;

            OfferContract contract =
                this.Contracts.Where(x => activeStatuses.Contains(x.Status)).FirstOrDefault();
            if (contract == null)
            {
                dialogHandler.ShowErrors(
                    Translation.GetTranslation("Resend Offer Contract"), 
                    new Error("CONTRACT_NOT_ACTIVE", Translation.GetTranslation("Contract status is not active")));
                return;
            }

            System.Windows.Forms.DialogResult dialogResponse = System.Windows.Forms.MessageBox.Show(
                "Are you sure you want to resend contract?",
                Translation.GetTranslation("Resend Contract"),
                System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                System.Windows.Forms.MessageBoxIcon.Question);
            if (dialogResponse != System.Windows.Forms.DialogResult.Yes) return;

            ResponseDTO response = await contractService.ResendOfferContract(
                Offer.WLOperatorId, Offer.CompanyId, Offer.Id, contract.Id);

            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Resend Offer Contract"), response.Errors);
                return;
            }

            System.Windows.Forms.MessageBox.Show(
                "Contract is being sent to current signer", 
                Translation.GetTranslation("Resend Contract"),
                System.Windows.Forms.MessageBoxButtons.OK, 
                System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Voids the first in-progress contract with a reason typed in the dialog; an empty reason
        /// cancels. On success the local status becomes VOIDED and the buttons are recomputed.
        /// Voiding the only SENT contract leaves the offer neither signed nor active and brings
        /// back CreateContract.
        /// </summary>
        public async Task VoidOfferContract()
        {
            if (!HasActiveContract || HasSignedContract) return;

            OfferContract contract =
                this.Contracts.Where(x => activeStatuses.Contains(x.Status)).FirstOrDefault();
            if (contract == null)
            {
                dialogHandler.ShowErrors(
                    Translation.GetTranslation("Void Contract"),
                    new Error("CONTRACT_NOT_ACTIVE", Translation.GetTranslation("Contract status is not active")));
                return;
            }

            WPFDialogs.DialogResults.DialogResult<string> dialogResponse =
                offerDialogs.ShowVoidContractDialog(TelerikTheme, $"{Translation.GetTranslation("Void Contract")}: {Offer.Id}-{contract.Id}");

            if (dialogResponse == null || dialogResponse.Response != DialogResult.OK || string.IsNullOrEmpty(dialogResponse.Data)) return;

            try
            {
                ShowBusyIndicator = true;

                ResponseDTO response = await contractService.VoidOfferContract(
                    Offer.WLOperatorId, Offer.CompanyId, Offer.Id, contract.Id, dialogResponse.Data);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Void Contract"), response.Errors);
                    return;
                }

                contract.Status = EnvelopeStatus.VOIDED;
                CheckContractIsSigned();

                System.Windows.Forms.MessageBox.Show(
                    "Contract is voided",
                    Translation.GetTranslation("Void Contract"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Shows the detail dialog for the given contract, titled with its id; null is ignored.
        /// </summary>
        public void OpenContractDetail(OfferContract contract)
        {
            if (contract == null) return;
            offerDialogs.ShowContractDetailDialog(contract, TelerikTheme, $"{Translation.GetTranslation("Contract")}: {contract.Id}");
        }

        /// <summary>
        /// The backing collections start empty, so the template and line methods and the bindings
        /// can enumerate them before the first load.
        /// </summary>
        private List<TemplateType> templateTypes = new List<TemplateType>();
        private ObservableCollection<OfferStatus> offerStatuses = new ObservableCollection<OfferStatus>();
        private ObservableCollection<OfferType> offerTypes = new ObservableCollection<OfferType>();
        /// <summary>
        /// allTemplates is the master list, and Templates and SelectedTemplates hold its instances.
        /// The add and remove handlers look items up in it by Id, so both lists keep sharing those
        /// instances.
        /// </summary>
        private List<Template> allTemplates = new List<Template>();
        private ObservableCollection<Template> templates = new ObservableCollection<Template>();
        private ObservableCollection<Template> selectedTemplates = new ObservableCollection<Template>();
        private ObservableCollection<OfferProductLine> productLines = new ObservableCollection<OfferProductLine>();
        private ObservableCollection<OfferTextLine> textLines = new ObservableCollection<OfferTextLine>();
        private List<ProductDTO> products = new List<ProductDTO>();
        private ObservableCollection<OrderLineDTO> orderLines = new ObservableCollection<OrderLineDTO>();
        private ObservableCollection<OfferContract> contracts = new ObservableCollection<OfferContract>();
        private bool isReadOnly = false;
        private bool enableCreateContract = false;
        private bool hasSignedContract = false;
        private bool hasActiveContract = false;
        private List<OfferTypeConfig> offerTypeConfigs = new List<OfferTypeConfig>();

        /// <summary>
        /// Rebuilds Templates for the offer's current type. A template whose type is not in
        /// TemplateTypes is skipped entirely. One whose type belongs to another offer type is also
        /// dropped from SelectedTemplates. The rest become available unless already selected, a
        /// check that depends on the shared allTemplates instances. ObjectState is not changed
        /// here; Added offers get their defaults picked again.
        /// </summary>
        public void HandleAvailableTemplates()
        {
            List<Template> availableTemplates = new List<Template>();

            List<Template> templates = allTemplates.Where(x => !x.TomeStone.HasValue).ToList();
            foreach (Template template in templates)
            {
                TemplateType templateType =
                    TemplateTypes.Where(x => x.Id == template.TemplateTypeId).FirstOrDefault();
                if (templateType == null) continue;

                // For example, switching from offer type 1 to 2 removes selected templates of type
                // 1 and lists the unselected templates of type 2.
                if (templateType.OfferTypeId != Offer.OfferTypeId)
                {
                    SelectedTemplates.Remove(template);
                    continue;
                }

                if (SelectedTemplates.Contains(template)) continue;
                availableTemplates.Add(template);
            }

            // A new collection is assigned so that the property raises a change notification for
            // the view.
            Templates = new ObservableCollection<Template>(availableTemplates);

            if (Offer.ObjectState == ObjectState.Added)
            {
                AddDefaultTemplates();
            }
        }

        /// <summary>
        /// Refreshes the template lists for the new Offer.OfferTypeId, then copies ShowPrice from
        /// that type's config into Offer.ShowPrices. Without a matching config, ShowPrices keeps
        /// its value.
        /// </summary>
        public void OfferTypeChanged()
        {
            HandleAvailableTemplates();

            OfferTypeConfig offerTypeConfig =
                OfferTypeConfigs.Where(x => x.OfferTypeId == Offer.OfferTypeId).FirstOrDefault();
            if (offerTypeConfig == null) return;

            Offer.ShowPrices = offerTypeConfig.ShowPrice;
        }
    }
}
