/*
 * Wraps the support-data DTO so its lists raise PropertyChanged and can be resolved from ids to
 * display names. Employees and WLSpeedStops stay in the base. Companies, subscriptions and
 * profiles are held in private ObservableCollections whose getters return new lists. The
 * Employees, WLSpeedStops, WLCompanies and WLSubscriptions setters rebuild the matching name
 * dictionary, which the Get...Name methods read, and each list setter then raises a change event.
 * Events are suppressed until a constructor finishes, and no edit state is tracked here.
 */
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace Mobiles.Presentation
{
    public class MobileSupportData : MobileSupportDataDTO, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// False until the constructor body ends, so NotifyPropertyChanged is silent while
        /// FillBaseProperties copies in the DTO.
        /// </summary>
        protected bool IsInitialized { get; set; }

        ObservableCollection<Subscription> wlSubscriptions = new ObservableCollection<Subscription>();
        ObservableCollection<Company> wlCompanies = new ObservableCollection<Company>();
        ObservableCollection<ProfileDTO> companyProfiles = new ObservableCollection<ProfileDTO>();

        /// <summary>
        /// Name maps are replaced wholesale by the list setters; the Get...Name methods read only
        /// these maps, never the lists.
        /// </summary>
        Dictionary<int, string> _employeeNames = new Dictionary<int, string>();
        Dictionary<int, string> _wlSpeedStopNames = new Dictionary<int, string>();
        Dictionary<int, string> _wlCompanyNames = new Dictionary<int, string>();
        Dictionary<int, string> _wlSubscriptionNames = new Dictionary<int, string>();

        public MobileSupportData()
            : base()
        {
            IsInitialized = true;
        }

        public MobileSupportData(MobileSupportDataDTO mobileSupportData)
        {
            this.FillBaseProperties(mobileSupportData);
            IsInitialized = true;
        }

        /// <summary>
        /// A null list is stored but leaves the name map as it was; a non-null list rebuilds it,
        /// and the event is raised either way.
        /// </summary>
        public override List<EmployeeDTO> Employees
        {
            get => base.Employees;
            set
            {
                base.Employees = value;
                if (value != null)
                {
                    UpdateEmployeeNames();
                }
                NotifyPropertyChanged(nameof(Employees));
            }
        }

        void UpdateEmployeeNames()
        {
            // ToDictionary throws ArgumentException on a repeated Id, so employee Ids must be
            // unique or the Employees setter fails.
            _employeeNames = Employees.ToDictionary(c => c.Id, c => c.Name);
        }

        /// <summary>
        /// TryGetValue writes the default into the out variable on a miss, so an unknown id returns
        /// null.
        /// </summary>
        public string GetEmployeeName(int id)
        {
            string employeeName = "";
            _employeeNames.TryGetValue(id, out employeeName);
            return employeeName;
        }

        public override List<SpeedStopDTO> WLSpeedStops
        {
            get => base.WLSpeedStops;
            set
            {
                base.WLSpeedStops = value;
                if (value != null)
                {
                    UpdateWLSpeedStopNames();
                }
                NotifyPropertyChanged(nameof(WLSpeedStops));
            }
        }

        void UpdateWLSpeedStopNames()
        {
            _wlSpeedStopNames = WLSpeedStops.ToDictionary(c => c.TDCSOCId, c => c.Name);
        }

        /// <summary>
        /// A missing id is shown as the quoted number; for example, 42 gives '42'.
        /// </summary>
        public string GetWLSpeedStopName(int tDCSOCId)
        {
            string speedStopName = "";
            if (!_wlSpeedStopNames.TryGetValue(tDCSOCId, out speedStopName))
            {
                return $"'{tDCSOCId}'";
            }
            return speedStopName;
        }

        /// <summary>
        /// Each get projects the wrapped companies back to CompanyDTO and sorts them by Name into a
        /// new list, so changes to the returned list do not reach the internal collection.
        /// </summary>
        public override List<CompanyDTO> WLCompanies
        {
            get
            {
                var companyDto = this.wlCompanies
                                .Select(s => (CompanyDTO)s)
                                .OrderBy(s => s.Name)
                                .ToList();
                return companyDto;

            }
            set
            {
                if (wlSubscriptions != null)
                {
                    wlCompanies.CollectionChanged -= WLCompanies_CollectionChanged;
                }

                // A null value gives an empty collection, so the getter and the name map never see
                // null; otherwise each DTO is wrapped in a new Company.
                if (value == null)
                {
                    wlCompanies = new ObservableCollection<Company>();
                }
                else
                {
                    wlCompanies = new ObservableCollection<Company>(value.Select(c => new Company(c)));
                }

                // The name map is built through the getter, so it reads the sorted DTOs and throws
                // on a repeated Id.
                wlCompanies.CollectionChanged += WLCompanies_CollectionChanged;
                UpdateWlCompanyNames();
                NotifyPropertyChanged(nameof(WLCompanies));
            }
        }

        private void WLCompanies_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(nameof(WLCompanies));
        }

        void UpdateWlCompanyNames()
        {
            _wlCompanyNames = WLCompanies.ToDictionary(c => c.Id, c => c.Name);
        }

        public string GetWlCompanyName(int id)
        {
            string companyName = "";
            _wlCompanyNames.TryGetValue(id, out companyName);
            return companyName;
        }

        public override List<SubscriptionDTO> WLSubscriptions
        {
            get
            {

                // Open subscriptions come first because false sorts before true, then by Name:
                // open B, closed A and open A come back as open A, open B, closed A.
                var subs = this.wlSubscriptions
                            .Select(s => (SubscriptionDTO)s)
                            .OrderBy(s => s.IsClosed)
                            .ThenBy(s => s.Name)
                            .ToList();
                return subs;
                    
            }
            set
            {
                if (wlSubscriptions != null)
                {
                    wlSubscriptions.CollectionChanged -= WLSubscriptions_CollectionChanged;
                }
                if (value == null)
                {
                    wlSubscriptions = new ObservableCollection<Subscription>();
                }
                else
                {
                    wlSubscriptions = new ObservableCollection<Subscription>(value.Select(s => new Subscription(s)));
                }

                wlSubscriptions.CollectionChanged += WLSubscriptions_CollectionChanged;
                UpdateSubscriptionNames();
                NotifyPropertyChanged(nameof(WLSubscriptions));
            }
        }

        private void WLSubscriptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(nameof(WLSubscriptions));
        }

        void UpdateSubscriptionNames()
        {
            // Keyed by AbbType, so two subscriptions sharing a type make the setter throw.
            _wlSubscriptionNames = WLSubscriptions.ToDictionary(s => s.AbbType, s => s.Name);
        }

        public string GetWlSubscriptionName(int abbType)
        {
            string subscriptionName = "";
            if (!_wlSubscriptionNames.TryGetValue(abbType, out subscriptionName))
            {
                // Unknown types fall back to a label; for example, 7 gives "Type 7".
                subscriptionName = $"Type {abbType}";
            }
            return subscriptionName;
        }

        public override List<ProfileDTO> CompanyProfiles
        {
            get => companyProfiles.ToList();
            set
            {
                if (companyProfiles != null)
                {
                    companyProfiles.CollectionChanged -= CompanyProfiles_CollectionChanged;
                }
                if (value == null)
                {
                    companyProfiles = new ObservableCollection<ProfileDTO>();
                }
                else
                {
                    // The new collection holds the same ProfileDTO objects, not copies, and the
                    // getter hands back a new list over them each time.
                    companyProfiles = new ObservableCollection<ProfileDTO>(value.Select(cp => cp));
                }

                companyProfiles.CollectionChanged += CompanyProfiles_CollectionChanged;

                NotifyPropertyChanged(nameof(CompanyProfiles));

            }

        }

        private void CompanyProfiles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(nameof(CompanyProfiles));
        }

        /// <summary>
        /// Computed on each read against local DateTime.Now, and it raises no event. It is true
        /// when a pool exists, has started, and is either unclosed or closes later. Example:
        /// started yesterday with Closed tomorrow gives true; Closed an hour ago gives false.
        /// </summary>
        public bool ActivePoolInCompany
        {
            get
            {
                if (this.CompanyPool != null && this.CompanyPool.StartDate <= System.DateTime.Now &&
                    (this.CompanyPool.Closed == null || this.CompanyPool.Closed > System.DateTime.Now))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Plain auto-property, so assigning it raises no PropertyChanged.
        /// </summary>
        public override List<MobileEventTypesDTO> MobileEventTypes { get; set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (this.IsInitialized)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
