/*
 * Opens the application's special-purpose dialogs. Each Show method builds a new view model from
 * some of the injected backend clients, the window manager, the dialog handler or the event
 * aggregator. It then passes its arguments to that view model's Show and returns the DialogResult
 * it produces. The class keeps only the dependencies supplied at construction, and no view model
 * or result is kept between calls, so every call gets a fresh dialog. Some methods await an
 * asynchronous Show while others return synchronously, following the view model each one wraps.
 */
using ApiClients.CompanyAPI;
using ApiClients.NumberCentralAPI;
using ApiClients.WhitelabelAPI;
using Caliburn.Micro;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using NumberCentral.Presentations;
using NumberCentral.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using NumberCentral.Dialogs.DialogResults;
using NumberCentral.ViewModels;
using WPFDialogs.Interfaces;
using System.Windows.Documents;
using System;
using Telerik.Windows.Controls;

namespace NumberCentral.Dialogs
{
    /// <summary>
    /// Used for opening up special purpose dialogs.
    /// </summary>
    public class Dialog : INumberCentralDialog
    {
        /// <summary>
        /// Whitelabel client. Used for communication with WL backend. 
        /// </summary>
        private readonly IWLClient _wlClient;
        /// <summary>
        /// Company client. Used for communication with company backend.
        /// </summary>
        private readonly IERPCompanyClient _companyClient;
        /// <summary>
        /// Number central client. Used for communication with number central backend. 
        /// </summary>
        private readonly INumberCentralClient _numberClient;
        /// <summary>
        /// CM window manager.
        /// </summary>
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Developer defined dialog handler. Used for showing Messageboxes.
        /// </summary>
        private readonly IDialogHandler _dialogHandler;
        /// <summary>
        /// Handed only to the WL config detail and add-number-series view models; the other dialogs
        /// are built without it. The null initializer is always replaced in the constructor.
        /// </summary>
        private readonly IEventAggregator eventAggregator = null;

        /// <summary>
        /// Creates a new instance of the Dialog class.
        /// </summary>
        /// <param name="numberClient">INumberCentralClient</param>
        /// <param name="companyClient">IERPCompanyClient</param>
        /// <param name="wlClient">IWLClient</param>
        /// <param name="windowManager">IWindowManager</param>
        /// <param name="dialogHandler">IDialogHandler</param>
        /// <param name="eventAggregator">IEventAggregator</param>
        public Dialog(INumberCentralClient numberClient, IERPCompanyClient companyClient, IWLClient wlClient,IWindowManager windowManager, IDialogHandler dialogHandler, IEventAggregator eventAggregator)
        {
            // Arguments are stored as given; they reach a view model only when the matching Show
            // method runs.
            _numberClient = numberClient;
            _companyClient = companyClient;
            _wlClient = wlClient;
            _windowManager = windowManager;
            _dialogHandler = dialogHandler;
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Forwards both whole ranges and individual numbers, so a move can cover a mix of the two,
        /// and awaits the view model's asynchronous Show.
        /// </summary>
        public async Task<DialogResult<MoveWLResult>> ShowMoveWLDialog(List<NumberRangeDTO> numberRanges, List<NumberDTO> individualNumbers, string title = null)
        {
            var dialog = new MoveNumberWLDialogViewModel(_numberClient, _wlClient, _windowManager, _dialogHandler);
            return await dialog.Show(numberRanges, individualNumbers, title);
        }

        /// <summary>
        /// Built with the company client instead of the dialog handler and returns synchronously,
        /// unlike the reserve dialogs.
        /// </summary>
        public DialogResult<WithholdResult> ShowWithholdDialog(NumberRangeDTO range, List<NumberDTO> numbers, List<NumberDTO> allNumbers, string title = null)
        {
            var dialog = new WithholdNumberViewModel(_numberClient, _windowManager, _companyClient);

            return dialog.Show(range, numbers, allNumbers, null);
        }
        
        /// <summary>
        /// Takes companyId before wlOperatorID; the sales variant below takes them in the opposite
        /// order, so callers must match each signature.
        /// </summary>
        public async Task<DialogResult<ReserveResult>> ShowReserveDialog(List<NumberDTO> numbers, List<NumberDTO> allNumbers, int companyId, int wlOperatorID, string title = null)
        {
            var dialog = new ReserveNumbersViewModel(_numberClient, _windowManager, _companyClient, _dialogHandler);
            return await dialog.Show(numbers, allNumbers, companyId, wlOperatorID, null);
        }

        /// <summary>
        /// The WL operator id goes both into the view model's constructor and into Show.
        /// </summary>
        public async Task<DialogResult<ReserveResult>> ShowSalesReserveDialog(List<NumberDTO> numbers, int wlOperatorID, int companyId, string title = null)
        {
            var dialog = new SalesReserveDialogViewModel(wlOperatorID, _numberClient, _windowManager, _companyClient, _dialogHandler);

            return await dialog.Show(numbers, wlOperatorID, companyId, null);
        }

        /// <summary>
        /// Shares the WithholdResult type with the withhold dialog, so callers tell the two apart
        /// only by which method they called.
        /// </summary>
        public DialogResult<WithholdResult> ShowReleaseDialog(NumberRangeDTO range, List<NumberDTO> numbers, List<NumberDTO> allNumbers, string title = null)
        {
            var dialog = new ReleaseNumberViewModel(_numberClient, _windowManager, _dialogHandler);

            return dialog.Show(range, numbers, allNumbers, null);
        }

        /// <summary>
        /// The int is cast to NetworkOperator without a check; a C# enum cast accepts any int, so a
        /// value outside the defined members still reaches the dialog.
        /// </summary>
        public async Task<DialogResult<NumberSearchResult>> ShowNumberSearchDialog(int wlOperatorID, int companyID, int networkOperator)
        {
            var dialog = new NumberSearchViewModel(_numberClient, _windowManager, _dialogHandler);

            return await dialog.Show(wlOperatorID, companyID, (NetworkOperator)networkOperator, null);
        }

        /// <summary>
        /// Uses only the event aggregator and window manager, no backend client; the company lists
        /// arrive grouped under int keys and are passed through unchanged with the operators.
        /// </summary>
        public DialogResult<WLConfig> ShowWLConfigDetail(WLConfig newValue, Telerik.Windows.Controls.Theme telerikTheme, string title, Dictionary<int, List<CompanySimpleDTO>> allCompanies, List<WLOperatorDTO> wlOperators)
        {
            var dialog = new WLConfigDetailViewModel(eventAggregator, _windowManager);
            return dialog.Show(newValue, telerikTheme, title, allCompanies, wlOperators);
        }

        /// <summary>
        /// Returns the entered range bounds, CPS holder id and network operator as a
        /// NewNumberSerie.
        /// </summary>
        public DialogResult<NewNumberSerie> ShowAddNewNumberSeries(Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            var dialog = new AddNewNumberSeriesDialogViewModel(eventAggregator, _windowManager);
            return dialog.Show(telerikTheme, title);
        }
    }
}
