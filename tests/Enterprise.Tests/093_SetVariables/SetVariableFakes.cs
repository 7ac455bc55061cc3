using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.SetVariableServiceAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using SetVariables.Configurations;
using SetVariables.Interfaces;
using SetVariables.Presentations;
using SetVariables.ViewModels;
using SetVariablesService.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.SetVariables
{
    /// <summary>Answers the edit dialog with Answer after applying Edit to the row.</summary>
    internal class EditDialog : ISetVariableDialog
    {
        /// <summary>
        /// A public field, so tests switch the answer between dialog openings; it starts as OK.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        /// <summary>
        /// By default the row is left as the screen built it.
        /// </summary>
        public Action<SetVariableModel> Edit = _ => { };
        /// <summary>
        /// Each history request is kept as company, variable id and title, in call order.
        /// </summary>
        public List<(int CompanyId, int Id, string Title)> HistoryShown { get; } = new();

        /// <summary>
        /// Edits the given model in place and answers with that same object, as a task that is
        /// already complete.
        /// </summary>
        public Task<DialogResult<SetVariableModel>> ShowEditSetVariable(SetVariableModel model, string title, Theme theme)
        {
            Edit(model);
            return Task.FromResult(new DialogResult<SetVariableModel>(Answer, model));
        }

        public void ShowSetVariableHistory(int companyId, int setVariableId, string title) => HistoryShown.Add((companyId, setVariableId, title));
    }

    /// <summary>Records the grouped errors the list shows; the other dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// One entry per ShowErrors call, so the count tells how many times the dialog opened and
        /// each entry holds that call's errors grouped by key.
        /// </summary>
        public List<Dictionary<string, List<Error>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null)
        {
            Shown.Add(errors);
            return null;
        }

        /// <summary>
        /// All other overloads throw, so a screen that uses them fails the test.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    /// <summary>A window manager with no windows (WPF is absent where the tests run).</summary>
    internal class NoWindows : IWindowManager
    {
        /// <summary>
        /// Both members throw, so no test can open a window through this manager.
        /// </summary>
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();
    }

    internal static class SetVariableSetup
    {
        public const string Path = "/setvariable/api/v1/SetVariable";

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<SetvariableMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The value is "v" plus the id; for example, id 3 gives "v3", which the deletion test
        /// reads back.
        /// </summary>
        public static object Row(int companyId, int id, decimal extension, string name) =>
            new { id, companyId, extension, name, value = "v" + id };

        /// <summary>
        /// companyId defaults to 3, and ExtensionStartNo is 100.
        /// </summary>
        public static SetVariableListViewModel List(StandIn standIn, ShownErrors errors, EditDialog dialog, int companyId = 3) =>
            new SetVariableListViewModel(standIn.Configuration, new EventAggregator(), new SetvariableAPIClient(new HttpClient(), standIn.Configuration), errors, dialog, Mapper())
            {
                CompanyId = companyId,
                ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 100 }
            };
    }
}
