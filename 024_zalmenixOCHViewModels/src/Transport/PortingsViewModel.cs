/*
 * Drives a search and handling screen for number portings. The user fills Number, ToNumber and the
 * filter fields of PortingRequest. Refresh parses the numbers into that request, asks the porting
 * query service for matching portings and reselects the previously chosen one. Assigning
 * SelectedPorting fetches that porting's full details synchronously and may prefill WishDate.
 * Accept, Cancel, Reject and Reschedule each call the porting service for the selected porting and
 * then Refresh, each enabled by a CanPress method that checks the porting's type and state.
 * Service errors reach the user through SendNotification.
 */
using Architecture.Contracts;
using Architecture.Core.MVVM;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using BackendService.WCF.DataService.Contracts;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using Translation.Services.Client;
using BackendService.OCH.Contracts.DTO.Common;

namespace zalmenix.OCH.ViewModels.Transport
{
    //=====================================================================
    public class PortingsViewModel : Architecture.Core.MVVM.ViewModelBase
    {
        #region Injected Properties

        private readonly IWCFServiceFactory _serviceFactory;

        #endregion

        #region interface properties
        
        //------------------------------
        // Inputs
        //------------------------------
        private string _number;
        /// <summary>
        /// Kept as text; Refresh parses it into PortingRequest.FromNumber, and text that is not a
        /// whole number becomes null.
        /// </summary>
        public string Number {
            get {
                return _number;
            }
            set {
                if (_number != value) {
                    _number = value;
                    RaisePropertyChanged(nameof(Number));
                }
            }
        }

        private string _toNumber;
        /// <summary>
        /// Parsed the same way as Number, into PortingRequest.ToNumber.
        /// </summary>
        public string ToNumber {
            get {
                return _toNumber;
            }
            set {
                if (_toNumber != value) {
                    _toNumber = value;
                    RaisePropertyChanged(nameof(ToNumber));
                }
            }
        }

        //------------------------------
        // Outputs
        //------------------------------

        public DateTime Now { get { return DateTime.Now; } set { } }

        private PortingRequestDTO _PortingRequest;

        private DateTime? _rescheduleDate;

        /// <summary>
        /// CanPressReschedule requires this date, and Reschedule reads RescheduleDate.Value.
        /// </summary>
        public DateTime? RescheduleDate {
            get { return _rescheduleDate; }
            set {
                if(_rescheduleDate != value) {
                    _rescheduleDate = value;
                    RaisePropertyChanged(nameof(RescheduleDate));
                }
            }
        }

        public PortingRequestDTO PortingRequest {
            get {
                return _PortingRequest;
            }
            set {
                if (_PortingRequest != value) {
                    _PortingRequest = value;
                    RaisePropertyChanged(nameof(PortingRequest));
                }
            }
        }

        private NPTransactionDTO _selectedTransaction;
        public NPTransactionDTO SelectedTransaction {
            get {
                return _selectedTransaction;
            }
            set {
                _selectedTransaction = value;
                RaisePropertyChanged(nameof(SelectedTransaction));
            }
        }

        //------------------------------
        // Selection
        //------------------------------
        private IEnumerable<PortingDTO> _portingList;
        public IEnumerable<PortingDTO> PortingList {
            get {
                return _portingList;
            }
            set {
                _portingList = value;
                RaisePropertyChanged(nameof(PortingList));
            }
        }

        private PortingDTO _selectedPorting;
        public PortingDTO SelectedPorting {
            get {
                return _selectedPorting;
            }
            set {
                // A null value clears the selection without a service call.
                if (value == null)
                    _selectedPorting = null;
                else {
                    using (var client = _serviceFactory.CreateWCFService<IPortingQueryService>()) {
                        // Only value.OriginatingOrderNumber is used, and the stored porting is the
                        // object the service returns, so the getter gives back a different object
                        // from the one assigned. The call runs synchronously and is not inside a
                        // try block, so a service error propagates to whoever set the property.
                        _selectedPorting = client.Instance.GetPorting(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), value.OriginatingOrderNumber);

                        if (_selectedPorting.State == PortingState.AwaitingOESSAssignment) {
                            // Prefills the acceptance date with the first transaction's requested
                            // execution date; First needs Transactions to hold at least one item.
                            WishDate = _selectedPorting.Transactions.First().RequestedExecutionDate;
                        }
                        if (CanPressReschedule()) {
                            RescheduleDate = _selectedPorting.Transactions.First().RequestedExecutionDate;
                        }
                    }
                }
                // Raised after the fetch, and also for null, so bindings see the loaded details.
                RaisePropertyChanged(nameof(SelectedPorting));
            }
        }

        private DateTime? _WishDate;  
        /// <summary>
        /// Date sent with AcceptPorting; Accept refuses to call the service while it is null.
        /// </summary>
        public DateTime? WishDate {
            get {
                return _WishDate;
            }
            set {
                if (_WishDate != value) {
                    _WishDate = value;
                    RaisePropertyChanged("WishDate");
                }
            }
        }

