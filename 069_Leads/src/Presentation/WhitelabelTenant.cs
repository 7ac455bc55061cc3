/*
 * Editable, bindable settings row for one white-label tenant, with change tracking for grid
 * editing. Every setter ignores equal values and otherwise raises PropertyChanged through
 * NotifyPropertyChanged, which also moves an Unchanged object to Modified. ObjectState in turn
 * drives ObjectStateImage, a pack URI to a status icon shown as the first visible column. Only
 * TenantId and CalendarSync are marked ReadOnly(false); the other settable properties are
 * read-only.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using WpfControls.Attributes;
using Telerik.Windows.Controls;
using WpfControls.Layout;


namespace Leads.Presentation
{
    public class WhitelabelTenant : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// New instances start Unchanged, so the first real property change marks them Modified.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Setting ObjectState also notifies ObjectStateImage, because the icon is computed
                // from it and has no setter to raise its own event.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the WpfControls assembly's Images folder; each state's file name
                // is appended to it.
                const string relativePath = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return relativePath + @"Modified.png";
                    case ObjectState.Added:
                        return relativePath + @"Added.png";
                    case ObjectState.Deleted:
                        return relativePath + @"Deleted.png";
                    // Unchanged, and any state not listed above, shows no icon.
                    default:
                        return null;
                }
            }
        }

        private int wlOperatorId;
        private string tenantId;
        private bool calendarSync;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;

        [Display(Order = 2)]
        [DisplayName("WLOperatorId")]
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

        [Display(Order = 3)]
        [DisplayName("Tenant Id")]
        [ReadOnly(false)]
        public string TenantId
        {
            get { return tenantId; }
            set
            {
                if (tenantId == value) return;
                tenantId = value;
                NotifyPropertyChanged("TenantId");
            }
        }

        [Display(Order = 4)]
        [DisplayName("Calendar Sync")]
        [ReadOnly(false)]
        public bool CalendarSync
        {
            get { return calendarSync; }
            set
            {
                if (calendarSync == value) return;
                calendarSync = value;
                NotifyPropertyChanged("CalendarSync");
            }
        }

        /// <summary>
        /// Audit values carry no Display order and are read-only in the grid; changing one through
        /// its setter still marks an Unchanged object Modified.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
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

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value) return;
                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }

        #endregion

        #region EventHandler

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is raised first, so subscribers see the changed property before any
            // ObjectState change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Names in this list never mark the object Modified; if ObjectState were missing from
            // it, resetting a Modified object to Unchanged would notify and flip it straight back
            // to Modified.
            List<string> disabledList = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only an Unchanged object moves to Modified, and Added or Deleted keep their state.
            // Example: on an Unchanged tenant, setting CalendarSync from false to true raises
            // CalendarSync, then ObjectState and ObjectStateImage, leaving it Modified with the
            // Modified.png icon.
            if (!disabledList.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
