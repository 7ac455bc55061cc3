/*
 * Backs an editable grid of SIP extensions for one company: it loads the extensions and their
 * lookup lists in parallel, fills in display names, and lets the user add, edit, filter and
 * bulk-update rows. Two lists are kept in step. allSIPExtensions holds every loaded row and is the
 * source for filtering, while SIPExtensions is what the grid shows and may be a filtered subset.
 * MapSIPExtension looks names up in the Employees, SIPExtensionStates, Mobiles, PhoneTypes and
 * Companies lists, so it gives useful results only after those are filled. Edits stay local,
 * tracked by each row's ObjectState, until SaveData validates them and sends each one to the
 * service.
 */
namespace SIPExtensionSystem.ViewModels
{
    using Authentication;
    using Caliburn.Micro;
    using Events;
    using elbeLix;
    using Microsoft.Extensions.Configuration;
    using SIPExtensionSystem.Contracts;
    using SIPExtensionSystem.Interfaces.Dialogs;
    using SIPExtensionSystem.Interfaces.Services;
    using SIPExtensionSystem.Presentation;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using Telerik.Windows.Controls;
    using Telerik.WinControls;
    using Translations;
    using WPFDialogs.DialogResults;
    using WPFDialogs.Interfaces;
    using WpfControls;
    using WpfControls.Layout;
    using DialogResult = System.Windows.Forms.DialogResult;

    public class SIPExtensionListViewModel : CommonListViewModel
    {
        private readonly ITokenManager tokenManager;
        private readonly ISIPExtensionSystemService sipExtensionService;
        private readonly ISIPExtensionStateService sipExtensionStateService;
        private readonly IEmployeeService employeeService;
        private readonly IMobileService mobileService;
        private readonly IDialogHandler dialogHandler;
        private readonly ISIPExtensionSystemDialog sipExtensionDialog;
        private string activeCountText;
        private SIPExtension selectedSIPExtension;
        /// <summary>
        /// Unfiltered master list built after each load and kept in step by SaveData and
        /// HandleNewEvent; FilterData always rebuilds the visible collection from it.
        /// </summary>
        private List<SIPExtension> allSIPExtensions = new List<SIPExtension>();
        private Theme telerikTheme = null;
        /// <summary>
        /// The rows the grid shows. After filtering this is a new collection holding a subset of
        /// allSIPExtensions, so removing from one list does not remove from the other.
        /// </summary>
        private ObservableCollection<SIPExtension> sipExtensions = new ObservableCollection<SIPExtension>();
        private List<SIPExtension> selectedSIPExtensions = new List<SIPExtension>();
        private List<KeyValuePair<int?, string>> sipExtensionStates = new List<KeyValuePair<int?, string>>();
        private List<KeyValuePair<int?, string>> employees = new List<KeyValuePair<int?, string>>();
        private List<KeyValuePair<int?, string>> mobiles = new List<KeyValuePair<int?, string>>();
        private List<KeyValuePair<string, string>> phoneTypes = new List<KeyValuePair<string, string>>();
        private List<Company> companies = new List<Company>();
        private bool canUserDeleteSIP = false;

        public SIPExtensionListViewModel(
            IConfiguration configuration,
            ITokenManager tokenManager,
            IEventAggregator eventAggregator,
            ISIPExtensionSystemService sipExtensionService,
            ISIPExtensionStateService sipExtensionStateService,
            IEmployeeService employeeService,
            IMobileService mobileService,
            IDialogHandler dialogHandler,
            ISIPExtensionSystemDialog sipExtensionDialog)
            : base(configuration, eventAggregator)
        {
            this.tokenManager = tokenManager;
            this.sipExtensionService = sipExtensionService;
            this.sipExtensionStateService = sipExtensionStateService;
            this.employeeService = employeeService;
            this.mobileService = mobileService;
            this.dialogHandler = dialogHandler;
            this.sipExtensionDialog = sipExtensionDialog;
            // An empty theme name gives the starting label colour. The TelerikTheme setter
            // recomputes it once a theme is assigned.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // The permission is read once, when the view model is built. Without a token manager
            // the user gets no delete right.
            CanUserDeleteSIP = tokenManager?.ValidateEmployeeAccessToFunction(10949) ?? false;
        }

