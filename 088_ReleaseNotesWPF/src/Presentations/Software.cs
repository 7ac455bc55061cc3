/*
 * Holds one editable software row for a grid and tracks its edit state itself. Every data setter
 * raises PropertyChanged through NotifyPropertyChanged, which also moves the row's state, and
 * ObjectStateImage derives an icon path from that state. Setters skip equal values, so only real
 * changes raise events or alter the state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace ReleaseNotesWPF.Presentations
{
    /// <summary>
    /// Grid row for a software product, with the same per-row edit tracking as the webhooks.
    /// </summary>
    public class Software : INotifyPropertyChanged
    {
        #region public PropertyChanged handler

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region private fields

        /// <summary>
        /// Starts Unchanged. Only the setter below or the promotion in NotifyPropertyChanged change
        /// it.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        private int id;
        private string name;
        private string description;

        #endregion

        #region public ObjectState ObjectState property

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return this.objectState;
            }
            // Raises both names because ObjectStateImage has no setter of its own. Both names are
            // in the ignore list, so this notification cannot promote the row again.
            set
            {
                if (this.objectState == value) return;
                this.objectState = value;
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }
        #endregion

        #region public ObjectStateImage property

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Recomputed on every read. Modified, Added and Deleted give a pack URI into the
            // WpfControls assembly's Images folder, e.g. the base path plus Modified.png.
            // Unchanged or any unlisted state gives null.
            get
            {
                var path = "pack://application:,,,/WpfControls;component/Images/";

                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return path + "Modified.png";
                    case ObjectState.Added:
                        return path + "Added.png";
                    case ObjectState.Deleted:
                        return path + "Deleted.png";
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
            // Id is read-only in the grid, but its setter still counts as an edit. Filling a fresh
            // Unchanged row, Id included, therefore leaves it Modified.
            set
            {
                if (this.id == value) return;
                this.id = value;
                NotifyPropertyChanged("Id");
            }
        }
        #endregion

        #region public Name property

        [DisplayName("Name")]
        [ReadOnly(false)]
        [Display(Order = 3)]
        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name == value) return;
                this.name = value;
                NotifyPropertyChanged("Name");
            }
        }
        #endregion

        #region public Description property

        [DisplayName("Description")]
        [ReadOnly(false)]
        [Display(Order = 4)]
        public string Description
        {
            get { return this.description; }
            set
            {
                if (this.description == value) return;
                this.description = value;
                NotifyPropertyChanged("Description");
            }
        }
        #endregion

        #region public NotifyPropertyChanged method
        /// <summary>
        /// Notifies the property changed; a data change turns an Unchanged row to Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copies the delegate first, so a handler removed between the check and the call
            // cannot leave a null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // The event is raised before this state check, so listeners of the edited property
            // still see the old state. E.g. setting Name on an Unchanged row raises Name, then
            // sets Modified, which raises ObjectState and ObjectStateImage.
            List<string> properties = new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" };
            if (!properties.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
                this.ObjectState = ObjectState.Modified;
        }
        #endregion
    }
}
