/*
 * Declares the VelroRa dialogs. All are synchronous and return a DialogResult typed by what the
 * dialog creates or edits. Detail dialogs take the current value plus lists to choose from, and
 * every dialog takes a Telerik theme and a title. ShowUserChangePassword hands back the entered
 * password as a string.
 */
using System.Collections.Generic;
using EmployeeService.Contracts.DTOs;
using Telerik.Windows.Controls;
using VelroRa.Models;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;
using WPFDialogs.DialogResults;

namespace VelroRa.Interfaces
{
    public interface IVelroRaDialog
    {
        DialogResult<CreateUser> ShowCreateUserEmployee(List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title);
        DialogResult<string> ShowUserChangePassword(Theme telerikTheme, string title);
        DialogResult<CustomerLicense> ShowCustomerLicenseDetail(CustomerLicense value, List<Customer> customers, List<CancellationCategoryDTO> cancellationCategories, Theme telerikTheme, string title);
        DialogResult<UserLicense> ShowUserLicenseDetail(UserLicense value, List<User> users, List<CancellationCategoryDTO> cancellationCategories, Theme telerikTheme, string title);
        DialogResult<PhoneConnector> ShowPhoneConnectorDetail(PhoneConnector value, Theme telerikTheme, string title);
    }
}
