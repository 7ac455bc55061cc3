/*
 * Declares the call that shows the detail dialog for one record, given the selectable companies,
 * the employees as id/name pairs, a Telerik theme and a title.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using EmployeeCompanyAccess.Presentation;

namespace EmployeeCompanyAccess.Interfaces.Dialogs;

public interface IEmployeeCompanyAccessDialog
{
    DialogResult<EmployeeCompany> ShowEmployeeCompanyAccessDetailDialog(EmployeeCompany value, List<elbeLix.Company> companies, List<KeyValuePair<int?, string>> employees, Theme TelerikTheme, string titel);
}
