/*
 * Drives the mobile ribbon: OnCommand maps each trimmed command string to a handler that reads the
 * selected mobiles from the active MDI child (a list view or a detail view), asks the user through
 * message boxes or IMobileDialog, calls IMobileService and reports the outcome.
 * CheckEmployeeFunctions reads the permission flags once, and those flags together with the
 * selected mobile's state decide which commands SetButtonsState shows. SetButtonsState runs on
 * form open, on selection change and after save, close, reopen and suspend actions. Network
 * updates and internal porting run on background tasks that write progress into MobileWorkItem
 * objects shown in a progress dialog, and a CancellationTokenSource is tied to that dialog's
 * Cancel answer. Print actions build a bookmark dictionary from the mobile, its card, company and
 * subscription, render a PDF and either print it or queue it as mail, while changes are announced
 * through the event aggregator, mostly as a RefreshEvent for the current company.
 */
using Events;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI.Localization;
using WPFDialogs.Interfaces;
using jalvoTra.ApiClients;
using jalvoTra.Classes;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs;
using Mobiles.Dialogs.Enums;
using Mobiles.Dialogs.Interfaces;
using Mobiles.Dialogs.PresentationClasses;
using Mobiles.Model;
using Mobiles.Presentation;
using ErpService.Contracts.DTO;
using Mobiles.ViewModels;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Translations;
using Authentication;
using ErrorDTO = CommonDTO.ErrorDTO;
using DocumentHelper;
using jalvoTra.DocumentGenerator;

namespace jalvoTra.RibbonClasses
{
    // The namespace jalvoTra.Mobile would hide these two here.
    using Mobile = Mobiles.Presentation.Mobile;
    using IMobileService = Mobiles.Presentation.IMobileService;
    using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
    /// <summary>
    /// Registered as a handler for five event types, and the aggregator calls the matching Handle
    /// method once the EventAggregator setter has subscribed the instance. The two
    /// Mobiles.Contracts handlers are public methods; the other three are explicit interface
    /// implementations.
    /// </summary>
    public class MobileRibbon : RibbonClass, Events.IEventAggregatorHandler, IHandle<SaveDoneEvent>, IHandle<ChangedEvent<Mobile>>, IHandle<Mobiles.Contracts.Events.UpdateNetworkOperatorEvent>, IHandle<Mobiles.Contracts.Events.SetMobileSuspendStateEvent<Mobile>>, IHandle<MobilesSelectionChangedEvent>
    {
        /// <summary>
        /// Written only through the EventAggregator property, so every non-null assignment there
        /// also subscribes this ribbon.
        /// </summary>
        private IEventAggregator _eventAggregator = null;
        private ILifetimeScope _dIContainer = null;
        private IMobileService _mobileService = null;
        private IMobileDialog _dialog = null;
        private IErpServiceApiClient _erpService = null;
        private ITokenManager _tokenManager = null;
        private IDialogHandler _dialogHandler = null;

        /// <summary>
        /// Cache behind SupportData. It is refreshed each time the property is read while a list or
        /// detail view is active, and otherwise holds the last value read. CreateInternalPortMobile
        /// reads this field directly, so it sees whatever the most recent SupportData read stored.
        /// </summary>
        private MobileSupportData _supportData = null;
        
        /// <summary>
        /// Resolved from the container the first time ImportMobiles runs and reused afterwards,
        /// only to toggle its UpdatingData flag around the import.
        /// </summary>
        private MobileListViewModel viewModel = null;
        
        /// <summary>
        /// Permission flags filled by CheckEmployeeFunctions. employeeFunctionsIsChecked becomes
        /// true only after every lookup has succeeded, so a failed lookup leaves the other flags
        /// false and the whole check is tried again on the next call.
        /// </summary>
        private bool employeeFunctionsIsChecked = false;
        private bool isPortingAllowed = false;
        private bool isEditPortingAllowed = false;
        private bool isCreateEventAllowed = false;
        private bool canUserCloseMobiles = false;
        private bool canUserReopenMobiles = false;

        /// <summary>
        /// Stores the injected services in fields. No permission lookups or button updates run
        /// here; those wait for OnOpenForm.
        /// </summary>
        public MobileRibbon(
            IEventAggregator eventAggregator, 
            IMobileService mobileService,
            IMobileDialog dialog,
            IErpServiceApiClient erpService,
            ITokenManager tokenManager,
            IDialogHandler dialogHandler,
            ILifetimeScope dIContainer
        )
        : base()
        {
            // Goes through the property setter rather than the field, so the ribbon is subscribed
            // to its events as soon as it is constructed.
            EventAggregator = eventAggregator;

            _mobileService = mobileService;
            _dialog = dialog;
            _erpService = erpService;
            _tokenManager = tokenManager;
            _dialogHandler = dialogHandler;
            _dIContainer = dIContainer;
        }

        /// <summary>
        /// Entry point for ribbon buttons. It is async void, so the ribbon does not wait for it.
        /// Handlers that return Task are awaited here, while MoveMobile, CreateExtensions and
        /// ProcessEventQueue are async void themselves and run on without being awaited. Commands
        /// that act on one mobile get SelectedMobile, and the rest get SelectedMobiles.
        /// </summary>
        public override async void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            // DisableEvent comes from the base class; while it is set, every command is ignored.
            if (DisableEvent)
                return;
            // Trimmed so that padding around the configured command name still matches a case
            // label. The match is case-sensitive, and unknown names fall through to the empty
            // default.
            string sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "Save":
                    // SaveEvent(false) saves and keeps the view open, while SaveAndClose passes
                    // true.
                    PublishEvent(new SaveEvent(false));
                    break;
                case "SaveAndClose":
                    PublishEvent(new SaveEvent(true));
                    break;
                case "PrintWelcome":
                    PrintWelcomeLetter();
                    break;
                case "PrintReplacement":
                    PrintReplacement();
                    break;
                case "PrintDataCard":
                    PrintDataCard();
                    break;
                case "CreateExtensions":
                    CreateExtensions();
                    break;
                case "CloseMobile":
                    await CloseMobile();
                    break;
                case "MoveMobile":
                    MoveMobile();
                    break;
                case "UpdateNetworkoperator":
                    // UpdateNetworkoperator and PortMobile share ProvisionMobile. The extra flag
                    // switches the service call from UpdateMobileNetworkOperator to PortMobile and
                    // adds the porting permission check.
                    await ProvisionMobile(SelectedMobiles);
                    break;
                case "PortMobile":
                    await ProvisionMobile(SelectedMobiles, true);
                    break;
                case "SuspendMobile":
                    await SuspendMobile(SelectedMobiles);
                    break;
                case "RemoveSuspensionFromMobile":
                    await RemoveSuspensionFromMobile(SelectedMobiles);
                    break;
                case "AcceptPortMobile":
                    await AcceptExport(SelectedMobile);
                    break;
                case "CancelPortMobile":
                    await RejectExport(SelectedMobile);
                    break;
                case "InternalPortMobile":
                    await InternalPortMobile(SelectedMobile);
                    break;
                case "ReopenMobiles":
                    await ReopenMobiles(SelectedMobiles);
                    break;
                case "CancelPorting":
                    await CancelPorting(SelectedMobile);
                    break;
                case "CreateEvent":
                    ShowUpdateMobileEventView(SelectedMobiles);
                    break;
                case "ProcessEventQueue":
                    ProcessEventQueue();
                    break;
                case "ImportMobile":
                    await ImportMobiles();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the move dialog for the current company and the selected mobiles. Only an OK
        /// answer publishes a refresh, so a cancelled dialog changes nothing on screen.
        /// </summary>
        private async void MoveMobile()
        {
            var mobiles = SelectedMobiles;
            if (mobiles == null || mobiles.Any() == false)
                return;
            var res = await _dialog.ShowMoveMobile(Helper.CurrentCompany, SelectedMobiles, SupportData, Translation.GetTranslation("Move mobile"));
            if (res.Response == DialogResult.OK)
            {
                PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
            }
        }

        /// <summary>
        /// Exposes the injected lifetime scope, from which ImportMobiles resolves its view model.
        /// </summary>
        public ILifetimeScope DIContainer
        {
            get { return _dIContainer; }
        }

