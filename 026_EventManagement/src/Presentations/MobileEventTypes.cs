using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace EventManagement.Presentations
{
    /// <summary>
    /// Grid row and dialog data for one mobile event type; a change to a shown property marks an
    /// Unchanged row Modified, so the next save sends it.
    /// </summary>
    public class MobileEventTypes : INotifyPropertyChanged
    {
        private int id;
        private string name;
        private string description;
        private int functionId;
        private bool ratingSensitiveLock;
        private bool visibilityInEventPlanner;
        private ObjectState objectState = ObjectState.Unchanged;

        /// <summary>
        /// Icon path for the row state; Unchanged gives null, so no icon is shown.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                var path = @"pack://application:,,,/WpfControls;component/Images/";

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

        [Display(Order = 2)]
        [DisplayName("Id"), ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Name")]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Description")]
        public string Description
        {
            get { return description; }
            set
            {
                if (description == value) return;
                description = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Function Id")]
        public int FunctionId
        {
            get { return functionId; }
            set
            {
                if (functionId == value) return;
                functionId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Rating Sensitive Lock")]
        public bool RatingSensitiveLock
        {
            get { return ratingSensitiveLock; }
            set
            {
                if (ratingSensitiveLock == value) return;
                ratingSensitiveLock = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Visibility In Event Planner")]
        public bool VisibilityInEventPlanner
        {
            get { return visibilityInEventPlanner; }
            set
            {
                if (visibilityInEventPlanner == value) return;
                visibilityInEventPlanner = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Declared last: ObjectManipulator.CopyProperties copies in declaration order, so a copy
        /// ends with the source's state instead of the Modified its other setters caused.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged, then marks the row Modified unless the change was to the state
        /// itself; Added and Deleted rows keep their state.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            var excluded = new List<string>() { nameof(ObjectState), nameof(ObjectStateImage) };
            if (!excluded.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
