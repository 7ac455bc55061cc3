/*
 * Holds one webhook row for a grid, tying a software entry to a pipeline number, and tracks
 * whether the row has been edited. Setters skip equal values and otherwise call
 * NotifyPropertyChanged. That method raises PropertyChanged and then moves an Unchanged row to
 * Modified through the ObjectState setter. The setter also raises ObjectStateImage, so the icon
 * column refreshes with the state. Display and ReadOnly attributes pick the generated columns,
 * their order and which one, PipelineId, can be edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;

using Telerik.Windows.Controls;

namespace ReleaseNotesWPF.Presentations
{
    /// <summary>
    /// Edits are tracked on the instance itself: any tracked setter turns Unchanged into Modified.
    /// Populating a fresh instance therefore needs ObjectState set last if it should read as
    /// Unchanged.
    /// </summary>
    public class ReleaseWebhook : INotifyPropertyChanged
    {
        #region public PropertyChanged handler

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region private fields

        /// <summary>
        /// Default state; it is changed only through the ObjectState property.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        private int id;
        private int softwareId;
        private string softwareName;
        private int pipelineId;

        private DateTime? created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;

        #endregion

        #region public ObjectState ObjectState property

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return this.objectState;
            }
            set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                NotifyPropertyChanged("ObjectState");
                // ObjectStateImage has no backing field, so its change is announced here. Its name
                // is excluded from edit tracking, which keeps this from looping back into the
                // setter.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }
        #endregion

        #region public ObjectStateImage property

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Base pack URI into the WpfControls assembly; Modified, Added and Deleted each
                // append their own image name.
                var path = "pack://application:,,,/WpfControls;component/Images/";

                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return path + "Modified.png";
                    case ObjectState.Added:
                        return path + "Added.png";
                    case ObjectState.Deleted:
                        return path + "Deleted.png";
                    // Any other state, Unchanged included, yields null and therefore no image.
                    default:
                        return null;
                }
            }
        }
        #endregion

        #region public Id property

        [DisplayName("Id")]
        [ReadOnly(true)]
        [Display(Order = 2)]
        public int Id
        {
            get { return this.id; }
            set
            {
                // The grid marks Id read-only, but a code change still counts as an edit and marks
                // the row Modified.
                if (this.id == value) return;
                this.id = value;
                NotifyPropertyChanged("Id");
            }
        }
        #endregion

        #region public SoftwareId property

        [Display(AutoGenerateField = false)]
        public int SoftwareId
        {
            get { return softwareId; }
            set
            {
                // Hidden column; a change is still treated as an edit.
                if (softwareId == value) return;
                softwareId = value;
                NotifyPropertyChanged("SoftwareId");
            }
        }
        #endregion

        #region public SoftwareName property

        [DisplayName("Software")]
        [ReadOnly(true)]
        [Display(Order = 3)]
        public string SoftwareName
        {
            get { return this.softwareName; }
            set
            {
                if (this.softwareName == value) return;
                this.softwareName = value;
                NotifyPropertyChanged("SoftwareName");
            }
        }
        #endregion

        #region public PipelineId property

        [DisplayName("Pipeline")]
        [ReadOnly(false)]
        [Display(Order = 4)]
        public int PipelineId
        {
            get { return this.pipelineId; }
            set
            {
                // Example: an Unchanged row with PipelineId 7 set to 9 raises PipelineId, then
                // becomes Modified and raises ObjectState and ObjectStateImage. Setting 9 again
                // returns here without notifying.
                if (this.pipelineId == value) return;
                this.pipelineId = value;
                NotifyPropertyChanged("PipelineId");
            }
        }
        #endregion

        #region public Created property

        [DisplayName("Created")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? Created
        {
            get { return this.created; }
            set
            {
                // Nullable equality: two nulls are equal, and a null compared with a date is a
                // change.
                if (this.created == value) return;
                this.created = value;
                NotifyPropertyChanged("Created");
            }
        }
        #endregion

        #region public CreatedUser property

        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser
        {
            get { return this.createdUser; }
            set
            {
                if (this.createdUser == value) return;
                this.createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }
        #endregion

        #region public LastEdit property

        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? LastEdit
        {
            get { return this.lastEdit; }
            set
            {
                if (this.lastEdit == value) return;
                this.lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }
        #endregion

        #region public LastEditUser property

        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string LastEditUser
        {
            get { return this.lastEditUser; }
            set
            {
                if (this.lastEditUser == value) return;
                this.lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }
        #endregion

        #region public NotifyPropertyChanged method
        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Taking a local copy keeps the check and the invocation on one delegate if handlers
            // are removed concurrently.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // These names describe state or display, not data; a change to any other name is
            // counted as an edit.
            List<string> properties = new List<string> { "ObjectState", "IsExpanded" ,"ObjectStateImage"};
            // A row already Added, Deleted or Modified keeps its state; only Unchanged moves to
            // Modified.
            if (!properties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
                this.ObjectState = ObjectState.Modified;
        }
        #endregion
    }
}
