/*
 * Edits one run program in a Caliburn.Micro screen. Assigning RunProgram copies the model's values
 * into bindable properties. The user edits those properties and ticks entries in location and
 * employee lists, which CompanyChangedEvent reloads for the chosen company. A SaveEvent writes the
 * edited values back into RunProgram.DTO, validates them, and marks the DTO's location and
 * employee link rows as added, revived or tombstoned. It then saves through repository and
 * publishes SaveDoneEvent. IDataErrorInfo validation applies only to web-request programs, and
 * HasError reuses that same indexer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Communicator.Services.DTO;
using CommunicatorAPIService;
using DependencyInjection;
using Events;
using RunPrograms.Converters;
using RunPrograms.Model;
using Communicator.Services.DTO.RunProgramDTOs;
using BackendService.Contracts.Enums.RunProgramSettings;
using RunPrograms.ViewValidationRules;
using BackendService.Contracts.Helpers;

namespace RunPrograms.ViewModels
{
    /// <summary>
    /// Subscribes itself to the event aggregator in the constructor, so SaveEvent and
    /// CompanyChangedEvent reach the two Handle methods without any further wiring.
    /// </summary>
    public class RunProgramDetailsViewModel : Screen, IHandle<SaveEvent>, IHandle<CompanyChangedEvent>, IDataErrorInfo
    {  
        public TranslateStringConverter Translator { get; }
        /// <summary>
        /// Public field that the shown constructor never assigns. SaveChanges skips the save call
        /// when it is null, but it still clears HasUnSavedChanges and publishes SaveDoneEvent.
        /// </summary>
        public CommunicatorAPIService.ICommunicatorRepository repository;
        public CultureInfo cultureInfo;
        /// <summary>
        /// SaveChanges and Remove set this to false after saving; while it is true, TryClose asks
        /// before closing.
        /// </summary>
        public bool HasUnSavedChanges = false;
        /// <summary>
        /// Backing list for SelectedCompanyLocationIds; it is only ever queried with Any, so
        /// repeated IDs do not change a lookup result.
        /// </summary>
        List<int> selectedCompanyLocations = new List<int>();
        List<CompanyLocation> companyLocations = new List<CompanyLocation>();
        int Company = 0;
        private readonly IEventAggregator eventHandler;
        private ObservableCollection<SelectableLocation<CompanyLocationPresenter>> locations;
        private ObservableCollection<SelectableEmployee<EmployeePresenter>> employees;
        private bool _haveEditDeleteAccess;
            
        /// <summary>
        /// Reads RunProgram.DTO directly, so RunProgram must be set before this is evaluated.
        /// </summary>
        public bool IsDeletable => RunProgram.DTO.ID != 0;
        public bool HaveEditDeleteAccess
        {
            get => _haveEditDeleteAccess;
            set
            {
                _haveEditDeleteAccess = value;
                NotifyOfPropertyChange(() => HaveEditDeleteAccess);
            }
        }

        private RunProgramModel _runProgram;
        /// <summary>
        /// The setter runs EditRunProgram before raising its own notification, so every edited
        /// field is refreshed before bindings on RunProgram react.
        /// </summary>
        public RunProgramModel RunProgram
        {
            get => _runProgram;
            set
            {
                _runProgram = value;
                EditRunProgram();
                NotifyOfPropertyChange(() => RunProgram);
            }
        }

        /// <summary>
        /// Each target setter notifies only when its value actually changes, so reloading an
        /// identical program raises no field notifications.
        /// </summary>
        private void EditRunProgram()
        {
            IsAutomatic = _runProgram.IsAutomatic;
            Name = _runProgram.Name;
            PhoneEventDirectionType = _runProgram.PhoneEventDirectionType;
            PhoneEventOriginType = _runProgram.PhoneEventOriginType;
            PhoneStatusType = _runProgram.PhoneStatusType;
            UrlAction= _runProgram.UrlAction;
            // A model with no method shows Get. SaveChanges later writes Get back through ToNInt,
            // so after the next save the DTO holds Get's value instead of null.
            WebRequestMethodType = (WebRequestMethodType)(_runProgram.WebRequestMethodType == null ? WebRequestMethodType.Get: _runProgram.WebRequestMethodType);
            Uri = _runProgram.Uri;
            WebRequestHeader = _runProgram.WebRequestHeader;
            WebRequestBody= _runProgram.WebRequestBody;
            Parameter = _runProgram.Parameter;
            Choice = _runProgram.ProgramType;
            ScopeType = _runProgram.ScopeType;
        }

        public List<int> SelectedCompanyLocationIds
        {
            // Appends the IDs of all current DTO location rows, tombstoned ones included, to the
            // shared list on each read, then returns that list. Returns the list unchanged when
            // RunProgram is null.
            get
            {
                _runProgram?.DTO.Locations.ForEach(l =>
                {
                    selectedCompanyLocations.Add(l.LocationID) ;
                });
                return selectedCompanyLocations;
            }
            set
            {
                this.selectedCompanyLocations = value;
            }
        }

        public ObservableCollection<SelectableLocation<CompanyLocationPresenter>> Locations
        {
            get => locations;
            set
            {
                locations = value;
                NotifyOfPropertyChange(() => Locations);
            }
        }

        /// <summary>
        /// Default collection view over the employees collection built in the constructor; the
        /// list's filter and refresh go through this view.
        /// </summary>
        private ICollectionView _filteredEmployees;
        public ICollectionView FilteredEmployees 
        { 
            get 
            { 
                return _filteredEmployees; 
            }
            set
            {
                _filteredEmployees = value;  
            }
        }

        private string employeeFilterStr;
        public string EmployeeFilterStr
        {
            get => employeeFilterStr;
            // The text is stored before Refresh so that the filter predicate reads the new value;
            // Refresh needs FilteredEmployees, which the constructor assigns.
            set
            {
                employeeFilterStr = value;
                FilteredEmployees.Refresh();
                NotifyOfPropertyChange(() => EmployeeFilterStr);
            }
        }

        public ObservableCollection<SelectableEmployee<EmployeePresenter>> Employees
        {
            get => employees;
            set
            {
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }
        /// <summary>
        /// Creates both selectable collections once. Later loads clear and refill these same
        /// instances, so the collection view taken over Employees stays attached.
        /// </summary>
        public RunProgramDetailsViewModel(IEventAggregator eventAggregator, TranslateStringConverter translator)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            
            Translator = translator;

            locations = new ObservableCollection<SelectableLocation<CompanyLocationPresenter>>();
            employees = new ObservableCollection<SelectableEmployee<EmployeePresenter>>();

            _filteredEmployees = CollectionViewSource.GetDefaultView(Employees);
            // Case-insensitive substring match on the employee name. For example, "ann" keeps
            // "Joanna"; a null or empty filter keeps every employee.
            _filteredEmployees.Filter = e =>
            {
                if (string.IsNullOrEmpty(EmployeeFilterStr))
                {
                    return (true);
                }
                var emp = ((SelectableEmployee<EmployeePresenter>)e);
                return (emp.EmployeeName.IndexOf(EmployeeFilterStr, StringComparison.OrdinalIgnoreCase) >= 0);
            };
        }

        /// <summary>
        /// Derived from ScopeType on each read; true only for the Private scope.
        /// </summary>
        public bool IsSelectedPrivate => (ScopeType == ScopeType.Private);

        private ScopeType _scopeType;
        public ScopeType ScopeType 
        { 
            get => _scopeType;
            set
            {
                if (_scopeType != value)
                {
                    _scopeType = value;
                    NotifyOfPropertyChange(() => ScopeType);
                }
            }   
        }

        /// <summary>
        /// Each of these three lists is rebuilt on every read and holds every member of its enum,
        /// for use as choices.
        /// </summary>
        public IList<PhoneEventOriginType> EventCollection => Enum.GetValues(typeof(PhoneEventOriginType)).Cast<PhoneEventOriginType>().ToList();
        public IList<PhoneStatusType> ActionCollection => Enum.GetValues(typeof(PhoneStatusType)).Cast<PhoneStatusType>().ToList();
        public IList<PhoneEventDirectionType> InOutCollection => Enum.GetValues(typeof(PhoneEventDirectionType)).Cast<PhoneEventDirectionType>().ToList();

        private ProgramType _choice;
        public ProgramType Choice 
        {
            get => _choice;
            set
            {
                if (_choice != value)
                {
                    _choice = value;
                    NotifyOfPropertyChange(() => Choice);
                }
            } 
        }

        public bool IsNewRunProgram { get; set; }

        private bool _isAutomatic;
        public bool IsAutomatic
        {
            get => _isAutomatic;
            set
            {
                if (_isAutomatic != value)
                {
                    _isAutomatic = value;
                    NotifyOfPropertyChange(() => IsAutomatic);
                }
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        private PhoneEventDirectionType _phoneEventDirectionType;
        public PhoneEventDirectionType PhoneEventDirectionType 
        {
            get => _phoneEventDirectionType;
            set
            {
                if (_phoneEventDirectionType != value)
                {
                    _phoneEventDirectionType = value;
                    NotifyOfPropertyChange(() => PhoneEventDirectionType);
                }
            }
        }

        private PhoneEventOriginType _phoneEventOriginType;
        public PhoneEventOriginType PhoneEventOriginType
        {
            get => _phoneEventOriginType;
            set
            {
                if (_phoneEventOriginType != value)
                {
                    _phoneEventOriginType = value;
                    NotifyOfPropertyChange(() => PhoneEventOriginType);
                }
            }
        }

        private PhoneStatusType? _phoneStatusType;
        /// <summary>
        /// Nullable, so "no status" survives a save: SaveChanges converts it with ToNInt rather
        /// than ToInt.
        /// </summary>
        public PhoneStatusType? PhoneStatusType
        {
            get => _phoneStatusType;
            set
            {
                if (_phoneStatusType != value)
                {
                    _phoneStatusType = value;
                    NotifyOfPropertyChange(() => PhoneStatusType);
                }
            }
        }

        private UrlExecutionType? _urlAction;
        /// <summary>
        /// Also nullable and saved through ToNInt, keeping an unset action as null in the DTO.
        /// </summary>
        public UrlExecutionType? UrlAction 
        { 
            get => _urlAction;
            set
            {
                if (_urlAction != value)
                {
                    _urlAction = value;
                    NotifyOfPropertyChange(() => UrlAction);
                }
            }
        
        }

        private WebRequestMethodType _webRequestMethodType;
        public WebRequestMethodType WebRequestMethodType 
        {
            get => _webRequestMethodType;
            set
            {
                if (_webRequestMethodType != value)
                {
                    _webRequestMethodType = value;
                    NotifyOfPropertyChange(() => WebRequestMethodType);
                }
            }
        }

        private string _uri;
        public string Uri
        {
            get => _uri;
            set
            {
                if (_uri != value)
                {
                    _uri = value;
                    NotifyOfPropertyChange(() => Uri);
                }
            }
        }

        private string _webRequestHeader;
        public string WebRequestHeader 
        {
            get => _webRequestHeader;
            set
            {
                if (_webRequestHeader != value)
                {
                    _webRequestHeader = value;
                    NotifyOfPropertyChange(() => WebRequestHeader);
                }
            }
        }

        private string _webRequestBody;
        public string WebRequestBody 
        {
            get => _webRequestBody ;
            set
            {
                if (_webRequestBody!= value)
                {
                    _webRequestBody= value;
                    NotifyOfPropertyChange(() => WebRequestBody);
                }
            }
        }

        private string _parameter;
        public string Parameter
        {
            get => _parameter;
            set
            {
                if (_parameter != value)
                {
                    _parameter = value;
                    NotifyOfPropertyChange(() => Parameter);
                }
            }
        }

        private int? _order;
        /// <summary>
        /// Not copied from the model by EditRunProgram and not written to the DTO by SaveChanges.
        /// </summary>
        public int? Order
        {
            get => _order;
            set
            {
                if (_order != value)
                {
                    _order = value;
                    NotifyOfPropertyChange(() => Order);
                }
            }
        }

        /// <summary>
        /// Fixed placeholder tokens exposed for binding. Note that DateAndTime yields the token
        /// "&lt;%DateTime%&gt;", not one named after the property.
        /// </summary>
        public string CallerName => "<%CallerName%>";
        public string CallerNumber => "<%CallerNumber%>";
        public string OwnName => "<%OwnName%>";
        public string OwnNumber => "<%OwnNumber%>";
        public string OwnEmail => "<%OwnEmail%>";
        public string Date => "<%Date%>";
        public string Time => "<%Time%>";
        public string DateAndTime => "<%DateTime%>";

        /// <summary>
        /// Assigned from outside; AddPrefixText hands it one of the token strings above, and does
        /// nothing while it is null.
        /// </summary>
        public Action<string> AddPrefixAction { get; set; }

        /// <summary>
        /// Soft delete: after a Yes answer it stamps the current time as Tombstone on the program
        /// and on each of its location rows, then saves the DTO. Employee rows are not stamped
        /// here.
        /// </summary>
        public async Task Remove()
        {
            if (RunProgram != null)
            {
                var result = MessageBox.Show("Do you want to delete this Run Program ?\n'" + RunProgram.Name + "'", "Delete Run Program", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    RunProgram.DTO.Tombstone = DateTime.Now;
                    RunProgram.DTO.Locations.ForEach(x => { x.Tombstone = DateTime.Now; });
                    await repository?.SaveDTO(RunProgram.DTO);
                    await eventHandler?.PublishOnUIThreadAsync(new SaveDoneEvent());
                    HasUnSavedChanges = false;
                }
            }
        }

        private async Task<List<CompanyLocation>> GetLocations(int company)
        {
            return await repository?.GetCompanyLocations(company);
        }

        private async Task<List<Employee>> GetEmployees(int company)
        {
            return await repository?.GetEmployeesAsync(company);
        }

        /// <summary>
        /// Yes starts SaveChanges without awaiting it and does not call base.TryClose, so the
        /// screen stays open after saving. No closes without saving. With no pending changes it
        /// closes directly.
        /// </summary>
        public override void TryClose(bool? dialogResult = null)
        {
            if (HasUnSavedChanges)
            {
                MessageBoxResult result = MessageBox.Show("There are unsaved changes - Do you want to save?", "Save Changes", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    SaveChanges();
                }
                if (result == MessageBoxResult.No)
                {
                    base.TryClose(dialogResult);
                }

            }
            else
            {
                base.TryClose(dialogResult);
            }
        }

        public void AddPrefixText(string value)
        {
            AddPrefixAction?.Invoke(value);
        }

        /// <summary>
        /// Routes an aggregator SaveEvent into the same save path that the close prompt uses.
        /// </summary>
        public void Handle(SaveEvent runProgramEvent) => SaveChanges();

        /// <summary>
        /// async void, so callers cannot await it or observe its exceptions.
        /// </summary>
        private async void SaveChanges()
        {
            // All edited values are copied into the DTO before any check runs. If a later check
            // returns early, the DTO keeps these values and HasUnSavedChanges is left unchanged.
            RunProgram.DTO.IsAutomatic = IsAutomatic;
            RunProgram.DTO.Name = Name;
            RunProgram.DTO.PhoneEventDirectionType = Enum<PhoneEventDirectionType>.ToInt(PhoneEventDirectionType);
            RunProgram.DTO.PhoneEventOriginType = Enum<PhoneEventOriginType>.ToInt(PhoneEventOriginType);
            RunProgram.DTO.ProgramType = Enum<ProgramType>.ToInt(Choice);
            RunProgram.DTO.PhoneStatusType = Enum<BackendService.Contracts.Enums.RunProgramSettings.PhoneStatusType>.ToNInt(PhoneStatusType);
            RunProgram.DTO.UrlExecutionType = Enum<UrlExecutionType>.ToNInt(UrlAction);

            RunProgram.DTO.Uri = Uri;
            RunProgram.DTO.WebRequestHeader = WebRequestHeader;
            RunProgram.DTO.WebRequestBody = WebRequestBody;
            RunProgram.DTO.Parameter = Parameter;

            RunProgram.DTO.ScopeType = Enum<ScopeType>.ToInt(ScopeType);
            RunProgram.DTO.WebRequestMethodType = Enum<WebRequestMethodType>.ToNInt((WebRequestMethodType?)WebRequestMethodType);

            // IDs of the ticked locations; CheckLocationList may empty this list before the merge
            // below runs.
            var selectedLocations = Locations.Where(l => l.IsSelected).Select(c => c.ID).ToList();
            // The SelectedLocations scope needs at least one ticked location, otherwise the save
            // stops with a warning.
            if(ScopeType == ScopeType.SelectedLocations && !selectedLocations.Any())
            {
                MessageBox.Show("Please select at least one location", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // HasError is consulted only for web-request programs, matching the indexer, which
            // validates nothing for other types.
            if(Choice==ProgramType.WebRequest)
            {
                if(HasError)
                {
                    MessageBox.Show("Validation Failure.", "One or more data fields are not valid.");
                    return;
                }
            }

            // Uses the RunProgram model's Choice and Uri. With a blank Uri, RunProgram and
            // LaunchUrl stop with a message, while RunNTQ and any other type pass through.
            if (RunProgram.Choice != ProgramType.RunNTQ && string.IsNullOrWhiteSpace(RunProgram.Uri))
            {
                if(RunProgram.Choice == ProgramType.RunProgram)
                {
                    MessageBox.Show("Missing URL", "An URL is missing");
                    return;
                }
                else if(RunProgram.Choice==ProgramType.LaunchUrl)
                {
                    MessageBox.Show("Missing path", "A path is missing");
                    return;
                }
            }

            // Returns false only when the user cancels discarding ticked locations; the save then
            // stops with nothing written to the repository.
            if (!CheckLocationList(selectedLocations)) return;

            // Merge step: a ticked ID without a row gets a new link row carrying the DTO's ID, and
            // an existing row is revived by clearing its Tombstone.
            selectedLocations.ForEach(x =>
            {
                if (!RunProgram.DTO.Locations.Any(l => l.LocationID == x))
                    RunProgram.DTO.Locations.Add(new RunProgramLocationDTO { LocationID = x, RunProgramID = RunProgram.DTO.ID });
                else
                    RunProgram.DTO.Locations.Where(l => l.LocationID == x).ToList().ForEach(l => l.Tombstone = null);
            });
            // Rows whose location is no longer ticked get tombstoned. For example, rows {1,2} with
            // ticks {2,3} leave 1 tombstoned, 2 revived and 3 added.
            var willbeRemoved = RunProgram.DTO.Locations.Where(l => !selectedLocations.Any(a => a == l.LocationID)).ToList();
            willbeRemoved.ForEach(x => x.Tombstone = DateTime.Now);

            // Employee links run through the same checks and merge; a cancel there stops the save
            // after the location rows have already been updated.
            if (!UpdateEmployees()) return;

            if (repository != null) await repository.SaveDTO(RunProgram.DTO);
            HasUnSavedChanges = false;

            // Published after the save call, or without one when repository is null, so listeners
            // are told the save completed either way.
            await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent());
        }

        /// <summary>
        /// Returns false to abort the save. For the SelectedEmployees scope it requires a tick. For
        /// any other scope, existing ticks must be confirmed for removal, and confirming unticks
        /// them in the list.
        /// </summary>
        private bool UpdateEmployees()
        {
            var selectedEmployees = Employees.Where(emp => emp.IsSelected).Select(s => s.ID).ToList();
            if (ScopeType == ScopeType.SelectedEmployees && !selectedEmployees.Any())
            {
                MessageBox.Show("Please select at least one employee", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            else if (ScopeType != ScopeType.SelectedEmployees && selectedEmployees.Any())
            {
                var mbResult = MessageBox.Show("Selected employees will be removed, Do you want to continue?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                if (mbResult != MessageBoxResult.OK)
                {
                    return false;
                }

                // Clearing the ID list means the final step below tombstones every employee row of
                // the DTO.
                selectedEmployees.Clear();
                employees.Where(emp => emp.IsSelected).ToList().ForEach(a => a.IsSelected = false);
            }

            // Same merge rule as locations: add a row for an unknown ID, clear the Tombstone for a
            // known one.
            selectedEmployees.ForEach(x =>
            {
                if (!RunProgram.DTO.Employees.Any(emp => emp.EmployeeID == x))
                {   
                    RunProgram.DTO.Employees.Add(new RunProgramEmployeeDTO() { EmployeeID = x, RunProgramID = RunProgram.DTO.ID });
                }
                else
                {
                    RunProgram.DTO.Employees.Where(emp => emp.EmployeeID == x).ToList().ForEach(emp => emp.Tombstone = null);
                }
            });

            // Any row not in the selection is stamped with the current time, including rows that
            // were already tombstoned.
            RunProgram.DTO.Employees.Where(emp => !selectedEmployees.Any(a => a == emp.EmployeeID)).ToList().ForEach(del => del.Tombstone = DateTime.Now);
            return true;
        }
        /// <summary>
        /// Only the Private and Company scopes discard ticked locations. OK unticks them and
        /// tombstones every DTO location row; Cancel returns false. Other scopes pass without a
        /// prompt.
        /// </summary>
        private bool CheckLocationList(List<int> selectedLocations)
        {
            if ((ScopeType == ScopeType.Private || ScopeType == ScopeType.Company) && selectedLocations.Any())
            {
                MessageBoxResult mbResult = MessageBox.Show("Selected locations will be removed, Do you want to continue?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                if (mbResult == MessageBoxResult.OK)
                {
                    selectedLocations.Clear();
                    Locations.Where(l => l.IsSelected).ToList().ForEach(a => a.IsSelected = false);
                    // With the list cleared, the merge in SaveChanges adds nothing, and its
                    // removal pass stamps these rows a second time.
                    RunProgram.DTO.Locations.ForEach(x => { x.Tombstone = DateTime.Now; });
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs when the company changes. It refills Locations and then Employees with the new
        /// company's, ticks set from the current RunProgram. RunProgram must therefore be set before this
        /// event, because LoadEmployees reads RunProgram.DTO without a null check.
        /// </summary>
        public async void Handle(CompanyChangedEvent runProgram)
        {
            // Company is stored here before the location lookup is awaited.
            Company = runProgram.CompanyId;
            companyLocations = await GetLocations(runProgram.CompanyId);

            // Locations are sorted by name and refilled into the same collection instance. A
            // location is ticked when its ID appears among the DTO's location rows.
            var orderedLocations = companyLocations.OrderBy(l => l.Name).ToList();
            locations.Clear();
            orderedLocations.ForEach(l =>
            {
                var selectedLocations = new SelectableLocation<CompanyLocationPresenter>(new CompanyLocationPresenter(l));
                if (SelectedCompanyLocationIds.Any(s => s == l.ID))
                    selectedLocations.IsSelected = true;
                locations.Add(selectedLocations);
            });
            NotifyOfPropertyChange(() => Locations);

            // LoadEmployees is async void and not awaited, so this handler returns before the
            // employee list is refilled.
            LoadEmployees(runProgram.CompanyId);
        }

        /// <summary>
        /// Refills employees sorted by name, ticking those that have a row in
        /// RunProgram.DTO.Employees, tombstoned rows included. The filtered view over this
        /// collection picks up the new items.
        /// </summary>
        private async void LoadEmployees(int companyId)
        {
            var allEmployees = await GetEmployees(companyId);
            employees.Clear();
            allEmployees.OrderBy(o => o.Name).ToList().ForEach(alle =>
            {
                var selectable = new SelectableEmployee<EmployeePresenter>(new EmployeePresenter(alle));
                if (RunProgram.DTO.Employees.Any(emp => emp.EmployeeID == alle.ID))
                {
                    selectable.IsSelected = true;
                }
                employees.Add(selectable);
            });
            NotifyOfPropertyChange(() => Employees);
        }

        /// <summary>
        /// Getter-only and never assigned, so it always returns null.
        /// </summary>
        public string Error { get; }


        /// <summary>
        /// True when IsValid finds any error text; SaveChanges checks it only for web requests.
        /// </summary>
        public bool HasError => !IsValid();

        /// <summary>
        /// Returns an empty string unless the program is a web request. Only "Uri" and
        /// "WebRequestBody" have validators; each is a WPF ValidationRule called directly with the
        /// current UI culture. A failed rule with null ErrorContent yields null, which callers
        /// treat as no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string validationResult = string.Empty;

                if (Choice == ProgramType.WebRequest)
                {
                    ValidationRule validator = null;
                    CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
                    ValidationResult result = null;                   
                    if (columnName.Equals("Uri"))
                    {
                        validator = new NewRunProgram_WebRequest_UrlValidator();
                        result = validator.Validate(Uri, cultureInfo);
                        if(!result.IsValid)
                        {
                            validationResult = result.ErrorContent?.ToString();
                        }
                    }
                    else if (columnName.Equals("WebRequestBody"))
                    {
                        validator = new NewRunProgram_WebRequest_BodyValidator();
                        result = validator.Validate(WebRequestBody, cultureInfo);
                        if (!result.IsValid)
                        {
                            validationResult = result.ErrorContent?.ToString();
                        }
                    }
                }
                return validationResult;
            }
        }

        /// <summary>
        /// Asks the indexer for each property in turn and stops at the first error text. The
        /// indexer has no branch for WebRequestHeader, so that check always passes.
        /// </summary>
        private bool IsValid()
        {
            string error = this[nameof(Uri)];
            if (!string.IsNullOrEmpty(error))
            {
                return false;
            }

            error = this[nameof(WebRequestHeader)];
            if (!string.IsNullOrEmpty(error))
            {
                return false;
            }

            error = this[nameof(WebRequestBody)];
            if (!string.IsNullOrEmpty(error))
            {
                return false;
            }

            return true;
        }
    }
}
