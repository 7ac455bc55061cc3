/*
 * Backs a modal dialog that moves one or more mobiles to another company, optionally across
 * whitelabel operators. Show must run first: it seeds the support data, one move entry per mobile,
 * the operator list and the open tasks, then blocks on the window manager until the window closes.
 * While the window is open, the view calls the selection-changed handlers, which reload support
 * data, tasks and orders and lock or unlock option checkboxes. Ok validates the input, gathers
 * warnings into one confirmation, builds a MoveMobileDTO and sends it to the mobile service; the
 * dialog closes only when no result reports a failure.
 */
#region using

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Authentication;
using CommonDTO.Extensions;
using Mobiles.Contracts.DTOs;
using CompanyDTO = Mobiles.Contracts.DTOs.CompanyDTO;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Presentation;
using ApiClients.CompanyAPI;
using AutoMapper;
using Caliburn.Micro;
using WpfControls.Layout;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using ApiClients.TaskAPI;
using DialogResult = System.Windows.Forms.DialogResult;
using ErpService.Contracts.DTO;
using Translations;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using ApiClients.WhitelabelAPI;

#endregion

namespace Mobiles.ViewModels.Dialogs
{
    /// <summary>
    /// A Caliburn.Micro screen whose public properties bind to the dialog view; setters raise
    /// property-change notifications so the view refreshes, and most of them skip the notification
    /// when the value is unchanged.
    /// </summary>
    public class MoveMobileViewModel : Screen
    {
        private readonly IMobileService _mobileService;
        private readonly IWindowManager _windowManager;
        private readonly IWLClient wlClient;
        private readonly IERPCompanyClient _companyClient;
        private readonly ITaskClient taskClient;
        private readonly IMapper mapper;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Show sets this to Cancel at start; only the all-success path of Ok and Cancel change it,
        /// and Show returns it together with _data.
        /// </summary>
        private DialogResult _response;
        /// <summary>
        /// Created once per view model and filled by Show after the window closes, unless the
        /// dialog returned false.
        /// </summary>
        private readonly MoveMobileResult _data;
        /// <summary>
        /// WPF pack URI prefix for resources in the Mobiles assembly; Show appends the icon file
        /// name to it.
        /// </summary>
        private string _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
        private CompanyDTO _selectedCompany = null;
        private DateTime? _selectedPortDate;
        private bool _moveInvoiceCompany;
        private bool _removeAllAddons;
        private bool _updateOperator;
        private bool _moveCrossWhitelabel;
        private bool _canMoveWhitelabel;
        private bool _canSelectOptions;
        private bool _defaultAddon = false;
        private bool _canSelectDefaultAddon;
        private bool _canSelectOrders;
        private bool _noSelectOrder;
        private int? _selectedOrder;
        private bool invoiceCompanyMismatch;
        private bool moveWL;
        private bool isBusy = false;
        /// <summary>
        /// Operator id of the support-data company, captured in Show; the operator handler compares
        /// against it to detect a cross-whitelabel move and to restore the selection after a failed
        /// load.
        /// </summary>
        private int _originalWLOpreatorID;
        private MobileSupportData supportData;
        private List<OrderDTO> companyOrders;
        /// <summary>
        /// Each entry pairs an operator name with (operator id, company id): Item1 is matched
        /// against WLOperatorId, and Item2 is used as the company id to load support data for.
        /// </summary>
        private List<KeyValuePair<string, (int, int)>> wlOperators;
        private KeyValuePair<string, (int, int)> selectedWLOperator;
        private Mobile selectedMobile;
        /// <summary>
        /// Mobiles passed to Show; Ok needs at least one and scans them for profiles and invoice
        /// companies.
        /// </summary>
        private List<Mobile> selectedMobiles;
        private string taskSearchText;
        private CompanyDTO selectedInvoiceCompany;
        private List<ErpService.Contracts.DTO.TaskDTO> companyTasks;
        private ErpService.Contracts.DTO.TaskDTO selectedTask;
        /// <summary>
        /// One entry per selected mobile; Ok turns the list into a dictionary keyed by MobileId
        /// with the new ICC as value.
        /// </summary>
        private List<MobileMove> mobileMoves;

