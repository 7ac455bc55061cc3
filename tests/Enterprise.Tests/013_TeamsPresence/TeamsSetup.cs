/*
 * Shared helpers for the Teams tests: a dialog handler that records the error dialogs a screen
 * asks for, and a factory for the AutoMapper mapper built from the Teams mapping profile. Screens
 * get the handler through IDialogHandler, and tests read Shown to check that no error was
 * reported. Each call to Mapper builds a separate mapper, so tests share no mapper instance.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using CommonDTO;
using TeamsPresence.Configurations;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.Teams
{
    /// <summary>
    /// Records the error dialogs a screen asks for; the history dialogs are not used by these screens.
    /// </summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        /// <summary>
        /// Holds one entry per ShowErrors call, in call order. Each entry is the dictionary the
        /// screen passed, kept by reference and not copied.
        /// </summary>
        public List<Dictionary<string, List<WPFDialogs.Presentation.Error>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            Shown.Add(errors);
            // No dialog is shown and no result is built, so a caller reading the result gets null.
            return null;
        }

        /// <summary>
        /// Every other overload throws NotSupportedException. A screen that reaches a history
        /// dialog or another ShowErrors form therefore fails the test.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    internal static class TeamsSetup
    {
        /// <summary>
        /// Only TeamsMappingConfiguration is added, so mappings defined in other profiles are not
        /// available to the code under test.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<TeamsMappingConfiguration>()).CreateMapper();
    }
}
