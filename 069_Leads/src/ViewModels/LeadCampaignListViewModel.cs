/*
 * Lists the current operator's lead campaigns and opens a history dialog for the selected one.
 * LoadData fetches the campaigns through ICampaignService, marks each one Unchanged and replaces
 * the collection, which refreshes the row count. ShowViewHistoryDialog relies on SelectedCampaign
 * being set from the view. No create, edit or save path is defined in this class.
 */
using ApiClients.EmployeeAPI;
using Caliburn.Micro;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using WpfControls;
using WpfControls.Layout;
using System.Collections.Generic;
using WPFDialogs.Interfaces;
using System.Windows;
using WpfControls.Layout.Events;
using Translations;
using System.Linq;
using System.Collections.ObjectModel;
using EmployeeService.Contracts.DTOs;
using Events;
using System;

namespace Leads.ViewModels
{
    public class LeadCampaignListViewModel : CommonListViewModel
    {
        public ObservableCollection<Campaign> Campaigns { get => campaigns; set { if (campaigns == value) return; campaigns = value; SetRowCountText(); NotifyOfPropertyChange(() => Campaigns); } }
        public List<Campaign> SelectedCampaigns { get => selectedCampaigns; set { if (selectedCampaigns == value) return; selectedCampaigns = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedCampaigns); } }
        /// <summary>
        /// Publishes a SelectionChangedEvent with the new campaign, which may be null, and this
        /// view model's type before notifying the view.
        /// </summary>
        public Campaign SelectedCampaign { get => selectedCampaign; set { if (selectedCampaign == value) return; selectedCampaign = value; EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType())); NotifyOfPropertyChange(() => this.SelectedCampaign); } }

        private readonly ICampaignService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;

        private Campaign selectedCampaign;
        private ObservableCollection<Campaign> campaigns = new ObservableCollection<Campaign>();
        private List<Campaign> selectedCampaigns = new List<Campaign>();

        public LeadCampaignListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICampaignService service, IDialogHandler dialogHandler, ILeadDialog leadDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
        }

        /// <summary>
        /// The busy indicator is cleared in finally, on the error return and on exceptions alike.
        /// On failure the current campaigns are kept and the errors are shown.
        /// </summary>
        public override async System.Threading.Tasks.Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetCampaigns(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Campaigns"), response.Errors);
                    return;
                }
                // States are set on the returned list before it is copied into the collection, so
                // every loaded campaign starts Unchanged.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                Campaigns = new ObservableCollection<Campaign>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Declared async void, so callers cannot await it, and it returns to them at the first
        /// await. With no selected campaign it does nothing.
        /// </summary>
        public async void ShowViewHistoryDialog()
        {
            if (SelectedCampaign == null)
            {
                return;
            }
            await leadDialog.ShowCampaignHistoryDialog(SelectedCampaign, TelerikTheme);
        }
        /// <summary>
        /// Example: 15 campaigns with none selected give "Rows: 15"; with 4 selected the text is
        /// "Rows: 4/15".
        /// </summary>
        public override void SetRowCountText()
        {
            if (!SelectedCampaigns.Any())
            {
                RowCountText = string.Format("{0}: {1}", Translation.GetTranslation("Rows"), Campaigns.Count);
            }
            else
            {
                RowCountText = string.Format("{0}: {1}/{2}", Translation.GetTranslation("Rows"), SelectedCampaigns.Count, Campaigns.Count);
            }
        }
    }
}
