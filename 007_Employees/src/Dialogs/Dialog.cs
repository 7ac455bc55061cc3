/*
 * Implements IEmployeeDialogs by building a new dialog view model on every call, passing it the
 * injected services it needs, and returning that view model's Show result. The constructor only
 * stores its dependencies and subscribes the instance to the event aggregator. ShowResetPassword
 * is the one asynchronous path: it maps the employees to EmployeeInfo objects and fills each phone
 * number from the company's mobiles before showing the dialog. The role-assignment view model is a
 * field shared across calls, so every employee wizard opened through one Dialog instance receives
 * that same object.
 */
using Authentication;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO.Extensions;
using Employees.Dialogs.DialogResults;
using Employees.Presentations.Dialog;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using Employees.ViewModels.Dialogs;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;


namespace Employees.Dialogs
{
    public class Dialog : IEmployeeDialogs
    {
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;
        private readonly IConfiguration configuration;
        private readonly ITokenManager tokenManager;
        private readonly ICompanyService companyService;
        private readonly IContactService contactService;
        private readonly IIdentityService identityService;
        private readonly IMobileService mobileService;
        private readonly Mobiles.Model.IMobileRepository mobileRepository;
        private readonly ISipExtensionServices sipExtensionServices;
        private readonly IEmployeeService employeeServices;
        private readonly ApiClients.IdentityEventClient.IIdentityEventClient identityEventClient;
        private readonly ApiClients.IdentityAPI.IIdentityApiClient identityApiClient;
        private readonly ApiClients.IdentityAPI.IEmployeeClient employeeERP;
        private readonly ApiClients.RoleNodeAPI.IRoleNodeApiClient roleNodeApiClient;
        private readonly IEmployeeLocationsService employeeLocationsService;
        private readonly RoleSystem.IRoleApiClient roleApiClient;
        private readonly IErpService erpService;
        private readonly IDialogHandler dialogHandler;
        private readonly IMapper mapper;
        /// <summary>
        /// Not readonly but only set in the constructor; the same instance is handed to every
        /// EmployeeWizardViewModel this Dialog creates.
        /// </summary>
        private RoleAssigmentWizardViewModel roleAssignmentViewModel;
        public Dialog(IConfiguration configuration, ITokenManager tokenManager,
              IWindowManager windowManager, IEventAggregator eventAggregator,
              IEmployeeService employeeServices, IIdentityService identityService,
              ApiClients.IdentityEventClient.IIdentityEventClient identityEventClient,
              ApiClients.IdentityAPI.IIdentityApiClient identityApiClient,
              ApiClients.IdentityAPI.IEmployeeClient employeeERP,
              ApiClients.RoleNodeAPI.IRoleNodeApiClient roleNodeApiClient,
              ISipExtensionServices sipExtensionServices,
              IMobileService mobileService,
              Mobiles.Model.IMobileRepository mobileRepository,
              IContactService contactService,
              IErpService erpService,
              ICompanyService companyService,
              IEmployeeLocationsService employeeLocationsService,
              IDialogHandler dialogHandler,
              IMapper mapper,
              RoleAssigmentWizardViewModel roleAssignmentViewModel,
              RoleSystem.IRoleApiClient roleApiClient)
        {
            this.configuration = configuration;
            this.tokenManager = tokenManager;
            this.employeeServices = employeeServices;
            this.identityService = identityService;
            this.sipExtensionServices = sipExtensionServices;
            this.mobileService = mobileService;
            this.contactService = contactService;
            this.identityEventClient = identityEventClient;
            this.identityApiClient = identityApiClient;
            this.employeeERP = employeeERP;
            this.roleNodeApiClient = roleNodeApiClient;
            this.erpService = erpService;
            this.companyService = companyService;
            this.employeeLocationsService = employeeLocationsService;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.mapper = mapper;
            this.roleAssignmentViewModel = roleAssignmentViewModel;
            this.eventAggregator = eventAggregator;
            // Subscribing in the constructor registers every resolved Dialog with the aggregator
            // as soon as it is created.
            this.eventAggregator.Subscribe(this);
            this.roleApiClient = roleApiClient;
            this.mobileRepository = mobileRepository;
        }

