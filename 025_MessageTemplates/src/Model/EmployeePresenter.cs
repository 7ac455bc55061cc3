/*
 * Wraps an Employee DTO in a public field so it can be shown as a row in the employee list, and
 * implements INotifyPropertyChanged through a private helper that raises PropertyChanged for a
 * given name.
 */
namespace MessageTemplates.Model
{
    using System.ComponentModel;

    using Communicator.Services.DTO;

    public class EmployeePresenter : INotifyPropertyChanged
    {
        public Employee Employee;

        public EmployeePresenter(Employee employee)
        {
            Employee = employee;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
