using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Employees.Repositories;
using Enterprise.Tests.ServicesStandIn;
using MobileNumberOthersWPF.Configurations;
using MobileNumberOthersWPF.Interfaces;
using MobileNumberOthersWPF.Presentations;
using MobileNumberOthersWPF.Repositories;
using MobileNumberOthersWPF.Services;
using MobileNumberOthersWPF.ViewModels;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.MobileNumberOthers
{
    /// <summary>Answers the edit dialog with Answer after applying Edit to the row.</summary>
    internal class EditDialog : IMobileNumberDialogHandler
    {
        /// <summary>
        /// By default the dialog answers OK and Edit changes nothing, so a new row is accepted as
        /// the screen created it.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<MobileNumberOther> Edit = _ => { };

        public DialogResult<MobileNumberOther> ShowEditMobileNumber(MobileNumberOther value, List<EmployeeSimpleDTO> employees, string title, Theme theme)
        {
            // Edit runs on the very instance the screen passed, so its changes are in the row the
            // screen gets back.
            Edit(value);
            return new DialogResult<MobileNumberOther>(Answer, value);
        }

        /// <summary>
        /// History is not used by these tests; reaching it throws and fails the test.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowMobileNumberHistory(int companyId, int mobileNumberId, string title) => throw new NotSupportedException();
    }

    /// <summary>Records the errors the screen shows; the history dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// Holds one entry per ShowErrors call, in call order.
        /// </summary>
        public List<Dictionary<string, List<ErrorDTO>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // The message becomes the single key, so both overloads can be inspected through Shown
            // alike.
            Shown.Add(new Dictionary<string, List<ErrorDTO>> { [message] = errors });
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
    }

    /// <summary>The part's own service and repository and the Employees part's client over the local service stand-in.</summary>
    internal sealed class MobileNumberOtherSetup : IDisposable
    {
        public const string Numbers = "/office/Contact/v1/MobileNumberOthers";
        public StandIn StandIn { get; } = new StandIn();
        public ShownErrors Errors { get; } = new ShownErrors();
        public EditDialog Dialog { get; } = new EditDialog();
        /// <summary>
        /// The mapper is built once per setup and shared by every screen List creates.
        /// </summary>
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<MobileNumberOtherMapping>()).CreateMapper();

        public MobileNumberOtherListViewModel List(int companyId = 3)
        {
            var configuration = StandIn.Configuration;
            var service = new MobileNumberOtherService(new MobileNumberOtherRepository(new HttpClient(), configuration), mapper);
            return new MobileNumberOtherListViewModel(configuration, new EventAggregator(), service, Errors,
                new EmployeeClient(new HttpClient(), configuration), Dialog) { CompanyId = companyId };
        }

        /// <summary>A stored property by name in any case.</summary>
        public static string Value(JsonObject item, string name) =>
            item.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();

        public void Dispose() => StandIn.Dispose();
    }
}
