/*
 * Opens the DDI dialogs. Each method builds a new view model from the services injected into the
 * constructor and passes its arguments to that view model's show method. Where the dialog produces
 * a result, the method hands it back unchanged. Each dialog gets only the services it needs, and
 * no state is kept between calls, so every call starts from a fresh dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Microsoft.Extensions.Configuration;
using ApiClients.CompanyAPI;
using ApiClients.DDIAPI;
using ApiClients.WhitelabelAPI;
using WPFDialogs.Interfaces;
using Caliburn.Micro;

using Presentation = DDI.Presentation;
using DDI.Interfaces;
using DDI.DialogResults;
using DDI.ViewModels;
using DDI.ViewModels.Dialogs;
using Authentication;
using ApiClients.CompanyServiceAPI;

namespace DDI
{
	public class DDIDialogHandler : IDDIDialog
	{
		private readonly IWindowManager windowManager;
		private readonly IWLClient wlClient;
		private readonly IERPCompanyClient companyClient;
		private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;
		private readonly IDDIClient ddiClient;
		private readonly IDialogHandler errorDialogHandler;
		private readonly IHistoryService historyService;
		private readonly IEventAggregator eventAggregator;
		private readonly IConfiguration configuration;
		private readonly ITokenManager tokenManager;


		/// <summary>
		/// All services are stored as given and shared by every dialog this handler opens, so their
		/// lifetime is the handler's lifetime.
		/// </summary>
		public DDIDialogHandler(IWindowManager windowManager, IWLClient wlClient, IERPCompanyClient companyClient, IDDIClient ddiClient, IDialogHandler errorDialogHandler, IHistoryService historyService, ICompanyAnonymousCallsClient companyAnonymousCallsClient, IEventAggregator eventAggregator, IConfiguration configuration, ITokenManager tokenManager)
		{
			this.windowManager = windowManager;
			this.wlClient = wlClient;
			this.ddiClient = ddiClient;
			this.companyAnonymousCallsClient = companyAnonymousCallsClient;
			this.companyClient = companyClient;
			this.ddiClient = ddiClient;
			this.errorDialogHandler = errorDialogHandler;
			this.historyService = historyService;
			this.eventAggregator = eventAggregator;
			this.configuration = configuration;
			this.tokenManager = tokenManager;
		}

		/// <summary>
		/// The move dialog gets the window manager plus the whitelabel, company and DDI clients.
		/// Its result is awaited and returned as it is, and a null title is passed straight
		/// through.
		/// </summary>
		public async Task<DialogResult<MoveDDIResult>> ShowMoveDDI(List<int> ddiIDs, string title = null)
		{
			MoveDDIDialogViewModel dialog = new MoveDDIDialogViewModel(windowManager, wlClient, companyClient, ddiClient);
			return await dialog.Show(ddiIDs, title);
		}

		/// <summary>
		/// Only the edit dialog receives the token manager and the anonymous-calls client; the
		/// theme is forwarded with the value being edited.
		/// </summary>
		public async Task<DialogResult<Presentation.DisplayDDI>> ShowEditDDI(Presentation.DisplayDDI value, string title, Theme theme)
		{
			DDIDetailViewModel dialog = new DDIDetailViewModel(windowManager, tokenManager, companyAnonymousCallsClient);
			return await dialog.ShowAsync(value, title, theme);
		}

		/// <summary>
		/// The history dialog's Show is called but nothing is returned, so the caller gets no
		/// result back from this view.
		/// </summary>
		public void ShowDDIHistory(int companyID, int ddiID, string title)
		{
			var dialog = new DDIHistoryViewModel(eventAggregator, configuration, errorDialogHandler, windowManager, historyService);
			dialog.Show(companyID, ddiID, title);
		}

		/// <summary>
		/// The DDI service comes from the caller rather than from the constructor, so each group
		/// update can use a different service instance.
		/// </summary>
		public DialogResult GroupUpdate(List<Presentation.DisplayDDI> DDIs, List<Presentation.Company> companies, IDDIService dDIService)
		{
			var dialog = new GroupUpdateDDIViewModel(windowManager, errorDialogHandler, dDIService);
			return dialog.Show(DDIs, companies);
		}

	}
}
