/*
 * A bindable menu entry that raises PropertyChanged for its state and can hold a nested tree of
 * child entries. IsEnabled, Text, OriginalText and SubItems raise the event only when the value
 * actually changes. IsChecked raises it on every assignment. Setting OriginalText also overwrites
 * Text, so the shown text resets to it.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace WpfControls.Layout
{
    public class ContextMenuItem : INotifyPropertyChanged
    {
        public string Id { get; set; }

        bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnNotifyPropertyChanged("IsEnabled");
                }
            }
        }
        
        public bool IsCheckable { get; set; }
        bool isChecked { get; set; }
        /// <summary>
        /// Unlike the other setters, this raises IsChecked even when the new value equals the
        /// current one.
        /// </summary>
        public bool IsChecked { get { return this.isChecked; } set { this.isChecked = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsChecked")); } }
        public string RadioGroup { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        string text;
        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    OnNotifyPropertyChanged("Text");
                }
            }
        }

        string originalText;
        public string OriginalText
        {
            get { return originalText; }
            set
            {
                // Returning early on an equal value leaves Text untouched. A new value goes
                // through Text first, so listeners see Text change before OriginalText.
                if (originalText == value)
                    return;
                originalText = value;
                Text = value;
                OnNotifyPropertyChanged("OriginalText");
            }
        }

        ObservableCollection<ContextMenuItem> subItems;
        public ObservableCollection<ContextMenuItem> SubItems
        {
            get
            {
                // Created on first read, so SubItems never returns null. Assigning null makes the
                // next read create a fresh empty collection.
                if (subItems == null)
                {
                    subItems = new ObservableCollection<ContextMenuItem>();
                }

                return subItems;
            }
            set
            {
                if (subItems != value)
                {
                    subItems = value;
                    OnNotifyPropertyChanged("SubItems");
                }
            }
        }

        private void OnNotifyPropertyChanged(string ptopertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(ptopertyName));
            }
        }
    }
}
