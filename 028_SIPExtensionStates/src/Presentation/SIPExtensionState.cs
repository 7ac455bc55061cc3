/*
 * Holds one SIP extension state as a bindable row that tracks its own edit state. Every setter
 * skips equal values, then calls NotifyPropertyChanged, which raises the event and moves an
 * Unchanged row to Modified; setting ObjectState also refreshes ObjectStateImage, the column that
 * shows the state. Attributes decide the grid layout: Display Order sets column order,
 * AutoGenerateField false hides a column, ReadOnly blocks editing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace SIPExtensionStates.Presentation
{
    /// <summary>
    /// One SIP extension state row, edited in the list grid and the detail dialog. The first change
    /// made through a setter moves an Unchanged row to Modified.
    /// </summary>
    public class SIPExtensionState : INotifyPropertyChanged
    {
        private int id;
        private int wlOperatorId;
        private string description;
        private bool noInvoice;
        private bool? noTrafficInvoice;
        private bool? forceWLInvoice;
        private System.DateTime? created;
        private string createdUser;
        private System.DateTime? lastEdit;
        private string lastEditUser;
        /// <summary>
        /// Every new instance starts Unchanged, so filling one through its setters promotes it: new
        /// SIPExtensionState { Id = 5 } ends as Modified because 5 differs from 0; for a loaded row
        /// to show as unchanged, ObjectState has to be set back afterwards.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                // ObjectStateImage is computed from the state, so it is announced here or bound
                // images would not update.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        /// <summary>
        /// The grid's state column (WPFGridCommonControl) shows this image for Modified, Added and
        /// Deleted rows; other states show none.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage => ObjectState switch
        {
            ObjectState.Modified => "pack://application:,,,/WpfControls;component/Images/Modified.png",
            ObjectState.Added => "pack://application:,,,/WpfControls;component/Images/Added.png",
            ObjectState.Deleted => "pack://application:,,,/WpfControls;component/Images/Deleted.png",
            _ => null,
        };

        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                // Assigning the value a property already has raises nothing and leaves the state
                // alone.
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int WLOperatorId
        {
            get => wlOperatorId;
            set
            {
                if (wlOperatorId == value) return;
                wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Description")]
        public string Description
        {
            get => description;
            set
            {
                if (description == value) return;
                description = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("NoInvoice")]
        public bool NoInvoice
        {
            get => noInvoice;
            set
            {
                if (noInvoice == value) return;
                noInvoice = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("NoTrafficInvoice")]
        public bool? NoTrafficInvoice
        {
            get => noTrafficInvoice;
            set
            {
                // For the nullable flags null, false and true are three distinct values; null
                // equals null here, so null to null counts as no change.
                if (noTrafficInvoice == value) return;
                noTrafficInvoice = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("ForceWLInvoice")]
        public bool? ForceWLInvoice
        {
            get => forceWLInvoice;
            set
            {
                if (forceWLInvoice == value) return;
                forceWLInvoice = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ReadOnly blocks grid editing only; setting these audit fields in code still promotes the
        /// state like any other setter.
        /// </summary>
        [DisplayName("Created")]
        [ReadOnly(true)]
        public System.DateTime? Created
        {
            get => created;
            set
            {
                if (created == value) return;
                created = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => createdUser;
            set
            {
                if (createdUser == value) return;
                createdUser = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public System.DateTime? LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged; a change of any other property than the state itself moves an
        /// Unchanged row to Modified. Added and Deleted rows keep their state.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event for the changed property goes out before any state change, so its handlers
            // still see the old ObjectState.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Example: editing Description on an Unchanged row gives Modified; on an Added or
            // Deleted row the state stays as it is.
            if (!new List<string> { nameof(ObjectState), nameof(ObjectStateImage) }.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // This assignment re-enters NotifyPropertyChanged for ObjectState and
                // ObjectStateImage, both excluded above, so the recursion stops after one level.
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
