// Stand-in for Caliburn.Micro 3: an observable collection that can add many items with one
// notification and be told to refresh its bindings.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Caliburn.Micro
{
    public class BindableCollection<T> : ObservableCollection<T>
    {
        public BindableCollection()
        {
        }

        public BindableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>Adds the items and raises one Reset instead of one change per item.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items)
                Items.Add(item);
            Refresh();
        }

        /// <summary>Tells the bindings that the whole collection may have changed.</summary>
        public void Refresh()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
