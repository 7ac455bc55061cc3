/*
 * Holds one employee's editable fields for an editor and keeps three things in step as they
 * change: property-change notifications, the change state in ObjectState, and per-property
 * validation errors. Each setter ignores an equal value, stores the new one and calls
 * NotifyPropertyChanged. That method raises PropertyChanged, then marks an Unchanged record
 * Modified unless the name is on its ignore list. Name, Login and EmailAddress run their rule on
 * each set, and NoLogin reruns all three because each rule depends on it. Errors live in an
 * ErrorViewModel, whose ErrorsChanged is re-raised from this object and fed back into
 * NotifyPropertyChanged.
 */
using WpfControls.Layout;
using System;
using EmployeeService.Contracts.DTOs;
using System.Collections;
using System.Collections.ObjectModel;
using Employees.Extensions;
using Employees.ViewModels.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CompanyService.Contracts.DTOs;
using Telerik.Windows.Controls;


namespace Employees.Presentations
{

  
    /// <summary>
    /// Editable employee record that tracks its own change state and reports validation errors to
    /// bindings through INotifyDataErrorInfo. Any property change not on the ignore list in
    /// NotifyPropertyChanged moves the state from Unchanged to Modified.
    /// </summary>
    public class Employee : INotifyPropertyChanged,INotifyDataErrorInfo
    {
        /// <summary>
        /// Holds the error lists keyed by property name. ClearErrors, AddError, HasErrors and
        /// GetErrors all go to this one instance, so each rule clears its own property's errors
        /// before it adds new ones.
        /// </summary>
        private ErrorViewModel errorViewModel;
        private int id;
        private string extension;
        private string name;
        private string jobTitle;
        private string login;
        private bool isActive;
        private DateTime? closed;
        private string emailAddress;
        private int company;
        private string companyName;
        private string metaData;
        private DateTime? birthday;
        private DateTime? lastLogin;
        private DateTime? lastEdit;
        private string lastEditUser;
        private DateTime created;
        private string createdUser;
        private string extensionIP;
        private string address;
        private string postalCode;
        private string city;
        private string phone;
        private string privateMobile;
        private string privatePhone;
        private bool allowMinsideAccess;
        private bool synchronizeCalendar;
        private bool readOnlyAccess;
        private bool noLogin;
        private int? loginID;
        private int? companyLocationID;

