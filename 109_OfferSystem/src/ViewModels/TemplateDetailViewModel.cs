/*
 * A Caliburn.Micro detail screen for one offer template: it loads the template record, its stored
 * file, its product-group links and the lookup lists, lets the user edit them, and writes the
 * changes back through the injected services. Changes are tracked with ObjectState flags on the
 * Template and on each TemplateProductGroup row; the button handlers set these flags and SaveData
 * acts on them. LoadData must run before the buttons or SaveData are used, because Template is
 * null until it does. The product-group picker works from two collections: groups offered for
 * adding and rows already linked, and an item moves between them as the user adds or removes
 * links.
 */
using ApiClients.OrderAPI;
using CommonDTO;
using Caliburn.Micro;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Http.Internal;
using Microsoft.Extensions.Configuration;
using OfferSystem.Extensions;
using OfferSystem.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Butterfly.Contracts.DTOs;
using Translations;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using OfferSystem.Contracts.DTOs;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using System.Windows.Forms;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    /// <summary>
    /// Extends CommonDetailsViewModel, which provides WloperatorId, CompanyId, EmployeeId,
    /// ShowBusyIndicator and the LoadData/SaveData pair overridden here.
    /// </summary>
    public class TemplateDetailViewModel : CommonDetailsViewModel
    {
        private readonly ITemplateService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IProductGroupClient productGroupClient;  
        private readonly ITemplateProductGroupService templateGroupService;
        private readonly IPlaceholderService placeholderService;
        private readonly ITemplateTypeService templateTypeService;

        private int templateId;
        private Template template;
        /// <summary>
        /// The full product-group list from the last load; lookups by id search this list.
        /// </summary>
        private List<ProductGroupDTO> allProductGroups = new List<ProductGroupDTO>();
        /// <summary>
        /// Built from the same DTO instances as allProductGroups, so removing an instance found in
        /// allProductGroups removes it here as well.
        /// </summary>
        private ObservableCollection<ProductGroupDTO> availableProductGroups = new ObservableCollection<ProductGroupDTO>();
        private ProductGroupDTO selectedAvailableProductGroup;
        /// <summary>
        /// Links to product groups; each row carries an ObjectState that SaveProductGroupTemplates
        /// uses to pick create, update or delete.
        /// </summary>
        private ObservableCollection<TemplateProductGroup> selectedProductGroups = new ObservableCollection<TemplateProductGroup>();
        /// <summary>
        /// Content of the template file, either downloaded in LoadData or read from disk in
        /// UploadTemplate, and sent as a form file on save.
        /// </summary>
        private MemoryStream file;
        private ObservableCollection<SimplePlaceholder> placeholders = new ObservableCollection<SimplePlaceholder>();

        private List<TemplateType> templateTypes = new List<TemplateType>();

        public TemplateDetailViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ITemplateService service,
            IDialogHandler dialogHandler,
            IProductGroupClient productGroupClient,
            ITemplateProductGroupService templateGroupService,
            IPlaceholderService placeholderService,
            ITemplateTypeService templateTypeService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.productGroupClient = productGroupClient;
            this.templateGroupService = templateGroupService;
            this.placeholderService = placeholderService;
            this.templateTypeService = templateTypeService;
        }

        /// <summary>
        /// Like the other properties, the setter skips the change notification when the new value
        /// is the same, so bound views are not refreshed needlessly.
        /// </summary>
        public int TemplateId
        {
            get => templateId;
            set { if (templateId == value) return; templateId = value; NotifyOfPropertyChange(() => TemplateId); }
        }

        public Template Template
        {
            get => template;
            set { if (template == value) return; template = value; NotifyOfPropertyChange(() => Template); }
        }

        public List<ProductGroupDTO> AllProductGroups
        {
            get => allProductGroups;
            set { if (allProductGroups == value) return; allProductGroups = value; NotifyOfPropertyChange(() => AllProductGroups); }
        }

        public ObservableCollection<ProductGroupDTO> AvailableProductGroups
        {
            get => availableProductGroups;
            set { if (availableProductGroups == value) return; availableProductGroups = value; NotifyOfPropertyChange(() => AvailableProductGroups); }
        }

        public ProductGroupDTO SelectedAvailableProductGroup
        {
            get => selectedAvailableProductGroup;
            set { if (selectedAvailableProductGroup == value) return; selectedAvailableProductGroup = value; NotifyOfPropertyChange(() => SelectedAvailableProductGroup); }
        }

        public ObservableCollection<TemplateProductGroup> SelectedProductGroups
        {
            get => selectedProductGroups;
            set { if (selectedProductGroups == value) return; selectedProductGroups = value; NotifyOfPropertyChange(() => SelectedProductGroups); }
        }

        public MemoryStream File
        {
            get => file;
            set { if (file == value) return; file = value; NotifyOfPropertyChange(() => File); }
        }

        public ObservableCollection<SimplePlaceholder> Placeholders
        {
            get => placeholders;
            set { if (placeholders == value) return; placeholders = value; NotifyOfPropertyChange(() => Placeholders); }
        }

        public List<TemplateType> TemplateTypes
        {
            get => templateTypes;
            set { if (templateTypes == value) return; templateTypes = value; NotifyOfPropertyChange(() => TemplateTypes); }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // A positive id means an existing template is edited; zero or less starts a new
                // one.
                if (TemplateId > 0)
                {
                    // Each call below is checked before the next. The first failure shows its
                    // errors and returns, so later data such as the product-group lists and
                    // placeholders stay unloaded.
                    ResponseDTO<Template> response = await service.GetTemplate(WloperatorId, TemplateId);
                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Load Template"), response.Errors);
                        return;
                    }

                    Template = response.Data;
                    // Marked Unchanged so that a save with no edits makes no template request.
                    Template.ObjectState = ObjectState.Unchanged;

                    ResponseDTO<MemoryStream> downloadResponse = await service.DownloadTemplate(WloperatorId, TemplateId);
                    if (!downloadResponse.Success)
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Download File"), downloadResponse.Errors);
                        return;
                    }

                    ResponseDTO<List<TemplateProductGroup>> templateGroupResponse = await templateGroupService.GetTemplateProductGroups(WloperatorId, TemplateId);
                    if (!templateGroupResponse.Success)
                    {
                        dialogHandler.ShowErrors("Load Template groups", templateGroupResponse.Errors);
                        return;
                    }

                    // File is assigned only after the group links have loaded, so a failure at
                    // that step also leaves File unset.
                    SelectedProductGroups = new ObservableCollection<TemplateProductGroup>(templateGroupResponse.Data);
                    File = downloadResponse.Data;
                }
                else
                {
                    // Id 0 and ObjectState.Added make SaveTemplate call CreateTemplate rather than
                    // UpdateTemplate.
                    Template = new Template
                    {
                        Id = 0,
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added,
                        ProductGroups = new List<TemplateProductGroup>()
                    };
                }

                ResponseDTO<List<ProductGroupDTO>> productGroupResponse = await productGroupClient.GetProductGroups(WloperatorId);
                if (!productGroupResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Product Groups"), productGroupResponse.Errors);
                    return;
                }

                ResponseDTO<List<TemplateType>> templateTypeResponse = await templateTypeService.GetTemplateTypes(WloperatorId);
                if (!templateTypeResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Template Type"), templateTypeResponse.Errors);
                    return;
                }

                AllProductGroups = productGroupResponse.Data;
                TemplateTypes = templateTypeResponse.Data;

                // Starts with every group; MapProductGroup then removes the groups already linked.
                // It has to run after this line, or it would remove from the previous collection.
                AvailableProductGroups = new ObservableCollection<ProductGroupDTO>(productGroupResponse.Data);

                MapProductGroup();
                await GetPlaceholders();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Fetches example name/value pairs for CompanyId and EmployeeId and replaces Placeholders
        /// with a new collection. When the call fails, the errors are shown and the old collection
        /// stays.
        /// </summary>
        private async Task GetPlaceholders()
        {
            ResponseDTO<List<KeyValuePair<string, string>>> response = await placeholderService.GetPlaceholdersExample(WloperatorId, CompanyId, EmployeeId);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Get preview placeholders", response.Errors);
                return;
            }

            Placeholders = new ObservableCollection<SimplePlaceholder>();
            response.Data.ForEach(x => Placeholders.Add(new SimplePlaceholder { Name = x.Key, Value = x.Value }));
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;

                // The template is saved first because SaveProductGroupTemplates stamps each
                // changed row with Template.Id. The group save runs even when the template save
                // fails, and the result is true only when both steps succeed.
                bool templateSaved = await SaveTemplate();
                bool productGroupSaved = await SaveProductGroupTemplates();

                return templateSaved && productGroupSaved;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private async Task<bool> SaveTemplate()
        {
            // Also returns true for a new template the user never edited, because LoadData sets
            // Added, not Unchanged.
            if (Template.ObjectState == ObjectState.Unchanged)
                return true;

            // The stream may have been read before, for example by an earlier save, so it is
            // rewound and FormFile sends the whole content from offset 0. When an existing
            // template is loaded, File comes from the download response. If that download fails,
            // LoadData returns before File is set, and a later save reports that no file is set.
            if (File == null)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Save Template"), new List<ErrorDTO> { new ErrorDTO(0, "No template file selected") });
                return false;
            }

            File.Seek(0, SeekOrigin.Begin);
            // The form file spans the whole stream from offset 0, and Template.FileName is used
            // for both its form name and its file name.
            FormFile formFile = new FormFile(
                File,    
                0,      
                File.Length,
                Template.FileName, 
                Template.FileName)
            {
                Headers = new HeaderDictionary(),
                ContentType = Template.ContentType
            };

            ResponseDTO<Template> response;

            if (Template.ObjectState == ObjectState.Added)
            {
                response = await service.CreateTemplate(WloperatorId, Template, formFile);
            }
            else
            {
                // Any state other than Added, such as Modified, is sent as an update of
                // TemplateId.
                response = await service.UpdateTemplate(WloperatorId, TemplateId, Template, formFile);
            }

            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Save Template"), response.Errors);
                return false;
            }

            // The server copy replaces the local one. TemplateId takes the server id, so
            // DownloadTemplate and CreateTemplatePreview stop rejecting a template that has just
            // been created.
            Template = response.Data;
            Template.ObjectState = ObjectState.Unchanged;
            TemplateId = Template.Id;

            return true;
        }

        private async Task<bool> SaveProductGroupTemplates()
        {
            // Copied with ToList because the loop below removes rows from and adds rows to
            // SelectedProductGroups, which it could not do while enumerating that collection.
            List<TemplateProductGroup> changes = SelectedProductGroups.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

            if (changes.Count == 0)
                return true;

            Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();
            foreach (TemplateProductGroup productGroup in changes)
            {
                // This runs after SaveTemplate, so for a template that was just created
                // Template.Id already holds the server id. New rows added before the first save
                // carry 0 until this line.
                productGroup.TemplateId = Template.Id;

                ResponseDTO<TemplateProductGroup> response;
                if (productGroup.ObjectState == ObjectState.Added)
                {
                    response = await templateGroupService.CreateTemplateProductGroup(WloperatorId, productGroup);
                }
                else if (productGroup.ObjectState == ObjectState.Deleted)
                {
                    ResponseDTO deleteResponse = await templateGroupService.DeleteTemplateProductGroup(WloperatorId, productGroup.Id);

                    // A delete returns no data, so it is wrapped as a successful ResponseDTO with
                    // null Data. The row is then removed below and not added back.
                    response = deleteResponse.Success ? new ResponseDTO<TemplateProductGroup> { Success = true } : new ResponseDTO<TemplateProductGroup>(deleteResponse.Errors);
                }
                else
                {
                    response = await templateGroupService.UpdateTemplateProductGroup(WloperatorId, productGroup);
                }
                
                if (!response.Success)
                {
                    // Errors are keyed by group name. Failing groups with the same name have
                    // their errors combined.
                    string errorKey = productGroup.Name;
                    errors.AddErrors(errorKey, response.Errors);
                    // A failed row stays in SelectedProductGroups with its state unchanged, so the
                    // next save sends it again.
                    continue;
                }

                // A created or updated row is replaced by the server's copy. That copy is given
                // the local Name and marked Unchanged, so the next save skips it.
                SelectedProductGroups.Remove(productGroup);
                if (response.Data != null)
                {
                    response.Data.Name = productGroup.Name;
                    response.Data.ObjectState = ObjectState.Unchanged;
                    SelectedProductGroups.Add(response.Data);
                }
            }

            // All errors are collected and shown together after the loop, so a failure on one row
            // does not stop the rows after it.
            if (errors.Count > 0)
            {
                dialogHandler.ShowErrors(errors);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Runs after a load. It fills the Name of each linked row from the group list, marks the
        /// row Unchanged and takes the group out of the available list. Rows whose ProductGroupId
        /// matches no loaded group keep their data and state.
        /// </summary>
        private void MapProductGroup()
        {
            foreach (TemplateProductGroup templateProductGroup in SelectedProductGroups)
            {
                ProductGroupDTO productGroup = AllProductGroups.Where(x => x.Id == templateProductGroup.ProductGroupId).FirstOrDefault();
                if (productGroup == null)
                    continue;

                AvailableProductGroups.Remove(productGroup);
                templateProductGroup.Name = productGroup.Name;
                templateProductGroup.ObjectState = ObjectState.Unchanged;
            }
        }

        #region Buttons

        public void InsertProductGroup()
        {
            if (SelectedAvailableProductGroup == null)
                return;

            // The group is looked up again in AllProductGroups, so a selected item that is no
            // longer in that list adds nothing.
            ProductGroupDTO productGroup = AllProductGroups.Where(x => x.Id == SelectedAvailableProductGroup.Id).FirstOrDefault();
            if (productGroup == null)
                return;

            // TemplateId is 0 for a template not yet saved; SaveProductGroupTemplates sets the
            // real id before sending the row.
            SelectedProductGroups.Add(new TemplateProductGroup
            {
                Id = 0,
                TemplateId = TemplateId,
                ProductGroupId = productGroup.Id,
                Name = productGroup.Name,
                ObjectState = ObjectState.Added
            });
            AvailableProductGroups.Remove(SelectedAvailableProductGroup);

            // Flagging the template as Modified makes the next save send the template and its file
            // again, even when only the links changed.
            if (Template.ObjectState == ObjectState.Unchanged)
                Template.ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Only returns the group to the available list and flags the template. The linked row
        /// itself, and its ObjectState, are not changed here.
        /// </summary>
        internal void ProductGroupRemoved(int productGroupId)
        {
            ProductGroupDTO productGroup = AllProductGroups.Where(x => x.Id == productGroupId).FirstOrDefault();
            if (productGroup == null)
                return;

            AvailableProductGroups.Add(productGroup);

            if (Template.ObjectState == ObjectState.Unchanged)
                Template.ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Lets the user pick a file from disk. It loads the whole file into memory and updates the
        /// template's file name and content type; nothing is sent until SaveData.
        /// </summary>
        public void UploadTemplate()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = "pdf files (*.pdf)|*.pdf|html files (*.html)|*.html|All files (*.*)|*.*",
                FilterIndex = 0,
                RestoreDirectory = true
            };
            DialogResult result = dialog.ShowDialog();
            // A cancelled dialog, or one that returns no path, leaves the template and File as
            // they were.
            if (result != System.Windows.Forms.DialogResult.OK)
                return;

            string filePath = dialog.FileName;
            if (string.IsNullOrEmpty(filePath))
                return;

            try
            {
                ShowBusyIndicator = true;

                string extension = Path.GetExtension(filePath);
                // SafeFileName is only the name without its folder, and that is what is stored and
                // later sent as the form file name.
                Template.FileName = dialog.SafeFileName;
                // The content type is taken from the extension, for example ".pdf".
                Template.ContentType = MimeTypeExtension.GetMimeType(extension);

                byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);
                // Replaces any stream from a download or an earlier upload. SaveTemplate rewinds
                // the stream again before it sends it.
                File = new MemoryStream(fileBytes);
                File.Seek(0, SeekOrigin.Begin);

                // An Added template stays Added so the save still creates it.
                if (Template.ObjectState == ObjectState.Unchanged)
                    Template.ObjectState = ObjectState.Modified;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Fetches the stored file from the server, writes it to the path the user picks, then
        /// opens it.
        /// </summary>
        public async Task DownloadTemplate()
        {
            // A template with id 0 has not been saved, so there is nothing on the server to
            // download.
            if (TemplateId == 0)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Download PDF"), new List<ErrorDTO> { new ErrorDTO(0, "Cannot download new template") });
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "pdf files (*.pdf)|*.pdf|html files (*.html)|*.html|All files (*.*)|*.*",
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = Template.FileName
            };

            DialogResult result = dialog.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
                return;

            try
            {
                ShowBusyIndicator = true;

                // This call uses the operator id stored on the Template, while LoadData uses
                // WloperatorId.
                ResponseDTO<MemoryStream> response = await service.DownloadTemplate(Template.WLOperatorId, TemplateId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Download PDF"), response.Errors);
                    return;
                }

                // FileMode.Create overwrites an existing file at the chosen path.
                using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.ReadWrite))
                {
                    byte[] bytes = response.Data.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }

                // The path is passed to Process.Start so that the saved file is opened.
                Process.Start(dialog.FileName);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Needs a saved template. The server renders the template with the current placeholder
        /// values, and the resulting PDF is written to the temp folder and opened.
        /// </summary>
        public async Task CreateTemplatePreview()
        {
            if (TemplateId == 0)
            {
                dialogHandler.ShowErrors(
                    Translation.GetTranslation("Preview Template"),
                    new List<ErrorDTO> { new ErrorDTO(0, "Cannot create preivew for template that is not saved") });
                return;
            }

            // Names are wrapped in brackets in place, and each side is added only if it is
            // missing, so repeated previews do not wrap twice. For example "Customer" becomes
            // "[Customer]", "[Customer" becomes "[Customer]", and "[Customer]" is left as it is.
            foreach (SimplePlaceholder placeholder in Placeholders)
            {
                if (!placeholder.Name.StartsWith("["))
                    placeholder.Name = "[" + placeholder.Name;
                if (!placeholder.Name.EndsWith("]"))
                    placeholder.Name += "]";
            }
            // No offer is sent, so the preview only uses CompanyId and the placeholder pairs.
            TemplatePreviewDTO dto = new TemplatePreviewDTO
            {
                CompanyId = CompanyId,
                Offer = null,
                Placeholders = Placeholders.Select(x => new KeyValuePair<string, string>(x.Name, x.Value)).ToList()
            };

            ResponseDTO<MemoryStream> response = await service.CreateTemplatePreview(WloperatorId, TemplateId, dto);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Create Preview"), response.Errors);
                return;
            }

            // The file name depends only on Template.Name, so a later preview of the same template
            // overwrites the earlier file.
            string filePath = Path.Combine(Path.GetTempPath(), "Preview_" + Template.Name + ".pdf");
            using (FileStream file = new FileStream(filePath, FileMode.Create, System.IO.FileAccess.Write, FileShare.ReadWrite))
            {
                byte[] bytes = response.Data.ToArray();
                file.Write(bytes, 0, bytes.Length);
                file.Close();
            }

            // The PDF is opened through Process.Start once the write has finished.
            Process.Start(filePath);
        }

        #endregion
    }
}
