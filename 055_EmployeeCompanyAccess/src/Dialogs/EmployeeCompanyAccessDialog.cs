/*
 * Opens the employee-company detail dialog. Each call builds a new detail view model from the
 * injected event aggregator and window manager, passes it the record, the selectable companies and
 * employees, a theme and a title, and returns its result.
 */
using Caliburn.Micro;
using EmployeeCompanyAccess.Interfaces.Dialogs;
using System.Collections.Generic;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;
using EmployeeCompanyAccess.ViewModels.Dialogs;
using EmployeeCompanyAccess.Presentation;

namespace EmployeeCompanyAccess.Dialogs;

public class EmployeeCompanyAccessDialog: IEmployeeCompanyAccessDialog
{
    private readonly IEventAggregator eventAggregator;
    private readonly IWindowManager windowManager;

    public EmployeeCompanyAccessDialog(IEventAggregator eventAggregator,
            IWindowManager windowManager)
    {
        this.eventAggregator = eventAggregator;
        this.windowManager = windowManager;
    }

    public DialogResult<EmployeeCompany> ShowEmployeeCompanyAccessDetailDialog(EmployeeCompany value, List<elbeLix.Company> companies, List<KeyValuePair<int?, string>> employees, Theme telerikTheme, string titel)
    {
        // Constructed with new, so each dialog gets a fresh view model, independent of how the
        // container registers that type.
        EmployeeCompanyAccessDetailViewModel dialog = new EmployeeCompanyAccessDetailViewModel(eventAggregator, windowManager);
        return dialog.Show(value, companies, employees, telerikTheme, titel);
    }
}
