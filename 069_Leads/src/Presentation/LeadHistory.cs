using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using Telerik.Windows.Controls;
using LeadSystem.Contracts.Enums;


namespace Leads.Presentation
{
    public class LeadHistory : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Writing these backing fields directly skips PropertyChanged, so bound views would not
        /// refresh.
        /// </summary>
        private int id;
        private int wlOperatorId;
        private int leadId;
        private string property;
        private ActionType action;
        private string oldValue;
        private string newValue;
        private DateTime changed;
        private string changedBy;

        [Display(Order = 1)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // The early return keeps PropertyChanged from firing when the same value is
                // assigned again; for example, setting Id from 5 to 5 raises nothing.
                if (id == value) return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// The operator id is hidden from generated columns and has no display name.
        /// </summary>
        [Display(AutoGenerateField = false)]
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
        /// Hidden from generated columns even though it carries a display name and a length.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [DisplayName("Lead Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int LeadId
        {
            get { return leadId; }
            set
            {
                if (leadId == value) return;
                leadId = value;
                NotifyPropertyChanged("LeadId");
            }
        }

        [Display(Order = 2)]
        [DisplayName("Property")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Property
        {
            get { return property; }
            set
            {
                // Strings compare by value here, so assigning an equal but separate string
                // instance raises nothing.
                if (property == value) return;
                property = value;
                NotifyPropertyChanged("Property");
            }
        }

        [Display(Order = 3)]
        [DisplayName("Action")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public ActionType Action
        {
            get { return action; }
            set
            {
                if (action == value) return;
                action = value;
                NotifyPropertyChanged("Action");
            }
        }

        /// <summary>
        /// Old and new value carry no length attribute, unlike the columns above.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Old Value")]
        [ReadOnly(true)]
        public string OldValue
        {
            get { return oldValue; }
            set
            {
                if (oldValue == value) return;
                oldValue = value;
                NotifyPropertyChanged("OldValue");
            }
        }

        [Display(Order = 5)]
        [DisplayName("New Value")]
        [ReadOnly(true)]
        public string NewValue
        {
            get { return newValue; }
            set
            {
                if (newValue == value) return;
                newValue = value;
                NotifyPropertyChanged("NewValue");
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a change of Kind alone raises no notification.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Changed")]
        [ReadOnly(true)]
        public DateTime Changed
        {
            get { return changed; }
            set
            {
                if (changed == value) return;
                changed = value;
                NotifyPropertyChanged("Changed");
            }
        }

        [Display(Order = 7)]
        [DisplayName("Changed By")]
        [ReadOnly(true)]
        public string ChangedBy
        {
            get { return changedBy; }
            set
            {
                if (changedBy == value) return;
                changedBy = value;
                NotifyPropertyChanged("ChangedBy");
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Setters pass the property name explicitly; CallerMemberName only fills it in when a
        /// caller leaves the argument out. With no subscribers, the null-conditional call does
        /// nothing.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
