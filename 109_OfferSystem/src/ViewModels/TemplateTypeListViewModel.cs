/*
 * Maintains the operator's template types as an editable, sortable list whose changes stay on the
 * client until SaveData sends them. LoadData loads template types and offer types, copies each
 * offer type's name onto its template types and orders the rows by SortBy. New and edited rows go
 * through the template type detail dialog, which also receives OfferTypes. Each row's ObjectState
 * records whether SaveData must create, update or delete it. Sort positions are counted per offer
 * type, and the sort dialog can replace the whole collection with a reordered one.
 */
using CommonDTO;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class TemplateTypeListViewModel : CommonListViewModel
    {
        private readonly ITemplateTypeService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;
        private readonly IOfferTypeService offerTypeService;

        public TemplateTypeListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ITemplateTypeService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs,
            IOfferTypeService offerTypeService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
            this.offerTypeService = offerTypeService;
        }

        private ObservableCollection<TemplateType> templateTypes = new ObservableCollection<TemplateType>();

        public ObservableCollection<TemplateType> TemplateTypes
        {
            get => templateTypes;
            set
            {
                if (templateTypes == value)
                    return;

                templateTypes = value;

                SetRowCountText();

                NotifyOfPropertyChange(() => TemplateTypes);
            }
        }

        private List<TemplateType> selectedTemplateTypes = new List<TemplateType>();

        public List<TemplateType> SelectedTemplateTypes
        {
            get => selectedTemplateTypes;
            set
            {
                if (selectedTemplateTypes == value)
                    return;

                selectedTemplateTypes = value;

                SetRowCountText();

                NotifyOfPropertyChange(() => SelectedTemplateTypes);
            }
        }

        private TemplateType? selectedTemplateType;

        public TemplateType? SelectedTemplateType
        {
            get => selectedTemplateType;
            set
            {
                if (selectedTemplateType == value) return;

                selectedTemplateType = value;

                // The selection, possibly null, is published together with this view model's type
                // before the view is notified.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));

                NotifyOfPropertyChange(() => SelectedTemplateType);
            }
        }

        /// <summary>
        /// LoadData fills this list, and the detail and sort dialogs and OfferTypeChanged reuse it
        /// to look up offer types and their names.
        /// </summary>
        private List<OfferType> offerTypes = new List<OfferType>();

        public List<OfferType> OfferTypes
        {
            get => offerTypes;
            set
            {
                if (offerTypes == value)
                    return;

                offerTypes = value;

                NotifyOfPropertyChange(() => OfferTypes);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetTemplateTypes(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Template types"), response.Errors);
                    return;
                }

                var offerTypeResponse = await offerTypeService.GetOfferTypes();
                if (!offerTypeResponse.Success)
                {
                    // If offer types fail to load, neither OfferTypes nor TemplateTypes is
                    // replaced, even though the template types themselves loaded.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load offer types"), offerTypeResponse.Errors);
                    return;
                }
                OfferTypes = offerTypeResponse.Data;

                response.Data.ForEach(type =>
                {
                    // OfferTypeName is filled only here on the client; when no offer type has that
                    // Id it becomes null.
                    type.OfferTypeName = OfferTypes.Where(x => x.Id == type.OfferTypeId).FirstOrDefault()?.Name;
                    type.ObjectState = ObjectState.Unchanged;
                });

                // Rows are shown in ascending SortBy order across all offer types.
                TemplateTypes = new ObservableCollection<TemplateType>(response.Data.OrderBy(x => x.SortBy).ToList());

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
                // With nothing changed, the method returns true before the busy indicator is
                // turned on.
                var changedAmount = TemplateTypes.Where(x => x.ObjectState != ObjectState.Unchanged).Count();
                if (changedAmount == 0)
                {
                    return true;
                }
                // A separate list is taken because successful rows are removed from TemplateTypes
                // and added back inside the loop.
                var changedRows = TemplateTypes.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                ShowBusyIndicator = true;
                
                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var row in changedRows)
                {
                    ResponseDTO<TemplateType> response;
                    // Added rows are created and Deleted rows deleted; every other state that is
                    // not Unchanged is sent as an update.
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateTemplateType(row.WLOperatorId, row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteTemplateType(row.WLOperatorId, row.Id);
                        // The delete result is wrapped into the same response type. On success it
                        // carries no Data, so the row is removed below and not added back.
                        response = deleted.Success ? new ResponseDTO<TemplateType>() { Success = true } : new ResponseDTO<TemplateType>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdateTemplateType(row.WLOperatorId, row);
                    }

                    if (!response.Success)
                    {
                        var errorKey = $"{row.Id}: {row.Name}";
                        // Keys combine Id and name, so rows created by HandleNewEvent, which start
                        // with Id 0, differ only by their name.
                        errors.AddErrors(errorKey, response.Errors);
                        // A failed row keeps its state and stays in the list, so the next SaveData
                        // tries it again.
                        continue;
                    };

                    TemplateTypes.Remove(row);

                    // The saved row is replaced by the service's copy, which is marked Unchanged
                    // and given the row's OfferTypeName, since that name is filled only on the
                    // client. The replacement is appended at the end of the collection, not at its
                    // old position.
                    if (response.Data is not null)
                    {
                        response.Data.OfferTypeName = row.OfferTypeName;
                        response.Data.ObjectState = ObjectState.Unchanged;
                        TemplateTypes.Add(response.Data);
                    }
                }

                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Returns one more than the highest SortBy among rows of the same offer type, or 1 when
        /// that type has no rows; rows marked Deleted still count. For example, SortBy values 1, 2
        /// and 5 under offer type 3 give 6 for offer type 3.
        /// </summary>
        private int GetNewSortPosition(int offerTypeId)
        {
            var offerTypes = TemplateTypes.GroupBy(x => x.OfferTypeId).ToDictionary(x => x.Key, x => x.ToList());
            if (!offerTypes.ContainsKey(offerTypeId))
                return 1;

            var highestSortPosition = offerTypes[offerTypeId].Max(x => x.SortBy);

            return highestSortPosition + 1;
        }

        public override void HandleNewEvent()
        {
            var newTemplateType = new TemplateType { Id = 0, WLOperatorId = WloperatorId, ObjectState = ObjectState.Added };
            var result = offerDialogs.ShowTemplateTypeDetail(newTemplateType, OfferTypes, TelerikTheme, Translations.Translation.GetTranslation("New Template Type"));
            if (result is null || result.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // The position is set after the dialog because the offer type is chosen there.
            result.Data.SortBy = GetNewSortPosition(result.Data.OfferTypeId);

            // The new row is only added locally as Added; it is created on the next SaveData.
            TemplateTypes.Add(result.Data);
        }

        public void OpenTemplateType(TemplateType templateType)
        {
            // The dialog edits the passed row directly, so a copy of its properties and its state
            // is taken first to undo a cancelled edit.
            var oldCopy = new TemplateType();
            var oldState = templateType.ObjectState;
            ObjectManipulator.CopyProperties(templateType, oldCopy);

            var dialogTitle = $"{Translations.Translation.GetTranslation("Edit Template Type")}: {templateType.Id}";
            var result = offerDialogs.ShowTemplateTypeDetail(templateType, OfferTypes, TelerikTheme, dialogTitle);

            if (result is null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                // undo changes
                ObjectManipulator.CopyProperties(oldCopy, templateType);
                // The state is also restored on its own, so a cancelled edit leaves the row's
                // pending save action as it was.
                templateType.ObjectState = oldState;
            }
        }

        public void ShowSortTemplateTypes()
        {
            // The dialog gets a copy of the list, and TemplateTypes is replaced, in the order
            // returned, only when the user confirms with OK.
            var result = offerDialogs.ShowTemplateTypeSort(TemplateTypes.ToList(), offerTypes, TelerikTheme, Translations.Translation.GetTranslation("Sort Template Types"));
            if (result is null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            TemplateTypes = new ObservableCollection<TemplateType>(result.Data);
        }

        /// <summary>
        /// This handler refreshes only the displayed offer type name of the selected row; the
        /// sender and event arguments are not used.
        /// </summary>
        internal void OfferTypeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if(SelectedTemplateType is null)
            {
                return;
            }

            SelectedTemplateType.OfferTypeName = OfferTypes.Where(x => x.Id == SelectedTemplateType.OfferTypeId).FirstOrDefault()?.Name;
        }
    }
}
