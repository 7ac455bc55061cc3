/*
 * Loads, edits and saves the speed dials of the current company for a grid view. LoadData fetches
 * the phone books first and then the speed dials, and MapSpeedDials gives each row the phone book
 * list and its resolved phone book name and marks it Unchanged. Edit dialogs, the phone book
 * selection handler and HandleNewEvent change rows only in memory, through their fields and
 * ObjectState. SaveData then sends every row whose state is not Unchanged to the service, and
 * swaps each row that succeeds for the server's copy. Changing SelectedSpeedDial publishes a
 * SelectionChangedEvent through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Microsoft.Extensions.Configuration;
using Caliburn.Micro;
using CommonDTO;
using Events;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Translations;
using CommonDTO.Extensions;

namespace SpeedDialsWPF.ViewModels
{
    public class SpeedDialListViewModel : CommonListViewModel
    {
        private readonly ISpeedDialService speedDialService;
        private readonly ISpeedDialPhoneBookService phoneBookService;
        private readonly IDialogHandler dialogHandler;
        private readonly ISpeedDialDialogHandler dialDialogHandler;
        /// <summary>
        /// Starts as an empty collection, so saving or adding a row before any load works on an
        /// empty list.
        /// </summary>
        private ObservableCollection<SpeedDial> speedDials = new ObservableCollection<SpeedDial>();
        private List<SpeedDial> selectedSpeedDials = new List<SpeedDial>();
        private SpeedDial selectedSpeedDial;
        /// <summary>
        /// Stays null until a phone book load succeeds.
        /// </summary>
        private List<SpeedDialPhoneBook> phoneBooks;

        public SpeedDialListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            ISpeedDialService speedDialService, ISpeedDialPhoneBookService phoneBookService,
            IDialogHandler dialogHandler, ISpeedDialDialogHandler dialDialogHandler)
            : base(configuration, eventAggregator)
        {
            this.speedDialService = speedDialService;
            this.phoneBookService = phoneBookService;
            this.dialogHandler = dialogHandler;
            this.dialDialogHandler = dialDialogHandler;
        }

        public ObservableCollection<SpeedDial> SpeedDials
        {
            get { return speedDials; }
            set
            {
                if (speedDials == value) return;

                speedDials = value;
                NotifyOfPropertyChange(() => SpeedDials);
            }
        }

        public List<SpeedDial> SelectedSpeedDials
        {
            get { return selectedSpeedDials; }
            set
            {
                if (value == selectedSpeedDials) return;

                selectedSpeedDials = value;
                NotifyOfPropertyChange(() => SelectedSpeedDials);
            }
        }

        public SpeedDial SelectedSpeedDial
        {
            get { return selectedSpeedDial; }
            set
            {
                if (value == selectedSpeedDial) return;

                selectedSpeedDial = value;
                // The event carries this view model's runtime type, so subscribers can tell which
                // list the selection came from; it is published before the property change
                // notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedSpeedDial);
            }
        }

        public List<SpeedDialPhoneBook> PhoneBooks
        {
            get { return phoneBooks; }
            set
            {
                if (phoneBooks == value) return;

                phoneBooks = value;
                NotifyOfPropertyChange(() => PhoneBooks);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Phone books are loaded before the speed dials because MapSpeedDials looks up
                // names in them; a failed phone book load is ignored and PhoneBooks keeps its
                // previous value.
                var phoneBooks = await phoneBookService.GetPhoneBooks(CompanyId);
                if (phoneBooks.Success)
                    PhoneBooks = phoneBooks.Data;

                var response = await speedDialService.GetSpeedDials(CompanyId);
                if (response.Success)
                {
                    // The whole collection is replaced, so the setter raises a change notification
                    // and the grid rebinds to the new list.
                    SpeedDials = new ObservableCollection<SpeedDial>(response.Data);
                    MapSpeedDials();
                    // Returning here skips the error dialog; the finally block still clears the
                    // busy indicator.
                    return;
                }
                dialogHandler.ShowErrors("Load SpeedDials", response.Errors);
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
                // The pending rows are copied into a separate list because the loop removes rows
                // from and adds rows to SpeedDials, which it could not do while enumerating it.
                var modified = SpeedDials.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // False is returned both when nothing is pending and when any row fails.
                if (modified.Any() == false)
                    return false;

                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var speedDial in modified)
                {
                    ResponseDTO<SpeedDial> response;
                    if (speedDial.ObjectState == ObjectState.Added)
                    {
                        response = await speedDialService.CreateSpeedDial(speedDial);
                    }
                    else if (speedDial.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await speedDialService.DeleteSpeedDial(speedDial.Company, speedDial.Id);
                        // The delete call returns a response without a speed dial, so it is
                        // wrapped into the same response type as create and update, and all three
                        // share one error path.
                        response = deleted.Success ? new ResponseDTO<SpeedDial>(speedDial) : new ResponseDTO<SpeedDial>(deleted.Errors);
                    }
                    else
                    {
                        response = await speedDialService.UpdateSpeedDial(speedDial);
                    }

                    if(response.Success == false)
                    {
                        // Errors are grouped per row, for example "Main - 12" for a row named Main
                        // with Id 12.
                        var errorKey = $"{speedDial.Name} - {speedDial.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        // A failed row stays in the collection with its pending state, so the next
                        // save sends it again.
                        continue;
                    }
                    
                    // A deleted row leaves the list for good; any other row is replaced by the
                    // server's copy, which is added at the end, so saved rows move to the bottom.
                    SpeedDials.Remove(speedDial);
                    if (speedDial.ObjectState != ObjectState.Deleted)
                    {
                        // The server copy does not have the display fields, so the phone book list
                        // and name are taken over from the local row, and the copy is marked
                        // Unchanged so it is not sent again.
                        response.Data.PhoneBooks = PhoneBooks;
                        response.Data.SpeedDialPhoneBookName = speedDial.SpeedDialPhoneBookName;
                        response.Data.ObjectState = ObjectState.Unchanged;
                        SpeedDials.Add(response.Data);
                    }
                }

                if (errors.Any())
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
        /// For example, a row with SpeedDialPhoneBookId 3 and a phone book with Id 3 named Sales
        /// gets the name Sales; an id with no match gives null, and a row without an id keeps its
        /// current name. Every row ends Unchanged, so freshly loaded rows are not saved.
        /// </summary>
        private void MapSpeedDials()
        {
            foreach (var speedDial in SpeedDials)
            {
                speedDial.PhoneBooks = PhoneBooks;
                if (speedDial.SpeedDialPhoneBookId.HasValue)
                {
                    var phoneBook = PhoneBooks?.Where(x => x.Id == speedDial.SpeedDialPhoneBookId.Value).FirstOrDefault();
                    speedDial.SpeedDialPhoneBookName = phoneBook?.Name;
                }
                speedDial.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// Runs when the phone book selection changes in the view, and refreshes the display name
        /// of the selected row from its new phone book id.
        /// </summary>
        internal void SpeedDialPhoneBookChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedSpeedDial == null)
                return;

            if (SelectedSpeedDial.SpeedDialPhoneBookId.HasValue)
            {
                var phoneBook = PhoneBooks.Where(x => x.Id == SelectedSpeedDial.SpeedDialPhoneBookId.Value).FirstOrDefault();
                SelectedSpeedDial.SpeedDialPhoneBookName = phoneBook?.Name;
            }
            else
            {
                SelectedSpeedDial.SpeedDialPhoneBookName = null;
            }
        }

        /// <summary>
        /// The dialog edits the row in place, so a copy and the ObjectState are kept first; any
        /// result other than OK, including no dialog, restores both and recomputes the phone book
        /// name from the restored id.
        /// </summary>
        public void RowDoubleClick(SpeedDial configValue)
        {
            var backup = new SpeedDial();
            var objectState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, backup);
            var dialog = dialDialogHandler.ShowEditSpeedDial(configValue, PhoneBooks, $"Edit: {configValue.Id}", TelerikTheme);
            if (dialog != null && dialog.Response == System.Windows.Forms.DialogResult.OK)
                return;

            ObjectManipulator.CopyProperties(backup, configValue);
            configValue.ObjectState = objectState;
            if (configValue.SpeedDialPhoneBookId.HasValue)
            {
                var phoneBook = PhoneBooks?.Where(x => x.Id == configValue.SpeedDialPhoneBookId.Value).FirstOrDefault();
                configValue.SpeedDialPhoneBookName = phoneBook?.Name;
            }
            else
            {
                configValue.SpeedDialPhoneBookName = null;
            }
        }

        /// <summary>
        /// When showOld is true, the general history dialog is opened; otherwise the speed dial
        /// history for this company is opened.
        /// </summary>
        public void ShowHistory(bool showOld)
        {
            if (SelectedSpeedDial == null)
                return;

            var title = $"{Translation.GetTranslation("Data History")}: {SelectedSpeedDial.Id}";
            if (showOld)
            {
                dialogHandler.ShowHistoryDialog(SelectedSpeedDial.Id, Translation.GetTranslation("SpeedDials"), title, DialogImage.User_history);
                return;
            }

            dialDialogHandler.ShowSpeedDialHistory(CompanyId, SelectedSpeedDial.Id, title);
        }

        public override void HandleNewEvent()
        {
            var newConfig = new SpeedDial { ObjectState = ObjectState.Added, Company = CompanyId, PhoneBooks = PhoneBooks };
            // The extension is one above the highest existing extension, but never below
            // ExtensionStartNo: with a highest of 105 and a start of 200 it is 200; with a start
            // of 100 it is 106; with no rows and no start it is 0.
            newConfig.Extension = Math.Max(SpeedDials.Count > 0 ? SpeedDials.Max(x => x.Extension) + 1 : 0, ProgramDefinition.ExtensionStartNo.HasValue ? ProgramDefinition.ExtensionStartNo.Value : 0);
            var result = dialDialogHandler.ShowEditSpeedDial(newConfig, PhoneBooks, Translation.GetTranslation("New Speeddial"), TelerikTheme);
            // Only a missing dialog or an explicit Cancel discards the new row; any other response
            // adds it.
            if (result == null || result.Response == System.Windows.Forms.DialogResult.Cancel)
                return;

            if (newConfig.SpeedDialPhoneBookId.HasValue)
            {
                var phoneBook = PhoneBooks.Where(x => x.Id == newConfig.SpeedDialPhoneBookId.Value).FirstOrDefault();
                newConfig.SpeedDialPhoneBookName = phoneBook?.Name;
            }
            else
            {
                newConfig.SpeedDialPhoneBookName = null;
            }

            // The row keeps its Added state and is created by the next SaveData.
            SpeedDials.Add(newConfig);
        }
    }
}
