/*
 * Provides the helpers the statistics tests share. ShownStatisticErrors records each "message +
 * errors" dialog a screen shows and throws on every other dialog. StatisticsSetup gives the API
 * base path, a mapper built from the statistics profile, and a request log hooked into the StandIn
 * host. Tests call Requests before creating a screen so every later request is captured, then read
 * the log back with Lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AutoMapper;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Statistics.Configurations;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.Statistics
{
    /// <summary>Records the "message + errors" dialogs the screens show; the other dialogs are not used.</summary>
    internal class ShownStatisticErrors : IDialogHandler
    {
        /// <summary>
        /// Kept in call order; the error list is stored as passed, not copied.
        /// </summary>
        public List<(string Message, List<ErrorDTO> Errors)> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add((message, errors));
            return null;
        }

        /// <summary>
        /// These overloads throw so a screen reporting through any other dialog fails its test.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    internal static class StatisticsSetup
    {
        /// <summary>
        /// Path prefix under which the statistics endpoints are seeded and logged; tests append the
        /// endpoint to it.
        /// </summary>
        public const string Statistics = "/statistics/api";

        public static IMapper Mapper() => new MapperConfiguration(c => c.AddProfile<StatisticMapping>()).CreateMapper();

        /// <summary>The requests the stand-in answers from now on, one "METHOD path?query -> status" line each.</summary>
        public static StringWriter Requests(this StandIn standIn)
        {
            var log = new StringWriter();
            // The host may write from request threads while the test reads, so the writer is
            // wrapped with TextWriter.Synchronized; a later call replaces this log, and the plain
            // StringWriter is returned so ToString gives what was written.
            standIn.Host.Log = TextWriter.Synchronized(log);
            return log;
        }

        public static string[] Lines(this StringWriter log) =>
            log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }
}
