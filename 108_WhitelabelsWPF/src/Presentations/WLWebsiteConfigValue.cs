using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace WhitelabelsWPF.Presentations
{
    /// <summary>
    /// One config value of a website as the list and its dialogs edit it, mapped to and from
    /// WLWebsiteConfigValueDTO. WLWebsiteConfigName is filled by the screen from the config list.
    /// A change to any other property marks an Unchanged row Modified, so the save sends it.
    /// </summary>
    public class WLWebsiteConfigValue : INotifyPropertyChanged
    {
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int wlWebsiteConfigId;
        private string wlWebsiteConfigName;
        private string name;
        private string value;

        public event PropertyChangedEventHandler PropertyChanged;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Edited through the WLWebsiteConfigName column, which stores the chosen config's id here.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int WLWebsiteConfigId
        {
            get => wlWebsiteConfigId;
            set
            {
                if (wlWebsiteConfigId == value) return;
                wlWebsiteConfigId = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Website")]
        public string WLWebsiteConfigName
        {
            get => wlWebsiteConfigName;
            set
            {
                if (wlWebsiteConfigName == value) return;
                wlWebsiteConfigName = value;
                NotifyPropertyChanged();
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        public string Value
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                NotifyPropertyChanged();
            }
        }

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Only Unchanged rows become Modified, so Added and Deleted states survive later edits.
            if (propertyName != nameof(ObjectState) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