        public override Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }

            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;
                // The theme's ToString result selects the colour, so a null theme cannot be
                // assigned here.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ObservableCollection<SIPExtension> SIPExtensions
        {
            get
            {
                return sipExtensions;
            }

            set
            {
                if (sipExtensions == value)
                {
                    return;
                }

                // Only replacing the whole collection refreshes both counters. Add and Remove on
                // the current collection do not pass through this setter.
                sipExtensions = value;
                SetRowCountText();
                SetActiveCountText();
                NotifyOfPropertyChange(() => SIPExtensions);
            }
        }

        public virtual string ActiveCountText
        {
            get
            {
                return activeCountText;
            }

            set
            {
                if (activeCountText == value)
                {
                    return;
                }

                activeCountText = value;
                NotifyOfPropertyChange(() => ActiveCountText);
            }
        }

        public List<SIPExtension> SelectedSIPExtensions
        {
            get
            {
                return selectedSIPExtensions;
            }

            set
            {
                if (selectedSIPExtensions == value)
                {
                    return;
                }

                selectedSIPExtensions = value;
                // The row count text switches to "selected/total" form as soon as more than one
                // row is selected, so it must be recomputed on every selection change.
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSIPExtensions);
            }
        }

        public SIPExtension SelectedSIPExtension
        {
            get
            {
                return selectedSIPExtension;
            }

            set
            {
                if (selectedSIPExtension == value)
                {
                    return;
                }

                selectedSIPExtension = value;
                SetActiveCountText();
                // The event carries the new row and this view model's runtime type, so listeners
                // can tell which list raised it. A null value is published too when the selection
                // is cleared.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedSIPExtension);
            }
        }

        public bool CanUserDeleteSIP
        {
            get
            {
                return canUserDeleteSIP;
            }

            set
            {
                canUserDeleteSIP = value;
            }
        }

        public List<KeyValuePair<int?, string>> SIPExtensionStates
        {
            get
            {
                return sipExtensionStates;
            }

            set
            {
                if (sipExtensionStates == value)
                {
                    return;
                }

                sipExtensionStates = value;
                NotifyOfPropertyChange(() => SIPExtensionStates);
            }
        }

        public List<KeyValuePair<int?, string>> Employees
        {
            get
            {
                return employees;
            }

            set
            {
                if (employees == value)
                {
                    return;
                }

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public List<KeyValuePair<int?, string>> Mobiles
        {
            get
            {
                return mobiles;
            }

            set
            {
                if (mobiles == value)
                {
                    return;
                }

                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public List<KeyValuePair<string, string>> PhoneTypes
        {
            get
            {
                return phoneTypes;
            }

            set
            {
                if (phoneTypes == value)
                {
                    return;
                }

                phoneTypes = value;
                NotifyOfPropertyChange(() => PhoneTypes);
            }
        }

        public List<Company> Companies
        {
            get
            {
                return companies;
            }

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
                // The start tick, together with EndTime in the finally block, feeds
                // ShowLoadedTime, so the reported duration covers the whole load, including failed
                // loads.
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                var loadTasks = new List<Task>();

                // The five loads run concurrently on the thread pool. Each one writes a different
                // property, so they do not overwrite each other.
                var taskSIP = Task.Run(async () => await LoadSIPList());
                var taskEmployee = Task.Run(async () => await LoadEmployeeList());
                var taskState = Task.Run(async () => await LoadStateList());
                var taskMobile = Task.Run(async () => await LoadMobileList());
                var taskPhone = Task.Run(async () => await LoadPhoneTypeList());

                loadTasks.AddRange(new[] {
                    taskSIP,
                    taskEmployee,
                    taskState,
                    taskMobile,
                    taskPhone,
                    });

                // All lookups must be in place before mapping, because MapSIPExtensions reads
                // every lookup list for each row.
                await Task.WhenAll(loadTasks).ConfigureAwait(false);

                this.MapSIPExtensions();

                // Snapshot of the freshly mapped rows, taken before any filter is applied, so
                // later filters start from the full set.
                this.allSIPExtensions = SIPExtensions.ToList();

                await base.LoadData();
            }
            finally
            {
                // Runs whether or not a load threw, so the busy indicator is always cleared and
                // the first-load flag is reset either way.
                this.ShowBusyIndicator = false;
                this.EndTime = Environment.TickCount;
                this.ShowLoadedTime();
                this.IsFirstLoad = false;
            }
        }

        private async Task LoadSIPList()
        {
            // When the service returns null, the method returns before assigning, so the grid
            // keeps whatever rows it already had.
            var list = await this.sipExtensionService.GetSIPExtensions(this.CompanyId);

            if (list == null)
            {
                list = new List<SIPExtension>();
                return;
            }

            list = InLoadOrder(list);

            this.SIPExtensions = new ObservableCollection<SIPExtension>(list);
        }

        /// <summary>
        /// Sorts numerically by extension, so "9", "10", "100" come out in that order rather than
        /// as strings. Every Extension must parse as a decimal, or decimal.Parse throws. Among
        /// equal numbers, false sorts before true, so open rows come before rows closed on or
        /// before today's date.
        /// </summary>
        private static List<SIPExtension> InLoadOrder(IEnumerable<SIPExtension> sips)
        {
            return sips.OrderBy(x => decimal.Parse(x.Extension)).ThenBy(x => x.Closed.HasValue && x.Closed.Value.Ticks <= DateTime.Now.Date.Ticks).ToList();
        }

        private async Task LoadEmployeeList()
        {
            this.Employees = await this.employeeService.GetEmployees(this.CompanyId);
        }

        private async Task LoadStateList()
        {
            this.SIPExtensionStates = await this.sipExtensionStateService.GetSIPExtensionStates(this.WloperatorId);
        }

        private async Task LoadMobileList()
        {
            this.Mobiles = await this.mobileService.GetMobiles(this.CompanyId);
        }

        private async Task LoadPhoneTypeList()
        {
            this.PhoneTypes = await this.sipExtensionService.GetPhoneTypes();
        }

        /// <summary>
        /// Fills the display names of every visible row, then marks it Unchanged. Setting the names
        /// through properties would otherwise leave rows looking edited, and SaveData would send
        /// them.
        /// </summary>
        private void MapSIPExtensions()
        {
            foreach (var sip in SIPExtensions)
            {
                this.MapSIPExtension(sip);
                sip.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// Each lookup falls back to the first list entry when the id is missing or has no match.
        /// For example, an EmployeeId of 7 that is absent from Employees shows the first employee's
        /// name. When a list is empty, FirstOrDefault returns a default pair, so the name becomes
        /// null.
        /// </summary>
        private void MapSIPExtension(SIPExtension sip)
        {
            if (sip.EmployeeId != null)
            {
                var employeeName = Employees.Where(x => x.Key == sip.EmployeeId.Value).FirstOrDefault();
                // A pair equal to (null, null) is the default returned by FirstOrDefault, which
                // here means that no entry matched the id.
                if (!employeeName.Equals(new KeyValuePair<int?, string>(null, null)))
                {
                    sip.EmployeeName = employeeName.Value;
                }
                else
                {
                    sip.EmployeeName = Employees.FirstOrDefault().Value;
                }
            }
            else
            {
                sip.EmployeeName = Employees.FirstOrDefault().Value;
            }

            if (sip.StateId != null)
            {
                var stateName = SIPExtensionStates.Where(x => x.Key == sip.StateId.Value).FirstOrDefault();
                if (!stateName.Equals(new KeyValuePair<int?, string>(null, null)))
                {
                    sip.StateName = stateName.Value;
                }
                else
                {
                    sip.StateName = SIPExtensionStates.FirstOrDefault().Value;
                }
            }
            else
            {
                sip.StateName = SIPExtensionStates.FirstOrDefault().Value;
            }

            if (sip.MobileNumberId != null)
            {
                var mobileNumberName = Mobiles.Where(x => x.Key == sip.MobileNumberId.Value).FirstOrDefault();
                if (!mobileNumberName.Equals(new KeyValuePair<int?, string>(null, null)))
                {
                    sip.MobileNumberName = mobileNumberName.Value;
                }
                else
                {
                    sip.MobileNumberName = Mobiles.FirstOrDefault().Value;
                }
            }
            else
            {
                sip.MobileNumberName = Mobiles.FirstOrDefault().Value;
            }

            // AccountNumber is read with .Value, so every row reaching this point must have one.
            // New rows get -1 from SetDefaultValues.
            var accountName = Companies.Where(x => x.Id == sip.AccountNumber.Value).FirstOrDefault();
            if (accountName != null)
            {
                sip.AccountNumberName = accountName.DisplayString;
            }
            else
            {
                // Unlike the other lookups, the fallback here uses the company's name field rather
                // than DisplayString, and the ?. yields null when Companies is empty.
                sip.AccountNumberName = Companies.FirstOrDefault()?.name;
            }

            // PhoneType is a string key, so the (null, null) check below again detects that no
            // entry matched.
            var phoneType = PhoneTypes.Where(x => x.Key == sip.PhoneType).FirstOrDefault();
            if (!phoneType.Equals(new KeyValuePair<string, string>(null, null)))
            {
                sip.PhoneTypeName = phoneType.Value;
            }
            else
            {
                sip.PhoneTypeName = PhoneTypes.FirstOrDefault().Value;
            }
        }

        public override async Task<bool> SaveData()
        {
            // Refuses to save while a load or another save is running, since both set
            // ShowBusyIndicator.
            if (ShowBusyIndicator)
            {
                return false;
            }

            // Only rows whose ObjectState is not Unchanged are sent. An empty change set returns
            // false without showing anything.
            var changes = SIPExtensions.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            if (!changes.Any())
            {
                return false;
            }

            // Flags are cleared first so that only the validators below mark a row, and a row
            // fixed since the last attempt loses its mark.
            foreach (var change in changes)
            {
                change.ValidationError = false;
            }

            // All three validators run on separate lines, so every offending row is flagged even
            // when an earlier check already failed. The message then lists one line per failed
            // check.
            bool emailErrors = ValidateSIPsEmail(changes);
            bool natTrunkErrors = ValidateSIPsNatTrunk(changes);
            bool stateErrors = ValidateSIPsState(changes);

            if (emailErrors || natTrunkErrors || stateErrors)
            {
                string message = Translation.GetTranslation("There are some validation errors, please fix them before saving") + ":";
                if (emailErrors)
                {
                    message += Environment.NewLine + Environment.NewLine + Translation.GetTranslation("Invalid email address");
                }

                if (natTrunkErrors)
                {
                    message += Environment.NewLine + Environment.NewLine + Translation.GetTranslation("Nat *must* be enabled on SIP phones");
                }

                if (stateErrors)
                {
                    message += Environment.NewLine + Environment.NewLine + Translation.GetTranslation("State cannot be null or empty");
                }

                RadMessageBox.Show(message, Translation.GetTranslation("SIPExtension"), MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }

            try
            {
                this.ShowBusyIndicator = true;

                // Rows are sent one by one. If a call throws, the rows already processed stay
                // replaced, the rest keep their state, and the finally block still clears the busy
                // flag.
                foreach (var change in changes)
                {
                    SIPExtension sip = null;

                    if (change.ObjectState == ObjectState.Added)
                    {
                        sip = await sipExtensionService.CreateSIPExtension(change);
                    }
                    else if (change.ObjectState == ObjectState.Deleted)
                    {
                        await sipExtensionService.DeleteSIPExtension(change.Company, change.Id);
                    }
                    else
                    {
                        sip = await sipExtensionService.UpdateSIPExtension(change);
                    }

                    // The edited object is removed from both lists and, unless deleted, replaced
                    // by the object the service returned. Deleted rows therefore vanish from both
                    // lists.
                    SIPExtensions.Remove(change);
                    allSIPExtensions.Remove(change);

                    if (change.ObjectState != ObjectState.Deleted)
                    {
                        sip.ObjectState = ObjectState.Unchanged;
                        SIPExtensions.Add(sip);
                        allSIPExtensions.Add(sip);
                    }
                }

                // Both lists are re-sorted because returned rows were appended at the end.
                // Assigning a new collection also runs the setter, which refreshes the counters.
                allSIPExtensions = InLoadOrder(allSIPExtensions);

                var newlist = InLoadOrder(SIPExtensions);

                SIPExtensions = new ObservableCollection<SIPExtension>(newlist);

                // Returned rows come without display names; this mapping fills them and marks
                // every row Unchanged again.
                MapSIPExtensions();

                return true;
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
        }

        private bool ValidateSIPsEmail(List<SIPExtension> sips)
        {
            bool hasError = false;

            foreach (var sip in sips)
            {
                if (!string.IsNullOrEmpty(sip.EmailAddress) && !Regex.IsMatch(sip.EmailAddress, @"^([\w\.\-]+)@([\w\-]+)((\.(\w)+)+)$"))
                {
                    sip.ValidationError = true;
                    hasError = true;
                }
            }

            return hasError;
        }

        private bool ValidateSIPsNatTrunk(List<SIPExtension> sips)
        {
            bool hasError = false;

            foreach (var sip in sips)
            {
                // A row fails only when both Night and Trunk are false. New rows start with Night
                // true, so they pass unless it is switched off.
                if (sip.Night == false && sip.Trunk == false)
                {
                    sip.ValidationError = true;
                    hasError = true;
                }
            }

            return hasError;
        }

        private bool ValidateSIPsState(List<SIPExtension> sips)
        {
            bool hasError = false;

            foreach (var sip in sips)
            {
                // Only a null StateId fails; the id is not checked against SIPExtensionStates.
                if (sip.StateId == null)
                {
                    sip.ValidationError = true;
                    hasError = true;
                }
            }

            return hasError;
        }

        /// <summary>
        /// The dialog edits the row in place, so a full property copy and the ObjectState are saved
        /// first to allow undoing the edit.
        /// </summary>
        public void RowDoubleClick(SIPExtension value)
        {
            var oldCopy = new SIPExtension();

            var objectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, oldCopy);

            var response = sipExtensionDialog.ShowSIPExtensionDetailDialog(value, SIPExtensionStates, Companies, Employees, Mobiles, PhoneTypes, TelerikTheme, Translation.GetTranslation("Edit SIPExtension") ?? "");

            // On OK the names of SelectedSIPExtension are remapped. Any other result, or no
            // response, copies the snapshot back and restores the saved ObjectState explicitly as
            // well.
            if (response != null && response.Response == DialogResult.OK)
            {
                MapSIPExtension(SelectedSIPExtension);
            }
            else
            {
                ObjectManipulator.CopyProperties(oldCopy, value);
                value.ObjectState = objectState;
            }
        }

        public override void HandleNewEvent()
        {
            var sip = new SIPExtension();

            SetDefaultValues(sip);
            // Marked Added so that SaveData sends it through CreateSIPExtension.
            sip.ObjectState = ObjectState.Added;

            var response = sipExtensionDialog.ShowSIPExtensionDetailDialog(sip, SIPExtensionStates, Companies, Employees, Mobiles, PhoneTypes, TelerikTheme, Translation.GetTranslation("New SIPExtension") ?? "");

            // Only Cancel or a missing response discards the row; any other result adds it.
            if (response == null || response.Response == DialogResult.Cancel)
            {
                return;
            }

            MapSIPExtension(sip);
            // Added to both lists so that it survives a later filter reset. It is appended at the
            // end until the next save re-sorts.
            SIPExtensions.Add(sip);
            allSIPExtensions.Add(sip);
        }

        private void SetDefaultValues(SIPExtension value)
        {
            // The next number is the highest existing extension plus one, but never below
            // ExtensionStartNo. For example, a highest of 105 with a start of 200 gives "200". A
            // highest of 250 gives "251". An empty list with no start number gives "0". An empty or
            // non-numeric extension counts as the lowest value.
            value.Extension = Math.Max((SIPExtensions.Count > 0 ? SIPExtensions.Max(x => decimal.TryParse(x.Extension, out var number) ? number : decimal.MinValue) + 1 : 0), (!ProgramDefinition.ExtensionStartNo.HasValue ? 0 : ProgramDefinition.ExtensionStartNo.Value)).ToString();
            // A 32-character random password from GetUniqueString.
            value.Password = GetUniqueString(32);
            value.NamedCallGroup = "grp1";
            value.NamedPickupGroup = "grp1";
            value.Night = true;
            value.Line = 1;
            value.CallLimit = 3;
            value.UseProxy = true;
            value.Company = CompanyId;
            value.AccountNumber = -1;
            value.RingDual = false;
            value.VoiceMail = false;
            value.NoShow = false;
            value.Trunk = false;
            value.HiddenNumber = false;
            value.UseTCP = false;
            value.OverwriteTrunkPAIWithCALLERID = false;
            value.EnableVPN = false;
            value.SRTP = false;
            value.DectHandsetId = string.Empty;
        }

        /// <summary>
        /// Draws four random bytes per character, reads them as a UInt32 and takes the remainder by
        /// the alphabet length of 16 to pick a character. For example, a value of 37 gives 37 % 16
        /// = 5, which selects 'f'. Because 2^32 is a multiple of 16, each character is equally
        /// likely.
        /// </summary>
        private string GetUniqueString(int size)
        {
            char[] chars = "abcdef1234567890".ToCharArray();
            byte[] data = new byte[4 * size];
            using (RandomNumberGenerator crypto = RandomNumberGenerator.Create())
            {
                crypto.GetBytes(data);
            }

            StringBuilder result = new StringBuilder(size);
            for (int i = 0; i < size; ++i)
            {
                var rnd = BitConverter.ToUInt32(data, i * 4);
                var idx = rnd % chars.Length;

                result.Append(chars[idx]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Refreshes the selected row's display names whenever the grid selection changes, so the
        /// names follow lookup ids edited in the grid.
        /// </summary>
        public void SIPExtensionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedSIPExtension != null)
            {
                this.MapSIPExtension(SelectedSIPExtension);
            }
        }

        /// <summary>
        /// Combines filters as a union. Every key and value adds its matching rows from
        /// allSIPExtensions, so rows matching any filter are shown. Keys other than the four
        /// handled here add nothing.
        /// </summary>
        public override void FilterData()
        {
            List<SIPExtension> filtered = new List<SIPExtension>();
            if (!Filters.Any())
            {
                SIPExtensions = new ObservableCollection<SIPExtension>(allSIPExtensions);
            }
            else
            {
                foreach (var filter in Filters)
                {
                    filter.Value.ForEach(value =>
                    {
                        if (filter.Key == "EmployeeID")
                        {
                            // An empty filter value selects rows with no id at all. Any other
                            // value must parse as an int, or int.Parse throws.
                            if (string.IsNullOrEmpty(value))
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => !x.EmployeeId.HasValue).ToList());
                            }
                            else
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => x.EmployeeId == int.Parse(value)).ToList());
                            }
                        }

                        if (filter.Key == "StateID")
                        {
                            if (string.IsNullOrEmpty(value))
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => !x.StateId.HasValue).ToList());
                            }
                            else
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => x.StateId == int.Parse(value)).ToList());
                            }
                        }

                        if (filter.Key == "MobilenumbersID")
                        {
                            if (string.IsNullOrEmpty(value))
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => !x.MobileNumberId.HasValue).ToList());
                            }
                            else
                            {
                                filtered.AddRange(allSIPExtensions.Where(x => x.MobileNumberId == int.Parse(value)).ToList());
                            }
                        }

                        if (filter.Key == "PhoneType")
                        {
                            // Filter values for phone type arrive wrapped in single quotes, so a
                            // value of 'X' matches rows whose PhoneType is X.
                            filtered.AddRange(allSIPExtensions.Where(x => "'" + x.PhoneType + "'" == value).ToList());
                        }
                    });
                }

                // Distinct removes rows added by more than one filter, using the row type's
                // equality. Assigning a new collection runs the setter, which recomputes both
                // counters.
                SIPExtensions = new ObservableCollection<SIPExtension>(filtered.Distinct());
            }
        }

        public void ShowViewHistoryDialog()
        {
            this.sipExtensionDialog.ShowSIPExtensionViewHistoryDialog(SelectedSIPExtension, TelerikTheme);
        }

        public void ShowExtensionsGroupUpdateDialog()
        {
            // Passes the current multi-selection, the state and company lookups, and the company
            // and operator ids to the group-update dialog.
            var response = this.sipExtensionDialog.ShowSIPExtensionGroupUpdateDialog(SelectedSIPExtensions, this.SIPExtensionStates, this.Companies, this.CompanyId, this.WloperatorId, this.TelerikTheme);

            if (response?.Response == DialogResult.OK)
            {
                foreach (var sip in response.Data)
                {
                    var original = this.SIPExtensions.FirstOrDefault(x => x.Id == sip.Id);

                    if (original != null)
                    {
                        original = sip;
                    }
                }
            }
        }

        public override void SetRowCountText()
        {
            // With several rows selected the text reads, for example, "3/40"; with zero or one
            // selected it shows just the total, "40".
            if (SelectedSIPExtensions.Count > 1)
            {
                RowCountText = SelectedSIPExtensions.Count.ToString() + "/" + SIPExtensions.Count.ToString();
            }
            else
            {
                RowCountText = SIPExtensions.Count.ToString();
            }
        }

        public void SetActiveCountText()
        {
            // A row counts as active while Closed is null or not yet past the current moment. This
            // compares against the current time, whereas InLoadOrder compares against the start of
            // today.
            ActiveCountText = SIPExtensions.Count(x => x.Closed == null || x.Closed >= DateTime.Now).ToString();
        }

        public bool DoesUserHaveEditInvoiceDateFunction()
        {
            // Same access check as the delete permission but for a different function id; returns
            // false when no token manager is present.
            return tokenManager?.ValidateEmployeeAccessToFunction(73) ?? false;
        }
    }
}
