/*
 * Shows the full history of one eight-digit number, split into ranges and portabilities. Setting
 * Number runs Lookup once the number has eight digits; Lookup fetches the history on a worker
 * task, newest first, and fills Ranges with Type "R" and Portabilities with Type "P".
 * SelectedRange and SelectedPortability exclude each other, and DisplayedRange follows whichever
 * was chosen last. The constructor can preload Number from CommonInfo.SelectedRowId.
 */
using Architecture.Contracts;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.WCF.DataService.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Translation.Services.Client;

namespace zalmenix.OCH.ViewModels.Transport
{
    //=====================================================================
    public class NumberHistoryViewModel : Architecture.Core.MVVM.ViewModelBase
    {
        private IWCFServiceFactory _serviceFactory;

        private long _number;

        private IEnumerable<NumberRangeDTO> _portabilities;
        private IEnumerable<NumberRangeDTO> _ranges;
       
        private NumberRangeDTO _selectedRange;
        private NumberRangeDTO _selectedPortability;

        private NumberRangeDTO _displayedRange;

        public long Number {
            get { return _number; }
            set {
                _number = value;
                // The digit count of the value decides: 12345678 triggers a lookup, while 1234567
                // clears both lists.
                if (_number.ToString().Length == 8) { // eight digits
                    // Lookup is async void, so the property notification below fires before the
                    // results arrive.
                    Lookup();
                }
                else {
                    Ranges = null;
                    Portabilities = null;
                }
                RaisePropertyChanged(nameof(Number));
            }
        }

        public IEnumerable<NumberRangeDTO> Portabilities {
            get { return _portabilities; }
            private set {
                _portabilities = value;
                RaisePropertyChanged(nameof(Portabilities));
            }
        }

        public IEnumerable<NumberRangeDTO> Ranges {
            get { return _ranges; }
            private set {
                _ranges = value;
                RaisePropertyChanged(nameof(Ranges));
            }
        }

        public NumberRangeDTO SelectedRange {
            get { return _selectedRange; }
            set {
                // The equality check stops the two setters from calling each other in a loop when
                // SelectedPortability clears this property.
                if (_selectedRange != value) {
                    _selectedRange = value;
                    RaisePropertyChanged(nameof(SelectedRange));
                    if (value != null) {
                        SelectedPortability = null;
                    }
                    // This runs after SelectedPortability has been cleared, because clearing it
                    // also sets DisplayedRange to null.
                    DisplayedRange = value;
                }
            }
        }

        public NumberRangeDTO SelectedPortability {
            get { return _selectedPortability; }
            set {
                _selectedPortability = value;
                RaisePropertyChanged(nameof(SelectedPortability));
                // Clearing SelectedRange sets DisplayedRange to null, so the assignment below must
                // come after it to leave this item displayed.
                if (value != null) {
                    SelectedRange = null;
                }
                DisplayedRange = value;
            }
        }

        /// <summary> This holds the last selected item from either SelectedRange or SelectedPortability </summary>
        public NumberRangeDTO DisplayedRange {
            get { return _displayedRange; }
            private set {
                _displayedRange = value;
                RaisePropertyChanged(nameof(DisplayedRange));
            }
        }

        public RelayCommand RefreshCommand { get; set; }
        public RelayCommand DebugCommand { get; set; }


        [Obsolete("For design time only")]
        public NumberHistoryViewModel() : base() { }

        public NumberHistoryViewModel(ICommonInfo commonInfo, ITranslationClient translator, IWCFServiceFactory serviceFactory) : base(commonInfo, translator) {
            _serviceFactory = serviceFactory;
            RefreshCommand = new RelayCommand(Lookup);
            DebugCommand = new RelayCommand(Debug);

            // The value goes through the Number setter, so an eight-digit row id starts a lookup
            // straight away.
            if (CommonInfo.SelectedRowId > 0) {
                Number = CommonInfo.SelectedRowId;
            }
        }

        /// <summary>
        /// async void: an exception thrown in the service call is caught here, clears both lists and
        /// is told to the user.
        /// </summary>
        private async void Lookup() {
            try {
                await Task.Run(() => {
                    using (var client = _serviceFactory.CreateWCFService<IPortingQueryService>()) {
                        // OrderByDescending is deferred, so each of the two filtered lists
                        // re-sorts the service result when it is enumerated; entries with types
                        // other than "R" and "P" appear in neither list.
                        var ranges = client.Instance.GetCompleteHistoryForNumber(Number).OrderByDescending(r => r.StartTime);
                        Ranges = ranges.Where(r => r.Type == "R");
                        Portabilities = ranges.Where(r => r.Type == "P");
                    }
                });
            }
            catch (Exception ex) {
                // Both lists are cleared so that no stale history stays on screen beside the error
                // message.
                Ranges = null;
                Portabilities = null;
                SendNotification($"Der er sket en fejl: {ex.Message}");
            }
        }

        private void Debug() {

        }
    }
}
