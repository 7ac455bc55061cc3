/*
 * Declares the dialogs the Employees module opens. Each returns a DialogResult wrapping a result
 * type specific to that dialog, and only the password reset is asynchronous.
 */
using Employees.Dialogs.DialogResults;
using Employees.Presentations;
using Employees.Presentations.Dialog;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;

namespace Employees.Dialogs
{
    public interface IEmployeeDialogs
    {
        DialogResult<Event> ShowPlanClosing(Employee employee);

        /// <summary>
        /// Takes a list, so a single dialog can reset passwords for several employees at once.
        /// </summary>
        Task<DialogResult<ResetPasswordResults>> ShowResetPassword(List<Employee> employee);

        DialogResult<CopyToWhiteLabelResults> ShowCopyToWhiteLabel(Employee employee, List<WLOperators> wls);

        DialogResult<SetAccessLevelResults> ShowSetAccessLevel(Employee employee, ObservableCollection<AccessLevelDTO> accessLevels);

        DialogResult<EmployeeWizardResults> ShowEmployeeWizard(int companyId, Caliburn.Micro.IEventAggregator eventAggr);
    }
}
