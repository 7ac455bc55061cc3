/*
 * Drives the SIP extension state list. It loads the operator's rows from the service into an
 * observable collection, tracks edits through each row's ObjectState, and sends the pending rows
 * back on save. LoadData marks freshly loaded rows Unchanged. SaveData then picks only rows that
 * the detail dialog, the new-row command or the grid's delete handler have flagged as Added,
 * Deleted or changed. Saved rows are swapped for the copies the service returns, and assigning a
 * new collection instance refreshes the row count text and notifies the bound grid. Each selection
 * change is published on the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Caliburn.Micro;
using SIPExtensionStates.Interfaces.Services;
using SIPExtensionStates.Presentation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.ObjectModel;
using Events;
using WpfControls;
using WPFDialogs.Interfaces;
using SIPExtensionStates.Interfaces.Dialogs;
using WPFDialogs.DialogResults;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls.Layout;

namespace SIPExtensionStates.ViewModels
{
    public class SIPExtensionStatesListViewModel : CommonListViewModel
    {
        private readonly ISIPExtensionStatesService sipExtensionStatesService;

        private readonly IDialogHandler dialogHandler;

        private readonly ISIPExtensionStatesDialog sipExtensionStatesDialog;

        private SIPExtensionState selectedSIPExtensionState;

        private Telerik.Windows.Controls.Theme telerikTheme = null;
        /// <summary>
        /// Setting a different theme also recomputes ThemeColor from the theme's string name before
        /// the change notification is raised.
        /// </summary>
        public override Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private ObservableCollection<SIPExtensionState> sipExtensionStates = new ObservableCollection<SIPExtensionState>();
        public ObservableCollection<SIPExtensionState> SIPExtensionStates
        {
            get => sipExtensionStates;
            set
            {
                // Only replacing the collection, not adding to it, rebuilds RowCountText; SaveData
                // relies on this by assigning a new instance at the end.
                if (sipExtensionStates == value) return;
                sipExtensionStates = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SIPExtensionStates);
            }
        }

        private List<SIPExtensionState> selectedSIPExtensionStates = new List<SIPExtensionState>();
        public List<SIPExtensionState> SelectedSIPExtensionStates
        {
            get => selectedSIPExtensionStates;
            set
            {
                // The view assigns a fresh list on every grid selection change, so this identity
                // check passes and the row count text is rebuilt.
                if (selectedSIPExtensionStates == value) return;
                selectedSIPExtensionStates = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedSIPExtensionStates);
            }
        }

        public SIPExtensionState SelectedSIPExtensionState
        {
            get => selectedSIPExtensionState;
            set
            {
                if (selectedSIPExtensionState == value) return;
                selectedSIPExtensionState = value;
                // Each new selection is broadcast with this view model's type as the source,
                // before the property change notification is raised.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSIPExtensionState);
            }
        }

        public SIPExtensionStatesListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ISIPExtensionStatesService sipExtensionStatesService, IDialogHandler dialogHandler,
            ISIPExtensionStatesDialog sipExtensionStatesDialog)
          : base(configuration, eventAggregator)
        {
            this.sipExtensionStatesService = sipExtensionStatesService;
            this.sipExtensionStatesDialog = sipExtensionStatesDialog;
            this.dialogHandler = dialogHandler;
            // Starts with the label color for an empty theme name until a theme is assigned.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
        }

        public override async Task LoadData()
        {
            try
            {
                // Tick counts bracket the load so ShowLoadedTime can report the elapsed time. The
                // finally block stops timing and clears the busy flag even if loading throws, and
                // IsFirstLoad is cleared either way.
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                await LoadStatesList();
                // Marking every loaded row Unchanged sets the baseline that SaveData compares
                // against.
                foreach (var state in SIPExtensionStates)
                {
                    state.ObjectState = ObjectState.Unchanged;
                }
                await base.LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        private async Task LoadStatesList()
        {
            List<SIPExtensionState> sipExtensionStates = await this.sipExtensionStatesService.GetSIPExtensionStates(WloperatorId);
            // When the service returns null, the current collection is left as it was.
            if(sipExtensionStates == null)
            {
                sipExtensionStates = new List<SIPExtensionState>();
                return;
            }
            SIPExtensionStates = new ObservableCollection<SIPExtensionState>(sipExtensionStates);
        }

        public override async Task<bool> SaveData()
        {
            // Refuses to save while a load or another save is running, returning false just as it
            // does when nothing has changed.
            if (ShowBusyIndicator)
            {
                return false;
            }

            // The pending rows are copied into a separate list, so rows can be removed from and
            // added to the bound collection inside the loop.
            List<SIPExtensionState> changes = this.SIPExtensionStates.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

            if(!changes.Any())
            {
                return false;
            }

            try
            {
                this.ShowBusyIndicator = true;

                foreach (SIPExtensionState change in changes)
                {
                    SIPExtensionState saveResult = null;
                    // Added rows are created, and Deleted rows are deleted by operator id and row
                    // id; any other state that is not Unchanged is sent as an update.
                    if (change.ObjectState == ObjectState.Added)
                    {
                        saveResult = await this.sipExtensionStatesService.CreateSIPExtensionState(change);
                    }
                    else if (change.ObjectState == ObjectState.Deleted)
                    {
                        await this.sipExtensionStatesService.DeleteSIPExtensionState(change.WLOperatorId, change.Id);
                    }
                    else
                    {
                        saveResult = await this.sipExtensionStatesService.UpdateSIPExtensionState(change);
                    }

                    // The edited row is replaced by the copy the service returned, which is marked
                    // Unchanged and appended at the end. Deleted rows are only removed, since no
                    // copy exists for them. Example: saving row B of A,B,C leaves A,C,B'.
                    this.SIPExtensionStates.Remove(change);
                    if (change.ObjectState != ObjectState.Deleted)
                    {
                        saveResult.ObjectState = ObjectState.Unchanged;
                        this.SIPExtensionStates.Add(saveResult);
                    }
                    saveResult = null;
                }

                // A new collection instance is assigned so the setter fires, rebuilding
                // RowCountText and notifying the grid. If a service call throws, rows handled
                // before it stay replaced and the exception leaves through the finally block.
                this.SIPExtensionStates = new ObservableCollection<SIPExtensionState>(this.SIPExtensionStates);

                return true;
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
        }

        public void RowDoubleClick(SIPExtensionState value)
        {
            // A snapshot of the row is taken before the dialog edits the row in place. If the
            // dialog returns null or any response other than OK, the snapshot's properties and the
            // original ObjectState are copied back.
            SIPExtensionState restorePoint = new SIPExtensionState();
            var oldValue = value.ObjectState;
            ObjectManipulator.CopyProperties(value, restorePoint);
            DialogResult<SIPExtensionState> editResult = this.sipExtensionStatesDialog.ShowSIPExtensionStatesDetailDialog(value, WloperatorId, TelerikTheme, Translations.Translation.GetTranslation("Edit SIPExtensionState") ?? "");
            if (editResult == null || editResult.Response != DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(restorePoint, value);
                value.ObjectState = oldValue;
            }
        }

        public override void HandleNewEvent()
        {
            // The new row gets the operator id, has both invoice flags off and is marked Added, so
            // SaveData will create it. It joins the list only when the dialog returns a result
            // whose response is not Cancel.
            SIPExtensionState value = new SIPExtensionState();
            SetDefaultValues(value);
            value.ObjectState = ObjectState.Added;
            DialogResult<SIPExtensionState> addResult = this.sipExtensionStatesDialog.ShowSIPExtensionStatesDetailDialog(value, WloperatorId, TelerikTheme, Translations.Translation.GetTranslation("New SIPExtensionState") ?? "");
            if(addResult != null && addResult.Response != DialogResult.Cancel)
            {
                this.SIPExtensionStates.Add(value);
            }
           
        }

        private void SetDefaultValues(SIPExtensionState value)
        {
            value.WLOperatorId = this.WloperatorId;
            value.NoTrafficInvoice = false;
            value.ForceWLInvoice = false;
        }

        public void ShowHistory(SIPExtensionState sipExtensionState)
        {
            string title = Translations.Translation.GetTranslation("Data History");
            // Opens the general history dialog keyed by the row's Id and the SIPExtensionStates
            // name, titled with the translated label plus the row description.
            this.dialogHandler.ShowHistoryDialog(sipExtensionState.Id, "SIPExtensionStates", Translations.Translation.GetTranslation("SIPExtensionStates") + " : " + sipExtensionState.Description, WPFDialogs.Images.DialogImage.Webhelp);
        }

        public void ShowViewHistoryDialog()
        {
            // Opens this module's own paged history dialog for the currently selected row.
            this.sipExtensionStatesDialog.ShowSIPExtensionStatesViewHistoryDialog(SelectedSIPExtensionState, TelerikTheme);
        }

        public override void SetRowCountText()
        {
            // With more than one row selected the text reads selected/total, so 3 of 10 selected
            // gives "3/10"; with zero or one selected it is just the total, "10".
            if (SelectedSIPExtensionStates.Count() > 1)
            {
                RowCountText = SelectedSIPExtensionStates.Count().ToString() + "/" + this.SIPExtensionStates.Count().ToString();
            }
            else
            {
                RowCountText = this.SIPExtensionStates.Count().ToString();
            }
        }
    }
}
