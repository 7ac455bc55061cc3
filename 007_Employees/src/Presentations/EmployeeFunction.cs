using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EmployeeService.Contracts.DTOs;
using Employees.ViewModels.Dialogs;

namespace Employees.Presentations;
/// <summary>
/// Adds change notification on top of the DTO. It only notifies for ViewModel and does no state
/// tracking, so edits here never mark anything Modified.
/// </summary>
public class EmployeeFunction : EmployeeFunctionDTO, INotifyPropertyChanged
{
    private EmployeeWizardViewModel viewModel;
    [ReadOnly(true)]
    [Display(AutoGenerateField = false)]
    public EmployeeWizardViewModel ViewModel 
    {
        get => this.viewModel;
        set
        {
            if (this.viewModel == value)
                return;
            this.viewModel = value;
            NotifyPropertyChanged("ViewModel");

        }
    }

    #region Public events
  
    /// <summary>
    /// This event occurs when any notifiyable property (via NotifyPropertyChanged) of this class has been changed
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Private methods
    /// <summary>
    /// Internal event method to notify subscribers if a notifiyable property changed
    /// </summary>
    /// <param name="propertyName">The name of the property which has been changed (If left empty this will be automaticly be the real property name, because of the attribute [CallerMemberName]</param>
    protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion
}
