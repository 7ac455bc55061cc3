/*
 * Builds the SIP extension screens and service for the tests from real API clients aimed at a
 * StandIn. ExtensionSetup.Seeded fills the StandIn with company 7's extensions and the lookup
 * data. Service wires SIPExtensionSystemService from two clients, a legacy history repository and
 * the mapping profile, and Screen assembles the list screen on top of it. ScriptedExtensionDialog
 * replaces the detail dialog with a function, and LegacyHistory keeps ERP history rows in a list
 * and records what was asked for.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.MobileAPI;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Caliburn.Micro;
using elbeLix;
using ErpService.Contracts.DTO;
using Enterprise.Tests.ServicesStandIn;
using SIPExtensionSystem.Configurations;
using SIPExtensionSystem.Interfaces.Dialogs;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.Services;
using SIPExtensionSystem.ViewModels;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.SipExtensions
{
    /// <summary>Answers the detail dialog with a script that may edit the row; no window is shown.</summary>
    internal class ScriptedExtensionDialog : ISIPExtensionSystemDialog
    {
        /// <summary>
        /// Gets the row the screen passes to the dialog and returns the dialog's answer; it may
        /// change that row in place first.
        /// </summary>
        private readonly Func<SIPExtension, System.Windows.Forms.DialogResult> script;

        public ScriptedExtensionDialog(Func<SIPExtension, System.Windows.Forms.DialogResult> script)
        {
            this.script = script;
        }

        /// <summary>
        /// The script runs before the result is built, so its edits show in the returned row, which
        /// is the very object the screen passed in. A dialog built with a null script throws
        /// NullReferenceException once it is opened.
        /// </summary>
        public DialogResult<SIPExtension> ShowSIPExtensionDetailDialog(SIPExtension value, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, List<KeyValuePair<int?, string>> employees, List<KeyValuePair<int?, string>> mobiles, List<KeyValuePair<string, string>> phoneTypes, Theme telerikTheme, string titel)
            => new DialogResult<SIPExtension>(script(value), value);

        /// <summary>
        /// The group update and history dialogs are not scripted, so reaching either fails the
        /// test.
        /// </summary>
        public DialogResult<List<SIPExtension>> ShowSIPExtensionGroupUpdateDialog(List<SIPExtension> sipExtensions, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, int companyId, int wlOperator, Theme telerikTheme) => throw new NotSupportedException();

        public Task<DialogResult> ShowSIPExtensionViewHistoryDialog(SIPExtension sipExtension, Theme telerikTheme) => throw new NotSupportedException();
    }

    /// <summary>The ERP service's legacy history, kept in memory.</summary>
    internal class LegacyHistory : IErpRepository
    {
        public List<DataHistoryDTO> Rows { get; } = new();
        /// <summary>
        /// Holds the last table and row asked for, as "table/rowId", and stays null until the first
        /// call.
        /// </summary>
        public string AskedFor { get; private set; }

        public Task<List<DataHistoryDTO>> GetDataHistory(string tableName, int tableRowId)
        {
            AskedFor = tableName + "/" + tableRowId;
            // FindAll returns a new list of the matching rows, empty when none match. The table
            // name comparison is ordinal and case-sensitive.
            return Task.FromResult(Rows.FindAll(x => x.TableName == tableName && x.TableRowId == tableRowId));
        }
    }

    internal static class ExtensionSetup
    {
        /// <summary>
        /// The extension API's base path. Per-company lists sit under Path + "/7", and history
        /// under Path + "/{company}/{id}/History".
        /// </summary>
        public const string Path = "/office/SIPExtension/v1/SIPExtensions";

        /// <summary>Company 7's extensions, the states of operator 1, employee Kim and one phone type, kept by the stand-in.</summary>
        public static StandIn Seeded()
        {
            var standIn = new StandIn();
            // Extensions are seeded out of numeric order (100, 9, 10) so the list tests can check
            // sorting. Only extension 100 has an employee, a phone type and an account other than
            // −1, and only id 3 has a closed value.
            standIn.Seed(Path + "/7",
                new { id = 1, company = 7, extension = 100, name = "Reception", employeeId = 5, stateId = 2, accountNumber = 42, phoneType = "T46", night = true },
                new { id = 2, company = 7, extension = 9, name = "Lab", stateId = 1, accountNumber = -1, night = true },
                new { id = 3, company = 7, extension = 10, name = "Old", stateId = 1, accountNumber = -1, night = true, closed = "2020-01-01T00:00:00" });
            // The two states of operator 1 are seeded with ids out of order; ids 1 and 2 are the
            // ones the extensions use.
            standIn.Seed("/office/SIPExtension/v1/SIPExtensionStates/1", new { id = 2, description = "Open" }, new { id = 1, description = "Active" });
            standIn.Seed("/office/Employees/v1/Employees/7", new { id = 5, name = "Kim" });
            standIn.Seed("/office/SIPExtension/v1/PhoneTypes", new { id = 1, name = "T46", description = "Yealink T46" });
            return standIn;
        }

        public static SIPExtensionSystemService Service(StandIn standIn, IErpRepository legacy = null)
        {
            // One HttpClient serves both API clients, and each takes its address from the StandIn
            // configuration.
            var http = new HttpClient();
            var mapper = new MapperConfiguration(c => c.AddProfile<SIPExtensionSystemMappingConfiguration>()).CreateMapper();
            // Two clients of the same name from different namespaces are passed in this order.
            // Without a history repository, an empty LegacyHistory is used.
            return new SIPExtensionSystemService(new ApiClients.SIPExtensionSystemAPI.SIPExtensionSystemClient(http, standIn.Configuration),
                new SIPExtensionSystem.Clients.SIPExtensionSystemClient(http, standIn.Configuration), legacy ?? new LegacyHistory(), mapper);
        }

        /// <summary>The list screen of company 7 as the host sets it up: companies with the empty entry first.</summary>
        public static SIPExtensionListViewModel Screen(StandIn standIn, ScriptedExtensionDialog dialog = null)
        {
            var http = new HttpClient();
            // Each service gets its own client over one shared HttpClient. The default dialog has
            // a null script, so only tests passing their own ScriptedExtensionDialog may open the
            // detail dialog.
            var screen = new SIPExtensionListViewModel(standIn.Configuration, null, new EventAggregator(), Service(standIn),
                new SIPExtensionStateService(new SIPExtensionStateClient(http, standIn.Configuration)),
                new SIPExtensionSystem.Services.EmployeeService(new EmployeeClient(http, standIn.Configuration)),
                new MobileService(new MobileClient(http, standIn.Configuration)),
                null, dialog ?? new ScriptedExtensionDialog(null));
            // Company 7 matches the seeded path, so LoadData reads the three seeded extensions.
            screen.CompanyId = 7;
            // The empty company with id −1 comes first and matches the account −1 of the
            // unassigned rows. Id 42 matches extension 100's account, which is why the list test
            // expects Companies[1].
            screen.Companies = new List<Company> { new Company(-1, "", true), new Company(42, "Acme") };
            return screen;
        }
    }
}
