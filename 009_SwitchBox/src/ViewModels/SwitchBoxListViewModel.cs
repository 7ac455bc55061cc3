/*
 * Lists the current company's switch boxes and coordinates loading, creating, editing and saving
 * them. LoadData fills SwitchBoxes from the service and resets every ObjectState. RowDoubleClick
 * first reads the active leg into ActiveLegNum and NewLegNum, then opens the details dialog, as
 * HandleNewEvent also does. SaveData saves boxes with data changes, sends leg switches, then
 * reloads. ShowBusyIndicator also stops SaveData from starting during a load or another save.
 */
using Authentication;
using CommonDTO;
using SwitchBox;
using Events;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WpfControls.Layout;
using SwitchBox.Presentation;
using SwitchBox.Interfaces;
using SwitchBox.Utility;
using WpfControls.Editors.PBXLists;
using System.Windows;
using WpfControls.UserDialogs;
using Translations;
using static Telerik.Windows.Controls.RadWindow;
using System.Net.NetworkInformation;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SwitchBox.ViewModels
{
    public class SwitchBoxListViewModel : WpfControls.CommonListViewModel
    {
        private readonly IConfiguration _configuration;
        private readonly ISwitchBoxDialog _switchBoxDialog;
        private readonly ISwitchBoxService _switchBoxService;
        private readonly ITokenManager _tokenManager;

        private ObservableCollection<SwitchBoxModel> switchBoxes = new ObservableCollection<SwitchBoxModel>();
        private SwitchBoxModel _selectedSwitchBox = null;
        
       

        public SwitchBoxListViewModel(IConfiguration configuration, 
            IEventAggregator eventAggregator,
            ISwitchBoxDialog switchBoxDialog,
            ISwitchBoxService switchBoxService, 
            ITokenManager tokenManager) : base(configuration, eventAggregator)
        {
            _switchBoxDialog = switchBoxDialog;
            _switchBoxService = switchBoxService;
            _tokenManager = tokenManager;
        }


        public ObservableCollection<SwitchBoxModel> SwitchBoxes
        {
            get => switchBoxes; set
            {
                switchBoxes = value;
                NotifyOfPropertyChange(() => SwitchBoxes);
            }
        }

        public SwitchBoxModel SelectedSwitchBox
        {
            get => _selectedSwitchBox;
            set
            {
                if (_selectedSwitchBox == value) return;
                _selectedSwitchBox = value;
                NotifyOfPropertyChange(() => SelectedSwitchBox);
            }
        }

        public override async Task LoadData()
        {
            try
            {
 
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;
                await LoadSwitchBoxes();
                await base.LoadData();

            }
            finally
            {
                // Runs even when loading throws, so the busy indicator is turned off and
                // IsFirstLoad is cleared after the first attempt.
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }


        private async Task LoadSwitchBoxes()
        {
            var switchBoxes = await _switchBoxService.GetSwitchBoxes(CompanyId);
            if (switchBoxes == null)
            {
              switchBoxes = new List<SwitchBoxModel>();
              return;
            }
            
            // Mapping marks every box and extension Modified, so the states are reset before the
            // list is shown. Otherwise every box would count as unsaved.
            switchBoxes.ForEach(c =>
            {
                c.ObjectState = ObjectState.Unchanged;
                c.SwitchBoxExtensions.ForEach(b => b.ObjectState = ObjectState.Unchanged);
            });

            SwitchBoxes = new ObservableCollection<SwitchBoxModel>(switchBoxes);

        }



        public override void HandleNewEvent()
        {
            // Sets the start extension used when the list is empty, taken from the program
            // definition with 3900 as the fallback.
            var tempExtStart = ProgramDefinition?.ExtensionStartNo ?? 3900;

            if (SwitchBoxes.Any())
            {
                // The next extension is one above the highest: with "3900" and "3905" present it
                // is 3906. Every Extension must parse as an int here.
                var ext = (from x in SwitchBoxes.Select(x => int.Parse(x.Extension)) select x).Max() +1;
                tempExtStart = ext;
            }



            // ObjectState is set last in the initializer. Setting Extension first has already
            // moved the new box to Modified, and this assignment overwrites that with Added.
            var switchbox = new SwitchBoxModel
            {
                Extension = tempExtStart.ToString(),
                Company = CompanyId,
                ObjectState = ObjectState.Added
            };

            var dialogresult = _switchBoxDialog.ShowSwitchBoxDetailDialog(switchbox, Translation.GetTranslation("New SwitchBox") ?? "", true);

            if (dialogresult == null || dialogresult.Response == DialogResult.Cancel)
                return;

            // Only a confirmed dialog adds the box, and it stays Added until SaveData saves it.
            SwitchBoxes.Add(switchbox);

        }


        /// <summary>
        /// Looks only at each box's own state. A change held only in an extension, or a pending leg
        /// switch, is not counted here, though SaveData picks both up.
        /// </summary>
        public bool HasUnSavedChanges => SwitchBoxes.Any(x => x.ObjectState != ObjectState.Unchanged);


        private async Task Reload()
        {
            if (HasUnSavedChanges)
            {
                var result = MessageBox.Show("Unsaved changes will be discarded when refreshing", "Refresh?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    await LoadData();
                }
            }
            else
            {
                await LoadData();
            }
        }


        public override async void Handle(RefreshEvent message)
        {
            await Reload();
        }



        public override async Task<bool> SaveData()
        {
            // ShowBusyIndicator is on while a load or save runs, so a second save returns false
            // instead of running alongside it.
            if (ShowBusyIndicator)
            {
                return false;
            }

            // A box counts as changed when its own state is not Unchanged, or when any extension
            // other than a fail-over leg is not Unchanged.
            var changesOnData = SwitchBoxes
    .Where(x => x.ObjectState != ObjectState.Unchanged || x.SwitchBoxExtensions.Any(y => y.ObjectState != ObjectState.Unchanged && !y.IsFailOverLeg))
    .ToList();

            // Boxes never opened by RowDoubleClick have both values at 0. Only a box whose
            // NewLegNum has been set away from ActiveLegNum shows up here.
            var changesOnLeg = SwitchBoxes
                .Where(s => s.ActiveLegNum != s.NewLegNum)
                .ToList();


            if (!changesOnData.Any() && !changesOnLeg.Any())
                return false;


            try
            {
                ShowBusyIndicator = true;
                // Data is saved before legs are switched. The reload then replaces SwitchBoxes
                // with fresh objects from the service.
                await SaveDataChange(changesOnData);
                await ChangeLegsIfChangesExsits(changesOnLeg);

                await LoadData();
                return true;
            }
            catch (Exception)
            {

                // The error is shown to the user and rethrown to the caller, and the finally block
                // still clears the busy indicator.
                MessageBox.Show("An error occured while saving", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                throw;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }


        private async Task SaveDataChange(List<SwitchBoxModel> changesOnData)
        {
            if (changesOnData.Any())
            {
                // Fail-over legs are stripped from every box in the list, not only the changed
                // ones, before any DTO is built.
                RemoveFailOverLegs();
                var tasks = changesOnData.Select(c => _switchBoxService.Save(c));
                // Saves run concurrently; if any save throws, WhenAll throws and none of the
                // states below is reset.
                await Task.WhenAll(tasks);
                changesOnData.ForEach(c =>
                {
                    c.ObjectState = ObjectState.Unchanged;
                    c.SwitchBoxExtensions.ForEach(b => b.ObjectState = ObjectState.Unchanged);
                });
            }
        }

        private async Task ChangeLegsIfChangesExsits(List<SwitchBoxModel> changesOnLeg)
        {
            if (changesOnLeg.Any())
            {
                // The leg is sent as text, so a NewLegNum of 2.0 becomes "2".
                var legChangetasks = changesOnLeg.Select(s => _switchBoxService.SetSwitchBoxLeg(CompanyId, s.Extension, s.NewLegNum.ToString()));
                await Task.WhenAll(legChangetasks);
            }
        }

        private void RemoveFailOverLegs()
        {
            foreach (var switchBox in SwitchBoxes)
            {
                switchBox.SwitchBoxExtensions.RemoveAll(s => s.IsFailOverLeg == true);
            }

        }
        public override void TryClose(bool? dialogResult =null)
        {   
            if (HasUnSavedChanges)
            {
                // Yes starts a save and leaves the window open; No closes without saving.
                var result = MessageBox.Show("There are unsaved changes - Do you want to save?", "Save Changes", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                    SaveData();
                
                if (result == MessageBoxResult.No)
                    base.TryClose(dialogResult);
            }
            else
            {
                base.TryClose(dialogResult);
            }
        }

        public async Task Remove(SwitchBoxModel switchBox)
        {
            await _switchBoxService.Remove(switchBox);
        }

        public async Task RowDoubleClick(SwitchBoxModel value)
        {
            // The active leg is read only when at least one extension is not a fail-over leg.
            // Otherwise the dialog opens with the leg values unchanged.
            if (value.SwitchBoxExtensions.Any(s => s.IsFailOverLeg == false))
            {
                var activeLeg = await _switchBoxService.GetSwitchBoxActiveLeg(CompanyId, value.Extension);
                if(double.TryParse(activeLeg, out double leg)) 
                {
                    // Number is an int compared with the parsed double, so a reply of "2" marks
                    // the extension whose Number is 2.
                    var activeSwitchBoxExtension = value.SwitchBoxExtensions.FirstOrDefault(s => s.Number == leg);
                    if (activeSwitchBoxExtension != null)
                        activeSwitchBoxExtension.IsActiveLeg = true;
                    // Both values are set equal, so opening a box creates no pending leg switch.
                    value.ActiveLegNum = leg;
                    value.NewLegNum = leg;
                }
            }

                // The dialog opens whether or not the leg was read, and its result is not used
                // here.
                _switchBoxDialog.ShowSwitchBoxDetailDialog(value,Translation.GetTranslation("Edit SwitchBox") ?? "", true);
        
        }
    }
}
