/*
 * Supplies the pieces the employee-company access tests share. DetailDialog answers the detail
 * dialog without any UI: it first applies Edit to the given link and then returns Answer with that
 * same object. EmployeeCompanyAccessSetup builds the list screen from the real company and
 * employee services, clients and mapping profile, all pointed at a StandIn host.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using ApiClients.CompanyServiceAPI;
using ApiClients.EmployeeAPI;
using AutoMapper;
using Caliburn.Micro;
using EmployeeCompanyAccess.Configurations;
using EmployeeCompanyAccess.Interfaces.Dialogs;
using EmployeeCompanyAccess.Presentation;
using EmployeeCompanyAccess.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.EmployeeCompanyAccess
{
    /// <summary>Answers the detail dialog with Answer after applying Edit to the link.</summary>
    internal class DetailDialog : IEmployeeCompanyAccessDialog
    {
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<EmployeeCompany> Edit = _ => { };

        public DialogResult<EmployeeCompany> ShowEmployeeCompanyAccessDetailDialog(EmployeeCompany value, List<elbeLix.Company> companies, List<KeyValuePair<int?, string>> employees, Theme TelerikTheme, string titel)
        {
            // Edit changes the very object the screen passed in, even when Answer is Cancel, so
            // the screen has to undo the change itself when the dialog is cancelled.
            Edit(value);
            return new DialogResult<EmployeeCompany>(Answer, value);
        }
    }

    internal static class EmployeeCompanyAccessSetup
    {
        /// <summary>
        /// Links are seeded and read under Links/companyId.
        /// </summary>
        public const string Links = "/office/Companies/v1/EmployeeCompanies";

        /// <summary>The list screen as the module builds it, on the real clients against the stand-in.</summary>
        public static EmployeeCompanyAccessListViewModel List(StandIn standIn, DetailDialog dialog, int companyId = 3)
        {
            var configuration = standIn.Configuration;
            var mapper = new MapperConfiguration(c => c.AddProfile<EmployeeCompanyAccessMappingConfiguration>()).CreateMapper();
            // global:: is needed because this namespace ends in EmployeeCompanyAccess, which would
            // otherwise hide the root namespace of the same name.
            var companyService = new global::EmployeeCompanyAccess.Services.CompanyService(new EmployeeCompanyClient(new HttpClient(), configuration),
                new global::EmployeeCompanyAccess.Clients.CompanyClient(new HttpClient(), configuration), mapper);
            var employeeService = new global::EmployeeCompanyAccess.Services.EmployeeService(new EmployeeClient(new HttpClient(), configuration));
            return new EmployeeCompanyAccessListViewModel(configuration, new EventAggregator(), companyService, employeeService, dialog) { CompanyId = companyId };
        }
    }
}
