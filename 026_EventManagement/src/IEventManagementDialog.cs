/*
 * Declares the dialogs the event type screens call: an event type editor that returns the chosen
 * value, and four error views that differ only in how the errors are passed, keyed by name or
 * under one message.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFDialogs.DialogResults;
using Error = WPFDialogs.Presentation.Error;

namespace EventManagement
{
    /// <summary>
    /// The dialogs the event type screens open; implemented by EventManagementDialog.
    /// </summary>
    public interface IEventManagementDialog
    {
        DialogResult<Presentations.MobileEventTypes> ShowEventType(Presentations.MobileEventTypes selectedValue, ObservableCollection<Presentations.MobileEventTypes> allEventTypes, string title, Telerik.Windows.Controls.Theme theme);

        /// <summary>
        /// Two overloads take presentation Error values and two take ErrorDTO; title is optional
        /// and null when left out.
        /// </summary>
        DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null);

        DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null);

        DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null);

        DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null);
    }
}
