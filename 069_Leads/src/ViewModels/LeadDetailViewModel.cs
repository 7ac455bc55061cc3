/*
 * Loads one lead and its fields through the services for the current LeadId and WloperatorId, then
 * saves back only what the user changed. LoadData fetches the lead, then its fields, then the
 * campaign name in MapData. MapData wraps the lead as the only item of LeadDetails, so Lead and
 * that item are the same object. SaveData writes the lead first and its fields only if that
 * succeeds. Each successful write resets ObjectState to Unchanged, so the next save skips those
 * records. The three history commands open dialogs for the lead or for the selected master or
 * result field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using LeadSystem.Contracts.Enums;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using System.Collections.ObjectModel;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Translations;

namespace Leads.ViewModels
{
    /// <summary>
    /// View model for one lead: the lead is shown as the single item of LeadDetails, and its fields
    /// are split into MasterFields (MASTER_DATA) and ResultFields (RESULT_DATA).
    /// </summary>
    public class LeadDetailViewModel : CommonListViewModel
    {
        readonly ILeadService service;
        readonly IDialogHandler dialogHandler;
        readonly ILeadFieldService fieldService;
        readonly ICampaignService campaignService;
        readonly ILeadDialog leadDialog;
        private Lead selectedLead;
        /// <summary>
        /// Null until LoadData succeeds; after MapData it is the same instance as
        /// LeadDetails.First(), so grid edits on that row change this object.
        /// </summary>
        private Lead lead;
        /// <summary>
        /// Zero means no lead is chosen, and LoadData then does nothing.
        /// </summary>
        private int leadId;
        private LeadField selectedMasterField;
        private LeadField selectedResultField;
        /// <summary>
        /// Starts empty, so SaveLead's First() would throw before a successful LoadData; SaveData
        /// expects a load to have filled it.
        /// </summary>
        private ObservableCollection<Lead> leadDetails = new();
        private ObservableCollection<LeadField> masterFields = new();
        private ObservableCollection<LeadField> resultFields = new();

        public LeadDetailViewModel(IConfiguration configuration,
                                   IEventAggregator eventAggregator,
                                   ILeadService service,
                                   IDialogHandler dialogHandler,
                                   ILeadFieldService fieldService,
                                   ICampaignService campaignService,
                                   ILeadDialog leadDialog)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.fieldService = fieldService;
            this.campaignService = campaignService;
            this.leadDialog = leadDialog;
        }

        public ObservableCollection<Lead> LeadDetails
        {
            get => leadDetails;
            set
            {
                // Only a different collection instance raises the notification; adding or removing
                // items is reported by the collection itself.
                if (leadDetails == value)
                    return;
                leadDetails = value;
                NotifyOfPropertyChange(() => LeadDetails);
            }
        }

        public Lead SelectedLead
        {
            get => selectedLead;
            set
            {
                if (selectedLead == value)
                    return;
                selectedLead = value;
                NotifyOfPropertyChange(() => SelectedLead);
            }
        }

        public Lead Lead
        {
            get => lead;
            set
            {
                if (lead == value)
                    return;

                lead = value;
                NotifyOfPropertyChange(() => Lead);
            }
        }

        public int LeadId
        {
            get => leadId;
            set
            {
                if (leadId == value)
                    return;

                leadId = value;
                NotifyOfPropertyChange(() => LeadId);
            }
        }

        public ObservableCollection<LeadField> MasterFields
        {
            get => masterFields;
            set
            {
                if (masterFields == value)
                    return;

                masterFields = value;
                NotifyOfPropertyChange(() => MasterFields);
            }
        }

        public LeadField SelectedMasterField
        {
            get => selectedMasterField;
            set
            {
                if (selectedMasterField == value)
                    return;

                selectedMasterField = value;
                NotifyOfPropertyChange(() => SelectedMasterField);
            }
        }

        public ObservableCollection<LeadField> ResultFields
        {
            get => resultFields;
            set
            {
                if (resultFields == value)
                    return;

                resultFields = value;
                NotifyOfPropertyChange(() => ResultFields);
            }
        }

        public LeadField SelectedResultField
        {
            get => selectedResultField;
            set
            {
                if (selectedResultField == value)
                    return;

                selectedResultField = value;
                NotifyOfPropertyChange(() => SelectedResultField);
            }
        }

        /// <summary>
        /// A failed call shows its errors and stops the sequence. If the field request fails, Lead
        /// already holds the new lead while MasterFields, ResultFields and LeadDetails keep their
        /// old contents.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                // The early return still passes through finally, which sets ShowBusyIndicator to
                // false.
                if (LeadId == 0)
                    return;

                ShowBusyIndicator = true;

                ResponseDTO<Lead> leadResponse = await service.GetLead(WloperatorId, LeadId);

                if (!leadResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Lead"), leadResponse.Errors);
                    return;
                }
                Lead = leadResponse.Data;

                ResponseDTO<List<LeadField>> fieldResponse = await fieldService.GetLeadFields(WloperatorId, LeadId);
                if (!fieldResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Fields"), fieldResponse.Errors);
                    return;
                }
                // Sets a baseline state, so SaveFields later sends only fields marked Modified
                // after loading.
                fieldResponse.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);

                // Fields whose FieldType is neither MASTER_DATA nor RESULT_DATA land in neither
                // list and are never shown or saved.
                MasterFields = new ObservableCollection<LeadField>(fieldResponse.Data.Where(x => x.FieldType == FieldType.MASTER_DATA).ToList());
                ResultFields = new ObservableCollection<LeadField>(fieldResponse.Data.Where(x => x.FieldType == FieldType.RESULT_DATA).ToList());

                await MapData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private async Task MapData()
        {
            // Dereferences Lead, so it must run only after Lead is set. A failed campaign lookup
            // is ignored and CampaignName keeps the value from the lead response.
            ResponseDTO<Campaign> campaignResponse = await campaignService.GetCampaign(WloperatorId, Lead.CampaignId);
            if (campaignResponse.Success)
            {
                Lead.CampaignName = campaignResponse.Data.Name;
            }
            // Resets the state after CampaignName is filled in, so the lead enters the grid as
            // unedited and SaveLead skips it until it is marked otherwise.
            Lead.ObjectState = ObjectState.Unchanged;
            
            // A new one-item collection on each load makes the LeadDetails binding refresh through
            // the property notification.
            LeadDetails = new ObservableCollection<Lead> { Lead };
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Fields are not sent when the lead update fails, so a failure never leaves fields
                // saved against a lead that was not.
                bool leadSaved = await SaveLead();

                if (!leadSaved)
                    return false;

                return await SaveFields();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private async Task<bool> SaveLead()
        {
            // An unchanged lead counts as saved without a service call, letting SaveData go
            // straight to the fields.
            if (LeadDetails.First().ObjectState == ObjectState.Unchanged)
                return true;
                
            ResponseDTO<List<Lead>> response = await service.UpdateLeads(WloperatorId, new List<Lead>
                                                                                        {
                                                                                            LeadDetails.First()
                                                                                        });
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Save Lead"), response.Errors);

                return false;
            }

            // The campaign name is kept before and restored after copying the server's returned
            // lead onto the bound instance, so the name loaded in MapData survives the update.
            string campaignName = LeadDetails.First().CampaignName;
            LeadDetails.First().UpdateProperties(response.Data.First());
            LeadDetails.First().CampaignName = campaignName;
            LeadDetails.First().ObjectState = ObjectState.Unchanged;

            return true;
        }

        private async Task<bool> SaveFields()
        {
            // Only fields in the Modified state are collected; fields in any other state are not
            // sent.
            List<LeadField> savedFields = MasterFields.Where(x => x.ObjectState == ObjectState.Modified).ToList();
            savedFields.AddRange(ResultFields.Where(x => x.ObjectState == ObjectState.Modified).ToList());
            if (!savedFields.Any())
                return true;

            // The changed fields are regrouped by FieldType onto Lead, which the field service
            // receives as the request body. Because the two lists were split by type when loaded,
            // the groups match their source lists.
            Lead.MasterFields = savedFields.Where(x => x.FieldType == FieldType.MASTER_DATA).ToList();
            Lead.ResultFields = savedFields.Where(x => x.FieldType == FieldType.RESULT_DATA).ToList();
            ResponseDTO<List<LeadField>> response = await fieldService.UpdateLeads(WloperatorId, LeadId, Lead);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Update lead fields", response.Errors);

                return false;
            }

            foreach (LeadField? field in savedFields)
            {
                // Returned fields are matched by Id. For example, if fields 5 and 7 were sent and
                // only 5 comes back, field 7 keeps its Modified state and is sent again on the
                // next save.
                LeadField updatedField = response.Data.Where(x => x.Id == field.Id).FirstOrDefault();
                if (updatedField == null)
                    continue;
                
                field.UpdateProperties(updatedField);
                field.ObjectState = ObjectState.Unchanged;
            }

            // Lead and LeadDetails.First() are the same object after MapData, so these two lines
            // set one state. Both are kept so the lead reads as unchanged after the field save.
            Lead.ObjectState = ObjectState.Unchanged;
            LeadDetails.First().ObjectState = ObjectState.Unchanged;
            return true;
        }

        public async Task ShowDetailHistory()
        {
            // Lead is null until a load succeeds, and it is passed to the dialog as it is.
            await leadDialog.ShowLeadHistoryDialog(Lead, TelerikTheme);
        }

        public async Task ShowMasterFieldHistory()
        {
            // Nothing happens when no master field is selected.
            if (SelectedMasterField == null)
                return;

            await leadDialog.ShowLeadFieldHistoryDialog(SelectedMasterField, WloperatorId, TelerikTheme);
        }

        public async Task ShowResultFieldHistory()
        {
            // Nothing happens when no result field is selected, matching the master-field command.
            if (SelectedResultField == null)
                return;

            await leadDialog.ShowLeadFieldHistoryDialog(SelectedResultField, WloperatorId, TelerikTheme);
        }
    }
}
