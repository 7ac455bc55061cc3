/*
 * Wraps a company location presenter with a selection flag that raises PropertyChanged, so a bound
 * tick box and the code reading IsSelected stay in step; ID and Name are read from Item.Location
 * on every access.
 */
namespace MessageTemplates.Model
{
    using System.ComponentModel;

    /// <summary>
    /// A company location with a tick box in the details screen's location list.
    /// </summary>
    public class SelectableLocation<T> : INotifyPropertyChanged where T : CompanyLocationPresenter
    {
        private bool isSelected;

        public SelectableLocation(T item)
        {
            Item = item;
        }

        public T Item { get; }

        public int ID => Item.Location.ID;

        public string Name => Item.Location.Name;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // Raises the event on every set, even when the value is unchanged.
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
