/*
 * Holds one phone book row for editing, with the same change tracking as the speed-dial entry.
 * Setters skip equal values, and NotifyPropertyChanged raises the change plus ObjectStateImage.
 * Any property outside the filter moves ObjectState from Unchanged to Modified, so assigning Id,
 * Company or Name to a fresh instance marks it Modified unless ObjectState is set afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;
using WpfControls.Attributes;

namespace SpeedDialsWPF.Presentations
{
    public class SpeedDialPhoneBook : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Defaults to Unchanged; internally only NotifyPropertyChanged changes it, and only to
        /// Modified.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged("ObjectState");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Returns null for Unchanged, so no icon shows; the three image names are
                // resources of the WpfControls assembly.
                string imageRootPath = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return imageRootPath + "Modified.png";
                    case ObjectState.Added:
                        return imageRootPath + "Added.png";
                    case ObjectState.Deleted:
                        return imageRootPath + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        int id;
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        int company;
        /// <summary>
        /// Hidden from generated views and read-only, yet a change still marks the row Modified,
        /// because Company is not filtered.
        /// </summary>
        [ReadOnly(true)]
        [Display(AutoGenerateField = false)]
        public int Company
        {
            get
            {
                return company;
            }
            set
            {
                if (company == value)
                    return;
                company = value;
                NotifyPropertyChanged("Company");
            }
        }

        string name;
        [Display(Order = 2)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Name")]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The nested ObjectStateImage call runs first, so listeners see the icon notification
        /// before the named property's own.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // This filter has no PhoneBooks entry, since this class has no such list. ObjectState
            // must stay listed, or resetting it to Unchanged would at once flip it back to
            // Modified.
            List<string> notificationFilter = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };

            if (!notificationFilter.Contains(propertyName))
                if (ObjectState == ObjectState.Unchanged)
                    ObjectState = ObjectState.Modified;
        }
    }
}
