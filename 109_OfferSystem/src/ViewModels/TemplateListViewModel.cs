/*
 * Lists the operator's templates and lets the user delete, open, create and download them.
 * LoadData fetches templates and template types for WloperatorId and fills in each template's type
 * name before it sets the collection. Rows marked Deleted stay in Templates until SaveData sends
 * their deletes. Opening and creating templates are handed to TemplateDetailViewModel through an
 * OpenPageEvent on the event aggregator. DownloadTemplate writes the selected template's bytes to
 * a file the user chooses, and every service call turns ShowBusyIndicator on and resets it in a
 * finally block.
 */
using CommonDTO;
using Caliburn.Micro;
using Events;
using WPFDialogs.Interfaces;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.ViewModels
{
    public class TemplateListViewModel : CommonListViewModel
    {
        private readonly ITemplateService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ITemplateTypeService templateTypeService;

        public TemplateListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ITemplateService service,
            IDialogHandler dialogHandler,
            ITemplateTypeService templateTypeService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.templateTypeService = templateTypeService;
        }

        private ObservableCollection<Template> templates = new ObservableCollection<Template>();

        public ObservableCollection<Template> Templates
        {
            get => templates;
            set
            {
                if (templates == value)
                    return;

                templates = value;

                // This runs only when the whole collection is replaced; Add or Remove on the
                // existing collection does not pass through this setter.
                SetRowCountText();

                NotifyOfPropertyChange(() => Templates);
            }
        }

        private List<Template> selectedTemplates = new List<Template>();

        public List<Template> SelectedTemplates
        {
            get => selectedTemplates;
            set
            {
                if (selectedTemplates == value)
                    return;

                selectedTemplates = value;

                SetRowCountText();

                NotifyOfPropertyChange(() => SelectedTemplates);
            }
        }

        private Template? selectedTemplate;

        public Template? SelectedTemplate
        {
            get => selectedTemplate;
            set
            {
                if (selectedTemplate == value) return;

                selectedTemplate = value;

                // The event is published before the property-change notification and carries the
                // new value, which may be null, together with this view model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));

                NotifyOfPropertyChange(() => SelectedTemplate);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetTemplates(WloperatorId);
                if (!response.Success)
                {
                    // A failed load returns before Templates is replaced, so the previous list
                    // stays on screen.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Templates"), response.Errors);
                    return;
                }

                var templateTypeResponse = await templateTypeService.GetTemplateTypes(WloperatorId);
                if (!templateTypeResponse.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Templates"), templateTypeResponse.Errors);
                    return;
                }

                response.Data.ForEach(template =>
                {
                    // Types are matched on TemplateTypeId; when no loaded type has that Id,
                    // FirstOrDefault yields null and TemplateTypeName becomes null.
                    template.TemplateTypeName = templateTypeResponse.Data.Where(x => x.Id == template.TemplateTypeId).FirstOrDefault()?.Name;
                    // Freshly loaded rows are marked Unchanged so they are not counted as pending
                    // changes.
                    template.ObjectState = ObjectState.Unchanged;
                });

                Templates = new ObservableCollection<Template>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Only rows marked Deleted are sent. ToList takes a snapshot, which the loop needs
                // because successful deletes remove rows from Templates while it runs.
                var deleted = Templates.Where(x => x.ObjectState == ObjectState.Deleted).ToList();

                if (deleted.Count == 0)
                {
                    return true;
                }

                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var row in deleted)
                {
                    var response = await service.DeleteTemplate(row.WLOperatorId, row.Id);
                    if (!response.Success)
                    {
                        // A failed row is kept in Templates with its Deleted state, so the next
                        // SaveData tries it again. Its errors are keyed by name and Id for the
                        // dialog.
                        errors.Add($"{row.Name} - {row.Id}", response.Errors);
                        continue;
                    }
                    Templates.Remove(row);
                }

                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(errors);
                    // False means at least one delete failed, even when others in the same run
                    // succeeded.
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void OpenTemplate(Template template)
        {
            // The detail page receives the template's Id to open.
            OpenPageEvent pageEvent = new OpenPageEvent(typeof(TemplateDetailViewModel), template.Id);
            await EventAggregator.PublishOnUIThreadAsync(pageEvent);
        }

        public override async void HandleNewEvent()
        {
            // This opens the same page as OpenTemplate, but with Id 0 instead of an existing
            // template's Id.
            OpenPageEvent pageEvent = new OpenPageEvent(typeof(TemplateDetailViewModel), 0);
            await EventAggregator.PublishOnUIThreadAsync(pageEvent);
        }

        public async Task DownloadTemplate()
        {
            if (SelectedTemplate is null)
                return;

            SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "pdf files (*.pdf)|*.pdf|html files (*.html)|*.html|All files (*.*)|*.*",
                FilterIndex = 0,
                RestoreDirectory = true,
                FileName = SelectedTemplate.FileName
            };

            // Cancelling the dialog returns before any service call, so nothing is downloaded and
            // the busy indicator is never shown.
            DialogResult result = dialog.ShowDialog();

            if (result != DialogResult.OK)
                return;

            try
            {
                ShowBusyIndicator = true;

                var response = await service.DownloadTemplate(SelectedTemplate.WLOperatorId, SelectedTemplate.Id);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Download PDF"), response.Errors);
                    // A failed download creates no file, because the stream is only opened after
                    // the response is checked.
                    return;
                }

                // FileMode.Create overwrites a file that already exists at the chosen path.
                using var file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                byte[] bytes = response.Data.ToArray();
                file.Write(bytes, 0, bytes.Length);
                file.Close();

                // UseShellExecute makes the shell open the saved file in whatever program is
                // associated with its extension.
                Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
