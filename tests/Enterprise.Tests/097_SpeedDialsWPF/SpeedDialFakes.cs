/*
 * Builds the speed dial screens and services over a StandIn host so tests can drive them from load
 * to save. EditDialogs takes the place of the edit dialogs: it runs the test's Edit action on the
 * row it is handed and answers with Answer. ShownErrors keeps every error collection a screen
 * reports. SpeedDialSetup owns one StandIn, one ShownErrors and one EditDialogs, and hands the
 * same two recorders to every view model it makes. A test therefore sets Dialogs before it
 * triggers an edit and reads Errors.Shown afterwards. Disposing the setup disposes the StandIn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Configurations;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.Repositories;
using SpeedDialsWPF.Services;
using SpeedDialsWPF.ViewModels;
using Telerik.Windows.Controls;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.SpeedDials
{
    /// <summary>Answers every edit dialog with Answer after applying Edit to the row.</summary>
    internal class EditDialogs : ISpeedDialDialogHandler
    {
        /// <summary>
        /// Result reported for every edit. The cancelled-edit test in SpeedDialTests sets Cancel
        /// here and expects the row back as it was.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        /// <summary>
        /// Runs on the row object the screen passed in, before the answer is built, so its changes
        /// are what the screen gets back. By default it does nothing.
        /// </summary>
        public Action<object> Edit = _ => { };

        /// <summary>
        /// Shared by the three edit methods: it applies Edit and then puts the same value it was
        /// given into the result with the current Answer.
        /// </summary>
        private DialogResult<T> Answered<T>(T value)
        {
            Edit(value);
            return new DialogResult<T>(Answer, value);
        }

        public DialogResult<SpeedDialPhoneBook> ShowEditPhoneBook(SpeedDialPhoneBook value, string title, Theme theme) => Answered(value);
        public DialogResult<SpeedDial> ShowEditSpeedDial(SpeedDial value, List<SpeedDialPhoneBook> phoneBooks, string title, Theme theme) => Answered(value);
        public DialogResult<SpeedDialPhoneBookExtension> ShowEditExtension(SpeedDialPhoneBookExtension value, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, string title, Theme theme) => Answered(value);
        /// <summary>
        /// The batch-add and history dialogs throw, so a test that reaches one of them fails
        /// instead of passing silently.
        /// </summary>
        public DialogResult ShowSpeedDialPhoneBookExtensionBatchAdd(int companyId, List<SpeedDialPhoneBookExtension> phoneBookExtensions, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, Theme theme) => throw new NotSupportedException();
        public DialogResult ShowSpeedDialHistory(int companyId, int speedDialId, string title = null) => throw new NotSupportedException();
        public DialogResult ShowSpeedDialPhoneBookHistory(int companyId, int speedDialPhoneBookId, string title = null) => throw new NotSupportedException();
        public DialogResult ShowSpeedDialPhoneBookExtensionHistory(int companyId, int speedDialPhoneBookExtensionId, string title = null) => throw new NotSupportedException();
    }

    /// <summary>Records the grouped errors the screens show; the other dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// One entry per ShowErrors call, in call order; keys are the row labels a screen groups
        /// errors under, such as "Bo - 2" in SpeedDialTests.
        /// </summary>
        public List<Dictionary<string, List<ErrorDTO>>> Shown { get; } = new();

        /// <summary>
        /// Stores the dictionary it receives, so Shown[i][key] gives the errors a screen listed for
        /// that row.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Wraps the message-and-list form into a one-key dictionary keyed by the message, so
            // tests read both overloads the same way through Shown.
            Shown.Add(new Dictionary<string, List<ErrorDTO>> { [message] = errors });
            return null;
        }

        /// <summary>
        /// The history dialogs and the presentation-Error overloads throw, because none of the
        /// tested paths should open them.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
    }

    /// <summary>The part's own services and repositories over the local service stand-in.</summary>
    internal sealed class SpeedDialSetup : IDisposable
    {
        /// <summary>
        /// Base path of the contact API. Tests append a resource name and a company id to it, for
        /// example Contact + "/SpeedDials/3" for company 3.
        /// </summary>
        public const string Contact = "/office/Contact/v1";
        public StandIn StandIn { get; } = new StandIn();
        public ShownErrors Errors { get; } = new ShownErrors();
        public EditDialogs Dialogs { get; } = new EditDialogs();
        /// <summary>
        /// Built once per setup from the SpeedDialMapping profile and shared by all three services.
        /// </summary>
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<SpeedDialMapping>()).CreateMapper();

        /// <summary>
        /// Every repository and view model made here gets the StandIn's configuration.
        /// </summary>
        private IConfiguration configuration => StandIn.Configuration;
        /// <summary>
        /// A new HttpClient on every read, so each repository gets its own client.
        /// </summary>
        private HttpClient Client => new HttpClient();
        /// <summary>
        /// Each access builds a fresh service on a fresh repository, so two accesses never share
        /// one.
        /// </summary>
        public SpeedDialService SpeedDials => new SpeedDialService(new SpeedDialRepository(Client, configuration), mapper);
        public SpeedDialPhoneBookService PhoneBooks => new SpeedDialPhoneBookService(new SpeedDialPhoneBookRepository(Client, configuration), mapper);
        public SpeedDialPhoneBookExtensionService Extensions => new SpeedDialPhoneBookExtensionService(new SpeedDialPhoneBookExtensionRepository(Client, configuration), mapper);

        /// <summary>
        /// Company 3 matches the paths the tests seed. ProgramDefinition starts empty; the
        /// new-speed-dial test replaces it with one that carries ExtensionStartNo.
        /// </summary>
        public SpeedDialListViewModel SpeedDialList(int companyId = 3) =>
            new SpeedDialListViewModel(configuration, new EventAggregator(), SpeedDials, PhoneBooks, Errors, Dialogs)
            { CompanyId = companyId, ProgramDefinition = new ProgramDefinition() };

        public SpeedDialPhoneBooksViewModel PhoneBookList(int companyId = 3) =>
            new SpeedDialPhoneBooksViewModel(configuration, new EventAggregator(), PhoneBooks, Errors, Dialogs) { CompanyId = companyId };

        /// <summary>
        /// The extension screen also names phone books and SIP extensions, so it gets the phone
        /// book service and a SIPExtensionRepository on the same configuration.
        /// </summary>
        public SpeedDialPhoneBookExtensionListViewModel ExtensionList(int companyId = 3) =>
            new SpeedDialPhoneBookExtensionListViewModel(configuration, new EventAggregator(), Extensions, PhoneBooks,
                new SIPExtensionRepository(Client, configuration), Errors, Dialogs) { CompanyId = companyId };

        /// <summary>A stored property by name in any case (the repositories write the DTOs' own names).</summary>
        public static string Value(JsonObject item, string name) =>
            item.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();

        /// <summary>
        /// Tests own a setup through IDisposable or using, and this releases its StandIn.
        /// </summary>
        public void Dispose() => StandIn.Dispose();
    }
}
