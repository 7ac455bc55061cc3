using CustomerContracts.Layout;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
namespace CustomerContracts.Model
{
    public class EconomicServiceCode : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        private string objectStateImage;
        /// <summary>
        /// This flag gates all notifications. It raises no event itself, and setting it does not
        /// change `ObjectState`.
        /// </summary>
        private bool isInitialized = false;
        
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            // The field is assigned before `ObjectStateImage` is set, because that setter ignores
            // the value passed in and works out the image from the current `ObjectState`.
            set { if (objectState != value) { objectState = value; ObjectStateImage = value.ToString(); NotifyPropertyChanged(); } }
        }
        
        [Display(AutoGenerateField = false)]
        public bool IsInitialized
        {
            get { return isInitialized; }
            set
            {
                if (isInitialized != value)
                {
                    isInitialized = value;
                }
            }
        }
        
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get { return objectStateImage; }
            set
            {
                // Modified, Added and Deleted each map to their own image under this pack URI. Any
                // other state, such as Unchanged, clears the image to null.
                string path = "pack://application:,,,/Mobiles;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        objectStateImage = path + "Modified.png"; break;
                    case ObjectState.Added:
                        objectStateImage = path + "Added.png"; break;
                    case ObjectState.Deleted:
                        objectStateImage = path + "Deleted.png"; break;
                    default:
                        objectStateImage = null; break;
                }

                NotifyPropertyChanged();
            }
        }
        [Display(Order = 2), DisplayName("Id"), ReadOnly(true)]
        public int Id { get; set; }
        
        [Display(AutoGenerateField = false)]
        public int WLOperatorId { get; set; }
        
        [Display(AutoGenerateField = false)]
        public int ServiceCodeId { get; set; }
        
        private string serviceCodeName;
        [Display(Order = 2), DisplayName("Service Code"), ReadOnly(true)]
        public string ServiceCodeName
        {
            get
            {
                return serviceCodeName;
            }
            set
            {
                if (serviceCodeName != value)
                {
                    serviceCodeName = value;
                    NotifyPropertyChanged();
                }
            }
        }
        private string economicNumber;
        [Display(Order = 4), DisplayName("Economic Number")]
        public string EconomicNumber
        {
            get { return economicNumber; }
            set
            {
                if (value != economicNumber)
                {
                    economicNumber = value;
                    NotifyPropertyChanged();
                }
            }
        }
        /// <summary>
        /// This and the other auto-properties raise no notification, so changing them never marks
        /// the row Modified.
        /// </summary>
        [Display(Order = 5), DisplayName("Created"), ReadOnly(true)]
        public DateTime Created { get; set; }
        [Display(Order = 6), DisplayName("Created By"), ReadOnly(true)]
        public string CreatedBy { get; set; }
        [Display(Order = 7), DisplayName("Last Edit"), ReadOnly(true)]
        public DateTime? LastEdit { get; set; }
        [Display(Order = 8), DisplayName("Last Edit By"), ReadOnly(true)]
        public string LastEditBy { get; set; }
        
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Once initialized, any notified change other than to ObjectState or ObjectStateImage
            // forces the state to Modified. So setting Added or Deleted on an initialized row keeps
            // that state.
            if (IsInitialized)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                // Excluding the two state properties stops setting Modified from notifying and
                // setting Modified again, which would loop.
                if (propertyName != nameof(ObjectState) && propertyName != nameof(ObjectStateImage))
                    ObjectState = ObjectState.Modified;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
