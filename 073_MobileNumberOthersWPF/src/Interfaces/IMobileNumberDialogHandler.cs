using System.Collections.Generic;
using EmployeeService.Contracts.DTOs;
using MobileNumberOthersWPF.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace MobileNumberOthersWPF.Interfaces
{
    /// <summary>
    /// Opens the edit and history dialogs of the other mobile numbers.
    /// </summary>
    public interface IMobileNumberDialogHandler
    {
        DialogResult<MobileNumberOther> ShowEditMobileNumber(MobileNumberOther value, List<EmployeeSimpleDTO> employees, string title, Theme theme);
        System.Windows.Forms.DialogResult ShowMobileNumberHistory(int companyId, int mobileNumberId, string title);
    }
}
