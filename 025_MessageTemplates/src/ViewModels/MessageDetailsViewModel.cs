/*
 * Edits one message template. The scope flags, name, subject and text pass straight through to the
 * MessageTemplateModel in Message, while company locations and employees are shown as checkable
 * lists that are filled when a CompanyChangedEvent arrives. A SaveEvent, or a Yes on the close
 * prompt, runs SaveChanges. SaveChanges validates the fields, asks before dropping selections the
 * chosen scope does not use, copies the checked locations and employees into Message and saves its
 * DTO through repository. Message must be set before the scope and text properties are read,
 * because they dereference it without a null check.
 */
namespace MessageTemplates.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Data;

    using Caliburn.Micro;

    using CommunicatorAPIService;

    using Communicator.Services.DTO;

    using Events;

    using global::MessageTemplates.Model;

    public class MessageDetailsViewModel : Screen, IHandle<SaveEvent>, IHandle<CompanyChangedEvent>
    {
        /// <summary>
        /// Not assigned in this class; loading, saving and removal all go through it, so it must be
        /// set before those are used.
        /// </summary>
        public ICommunicatorRepository repository;

        public System.Globalization.CultureInfo cultureInfo;

        private readonly IEventAggregator eventHandler;

        private ObservableCollection<SelectableLocation<CompanyLocationPresenter>> locations;

        private ObservableCollection<SelectableEmployee<EmployeePresenter>> employees;

        private bool _haveEditDeleteAccess;

        private MessageTemplateModel _message;

        /// <summary>
        /// Default view over the Employees collection held at construction; LoadEmployees clears
        /// and refills that same instance, so the view and its filter keep tracking it.
        /// </summary>
        private ICollectionView _filteredEmployees;
        private string employeeFilterStr;

        /// <summary>
        /// Cleared only here, after a save or a delete; TryClose reads it to decide whether to ask
        /// before closing.
        /// </summary>
        public bool HasUnSavedChanges = false;

        /// <summary>
        /// One-shot close callback set by TryClose; SaveChanges takes it and clears it on entry, so
        /// a later save started by SaveEvent does not close the screen.
        /// </summary>
        private System.Action closeAfterSave;
        public MessageDetailsViewModel(IEventAggregator eventAggregator)
        {
            eventHandler = eventAggregator;
            // Subscribing here is what routes SaveEvent and CompanyChangedEvent to the Handle
            // methods of this instance.
            eventHandler.Subscribe(this);
            locations = new ObservableCollection<SelectableLocation<CompanyLocationPresenter>>();
            employees = new ObservableCollection<SelectableEmployee<EmployeePresenter>>();

            _filteredEmployees = CollectionViewSource.GetDefaultView(Employees);

            // An empty or null filter shows every employee; otherwise the filter keeps a row when
            // the text occurs anywhere in EmployeeName, ignoring case, so "ann" keeps "Joanna".
            _filteredEmployees.Filter = (e) =>
            {
                if (string.IsNullOrEmpty(EmployeeFilterStr))
                {
                    return true;
                }

                var item = (SelectableEmployee<EmployeePresenter>)e;
                return item.EmployeeName.IndexOf(EmployeeFilterStr, StringComparison.OrdinalIgnoreCase) >= 0;
            };
        }

        public bool IsDeletable => Message.ID != 0;

        public bool HaveEditDeleteAccess
        {
            get { return _haveEditDeleteAccess; }
            set
            {
                _haveEditDeleteAccess = value;
                NotifyOfPropertyChange(() => HaveEditDeleteAccess);
            }
        }
        public MessageTemplateModel Message
        {
            get { return this._message; }
            set
            {
                this._message = value;
                NotifyOfPropertyChange(() => this.Message);
            }
        }

        /// <summary>
        /// Location IDs used to pre-check rows when a company's locations are loaded.
        /// </summary>
        private List<int> selectedCompanyLocations = new List<int>();


        private List<CompanyLocation> companyLocations = new List<CompanyLocation>();

        private int Company = 0;

        public List<int> SelectedCompanyLocationIds
        {
            get
            {
                // Each read appends the current message's location IDs to the stored list, so
                // repeated reads can hold the same ID more than once; the only reader here tests
                // membership with Any, which duplicates do not change.
                _message?.Locations.ForEach(l => { selectedCompanyLocations.Add(l.LocationID); });

                return selectedCompanyLocations;
            }
            set
            {
                selectedCompanyLocations = value;
            }
        }




        /// <summary>
        /// IsGlobal, IsLocation and IsPrivate write straight to the model and also raise
        /// IsNotEmployee, so bindings to it re-read after any scope change.
        /// </summary>
        public bool IsGlobal
        {
            get { return _message.IsGlobal; }
            set
            {
                _message.IsGlobal = value;
                NotifyOfPropertyChange(() => IsGlobal);
                NotifyOfPropertyChange(() => IsNotEmployee);
            }
        }
        public bool IsLocation
        {
            get { return _message.IsLocation; }
            set
            {
                _message.IsLocation = value;
                NotifyOfPropertyChange(() => IsLocation);
                NotifyOfPropertyChange(() => IsNotEmployee);
            }
        }
        public bool IsPrivate
        {
            get { return _message.IsPrivate; }
            set
            {
                _message.IsPrivate = value;
                NotifyOfPropertyChange(() => IsPrivate);
                NotifyOfPropertyChange(() => IsNotEmployee);
            }
        }

        public bool IsEmployee
        {
            get { return _message.IsEmployee; }
            set
            {
                _message.IsEmployee = value;

                NotifyOfPropertyChange(() => this.IsEmployee);
                NotifyOfPropertyChange(() => this.IsNotEmployee);
            }
        }


        public bool IsNotEmployee
        {
            get { return !IsEmployee; }
        }

        public ObservableCollection<SelectableLocation<CompanyLocationPresenter>> Locations
        {
            get { return locations; }
            set
            {
                locations = value;
                NotifyOfPropertyChange(() => Locations);
            }
        }



        public ObservableCollection<SelectableEmployee<EmployeePresenter>> Employees
        {
            get { return employees; }
            set
            {
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public ICollectionView FilteredEmployees
        {
            get
            {
                return _filteredEmployees;
            }
            set {
                _filteredEmployees = value;
            }
        }

        public string EmployeeFilterStr
        {
            get => employeeFilterStr;
            set
            {
                employeeFilterStr = value;
                // Refresh the filter when the filter text changes
                FilteredEmployees.Refresh();
                NotifyOfPropertyChange(() => EmployeeFilterStr);
            }
        }
        public string Name
        {
            get { return _message.Name; }
            set
            {
                _message.Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Subject
        {
            get { return _message.Subject; }
            set
            {
                _message.Subject = value;
                NotifyOfPropertyChange(() => Subject);
            }
        }
        public string Text
        {
            get { return _message.Text; }
            set
            {
                _message.Text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        /// <summary>
        /// Fixed token strings exposed as read-only properties; nothing in this class substitutes
        /// them.
        /// </summary>
        public string CallerName => "<%CallerName%>";
        public string CallerNumber => "<%CallerNumber%>";
        public string OwnName => "<%OwnName%>";
        public string OwnNumber => "<%OwnNumber%>";
        public string Date => "<%Date%>";
        public string Time => "<%Time%>";
        public string DateAndTime => "<%DateTime%>";

        /// <summary>
        /// Subject, Name and Text must all be non-empty; text made only of spaces still passes.
        /// </summary>
        private bool IsTextFieldsValid => !string.IsNullOrEmpty(Subject) && !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Text);

        public Action<string> AddPrefixAction { get; set; }


        /// <summary>
        /// Asks before deleting. On Yes it removes the DTO, publishes SaveDoneEvent and clears
        /// HasUnSavedChanges, but leaves the screen open. With no Message nothing happens.
        /// </summary>
        public async Task Remove()
        {
            if (Message != null)
            {
                var result = MessageBox.Show($"Do you want to delete this message template?\n'{Message.Name}'", "Delete Message Template", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    await repository?.RemoveDTO(Message.DTO);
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

        public override void TryClose(bool? dialogResult = null)
        {
            // With unsaved changes the user is asked first; choosing Yes closes once the save
            // completes.
            if (HasUnSavedChanges)
            {
                var answer = MessageBox.Show("There are unsaved changes - Do you want to save?", "Save Changes", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                if (answer == MessageBoxResult.Yes)
                {
                    // The closure captures dialogResult. If SaveChanges stops at a validation
                    // prompt, the closure has already been discarded and the screen stays open.
                    closeAfterSave = () => base.TryClose(dialogResult);
                    SaveChanges();
                }

                if (answer == MessageBoxResult.No)
                {
                    base.TryClose(dialogResult);
                }
            }
            else
            {
                base.TryClose(dialogResult);
            }
        }

        /// <summary>
        /// Forwards the value to AddPrefixAction, which is supplied from outside; while it is unset
        /// this does nothing.
        /// </summary>
        public void AddPrefixText(string value)
        {
            AddPrefixAction?.Invoke(value);
        }

        /// <summary>
        /// A SaveEvent from elsewhere saves without closing, unless TryClose left a pending close.
        /// </summary>
        public void Handle(SaveEvent messageEvent) => SaveChanges();


        private async void SaveChanges()
        {
            // Taking the callback before validation means a failed validation drops it, so a later
            // save does not close the screen.
            var close = closeAfterSave;
            closeAfterSave = null;
            // IDs of the location rows checked at the moment of saving.
            var selectedLocations = locations.Where(l => l.IsSelected).Select(c => c.ID).ToList();

            if (!this.IsTextFieldsValid)
            {
                MessageBox.Show("Fields cannot be empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Checks run in order: text fields, then location scope needing at least one location,
            // then the scope prompt in CheckLocationList. The first failure shows its message and
            // stops without saving.
            if (IsLocation && !selectedLocations.Any())
            {
                MessageBox.Show("Please select at least one location", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // When the user accepts, CheckLocationList clears this same list, so the next line
            // empties Message.Locations.
            if (!CheckLocationList(selectedLocations)) return;

            if (!selectedLocations.Any()) Message.Locations.Clear();

            // Syncs Message.Locations to the selection by adding missing IDs, then dropping the
            // ones not checked. Example: stored {1, 2} and checked {2, 3} adds 3 and removes 1,
            // leaving {2, 3}.
            selectedLocations.ForEach(x =>
            {
                if (!Message.Locations.Any(l => l.LocationID == x))
                    Message.Locations.Add(new TemplateLocation() { LocationID = x, TemplateID = Message.ID });
            });

            // remove unselected locations
            var willbeRemoved = Message.Locations.Where(l => !selectedLocations.Any(a => a == l.LocationID)).ToList();
            willbeRemoved.ForEach(x => Message.Locations.Remove(x));

            // Location changes already applied to Message stay there if UpdateEmployees cancels,
            // and nothing is saved.
            if (!UpdateEmployees()) return;

            // The save is awaited, so SaveDoneEvent is published only after the repository
            // finishes.
            var result = repository?.SaveDTO(Message.DTO);
            if (result != null) await result;
            // With no repository the save is skipped, yet the flag is still cleared and
            // SaveDoneEvent is still published.
            HasUnSavedChanges = false;

            await eventHandler.PublishOnUIThreadAsync(new SaveDoneEvent());
            // Runs the close captured from TryClose only after the save and the event.
            close?.Invoke();
        }

        /// <summary>
        /// Returns false to stop the save. Employee scope needs at least one checked employee. Any
        /// other scope with checked employees asks before unchecking them. Message.Employees is
        /// then synced to the selection.
        /// </summary>
        private bool UpdateEmployees()
        {
            var selectedEmployeesIds = employees.Where(emp => emp.IsSelected).Select(c => c.ID).ToList();

            if (IsEmployee)
            {
                if (!selectedEmployeesIds.Any())
                {
                    MessageBox.Show("Please select at least one employee", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            // if employee switch is not on but we have selected employees

            if (!IsEmployee && selectedEmployeesIds.Any())
            {
                var confirm = MessageBox.Show("Selected employees will be removed, Do you want to continue?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

                if (confirm != MessageBoxResult.OK)
                {
                    // don't remove the list and exit
                    return false;
                }

                // 1. if we are sure to remove them we clear selection
                selectedEmployeesIds.Clear();

                // 2. clear checkboxes
                employees.Where(emp => emp.IsSelected).ToList().ForEach(a => a.IsSelected = false);
            }



            if (!selectedEmployeesIds.Any())
            {
                Message.Employees.Clear();
            }

            // add missed employees
            selectedEmployeesIds.ForEach(x =>
            {
                if (!Message.Employees.Any(l => l.EmployeeID == x))
                {
                    Message.Employees.Add(new TemplateEmployee() { EmployeeID = x, TemplateID = Message.ID });
                }
            });

            // remove unselected employees
            var willbeRemoved = Message.Employees.Where(emp => !selectedEmployeesIds.Any(a => a == emp.EmployeeID)).ToList();
            willbeRemoved.ForEach(emp => Message.Employees.Remove(emp));

            return true;
        }


        /// <summary>
        /// Only private or global scope triggers the prompt; location and employee scopes keep the
        /// selection. Clearing the list passed in also empties the caller's list, which SaveChanges
        /// depends on. Returns false when the user cancels.
        /// </summary>
        private bool CheckLocationList(List<int> selectedLocations)
        {
            if ((IsPrivate || IsGlobal) && selectedLocations.Any())
            {
                var confirm = MessageBox.Show("Selected locations will be removed, Do you want to continue?", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

                if (confirm != MessageBoxResult.OK)
                {
                    // don't remove the list and exit
                    return false;
                }

                // 1. if we are sure to remove them we clear selection
                selectedLocations.Clear();

                // 2. clear checkboxes
                locations.Where(l => l.IsSelected).ToList().ForEach(a => a.IsSelected = false);



            }

            return true;
        }

        /// <summary>
        /// Locations are replaced, so a second company change shows only the new company's
        /// locations.
        /// </summary>
        public async void Handle(CompanyChangedEvent message)
        {

            // Stores the company and fetches its locations through the repository.
            Company = message.CompanyId;
            var location = await GetLocations(message.CompanyId);
            companyLocations = location;

            // Rows are sorted by name, and a row starts checked when its ID is among
            // SelectedCompanyLocationIds.
            List<CompanyLocation> orderedLocations = companyLocations.OrderBy(l => l.Name).ToList();
            locations.Clear();

            orderedLocations.ForEach(l =>
            {
                var loc = new SelectableLocation<CompanyLocationPresenter>(new CompanyLocationPresenter(l));
                if (SelectedCompanyLocationIds.Any(s => s == l.ID)) loc.IsSelected = true;
                locations.Add(loc);
            });

            NotifyOfPropertyChange(() => Locations);

            // LoadEmployees is async void and is not awaited, so this handler returns before the
            // employee list is filled.
            LoadEmployees(message.CompanyId);


        }

        /// <summary>
        /// Rebuilds the employee rows sorted by name and checks the ones already on the message;
        /// with no message set, every row starts unchecked. Clearing before adding keeps one row
        /// for each fetched employee.
        /// </summary>
        private async void LoadEmployees(int companyId)
        {
            var allEmployees = await GetEmployees(companyId);
            employees.Clear();

            allEmployees.OrderBy(o => o.Name).ToList().ForEach(alle =>
            {
                var selectableEmployee = new SelectableEmployee<EmployeePresenter>(new EmployeePresenter(alle));

                if (_message?.Employees.Any(emp => emp.EmployeeID == alle.ID) == true)
                {
                    selectableEmployee.IsSelected = true;
                }

                employees.Add(selectableEmployee);
            }
            );

            NotifyOfPropertyChange(() => Employees);


        }
    }
}