        private RejectCode? _RejectCode;
        /// <summary>
        /// Reject needs both RejectCode and a non-empty RejectText before it calls the service.
        /// </summary>
        public RejectCode? RejectCode {
            get {
                return _RejectCode;
            }
            set {
                if (_RejectCode != value) {
                    _RejectCode = value;
                    RaisePropertyChanged("RejectCode");
                }
            }
        }

        private string _RejectText;
        public string RejectText {
            get {
                return _RejectText;
            }
            set {
                if (_RejectText != value) {
                    _RejectText = value;
                    RaisePropertyChanged("RejectText");
                }
            }
        }

        private ConfirmationStatus? _ConfirmationStatus;
        /// <summary>
        /// Passed to AcceptPorting as it stands and may be null.
        /// </summary>
        public ConfirmationStatus? ConfirmationStatus {
            get {
                return _ConfirmationStatus;
            }
            set {
                if (_ConfirmationStatus != value) {
                    _ConfirmationStatus = value;
                    RaisePropertyChanged(() => ConfirmationStatus);
                }
            }
        }
        #endregion
        #region Commands   

        public RelayCommand RefreshCommand { get; private set; }
        public RelayCommand ClearCommand { get; private set; }
        public RelayCommand AcceptCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand RejectCommand { get; private set; }
        public RelayCommand RescheduleCommand { get; private set; }

        #endregion

        #region Constructors

        //--------------------------------------------------------------
        /// <summary>
        /// Design time support
        /// </summary>
        //--------------------------------------------------------------
        [Obsolete("For design time use only")]
        public PortingsViewModel() : base() {
        }

        //--------------------------------------------------------------
        public PortingsViewModel(ICommonInfo commonInfo, ITranslationClient translator, IWCFServiceFactory serviceFactory)
            : base(commonInfo, translator) {

            _serviceFactory = serviceFactory;

            // Created here so ClearInput and Refresh can write its fields without a null check;
            // the design-time constructor leaves it null.
            _PortingRequest = new PortingRequestDTO();
            RefreshCommand = new RelayCommand(Refresh);
            ClearCommand = new RelayCommand(ClearInput);
            AcceptCommand = new RelayCommand(Accept, CanPressAccept);
            CancelCommand = new RelayCommand(Cancel, CanPressCancel);
            RejectCommand = new RelayCommand(Reject, CanPressReject);
            RescheduleCommand = new RelayCommand(Reschedule, CanPressReschedule);

        }
        #endregion

        private void ClearInput() {
            Number = "";
            ToNumber = "";
            // Only the filter fields are cleared here; FromNumber and ToNumber in the request keep
            // their old values until Refresh parses the cleared text into null.
            PortingRequest.Type = null;
            PortingRequest.State = null;
            PortingRequest.FromDate = null;
            PortingRequest.ToDate = null;
            // The fields were changed in place rather than through the PortingRequest setter, so
            // the change is announced here.
            RaisePropertyChanged(nameof(PortingRequest));
        }

        /// <summary>
        /// Clears the inputs of the Accept and Reject actions; Refresh calls it first, so after any
        /// action these entries start empty.
        /// </summary>
        private void Reset() {
            ConfirmationStatus = null;
            WishDate = null;
            RejectCode = null;
            RejectText = null;
        }