        public Theme TelerikTheme
        {
            get
            {
                return StyleManager.ApplicationTheme;
            }
        }

        public MoveMobileViewModel(IWindowManager windowManager, IMobileService mobileService, IWLClient wlClient, IERPCompanyClient companyClient, ITaskClient taskClient, IMapper mapper, IDialogHandler dialogHandler, ITokenManager tokenManager)
        {
            _windowManager = windowManager;
            _mobileService = mobileService;
            this.wlClient = wlClient;
            _companyClient = companyClient;
            this.taskClient = taskClient;
            this.mapper = mapper;
            this.dialogHandler = dialogHandler;
            this.tokenManager = tokenManager;
            _data = new MoveMobileResult();
            Title = Translation.GetTranslation("Move Mobile");
            // Default options: the invoice company moves, add-ons are removed and the operator is
            // updated; cross-whitelabel stays off until an operator other than the original is
            // picked.
            MoveInvoiceCompany = true;
            RemoveAllAddons = true;
            UpdateOperator = true;
            MoveCrossWhitelabel = false;

            CanSelectOptions = true;
            CanSelectDefaultAddon = true;
            CanSelectOrder = true;
            // _noSelectOrder is already false here, so this setter returns early and
            // CanSelectOrder keeps the true value set on the previous line.
            NoOrderIdSelected = false;
            CanMoveWhitelabel = false;
        }

        public ITranslateView TranslateView { get; set; }

