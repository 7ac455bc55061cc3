/*
 * Holds one group-to-setting link row as an editable, bindable object that tracks its own edit
 * state. Each setter stores a new value and calls NotifyPropertyChanged, which raises the change,
 * refreshes the state image binding and turns an Unchanged row into Modified. A grid showing
 * ObjectStateImage therefore updates as soon as any link field is edited.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace UserSettingsWPF.Presentations
{
    /// <summary>
    /// Editable link between a setting group and a setting key. GroupId and SettingId hold the link;
    /// GroupName and SettingName are display names filled from the group and key lists. Any change
    /// to a property other than ObjectState moves an Unchanged row to Modified.
    /// </summary>
    public class UserSettingGroupLink : INotifyPropertyChanged
    {
        /// <summary>
        /// The event's backing field is left out of serialization, so subscribers such as bound
        /// views are not serialized with the row.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts as Unchanged, but filling a new instance through its setters (Id, GroupId and the
        /// rest) moves it to Modified. Code that loads rows must set ObjectState back to Unchanged
        /// after setting the other properties.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Assigning the current state raises nothing, which also keeps the notify path
                // from looping.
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

        private int groupId;
        [Display(AutoGenerateField = false)]
        public int GroupId
        {
            get { return groupId; }
            set
            {
                if (groupId == value)
                    return;
                groupId = value;
                NotifyPropertyChanged();
            }
        }

        private int settingId;
        [Display(AutoGenerateField = false)]
        public int SettingId
        {
            get { return settingId; }
            set
            {
                if (settingId == value)
                    return;
                settingId = value;
                NotifyPropertyChanged();
            }
        }

        private string groupName;
        [DisplayName("Group")]
        public string GroupName
        {
            get { return groupName; }
            set
            {
                if (groupName == value)
                    return;
                groupName = value;
                NotifyPropertyChanged();
            }
        }

        private string settingName;
        [DisplayName("Setting")]
        public string SettingName
        {
            get { return settingName; }
            set
            {
                if (settingName == value)
                    return;
                settingName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Example: setting GroupName on an Unchanged row raises ObjectStateImage, then GroupName,
        /// then sets ObjectState to Modified. That setter re-enters here and raises
        /// ObjectStateImage and ObjectState again. The filter stops the two state properties from
        /// changing the state any further, so the recursion ends after one level. A row in any
        /// state other than Unchanged keeps its state.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Every other property change also refreshes the icon binding; the guard keeps this
            // call from recursing into itself.
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            List<string> notificationFilter = new List<string>() { "ObjectState", "ObjectStateImage" };
            if (!notificationFilter.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }
    }
}
