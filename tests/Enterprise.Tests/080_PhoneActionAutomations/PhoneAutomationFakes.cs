using System;
using System.Collections.Generic;
using System.Net.Http;
using ApiClients.EmployeeAPI;
using ApiClients.PhoneAutomationAPI;
using AutoMapper;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using PhoneActionAutomations.Configurations;
using PhoneActionAutomations.Services;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.PhoneActionAutomations
{
    /// <summary>Records the errors shown; the other dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// One entry per dialog shown, so a test can assert that exactly one dialog appeared and
        /// then inspect its keys.
        /// </summary>
        public List<Dictionary<string, List<ErrorDTO>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Wrapping the message and its errors as a one-entry dictionary lets tests read both
            // overloads the same way, with the message as the key.
            Shown.Add(new Dictionary<string, List<ErrorDTO>> { { message, errors } });
            return null;
        }

        /// <summary>
        /// Any other dialog throws NotSupportedException, so an unexpected call fails the test.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Automation gives each automation one action and one extension row whose ids are ten times
    /// the automation id and which point back at it: automation 2 gets action 20 and extension row
    /// 20, with extension number 200.
    /// </summary>
    internal static class AutomationSetup
    {
        /// <summary>
        /// Base route of the automations; company, employee and automation ids follow as path
        /// segments.
        /// </summary>
        public const string Path = "/office/phoneactions/v1/Automations";

        /// <summary>
        /// Builds a fresh mapper from the phone action profile on every call.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<PhoneActionMapperConfiguration>()).CreateMapper();

        /// <summary>An automation of the company, as the service keeps it under "/Automations/{companyId}".</summary>
        public static void Automation(this StandIn standIn, int companyId, int employeeId, int id, string name) =>
            standIn.Seed(Path + "/" + companyId, new
            {
                id, companyId, employeeId, name,
                actions = new[] { new { id = id * 10, phoneAutomationId = id, value = "a" } },
                extensions = new[] { new { id = id * 10, phoneAutomationId = id, extension = 200 } }
            });

        public static PhoneAutomationService Service(StandIn standIn) =>
            new PhoneAutomationService(new PhoneAutomationClient(new HttpClient(), standIn.Configuration), Mapper());

        public static EmployeeClient Employees(StandIn standIn) => new EmployeeClient(new HttpClient(), standIn.Configuration);
    }
}
