/*
 * Holds one appointment status row for an editable grid and tracks whether it has been edited.
 * Every data setter ignores a value equal to the current one, stores the new value and calls
 * NotifyPropertyChanged. That method first raises PropertyChanged and then moves ObjectState from
 * Unchanged to Modified. Setting ObjectState raises notices for itself and for ObjectStateImage,
 * whose value is the icon path for the new state. Loading values through the setters triggers the
 * same logic, so a freshly filled instance is Modified unless ObjectState is set back to Unchanged
 * after loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;
using static WpfControls.Layout.ObjectState;

namespace Leads.Presentation
{
    public class AppointmentStatus : INotifyPropertyChanged
    {
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get { return objectState; }

            set
            {
                // Setting the same state again returns here, so no notices are raised.
                if (objectState == value)
                    return;

                objectState = value;

                NotifyPropertyChanged();
                // ObjectStateImage has no setter of its own, so this second notice is what makes
                // bindings re-read the icon for the new state.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        /// <summary>
        /// New instances start Unchanged, so the first data value that differs from the default
        /// marks them Modified.
        /// </summary>
        private WpfControls.Layout.ObjectState objectState = Unchanged;

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI prefix for images built into the WpfControls assembly; the file name
                // for the state is appended to it.
                var path = @"pack://application:,,,/WpfControls;component/Images/";

                switch (this.ObjectState)
                {
                    case Modified:
                        return path + "Modified.png";
                    case Added:
                        return path + "Added.png";
                    case Deleted:
                        return path + "Deleted.png";
                    default:
                        // Unchanged, and any state not listed above, gives null, so no icon is
                        // shown.
                        return null;
                }
            }
        }

        private int id;

        [Display(Order = 2)]
        [DisplayName("Id"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int Id
        {
            get 
            { 
                return id; 
            }
            set
            {
                // As in every setter, an equal value returns early: setting Id to 5 when it is
                // already 5 raises nothing and leaves ObjectState as it is.
                if (this.id == value)
                    return;

                this.id = value;

                NotifyPropertyChanged();
            }
        }

        private int wlOperatorId;

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get
            {
                return wlOperatorId;
            }
            set
            {
                if (this.wlOperatorId == value)
                    return;

                this.wlOperatorId = value;

                NotifyPropertyChanged();
            }
        }

        private string name;

        [Display(Order = 3)]
        [DisplayName("Name"), DisplayViewLength(), ReadOnly(true)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (this.name == value)
                    return;

                this.name = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime created;

        [DisplayName("Created"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public DateTime Created
        {
            get
            {
                return created;
            }
            set
            {
                if (this.created == value)
                    return;

                this.created = value;

                NotifyPropertyChanged();
            }
        }

        private string createdUser;

        [DisplayName("CreatedUser"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }
            set
            {
                if (this.createdUser == value)
                    return;

                this.createdUser = value;

                NotifyPropertyChanged();
            }

        }

        private DateTime lastEdit;

        [DisplayName("LastEdit"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return lastEdit;
            }
            set
            {
                if (this.lastEdit == value)
                    return;

                this.lastEdit = value;

                NotifyPropertyChanged();
            }
        }

        private string lastEditUser;

        [DisplayName("LastEditUser"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }
            set
            {
                if (this.lastEditUser == value)
                    return;

                this.lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is passed, CallerMemberName fills in the calling property's name, e.g.
        /// "Name" from the Name setter.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners are told before the state changes, so a handler for a data property still
            // sees the old ObjectState.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Without "ObjectState" in this list, setting ObjectState to Unchanged would raise a
            // notice, find the state Unchanged and flip it straight back to Modified.
            // "ObjectStateImage" is excluded for the same reason.
            var excluded = new List<string>()
            {
                "ObjectState",
                "IsExpanded",
                "ObjectStateImage"
            };

            if (!excluded.Contains(propertyName))
            {
                // Only Unchanged is promoted, so a row that is already Added or Deleted keeps that
                // state when its fields are edited.
                if (this.ObjectState == ObjectState.Unchanged)
                {
                    this.ObjectState = ObjectState.Modified;
                }
            }
        }
    }
}
