/*
 * Backs the detail screen for one phone automation. LoadData pulls the company's employees,
 * mobiles and SIP extensions, then either builds a new automation or fetches an existing one by
 * PhoneAutomationId and SelectedEmployeeId, so those ids must be set before it runs. Actions and
 * extensions are edited in two observable collections kept apart from the model's own lists.
 * HasChanges compares the two, and SaveData copies the collections back into the model before
 * creating or updating it. After a successful save the returned record replaces the edited one,
 * every item is reset to Unchanged, and the list screen is asked to refresh.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.MobileAPI;
using ApiClients.SIPExtensionSystemAPI;
using Caliburn.Micro;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Models;
using PhoneActionAutomations.Presentations;
using PhoneActionsHandler.Contracts.Enums;
using SIPExtensionSystem.Contracts.DTOs;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;

#endregion

namespace PhoneActionAutomations.ViewModels
{
    /// <summary>
    /// Detail view model whose load, save and change check come from the CommonDetailsViewModel
    /// base and are overridden here; CompanyId and ShowBusyIndicator are read and set from that
    /// base.
    /// </summary>
    public class PhoneAutomationDetailViewModel : CommonDetailsViewModel
    {
        private readonly IEmployeeClient employeeClient;
        private readonly IDialogHandler dialogHandler;
        private readonly IPhoneAutomationService service;
        private readonly ISIPExtensionSystemClient sipClient;
        /// <summary>
        /// The record being edited; null until LoadData succeeds, and HasChanges and SaveData read
        /// it without a check.
        /// </summary>
        private PhoneAutomation phoneAutomation;
        private List<EmployeeSimpleDTO> employees;
        private List<MobileSimpleDTO> mobiles;
        private List<SIPExtensionDTO> sipExtensions;
        /// <summary>
        /// Phone numbers of the automation's employee, built by FilterExtensions from the SIP and
        /// mobile lists.
        /// </summary>
        private List<EmployeeExtension> employeeExtensions;
        private int phoneAutomationId;
        private int selectedEmployeeId;
        private PhoneAutomationExtension selectedExtension;
        private PhoneAutomationAction selectedAction;
        /// <summary>
        /// Both collections start empty so bound lists are not null before LoadData replaces them.
        /// </summary>
        private ObservableCollection<PhoneAutomationExtension> extensions = new ObservableCollection<PhoneAutomationExtension>();
        private ObservableCollection<PhoneAutomationAction> actions = new ObservableCollection<PhoneAutomationAction>();
        private readonly IMobileClient mobileClient;

        /// <summary>
        /// Only stores the clients; nothing is fetched until LoadData runs.
        /// </summary>
        public PhoneAutomationDetailViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IEmployeeClient employeeClient, IDialogHandler dialogHandler, IPhoneAutomationService service,
            ISIPExtensionSystemClient sipClient, IMobileClient mobileClient) :
            base(configuration, eventAggregator)
        {
            this.employeeClient = employeeClient;
            this.dialogHandler = dialogHandler;
            this.service = service;
            this.sipClient = sipClient;
            this.mobileClient = mobileClient;
        }


        public PhoneAutomation PhoneAutomation
        {
            get => phoneAutomation;
            set
            {
                if (phoneAutomation == value)
                    return;
                phoneAutomation = value;
                NotifyOfPropertyChange(() => PhoneAutomation);
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (value == employees) return;
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public List<MobileSimpleDTO> Mobiles
        {
            get => mobiles;
            set
            {
                if (value == mobiles) return;
                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public List<SIPExtensionDTO> SipExtensions
        {
            get => sipExtensions;
            set
            {
                if (value == sipExtensions) return;
                sipExtensions = value;
                NotifyOfPropertyChange(() => SipExtensions);
            }
        }

        public List<EmployeeExtension> EmployeeExtensions
        {
            get => employeeExtensions;
            set
            {
                if (value == employeeExtensions) return;
                employeeExtensions = value;
                NotifyOfPropertyChange(() => EmployeeExtensions);
            }
        }

        public int PhoneAutomationId
        {
            get => phoneAutomationId;
            set
            {
                if (value == phoneAutomationId) return;
                phoneAutomationId = value;
                NotifyOfPropertyChange(() => PhoneAutomationId);
            }
        }

        public int SelectedEmployeeId
        {
            get => selectedEmployeeId;
            set
            {
                if (value == selectedEmployeeId) return;
                selectedEmployeeId = value;
                NotifyOfPropertyChange(() => SelectedEmployeeId);
            }
        }

        /// <summary>
        /// Each read builds a fresh list of every defined value of the enum for the pickers.
        /// </summary>
        public List<StartType> StartTypes => Enum.GetValues(typeof(StartType)).Cast<StartType>().ToList();
        public List<CallDirection> CallDirections => Enum.GetValues(typeof(CallDirection)).Cast<CallDirection>().ToList();
        public List<ActionType> ActionTypes => Enum.GetValues(typeof(ActionType)).Cast<ActionType>().ToList();

        /// <summary>
        /// Keeps the stored name text in step with the enum value, as LoadData sets both together;
        /// without it the name would still show the previous value.
        /// </summary>
        public void StartTypeChanged()
        {
            PhoneAutomation.StartTypeName = PhoneAutomation.StartType.ToString();
        }

        public void CallDirectionChanged()
        {
            PhoneAutomation.CallDirectionName = PhoneAutomation.CallDirection.ToString();
        }


        public PhoneAutomationExtension SelectedExtension
        {
            get => selectedExtension;
            set
            {
                if (selectedExtension == value) return;
                selectedExtension = value;
                NotifyOfPropertyChange(() => SelectedExtension);
            }
        }

        public PhoneAutomationAction SelectedAction
        {
            get => selectedAction;
            set
            {
                if (selectedAction == value) return;
                selectedAction = value;
                NotifyOfPropertyChange(() => SelectedAction);
            }
        }

        public ObservableCollection<PhoneAutomationExtension> Extensions
        {
            get => extensions;
            set
            {
                if (extensions == value) return;
                extensions = value;
                NotifyOfPropertyChange(() => Extensions);
            }
        }

        public ObservableCollection<PhoneAutomationAction> Actions
        {
            get => actions;
            set
            {
                if (actions == value) return;
                actions = value;
                NotifyOfPropertyChange(() => Actions);
            }
        }

        #region Overrides of CommonDetailsViewModel

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // The three lookups run one after another and fill the lists that FilterExtensions
                // later reads.
                Employees = await employeeClient.GetEmployeesSimple(CompanyId, false);
                Mobiles = await mobileClient.GetMobilesSimple(CompanyId);
                SipExtensions = await sipClient.GetSIPExtensions(CompanyId, false);
                // An id of 0 means a new automation, built with Any and CALL_START as defaults.
                // The name fields are filled to match the enum values, as StartTypeChanged and
                // CallDirectionChanged do after later edits.
                if (PhoneAutomationId == 0)
                {
                    PhoneAutomation = new PhoneAutomation()
                    {
                        CompanyId = CompanyId,
                        ObjectState = ObjectState.Added,
                        CallDirection = CallDirection.Any,
                        CallDirectionName = CallDirection.Any.ToString(),
                        StartType = StartType.CALL_START,
                        StartTypeName = StartType.CALL_START.ToString(),
                        Extensions = new List<PhoneAutomationExtension>(),
                        Actions = new List<PhoneAutomationAction>()
                    };
                    Actions = new ObservableCollection<PhoneAutomationAction>();
                    Extensions = new ObservableCollection<PhoneAutomationExtension>();
                }
                else
                {
                    // An existing automation is fetched by company, SelectedEmployeeId and id. On
                    // failure the errors are shown, and the previous automation and collections
                    // are left as they were.
                    var response = await service.GetPhoneAutomation(CompanyId, SelectedEmployeeId, PhoneAutomationId);
                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Get Phone automation"),
                            response.Errors);
                        return;
                    }

                    PhoneAutomation = response.Data;
                    // Marking it Unchanged lets HasChanges read false right after loading, as long
                    // as the collections built below match the model's lists in count and state.
                    PhoneAutomation.ObjectState = ObjectState.Unchanged;
                    // The collections are copies of the model's lists. Edits go into them, and the
                    // model's lists are replaced only when SaveData runs.
                    Actions = new ObservableCollection<PhoneAutomationAction>(response.Data.Actions);
                    Extensions = new ObservableCollection<PhoneAutomationExtension>(response.Data.Extensions);
                }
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
                // With nothing changed the save counts as successful without any service call.
                if (HasChanges == false)
                    return true;
                ShowBusyIndicator = true;

                // Copies the edited collections into the model, so the service receives added
                // items and no longer sees removed ones.
                PhoneAutomation.Actions = Actions.ToList();
                PhoneAutomation.Extensions = Extensions.ToList();
                ResponseDTO<PhoneAutomation> response;
                // An Added automation is inserted, and any other state is sent as an update.
                if (PhoneAutomation.ObjectState == ObjectState.Added)
                {
                    response = await service.CreatePhoneAutomation(PhoneAutomation);
                }
                else
                {
                    response = await service.UpdatePhoneAutomation(PhoneAutomation);
                }

                // On failure the edited state is kept so the user can try again, and false tells
                // the caller the save did not happen.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Save phone automation", response.Errors);
                    return false;
                }

                // Rebuilds EmployeeExtensions from the EmployeeId of the automation as it was
                // sent, before the response replaces it.
                FilterExtensions();
                PhoneAutomation = response.Data;
                PhoneAutomation.ObjectState = ObjectState.Unchanged;
                Actions = new ObservableCollection<PhoneAutomationAction>(response.Data.Actions);
                Extensions = new ObservableCollection<PhoneAutomationExtension>(response.Data.Extensions);
                // Returned items are set to Unchanged so HasChanges reads false after a save. The
                // model's lists and the new collections come from the same response, so the count
                // check matches too.
                foreach (var action in Actions)
                    action.ObjectState = ObjectState.Unchanged;
                foreach (var extension in Extensions)
                    extension.ObjectState = ObjectState.Unchanged;
                // Asks the list view model, found by name, to refresh so the list shows the saved
                // values.
                RefreshByViewModel("PhoneAutomationListViewModel");
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        #endregion

        private void FilterExtensions()
        {
            // The list is filled first and then assigned, so the property raises its change
            // notification with all items present.
            var list = new List<EmployeeExtension>();
            // Keeps only SIP extensions and mobiles whose EmployeeId is set and equals the
            // automation's EmployeeId; entries with no employee are skipped.
            var sipDtos = SipExtensions
                .Where(x => x.EmployeeId.HasValue &&
                            x.EmployeeId.Value == PhoneAutomation.EmployeeId).ToList();
            var phoneDtos = Mobiles.Where(x => x.EmployeeId.HasValue &&
                                               x.EmployeeId.Value == PhoneAutomation.EmployeeId).ToList();
            sipDtos.ForEach(sip => list.Add(new EmployeeExtension()
            {
                EmployeeId = sip.EmployeeId.Value, Number = sip.Extension
            }));
            // A mobile number keeps only its digits before parsing, so "+1 (555) 010-2000" becomes
            // 15550102000, comparable with the numeric SIP extensions.
            phoneDtos.ForEach(mobile => list.Add(new EmployeeExtension()
            {
                EmployeeId = mobile.EmployeeId.Value,
                Number = decimal.Parse(new string(mobile.MobileNumber.Where(c => c >= '0' && c <= '9').ToArray()))
            }));
            EmployeeExtensions = list;
        }

        /// <summary>
        /// Recomputes the employee's numbers after the automation's employee changes.
        /// </summary>
        public void EmployeeChanged()
        {
            FilterExtensions();
        }

        public void AddExtension()
        {
            // New extensions carry id 0 and Added. They are linked to the automation's current
            // Id, which is still the unsaved value while the automation is new.
            Extensions.Add(new PhoneAutomationExtension()
            {
                ObjectState = ObjectState.Added, Id = 0, PhoneAutomationId = PhoneAutomation.Id
            });
        }

        public void AddAction()
        {
            // New actions start with id 0 and the Added state, so HasChanges sees them and the
            // save sends them as new.
            Actions.Add(new PhoneAutomationAction()
            {
                ObjectState = ObjectState.Added, Id = 0
            });
        }

        /// <summary>
        /// Example: after loading an automation with two actions and removing one, every state is
        /// still Unchanged but the counts are 2 and 1, so this reads true.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                // The automation itself counts as changed unless it is Unchanged, which covers
                // both new records (Added) and edits that set another state.
                var result = PhoneAutomation.ObjectState != ObjectState.Unchanged;
                // Any item in the collections that is Added or in another state other than
                // Unchanged marks a change.
                if (Extensions.Any(x => x.ObjectState != ObjectState.Unchanged) ||
                    Actions.Any(x => x.ObjectState != ObjectState.Unchanged))
                    result = true;
                // A removed item leaves no state behind, so only a count mismatch between the
                // model's list and its collection reveals it.
                if (PhoneAutomation.Actions.Count != Actions.Count ||
                    PhoneAutomation.Extensions.Count != Extensions.Count)
                    result = true;

                return result;
            }
        }
    }
}
