/*
 * Lists a company's speed-dial phone books and tracks local edits through each book's ObjectState.
 * The edits are written back in one SaveData pass. LoadData marks every fetched book Unchanged, so
 * later edits, additions and deletions are the only entries SaveData sends. HandleNewEvent and
 * RowDoubleClick change books only in memory through the edit dialog. SaveData then creates,
 * deletes or updates each changed book and swaps in the server's copy. Selecting a book publishes
 * a SelectionChangedEvent, and ShowHistory opens the history dialog for that selection.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using System.Linq;
using Caliburn.Micro;
using SpeedDialsWPF.Interfaces;
using Events;
using Translations;
using CommonDTO.Extensions;

namespace SpeedDialsWPF.ViewModels
{
    public class SpeedDialPhoneBooksViewModel : CommonListViewModel
    {
        readonly ISpeedDialPhoneBookService phoneBookService;
        readonly IDialogHandler dialogHandler;
        readonly ISpeedDialDialogHandler dialDialogHandler;
        public SpeedDialPhoneBooksViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ISpeedDialPhoneBookService phoneBookService, IDialogHandler dialogHandler, ISpeedDialDialogHandler dialDialogHandler) : base(configuration, eventAggregator)
        {
            this.phoneBookService = phoneBookService;
            this.dialogHandler = dialogHandler;
            this.dialDialogHandler = dialDialogHandler;
        }

        public ObservableCollection<SpeedDialPhoneBook> PhoneBooks
        {
            get => phoneBooks;
            set
            {
                if (phoneBooks == value)
                {
                    return;
                }
                phoneBooks = value;
                NotifyOfPropertyChange(() => PhoneBooks);
            }
        }

        public List<SpeedDialPhoneBook> SelectedPhoneBooks
        {
            get => selectedPhoneBooks;
            set
            {
                if (value == selectedPhoneBooks)
                {
                    return;
                }
                selectedPhoneBooks = value;
                NotifyOfPropertyChange(() => SelectedPhoneBooks);
            }
        }

        /// <summary>
        /// The event is published only on an actual change, and before the property notification,
        /// so listeners see the new book with its originating view model type.
        /// </summary>
        public SpeedDialPhoneBook SelectedPhoneBook
        {
            get => selectedPhoneBook;
            set
            {
                if (value == selectedPhoneBook)
                {
                    return;
                }

                selectedPhoneBook = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedPhoneBook);
            }
        }

        private SpeedDialPhoneBook selectedPhoneBook;
        private ObservableCollection<SpeedDialPhoneBook> phoneBooks = new ObservableCollection<SpeedDialPhoneBook>();
        private List<SpeedDialPhoneBook> selectedPhoneBooks = new List<SpeedDialPhoneBook>();

        /// <summary>
        /// The finally block clears the busy indicator even when the service throws or an error is
        /// shown.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await phoneBookService.GetPhoneBooks(CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Phone Books", response.Errors);
                    return;
                }
                // Resetting the state makes freshly loaded books count as unmodified, so SaveData
                // ignores them until edited.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                PhoneBooks = new ObservableCollection<SpeedDialPhoneBook>(response.Data);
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
                // The loop below walks this separate list, which is why it can remove and re-add
                // items in PhoneBooks safely.
                var modified = PhoneBooks.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (!modified.Any())
                {
                    // Nothing to save also returns false, the same value as a failure.
                    return false;
                }
                // Keyed by name and id; failed books sharing both, such as new books with Id 0
                // and one name, have their errors combined.
                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var book in modified)
                {
                    ResponseDTO<SpeedDialPhoneBook> resposne = null;
                    if (book.ObjectState == ObjectState.Added)
                    {
                        resposne = await phoneBookService.CreatePhoneBook(book);
                    }
                    else if (book.ObjectState == ObjectState.Deleted)
                    {

                        var deleted = await phoneBookService.DeletePhoneBook(CompanyId, book.Id);
                        // A successful delete is wrapped around the local book, so the failure
                        // handling below treats all three operations alike.
                        resposne = deleted.Success ? new ResponseDTO<SpeedDialPhoneBook>(book) : new ResponseDTO<SpeedDialPhoneBook>(deleted.Errors);

                    }
                    else
                    {
                        resposne = await phoneBookService.UpdatePhoneBook(book);

                    }
                    // A failed book stays in PhoneBooks with its state intact, so the next save
                    // retries it. Books that succeeded are kept saved even when others fail.
                    if (!resposne.Success)
                    {
                        // For example, a book named Main with Id 5 reports its errors under "Main
                        // - 5".
                        var errorKey = $"{book.Name} - {book.Id}";
                        errors.AddErrors(errorKey, resposne.Errors);
                        continue;
                    }
                    // The local object is replaced by the server's copy, marked Unchanged. A
                    // deleted book is only removed.
                    PhoneBooks.Remove(book);
                    if (book.ObjectState != ObjectState.Deleted)
                    {
                        resposne.Data.ObjectState = ObjectState.Unchanged;
                        PhoneBooks.Add(resposne.Data);
                    }
                    resposne = null;
                }
                // One dialog lists every failure. For example, with three changed books and one
                // failing, two are refreshed, the dialog appears and false is returned.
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
        /// The dialog edits the book in place, so a property copy is taken first. Cancelling or a
        /// null result restores the copy and the original ObjectState, undoing partial edits.
        /// </summary>
        public void RowDoubleClick(SpeedDialPhoneBook configValue)
        {
            var backup = new SpeedDialPhoneBook();
            var originState = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, backup);
            var result = dialDialogHandler.ShowEditPhoneBook(configValue, $"Edit: {configValue.Id}", TelerikTheme);
            if (result == null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(backup, configValue);
                configValue.ObjectState = originState;
                return;
            }
        }

        /// <summary>
        /// With no selection this does nothing.
        /// </summary>
        public void ShowHistory()
        {
            if (SelectedPhoneBook == null)
            {
                return;
            }
            dialDialogHandler.ShowSpeedDialPhoneBookHistory(CompanyId, SelectedPhoneBook.Id);
        }

        /// <summary>
        /// The new book starts as Added under the current company, so the next SaveData creates it
        /// through CreatePhoneBook.
        /// </summary>
        public override void HandleNewEvent()
        {
            var config = new SpeedDialPhoneBook();
            config.ObjectState = ObjectState.Added;
            config.Company = CompanyId;
            var result = dialDialogHandler.ShowEditPhoneBook(config, Translation.GetTranslation("New Speeddial Phone book"), TelerikTheme);
            // Only Cancel or a null result discards the book. Any other dialog result adds it to
            // the list.
            if (result == null || result.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            PhoneBooks.Add(config);
            return;

        }
    }
}
