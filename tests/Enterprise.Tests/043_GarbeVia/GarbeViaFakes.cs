/*
 * Fakes for the two dialog interfaces the screens take. ErrorRecorder keeps the arguments of the
 * last error dialog in public fields for assertions and returns null from every call.
 * MappingDialog runs a test-set edit on the row it is shown and returns that same row with a
 * test-set answer.
 */
using System;
using System.Collections.Generic;
using CommonDTO;
using GarbeVia.Interfaces;
using GarbeVia.Models;
using GarbeVia.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.GarbeVia
{
    /// <summary>Records the errors the screens show; the other dialogs are not used.</summary>
    internal class ErrorRecorder : IDialogHandler
    {
        /// <summary>
        /// Both message overloads write this field, so it holds the message of whichever ran last.
        /// </summary>
        public string Message;
        /// <summary>
        /// Filled only by the overload that takes a message and a flat list.
        /// </summary>
        public List<ErrorDTO> Errors;
        /// <summary>
        /// Filled by the overload that takes errors grouped under string keys; the mapping tests
        /// look it up by row id.
        /// </summary>
        public Dictionary<string, List<ErrorDTO>> Grouped;
        public WPFDialogs.Presentation.Error Error;

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Message = message; Errors = errors; return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Grouped = errors; return null; }
        /// <summary>
        /// Ignored; this overload records nothing.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => null;
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) { Message = message; Error = error; return null; }
        /// <summary>
        /// The history dialogs record nothing and return null.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => null;
    }

    /// <summary>
    /// Plays the user in the mapping dialog: Edit changes the row in place, then the dialog answers
    /// with Answer.
    /// </summary>
    internal class MappingDialog : IBraraLiaDialog
    {
        /// <summary>
        /// OK by default, so the dialog confirms unless a test changes this.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<ProductCloudFactoryMapping> Edit = _ => { };

        public DialogResult<ProductCloudFactoryMapping> ShowProductCloudFactoryMappingDetail(ProductCloudFactoryMapping value, List<Item> products, List<Item> cfProducts, Theme telerikTheme, string title)
        {
            // The row itself is edited, not a copy, so on Cancel the screen has to undo the change
            // by itself.
            Edit(value);
            return new DialogResult<ProductCloudFactoryMapping>(Answer, value);
        }

        public DialogResult<CustomerSubscription> ShowCustomerSubscriptionDetail(CustomerSubscription value, Theme telerikTheme, string title) => null;
    }
}
