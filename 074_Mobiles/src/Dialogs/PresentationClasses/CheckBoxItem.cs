/*
 * Wraps one value of type T for a check box list. Its display text is fixed at construction, while
 * IsChecked, IsEnabled and IsVisible raise PropertyChanged when set so bound views refresh.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Mobiles.Dialogs.PresentationClasses
{
    /// <summary>
    /// An item with a check box in a pick list; Text is the item's text from the given function.
    /// </summary>
    public class CheckBoxItem<T> : INotifyPropertyChanged
    {
        private bool isChecked;
        private bool isEnabled = true;
        private Visibility isVisible = Visibility.Visible;

        public CheckBoxItem(T item, Func<T, string> text)
        {
            Item = item;
            // Without a text function the item's ToString is used, and a null item gives null
            // text; Text never changes after this.
            Text = text != null ? text(item) : item?.ToString();
        }

        public T Item { get; }
        public string Text { get; }

        public bool IsChecked
        {
            get => isChecked;
            // The event is raised on every set, even when the value is unchanged.
            set { isChecked = value; NotifyOfPropertyChange(nameof(IsChecked)); }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set { isEnabled = value; NotifyOfPropertyChange(nameof(IsEnabled)); }
        }

        public Visibility IsVisible
        {
            get => isVisible;
            set { isVisible = value; NotifyOfPropertyChange(nameof(IsVisible)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
