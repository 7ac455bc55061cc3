using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.CompanyServiceAPI;
using ApiClients.EmployeeAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using EmployeeCompanyAccess.Configurations;
using EmployeeCompanyAccess.Interfaces.Dialogs;
using EmployeeCompanyAccess.Presentation;
using EmployeeCompanyAccess.ViewModels;
using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.EmployeeCompanyAccess
{
    /// <summary>The company service's links and employees kept in memory; its HTTP side records each call.</summary>
    internal class EmployeeCompanyServer : HttpMessageHandler, IEmployeeCompanyClient, IEmployeeClient
    {
        private int nextId = 100;
        public List<EmployeeCompanyDTO> Links { get; } = new();
        public List<EmployeeSimpleDTO> Employees { get; } = new();
        public List<string> Calls { get; } = new();

        public EmployeeCompanyServer Link(int id, int company, int employeeCompanyId, int employeeId)
        {
            Links.Add(new EmployeeCompanyDTO { Id = id, Company = company, EmployeeCompanyId = employeeCompanyId, EmployeeId = employeeId });
            return this;
        }

        public Task<List<EmployeeCompanyDTO>> GetEmployeeCompanies(int companyId) =>
            Task.FromResult(Links.Where(x => x.Company == companyId).ToList());

        public Task<List<EmployeeSimpleDTO>> GetEmployeesSimple(int companyId, bool showClosed = false) =>
            Task.FromResult(Employees.Where(x => x.Company == companyId).ToList());

        public Task<List<EmployeeSimpleDTO>> GetAllEmployees() => throw new NotSupportedException();
        public Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyId, int employeeId) => throw new NotSupportedException();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Calls.Add(request.Method + " " + request.RequestUri.AbsolutePath);
            EmployeeCompanyDTO reply = null;
            if (request.Method == HttpMethod.Delete)
            {
                var ids = Enumerable.Reverse(request.RequestUri.Segments).Take(2).Select(s => int.Parse(s.Trim('/'))).ToArray();
                Links.RemoveAll(x => x.Company == ids[1] && x.Id == ids[0]);
            }
            else
            {
                reply = JsonSerializer.Deserialize<EmployeeCompanyDTO>(await request.Content.ReadAsStringAsync());
                reply.LastEditUser = "server";
                if (request.Method == HttpMethod.Post)
                    reply.Id = nextId++;
                else
                    Links.RemoveAll(x => x.Id == reply.Id);
                Links.Add(reply);
            }
            var json = JsonSerializer.Serialize(new ResponseDTO<EmployeeCompanyDTO>(reply));
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Answers the detail dialog with Answer after applying Edit to the link.</summary>
    internal class DetailDialog : IEmployeeCompanyAccessDialog
    {
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<EmployeeCompany> Edit = _ => { };

        public DialogResult<EmployeeCompany> ShowEmployeeCompanyAccessDetailDialog(EmployeeCompany value, List<elbeLix.Company> companies, List<KeyValuePair<int?, string>> employees, Theme TelerikTheme, string titel)
        {
            Edit(value);
            return new DialogResult<EmployeeCompany>(Answer, value);
        }
    }

    internal static class EmployeeCompanyAccessSetup
    {
        public static EmployeeCompanyAccessListViewModel List(EmployeeCompanyServer server, DetailDialog dialog, int companyId = 3)
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = "http://localhost" }).Build();
            var mapper = new MapperConfiguration(c => c.AddProfile<EmployeeCompanyAccessMappingConfiguration>()).CreateMapper();
            var companyService = new global::EmployeeCompanyAccess.Services.CompanyService(server, new global::EmployeeCompanyAccess.Clients.CompanyClient(new HttpClient(server), configuration), mapper);
            var employeeService = new global::EmployeeCompanyAccess.Services.EmployeeService(server);
            return new EmployeeCompanyAccessListViewModel(configuration, new EventAggregator(), companyService, employeeService, dialog) { CompanyId = companyId };
        }
    }
}
