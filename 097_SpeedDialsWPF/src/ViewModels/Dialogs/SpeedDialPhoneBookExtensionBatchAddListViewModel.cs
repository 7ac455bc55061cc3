/*
 * A modal dialog view model that lets the user pick several SIP extensions and several speed-dial
 * phone books and link every chosen pair in one batch. Show loads the caller's data into bindable
 * collections, presets the result to Cancel and opens the window through the window manager, then
 * returns whatever result Ok or Cancel stored in the shared response field. Ok calls SaveData only
 * when both selections are non-empty. SaveData creates one link per book/extension pair not
 * already in the existing list and reports all service failures together at the end.
 */
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Interfaces.Services;
using WpfControls.Commands;
using SpeedDialsWPF.Presentations;
using Caliburn.Micro;
using CommonDTO;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using WPFDialogs.Interfaces;
using WPFDialogs.DialogResults;
using System.Threading.Tasks;
using System.Linq;
using WPFDialogs.Images;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace SpeedDialsWPF.ViewModels.Dialogs
{
    public class SpeedDialPhoneBookExtensionBatchAddListViewModel : Screen
    {
        #region Private Fields

        private readonly IWindowManager windowManager;
        private readonly ISpeedDialPhoneBookExtensionService service;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// Result handed back by Show. Show sets it to Cancel before opening the window, so closing
        /// the window without Ok or Cancel still yields Cancel.
        /// </summary>
        private DialogResult response;
        private int companyId;
        /// <summary>
        /// Existing links used by SaveData to skip pairs that are already present. SetupData
        /// assigns the caller's list itself rather than a copy.
        /// </summary>
        private List<SpeedDialPhoneBookExtension> speedDialPhoneBookExtensions = new List<SpeedDialPhoneBookExtension>();
        private ObservableCollection<SIPExtensionSimpleDTO> sipExtensions = new ObservableCollection<SIPExtensionSimpleDTO>();
        private ObservableCollection<SpeedDialPhoneBook> speedDialPhoneBooks = new ObservableCollection<SpeedDialPhoneBook>();
        /// <summary>
        /// The view replaces the selection lists as a whole through the setters. Ok and SaveData
        /// read them when the user confirms.
        /// </summary>
        private List<SIPExtensionSimpleDTO> selectedSIPExtensions = new List<SIPExtensionSimpleDTO>();
        private List<SpeedDialPhoneBook> selectedSpeedDialPhoneBooks = new List<SpeedDialPhoneBook>();
        private Theme telerikTheme = null;
        private bool showBusyIndicator = false;
        /// <summary>
        /// Stays null until Show creates it just before the window opens.
        /// </summary>
        private SimpleDelegateCommand cancelCommand;

        #endregion

        #region C'tor

        public SpeedDialPhoneBookExtensionBatchAddListViewModel(IWindowManager windowManager,
            ISpeedDialPhoneBookExtensionService service,
            IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        #endregion

        #region Properties
        public ITranslateView TranslateView { get; set; }
        /// <summary>
        /// Does nothing when no TranslateView has been assigned.
        /// </summary>
        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }

        public ObservableCollection<SIPExtensionSimpleDTO> SIPExtensions
        {
            get { return sipExtensions; }
            set
            {
                // The check compares references, so assigning the same collection instance again
                // raises no change notification.
                if (sipExtensions == value)
                {
                    return;
                }
                sipExtensions = value;
                NotifyOfPropertyChange(() => SIPExtensions);
            }
        }

        public ObservableCollection<SpeedDialPhoneBook> SpeedDialPhoneBooks
        {
            get { return speedDialPhoneBooks; }
            set
            {
                if (speedDialPhoneBooks == value)
                {
                    return;
                }
                speedDialPhoneBooks = value;
                NotifyOfPropertyChange(() => SpeedDialPhoneBooks);
            }
        }

        public List<SIPExtensionSimpleDTO> SelectedSIPExtensions
        {
            get { return selectedSIPExtensions; }
            set
            {
                if (value == selectedSIPExtensions)
                {
                    return;
                }
                selectedSIPExtensions = value;
                NotifyOfPropertyChange(() => SelectedSIPExtensions);
            }
        }

        public List<SpeedDialPhoneBook> SelectedSpeedDialPhoneBooks
        {
            get { return selectedSpeedDialPhoneBooks; }
            set
            {
                if (value == selectedSpeedDialPhoneBooks)
                {
                    return;
                }
                selectedSpeedDialPhoneBooks = value;
                NotifyOfPropertyChange(() => SelectedSpeedDialPhoneBooks);
            }
        }


        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The books and extensions are wrapped in new ObservableCollections and assigned through
        /// the properties, so the view is notified of them. The existing links are stored only in
        /// the field and are never bound.
        /// </summary>
        private void SetupData(int companyId, List<SpeedDialPhoneBookExtension> phoneBookExtensions, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, Theme theme)
        {
            this.companyId = companyId;
            speedDialPhoneBookExtensions = phoneBookExtensions;
            SpeedDialPhoneBooks = new ObservableCollection<SpeedDialPhoneBook>(phoneBooks);
            SIPExtensions = new ObservableCollection<SIPExtensionSimpleDTO>(sipExtensions);
            TelerikTheme = theme;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. If either selection is empty, nothing
        /// is saved and the dialog stays open. The result is set to OK and the window is closed
        /// only after SaveData has finished.
        /// </summary>
        public async void Ok()
        {
            if (SelectedSIPExtensions.Count == 0 || SelectedSpeedDialPhoneBooks.Count == 0)
                return;
            await SaveData();
            response = new DialogResult(System.Windows.Forms.DialogResult.OK);
            TryClose();
        }

        public void Cancel()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            TryClose();
        }

        /// <summary>
        /// Walks the cross product of selected books and extensions. For example, 2 books and 3
        /// extensions give 6 pairs; if one pair already exists, 5 create calls are made, one after
        /// another. A failed call does not stop the loop.
        /// </summary>
        public async Task SaveData()
        {
            Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();
            foreach (var book in SelectedSpeedDialPhoneBooks)
            {
                foreach (var sip in SelectedSIPExtensions)
                {
                    // A pair matches only when both its book Id and its extension Id match an
                    // existing link. Links created earlier in this loop are not added to this
                    // list.
                    if(speedDialPhoneBookExtensions.Any(x => x.SpeedDialPhoneBookId == book.Id && x.SIPExtensionId == sip.Id))
                    {
                        continue;
                    }
                    SpeedDialPhoneBookExtension bookSip = new SpeedDialPhoneBookExtension();
                    bookSip.SIPExtensionId = sip.Id;
                    bookSip.SpeedDialPhoneBookId = book.Id;
                    // This local response is separate from the dialog's response field of the same
                    // name.
                    var response = await service.CreatePhoneBookExtension(bookSip);
                    if (!response.Success)
                    {
                        // The key is built from a new entity that has not been read back from the
                        // response, so its Id part is that of a fresh object. Failures with the
                        // same key have their errors combined.
                        string errorKey = $"{bookSip.Id} - {sip.Name} - {book.Name}";
                        // Errors are merged under the key rather than replacing errors already
                        // stored there.
                        errors.AddErrors(errorKey, response.Errors);
                    }
                }
            }

            if (errors.Any())
            {
                // All failures are shown together in one error display after every pair has been
                // tried.
                dialogHandler.ShowErrors(errors);
                return;
            }
        }

        public DialogResult Show(int companyId, List<SpeedDialPhoneBookExtension> phoneBookExtensions, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, Telerik.Windows.Controls.Theme theme)
        {
            // The data must be in place before ShowDialog so the view binds to loaded collections.
            SetupData(companyId, phoneBookExtensions, phoneBooks, sipExtensions, theme);
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            dynamic settings = new System.Dynamic.ExpandoObject();
            // Dialog stili
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = Translations.Translation.GetTranslation("Batch add");
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            // The window size is fixed, since ResizeMode is NoResize.
            settings.Width = 917;
            settings.Height = 300;

            var icon = WPFDialogs.Images.DialogIcons.GetIcon(DialogImage.Question);
            // The icon is set only when one is found; otherwise the window keeps its default icon.
            if (icon != null)
            {
                settings.Icon = icon;
            }
            // A new command is created on each call to Show, before the window opens.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            // The window is shown modally, and the dialog's response is read only after it has
            // closed.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }

        #endregion
    }
}
