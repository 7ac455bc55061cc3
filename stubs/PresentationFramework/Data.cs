// Stands in for WPF's PresentationFramework under Mono (which ships no WPF): the collection views
// that view models filter and sort their lists through (RoleSystem's company filter, the employee
// pickers of the message and run-program details). They do their real work: a view holds the
// source's items that pass its filter, in the order of its sort descriptions.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows.Data
{
    public delegate void FilterEventHandler(object sender, FilterEventArgs e);

    /// <summary>Asks whether an item passes a view source's filter.</summary>
    public class FilterEventArgs : EventArgs
    {
        internal FilterEventArgs(object item)
        {
            Item = item;
            Accepted = true;
        }

        public object Item { get; }

        public bool Accepted { get; set; }
    }

    /// <summary>Gives a view over its Source, filtered by its Filter event and sorted by its sort descriptions.</summary>
    public class CollectionViewSource : DependencyObject
    {
        private static readonly ConditionalWeakTable<object, ListCollectionView> defaultViews = new ConditionalWeakTable<object, ListCollectionView>();
        private object source;

        public event FilterEventHandler Filter;

        public SortDescriptionCollection SortDescriptions { get; } = new SortDescriptionCollection();

        public object Source
        {
            get { return source; }
            set
            {
                source = value;
                View = value is IEnumerable items ? new ListCollectionView(items, SortDescriptions) { Filter = Accepts } : null;
            }
        }

        public ICollectionView View { get; private set; }

        /// <summary>The one view that the collection's users share.</summary>
        public static ICollectionView GetDefaultView(object source)
        {
            return source is IEnumerable items ? defaultViews.GetValue(source, s => new ListCollectionView(items, new SortDescriptionCollection())) : null;
        }

        private bool Accepts(object item)
        {
            var args = new FilterEventArgs(item);
            Filter?.Invoke(this, args);
            return args.Accepted;
        }
    }

    /// <summary>The items of a source that pass the filter, sorted; built again by Refresh and when the source changes.</summary>
    public class ListCollectionView : CollectionView, ICollectionView
    {
        private readonly List<object> items = new List<object>();
        private Predicate<object> filter;
        private int currentPosition = -1;

        internal ListCollectionView(IEnumerable source, SortDescriptionCollection sortDescriptions)
        {
            SourceCollection = source;
            SortDescriptions = sortDescriptions;
            ((INotifyCollectionChanged)sortDescriptions).CollectionChanged += (s, e) => Refresh();
            // Any change to the source rebuilds the whole view and raises Reset, whereas WPF
            // applies the single add, remove or move and raises that action.
            if (source is INotifyCollectionChanged changing)
                changing.CollectionChanged += (s, e) => Refresh();
            Refresh();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event EventHandler CurrentChanged;

        public event CurrentChangingEventHandler CurrentChanging;

        public IEnumerable SourceCollection { get; }

        public SortDescriptionCollection SortDescriptions { get; }

        public Predicate<object> Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                Refresh();
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        public bool CanFilter
        {
            get { return true; }
        }

        public bool CanSort
        {
            get { return true; }
        }

        public bool CanGroup
        {
            // Grouping is not done here: GroupDescriptions is kept but never read, and Groups is
            // always null, while WPF's ListCollectionView can group.
            get { return false; }
        }

        public CultureInfo Culture { get; set; }

        public ObservableCollection<GroupDescription> GroupDescriptions { get; } = new ObservableCollection<GroupDescription>();

        public ReadOnlyObservableCollection<object> Groups
        {
            get { return null; }
        }

        public object CurrentItem
        {
            get { return currentPosition >= 0 && currentPosition < items.Count ? items[currentPosition] : null; }
        }

        public int CurrentPosition
        {
            get { return currentPosition; }
        }

        public bool IsCurrentAfterLast
        {
            get { return currentPosition >= items.Count; }
        }

        public bool IsCurrentBeforeFirst
        {
            get { return currentPosition < 0; }
        }

        public void Refresh()
        {
            IEnumerable<object> passed = SourceCollection.Cast<object>().Where(i => filter == null || filter(i));
            IOrderedEnumerable<object> sorted = null;
            foreach (SortDescription sort in SortDescriptions)
            {
                // Keys are compared with Comparer<object>.Default, so Culture is ignored, unlike
                // WPF, which compares string keys by the view's culture.
                Func<object, object> key = i => TypeDescriptor.GetProperties(i)[sort.PropertyName]?.GetValue(i);
                if (sorted == null)
                    sorted = sort.Direction == ListSortDirection.Ascending ? passed.OrderBy(key, Comparer<object>.Default) : passed.OrderByDescending(key, Comparer<object>.Default);
                else
                    sorted = sort.Direction == ListSortDirection.Ascending ? sorted.ThenBy(key, Comparer<object>.Default) : sorted.ThenByDescending(key, Comparer<object>.Default);
            }
            items.Clear();
            items.AddRange(sorted ?? passed);
            // Each rebuild puts the current item back on the first item, or before the first when
            // the view is empty, whereas WPF keeps the old current item where it still passes.
            currentPosition = items.Count > 0 ? 0 : -1;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IDisposable DeferRefresh()
        {
            // Refreshes still happen while this deferral is held, unlike in WPF, which holds them
            // back until Dispose; here Dispose only adds one more rebuild.
            return new Deferral(this);
        }

        public bool Contains(object item)
        {
            return items.Contains(item);
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToList().GetEnumerator();
        }

        public bool MoveCurrentTo(object item)
        {
            return MoveCurrentToPosition(items.IndexOf(item));
        }

        public bool MoveCurrentToFirst()
        {
            return MoveCurrentToPosition(0);
        }

        public bool MoveCurrentToLast()
        {
            return MoveCurrentToPosition(items.Count - 1);
        }

        public bool MoveCurrentToNext()
        {
            return MoveCurrentToPosition(currentPosition + 1);
        }

        public bool MoveCurrentToPrevious()
        {
            return MoveCurrentToPosition(currentPosition - 1);
        }

        public bool MoveCurrentToPosition(int position)
        {
            var changing = new CurrentChangingEventArgs();
            CurrentChanging?.Invoke(this, changing);
            if (changing.Cancel)
                return false;
            // Out-of-range positions are clamped to -1..Count, whereas WPF throws
            // ArgumentOutOfRangeException for positions below -1 or above Count.
            currentPosition = Math.Max(-1, Math.Min(position, items.Count));
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            return CurrentItem != null;
        }

        private sealed class Deferral : IDisposable
        {
            private readonly ListCollectionView view;

            public Deferral(ListCollectionView view)
            {
                this.view = view;
            }

            public void Dispose()
            {
                view.Refresh();
            }
        }
    }
}