        /// <summary>
        /// Does nothing until a view has been assigned to TranslateView.
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView == null) return;
            TranslateView.TranslateNow();
        }

        public string Title { get; set; }

        public CompanyDTO SelectedInvoiceCompany { get => selectedInvoiceCompany; set { selectedInvoiceCompany = value; NotifyOfPropertyChange(() => SelectedInvoiceCompany); } }

        public bool MoveWL { get => moveWL; set { moveWL = value; NotifyOfPropertyChange(() => MoveWL); } }

        public bool InvoiceCompanyMismatch { get => false; }

        public MobileSupportData SupportData { get => supportData; set { supportData = value; NotifyOfPropertyChange(() => SupportData); } }

        #region LookupGridItemsSources

        public List<ErpService.Contracts.DTO.TaskDTO> CompanyTasks { get => companyTasks; set { companyTasks = value; NotifyOfPropertyChange(() => CompanyTasks); } }

        #endregion

        #region LookupGridSelectedItems

        public ErpService.Contracts.DTO.TaskDTO SelectedTask { get => selectedTask; set { selectedTask = value; NotifyOfPropertyChange(() => SelectedTask); } }

        #endregion

        public string TaskSearchText { get => taskSearchText; set { taskSearchText = value; NotifyOfPropertyChange(() => TaskSearchText); } }

        public List<OrderDTO> CompanyOrders
        {
            get => companyOrders;
            set
            {
                // Keeps only orders whose status is Active, so inactive orders are never offered;
                // the value must not be null, because Where is called on it directly.
                companyOrders = value.Where(co => co.OrderStatus == OrderStatus.Active).ToList();
                NotifyOfPropertyChange(() => CompanyOrders);
            }
        }

        public int? SelectedOrder
        {
            get => _selectedOrder;
            set
            {
                // The equality check avoids repeated notifications when the view writes back the
                // same order.
                if (_selectedOrder == value) return;
                _selectedOrder = value;
                NotifyOfPropertyChange(() => SelectedOrder);
            }
        }

        public CompanyDTO SelectedCompany
        {
            get => _selectedCompany;
            set
            {
                if (_selectedCompany == value) return;
                _selectedCompany = value;
                NotifyOfPropertyChange(() => SelectedCompany);
            }
        }

        public DateTime? SelectedPortDate
        {
            get => _selectedPortDate;
            set
            {
                if (_selectedPortDate == value) return;
                _selectedPortDate = value;
                NotifyOfPropertyChange(() => SelectedPortDate);
            }
        }

        public bool MoveInvoiceCompany
        {
            get => _moveInvoiceCompany;
            set
            {
                if (_moveInvoiceCompany == value) return;
                _moveInvoiceCompany = value;
                NotifyOfPropertyChange(() => MoveInvoiceCompany);
            }
        }

        public bool NoOrderIdSelected
        {
            get => _noSelectOrder;
            set
            {
                if (_noSelectOrder == value) return;
                _noSelectOrder = value;
                // Ticking "no order" disables order selection, and through CanSelectOrder it also
                // clears SelectedOrder, so Ok then sends no order and raises no warning about it.
                CanSelectOrder = !value;
                NotifyOfPropertyChange(() => NoOrderIdSelected);
            }
        }

        public bool CanSelectOrder
        {
            get => _canSelectOrders;
            set
            {
                if (_canSelectOrders == value) return;
                // Any change of this flag, in either direction, clears the current order before
                // the flag is stored, so re-enabling the picker starts with no selection.
                SelectedOrder = null;
                _canSelectOrders = value;
                NotifyOfPropertyChange(() => CanSelectOrder);
            }
        }

        public bool RemoveAllAddons
        {
            get => _removeAllAddons;
            set
            {
                if (_removeAllAddons == value) return;
                _removeAllAddons = value;
                NotifyOfPropertyChange(() => RemoveAllAddons);
            }
        }

        public bool DefaultAddon
        {
            get => _defaultAddon;
            set
            {
                if (_defaultAddon == value) return;
                _defaultAddon = value;
                NotifyOfPropertyChange(() => DefaultAddon);
            }
        }

        public bool UpdateOperator
        {
            get => _updateOperator;
            set
            {
                if (_updateOperator == value) return;
                _updateOperator = value;
                NotifyOfPropertyChange(() => UpdateOperator);
            }
        }

        public List<KeyValuePair<string, (int, int)>> WLOperators { get => wlOperators; set { wlOperators = value; NotifyOfPropertyChange(() => WLOperators); } }

        public KeyValuePair<string, (int, int)> SelectedWLOperator { get => selectedWLOperator; set { selectedWLOperator = value; NotifyOfPropertyChange(() => SelectedWLOperator); } }

        public bool MoveCrossWhitelabel { get => _moveCrossWhitelabel; set { _moveCrossWhitelabel = value; NotifyOfPropertyChange(() => MoveCrossWhitelabel); } }

        public bool IsBusy { get => isBusy; set { isBusy = value; NotifyOfPropertyChange(() => IsBusy); } }

        public bool CanMoveWhitelabel
        {
            get => _canMoveWhitelabel;
            set
            {
                _canMoveWhitelabel = value;
                NotifyOfPropertyChange(() => CanMoveWhitelabel);
            }
        }

        public bool CanSelectOptions { get => _canSelectOptions; set { _canSelectOptions = value; NotifyOfPropertyChange(() => CanSelectOptions); } }

        public bool CanSelectDefaultAddon { get => _canSelectDefaultAddon; set { _canSelectDefaultAddon = value; NotifyOfPropertyChange(() => CanSelectDefaultAddon); } }

        public List<MobileMove> MobileMoves
        {
            get => mobileMoves;
            set
            {
                if (mobileMoves == value) return;
                mobileMoves = value;
                NotifyOfPropertyChange(() => MobileMoves);
            }
        }

        /// <summary>
        /// Asks the token manager whether the employee may use function 31; this runs on every
        /// read, so Show and CompanySelectionChanged each check it again.
        /// </summary>
        public bool ShowMoveWL { get => tokenManager.ValidateEmployeeAccessToFunction(31); }

        /// <summary>
        /// Resets only the port date; all other selections are kept.
        /// </summary>
        public void Clear()
        {
            SelectedPortDate = null;
        }

        /// <summary>
        /// Runs when OK is pressed. The checks come in this order: busy guard, non-empty mobile
        /// lists, a single Yes/No confirmation for all warnings, then target company, port date and
        /// task; the move is sent only after all of them pass.
        /// </summary>
        public async void Ok()
        {
            // Presses are ignored while a move request is in flight; IsBusy is set just before the
            // service call.
            if(IsBusy)
            {
                return;
            }

            if (selectedMobiles == null || selectedMobiles.Count == 0)
            {
                MessageBox.Show(Translation.GetTranslation("No mobiles have been selected"), Translation.GetTranslation("Error"), MessageBoxButton.OK);
                return;
            }

            if (mobileMoves == null || mobileMoves.Count == 0)
            {
                MessageBox.Show(Translation.GetTranslation("No mobiles have been selected"), Translation.GetTranslation("Error"), MessageBoxButton.OK);
                return;
            }

            // Warnings are added to one message; if nothing is added, the message still equals the
            // prefix and no confirmation is shown.
            string confirmmessage = Translation.GetTranslation("Warnings") + ": \n\n";

            // A missing order only raises a warning when the user has not explicitly ticked "no
            // order".
            if (!this.SelectedOrder.HasValue && !this._noSelectOrder)
            {
                confirmmessage += Translation.GetTranslation("No orders selected") + "\n";
            }
            // Each mobile that has at least one profile is listed by its number followed by ", ".
            if (this.selectedMobiles.Where(x => x.Profiles != null && x.Profiles.Any()).Any())
            {
                string profileMobiles = "";
                foreach (var mobile in this.selectedMobiles.Where(x => x.Profiles != null && x.Profiles.Any()))
                {
                    profileMobiles += mobile.MobileNumber + ", ";
                }
                confirmmessage += Translation.GetTranslation("The following mobiles have profiles:") + " " + profileMobiles + Translation.GetTranslation("these will be removed") + "\n";
            }

            // Example: mobiles A and B have invoice company 7 and C has no Invoice, so
            // invoiceCompanies holds 2 items against 3 mobiles and the warning appears; if all
            // three have 7, it does not.
            var invoiceCompanies = this.selectedMobiles.Where(x => x.Invoice != null).Select(x => x.Invoice.InvoiceCompanyId);
            var firstInvoiceCompany = invoiceCompanies.FirstOrDefault();
            if (invoiceCompanies.Count() != this.selectedMobiles.Count || invoiceCompanies.Where(x => x != firstInvoiceCompany).Any())
            {
                confirmmessage += Translation.GetTranslation("The selected mobiles do not all have the same invoice company, they will all be switched to the selected company") + "\n";
            }

            MessageBoxResult confirmationResult = MessageBoxResult.Yes;
            // Comparing against a freshly translated prefix tells whether any warning was added.
            if (confirmmessage != Translation.GetTranslation("Warnings") + ": \n\n")
            {
                confirmmessage += "\n " + Translation.GetTranslation("Continue anyway?");
                confirmationResult = MessageBox.Show(confirmmessage, Translation.GetTranslation("Move Mobile"), MessageBoxButton.YesNo);
            }
            
            if (confirmationResult != MessageBoxResult.Yes)
            {
                return;
            }

            // The company is checked only after the confirmation, so the user may accept warnings
            // and still be asked to pick a company.
            if (SelectedCompany == null)
            {
                MessageBox.Show(Translation.GetTranslation("Please select a company to move to"), Translation.GetTranslation("Error"), MessageBoxButton.OK);
                return;
            }

            // If date == today for ex, set to null
            if (SelectedPortDate != null && SelectedPortDate.Value.Date == DateTime.Now.Date)
            {
                // Clearing today's date also keeps the next check from rejecting it, since any
                // time earlier today is less than DateTime.Now.
                SelectedPortDate = null;
            }

            // Flag error on "ok" if date < today
            if (SelectedPortDate != null && SelectedPortDate.Value < DateTime.Now)
            {
                MessageBox.Show(Translation.GetTranslation("The moving date must be in the future"), Translation.GetTranslation("Error"), MessageBoxButton.OK);
                return;
            }

            if (SelectedTask == null)
            {
                // With no task picked, the typed search text is used instead; blank text is
                // rejected at once.
                if (!string.IsNullOrWhiteSpace(TaskSearchText))
                {
                    // If parsing fails, the lookup is skipped and task stays null; for example,
                    // "abc" goes straight to the no-match message.
                    var task = int.TryParse(TaskSearchText, out int taskId) ? await taskClient.GetTaskById(taskId) : null;
                    if (task != null)
                    {
                        SelectedTask = task;
                    }
                    else
                    {
                        MessageBox.Show(Translation.GetTranslation("Task number:") + " " + TaskSearchText + " " + Translation.GetTranslation("does not match an open task in the system."));
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Please select a valid task number"), Translation.GetTranslation("Error"), MessageBoxButton.OK);
                    return;
                }
            }

            // MobileIds must be distinct or ToDictionary throws; Show creates exactly one entry
            // per mobile it receives.
            Dictionary<int, string> mobiles = MobileMoves.ToDictionary(x => x.MobileId, x => x.NewICC);

            // NewWLOperator is taken from the chosen company, not from SelectedWLOperator.
            var move = new MoveMobileDTO
            {
                NewCompany = SelectedCompany.Id,
                NewWLOperator = SelectedCompany.WLOperatorId,
                PortDate = SelectedPortDate,
                MoveInvoiceCompany = MoveInvoiceCompany,
                RemoveAddons = RemoveAllAddons,
                DefaultAddon = DefaultAddon,
                Task = SelectedTask.ID,
                Order = SelectedOrder,
                Mobiles = mobiles
            };

            // The try/finally resets IsBusy even when the service throws, so OK can be pressed
            // again afterwards.
            IsBusy = true;
            List<ResponseDTO<MobileDTO>> results;
            try
            {
                // UpdateOperator is passed to the service as a separate argument, not inside the
                // DTO.
                results = await _mobileService.MoveMobile(SelectedCompany.Id, UpdateOperator, move);
            }
            finally
            {
                IsBusy = false;
            }

            // Success means no result reports a failure, so an empty results list also counts as
            // success.
            if (!results.Where(x => !x.Success).Any()) //All done, close the dialog and tell the user
            {
                MessageBox.Show(Translation.GetTranslation("Mobile(s) have been moved successfully."), Translation.GetTranslation("Mobiles"), MessageBoxButton.OK, MessageBoxImage.Asterisk);

                // _response is set before TryClose(true) so that Show returns OK together with the
                // filled result.
                _response = DialogResult.OK;
                TryClose(true);
                return;
            }

            //Otherwise, show the errors
            Dictionary<string, List<Error>> errorlist = new Dictionary<string, List<Error>>();

            foreach (var result in results.Where(x => !x.Success))
            {
                // Service errors become Error entries: a null Code becomes "-1", and null errors
                // are skipped.
                List<Error> errors = new List<Error>();
                foreach (var err in result.Errors)
                {
                    if (err?.Code != null)
                    {
                        errors.Add(new Error { Code = err.Code.ToString(), Message = err.Message });
                    }
                    else if (err != null)
                    {
                        errors.Add(new Error { Code = "-1", Message = err.Message });
                    }
                }

                // A failure that carries a mobile number gets its own entry; the others are
                // grouped under one generic message through the AddErrors extension.
                if (result?.Data?.MobileNumber != null)
                {
                    errorlist.Add(Translation.GetTranslation("Mobile with number") + ": " + result.Data.MobileNumber + " " + Translation.GetTranslation("could not be moved"), errors);
                }
                else
                {
                    errorlist.AddErrors(Translation.GetTranslation("An error occurred."), errors);
                }
            }

            // The dialog stays open after the errors are shown, so the user can change the input
            // and retry.
            dialogHandler.ShowErrors(errorlist, null);
        }

        public void Cancel()
        {
            // Reports Cancel and closes the window with false, so Show skips copying into the
            // result.
            _response = DialogResult.Cancel;
            TryClose(false);
        }

        /// <summary>
        /// async void: the caller continues at once, and CompanyTasks is replaced when the lookup
        /// finishes.
        /// </summary>
        private async void SetCompanyTasks(int companyId)
        {
            CompanyTasks = await taskClient.GetOpenTasksByCompany(companyId);
        }

        /// <summary>
        /// async void, like SetCompanyTasks; the result goes through the CompanyOrders setter,
        /// which keeps only active orders.
        /// </summary>
        private async void SetCompanyOrders(int companyId)
        {
            CompanyOrders = await _mobileService.GetOrders(companyId);
        }

        /// <summary>
        /// companyId selects the initial open tasks. supportData.Company gives the original
        /// operator, and the first mobile's invoice company preselects SelectedInvoiceCompany.
        /// When the first mobile has no Invoice, SelectedInvoiceCompany stays null.
        /// </summary>
        public async Task<DialogResult<MoveMobileResult>> Show(int companyId, List<Mobile> mobiles, MobileSupportData supportData, string title = null, List<KeyValuePair<string, (int, int)>> wlOperators = null)
        {
            SupportData = supportData;
            // supportData must have a Company; its operator id becomes the baseline for
            // cross-whitelabel checks.
            _originalWLOpreatorID = supportData.Company.WLOperatorId;
            selectedMobiles = mobiles;
            // Every mobile starts with NewICC null.
            MobileMoves = mobiles.Select(x => new MobileMove { MobileId = x.Id, InoviceText = x.InvoiceInvoiceText, MobileNumber = x.MobileNumber, NewICC = null }).ToList();
            SelectedInvoiceCompany = supportData.WLCompanies.Where(x => x.Id == mobiles.FirstOrDefault()?.Invoice?.InvoiceCompanyId).FirstOrDefault();

            // The list is created only on the first call; a later Show on the same instance adds
            // the operators to the existing list.
            if (WLOperators == null)
                WLOperators = new List<KeyValuePair<string, (int, int)>>();

            if(ShowMoveWL)
            {
                var operators = await wlClient.GetWhitelabels();

                foreach (var wloperator in operators)
                {
                    WLOperators.Add(new KeyValuePair<string, (int, int)>(wloperator.Name, (wloperator.ID, wloperator.CompanyID)));
                }
            }

            // Preselects the operator of the support-data company; if it is not listed,
            // FirstOrDefault gives a default pair with a null name and (0, 0).
            SelectedWLOperator = WLOperators.Where(x => x.Value.Item1 == SupportData.Company.WLOperatorId).FirstOrDefault();
            // The first tasks come from companyId, because SelectedCompany stays null until the
            // user picks one.
            CompanyTasks = await taskClient.GetOpenTasksByCompany(companyId);

            // Cancel is the default, so the result reports Cancel unless Ok succeeds.
            _response = DialogResult.Cancel;

            // The window manager copies these ExpandoObject members onto the matching properties
            // of the window it creates.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title ?? Title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(_imagePath + "Phone_16x.png"));
            settings.MinWidth = 300;

            // Blocks until the window closes and returns its nullable dialog result.
            var result = _windowManager.ShowDialog(this, null, settings);

            // Both true and null enter this branch; the successful Ok path closes with true only
            // after SelectedCompany and SelectedTask have been checked.
            if (result != false)
            {
                _data.SelectedCompanyId = SelectedCompany.Id;
                _data.SelectedMoveDate = _selectedPortDate;
                _data.MoveInvoiceCompany = _moveInvoiceCompany;
                _data.RemoveAllAddons = _removeAllAddons;
                _data.SelectedCompanyName = _selectedCompany.Name;
                _data.Order = _selectedOrder;
                _data.Task = SelectedTask.ID;
            }

            return new DialogResult<MoveMobileResult>(_response, _data);
        }

        /// <summary>
        /// Flags a mismatch when any selected mobile has an invoice company other than the
        /// selected company.
        /// </summary>
        public void SelectedCompanyChanged()
        {
            // With no company selected, the previous mismatch flag is kept.
            if (SelectedCompany == null) return;

            if (selectedMobiles != null && selectedMobiles.Any(x => x.InvoiceInvoiceCompanyId != SelectedCompany.Id))
            {
                invoiceCompanyMismatch = true;
            }
            else
            {
                invoiceCompanyMismatch = false;
            }
        }

        

        /// <summary>
        /// When the picked operator differs from the operator of the current support-data company,
        /// support data is reloaded for the operator's company, and that company is preselected.
        /// </summary>
        public async void WLOperatorSelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            if (SelectedWLOperator.Value.Item1 != SupportData.Company.WLOperatorId)
            {
                try
                {
                    // Item2, the operator's company id, is used both to fetch support data and to
                    // pick the target company.
                    SupportData = await _mobileService.GetMobileSupportData(SelectedWLOperator.Value.Item2);
                    SelectedCompany = SupportData.WLCompanies.Where(x => x.Id == SelectedWLOperator.Value.Item2).FirstOrDefault();
                }
                catch(Exception ex)
                {
                    // If the load fails, the selection falls back to the original operator and the
                    // options are reset, then the error is thrown again carrying only its message.
                    SelectedWLOperator = wlOperators.Where(wl => wl.Value.Item1 == _originalWLOpreatorID).FirstOrDefault();
                    SelectedCompany = SupportData.WLCompanies.Where(x => x.Id == SelectedWLOperator.Value.Item2).FirstOrDefault();
                    CanSelectOptions = true;
                    CanSelectDefaultAddon = true;
                    MoveCrossWhitelabel = false;

                    throw new Exception(ex.Message);
                }

                // This compares with the original operator, so choosing the original again after
                // moving away unlocks the options.
                if (SelectedWLOperator.Value.Item1 == _originalWLOpreatorID)
                {
                    CanSelectOptions = true;
                    CanSelectDefaultAddon = true;
                    MoveCrossWhitelabel = false;
                }
                else
                {
                    // A cross-whitelabel move forces no default add-on, removal of all add-ons and
                    // a move of the invoice company, then locks these choices.
                    DefaultAddon = false;
                    RemoveAllAddons = true;
                    MoveInvoiceCompany = true;

                    MoveCrossWhitelabel = true;
                    CanSelectOptions = false;
                    CanSelectDefaultAddon = false;
                }
            }
            // MoveWL is recomputed on every selection change, even when the guard above skipped
            // the reload.
            MoveWL = SelectedWLOperator.Value.Item1 != _originalWLOpreatorID;
        }

        public void CompanySelectionChanged(RadComboBox combobox, SelectionChangedEventArgs e)
        {
            // Tasks and orders for the new company load only when the operator picker is hidden or
            // the selected operator matches the support-data company; otherwise the change does
            // nothing here.
            if (!ShowMoveWL || SelectedWLOperator.Value.Item1 == SupportData.Company.WLOperatorId)
            {
                if (SelectedCompany != null)
                {
                    SetCompanyTasks(SelectedCompany.Id);
                    SetCompanyOrders(SelectedCompany.Id);

                    CanSelectOptions = true;
                    MoveCrossWhitelabel = false;
                }
            }
        }
    }
}
