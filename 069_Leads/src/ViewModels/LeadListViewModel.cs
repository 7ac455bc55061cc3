/*
 * Shows the leads for the current WloperatorId in a grid, enriched with campaign names and company
 * links, and saves edited rows back through ILeadService. LoadData fetches the leads, then the
 * campaigns and active companies that fill the campaigns and companies caches. MapLeads uses those
 * caches to derive CampaignName, CompanyId and IsActiveCustomer, and allLeads keeps the full
 * mapped list. ToggleHideLeadByCustomer rebuilds Leads from allLeads, so the shown list can be
 * narrowed and restored without a reload. SaveData sends only rows marked Modified and refreshes
 * them from the service reply.
 */
using ApiClients.CompanyServiceAPI;
using AutoMapper;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WPFDialogs.Interfaces;
using Caliburn.Micro;
using Events;

namespace Leads.ViewModels
{
    public class LeadListViewModel : WpfControls.CommonListViewModel
    {
        private readonly ILeadService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;
        private readonly ICampaignService campaignService;
        private readonly ICompanyClient companyClient;
        private Lead selectedLead;
        /// <summary>
        /// Holds the full result of the last load. The displayed Leads may be a filtered subset
        /// that holds the same Lead objects, so an edit made to a row appears in both lists.
        /// </summary>
        private List<Lead> allLeads = new();
        private ObservableCollection<Lead> leads = new();
        private List<Lead> selectedLeads = new();
        /// <summary>
        /// These caches are filled by LoadData and read by MapLeads and SaveData. They start empty,
        /// so every lookup finds no match until a fetch succeeds.
        /// </summary>
        private List<Campaign> campaigns = new();
        private List<CompanySimpleDTO> companies = new();
        private bool hideLeadByCustomer = false;

        public ObservableCollection<Lead> Leads
        {
            get
            {
                return leads;
            }

            set
            {
                if (leads == value)
                    return;
                leads = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => Leads);
            }
        }

        public List<Lead> SelectedLeads
        {
            get
            {
                return selectedLeads;
            }

            set
            {
                if (selectedLeads == value)
                    return;
                selectedLeads = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedLeads);
            }
        }

        public Lead SelectedLead
        {
            get
            {
                return selectedLead;
            }

            set
            {
                if (selectedLead == value)
                    return;
                selectedLead = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedLead);
            }
        }

        /// <summary>
        /// Only records the filter flag for binding; the filtering itself happens in
        /// ToggleHideLeadByCustomer.
        /// </summary>
        public bool HideLeadByCustomer
        {
            get
            {
                return hideLeadByCustomer;
            }

            set
            {
                if (hideLeadByCustomer == value)
                    return;
                hideLeadByCustomer = value;
                NotifyOfPropertyChange(() => HideLeadByCustomer);
            }
        }

        #region Constructor

        public LeadListViewModel(IConfiguration configuration,
                                            IEventAggregator eventAggregator,
                                            ILeadService service,
                                            IDialogHandler dialogHandler,
                                            ILeadDialog leadDialog,
                                            ICampaignService campaignService,
                                            ICompanyClient companyClient) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
            this.campaignService = campaignService;
            this.companyClient = companyClient;
        }

        #endregion

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetLeads(WloperatorId);

                // A failed lead fetch stops the load before campaigns or companies are requested,
                // and Leads and allLeads keep their previous contents.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Leads"), response.Errors);
                    return;
                }


                var campaignResponse = await campaignService.GetCampaigns(WloperatorId);
                // A failed campaign fetch is not reported. The previous campaign cache stays, and
                // on a first load that cache is empty, so every CampaignName becomes null.
                if (campaignResponse.Success)
                {
                    campaigns = campaignResponse.Data;
                }

                // Company lookup failures are swallowed inside GetCompanies, so the load still
                // completes using the existing company cache.
                await GetCompanies();

                Leads = new ObservableCollection<Lead>(response.Data);

                // MapLeads sets Unchanged last, after filling the derived fields, so those values
                // are not taken as user edits.
                MapLeads();

                // The snapshot is taken after mapping so that the filter in
                // ToggleHideLeadByCustomer can rely on IsActiveCustomer being set.
                allLeads = Leads.ToList();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private async Task GetCompanies()
        {
            try
            {
                // Only active companies are requested. Any exception or unsuccessful response
                // leaves the companies cache unchanged.
                var response = await companyClient.GetCompanies(WloperatorId, activeOnly: true);
                if (!response.Success)
                    return;
                companies = response.Data;
            }
            catch { }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Only rows in the currently displayed Leads collection that are marked Modified
                // are sent. An empty set counts as a successful save and makes no service call.
                var changedLeads = Leads.Where(x => x.ObjectState == WpfControls.Layout.ObjectState.Modified).ToList();
                if (!changedLeads.Any())
                    return true;

                var response = await service.UpdateLeads(WloperatorId, changedLeads);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Update leads"), response.Errors);
                    return false;
                }
                foreach (var lead in changedLeads)
                {
                    // Replies are matched to leads by Id; a lead with no matching reply entry is
                    // skipped and stays Modified.
                    var updatedLead = response.Data.Where(x => x.Id == lead.Id).FirstOrDefault();
                    if (updatedLead == null)
                        continue;
                    lead.UpdateProperties(updatedLead);
                    // CampaignName is derived again from the cached campaigns after the properties
                    // are copied, and the state is reset last so these assignments are not counted
                    // as edits.
                    lead.CampaignName = campaigns.Where(x => x.ExternalId == lead.CampaignId).FirstOrDefault()?.Name;
                    lead.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private void MapLeads()
        {
            foreach (var lead in Leads)
            {
                lead.CampaignName = campaigns.Where(x => x.ExternalId == lead.CampaignId).FirstOrDefault()?.Name;
                // CVR is matched against active companies only. For example, a lead whose CVR
                // equals that of active company 42 gets CompanyId 42 and IsActiveCustomer true,
                // while a lead with no match gets 0 and false.
                lead.CompanyId = companies.Where(x => x.CVR == lead.CVR && x.IsActive).FirstOrDefault()?.Id ?? 0;
                lead.IsActiveCustomer = lead.CompanyId > 0;
                lead.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
            }

        }

        public async void ShowViewHistoryDialog()
        {
            // Nothing opens when no lead is focused.
            if (SelectedLead == null)
                return;

            await leadDialog.ShowLeadHistoryDialog(SelectedLead, TelerikTheme);
        }

        public override void SetRowCountText()
        {
            if (!SelectedLeads.Any())
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {Leads.Count}";
            else
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {SelectedLeads.Count}/{Leads.Count}";
        }

        public async void OpenLead(Lead lead)
        {
            // Publishes an OpenPageEvent on the UI thread for a LeadDetailViewModel page, keyed by
            // the lead's Id, for whichever handler opens pages.
            var pageEvent = new OpenPageEvent(typeof(LeadDetailViewModel), lead.Id);
            await EventAggregator.PublishOnUIThreadAsync(pageEvent);
        }

        public void ToggleHideLeadByCustomer(bool active)
        {
            // The flag is set before filtering. With active false the full allLeads list is
            // restored; with true, only leads not linked to an active company remain, so 10 loaded
            // leads of which 4 are customers leave 6 rows.
            HideLeadByCustomer = active;
            try
            {
                ShowBusyIndicator = true;

                if (!active)
                {
                    Leads = new ObservableCollection<Lead>(allLeads);
                    return;
                }

                var leads = allLeads.Where(x => !x.IsActiveCustomer).ToList();
                Leads = new ObservableCollection<Lead>(leads);

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
