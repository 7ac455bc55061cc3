/*
 * Holds one campaign row for an editable grid and tracks whether the row has been edited. The row
 * has an external id, a name, visible and active flags, and audit fields. Every data setter
 * returns early on an equal value; otherwise it stores the value and calls NotifyPropertyChanged,
 * which raises PropertyChanged and then moves ObjectState from Unchanged to Modified. ObjectState
 * is hidden from generated columns and shown through ObjectStateImage, which maps the state to an
 * icon path and is re-notified whenever the state changes. Filling a new instance through its
 * setters therefore leaves it Modified unless ObjectState is reset to Unchanged afterwards.
 */
using CommonDTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using WpfControls.Attributes;
using WpfControls.Layout;
using static WpfControls.Layout.ObjectState;

namespace Leads.Presentation
{
    public class Campaign : INotifyPropertyChanged
    {
        /// <summary>
        /// Not generated as a column; the ObjectStateImage column at order 1 shows it instead.
        /// </summary>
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
                // Raised after the state notice so a bound icon column re-reads the path for the
                // new state.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        /// <summary>
        /// Starts Unchanged, so the first data value that differs from the default marks the
        /// campaign Modified.
        /// </summary>
        private WpfControls.Layout.ObjectState objectState = Unchanged;

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Prefix of a pack URI to images built into the WpfControls assembly; the file
                // name for the state is appended to it.
                var path = @"pack://application:,,,/WpfControls;component/Images/";

                // Example: an Unchanged campaign whose Name is changed becomes Modified, and this
                // switch then returns the Modified.png path.
                switch (this.ObjectState)
                {
                    case Modified:
                        return path + "Modified.png";
                    case Added:
                        return path + "Added.png";
                    case Deleted:
                        return path + "Deleted.png";
                    default:
                        // Unchanged yields null, leaving the icon cell empty.
                        return null;
                }
            }
        }

        private int id;

        /// <summary>
        /// Id carries no Display order, unlike the columns numbered 1 to 5.
        /// </summary>
        [DisplayName("Id"),  DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int Id
        {
            get 
            { 
                return id; 
            }
            set
            {
                if (this.id == value)
                    return;

                this.id = value;

                NotifyPropertyChanged();
            }
        }

        private int wlOperatorId;

        /// <summary>
        /// Kept on the row but not generated as a column.
        /// </summary>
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

        private int externalId;

        /// <summary>
        /// Read-only in the grid, but a change made in code still marks the row Modified through
        /// NotifyPropertyChanged.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("External Id"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int ExternalId
        {
            get
            {
                return externalId;
            }
            set
            {
                if (this.externalId == value)
                    return;

                this.externalId = value;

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

        private bool visible;

        [Display(Order = 4)]
        [DisplayName("Visible"), DisplayViewLength(), ReadOnly(true)]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // For booleans this guard means only a real toggle, false to true or back, counts
                // as an edit.
                if (this.visible == value)
                    return;

                this.visible = value;

                NotifyPropertyChanged();
            }
        }

        private bool active;

        [Display(Order = 5)]
        [DisplayName("Active"), DisplayViewLength(), ReadOnly(true)]
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                if (this.active == value)
                    return;

                this.active = value;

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
        /// CallerMemberName supplies the calling property's name, e.g. "Active" from the Active
        /// setter.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Handlers run before the state check, so they still see the state the row had before
            // this change.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // These names must not count as edits. Without "ObjectState" and "ObjectStateImage",
            // setting ObjectState back to Unchanged would raise a notice, find Unchanged and
            // immediately flip the row to Modified again. The list is rebuilt on each call.
            var excluded = new List<string>()
            {
                "ObjectState",
                "IsExpanded",
                "ObjectStateImage"
            };

            if (!excluded.Contains(propertyName))
            {
                // Only Unchanged is promoted, so a campaign that is Added keeps that state while
                // its fields are filled in, and a Deleted one stays Deleted.
                if (this.ObjectState == ObjectState.Unchanged)
                {
                    this.ObjectState = ObjectState.Modified;
                }
            }
        }
    }
}
