/*
 * Declares the speed dial module's dialogs. Edit dialogs take the row, a title and a Telerik
 * Theme, and return a DialogResult typed by that row. The batch add and history dialogs return the
 * untyped DialogResult.
 */
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SpeedDialsWPF.Interfaces
{
    /// <summary>
    /// Opens the speed dial, phone book and phone book extension dialogs.
    /// </summary>
    public interface ISpeedDialDialogHandler
    {
        DialogResult<SpeedDialPhoneBook> ShowEditPhoneBook(SpeedDialPhoneBook value, string title, Theme theme);
        /// <summary>
        /// Choice lists come from the caller: phone books here, and phone books plus a company's
        /// SIP extensions for ShowEditExtension. They must be loaded before the dialog opens.
        /// </summary>
        DialogResult<SpeedDial> ShowEditSpeedDial(SpeedDial value, List<SpeedDialPhoneBook> phoneBooks, string title, Theme theme);
        DialogResult<SpeedDialPhoneBookExtension> ShowEditExtension(SpeedDialPhoneBookExtension value, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, string title, Theme theme);
        DialogResult ShowSpeedDialPhoneBookExtensionBatchAdd(int companyId, List<SpeedDialPhoneBookExtension> phoneBookExtensions, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, Theme theme);
        /// <summary>A null title shows the translated "History".</summary>
        DialogResult ShowSpeedDialHistory(int companyId, int speedDialId, string title = null);
        /// <summary>
        /// History dialogs take the company and record ids rather than a row.
        /// </summary>
        DialogResult ShowSpeedDialPhoneBookHistory(int companyId, int speedDialPhoneBookId, string title = null);
        DialogResult ShowSpeedDialPhoneBookExtensionHistory(int companyId, int speedDialPhoneBookExtensionId, string title = null);
    }
}
