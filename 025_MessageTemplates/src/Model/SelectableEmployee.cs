/*
 * Wraps an employee presenter with a selection flag that raises PropertyChanged, so a bound tick
 * box and the code reading IsSelected stay in step; ID and EmployeeName are read from
 * Item.Employee on every access.
 */
namespace MessageTemplates.Model
{
    using System.ComponentModel;

    /// <summary>
    /// An employee with a tick box in the details screen's employee list.
    /// </summary>
    public class SelectableEmployee<T> : INotifyPropertyChanged where T : EmployeePresenter
    {
        private bool isSelected;

        public SelectableEmployee(T item)
        {
            Item = item;
        }

        public T Item { get; }

        public int ID => Item.Employee.ID;

        public string EmployeeName => Item.Employee.Name;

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
