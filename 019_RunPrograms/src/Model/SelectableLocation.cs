using System.ComponentModel;

namespace RunPrograms.Model
{
    /// <summary>
    /// A location in the rule's location list with its tick. Setting IsSelected from code updates
    /// the check box.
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
                if (isSelected != value)
                {
                    isSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