        /// <summary>
        /// Employee is assigned on the view model and also passed to Show. The result comes back
        /// synchronously from Show.
        /// </summary>
        public DialogResult<Presentations.Event> ShowPlanClosing(Presentations.Employee employee)
        {
            var d = new PlanClosingViewModel(windowManager, employeeServices, identityService, eventAggregator, dialogHandler);
            d.Employee = employee;
            var task = d.Show(employee);
            return task;
        }

        /// <summary>
        /// Phone lookups are awaited one at a time, with one GetMobiles call per employee even when
        /// employees share a company. For example, three employees of company 5 cause three fetches
        /// of company 5's mobiles. An empty list causes no lookups. EmployeeInfos is set before
        /// Show so the dialog sees the phone numbers, while Show itself receives the original
        /// employee list.
        /// </summary>
        public async Task<DialogResult<ResetPasswordResults>> ShowResetPassword(List<Presentations.Employee> employees)
        {
            var dialog = new ResetPasswordViewModel(eventAggregator, windowManager, dialogHandler, identityApiClient, tokenManager);

            var employeeInfos = mapper.Map<List<EmployeeInfo>>(employees);

            foreach (var employee in employeeInfos)
            {
                employee.Phone = await GetEmployeeNumber(employee.Id, employee.CompanyId);
            }
            dialog.EmployeeInfos = employeeInfos;

            return dialog.Show(employees);
        }

        /// <summary>
        /// Keeps the company's mobiles whose EmployeeId equals employeeID and takes the number of
        /// the earliest-created one. For example, if two mobiles with Created values 1 and 2 match,
        /// the first is returned. If none match, FirstOrDefault gives null.
        /// </summary>
        private async Task<string> GetEmployeeNumber(int employeeID, int companyID)
        {
            var companyMobiles = await mobileRepository.GetMobiles(companyID);

            var employeeMobileNumbers = companyMobiles
                .Where(m => m.EmployeeId == employeeID)
                .OrderBy(m => m.Created)
                .Select(m => m.MobileNumber)
                .FirstOrDefault();

            return employeeMobileNumbers;
        }

        /// <summary>
        /// The white-label operators and the employee are assigned before Show is called.
        /// </summary>
        public DialogResult<CopyToWhiteLabelResults> ShowCopyToWhiteLabel(Presentations.Employee employee, List<WLOperators> wls)
        {
            var d = new CopyToWhiteLabelViewModel(windowManager, employeeServices, identityEventClient, identityApiClient, employeeERP, roleNodeApiClient, eventAggregator, dialogHandler);
            d.Wl = wls;
            d.Employee = employee;

            var task = d.Show(employee);
            return task;
        }

        /// <summary>
        /// The wizard gets the eventAggr argument rather than the injected aggregator, along with
        /// the shared roleAssignmentViewModel.
        /// </summary>
        public DialogResult<EmployeeWizardResults> ShowEmployeeWizard(int companyId, IEventAggregator eventAggr)
        {
            var d = new EmployeeWizardViewModel(configuration, tokenManager, eventAggr, windowManager, dialogHandler, companyService, employeeServices, sipExtensionServices, mobileService, contactService, erpService, employeeLocationsService, roleNodeApiClient, identityApiClient, roleAssignmentViewModel, roleApiClient);
            var task =
            d.Show(companyId);
            return task;
        }
        /// <summary>
        /// The access-level collection is passed straight to Show; this method does no filtering of
        /// it.
        /// </summary>
        public DialogResult<SetAccessLevelResults> ShowSetAccessLevel(Presentations.Employee employee, ObservableCollection<EmployeeService.Contracts.DTOs.AccessLevelDTO> accessLevels)
        {
            var d = new SetAccessLevelViewModel(windowManager, employeeServices, identityService, eventAggregator, dialogHandler);
            var task = d.Show(employee, accessLevels);
            return task;
        }
    }
}
