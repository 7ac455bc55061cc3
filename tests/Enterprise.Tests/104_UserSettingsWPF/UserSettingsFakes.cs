/*
 * Supplies the user settings tests with a recording error dialog and a setup that builds the
 * part's services over a StandIn. RecordingDialogHandler keeps every error collection a screen
 * passes to ShowErrors and throws for the other dialogs. UserSettingsSetup holds one StandIn,
 * exposes its configuration and the resource paths tests seed, and builds a new service,
 * repository, HttpClient and mapper on every call. Disposing the setup disposes the StandIn.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using UserSettingsWPF.Configurations;
using UserSettingsWPF.Repositories;
using UserSettingsWPF.Services;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.UserSettings
{
    /// <summary>Records the error dialogs a screen asks for.</summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        /// <summary>
        /// Each entry is either a Dictionary&lt;string, List&lt;ErrorDTO&gt;&gt; keyed by row label
        /// or, from the message overload, a bare List&lt;ErrorDTO&gt;. Tests tell the two apart by
        /// type.
        /// </summary>
        public List<object> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // The message is not recorded, only its errors.
            Shown.Add(errors);
            return null;
        }

        /// <summary>
        /// The history dialogs and the Error overloads throw NotSupportedException, so an
        /// unexpected call fails the test.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
    }

    /// <summary>The screens' services on their real repositories against the local stand-in.</summary>
    internal sealed class UserSettingsSetup : IDisposable
    {
        /// <summary>
        /// Paths the tests seed and read through StandIn.Seed and StandIn.Stored; unlike the speed
        /// dial paths, they carry no company id.
        /// </summary>
        public const string Keys = "/office/UserSettings/v1/UserSettings";
        public const string Groups = "/office/UserSettings/v1/UserSettingGroups";
        public const string Links = "/office/UserSettings/v1/UserSettingGroupLinks";

        public StandIn StandIn { get; } = new StandIn();

        public IConfiguration Configuration => StandIn.Configuration;

        /// <summary>
        /// Static so the IoC test can register a mapper without a setup; each call builds a new
        /// configuration from UserSettingMapping.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<UserSettingMapping>()).CreateMapper();

        /// <summary>
        /// Each call returns a new service on a new repository and HttpClient, all reading the
        /// StandIn's configuration.
        /// </summary>
        public SettingKeyService SettingKeys() =>
            new SettingKeyService(new SettingKeyRepository(new HttpClient(), Configuration), Mapper());

        public UserSettingGroupService GroupService() =>
            new UserSettingGroupService(new UserSettingGroupRepository(new HttpClient(), Configuration), Mapper());

        public UserSettingGroupLinkService LinkService() =>
            new UserSettingGroupLinkService(new UserSettingGroupLinkRepository(new HttpClient(), Configuration), Mapper());

        /// <summary>
        /// Tests create the setup with using, and this releases its StandIn.
        /// </summary>
        public void Dispose() => StandIn.Dispose();
    }
}
