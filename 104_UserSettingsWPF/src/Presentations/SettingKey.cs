using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace UserSettingsWPF.Presentations
{
    /// <summary>
    /// Editable setting key row (a user setting's name) for the grid and the edit dialog. Any change
    /// to a property other than ObjectState moves an Unchanged row to Modified.
    /// </summary>
    public class SettingKey : INotifyPropertyChanged
    {
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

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
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The state icon the grid shows in its ObjectStateImage column; null when Unchanged.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get { return ObjectStateImages.For(ObjectState); }
        }

        private int id;
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            List<string> notificationFilter = new List<string>() { "ObjectState", "ObjectStateImage" };
            if (!notificationFilter.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }
    }
}
