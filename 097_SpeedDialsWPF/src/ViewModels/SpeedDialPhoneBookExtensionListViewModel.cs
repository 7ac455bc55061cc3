using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Interfaces.Repositories;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.WinControls;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace SpeedDialsWPF.ViewModels
{
    public class SpeedDialPhoneBookExtensionListViewModel : CommonListViewModel
    {
        private readonly ISpeedDialPhoneBookExtensionService extensionService;
        private readonly ISpeedDialPhoneBookService phoneBookService;
        private readonly ISIPExtensionRepository sipRepository;
        private readonly IDialogHandler dialogHandler;
        private readonly ISpeedDialDialogHandler speedDialDialogHandler;

        private ObservableCollection<SpeedDialPhoneBookExtension> extensions = new ObservableCollection<SpeedDialPhoneBookExtension>();

        public ObservableCollection<SpeedDialPhoneBookExtension> Extensions
        {
            get => extensions; set
            {
                if (extensions == value)
                    return;
                extensions = value;
                NotifyOfPropertyChange(() => Extensions);
            }
        }

        private List<SpeedDialPhoneBookExtension> selectedExtensions = new List<SpeedDialPhoneBookExtension>();

        public List<SpeedDialPhoneBookExtension> SelectedExtensions
        {
            get => selectedExtensions; set
            {
                if (value == selectedExtensions)
                    return;
                selectedExtensions = value;
                NotifyOfPropertyChange(() => SelectedExtensions);
            }
        }

        private SpeedDialPhoneBookExtension selectedExtension;

        public SpeedDialPhoneBookExtension SelectedExtension
        {
            get => selectedExtension; set
            {
                if (value == selectedExtension)
                    return;
                selectedExtension = value;
                // Publish selection change.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedExtension);
            }
        }

        private List<SIPExtensionSimpleDTO> sipExtensions = new List<SIPExtensionSimpleDTO>();

        public List<SIPExtensionSimpleDTO> SIPExtensions
        {
            get => sipExtensions; set
            {
                if (sipExtensions == value)
                    return;
                sipExtensions = value;
                NotifyOfPropertyChange(() => SIPExtensions);
            }
        }

        private List<SpeedDialPhoneBook> speedDialPhoneBooks = new List<SpeedDialPhoneBook>();

        public List<SpeedDialPhoneBook> SpeedDialPhoneBooks
        {
            get => speedDialPhoneBooks; set
            {
                if (speedDialPhoneBooks == value)
                    return;
                speedDialPhoneBooks = value;
                NotifyOfPropertyChange(() => SpeedDialPhoneBooks);
            }
        }

        public SpeedDialPhoneBookExtensionListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            ISpeedDialPhoneBookExtensionService extensionService,
            ISpeedDialPhoneBookService phoneBookService,
            ISIPExtensionRepository sipRepository,
            IDialogHandler dialogHandler,
            ISpeedDialDialogHandler speedDialDialogHandler
            ) : base(configuration, eventAggregator)
        {
            this.extensionService = extensionService;
            this.phoneBookService = phoneBookService;
            this.sipRepository = sipRepository;
            this.dialogHandler = dialogHandler;
            this.speedDialDialogHandler = speedDialDialogHandler;
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // All three loads are always tried and their failures gathered, so one dialog
                // shows every problem. The keys are fixed and each one is added at most once.
                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // First get the Phone Books.
                var phoneBookResponse = await phoneBookService.GetPhoneBooks(CompanyId);
                // Check the response.
                if (!phoneBookResponse.Success)
                {
                    errors.Add($"Load Phone books", phoneBookResponse.Errors);
                }

                // Then get the SIP extensions.
                var sipResposne = await sipRepository.GetSIPExtensions(CompanyId);
                // Check the response.
                if (!sipResposne.Success)
                {
                    errors.Add($"Load SIP Extensions", sipResposne.Errors);
                }

                // Then get the Speed Dial Extensions.
                var response = await extensionService.GetBookExtensions(CompanyId);
                // Check the response.
                if (!response.Success)
                {
                    errors.Add($"Load Extensions", response.Errors);
                }

                // Check to see if there are errors to display.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                    // On any load error the existing lists are kept as they were and nothing is
                    // partly replaced.
                    return;
                }

                // Set the speed dials.
                SpeedDialPhoneBooks = phoneBookResponse.Data;
                // Set the sip extensions
                SIPExtensions = sipResposne.Data;
                // Set the Parent names.
                response.Data.ForEach(e =>
                {
                    // Names are looked up by id in the lists just loaded. An id with no match
                    // leaves the name null rather than throwing.
                    e.SpeedDialPhoneBookName = SpeedDialPhoneBooks.Where(x => x.Id == e.SpeedDialPhoneBookId)?.FirstOrDefault()?.Name;
                    e.SIPExtensionName = SIPExtensions.Where(x => x.Id == e.SIPExtensionId)?.FirstOrDefault()?.Name;
                    // Loaded items are marked Unchanged so SaveData only sends items the user has
                    // touched.
                    e.ObjectState = ObjectState.Unchanged;
                });
                // A new collection is assigned rather than filled in place, so the bound grid gets
                // one change notification.
                Extensions = new ObservableCollection<SpeedDialPhoneBookExtension>(response.Data);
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
                // The finally block clears the busy flag even when a service call throws or the
                // method returns early.
                ShowBusyIndicator = true;

                // Create a dictionary of errors.
                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // Get the objects that were edited.
                var editedExts = Extensions.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // Check to see if there are changes.
                if (editedExts.Any())
                {
                    // Create var.
                    ResponseDTO<SpeedDialPhoneBookExtension> resposne;
                    // Each item is saved on its own and a failure does not stop the loop. Items
                    // that succeed are already stored and swapped in the list even when others
                    // fail, so a save that returns false can still have saved some changes.
                    foreach (SpeedDialPhoneBookExtension ext in editedExts)
                    {
                        // The variable is reset on each pass so a result from the previous item
                        // can never be read for this one.
                        resposne = null;
                        // Is this a new Extension.
                        if (ext.ObjectState == ObjectState.Added)
                        {
                            // Create a new speed dial.
                            resposne = await extensionService.CreatePhoneBookExtension(ext);
                        }
                        // Is this a deleted Extension.
                        else if (ext.ObjectState == ObjectState.Deleted)
                        {
                            // Delete the record in the DB.
                            var response = await extensionService.DeletePhoneBookExtension(CompanyId, ext.Id);
                            // Set the resposne.
                            resposne = response.Success ? new ResponseDTO<SpeedDialPhoneBookExtension>(ext) : new ResponseDTO<SpeedDialPhoneBookExtension>(response.Errors);
                        }
                        // Otherwise the Extension was edited.
                        else
                        {
                            // Update the existing record.
                            resposne = await extensionService.UpdatePhoneBookExtension(ext);
                        }

                        // Check for Errors.
                        if (!resposne.Success)
                        {
                            // Append error to the error dictionary.
                            string errorKey = $"{ext.Id} - {ext.SIPExtensionName} - {ext.SpeedDialPhoneBookName}";
                            errors.AddErrors(errorKey, resposne.Errors);
                        }
                        else
                        {
                            // Remove the current reference in the list.
                            Extensions.Remove(ext);
                            // Are the changes to the Extsion and not deleted?
                            if (ext.ObjectState != ObjectState.Deleted)
                            {
                                // Set the datasources.
                                resposne.Data.PhoneBooks = SpeedDialPhoneBooks;
                                // A successful save replaces the edited item with the object the
                                // service returned, so it has no lookup lists or display names
                                // yet; they are set here before it goes back into the list, and
                                // without this the grid would show blank names.
                                resposne.Data.SIPExtensions = SIPExtensions;
                                // Set the Parent names.
                                resposne.Data.SpeedDialPhoneBookName = SpeedDialPhoneBooks.Where(x => x.Id == resposne.Data.SpeedDialPhoneBookId)?.FirstOrDefault()?.Name;
                                resposne.Data.SIPExtensionName = SIPExtensions.Where(x => x.Id == resposne.Data.SIPExtensionId)?.FirstOrDefault()?.Name;
                                // The returned copy is marked Unchanged so that a second save does
                                // not send it again.
                                resposne.Data.ObjectState = ObjectState.Unchanged;
                                // Append the upated line back to the list. We need to do this so selecting the Extensions works
                                // as viewmodel.SelectedExtensions = Extensions.OfType<SpeedDialPhoneBookExtension>().ToList();
                                // will not work.
                                Extensions.Add(resposne.Data);
                            }
                        }
                    }

                    // Check to see if there are errors to display.
                    if (errors.Any())
                    {
                        dialogHandler.ShowErrors(errors);
                        return false;
                    }

                }

                // True is also returned when there was nothing to save.
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Sets the Speed DialPhoneBook name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SpeedDialExtensionPhoneBookChanged(object sender, SelectionChangedEventArgs e)
        {
            // Make sure the SelectedExtension is set.
            if (SelectedExtension == null)
            {
                // The grid can raise this with nothing selected, such as while it is being
                // reloaded.
                return;
            }
            // Set the parent name.
            SelectedExtension.SpeedDialPhoneBookName = SpeedDialPhoneBooks.Where(x => x.Id == SelectedExtension.SpeedDialPhoneBookId)?.FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Sets the SIP Extension Name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SpeedDialExtensionSIPExtensionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Make sure the SelectedExtension is set.
            if (SelectedExtension == null)
            {
                return;
            }
            // Set the parent name.
            SelectedExtension.SIPExtensionName = SIPExtensions.Where(x => x.Id == SelectedExtension.SIPExtensionId)?.FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Row double click event.
        /// </summary>
        /// <param name="configValue"></param>
        public void RowDoubleClick(SpeedDialPhoneBookExtension configValue)
        {
            // Create a new config that's a copy of the configItem.
            SpeedDialPhoneBookExtension newConfig = new SpeedDialPhoneBookExtension();
            // The state is kept apart because the edit dialog may change it, and CopyProperties
            // cannot be relied on to restore it.
            ObjectState objectState = configValue.ObjectState;
            // Copy props.
            configValue.CopyProperties(newConfig);
            // Show the edit dialog.
            var result = speedDialDialogHandler.ShowEditExtension(configValue, SpeedDialPhoneBooks, SIPExtensions, $"Edit: {configValue.Id}", TelerikTheme);

            // Check for Cancel.
            if ((result == null || result.Response != DialogResult.OK))
            {
                // Reset the data the old value.
                newConfig.CopyProperties(configValue);
                configValue.ObjectState = objectState;
                // After a cancel the SIP name is rebuilt from the Extension value, while LoadData
                // and SaveData use Name, so the shown text can vary with the path that last set
                // it.
                configValue.SIPExtensionName = SIPExtensions.Where(x => x.Id == configValue.SIPExtensionId)?.FirstOrDefault()?.Extension.ToString();
                configValue.SpeedDialPhoneBookName = SpeedDialPhoneBooks.Where(x => x.Id == configValue.SpeedDialPhoneBookId)?.FirstOrDefault()?.Name;
            }
        }

        /// <summary>
        /// Overriden handling new event.
        /// </summary>
        public override void HandleNewEvent()
        {
            // Check to see if there are SIP extensions and Phone Books available to create the new speed dial extension.
            if (SIPExtensions.Count == 0 || SpeedDialPhoneBooks.Count == 0)
            {
                RadMessageBox.Show(Translation.GetTranslation("You can't add an extension to a phonebook unless you have at least one of each."), Translation.GetTranslation("New Speeddial Extension"), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                return;
            }

            // Create a new SpeedDialExtension object
            SpeedDialPhoneBookExtension newConfig = new SpeedDialPhoneBookExtension { ObjectState = ObjectState.Added, SIPExtensionId = SIPExtensions.FirstOrDefault().Id, SpeedDialPhoneBookId = SpeedDialPhoneBooks.FirstOrDefault().Id, PhoneBooks = SpeedDialPhoneBooks, SIPExtensions = SIPExtensions };
            // Show the edit dialog.
            var result = speedDialDialogHandler.ShowEditExtension(newConfig, SpeedDialPhoneBooks, SIPExtensions, Translation.GetTranslation("New Speeddial Extension"), TelerikTheme);

            // Check for Cancel.
            if ((result == null || result.Response == DialogResult.Cancel))
            {
                // A cancelled new item is dropped, so nothing is left to save.
                return;
            }

            // Set the sip extension information.
            newConfig.SIPExtensionName = SIPExtensions.Where(x => x.Id == newConfig.SIPExtensionId)?.FirstOrDefault()?.Extension.ToString();
            // Set the Speed Dial extension information.
            newConfig.SpeedDialPhoneBookName = SpeedDialPhoneBooks.Where(x => x.Id == newConfig.SpeedDialPhoneBookId)?.FirstOrDefault()?.Name;

            // Append the new sipExtension to Extensions.
            Extensions.Add(newConfig);
        }

        /// <summary>
        /// Show the history of this Speed Dial Extension.
        /// </summary>
        public void ShowHistory()
        {
            // Make sure there is a selected extension.
            if (SelectedExtension == null)
            {
                // With no selection there is no id for the history dialog, so nothing opens.
                return;
            }
            // Open a dialog.
            speedDialDialogHandler.ShowSpeedDialPhoneBookExtensionHistory(CompanyId, SelectedExtension.Id);
        }
    }
}