        /// <summary>
        /// Asks for confirmation and then starts the queued events through the service. The result
        /// goes through Convert.ToBoolean: true shows the info box, and anything false shows the
        /// exclamation box. Both messages use fixed text as translation keys.
        /// </summary>
        private async void ProcessEventQueue()
        {
            DialogResult answer = RadMessageBox.Show(
                      Translation.GetTranslation("Are you sure?"),
                      Translation.GetTranslation("Activate Events"), 
                      MessageBoxButtons.YesNo,
                      RadMessageIcon.Exclamation);
            // Any answer but Yes, including closing the box, leaves the queue untouched.
            if (answer != DialogResult.Yes)
                return;
            var res = await _mobileService.ActivateQueuedEvents();
            if (Convert.ToBoolean(res))
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("Events er nu blivet started"),
                      Translation.GetTranslation("Activate Events"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Info);
            }
            else
            {
                RadMessageBox.Show(
                                      Translation.GetTranslation("Der er sket en fejl"),
                                      Translation.GetTranslation("Activate Events"), 
                                      MessageBoxButtons.OK,
                                      RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens the event dialog for the selection and passes the aggregator along with the
        /// support data. An empty or null selection opens nothing.
        /// </summary>
        private void ShowUpdateMobileEventView(List<Mobile> mobiles)
        {
            if (mobiles == null || mobiles.Any() == false)
            {
                return;
            }
            _dialog.ShowUpdateMobileEvent(SupportData, _eventAggregator, mobiles);
        }

        /// <summary>
        /// Cancels a pending porting for one mobile after a permission check and a confirmation.
        /// The permission is isPortingAllowed, the flag set by CheckEmployeeFunctions, so it
        /// reflects the user's rights only after that method has completed.
        /// </summary>
        private async System.Threading.Tasks.Task CancelPorting(Mobile mobile)
        {
            if (mobile == null)
            {
                return;
            }
            if (isPortingAllowed == false)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You do not have permission to cancel porting."),
                      Translation.GetTranslation("Mobile Porting"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }
            // Offers Yes, No and Cancel, and only Yes goes on to the service.
            DialogResult answer = RadMessageBox.Show(
                                  Translation.GetTranslation("Are you sure you want to cancel porting?"),
                                  Translation.GetTranslation("Cancel Mobile Porting"), 
                                  MessageBoxButtons.YesNoCancel,
                                  RadMessageIcon.Exclamation);
            if (answer != DialogResult.Yes)
            {
                return;
            }
            var response = await _mobileService.CancelPorting(mobile);
            if (response.Success == false)
            {
                // Errors are keyed by mobile number because ShowErrorsDialog takes a per-number
                // dictionary, the same shape that CloseMobile passes in from GroupedErrors.
                var errors = new Dictionary<string, List<ErrorDTO>>()
                {
                    {mobile.MobileNumber, response.Errors },
                };
                _dialog.ShowErrorsDialog(errors, Translation.GetTranslation("Error"));
            }
            // Published whether or not the cancel succeeded, so the list reloads after the error
            // dialog as well.
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
        }

        /// <summary>
        /// Subscribes on every non-null assignment. A null value just clears the field, after which
        /// PublishEvent does nothing.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }

        /// <summary>
        /// Reads the support data from the active MDI child when it is a list or detail view, and
        /// caches it. With any other child, or none, the previous value comes back, and that value
        /// stays null until one of those views has been active.
        /// </summary>
        public MobileSupportData SupportData
        {
            get
            {
                if (RadProgram.MdiChild is MobilesListView)
                {
                    _supportData = (RadProgram.MdiChild as MobilesListView).SupportData;
                }
                else if (RadProgram.MdiChild is MobilesDetail)
                {
                    _supportData = (RadProgram.MdiChild as MobilesDetail).SupportData;
                }
                return _supportData;
            }
        }

        /// <summary>
        /// Set from the form parameters in OnRefreshData; SelectedMobiles falls back to it when no
        /// list view is active.
        /// </summary>
        protected virtual Mobile Mobile { get; set; }

        /// <summary>
        /// Picks the one mobile that single-item commands act on. With more than one selected in a
        /// list view, it asks the view which one is current. In a detail view, the view's own
        /// mobile wins. Otherwise it is the first of SelectedMobiles, or null when nothing is
        /// selected. Example: one row selected in a list view gives mobiles[0], while three rows
        /// give the list view's SelectedMobile.
        /// </summary>
        protected virtual Mobile SelectedMobile
        {
            get
            {
                var mobiles = SelectedMobiles;
                if(mobiles.Count > 1 && RadProgram.MdiChild is MobilesListView)
                {
                    return (RadProgram.MdiChild as MobilesListView).SelectedMobile;
                }
                else if (RadProgram.MdiChild is MobilesDetail)
                {
                    return (RadProgram.MdiChild as MobilesDetail).SelectedMobile;
                }
                return mobiles.FirstOrDefault();

            }
        }

        /// <summary>
        /// The list view's selection comes first. Without a list view, the form-parameter mobile is
        /// wrapped in a one-item list, and otherwise an empty list is returned. The list view
        /// branch returns whatever list the view holds.
        /// </summary>
        protected virtual List<Mobile> SelectedMobiles
        {
            get
            {
                if (RadProgram?.MdiChild is MobilesListView)
                {
                    return (RadProgram.MdiChild as MobilesListView).SelectedMobiles;
                }
                else if (this.Mobile != null)
                {
                    return new List<Mobile>() { this.Mobile };
                }
                return new List<Mobile>();
            }
        }

        /// <summary>
        /// Takes the mobile passed to the form under FormParameterNames.Mobile. The as cast leaves
        /// Mobile null when the entry holds another type, and Mobile keeps its old value when the
        /// key is missing.
        /// </summary>
        public override void OnRefreshData()
        {
            if (RadProgram != null && RadProgram.Parameter != null)
            {
                if (RadProgram.Parameter.DataRow.TryGetValue(FormParameterNames.Mobile, out object dr))
                {
                    Mobile = dr as Mobile;
                }
            }
        }

        /// <summary>
        /// Reads each permission once per ribbon and hides the commands the user may not use. Any
        /// exception from the lookups lands in the catch, which hides the porting, internal porting
        /// and event commands and leaves the checked flag false. The whole check then repeats on
        /// the next open, selection change or button refresh.
        /// </summary>
        private void CheckEmployeeFunctions()
        {
            if (employeeFunctionsIsChecked == false)
            { 
                try
                {
                    // ProvisionMobile (in porting mode) and CancelPorting test isPortingAllowed
                    // again. Because the flags stay false until this block completes, those
                    // actions are refused until then.
                    isPortingAllowed = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_createOCHPorting);
                    isEditPortingAllowed = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_MobileEditPorting);
                    isCreateEventAllowed = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_CanCreateMobileEvent);
                    canUserCloseMobiles = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AllowCloseMobile);
                    canUserReopenMobiles = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AllowReopenMobile);

                    if (!canUserCloseMobiles)
                    {
                        SetCommandVisibility("CloseMobile", false, true);
                    } 

                    if (!canUserReopenMobiles)
                    {
                        SetCommandVisibility("ReopenMobiles", false, true);
                    }

                    if (!isPortingAllowed) {
                        SetCommandVisibility("PortMobile", false, true);
                    }

                    // Without edit rights, the three export and cancel commands are hidden with
                    // the extra argument. With edit rights they are only hidden for now, and
                    // SetButtonsState later sets their visibility from the selected mobile.
                    if (!isEditPortingAllowed)
                    {
                        SetCommandVisibility("AcceptPortMobile", false, true);
                        SetCommandVisibility("CancelPortMobile", false, true);
                        SetCommandVisibility("CancelPorting", false, true);
                    }
                    else
                    {
                        SetCommandVisibility("AcceptPortMobile", false);
                        SetCommandVisibility("CancelPortMobile", false);
                        SetCommandVisibility("CancelPorting", false);
                    }
                    if(!isCreateEventAllowed)
                    {
                        SetCommandVisibility("CreateEvent", false, true);
                    }

