using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using Telerik.Windows.Controls;


namespace Leads.Presentation
{
    public class LeadSyncLog : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Backing fields start at zero and DateTime.MinValue until they are set.
        /// </summary>
        private int id;
        private int wlOperatorId;
        private int leadFetched;
        private int leadValid;
        private int leadCreated;
        private int leadUpdated;
        private DateTime leadLastUpdated;
        private DateTime created;

        [Display(Order = 1)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // Skipping equal values means reassigning the same Id, say 12 to 12, raises no
                // event, which avoids needless grid refreshes.
                if (id == value) return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Unlike in LeadHistory, the hidden operator id still carries a display name and a length
        /// here.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [DisplayName("WLOperator Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value) return;
                wlOperatorId = value;
                NotifyPropertyChanged("WLOperatorId");
            }
        }

        /// <summary>
        /// The four counters are plain ints with no range check; any value, negative included, is
        /// stored and shown as given.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Leads Fetched")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int LeadFetched
        {
            get { return leadFetched; }
            set
            {
                if (leadFetched == value) return;
                leadFetched = value;
                NotifyPropertyChanged("LeadFetched");
            }
        }

        [Display(Order = 3)]
        [DisplayName("Leads Valid")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int LeadValid
        {
            get { return leadValid; }
            set
            {
                if (leadValid == value) return;
                leadValid = value;
                NotifyPropertyChanged("LeadValid");
            }
        }

        [Display(Order = 4)]
        [DisplayName("Leads Created")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int LeadCreated
        {
            get { return leadCreated; }
            set
            {
                if (leadCreated == value) return;
                leadCreated = value;
                NotifyPropertyChanged("LeadCreated");
            }
        }

        [Display(Order = 5)]
        [DisplayName("Leads Updated")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int LeadUpdated
        {
            get { return leadUpdated; }
            set
            {
                if (leadUpdated == value) return;
                leadUpdated = value;
                NotifyPropertyChanged("LeadUpdated");
            }
        }

        /// <summary>
        /// Shown as Leads Last Updated; a value that is never set stays DateTime.MinValue.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Leads Last Updated")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime LeadLastUpdated
        {
            get { return leadLastUpdated; }
            set
            {
                if (leadLastUpdated == value) return;
                leadLastUpdated = value;
                NotifyPropertyChanged("LeadLastUpdated");
            }
        }

        /// <summary>
        /// DateTime equality compares ticks, so reassigning the same moment with a different Kind
        /// raises nothing.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Created")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged("Created");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises PropertyChanged for the given name, and the null-conditional call does nothing
        /// when no view is subscribed. Unlike WhitelabelTenant, this class has no change tracking.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
