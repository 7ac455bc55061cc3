using System.ComponentModel;

namespace RunPrograms.Model
{
    /// <summary>
    /// An employee in the rule's employee list with its tick. Setting IsSelected from code updates
    /// the check box.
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