        /// <summary>
        /// Creates the error model before anything else runs, because every validation rule,
        /// HasErrors and GetErrors call into it.
        /// </summary>
        public Employee()
        {
            errorViewModel = new ErrorViewModel();
            // Subscribed once per instance so that error changes in the inner model are passed on
            // with this Employee as sender, since this object is the INotifyDataErrorInfo source.
            errorViewModel.ErrorsChanged += ErrorViewModel_ErrorsChanged;
            // These defaults go through the setters, so a freshly built Employee already reports
            // ObjectState Modified. Code that loads a record has to set ObjectState back
            // afterwards if the record should start Unchanged.
            IsActive = true;
            SynchronizeCalendar = true;
        }

        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return this.objectState;
            }
            set
            {
                // Assigning the current state raises nothing, so setting Unchanged twice in a row
                // sends one notification, not two.
                if (this.objectState == value)
                    return;

                this.objectState = value;
                NotifyPropertyChanged("ObjectState");
                // ObjectStateImage has no backing field and is computed from ObjectState, so it is
                // announced here for a bound icon to re-read it.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string _location = "pack://application:,,,/Mobiles;component/Images/";
                // Maps each tracked state to an image in the same resource folder; for example,
                // Deleted gives that folder path followed by Deleted.png.
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return _location + "Modified.png";
                    case ObjectState.Added:
                        return _location + "Added.png";
                    case ObjectState.Deleted:
                        return _location + "Deleted.png";
                    default:
                        // Unchanged, and any other state, shows no icon.
                        return null;
                }
            }
        }
        [ReadOnly(true)]
        public int Id
        {
            get { return this.id; }
            // Like the other guarded setters in this class, assigning the current value returns
            // before notifying, so it neither raises PropertyChanged nor touches ObjectState.
            set
            {
                if(this.id == value) return;
                this.id= value;
                NotifyPropertyChanged("Id");
            }
        }

        [ReadOnly(true)]
        [Display(AutoGenerateField = false)]
        public int CompanyId
        {
            // CompanyId has no field of its own and reads and writes Company.
            get { return this.Company; }
            set
            {
                if(this.Company== value) return;
                // Writing through the Company setter raises Company as well. Company is not on the
                // ignore list, so a real change made here still marks an Unchanged record
                // Modified, even though CompanyId itself is ignored.
                this.Company= value;
                NotifyPropertyChanged("CompanyId");
            }
        }

        [Display(Order = 2)]
        public string Extension
        {
            get { return this.extension; }
            set
            {
                if (this.extension == value) return;
                this.extension = value;
                NotifyPropertyChanged("Extension");

            }
        }
        [Display(Order = 3)]
        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name == value) return;
                this.name = value;
                // The rule reads the field, so it has to run after the assignment. It runs before
                // Name is announced.
                this.ValidateName();
                NotifyPropertyChanged("Name");
            }
        }
        [Display(Order = 4)]
        public string JobTitle
        {
            get { return this.jobTitle; }
            set
            {
                if (this.jobTitle == value) return;
                this.jobTitle = value;
                NotifyPropertyChanged("JobTitle");
            }
        }
        public string Login
        {
            get { return this.login; }
            set
            {
                if (this.login == value) return;
                this.login = value;
                // Login is required only while NoLogin is false; see ValidateLogin.
                this.ValidateLogin();
                NotifyPropertyChanged("Login");
            }
        }

        public bool IsActive
        {
            get { return this.isActive; }
            set
            {
                if (this.isActive == value) return;
                this.isActive = value;
                NotifyPropertyChanged("IsActive");

            }
        }
        [Display(Order = 7)]
        public DateTime? Closed
        {
            get { return this.closed; }
            set
            {
                if (this.closed == value) return;
                this.closed = value;
                NotifyPropertyChanged("Closed");

            }
        }

        [Display(Order = 5)]
        public string EmailAddress
        {
            get { return this.emailAddress; }
            set
            {
                if (this.emailAddress == value) return;
                this.emailAddress = value;
                // Checks both that the address is present and that it has a valid format; see
                // ValidateEmail for the cases.
                this.ValidateEmail();
                NotifyPropertyChanged("EmailAddress");

            }
        }
        [Display(AutoGenerateField = false)]
        public int Company
        {
            get { return this.company; }
            set
            {
                if (this.company == value)
                    return;
                this.company = value;
                NotifyPropertyChanged("Company");

            }
        }
        [Display(AutoGenerateField = false)]
        public string CompanyName
        {
            get { return this.companyName; }
            set
            {
                if (this.companyName == value)
                    return;
                this.companyName = value;
                NotifyPropertyChanged("CompanyName");

            }
        }

        public string MetaData
        {
            get { return this.metaData; }
            set
            {
                if (this.metaData == value)
                    return;
                this.metaData = value;
                NotifyPropertyChanged("MetaData");

            }
        }

        public DateTime? Birthday
        {
            get { return this.birthday; }
            set
            {
                if (this.birthday == value) return;
                this.birthday = value;
                NotifyPropertyChanged("Birthday");

            }
        }
        [ReadOnly(true)]
        public DateTime? LastLogin
        {
            get { return this.lastLogin; }
            set
            {
                if (this.lastLogin == value) return;
                this.lastLogin = value;
                NotifyPropertyChanged("LastLogin");

            }
        }
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get { return this.lastEdit; }
            set
            {
                if (this.lastEdit == value) return;
                this.lastEdit = value;
                NotifyPropertyChanged("LastEdit");

            }
        }
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return this.lastEditUser; }
            set
            {
                if (this.lastEditUser == value) return;
                this.lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");

            }
        }
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return this.created; }
            set
            {
                if (this.created == value) return;
                this.created = value;
                NotifyPropertyChanged("Created");

            }
        }
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return this.createdUser; }
            set
            {
                if (this.createdUser == value) return;
                this.createdUser = value;
                NotifyPropertyChanged("CreatedUser");

            }
        }
        public string ExtensionIP
        {
            get { return this.extensionIP; }
            set
            {
                if (this.extensionIP == value) return;
                this.extensionIP = value;
                NotifyPropertyChanged("ExtensionIP");

            }
        }
        public string Address
        {
            get { return this.address; }
            set
            {
                if (this.address == value) return;
                this.address = value;
                NotifyPropertyChanged("Address");

            }
        }
        public string PostalCode
        {
            get { return this.postalCode; }
            set
            {
                if (this.postalCode == value) return;
                this.postalCode = value;
                NotifyPropertyChanged("PostalCode");

            }
        }
        public string City
        {
            get { return this.city; }
            set
            {
                if (this.city == value) return;
                this.city = value;
                NotifyPropertyChanged("City");

            }
        }
        public string Phone
        {
            get { return this.phone; }
            set
            {
                if (this.phone == value) return;
                this.phone = value;
                NotifyPropertyChanged("Phone");

            }
        }
        public string PrivateMobile
        {
            get { return this.privateMobile; }
            set
            {
                if (this.privateMobile == value) return;
                this.privateMobile = value;
                NotifyPropertyChanged("PrivateMobile");

            }
        }
        public string PrivatePhone
        {
            get { return this.privatePhone; }
            set
            {
                if (this.privatePhone == value) return;
                this.privatePhone = value;
                NotifyPropertyChanged("PrivatePhone");

            }
        }

        private int? accessLevelId;
        [Display(AutoGenerateField = false)]
        public int? AccessLevelId
        {
            get { return this.accessLevelId; }
            set
            {
                if (this.accessLevelId == value) return;
                this.accessLevelId = value;
                // Dropping the cached name makes the AccessLevelName getter look the name up again
                // for the new id.
                accessLevelName = null;
                NotifyPropertyChanged("AccessLevelId");
                // The name is announced too because its value depends on the id. AccessLevelId
                // itself is not ignored, so this change still marks the record Modified.
                NotifyPropertyChanged("AccessLevelName");
            }
        }

        private string accessLevelName = null;
        [ReadOnly(true)]

        public string AccessLevelName
        {
            get
            {
                if (accessLevelName == null && AccessLevelId != null)
                {
                    // The name is looked up once and then cached. If AccessLevelsNames is filled
                    // later while a name is cached, the old value stays until AccessLevelName is
                    // set again or AccessLevelId changes.
                    var access = AccessLevelsNames.FirstOrDefault(d => d.Id == AccessLevelId);
                    // With no entry for the id, the cache stays null, so each later read searches
                    // the list again. For example, id 3 against a list with no Id 3 returns null
                    // on every read until such an entry appears.
                    accessLevelName = access?.Name;
                }
                else if (AccessLevelId == null)
                {
                    // A null id always yields a null name, even if a name was set directly through
                    // the setter.
                    accessLevelName = null;
                }
                return accessLevelName;
            }
            set
            {
                // A name set here replaces the looked-up one until AccessLevelId changes.
                // AccessLevelName is on the ignore list, so setting it does not alter ObjectState.
                if (accessLevelName == value) return;
                accessLevelName = value;
                NotifyPropertyChanged("AccessLevelName");
            }
        }

        /// <summary>
        /// Source for the AccessLevelName lookup. It starts as an empty collection, so a lookup
        /// made before it is filled finds nothing and yields null.
        /// </summary>
        private ObservableCollection<AccessLevelNameDTO> accessLevelNames = new ObservableCollection<AccessLevelNameDTO>();
        [Display(AutoGenerateField = false)]
        public ObservableCollection<AccessLevelNameDTO> AccessLevelsNames
        {
            get { return this.accessLevelNames; }
            set
            {
                if (this.accessLevelNames == value) return;
                this.accessLevelNames = value;
                NotifyPropertyChanged("AccessLevelsNames");
            }
        }

        private ObservableCollection<AccessLevelDTO> accessLevels = new ObservableCollection<AccessLevelDTO>();
        [Display(AutoGenerateField = false)]
        public ObservableCollection<AccessLevelDTO> AccessLevels
        {
            get { return this.accessLevels; }
            set
            {
                if (this.accessLevels == value) return;
                // This setter does not call NotifyPropertyChanged, so replacing the collection
                // leaves ObjectState as it is.
                this.accessLevels = value;
            }
        }


        public bool AllowMinsideAccess
        {
            get { return this.allowMinsideAccess; }
            set
            {
                if (this.allowMinsideAccess == value) return;
                this.allowMinsideAccess = value;
                NotifyPropertyChanged("AllowMinsideAccess");
            }
        }

        private byte[] picture;
        [DisplayName("EmployeePicture")]
        [Display(Order = 6)]
        public byte[] Picture
        {
            get { return this.picture; }
            set
            {
                // Arrays compare by reference here, so a new array holding the same bytes still
                // counts as a change.
                if (this.picture == value) return;
                // An empty array is stored as null, so code reading Picture sees null both for no
                // picture and for zero bytes.
                if (value != null && !value.Any())
                {
                    picture = null;
                }
                else
                {
                    picture = value;
                }
                NotifyPropertyChanged("Picture");
            }
        }

        private ObservableCollection<Event> events;
        [Display(AutoGenerateField = false)]
        public ObservableCollection<Event> Events
        {
            get { return this.events; }
            set
            {
                // Only replacing the collection is announced. Adding items to it or removing them
                // raises nothing here and leaves ObjectState alone.
                if (this.events == value)
                    return;
                this.events = value;
                NotifyPropertyChanged("Events");
            }
        }

        private int? departmentId;
        [Display(AutoGenerateField = false)]
        public int? DepartmentId
        {
            get => this.departmentId;
            set
            {
                if (this.departmentId == value)
                    return;
                this.departmentId = value;
                // Clears the cached name so the next DepartmentName read looks up the new id in
                // Departments.
                departmentName = null;
                NotifyPropertyChanged("DepartmentId");
                NotifyPropertyChanged("DepartmentName");
            }
        }

        private string departmentName = null;
        public string DepartmentName
        {
            get
            {
                if (this.departmentName == null && DepartmentId != null)
                {
                    // Matches on the Department ID. With no match the cache stays null and the
                    // search repeats on each read.
                    var dep = Departments.FirstOrDefault(d => d.ID == DepartmentId);
                    departmentName = dep?.Name;
                }
                else if (DepartmentId == null)
                {
                    departmentName = null;
                }
                return this.departmentName;
            }
            set { }
        }

        private ObservableCollection<Department> departments = new ObservableCollection<Department>();
        [Display(AutoGenerateField = false)]
        public ObservableCollection<Department> Departments
        {
            get { return this.departments; }
            set
            {
                if (this.departments == value)
                    return;
                this.departments = value;
            }
        }

        public bool SynchronizeCalendar
        {
            get { return this.synchronizeCalendar; }
            set
            {
                if (this.synchronizeCalendar == value)
                    return;
                this.synchronizeCalendar = value;
                NotifyPropertyChanged("SynchronizeCalendar");
            }
        }

        public bool ReadOnlyAccess
        {
            get { return this.readOnlyAccess; }
            set
            {
                if (this.readOnlyAccess == value)
                    return;
                this.readOnlyAccess = value;
                NotifyPropertyChanged("ReadOnlyAccess");
            }
        }

        public bool NoLogin
        {
            get => this.noLogin;
            set
            {
                if (this.noLogin == value)
                    return;
                this.noLogin = value;
                // All three rules depend on NoLogin, so each is rerun here. Toggling it moves the
                // required-field errors between Login and EmailAddress on one side and Name on the
                // other.
                this.ValidateLogin();
                this.ValidateEmail();
                this.ValidateName();
                NotifyPropertyChanged("NoLogin");
            }
        }

        private void ValidateName()
        {
            this.errorViewModel.ClearErrors("Name");
            // Name is required only when NoLogin is true, which is the opposite case to Login and
            // EmailAddress.
            if (NoLogin && string.IsNullOrWhiteSpace(this.Name))
            {
                this.errorViewModel.AddError("Name", Translations.Translation.GetTranslation("Name is required"));
            }
            // Because "HasErrors" is not on the ignore list, each validation run also moves an
            // Unchanged record to Modified.
            NotifyPropertyChanged("HasErrors");
        }

        /// <summary>
        /// Runs all three rules and reports the combined result. HasErrors reflects every property
        /// held in the error model, not only the last rule run.
        /// </summary>
        public bool Validate()
        {

            this.ValidateLogin();
            this.ValidateEmail();
            this.ValidateName();
            // For example, with NoLogin false, Login filled in and EmailAddress blank, the email
            // rule adds an error and this returns false.
            return !HasErrors;
        }

        public int? LoginID
        {
            get { return this.loginID; }
            set
            {
                if (this.loginID == value) return;
                this.loginID = value;
                NotifyPropertyChanged("LoginID");

            }
        }
        public int? CompanyLocationID
        {
            get { return this.companyLocationID; }
            set
            {
                if (this.companyLocationID == value) return;
                this.companyLocationID = value;
                NotifyPropertyChanged("CompanyLocationID");

            }
        }

        /// <summary>
        /// Starts as a new instance. RoleAssignment is on the ignore list, so replacing it does not
        /// mark the record Modified.
        /// </summary>
        private RoleAssignment roleAssignment = new RoleAssignment();
        [Display(AutoGenerateField = false)]
        public RoleAssignment RoleAssignment
        {
            get { return this.roleAssignment; }
            set
            {
                if (this.roleAssignment == value) return;
                this.roleAssignment = value;
                NotifyPropertyChanged("RoleAssignment");
            }
        }

        /// <summary>
        /// A plain List, so only replacing the whole list raises CompanyLocations and marks the
        /// record Modified. Changes inside the list raise nothing.
        /// </summary>
        private List<CompanyLocation> companyLocations = new List<CompanyLocation>();
        [Display(AutoGenerateField = false)]
        public List<CompanyLocation> CompanyLocations
        {
            get { return this.companyLocations; }
            set
            {
                if (this.companyLocations == value) return;
                this.companyLocations = value;
                NotifyPropertyChanged("CompanyLocations");
            }
        }

        /// <summary>
        /// As with CompanyLocations, only assigning a new list is announced.
        /// </summary>
        private List<EmployeeFunction> employeeFunctions = new List<EmployeeFunction>();
        [Display(AutoGenerateField = false)]
        public List<EmployeeFunction> EmployeeFunctions
        {
            get { return this.employeeFunctions; }
            set
            {
                if (this.employeeFunctions == value) return;
                this.employeeFunctions = value;
                NotifyPropertyChanged("EmployeeFunctions");
            }
        }

        /// <summary>
        /// Cleared by NotifyPropertyChanged on the first tracked change while ObjectState is Added.
        /// Nothing in this class sets it to true.
        /// </summary>
        public bool FreshlyAdded { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first, then updates the change state. The state is only ever raised
        /// from Unchanged to Modified, and the names in the list never trigger that.
        /// </summary>
        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Handlers run before the state update, so during the first change they still see
            // ObjectState as Unchanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // Rebuilt on each call. ObjectState must stay listed: its setter calls back into this
            // method, and without the entry, assigning Unchanged would at once flip the record
            // back to Modified.
            var ignoreedProps = new List<string>
            {
                nameof(ObjectState),
                nameof(ObjectStateImage),
                nameof(CompanyId),
                nameof(CompanyName),
                nameof(RoleAssignment),
                nameof(AccessLevelsNames),
                nameof(AccessLevelName)
            };
            // For example, setting Name on an Unchanged record raises Name and the state becomes
            // Modified. The ObjectState setter then re-enters here with ignored names, which ends
            // the chain.
            if (!ignoreedProps.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;

            // This test comes after the one above, but that one can only produce Modified, so a
            // change on an Added record reaches this test unaffected.
            if (!ignoreedProps.Contains(propertyName) && ObjectState == ObjectState.Added)
                FreshlyAdded = false;


        }

        /// <summary>
        /// Private methods
        /// </summary>
        private void ValidateLogin()
        {
            // Clears earlier Login errors so the result reflects only the current Login and
            // NoLogin values.
            this.errorViewModel.ClearErrors("Login");
            // With NoLogin set, a blank Login is allowed.
            if (!NoLogin)
            {
                if (string.IsNullOrWhiteSpace(this.Login))
                {
                    this.errorViewModel.AddError("Login", Translations.Translation.GetTranslation("Login is required"));
                }
            }
            // Announced after every run so that anything bound to HasErrors reads it again.
            NotifyPropertyChanged("HasErrors");
        }

        private void ValidateEmail()
        {
            this.errorViewModel.ClearErrors("EmailAddress");
            // Presence is required only while NoLogin is false, but a non-blank address is
            // format-checked in both modes. For example, with NoLogin true, a blank address passes
            // and one that fails IsValidEmail gets the not-valid error.
            if (!NoLogin)
            {
                if (string.IsNullOrWhiteSpace(this.EmailAddress))
                {
                    this.errorViewModel.AddError("EmailAddress", Translations.Translation.GetTranslation("Email address is required."));
                }
            }


            // Blank and non-blank are exclusive, so each run adds at most one of the two email
            // errors.
            if (!string.IsNullOrWhiteSpace(this.EmailAddress) && !this.EmailAddress.IsValidEmail())
            {
                this.errorViewModel.AddError("EmailAddress", Translations.Translation.GetTranslation("Email address is not valid."));
            }
            NotifyPropertyChanged("HasErrors");


        }

        /// <summary>
        /// Reads the inner error model directly, so the value is current as soon as a rule has run.
        /// </summary>
        public bool HasErrors => errorViewModel.HasErrors;

        public IEnumerable GetErrors(string propertyName)
        {
            // Returns the inner model's errors for the given property name, which is how
            // INotifyDataErrorInfo consumers ask for them.
            return errorViewModel.GetErrors(propertyName);
        }

        private void ErrorViewModel_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // Re-raised with this Employee as sender, because this object, not the inner model, is
            // the INotifyDataErrorInfo source.
            ErrorsChanged?.Invoke(this, e);
            // The property whose errors changed is also announced through NotifyPropertyChanged,
            // which marks an Unchanged record Modified unless that name is ignored.
            NotifyPropertyChanged(e.PropertyName);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    }
}
