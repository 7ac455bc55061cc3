/*
 * Shows the operator's communication area templates as a list, tracks the ObjectState of each one
 * and saves all pending changes in one pass. LoadData fetches the templates for WloperatorId and
 * marks them Unchanged. It also loads the contract data that the detail page needs. New templates
 * and double-clicked rows open through an OpenPageEvent for TemplateViewModel, which carries the
 * template held in Templates. SaveData sends each template that is not Unchanged to
 * ITemplateService according to its state, then rebuilds Templates from the results.
 */
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.Services;
using Events;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using CommunicationAreaTemplate = CustomerContracts.Model.CommunicationAreaTemplate;
using static Translations.Translation;
using CustomerContracts.DTOs;
using CommonDTO.Extensions;

namespace CustomerContracts.ViewModels
{
    public class TemplateListViewModel : CommonListViewModel
    {
        private readonly ITemplateService templateService;
        private readonly ICustomerContractsService contractsService;
        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<CommunicationAreaTemplate> templates = new();
        private List<CommunicationAreaTemplate> selectedTemplates = new();
        private CommunicationAreaTemplate selectedTemplate;
        private ContractDataDTO contractData;

        public TemplateListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ITemplateService templateService, ICustomerContractsService contractsService, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.templateService = templateService;
            this.contractsService = contractsService;
            this.dialogHandler = dialogHandler;
        }

        public ObservableCollection<CommunicationAreaTemplate> Templates 
        { 
            get => templates; 
            set 
            { 
                if (templates == value) return;
                templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }

        public List<CommunicationAreaTemplate> SelectedTemplates
        {
            get => selectedTemplates;
            set
            { 
                if (selectedTemplates == value) return;
                selectedTemplates = value; 
                NotifyOfPropertyChange(() => SelectedTemplates);
            }
        }

        public CommunicationAreaTemplate SelectedTemplate 
        { 
            get => selectedTemplate;
            set 
            {
                if (selectedTemplate == value)
                { }
                else
                {
                    selectedTemplate = value;
                    NotifyOfPropertyChange(() => SelectedTemplate);
                }
            }
        }

        public ContractDataDTO ContractData 
        { 
            get => contractData; 
            set 
            {
                if (value == contractData)
                { }
                else
                {
                    contractData = value; 
                    NotifyOfPropertyChange(() => ContractData);
                }
            }
        }

        /// <summary>
        /// The method is async void so a view can start the load without awaiting it, and the
        /// caller cannot learn when loading has finished.
        /// </summary>
        public async void InitializeView()
        {
            await LoadData();
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await templateService.GetTemplates(WloperatorId);
                // When the fetch fails, the current Templates and ContractData are kept and
                // base.LoadData is not run. The finally block still clears the busy flag.
                if (!response.Success)
                {
                    ShowBusyIndicator = false;
                    return;
                }
                // Loaded templates start as Unchanged, so SaveData only sends the ones that are
                // later added, edited or marked deleted.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                Templates = new ObservableCollection<CommunicationAreaTemplate>(response.Data);
                ContractData = await contractsService.GetContractData(WloperatorId);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
            // This runs after the finally block and is reached only when the template fetch
            // succeeded.
            await base.LoadData();
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                var modified = Templates.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // updated starts with the untouched templates, and saved or failed ones are
                // appended after them, so the rebuilt list puts changed templates last.
                var updated = Templates.Where(x => x.ObjectState == ObjectState.Unchanged).ToList();
                var errors = new Dictionary<string, List<Error>>();
                // For [A Unchanged, B Added, C Modified], where B is created and C fails, the new
                // list is [A, server copy of B, C]. C keeps Modified, so a later save sends it
                // again.
                foreach (var template in modified)
                {
                    var response = new ResponseDTO<CommunicationAreaTemplate>();
                    if (template.ObjectState == ObjectState.Added)
                    {
                        response = await templateService.CreateTemplate(template);
                    }
                    else if (template.ObjectState == ObjectState.Deleted)
                    {
                        // A delete returns its own response type, so only its Success and Errors
                        // are copied. A deleted template is added back only if this response
                        // carries Data.
                        var deleted = await templateService.DeleteTemplate(template.WLOperatorId, template.Id);
                        response.Success = deleted.Success;
                        response.Errors = deleted.Errors;
                    }
                    else
                    {
                        response = await templateService.UpdateTemplate(template);
                    }

                    if (response.Success && response.Data != null)
                    {
                        // The server copy takes the local instance's place in the rebuilt list and
                        // is marked Unchanged.
                        response.Data.ObjectState = ObjectState.Unchanged;
                        updated.Add(response.Data);
                    }
                    else if (!response.Success)
                    {
                        // The key is "Id Name". Two failed new templates that share a name both
                        // have Id 0, so their errors are gathered under the same key.
                        var errorKey = $"{template.Id} {template.Name}";
                        var templateErrors = response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, templateErrors);
                        // A failed template stays in the list with its state, so the user can
                        // retry it.
                        updated.Add(template);
                    }
                }

                if (errors.Any())
                {
                    // Errors from every failed template are shown together in one dialog, grouped
                    // by key.
                    dialogHandler.ShowErrors(errors, GetTranslation("Templates"));
                }

                Templates = new ObservableCollection<CommunicationAreaTemplate>(updated);
                await base.SaveData();
                // Returns false if any template failed, even though the others were saved and the
                // list was rebuilt.
                return !errors.Any();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async void HandleNewEvent()
        {
            // Id 0 and Added mark a template that has not been saved. Zones starts as an empty
            // list because the detail page reads it and adds to it.
            var template = new CommunicationAreaTemplate 
            {  
                WLOperatorId = WloperatorId, 
                Id = 0, 
                ObjectState = ObjectState.Added, 
                Zones = new List<CommunicationAreaTemplateZoneDTO>() 
            };
            // The template is added to the list before the page opens, so a later list save will
            // create it if it is still Added.
            Templates.Add(template);
            await OpenTemplate(template);
        }

        public override void SetRowCountText()
        {
            base.SetRowCountText();
        }


        public async void RowDoubleClick(CommunicationAreaTemplate template)
        {
            await OpenTemplate(template);
        }
        private async Task OpenTemplate(CommunicationAreaTemplate template)
        {
            // The page is opened with the template and ContractData, which stays null until
            // LoadData has fetched it.
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(TemplateViewModel), new TemplateViewDTO(template, ContractData)));
        }
    }
}
