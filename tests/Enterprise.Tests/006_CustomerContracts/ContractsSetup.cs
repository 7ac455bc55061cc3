/*
 * Builds the contract screens with their real services and repositories. Each repository gets a
 * fresh HttpClient and the StandIn's configuration, so a test can drive a screen's LoadData and
 * SaveData against the StandIn. ErrorRecorder takes the dialog handler's place: it keeps every
 * error message or key the screens pass and returns no dialog result. Any history dialog throws,
 * so a test that opens one fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Configuration;
using CustomerContracts.Repositories;
using CustomerContracts.Services;
using CustomerContracts.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.CustomerContractsPart
{
    /// <summary>The part's screens joined as the program joins them, against the stand-in.</summary>
    internal static class ContractsSetup
    {
        /// <summary>
        /// Builds a new mapper from the module's own profile on each call, so screens and services
        /// map DTOs the way the program does.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<CustomerContractMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The trailing null fills the screen's last constructor argument; the tests never need it.
        /// </summary>
        public static FinancingPartnerListViewModel FinancingPartners(StandIn standIn, ErrorRecorder errors) =>
            new FinancingPartnerListViewModel(standIn.Configuration, new EventAggregator(),
                new FinancingPartnerService(new FinancingPartnerRepository(new HttpClient(), standIn.Configuration), Mapper()),
                errors, null);

        /// <summary>
        /// The code list takes both the service code service and the economic service code service,
        /// because each economic code row shows its service code's name. Tests therefore seed both
        /// paths.
        /// </summary>
        public static EconomicServiceCodeListViewModel EconomicServiceCodes(StandIn standIn, ErrorRecorder errors) =>
            new EconomicServiceCodeListViewModel(new EventAggregator(),
                new ServiceCodeService(new ServiceCodeRepository(new HttpClient(), standIn.Configuration)),
                standIn.Configuration, null, errors,
                new EconomicServiceCodeService(new EconomicServiceCodeRepository(new HttpClient(), standIn.Configuration), Mapper()));
    }

    /// <summary>Records the errors the screens show.</summary>
    internal class ErrorRecorder : IDialogHandler
    {
        public List<string> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) { Shown.Add(message); return null; }
        /// <summary>
        /// Only the dictionary's keys are recorded; the error details inside each list are dropped.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Shown.Add(message); return null; }
        /// <summary>
        /// No test flow expects a history dialog, so throwing makes an unexpected call fail the
        /// test at once.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }
}