        private void Refresh() {
            Reset();

            // Zero means there is no previous selection to restore after reloading.
            int id = 0;
            if (SelectedPorting != null) {
                id = SelectedPorting.ID;
            }

            long n;
            // For example, "12345678" gives 12345678, while "" or "1234a" gives null.
            if (long.TryParse(Number, out n))
                PortingRequest.FromNumber = n;
            else
                PortingRequest.FromNumber = null;


            long toN;
            if (long.TryParse(ToNumber, out toN))
                PortingRequest.ToNumber = toN;
            else
                PortingRequest.ToNumber = null;

            //Prøver du at søge med kun Fra-nr. vil du sende dublet opslag for både til og fra.
            if (PortingRequest.ToNumber == null && PortingRequest.FromNumber != null) {
                // For example, Number "12345678" with an empty ToNumber searches from 12345678 to
                // 12345678.
                PortingRequest.ToNumber = PortingRequest.FromNumber;
            }
            try {
                using (var client = _serviceFactory.CreateWCFService<IPortingQueryService>()) {
                    PortingList = client.Instance.GetPortings(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), PortingRequest);
                    if (id != 0) {
                        // Reassigning the property fetches the porting's details again.
                        // SingleOrDefault gives null when the porting is no longer in the list,
                        // and the exception it throws for a duplicate ID is caught below.
                        SelectedPorting = PortingList.SingleOrDefault(porting => porting.ID == id);
                    }
                }
            } catch (Exception ex) {
                SendNotification($"Der er sket en fejl: {ex.Message}");
            }
        }

        /// <summary>
        /// SelectedPorting.ID assumes a selection, which CanPressAccept ensures while the command
        /// is enabled.
        /// </summary>
        private void Accept() {
            try {
                if (WishDate != null) {
                    using (var client = _serviceFactory.CreateWCFService<IPortingService>()) {
                        client.Instance.AcceptPorting(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), SelectedPorting.ID, WishDate.Value, ConfirmationStatus);
                    }
                    // Refresh also runs Reset, so WishDate and ConfirmationStatus are cleared
                    // after a successful accept.
                    Refresh();
                } else {
                    SendNotification("Du skal have en dato valgt.");
                }
            } catch (Exception ex) {
                SendNotification($"Der er sket en fejl: {ex.Message}");
            }
        }

        private void Cancel() {
            try {
                using (var client = _serviceFactory.CreateWCFService<IPortingService>()) {
                    // Cancel checks no inputs; it relies on CanPressCancel to ensure a selected
                    // RecNP porting.
                    client.Instance.CancelPorting(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), SelectedPorting.ID);
                }
                Refresh();
            } catch (Exception ex) {
                SendNotification($"Der er sket en fejl: {ex.Message}");
            }
        }

        private void Reject() {
            try {
                if (RejectCode != null && !string.IsNullOrEmpty(RejectText)) {
                    using (var client = _serviceFactory.CreateWCFService<IPortingService>()) {
                        client.Instance.RejectPorting(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), SelectedPorting.ID, RejectCode.Value, RejectText);
                    }
                    Refresh();
                } else {
                    SendNotification("Reject code og text skal være udfyldt!");
                }
            } catch (Exception ex) {
                SendNotification($"Der er sket en fejl: {ex.Message}");
            }
        }

        /// <summary>
        /// Like the other actions it reports errors and refreshes the list afterwards.
        /// RescheduleDate.Value relies on CanPressReschedule having required the date.
        /// </summary>
        private void Reschedule() {
            // The using block restores the previous cursor when Reschedule returns, including
            // after an error; the error notification is sent while the wait cursor is still shown.
            using (new SetWaitCursor()) {
                try {
                    using (var client = _serviceFactory.CreateWCFService<IPortingService>()) {
                        client.Instance.ReschedulePorting(new OperatorUserDTO(CommonInfo.OchOperatorUserId.Value), SelectedPorting.ID, RescheduleDate.Value);
                    }
                    Refresh();
                } catch (Exception ex) {
                    SendNotification($"Der er sket en fejl: {ex.Message}");
                }
            }
        }


        /// <summary>
        /// Accept is offered for DonNP portings in three states, while Cancel below is offered for
        /// RecNP portings in two.
        /// </summary>
        private bool CanPressAccept() {
            return
                SelectedPorting != null &&
                SelectedPorting.Type == PortingType.DonNP &&
                (
                        SelectedPorting.State == PortingState.AwaitingOESSAssignment ||
                        SelectedPorting.State == PortingState.RequestProcessed ||
                        SelectedPorting.State == PortingState.OESSAssignmentFailed
                );
        }

        private bool CanPressCancel() {
            return
                SelectedPorting != null &&
                SelectedPorting.Type == PortingType.RecNP &&
                (
                        SelectedPorting.State == PortingState.RequestProcessed ||
                        SelectedPorting.State == PortingState.OESSAssignmentFailed
                );
        }

        /// <summary>
        /// Reject ignores the porting type and looks only at two states.
        /// </summary>
        private bool CanPressReject() {
            return
                SelectedPorting != null &&
                (
                        SelectedPorting.State == PortingState.AwaitingOESSAssignment ||
                        SelectedPorting.State == PortingState.OESSAssignmentFailed
                );
        }

        /// <summary>
        /// This is the only gate that also checks an input: RescheduleDate must be set, or the
        /// command stays disabled.
        /// </summary>
        private bool CanPressReschedule() {
            return 
                SelectedPorting != null &&
                SelectedPorting.Type == PortingType.RecNP &&
                (
                        SelectedPorting.State == PortingState.RequestOfDisconnectionSent ||
                        SelectedPorting.State == PortingState.RequestProcessed ||
                        SelectedPorting.State == PortingState.DisconnectionExecuted ||
                        SelectedPorting.State == PortingState.OESSAssignmentFailed
                )
                && RescheduleDate != null;
        }

        /// <summary>
        /// For this class it returns "zalmenix.OCH.ViewModels.Transport.PortingsViewModel"; a
        /// subclass would return its own name.
        /// </summary>
        public string ViewModelName {
            get {
                return GetType().FullName; // return only the fully quallified name of the class
            }
        }
    }

    /// <summary>
    /// Switches the WPF mouse cursor to the wait cursor for its lifetime and, on Dispose, restores
    /// whatever override was in place before, so nested using blocks unwind to the right cursor.
    /// </summary>
    class SetWaitCursor : IDisposable {

        private System.Windows.Input.Cursor _saveCursor;
        public SetWaitCursor() {
            _saveCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        }
        public void Dispose() {
            System.Windows.Input.Mouse.OverrideCursor = _saveCursor;
        }
    }
}
