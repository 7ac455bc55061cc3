/*
 * Builds the DDI screen and services for the tests over one StandIn HTTP service. DDISetup owns
 * the StandIn and disposes it. Client, History and List create new objects on every access, but
 * all of them share the StandIn configuration, one mapper and the Errors recorder.
 * ErpWithLocations forwards the ERP calls and answers company locations from an in-memory list.
 * ShownErrors keeps every error dictionary the screen shows, so tests can check that none
 * appeared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using ApiClients.CompanyAPI;
using ApiClients.DDIAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using DDI.Configuration;
using DDI.Repositories;
using DDI.Services;
using DDI.ViewModels;
using Employees.Repositories;
using Enterprise.Tests.ServicesStandIn;
using ErpService.Contracts.DTO;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.DDI
{
    /// <summary>
    /// The ERP client over the stand-in, except for the company locations: their reply is wrapped
    /// in an ERP envelope ({"value": [...]}) that the stand-in does not give, so those come from
    /// Locations.
    /// </summary>
    internal class ErpWithLocations : IERPCompanyClient
    {
        /// <summary>
        /// The ERP client that receives every call except the locations request.
        /// </summary>
        private readonly IERPCompanyClient erp;
        /// <summary>
        /// Filled by the tests. GetCompanyLocations filters it by company on each call.
        /// </summary>
        public List<CompanyLocationDTO> Locations { get; } = new();

        public ErpWithLocations(IERPCompanyClient erp) => this.erp = erp;

        public Task<List<CompanyDTO>> GetCompanies(int wlOperatorId, bool showClosed) => erp.GetCompanies(wlOperatorId, showClosed);
        public Task<List<CompanyDTO>> GetActiveCompanies(int wloperatorID) => erp.GetActiveCompanies(wloperatorID);
        public Task<List<EmployeeDTO>> GetActiveEmployees(int companyID) => erp.GetActiveEmployees(companyID);
        public Task<List<ContactPersonDTO>> GetContactPersons(int companyID) => erp.GetContactPersons(companyID);
        /// <summary>
        /// A company with no entries gives an empty list, never null.
        /// </summary>
        public Task<List<CompanyLocationDTO>> GetCompanyLocations(int companyID) => Task.FromResult(Locations.Where(x => x.Company == companyID).ToList());
    }

    /// <summary>Records the errors the screen shows; the history dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// One entry per ShowErrors call, in call order.
        /// </summary>
        public List<Dictionary<string, List<Error>>> Shown { get; } = new();

        /// <summary>
        /// Returns null instead of a dialog result, so the caller gets no user answer.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null)
        {
            Shown.Add(errors);
            return null;
        }

        /// <summary>
        /// The remaining overloads throw, so a screen path that used them would fail the test.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>The part's own services over 001's DDI client, 007's employee client and the stand-in.</summary>
    internal sealed class DDISetup : IDisposable
    {
        /// <summary>
        /// Base path of the DDI service. The tests seed company lists under DDIs/{companyId} and
        /// history under DDIs/{companyId}/{ddiId}/history.
        /// </summary>
        public const string DDIs = "/office/DDI/v1/DDIs";
        public StandIn StandIn { get; } = new StandIn();
        public ShownErrors Errors { get; } = new ShownErrors();
        public ErpWithLocations Erp { get; }
        /// <summary>
        /// One mapper, built from DDIMappingConfiguration, serves both the DDI service and the
        /// history service.
        /// </summary>
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<DDIMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The StandIn property initializer runs before the constructor body, so its Configuration
        /// is ready here.
        /// </summary>
        public DDISetup() => Erp = new ErpWithLocations(new ERPCompanyClient(new HttpClient(), StandIn.Configuration));

        /// <summary>
        /// Each access creates a new client with its own HttpClient.
        /// </summary>
        public DDIClient Client => new DDIClient(new HttpClient(), StandIn.Configuration);

        public HistoryService History => new HistoryService(Client, mapper);

        /// <summary>The porting lookups, token manager and anonymous-call client are not used by these jobs; the dialogs only where given.</summary>
        public DDIListViewModel List(int companyId = 3, global::DDI.Interfaces.IDDIDialog dialog = null) =>
            new DDIListViewModel(new EventAggregator(), StandIn.Configuration, Errors, new global::DDI.Services.DDIService(Client, mapper),
                null, null, dialog, Erp, new EmployeeClient(new HttpClient(), StandIn.Configuration), null, null) { CompanyId = companyId };

        /// <summary>A stored property by name in any case.</summary>
        public static string Value(JsonObject item, string name) =>
            item.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value?.ToString();

        /// <summary>
        /// Disposing the setup disposes the StandIn it created.
        /// </summary>
        public void Dispose() => StandIn.Dispose();
    }
}
