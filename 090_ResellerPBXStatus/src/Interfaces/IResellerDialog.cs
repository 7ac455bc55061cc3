namespace ResellerPBXStatus.Interfaces
{
    #region using

    using EmployeeService.Contracts.DTOs;

    using ResellerPBXStatus.Presentations;

    using System.Collections.Generic;

    using Telerik.Windows.Controls;

    using WPFDialogs.DialogResults;

    #endregion

    /// <summary>
    /// Dialogs of the reseller status screens; implemented by ResellerDialog.
    /// </summary>
    public interface IResellerDialog
    {
        /// <summary>
        /// Edits the given row in place; OK returns it, Cancel or closing leaves the caller to
        /// restore it.
        /// </summary>
        DialogResult<ResellerMobile> ShowResellerMobileDetail(ResellerMobile resellerMobile, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title);
    }
}
