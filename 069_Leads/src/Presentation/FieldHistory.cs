/*
 * Holds one audit entry for a field as a bindable row: the property touched, the action, the old
 * and new value, the time and the user. Each setter ignores an equal value and otherwise stores it
 * and raises PropertyChanged by name through NotifyPropertyChanged. There is no edit-state
 * tracking, so filling an entry has no side effect beyond these events. Display attributes order
 * the visible columns from Id through Changed By and hide WLOperatorId and FieldId, and every
 * property is flagged read-only.
 */
using System.ComponentModel;
namespace Leads.Presentation
{
    public class FieldHistory : INotifyPropertyChanged
    {
        private int id;
        private int wlOperatorId;
        private int fieldId;
        private string property;
        private LeadSystem.Contracts.Enums.ActionType action;
        private string oldValue;
        private string newValue;
        private System.DateTime changed;
        private string changedBy;

        /// <summary>
        /// Id is first in order. The equality guard keeps repeated assignment of the same id
        /// silent.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;
                wlOperatorId = value;
                NotifyPropertyChanged("WLOperatorId");
            }
        }

        /// <summary>
        /// FieldId carries a header and a column length, yet AutoGenerateField = false still keeps
        /// it out of generated columns, as with WLOperatorId.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        [DisplayName("Field Id")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int FieldId
        {
            get { return fieldId; }
            set
            {
                if (fieldId == value)
                    return;
                fieldId = value;
                NotifyPropertyChanged("FieldId");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("Property")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string Property
        {
            get { return property; }
            set
            {
                // String == compares text, not references. Swapping in an equal string raises
                // nothing, while null versus an empty string counts as a change.
                if (property == value)
                    return;
                property = value;
                NotifyPropertyChanged("Property");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Action")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public LeadSystem.Contracts.Enums.ActionType Action
        {
            get { return action; }
            set
            {
                // The enum guard compares underlying values, so any assignment of the same member
                // is a no-op.
                if (action == value)
                    return;
                action = value;
                NotifyPropertyChanged("Action");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [DisplayName("Old Value")]
        [ReadOnly(true)]
        public string OldValue
        {
            get { return oldValue; }
            set
            {
                if (oldValue == value)
                    return;
                oldValue = value;
                NotifyPropertyChanged("OldValue");
            }
        }

        /// <summary>
        /// NewValue, like OldValue, has no DisplayViewLength attribute. Both are strings, so values
        /// of any original type are held here as text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [DisplayName("New Value")]
        [ReadOnly(true)]
        public string NewValue
        {
            get { return newValue; }
            set
            {
                if (newValue == value)
                    return;
                newValue = value;
                NotifyPropertyChanged("NewValue");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        [DisplayName("Changed")]
        [ReadOnly(true)]
        public System.DateTime Changed
        {
            get { return changed; }
            set
            {
                // DateTime equality ignores Kind, so a timestamp that differs only between local
                // and UTC is neither stored nor announced.
                if (changed == value)
                    return;
                changed = value;
                NotifyPropertyChanged("Changed");
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        [DisplayName("Changed By")]
        [ReadOnly(true)]
        public string ChangedBy
        {
            get { return changedBy; }
            set
            {
                if (changedBy == value)
                    return;
                changedBy = value;
                NotifyPropertyChanged("ChangedBy");
            }
        }


        /// <summary>
        /// This only raises the event. An explicit name wins over CallerMemberName, which fills in
        /// the caller's name only when the argument is omitted.
        /// </summary>
        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Raised synchronously, once for each setter call that actually changes a value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
