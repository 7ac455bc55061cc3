/*
 * Holds one change record for a campaign as a bindable, read-only row: the property touched, the
 * action, the old and new value, when the change happened and who made it. Each property keeps a
 * private backing field. Its setter returns early on an equal value, and otherwise stores the
 * value and raises PropertyChanged under its own name through NotifyPropertyChanged. The
 * attributes on each property set its display order, whether it is generated at all, its header
 * text, a Telerik column length and a read-only flag. No edit state is tracked, so filling a
 * record has no effect beyond these events.
 */
using System.ComponentModel;
namespace Leads.Presentation
{
    public class CampaignHistory : INotifyPropertyChanged
    {
        private int id;
        private int wlOperatorId;
        private int campaignId;
        private string property;
        private LeadSystem.Contracts.Enums.ActionType action;
        private string oldValue;
        private string newValue;
        private System.DateTime changed;
        private string changedBy;

        /// <summary>
        /// Order 1 puts Id first among the ordered columns. The equality guard means that assigning
        /// the same id again raises no event.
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
        /// CampaignId carries a header and a column length, but AutoGenerateField = false still
        /// keeps it out of generated columns, as with WLOperatorId.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        [DisplayName("Campaign Id")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int CampaignId
        {
            get { return campaignId; }
            set
            {
                if (campaignId == value)
                    return;
                campaignId = value;
                NotifyPropertyChanged("CampaignId");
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
                // String == compares contents, so an equal string held in a different instance
                // raises nothing. Null to null is also a no-op, while null to an empty string
                // counts as a change.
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
                // Action is an enum, so the guard compares underlying values and never calls into
                // the enum type.
                if (action == value)
                    return;
                action = value;
                NotifyPropertyChanged("Action");
            }
        }

        /// <summary>
        /// Old Value and New Value have no DisplayViewLength attribute, unlike the columns ordered
        /// before them. Both are stored as strings, whatever the type of the changed property.
        /// </summary>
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
                // DateTime equality compares ticks only. A value that differs only in Kind (local
                // versus UTC) is treated as equal, so it is neither stored nor announced.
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
        /// The setters pass their names explicitly. CallerMemberName only supplies the calling
        /// member's name when no argument is given. With no subscribers, the null-conditional call
        /// does nothing.
        /// </summary>
        public void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Bindings subscribe here. The event is raised synchronously on the calling thread, once
        /// per actual value change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
