/*
 * Declares the dialogs as overloads that differ only in how the rows or errors are passed in.
 * Every method returns a DialogResult typed by HistoryResult or ErrorsResult, so callers always
 * read the outcome in one shape.
 */
using CommonDTO;
using System;
using System.Collections.Generic;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;

namespace WPFDialogs.Interfaces
{
    /// <summary>
    /// The history and error dialogs that the parts open; implemented by DialogHandler.
    /// </summary>
    public interface IDialogHandler
    {
        /// <summary>
        /// Each of the three row forms comes twice: once with a DialogImage icon and once with a
        /// Uri. Both icon arguments are optional, so a call that passes neither must name one (for
        /// example icon:) for the compiler to choose between them.
        /// </summary>
        DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default);

        DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default);

        DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default);

        DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null);

        DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null);

        DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null);

        /// <summary>
        /// The error overloads take either Presentation.Error or ErrorDTO values. Only the ErrorDTO
        /// forms accept the int-keyed translations dictionary.
        /// </summary>
        DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Presentation.Error>> errors, string title = null);

        DialogResult<ErrorsResult> ShowErrors(string message, Presentation.Error error, string title = null);

        DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null);

        DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null);
    }
}