                    // Internal porting is checked by function number 10125 through the token
                    // manager rather than through a named EmployeeFunctions entry. SetButtonsState
                    // repeats the same check before showing the button.
                    if(!_tokenManager.ValidateEmployeeAccessToFunction(10125))
                    {
                        SetCommandVisibility("InternalPortMobile", false, true);
                    }
                    // ProcessEventQueue is the one command this method can also show, so its
                    // visibility depends only on this permission.
                    if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AllowEventActivation))
                    {
                        SetCommandVisibility("ProcessEventQueue", true);
                    }
                    else
                    {
                        SetCommandVisibility("ProcessEventQueue", false, true);
                    }
                    // Set last, so a throw from any lookup or visibility call above keeps the
                    // check pending.
                    employeeFunctionsIsChecked = true;
                }
                catch
                {
                    SetCommandVisibility("PortMobile", false, true);
                    SetCommandVisibility("AcceptPortMobile", false, true);
                    SetCommandVisibility("CancelPortMobile", false, true);
                    SetCommandVisibility("CancelPorting", false, true);
                    SetCommandVisibility("InternalPortMobile", false, true);
                    SetCommandVisibility("CreateEvent", false, true);
                }
            }
        }

        /// <summary>
        /// Moves one mobile to another network operator by creating a new mobile record through the
        /// internal porting service. The dialog collects the port date, order, operator, company,
        /// ICC, extension and subscription type. The work then runs on a thread-pool task while a
        /// progress list shows the single work item.
        /// </summary>
        private async System.Threading.Tasks.Task InternalPortMobile(Mobile mobile)
        {
            if (mobile == null)
            {
                RadMessageBox.Show(
                                      Translation.GetTranslation("You need to select one mobile!"),
                                      Translation.GetTranslation("Internal Porting"), 
                                      MessageBoxButtons.OK,
                                      RadMessageIcon.Exclamation);
                return;
            }

            var wLOperators = new List<KeyValuePair<string, (int id, int CompanyId)>>();

            // Operator whitelists are fetched only with function 31; without it the dialog gets an
            // empty list. Each entry is stored as the whitelist name mapped to an (id, CompanyId)
            // pair.
            if (_tokenManager.ValidateEmployeeAccessToFunction(31))
            {
                var whitelists = await _erpService.GetWLWithSubscription();
                foreach (var item in whitelists)
                {
                    wLOperators.Add(new KeyValuePair<string, (int id, int CompanyId)>(item.Name, (item.ID, item.CompanyID)));
                }
            }

            var moveResult = _dialog.ShowInternalPortMobile(SupportData, mobile, Translation.GetTranslation("Internal Porting"), wLOperators);


            // Only Cancel stops here. Any other response continues and reads the dialog data,
            // including the nullable port date and subscription type through .Value.
            if (moveResult.Response == DialogResult.Cancel)
                return;

            var portDate = moveResult.Data.SelectedPortDate.Value;
            var order = moveResult.Data.Order;
            var networkOperator = moveResult.Data.NetworkOperator;
            var company = moveResult.Data.Company;
            var newIcc = moveResult.Data.ICC;
            var newExtension = moveResult.Data.Extension;
            var newAbbType = moveResult.Data.AbbType.Value;

            // The work item is shared between the background task and the progress dialog:
            // CreateInternalPortMobile writes State and Message into it, and the dialog displays
            // them.
            var mobileWorkItem = new MobileWorkItem(mobile);

            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = tokenSource.Token;

            // The task is not awaited, so the work runs while ShowProgressList is open and may
            // outlive it.
            var workTask = System.Threading.Tasks.Task.Run(async () =>
            {
                await CreateInternalPortMobile(mobileWorkItem, portDate, order, networkOperator, company, newExtension, newIcc, newAbbType, cancellationToken);
            }, cancellationToken);

            var result = _dialog.ShowProgressList(new List<MobileWorkItem> { mobileWorkItem }, Translation.GetTranslation("Internal Porting"), null, null, false);

            // Cancelling only has an effect if the task has not reached its first check yet.
            // CreateInternalPortMobile tests the token once on entry, and Task.Run skips a task
            // whose token is already cancelled.
            if (result.Response == DialogResult.Cancel)
            {
                tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Builds the ported copy and records the outcome in the work item instead of throwing;
        /// every exception, including one from the card lookup, ends as Error with the exception
        /// message. Example: if the source mobile is on operator A and the user picks A again, the
        /// item fails at once with the operator name and no service call is made.
        /// </summary>
        private async System.Threading.Tasks.Task CreateInternalPortMobile(MobileWorkItem workItem, DateTime portDate, int? order, NetworkOperator networkOperator, int companyId, int extension, string icc, int AbbType, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;

            workItem.State = ProgressState.Started;

            if (workItem.Mobile.NetworkOperator == networkOperator)
            {
                workItem.State = ProgressState.Error;
                workItem.Message = Translation.GetTranslation("Mobile is already on") + " " + Enum.GetName(typeof(NetworkOperator), workItem.Mobile.NetworkOperator);
                return;
            }
            try
            {
                // The copy gets the cached _supportData field rather than the SupportData
                // property, so nothing here reads RadProgram.MdiChild from the background thread.
                var newMobile = new Mobile(workItem.Mobile, _tokenManager, _supportData);
                // Resetting Id to 0 keeps the copy from carrying the source record's id. The
                // source's primary ICC becomes the donor ICC of the port.
                newMobile.Id = 0;
                newMobile.Invoice.OrderId = order;
                newMobile.Porting.PortDate = portDate;
                newMobile.Porting.DonorICC = workItem.Mobile.ICCPrimaryCard;
                newMobile.Company = companyId;
                newMobile.NetworkOperator = networkOperator;
                // First throws when no card carries the mobile's own number, and the catch below
                // turns that into an Error item.
                newMobile.Cards.First(x => x.MSISDN == newMobile.MobileNumber).ICC = icc;
                newMobile.Extension = extension;
                newMobile.AbbType = AbbType;

                var response = await _mobileService.CreateInternalPorting(newMobile);

                if (response.Success)
                {
                    workItem.State = ProgressState.Success;
                    workItem.Message = Translation.GetTranslation("Created new mobile on") + " " + Enum.GetName(typeof(NetworkOperator), newMobile.NetworkOperator);
                }
                else
                {
                    workItem.State = ProgressState.Error;
                    string errorMessage = string.Empty;
                    // The error text comes from the first flat error if there is one, then from
                    // the grouped errors under this mobile's number, and otherwise falls back to a
                    // translated unknown error. A grouped entry with an empty list leaves the
                    // message null.
                    if (response.Errors != null && response.Errors.Any())
                    {
                        errorMessage = response.Errors.First().Message;
                    }
                    else if (response.GroupedErrors != null && response.GroupedErrors.Any())
                    {
                        if (response.GroupedErrors.TryGetValue(newMobile.MobileNumber, out List<ErrorDTO> errors))
                            errorMessage = errors.FirstOrDefault()?.Message;
                        else
                        {
                            errorMessage = Translation.GetTranslation("Unknown error");
                        }
                    }
                    else
                    {
                        errorMessage = Translation.GetTranslation("Unknown error");
                    }

                    workItem.Message = errorMessage;
                }
            }
            catch (Exception e)
            {
                workItem.State = ProgressState.Error;
                workItem.Message = e.Message;
            }
            // Reached after success, service failure or exception alike; only the two early
            // returns above skip the refresh.
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
        }

        /// <summary>
        /// Updates or ports the given mobiles at their network operator. One mobile runs inline and
        /// awaited, with a confirmation if its auto update is disabled. Several mobiles run on a
        /// background task that fails the disabled ones, and the progress list tracks them. While
        /// this runs, the PortMobile and UpdateNetworkoperator buttons are hidden and the list
        /// view's UpdatingData is set, and every path past the two opening checks puts both back.
        /// </summary>
        public async System.Threading.Tasks.Task ProvisionMobile(List<Mobile> mobiles, bool isPorting = false)
        {
            if (mobiles == null || mobiles.Any() == false)
            {
                return;
            }
            if (isPorting && isPortingAllowed == false)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You do not have permission to porting."),
                      Translation.GetTranslation("Mobile Porting"),
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }

            // Creates one work item per mobile. The same objects are shared with the background
            // task, the progress dialog and a retry.
            var mobileWorkItems = mobiles.Select(m => new MobileWorkItem(m)).ToList();

            if (RadProgram?.MdiChild is MobilesListView)
            {
                (RadProgram.MdiChild as MobilesListView).ViewModel.UpdatingData = true;
            }

            SetCommandVisibility("PortMobile", false, false);
            SetCommandVisibility("UpdateNetworkoperator", false, false);

            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = tokenSource.Token;

            //Only show one mobile
            if (mobileWorkItems.Count() == 1)
            {
                // Only the single-mobile path asks about DisableAutoUpdate, so
                // UpdateNetworkOperator gets skipDisabled false here and true in the batch path.
                // Any answer but Yes restores the buttons and the view flag and ends without
                // touching the mobile.
                if (mobiles[0]?.Features != null && mobiles[0].Features.DisableAutoUpdate == true)
                {
                    string message = (mobiles[0]).MobileNumber + Translation.GetTranslation(" mobile has disabled auto update to the network operator, are you sure you want to continue?");
                    DialogResult checkUpdate = RadMessageBox.Show(message,
                      Translation.GetTranslation("Warning"),
                      MessageBoxButtons.YesNoCancel,
                      RadMessageIcon.Question);
                    if (checkUpdate != DialogResult.Yes)
                    {
                        SetCommandVisibility("PortMobile", true, false);
                        SetCommandVisibility("UpdateNetworkoperator", true, false);
                        if (RadProgram?.MdiChild is MobilesListView)
                        {
                            (RadProgram.MdiChild as MobilesListView).ViewModel.UpdatingData = false;
                        }
                        return;
                    }
                }

                // Awaited here, so the work item is already finished before any progress list
                // opens.
                await UpdateNetworkOperator(mobileWorkItems, isPorting, cancellationToken, false);

                SetCommandVisibility("PortMobile", true, false);
                SetCommandVisibility("UpdateNetworkoperator", true, false);

                if (RadProgram?.MdiChild is MobilesListView)
                {
                    (RadProgram.MdiChild as MobilesListView).ViewModel.UpdatingData = false;
                }

                var mobileWorkItem = mobileWorkItems.FirstOrDefault();

                // On success, a detail view is closed and no progress list is shown. On failure,
                // the code falls through and opens the list with the finished item already in
                // Error and showing the service message.
                if (mobileWorkItem.State == ProgressState.Success)
                {
                    if (RadProgram?.MdiChild is MobilesDetail detailView)
                        detailView.Close();
                    return;
                }
            }
            else
            {
                // Not awaited: the progress list opens straight away and fills as the task updates
                // each item. The token is also passed to Task.Run, so a cancel before the task
                // starts means it never runs.
                var workTask = System.Threading.Tasks.Task.Run(async () =>
                {
                    await UpdateNetworkOperator(mobileWorkItems, isPorting, cancellationToken, true);
                }, cancellationToken);
            }

            // The title follows isPorting, and the dialog's answer decides between stopping,
            // retrying or simply closing.
            var result = _dialog.ShowProgressList(mobileWorkItems, isPorting ? Translation.GetTranslation("Porting at network operator") : Translation.GetTranslation("Updating at network operator"), null, null, true);

            if (result.Response == DialogResult.Cancel)
            {
                tokenSource.Cancel();
            }
            // Retry first cancels the running batch, then collects the items still in Error or
            // never started (Default) and runs ProvisionMobile again on their mobiles. Example: of
            // three mobiles, the second has failed and the third has not started when Retry is
            // pressed, so two are retried. If only one remains, the retry takes the inline
            // single-mobile path. Items in the Started state at that moment are not retried.
            if (result.Response == DialogResult.Retry)
            {
                tokenSource.Cancel();
                var retryMobiles = mobileWorkItems.Where(x => x.State == ProgressState.Error || x.State == ProgressState.Default).Select(x => x.Mobile).ToList();
                await ProvisionMobile(retryMobiles, isPorting);
            }

            // Also reached after a retry, whose own call has already restored these.
            SetCommandVisibility("PortMobile", true, false);
            SetCommandVisibility("UpdateNetworkoperator", true, false);

            if (RadProgram?.MdiChild is MobilesListView)
            {
                (RadProgram.MdiChild as MobilesListView).ViewModel.UpdatingData = false;
            }
        }

        /// <summary>
        /// Works through the items in order, setting each one's State and Message, and never throws
        /// for a failed mobile. The token is checked before each item, so a cancel lets the current
        /// call finish and stops before the next one. Saved mobiles are sent to the service under
        /// their own Company, while mobiles still Added or Modified fail with a fixed message
        /// asking the user to save first; that message does not go through Translation.
        /// </summary>
        protected async System.Threading.Tasks.Task UpdateNetworkOperator(List<MobileWorkItem> mobileWorkItems, bool isPorting, CancellationToken cancellationToken, bool skipDisabled)
        {
            if (mobileWorkItems == null || mobileWorkItems.Any() == false)
            {
                return;
            }

            foreach (var workItem in mobileWorkItems)
            {
                if (cancellationToken.IsCancellationRequested) break;
                NetworkUpdateResult curresult = new NetworkUpdateResult();

                // Only the batch path sets skipDisabled, because the single-mobile path has
                // already asked the user.
                if (skipDisabled && workItem.Mobile.Features.DisableAutoUpdate == true)
                {
                    curresult.IsSuccess = false;
                    workItem.Message = Translation.GetTranslation("The mobile has been disabled for auto update and can only be updated one at a time!");
                    workItem.State = ProgressState.Error;
                    continue;
                }

                workItem.State = ProgressState.Started;

                if (workItem.Mobile.ObjectState == Mobiles.Presentation.MobilesObjectState.Added || workItem.Mobile.ObjectState == Mobiles.Presentation.MobilesObjectState.Modified)
                {
                    curresult.IsSuccess = false;
                    workItem.Message = "Du skal gemme dine ændringer, før du kan opdater til " + Enum.GetName(typeof(Mobiles.Contracts.Enums.NetworkOperator), workItem.Mobile.NetworkOperator) + ".";
                    workItem.State = ProgressState.Error;
                    continue;
                }

                try
                {
                    if (isPorting)
                    {
                        var response = await _mobileService.PortMobile(workItem.Mobile.Company, workItem.Mobile);
                        if (response.Success == true)
                        {
                            curresult.IsSuccess = true;
                        }
                        else
                        {
                            curresult.IsSuccess = false;
                            // Only the first error's message is kept.
                            curresult.ErrorMessage = response.Errors[0].Message;
                        }
                    }
                    else
                    {
                        var response = await _mobileService.UpdateMobileNetworkOperator(workItem.Mobile.Company, workItem.Mobile);
                        if (response.Success == true)
                        {
                            curresult.IsSuccess = true;
                        }
                        else
                        {
                            curresult.IsSuccess = false;
                            curresult.ErrorMessage = response.Errors[0].Message;
                        }
                    }

                }
                catch (Exception e)
                {
                    curresult = new NetworkUpdateResult() { IsSuccess = false, ErrorMessage = e.Message };

                }
                // An item counts as failed only when a message is present too, so IsSuccess false
                // with a blank ErrorMessage takes the success branch. A porting success keeps the
                // item's message unchanged, while an update success names the operator.
                if (!curresult.IsSuccess && !string.IsNullOrWhiteSpace(curresult.ErrorMessage))
                {
                    workItem.State = ProgressState.Error;
                    workItem.Message = curresult.ErrorMessage;
                }
                else
                {
                    workItem.State = ProgressState.Success;
                    if (!isPorting)
                    {
                        workItem.Message = string.Format(Translation.GetTranslation("Mobile updated at {0}"),  Enum.GetName(typeof(Mobiles.Contracts.Enums.NetworkOperator), workItem.Mobile.NetworkOperator));
                    }
                }
            }
            // Published once after the loop, also when the loop stopped early on cancellation.
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
        }

        /// <summary>
        /// Suspends the mobiles through the service after an optional confirmation that lists each
        /// number on its own line. The SuspendMobile toggle button is flipped first, before the
        /// empty check and the question, so it changes on every call, including the unprompted one
        /// from the SetMobileSuspendStateEvent handler.
        /// </summary>
        private async System.Threading.Tasks.Task SuspendMobile(List<Mobile> mobiles = null, bool askUser = true)
        {
            var state = GetToggleButtonState("SuspendMobile");
            SetToggleButtonState("SuspendMobile", !state);
            if(mobiles == null || mobiles.Any() == false)
            {
                return;
            }
            DialogResult result = DialogResult.Yes;
            if (askUser)
            {
                string askSureMsg = Translation.GetTranslation("Are you sure you want to suspend mobile number");
                foreach (var mobile in mobiles)
                {
                    askSureMsg += "\n " + mobile.MobileNumber;
                }
                result = RadMessageBox.Show(RadMain.Instance,
                   askSureMsg,
                   Translation.GetTranslation("Mobiles"),
                   MessageBoxButtons.YesNo,
                   RadMessageIcon.Question);
            }
            if (result == DialogResult.Yes)
            {
                // On failure only the first error is shown, and the code continues either way: a
                // detail view is closed, and otherwise the button states are recomputed.
                var response = await _mobileService.SuspendMobile(mobiles);

                if (response.Success == false)
                {
                    RadMessageBox.Show(RadMain.Instance,
                       response.Errors[0].Message,
                       Translation.GetTranslation("Error"),
                       MessageBoxButtons.OK,
                       RadMessageIcon.Error);
                }

                if (RadProgram.MdiChild is MobilesDetail detailView)
                {
                    detailView.Close();
                }
                else
                {
                    SetButtonsState();
                }
            }
        }

        /// <summary>
        /// Works like SuspendMobile but lifts the suspension, and it does not flip the toggle
        /// button. Passing askUser false skips the question and goes straight to the service.
        /// </summary>
        private async System.Threading.Tasks.Task RemoveSuspensionFromMobile(List<Mobile> mobiles = null, bool askUser = true)
        {
            if (mobiles == null || mobiles.Any() == false)
            {
                return;
            }
            DialogResult result = DialogResult.Yes;
            if (askUser)
            {
                string askSureMsg = Translation.GetTranslation("Are you sure you want to reactive mobile number");
                foreach (var mobile in mobiles)
                {
                    askSureMsg += "\n " + mobile.MobileNumber;
                }
                result = RadMessageBox.Show(RadMain.Instance,
                   askSureMsg,
                   Translation.GetTranslation("Mobiles"),
                   MessageBoxButtons.YesNo,
                   RadMessageIcon.Question);
            }
            if (result == DialogResult.Yes)
            {
                var response = await _mobileService.RemoveSuspensionFromMobile(mobiles);

                if (response.Success == false)
                {
                    RadMessageBox.Show(RadMain.Instance,
                       response.Errors[0].Message,
                       Translation.GetTranslation("Error"),
                       MessageBoxButtons.OK,
                       RadMessageIcon.Error);
                }

                if (RadProgram.MdiChild is MobilesDetail detailView)
                {
                    detailView.Close();
                }
                else
                {
                    SetButtonsState();
                }
            }
        }

        /// <summary>
        /// Accepts an outgoing port request for one mobile after a permission check on
        /// isEditPortingAllowed. The dialog supplies the move reason and new porting date, and the
        /// request is sent under the company from SupportData, not the mobile's own Company field.
        /// </summary>
        public async System.Threading.Tasks.Task AcceptExport(Mobile mobile)
        {
            if (mobile == null)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You need to select a mobiles you want to accept export"),
                      Translation.GetTranslation("Accept Export"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }
            if (isEditPortingAllowed == false)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You do not have permission to export."),
                      Translation.GetTranslation("Accept Export"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }

            var accpetDialog = await _dialog.ShowAcceptExport(mobile);
            if (accpetDialog.Response == DialogResult.Cancel)
            {
                return;
            }

            var acceptExport = new AcceptExportDTO()
            {
                Mobile = mobile,
                MoveReasonCode = accpetDialog.Data.MoveReason,
                NewPortingDate = accpetDialog.Data.NewPortingDate
            };

            var response = await _mobileService.AcceptExport(SupportData.Company.Id, acceptExport);
            if (response.Success)
            {
                RadMessageBox.Show(
                              Translation.GetTranslation("Accepted portings comleted"),
                              Translation.GetTranslation("Mobiles"), 
                              MessageBoxButtons.OK,
                              RadMessageIcon.Exclamation);
            }
            else
            {
                // A failed response without errors shows nothing.
                if (response.Errors.Any())
                {
                    RadMessageBox.Show(RadMain.Instance,
                       response.Errors[0].Message,
            Translation.GetTranslation("Error"),
                       MessageBoxButtons.OK,
                       RadMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Counterpart to AcceptExport: the dialog supplies a reject code, the same permission flag
        /// guards it, and the company again comes from SupportData.
        /// </summary>
        public async System.Threading.Tasks.Task RejectExport(Mobile mobile)
        {
            if (mobile == null)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You need to select which mobiles you want to cancel porting"),
                      Translation.GetTranslation("Cancel Porting"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }

            if (isEditPortingAllowed == false)
            {
                RadMessageBox.Show(
                      Translation.GetTranslation("You do not have permission to porting."),
                      Translation.GetTranslation("Cancel Porting"), 
                      MessageBoxButtons.OK,
                      RadMessageIcon.Exclamation);
                return;
            }

            var rejectCode = await _dialog.ShowRejectExport(mobile);
            if (rejectCode.Response == DialogResult.Cancel)
            {
                return;
            }

            var rejectExport = new RejectExportDTO()
            {
                RejectCode = rejectCode.Data.RejectCode,
                Mobile = mobile,
            };

            var response = await _mobileService.RejectExport(SupportData.Company.Id, rejectExport);
            if (response.Success)
            {
                RadMessageBox.Show(
                    Translation.GetTranslation("Export request have been rejected"),
                    Translation.GetTranslation("Mobiles"), 
                    MessageBoxButtons.OK,
                    RadMessageIcon.Exclamation);
            }
            else
            {
                if(response.Errors.Any())
                {
                    RadMessageBox.Show(RadMain.Instance,
                              response.Errors[0].Message,
                    Translation.GetTranslation("Error"),
                              MessageBoxButtons.OK,
                              RadMessageIcon.Error);
                }
            }
        }
        #region Printing

        /// <summary>
        /// Produces a welcome letter for each selected mobile. It first publishes a save for the
        /// active view's type, then asks whether to send a letter or an email, or cancel, using
        /// relabelled buttons: Yes means print and No means email. For each mobile it picks the
        /// document, the card and the subscription and hands the bookmarks to WelcomeLetter.
        /// </summary>
        private void PrintWelcomeLetter()
        {
            List<Mobile> mobiles = SelectedMobiles;
            if(mobiles == null || mobiles.Any() == false)
                return;
            PublishEvent(new SaveEvent(false, RadProgram.MdiChild.GetType()));

            DialogResult YesNoCanclePrintlocalize;
            // The relabelled Yes, No and Cancel texts come from this provider, and the box is
            // shown while the provider is alive inside the using block.
            using (var re = new CustomRadMessageLocalizationProvider())
            {
                re.YesButtonText = Translation.GetTranslation("Letter");
                re.NoButtonText = Translation.GetTranslation("Email");
                re.CancelButtonText = Translation.GetTranslation("Cancel");
                YesNoCanclePrintlocalize = RadMessageBox.Show(RadMain.Instance,
                   Translation.GetTranslation("Welcome letter options"),
                   Translation.GetTranslation("Print Welcome"),
                   MessageBoxButtons.YesNoCancel,
                   RadMessageIcon.Question);
            }

            if (YesNoCanclePrintlocalize == DialogResult.Cancel)
                return;

            var printLetter = YesNoCanclePrintlocalize == DialogResult.Yes;
            var sendEmail = YesNoCanclePrintlocalize == DialogResult.No;

            WelcomeLetter welcomeLetter = new WelcomeLetter();
            var mobileCompany = SupportData?.Company;
            // The salesman company is the WL company whose Id matches the logged-in user's
            // company. Both lookups give null when SupportData is null.
            var salesmanCompany = SupportData?.WLCompanies.FirstOrDefault(c => c.Id == Helper.loginResult.UserLogin.Company);
            SubscriptionDTO mobileSubscription = null;
            foreach (var mobile in mobiles)
            {
                if(SupportData != null)
                {
                    // The subscription is matched on AbbType for each mobile, so several selected
                    // mobiles each get their own lookup.
                    mobileSubscription = SupportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == mobile.AbbType);
                }
                else
                {
                    mobileSubscription = null;
                }

                // The porting letter is the default. A migrated company overrides everything, and
                // otherwise a mobile without a donor ICC gets the new-customer letter. Example: a
                // non-migrated company with a blank PortingDonorICC gives
                // Letters_VelkomstErhvervNy.
                EnumERPDocument documentId = EnumERPDocument.Letters_VelkomstErhvervPortering;
                if (mobileCompany != null && mobileCompany.IsMigrated == true)
                {
                    documentId = EnumERPDocument.Letters_VelkomstErhvervMigration;
                }
                else if (string.IsNullOrWhiteSpace(mobile.PortingDonorICC))
                {
                    documentId = EnumERPDocument.Letters_VelkomstErhvervNy;
                }

                // Prefers an open primary card on the mobile's own number with an ICC. Only if
                // none exists does it look for the same kind of card regardless of Closed, and it
                // asks before using that one.
                var mobileCard = mobile.Cards.FirstOrDefault(c => c.Type == CardType.PrimaryCard && c.Closed == null && c.MSISDN == mobile.MobileNumber && !String.IsNullOrWhiteSpace(c.ICC));
                if (mobileCard == null)
                {
                    // Try to find closed card	
                    var closedPrimaryCard = mobile.Cards.FirstOrDefault(c => c.Type == CardType.PrimaryCard && c.MSISDN == mobile.MobileNumber && !String.IsNullOrWhiteSpace(c.ICC));
                    if (closedPrimaryCard != null)
                    {
                        var dialogResult = MessageBox.Show("Mobilens hovedkort er lukket, fortsæt?", "Hovedkort lukket", MessageBoxButtons.OKCancel);
                        if (dialogResult != DialogResult.OK)
                        {
                            // Cancelling here returns from the whole method, so mobiles after this
                            // one in the selection get no letter either.
                            return;
                        }

                        mobileCard = closedPrimaryCard;
                    }
                }

                // A mobile with no suitable primary card reaches this with a null card, and its
                // card and SIM bookmarks are then empty.
                var bookmarks = GetMobileBookMarkValues(mobile, mobileCard, mobileCompany, salesmanCompany, mobileSubscription);

                welcomeLetter.PrintInternal(mobile, mobileCompany, mobileSubscription, documentId, printLetter,bookmarkValues: bookmarks, sendEmail: sendEmail);
            }
        }

        /// <summary>
        /// Prints or mails a replacement letter for the selected mobile's replacement card, which
        /// is a primary card with an ICC whose MSISDN differs from the mobile number. Without such
        /// a card it returns silently, and SetButtonsState only shows the button when one exists.
        /// </summary>
        private void PrintReplacement()
        {
            Mobile mobile = SelectedMobile;
            if (mobile == null)
                return;
            var simCard = mobile.Cards.Where(c => c.Type == CardType.PrimaryCard && c.MSISDN != mobile.MobileNumber && !String.IsNullOrWhiteSpace(c.ICC)).FirstOrDefault();
            if(simCard == null)
            {
                return;
            }
            try
            {

                // The Yes and No buttons are relabelled for active and non-active mobiles, and the
                // using block below disposes the provider right after the box closes.
                CustomRadMessageLocalizationProvider test = new CustomRadMessageLocalizationProvider();
                test.YesButtonText = Translation.GetTranslation("Active mobiles button");
                test.NoButtonText = Translation.GetTranslation("Non-Active mobiles button");
                test.CancelButtonText = Translation.GetTranslation("Cancel");
                DialogResult answer;
                using (test)
                {
                    answer = RadMessageBox.Show(RadMain.Instance,
                       Translation.GetTranslation("Print for active or non-active mobiles?"),
                       Translation.GetTranslation("Print Replacement"),
                       MessageBoxButtons.YesNoCancel,
                       RadMessageIcon.Question);
                }

                if (answer == DialogResult.Cancel)
                {
                    return;
                }
                // Checked after the question, so the user answers first and only then learns that
                // the SIM card record is missing.
                if (simCard.SimCard == null)
                {
                    RadMessageBox.Show(RadMain.Instance,
                         Translation.GetTranslation("Cannot find the SIM card, is the ICC correct?"),
                         Translation.GetTranslation("Print Replacement"),
                         MessageBoxButtons.OK,
                         RadMessageIcon.Exclamation);
                    return;
                }

                // Chooses one of four documents: active or not by the answer, each with an E-SIM
                // variant. Example: Yes on an E-SIM card gives DataCard_Replacement_Active_ESIM,
                // and No on a physical card gives DataCard_Replacement.
                var documentId = answer == DialogResult.Yes ? EnumERPDocument.DataCard_Replacement_Active : EnumERPDocument.DataCard_Replacement;
                var isESIM = false;
                if (simCard.SimCard.Type == SimCardType.E_Sim)
                {
                    isESIM = true;
                    if (documentId == EnumERPDocument.DataCard_Replacement_Active)
                    {
                        documentId = EnumERPDocument.DataCard_Replacement_Active_ESIM;
                    }
                    else
                    {
                        documentId = EnumERPDocument.DataCard_Replacement_ESIM;
                    }
                }


                // The document must exist with an attached file for the logged-in WL operator;
                // otherwise a fixed, untranslated error box appears.
                if (CheckERPDocumentAndAttachedFileExist((int)documentId))
                {
                    CompanyDTO mobileCompany = null;
                    CompanyDTO salesmanCompany = null;
                    if(SupportData != null)
                    {
                        mobileCompany = SupportData.Company;
                        salesmanCompany = SupportData.WLCompanies.FirstOrDefault(c => c.Id == Helper.loginResult.UserLogin.Company);
                    }

                    var file = new JalvoTraDocument(documentId);
                    var document = DocumentCommon.CreateDocumentFromRecId((int)documentId);
                    ReplacementLetterGenerator cardGenerator = new ReplacementLetterGenerator();
               
                    var emailBody = file.EmailBody;
                    SubscriptionDTO mobileSubscription = null;
                    if(SupportData != null)
                    {
                        mobileSubscription = SupportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == mobile.AbbType);
                    }
                    else
                    {
                        mobileSubscription = null;
                    }
                    var bookmarks = GetMobileBookMarkValues(mobile, simCard, mobileCompany, salesmanCompany, mobileSubscription);
                    // The generator renders the document to a PDF file, returns its path and can
                    // change emailBody through ref, so the mail below sends the generated text.
                    var pdfPath = cardGenerator.PrintInternal(document, DocumentFormatExt.PDF, mobile, simCard, mobileCompany, salesmanCompany, bookmarks, ref emailBody);
                    var pdfData = File.ReadAllBytes(pdfPath);
                    // E-SIM letters are queued as mail to the mobile user with the PDF attached,
                    // after filling the EmailTo and Mobile tags in the address and subject
                    // templates. Physical cards go to the printer.
                    if (isESIM)
                    {
                        var mailTo = file.EmailTo.ReplaceTagsToContent("<%EmailTo%>", mobile.UserEmail);
                        var mailTopic = file.EmailSubject.ReplaceTagsToContent("<%Mobile%>", mobile.MobileNumber);
                        var mailFrom = file.EmailFrom;
                        var fileName = $"{Translation.GetTranslation("Replacement Card")} {simCard.ICC}.pdf";
                        Helper.ZalmenixData.SendQMail(mobileCompany.Id, "ipoffice.DataCardESIMLetter", mobile.Id, mailTopic, emailBody, mailFrom, mailTo, "", "", Helper.IsHtml(emailBody), new List<string> { fileName }.ToArray(), new List<byte[]>() { pdfData }.ToArray());
                    }
                    else
                    {
                        Printing.SendToPrinter(pdfData);
                    }

                }
                else
                {
                    RadMessageBox.Show(RadMain.Instance,
                    "No Document found! Please create in ERPDocuments.",
                    "Missing data",
                    MessageBoxButtons.OK,
                    RadMessageIcon.Error);
                }
            }
            catch (Exception e)
            {
                // Any failure from the lookups through printing ends here and is shown to the
                // user; nothing is retried.
                Helper.ShowException(e);
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Asks the service to create SIP extensions in the current company for the selected
        /// mobiles' ids. Only a failure with errors shows anything, and then only the first
        /// message; success is silent and triggers no refresh.
        /// </summary>
        private async void CreateExtensions()
        {
            var mobiles = SelectedMobiles;
            if (mobiles == null || mobiles.Any() == false)
                return;

            var result = await _mobileService.CreateSIPExtensions(Helper.CurrentCompany, mobiles.Select(m => m.Id).ToList());
            if (!result.Success)
            {
                if (result.Errors != null && result.Errors.Any())
                {
                    RadMessageBox.Show(RadMain.Instance,
                       result.Errors[0].Message,
            Translation.GetTranslation("Error"),
                       MessageBoxButtons.OK,
                       RadMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Closes all selected mobiles in one service call. On failure the grouped errors are shown
        /// and the method returns without a refresh. On success the data is reloaded and the
        /// buttons are recomputed from the selected mobile's Closed value.
        /// </summary>
        private async System.Threading.Tasks.Task CloseMobile()
        {
            var mobiles = SelectedMobiles;
            if (mobiles == null || mobiles.Any() == false)
            {
                return;
            }

            var response = await _mobileService.CloseMobiles(mobiles);
            if(response.Success == false)
            {
                _dialog.ShowErrorsDialog(response.GroupedErrors, Translation.GetTranslation("Number closed"));
                return;
            }
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
            SetButtonsState();
        }

        /// <summary>
        /// Uploads a chosen file to update mobiles in the current company. A null dialog result, a
        /// non-OK answer or a missing path stops before anything changes. Past that point, the
        /// finally block clears UpdatingData and publishes a refresh whatever the service returns.
        /// </summary>
        private async System.Threading.Tasks.Task ImportMobiles()
        {
            var dialogResult = _dialog.ShowUpdateMobileFileDialog(Translation.GetTranslation("Mobile Import"), Helper.CurrentCompany);
            if(dialogResult == null)
            {
                return;
            }
            if(dialogResult.Response != DialogResult.OK || dialogResult.Data.FilePath == null)
            {
                return;
            }
            try
            {
                if(viewModel == null)
                {
                    viewModel = DIContainer.Resolve(typeof(MobileListViewModel)) as MobileListViewModel;
                }
                viewModel.UpdatingData = true;
                var response = await _mobileService.UpdateMobilesFile(Helper.CurrentCompany, dialogResult.Data.FilePath);
                if(response.Success == false)
                {
                    _dialog.ShowErrorsDialog(response.GroupedErrors, Translation.GetTranslation("Error"));
                }
                else
                {
                    // Every mobile the service reports as updated becomes a Success row with the
                    // same translated message.
                    var items = response.Data.UpdatedMobiles.Select(x => new MobileUpdatedItem(x, ProgressState.Success, Translation.GetTranslation("Has been updated"))).ToList();
                    _dialog.ShowMobilesUpdated(Translation.GetTranslation("Mobile Updated"), items);
                }
            }
            finally
            {
                viewModel.UpdatingData = false;
                PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
            }
        }

        /// <summary>
        /// Follows the same flow as CloseMobile but reopens the mobiles, and it reuses the same
        /// error dialog title.
        /// </summary>
        private async System.Threading.Tasks.Task ReopenMobiles(List<Mobile> mobiles)
        {
            if (mobiles == null || mobiles.Any() == false)
            {
                return;
            }
            var response = await _mobileService.ReopenMobiles(mobiles);
            if (response.Success == false)
            {
                _dialog.ShowErrorsDialog(response.GroupedErrors, Translation.GetTranslation("Number closed"));
                return;
            }
            PublishEvent(new RefreshEvent(true, Helper.CurrentCompany));
            SetButtonsState();
        }

        #endregion

        /// <summary>
        /// Prints or mails a data-card letter for the data cards the user picks from the selected
        /// mobile's open cards with an ICC. A reserved number must be released first, and the
        /// document must exist before the card dialog opens.
        /// </summary>
        private void PrintDataCard()
        {
            Mobile mobile = SelectedMobile;
            // This first test only needs an open data card. The next filter also requires an ICC,
            // so a mobile whose open data cards all lack one returns there.
            if (mobile == null || mobile.Cards.Any(c => c.Type == CardType.Datacard && c.Closed == null) == false)
            {
                return;
            }
            try
            {
                var dataCards = mobile.Cards.Where(c => c.Type == CardType.Datacard && !String.IsNullOrWhiteSpace(c.ICC) && c.Closed == null).ToList();
                if (dataCards.Any() == false)
                {
                    return;
                }

                // Returns when the user keeps the reservation. Otherwise the reservation has
                // already been deleted by the time the code goes on.
                if (StopIfReservedNumber((mobile.MobileNumber)))
                    return;

                // The porting document is used when a porting exists with a date from now on and
                // the mobile was not created today. Example: a mobile created yesterday with a
                // port date tomorrow gives DataCard_Porting, while one created today gives
                // DataCard whatever the port date.
                var normalDoc = (mobile.Porting != null && mobile.Porting.PortDate >= DateTime.Now && mobile.Created.Date != DateTime.Now.Date) ? EnumERPDocument.DataCard_Porting : EnumERPDocument.DataCard;
                if (jalvoTra.DocumentGenerator.DocumentCommon.DoesDocumentExist((int)normalDoc) == false)
                {
                    RadMessageBox.Show(Translation.GetTranslation("No Document found! Please create in ERPDocuments."),
                      Translation.GetTranslation("Missing data"),
                      MessageBoxButtons.OK,
                      RadMessageIcon.Error);
                    return;
                }

                var result = _dialog.ShowSelectCards(dataCards, Translation.GetTranslation("Select data cards"), (c => $"ICC: {c.ICC}"));
                if (result.Response != DialogResult.OK || result.Data.SelectedCards.Any() == false)
                {
                    return;
                }

                CompanyDTO mobileCompany = null;
                CompanyDTO salesmanCompany = null;
                SubscriptionDTO mobileSubscription = null;
                if(SupportData != null)
                {
                    mobileCompany = SupportData.Company;
                    salesmanCompany = SupportData.WLCompanies.FirstOrDefault(c => c.Id == Helper.loginResult.UserLogin.Company);
                    mobileSubscription = SupportData.WLSubscriptions.FirstOrDefault(s => s.AbbType == mobile.AbbType);
                }

                foreach (var dataCard in result.Data.SelectedCards)
                {
					// Each selected card picks its own document, so one run can mix E-SIM and
					// physical cards: the E-SIM cards are mailed and the physical ones printed.
					var isESIM = dataCard.SimCard.Type == SimCardType.E_Sim;
					var cardDoc = normalDoc;
					if (isESIM)
					{
						if (cardDoc == EnumERPDocument.DataCard)
						{
							cardDoc = EnumERPDocument.DataCard_ESIM;
						}
						else if (cardDoc == EnumERPDocument.DataCard_Porting)
						{
							cardDoc = EnumERPDocument.DataCard_Porting_ESIM;
						}
					}

					JalvoTraDocument file = new JalvoTraDocument(cardDoc);
					

					var document = DocumentCommon.CreateDocumentFromRecId((int)cardDoc);
					var cardGenerator = new CardGenerator();
                    var emailBody = file.EmailBody;
                    // Bookmarks are rebuilt for each card, so the ICC, PIN and PUK tags match the
                    // card being printed.
                    var bookmarks = GetMobileBookMarkValues(mobile, dataCard, mobileCompany, salesmanCompany, mobileSubscription);
					var pdfPath = cardGenerator.PrintInternal(document, DocumentFormatExt.PDF, mobile, dataCard, mobileCompany, salesmanCompany, bookmarks, ref emailBody);
					var pdfData = File.ReadAllBytes(pdfPath);
					if (isESIM)
					{
						var mailTo = file.EmailTo.ReplaceTagsToContent("<%EmailTo%>", mobile.UserEmail);
						var mailTopic = file.EmailSubject.ReplaceTagsToContent("<%Mobile%>", mobile.MobileNumber);
						var mailFrom = file.EmailFrom;
						var fileName = $"{Translation.GetTranslation("Datacard")} {dataCard.ICC}.pdf";
						Helper.ZalmenixData.SendQMail(mobileCompany.Id, "ipoffice.DataCardESIMLetter", mobile.Id, mailTopic, emailBody, mailFrom, mailTo, "", "", Helper.IsHtml(emailBody), new List<string> { fileName }.ToArray(), new List<byte[]>() { pdfData }.ToArray());
					}
					else
					{
                        Printing.SendToPrinter(pdfData);
                    }
                }
            }
            catch (Exception e)
            {
                Helper.ShowException(e);
            }
        }

        /// <summary>
        /// Returns true when the caller must stop. It looks the number up in ReservedNumbers joined
        /// to the reserving company and returns false at once when there is no row. With a row, the
        /// user sees the company name and either cancels, which returns true, or confirms, which
        /// deletes that reservation row and returns false. Only the first row is considered.
        /// </summary>
        private bool StopIfReservedNumber(string number)
        {
            DataTable dataTable = MDIMain.GetDataTable("Select rn.ID, c.Name FROM ReservedNumbers rn (NOLOCK) JOIN Companies c On c.ID = rn.Company WHERE Number = @mobile", "@mobile", number);
            if (dataTable.Rows.Count <= 0)
                return false;

            DataRow row = dataTable.Rows[0];
            if (row != null)
            {
                DialogResult result =MessageBox.Show(Translation.GetTranslation("The number is reserved in company ") + row.Field<string>("Name") + "." + Environment.NewLine + Translation.GetTranslation("If it should be used anyway press OK"), Translation.GetTranslation("Reserved"), MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                    return true;
                else
                    MDIMain.ExecuteNonQuery("DELETE ReservedNumbers where ID = @id", "@id", row.Field<int>("ID"));
            }
            return false;
        }
        #region Events
        /// <summary>
        /// A change to a mobile marks unsaved edits: the row is resynced, both save commands
        /// appear, and the normal selection handling runs.
        /// </summary>
        void IHandle<ChangedEvent<Mobile>>.Handle(ChangedEvent<Mobile> e)
        {
            SetSelectedRow();
            SetCommandVisibility("Save", true);
            SetCommandVisibility("SaveAndClose", true);
            OnSelectedRowChanged();
        }

        /// <summary>
        /// After a save, the save commands are hidden again and the other buttons are recomputed.
        /// </summary>
        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            SetCommandVisibility("Save", false);
            SetCommandVisibility("SaveAndClose", false);
            SetButtonsState();
        }

        /// <summary>
        /// Handles a selection change the same way as a change event, except that the save commands
        /// are left as they are.
        /// </summary>
        void IHandle<MobilesSelectionChangedEvent>.Handle(MobilesSelectionChangedEvent e)
        {
            SetSelectedRow();
            OnSelectedRowChanged();
        }

        #endregion

        #region Buttons
        /// <summary>
        /// Copies the selected mobile into a DataRow and hands it to both the ribbon's and the MDI
        /// child's SelectedRow, with the mobile's Id as the row id. Each SelectedMobile read goes
        /// back to the active view.
        /// </summary>
        private void SetSelectedRow()
        {
            if (SelectedMobile == null || RadProgram.MdiChild == null)
                return;
            var row = SelectedMobile.ConvertToDataRow();
            SelectedRow = row;
            RadProgram.MdiChild.SelectedRow = row;
            RadProgram.MdiChild.SelectedRowId = SelectedMobile.Id;
        }

        /// <summary>
        /// Runs the permission check before the first button update, so the denied commands are
        /// already hidden. The false return value goes back to the base class.
        /// </summary>
        public override bool OnOpenForm()
        {
            CheckEmployeeFunctions();
            SetButtonsState();
            return false;
        }

        public override void OnSelectedRowChanged()
        {
            CheckEmployeeFunctions();
            SetButtonsState();
        }

        /// <summary>
        /// Recomputes command visibility from the selected mobile; with none selected nothing
        /// changes and the previous state stays. It calls CheckEmployeeFunctions again, which does
        /// any work only until it has once succeeded.
        /// </summary>
        private void SetButtonsState()
        {
            if (SelectedMobile != null)
            {
                CheckEmployeeFunctions();

                SetCommandVisibility("CreateExtensions", true);
                SetCommandVisibility("PrintWelcome", true);
                SetCommandVisibility("CreateEvent", true);
                SetCommandVisibility("MoveMobile", true);

                if (isPortingAllowed)
                {
                    SetCommandVisibility("PortMobile", true);
                }
                if (_tokenManager.ValidateEmployeeAccessToFunction(10125))
                {
                    SetCommandVisibility("InternalPortMobile", true);
                }

                // UpdateNetworkoperator is hidden for a closed mobile and for one whose confirmed
                // porting date is still in the future.
                if (SelectedMobile.Closed != null)
                {
                    SetCommandVisibility("UpdateNetworkoperator", false);
                }
                else if (SelectedMobile.Porting.PortDateConfirmed && SelectedMobile.Porting.PortDate > DateTime.Now)
                {
                    SetCommandVisibility("UpdateNetworkoperator", false);
                }
                else
                {
                    SetCommandVisibility("UpdateNetworkoperator", true);
                }

                // The data-card button needs an activated data card that is either open or closes
                // after today. Example: a card closing today hides the button, while one closing
                // tomorrow shows it.
                var showDataCardButton = SelectedMobile.AvailableCards.Where(c => c.Type == CardType.Datacard && c.Activated != null && ((c.Closed == null) || (c.Closed != null && c.Closed.Value.Date > DateTime.Now.Date))).Any();
                SetCommandVisibility("PrintDataCard", showDataCardButton);

                // Uses the same card test as PrintReplacement, so the button appears exactly when
                // that method will find a card.
                var showReplacementMobileButton = SelectedMobile.Cards.Any(c => c.Type == CardType.PrimaryCard && c.MSISDN != SelectedMobile.MobileNumber && !String.IsNullOrWhiteSpace(c.ICC));
                SetCommandVisibility("PrintReplacement", showReplacementMobileButton);

                SetCommandVisibility("CloseMobile", SelectedMobile.Closed == null);
                SetCommandVisibility("ReopenMobiles", SelectedMobile.Closed != null);

                // Accept and cancel export appear when any porting status is a closed export.
                // CancelPorting depends on the edit permission alone.
                var showPortingStatusButton = SelectedMobile.Porting.Statuses.Any(x => x.Status == NPStatus.Closed && x.PortingType == PortingType.Export);
                SetCommandVisibility("AcceptPortMobile", showPortingStatusButton);
                SetCommandVisibility("CancelPortMobile", showPortingStatusButton);
                SetCommandVisibility("CancelPorting", isEditPortingAllowed);
                
                CheckForSuspendedVisibility();
            }
        }

        /// <summary>
        /// Collects FeaturesSuspended from every selected mobile and shows only the action that
        /// fits all of them. Example: if all are suspended, only RemoveSuspensionFromMobile shows;
        /// if none are, only SuspendMobile shows; a mix hides both. With no selection both of the
        /// first two tests pass, and the second one wins.
        /// </summary>
        private void CheckForSuspendedVisibility()
        {
            List<bool> isSuspendedState = new List<bool>();
            foreach (Mobile mobile in SelectedMobiles)
            {
                isSuspendedState.Add(mobile.FeaturesSuspended);
            }

            if (!isSuspendedState.Contains(true))
            {
                SetCommandVisibility("RemoveSuspensionFromMobile", false);
                SetCommandVisibility("SuspendMobile", true);
            }
            if (!isSuspendedState.Contains(false))
            {
                SetCommandVisibility("RemoveSuspensionFromMobile", true);
                SetCommandVisibility("SuspendMobile", false);
            }
            if (isSuspendedState.Contains(true) && isSuspendedState.Contains(false))
            {
                SetCommandVisibility("RemoveSuspensionFromMobile", false);
                SetCommandVisibility("SuspendMobile", false);
            }
        }
        #endregion

        /// <summary>
        /// Publishes on the UI thread without awaiting, and drops the event when there is no
        /// aggregator. The method is virtual, so a subclass can override it.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventAggregator != null)
            {
                EventAggregator.PublishOnUIThreadAsync(eventObject);
            }
        }

        #region IUpdateNetworkOperatorEvent
        /// <summary>
        /// Builds presentation mobiles with null support data from the event's contract mobiles and
        /// runs ProvisionMobile with the event's porting flag. The handler is async void, so the
        /// publisher does not wait for it.
        /// </summary>
        public async void Handle(Mobiles.Contracts.Events.UpdateNetworkOperatorEvent message)
        {
            await ProvisionMobile(message.Mobiles.Select(m => new Mobile(m, _tokenManager, null)).ToList(), message.IsPorting);
        }
        #endregion

        #region ISetMobileSuspendStateEvent
        /// <summary>
        /// Wraps the single mobile in a list and calls the suspend or unsuspend path without asking
        /// the user.
        /// </summary>
        public async void Handle(Mobiles.Contracts.Events.SetMobileSuspendStateEvent<Mobile> message)
        {
            var mobileList = new List<Mobile>();
            mobileList.Add(message.Mobile);
            if (message.Suspend)
            {
                await SuspendMobile(mobileList, false);
            }
            else
            {
                await RemoveSuspensionFromMobile(mobileList, false);
            }
        }
        #endregion

        /// <summary>
        /// True when at least one attached-file row exists for the document record id under the
        /// logged-in system's WL operator. A null table counts as missing.
        /// </summary>
        private bool CheckERPDocumentAndAttachedFileExist(int jalvoTraDocumentId)
        {
            var cmdText = "SELECT attch.[FileName] FROM jalvoTraAttachedFiles attch WITH (NOLOCK) ";
            cmdText += "INNER JOIN jalvoTraDocuments doc WITH (NOLOCK) ON attch.ID = doc.Document_ERPAttachedFileID ";
            cmdText += "WHERE doc.WLOperatorID = @wlOperatorId AND doc.RecId = @recId";
            DataTable dataTable = MDIMain.GetDataTable(cmdText, "@wlOperatorId", Helper.loginResult.System.WLOperatorId, "@recId", jalvoTraDocumentId);

            if (dataTable == null || dataTable.Rows.Count < 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps each template tag to its text for the letter generators. Several tags share values:
        /// EmailTo and EmailAddress both take the mobile's email, and the company name and address
        /// tags take the mobile's own name and address. Card and SIM tags become empty strings when
        /// the card or its SIM card is null, and the double-card tags are always empty. Company,
        /// subscription and salesman values are read without such fallbacks.
        /// </summary>
        private Dictionary<string, string> GetMobileBookMarkValues(MobileDTO mobile, MobileCardDTO mobileCard, CompanyDTO mobileCompany, CompanyDTO salesmanCompany, SubscriptionDTO mobileSubscription)
        {
            var r = new Dictionary<string, string>();
            // Builds two lines: street and house number first, then postal code and district.
            var address = $@"{mobile.Address.StreetName} {mobile.Address.HouseNumber}{Environment.NewLine}{mobile.Address.PostalCode} {mobile.Address.DistrictName}";
            r["<%CurrentDate%>"] = DateTime.Today.ToLongDateString();
            r["<%Kundenr%>"] = mobileCompany.AccountNumber.ToString();
            r["<%Mobile%>"] = mobile.MobileNumber;
            r["<%Name%>"] = mobile.Name;
            r["<%Address%>"] = address;
            r["<%EmailTo%>"] = mobile.EmailAddress;
            r["<%EmailAddress%>"] = mobile.EmailAddress;
            r["<%InvoiceText%>"] = mobile.Invoice.InvoiceText;
            r["<%SubscriptionType%>"] = mobileSubscription.Name;
            r["<%Minutes%>"] = mobileSubscription.Minutes.HasValue ? mobileSubscription.Minutes.Value.ToString() : "";
            r["<%Price%>"] = mobileSubscription.Price.ToString();
            r["<%ICC%>"] = mobileCard != null ? mobileCard.ICC : "";
            r["<%PIN1%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PIN1 : "";
            r["<%PUK1%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PUK1 : "";
            r["<%PIN2%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PIN2 : "";
            r["<%PUK2%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PUK2 : "";
            r["<%ICCDobbeltkort%>"] = "";
            r["<%PIN1D%>"] = "";
            r["<%PUK1D%>"] = "";
            r["<%PIN2D%>"] = "";
            r["<%PUK2D%>"] = "";
            // Formatted as a two-digit day and month and a four-digit year joined by hyphens, in
            // that fixed order.
            r["<%Porteringsdato%>"] = mobile.Porting.PortDate.ToString("dd-MM-yyyy");
            r["<%custstreet%>"] = mobile.Address.StreetName;
            r["<%custhousenumber%>"] = mobile.Address.HouseNumber;
            r["<%custpostalcode%>"] = mobile.Address.PostalCode;
            r["<%custdistrictname%>"] = mobile.Address.DistrictName;

            r["<%DocumentDate%>"] = DateTime.Now.ToLongDateString();
            r["<%CompanyName%>"] = mobile.Name;
            r["<%CompanyStreet%>"] = mobile.Address.StreetName;
            r["<%CompanyHouseNumber%>"] = mobile.Address.HouseNumber;
            r["<%CompanyZipCode%>"] = mobile.Address.PostalCode;
            r["<%CompanyCity%>"] = mobile.Address.DistrictName;
            // Prefixed with Att.: when the company has a contact person, and empty when the
            // company is null.
            r["<%CompanyContact%>"] = mobileCompany != null && string.IsNullOrWhiteSpace(mobileCompany.ContactPerson) == false ? "Att.: " + mobileCompany.ContactPerson : "";
            r["<%CompanyContactGreeting%>"] = mobile.Invoice.InvoiceText;
            r["<%CompanyMobileNumber%>"] = mobile.MobileNumber;
            r["<%CompanySIMNumber%>"] = mobileCard != null && mobileCard.ICC != null ? mobileCard.ICC : "";
            r["<%PINCode%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PIN1 : "";
            r["<%PUKCode%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PUK1 : "";
            r["<%PINCode2%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PIN2 : "";
            r["<%PUKCode2%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.PUK2 : "";
            r["<%ICCCode%>"] = mobileCard?.SimCard != null ? mobileCard.SimCard.ICC : "";
            // The operator contact is the logged-in user's name.
            r["<%OperatorContact%>"] = Helper.loginResult.UserLogin.Name;
            r["<%FooterOperatorName%>"] = salesmanCompany.Name;
            r["<%FooterOperatorStreet%>"] = salesmanCompany.Street;
            r["<%FooterOperatorHouseNumber%>"] = salesmanCompany.HouseNumber;
            r["<%FooterOperatorZipCode%>"] = salesmanCompany.PostalCode;
            r["<%FooterOperatorCity%>"] = salesmanCompany.DistrictName;
            r["<%FooterOperatorCVR%>"] = salesmanCompany.Cvr;
            r["<%FooterOperatorPhone%>"] = salesmanCompany.Phone;
            r["<%FooterOperatorEmail%>"] = salesmanCompany.Email;
            r["<%OperatorName%>"] = salesmanCompany.Name;
            r["<%OperatorCity%>"] = salesmanCompany.DistrictName;
            r["<%OperatorPhone%>"] = salesmanCompany.Phone;
            r["<%OperatorEmail%>"] = salesmanCompany.Email;
            r["<%CardInvoiceText%>"] = mobileCard?.InvoiceText ?? "";

            return r;
        }
    }
}
