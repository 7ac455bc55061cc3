/*
 * Shared fixtures for the release tests. ErrorRecorder captures what the error dialogs would show,
 * and AnsweringDialogs answers the product and webhook detail dialogs with a fixed result.
 * ReleaseSetup wires the real services and repositories to one StandIn that holds two products.
 * Each test creates and disposes its own ReleaseSetup, so stored data always starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Configurations;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.Repositories;
using ReleaseNotesWPF.Services;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.ReleaseNotes
{
    /// <summary>
    /// Records the keys or messages each error dialog would show.
    /// </summary>
    internal class ErrorRecorder : IDialogHandler
    {
        /// <summary>
        /// One entry per dialog call, each a list of strings, so tests can compare text directly.
        /// </summary>
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Only each ErrorDTO's Message is kept; the message and title arguments are dropped.
            Shown.Add(errors.ConvertAll(x => x.Message));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            // For the grouped overload only the dictionary keys are recorded, not the Error lists
            // under them.
            Shown.Add(new List<string>(errors.Keys));
            return null;
        }

        /// <summary>
        /// The remaining overloads throw, so an unexpected dialog surfaces as a test failure.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Answers the detail dialogs with a set response, as the user closing them would.
    /// </summary>
    internal class AnsweringDialogs : IReleaseDialogHandler
    {
        /// <summary>
        /// OK by default; set it to Cancel to act like a user closing the dialog without
        /// confirming.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer { get; set; } = System.Windows.Forms.DialogResult.OK;

        /// <summary>
        /// Gives back the value it was handed with the set answer, so the screen receives whatever
        /// it passed in.
        /// </summary>
        public DialogResult<Software> ShowSoftwareDetailDialog(Software value, Theme TelerikTheme, string titel) =>
            new DialogResult<Software>(Answer, value);

        public DialogResult<ReleaseWebhook> ShowReleaseWebhookDetailDialog(ReleaseWebhook value, List<Software> softwares, Theme TelerikTheme, string titel) =>
            new DialogResult<ReleaseWebhook>(Answer, value);
    }

    /// <summary>The release screens' services on their real repositories against the local stand-in, with two products kept.</summary>
    internal sealed class ReleaseSetup : IDisposable
    {
        /// <summary>
        /// Base route of release notes, shared by seeding and by the Stored checks.
        /// </summary>
        public const string Notes = "/office/releases/v1/ReleaseNotes";

        public StandIn StandIn { get; } = new StandIn();
        public ErrorRecorder Errors { get; } = new ErrorRecorder();
        public IConfiguration Configuration => StandIn.Configuration;
        /// <summary>
        /// Uses the real ReleaseNoteMappingConfiguration profile, built once per setup.
        /// </summary>
        public IMapper Mapper { get; } = new MapperConfiguration(c => c.AddProfile<ReleaseNoteMappingConfiguration>()).CreateMapper();
        public IEventAggregator Events { get; } = new EventAggregator();

        /// <summary>
        /// Products 1 Desk and 2 Mobile are seeded in every setup. Tests rely on these ids and
        /// names for SoftwareName and for the first-product default.
        /// </summary>
        public ReleaseSetup() =>
            StandIn.Seed("/office/releases/v1/Softwares", new { id = 1, name = "Desk" }, new { id = 2, name = "Mobile" });

        /// <summary>
        /// Each access builds a new service and repository on a new HttpClient. All of them read
        /// the same Configuration, so they all reach the same StandIn.
        /// </summary>
        public ReleaseNoteService ReleaseNoteService => new ReleaseNoteService(new ReleaseNoteRepository(new HttpClient(), Configuration), Mapper);
        public SoftwareService SoftwareService => new SoftwareService(new SoftwareRepository(new HttpClient(), Configuration), Mapper);
        public ReleaseWebhookService WebhookService => new ReleaseWebhookService(new ReleaseWebhookRepository(new HttpClient(), Configuration), Mapper);

        /// <summary>
        /// Disposes the StandIn shared by every service this setup built; tests hold the setup in
        /// using var so this runs when each test ends.
        /// </summary>
        public void Dispose() => StandIn.Dispose();
    }
}
