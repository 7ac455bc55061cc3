/*
 * Central entry point for showing the Mobiles module's dialogs. Each method resolves its view
 * model from the Autofac lifetime scope, hands the call's arguments to that view model's own Show,
 * and returns what it returns, either a DialogResult directly or a Task of one. Some view models
 * get constructor values through TypedParameter, which Autofac matches by parameter type.
 * ShowGroupUpdate alone does service work before opening, and ShowConfirm is a static helper that
 * needs no container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.Interfaces;
using Mobiles.Dialogs.ParameterClasses;
using Mobiles.Presentation;
using Mobiles.ViewModels.Dialogs;

namespace Mobiles.Dialogs
{
    /// <summary>
    /// Opens the module's dialogs: each call takes a fresh dialog view model from the container
    /// and shows it.
    /// </summary>
    public class Dialog : IMobileDialog
    {
        /// <summary>
        /// Container used to build every dialog view model; Resolve is called on each Show, so this
        /// class holds no view model between calls.
        /// </summary>
        private readonly ILifetimeScope scope;

        public Dialog(ILifetimeScope scope)
        {
            this.scope = scope;
        }

        public DialogResult<MsisdnSearchResult> ShowMsisdnSearch(int companyId, NetworkOperator networkOperator, string title = null)
            => scope.Resolve<MsisdnSearchViewModel>().Show(companyId, networkOperator, title);

        /// <summary>
        /// The result type comes from the NumberCentral namespace, not this module's DialogResults,
        /// so callers need that type.
        /// </summary>
        public Task<NumberCentral.Dialogs.DialogResults.DialogResult<NumberCentral.Dialogs.DialogResults.NumberSearchResult>> ShowNumberSearchDialog(int opid, int company, int networkoperator)
            => scope.Resolve<NumberSearchDialogViewModel>().Show(opid, company, networkoperator);

        public DialogResult<SelectCardsResult> ShowSelectCards(IEnumerable<MobileCardDTO> cards, string title = null, Func<MobileCardDTO, string> cardText = null)
            => scope.Resolve<SelectCardsViewModel>().Show(cards, title, cardText);

        public DialogResult<SelectDateResult> ShowSelectDate(string title = null, string text = null, DateTime? selectedDate = null)
            => scope.Resolve<SelectDateViewModel>().Show(title, text, selectedDate);

        /// <summary>
        /// The Select rebuilds each pair with an unnamed (int, int) tuple holding the same values
        /// in the same order, e.g. ("A", (3, 1)) passes on as ("A", (3, 1)); a null list stays null
        /// through ?. rather than becoming empty.
        /// </summary>
        public Task<DialogResult<MoveMobileResult>> ShowMoveMobile(int companyID, List<Mobile> mobiles, MobileSupportData supportData, string title = null, List<KeyValuePair<string, (int OperatorId, int MoveType)>> wLOperators = null)
            => scope.Resolve<MoveMobileViewModel>().Show(companyID, mobiles, supportData, title,
                wLOperators?.Select(o => new KeyValuePair<string, (int, int)>(o.Key, o.Value)).ToList());

        /// <summary>
        /// The group update edits a template mobile of the first mobile's network operator; the
        /// template is fetched from the service.
        /// </summary>
        public async Task<DialogResult<GroupUpdateResult>> ShowGroupUpdate(IEventAggregator eventHandler, int companyId, MobileSupportData supportData, List<Mobile> mobiles, string title = null)
        {
            // First() throws InvalidOperationException on an empty list, so at least one mobile is
            // required, and only the first mobile's operator picks the template. The fetch runs
            // before the view model is resolved, so a failing fetch opens no dialog.
            var template = await scope.Resolve<IPresentationDataConverter<Mobile>>().GetNewItem(companyId, mobiles.First().NetworkOperator);
            // The caller's event aggregator goes to the view model's constructor in place of
            // whatever the container would supply.
            var viewModel = scope.Resolve<GroupUpdateViewModel>(new TypedParameter(typeof(IEventAggregator), eventHandler));
            // Show itself is synchronous; the method is async only for the template fetch.
            return viewModel.Show(companyId, supportData, mobiles, template, title);
        }

        public Task<DialogResult<MobileEventResult>> ShowUpdateMobileEvent(MobileSupportData supportData, IEventAggregator eventHandler, List<Mobile> mobiles, string title = null)
            => scope.Resolve<MobileEventViewModel>(new TypedParameter(typeof(MobileSupportData), supportData), new TypedParameter(typeof(IEventAggregator), eventHandler))
                .Show(mobiles, title);

        public DialogResult<ProgressListResult> ShowProgressList(IEnumerable<IProgressListItem> workItems, string title = null, DialogCancellation cancellation = null, List<DialogButton> buttons = null, bool showRetry = false)
        {
            // showRetry reaches the view model's constructor as its bool parameter.
            var viewModel = scope.Resolve<ProgressListViewModel>(new TypedParameter(typeof(bool), showRetry));
            // Buttons are set before Show so they are in place when the dialog opens; a null list
            // is passed on as is.
            viewModel.Buttons = buttons;
            return viewModel.Show(workItems, title);
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null)
            => scope.Resolve<HistoryViewModel>().Show(id, tableNames, title);

        public DialogResult<ErrorsResult> ShowErrorsDialog(Dictionary<string, List<ErrorDTO>> errors, string title = null)
            => scope.Resolve<ErrorsDialogViewModel>().Show(errors, title);

        /// <summary>
        /// value defaults to 0 rather than null.
        /// </summary>
        public DialogResult<IntegerInputResult> ShowIntegerInput(string title = null, string text = null, int? value = 0, InputDialogSettings settings = null)
            => scope.Resolve<InputDialogViewModel>().ShowIntegerInput(title, text, value, settings);

        /// <summary>
        /// The integer and text inputs share InputDialogViewModel; the text variant goes through
        /// its plain Show.
        /// </summary>
        public DialogResult<TextInputResult> ShowTextInput(string title = null, string text = null, string value = "", InputDialogSettings settings = null)
            => scope.Resolve<InputDialogViewModel>().Show(title, text, value, settings);

        public DialogResult<InternalPortMobileResult> ShowInternalPortMobile(MobileSupportData supportData, Mobile currentMobile, string title = null, List<KeyValuePair<string, (int OperatorId, int PortType)>> wlOperators = null)
            => scope.Resolve<InternalPortMobileViewModel>().Show(supportData, currentMobile, title, wlOperators);

        public Task<DialogResult<AcceptExportResult>> ShowAcceptExport(Mobile mobile, string title = null)
            => scope.Resolve<AcceptExportViewModel>().Show(mobile, title);

        public Task<DialogResult<RejectExportResult>> ShowRejectExport(Mobile mobile, string title = null)
            => scope.Resolve<RejectExportViewModel>().Show(mobile, title);

        public DialogResult<List<MobileDTO>> ShowMobilesInput(IEnumerable<MobileDTO> mobiles, string title = null, string text = "", bool visibleCombos = false, bool combosEnabled = false, bool defaultCheckValue = true, Func<MobileDTO, string> mobileText = null)
            => scope.Resolve<ListMobilesViewModel>().Show(mobiles, title, text, visibleCombos, combosEnabled, defaultCheckValue, mobileText);

        public DialogResult<bool> ShowErrorsContinueDialog(Dictionary<string, List<ErrorDTO>> errors, string title = null, string text = "", string continueMessage = "")
            => scope.Resolve<ErrorsContinueDialogViewModel>().Show(errors, title, text, continueMessage);

        public DialogResult<UpdateMobileFileTemplateResult> ShowUpdateMobileFileDialog(string title, int companyId)
            => scope.Resolve<UpdateMobileFileViewModel>().Show(title, companyId);

        /// <summary>
        /// This and the next method return the Windows Forms DialogResult, not this module's
        /// DialogResult&lt;T&gt;.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowMobilesUpdated(string title, List<MobileUpdatedItem> mobiles)
            => scope.Resolve<MobilesUpdatedViewModel>().Show(title, mobiles);

        public System.Windows.Forms.DialogResult ShowNetworkOperatorLog(int mobileId, string title)
            => scope.Resolve<NetworkUpdateLogViewModel>().Show(mobileId, title);

        /// <summary>
        /// A plain message with one button, shown over the window that holds owner; closed, if
        /// given, runs when it is dismissed.
        /// </summary>
        public static void ShowConfirm(System.Windows.DependencyObject owner, string content, string header, string okButtonContent, Action closed)
        {
            // A null owner skips the lookup; GetWindow finds the window that contains owner.
            var window = owner != null ? System.Windows.Window.GetWindow(owner) : null;
            // With a window the message box is owned by it; without one it opens unowned.
            if (window != null)
                System.Windows.MessageBox.Show(window, content, header, System.Windows.MessageBoxButton.OK);
            else
                System.Windows.MessageBox.Show(content, header, System.Windows.MessageBoxButton.OK);
            // MessageBox.Show blocks until dismissed, so closed runs only after OK is clicked; a
            // null callback is skipped.
            closed?.Invoke();
        }
    }
}
