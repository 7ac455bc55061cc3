/*
 * Holds an employee in a public field for binding; PropertyChanged is declared, but no code in
 * this class raises it.
 */
using System.ComponentModel;
using Communicator.Services.DTO;

namespace RunPrograms.Model
{
    /// <summary>
    /// Wraps an employee for binding.
    /// </summary>
    public class EmployeePresenter : INotifyPropertyChanged
    {
        public Employee Employee;

        public EmployeePresenter(Employee employee)
        {
            Employee = employee;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
