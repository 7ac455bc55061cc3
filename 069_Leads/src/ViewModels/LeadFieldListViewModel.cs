/*
 * Loads the fields for the current WloperatorId from IFieldService into an observable list for a
 * grid. It also tracks the single focused field and a multi-selection, and opens a history dialog
 * for the focused field. LoadData replaces Fields in one assignment, and the Fields and
 * SelectedFields setters both call SetRowCountText, so the row-count label follows every
 * replacement of either list. Changing SelectedField publishes a SelectionChangedEvent through the
 * shared event aggregator so other views can react.
 */
using AutoMapper;
using CommonDTO;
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
using WPFDialogs.Interfaces;
using Caliburn.Micro;
using Events;

namespace Leads.ViewModels
{
    public class LeadFieldListViewModel : WpfControls.CommonListViewModel
    {
        private readonly IFieldService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;
        private Field selectedField;
        /// <summary>
        /// Starts as an empty collection rather than null, so SetRowCountText can read Fields.Count
        /// before any load has run.
        /// </summary>
        private ObservableCollection<Field> fields = new();
        private List<Field> selectedFields = new();

        public ObservableCollection<Field> Fields
        {
            get
            {
                return fields;
            }

            set
            {
                // Assigning the current value again returns early, which skips both the row-count
                // refresh and the change notification.
                if (fields == value)
                    return;
                fields = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => Fields);
            }
        }

        public List<Field> SelectedFields
        {
            get
            {
                return selectedFields;
            }

            set
            {
                if (selectedFields == value)
                    return;
                selectedFields = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedFields);
            }
        }

        public Field SelectedField
        {
            get
            {
                return selectedField;
            }

            set
            {
                if (selectedField == value)
                    return;
                selectedField = value;
                // The event carries this view model's runtime type so subscribers can tell which
                // list the selection came from; it is published before the property change
                // notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedField);
            }
        }

        #region Constructor

        public LeadFieldListViewModel(IConfiguration configuration,
                                            IEventAggregator eventAggregator,
                                            IFieldService service,
                                            IDialogHandler dialogHandler,
                                            ILeadDialog leadDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
        }

        #endregion

        public override async Task LoadData()
        {
            try
            {
                // The finally block clears the indicator on every exit, including the early return
                // after a failed response and any exception thrown by the service call.
                ShowBusyIndicator = true;

                var response = await service.GetFields(WloperatorId);

                if (!response.Success)
                {
                    // On failure the errors are shown under a translated title and the previously
                    // loaded fields stay in place.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Fields"), response.Errors);
                    return;
                }

                // Loaded fields start as Unchanged so only rows edited afterwards count as changed.
                response.Data.ForEach(x => x.ObjectState = WpfControls.Layout.ObjectState.Unchanged);
                // Assigning through the property rather than the field runs SetRowCountText and
                // notifies the view.
                Fields = new ObservableCollection<Field>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async void ShowViewHistoryDialog()
        {
            // Nothing opens when no row is focused.
            if (SelectedField == null)
                return;
            await leadDialog.ShowFieldHistoryDialog(SelectedField, TelerikTheme);
        }

        public override void SetRowCountText()
        {
            // With nothing selected the label shows only the total, for example "Rows: 10"; with 3
            // of 10 rows selected it shows "Rows: 3/10", using the translated word for Rows.
            if (!SelectedFields.Any())
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {Fields.Count}";
            else
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {SelectedFields.Count}/{Fields.Count}";
        }
    }
}
