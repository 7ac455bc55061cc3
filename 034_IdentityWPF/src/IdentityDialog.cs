/*
 * Opens the identity editing dialogs. The constructor stores the injected services, and each Show
 * method builds a fresh view model from the subset of those services it needs. The secret editors
 * get only the window manager and return the DialogResult of their own Show call, passing the
 * value, the title and, for functions, the lookup lists straight through. ShowScheduleReset
 * constructs the reset view model with the event aggregator, configuration, reset service and
 * company client, and returns nothing.
 */
using ApiClients.CompanyAPI;
using Caliburn.Micro;
using IdentityService.DTO;
using IdentityWPF.Presentations;
using IdentityWPF.Services.Interfaces;
using IdentityWPF.ViewModels;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Windows;
using WPFDialogs.DialogResults;

namespace IdentityWPF
{
    public class IdentityDialog : IIdentityDialog
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IConfiguration configuration;
        private readonly IIdentityResetService identityResetService;
        private readonly IERPCompanyClient companyClient;
        private readonly IWindowManager windowManager;

        public IdentityDialog(IEventAggregator eventAggregator, IConfiguration configuration, IIdentityResetService identityResetService, IERPCompanyClient companyClient, IWindowManager windowManager)
        {
            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.identityResetService = identityResetService;
            this.companyClient = companyClient;
            this.windowManager = windowManager;
        }

        public void ShowScheduleReset()
        {
            new IdentityResetViewModel(eventAggregator, configuration, identityResetService, companyClient);
        }

        /// <summary>
        /// A new view model is built on every call, so no edit state carries over from one dialog
        /// to the next.
        /// </summary>
        public DialogResult ShowEditClientSecret(ClientSecret value, string title)
        {
            var result = new IdentityClientSecretsDetailsViewModel(windowManager);
            return result.Show(value, title);
        }

        public DialogResult ShowEditClientSecretFunction(ClientSecretFunction value, string title, List<Function> functions, List<ClientSecretSimpleDTO> secrets)
        {
            var result = new IdentityClientSecretFunctionDetailsViewModel(windowManager);
            return result.Show(value, title, functions, secrets);
        }
    }
}
