/*
 * Defines the dialogs the mobile screens open; each takes its inputs as parameters and returns a
 * typed result. Most methods return a DialogResult wrapping a result class. The move, group
 * update, event, export and number search dialogs return tasks, and the last two methods return a
 * Windows Forms DialogResult. Optional title parameters default to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

using Caliburn.Micro;

using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.Interfaces;
using Mobiles.Presentation;
using Mobiles.Dialogs.ParameterClasses;

namespace Mobiles.Dialogs
{
    public interface IMobileDialog
    {
        DialogResult<MsisdnSearchResult> ShowMsisdnSearch(int companyId, NetworkOperator networkOperator, string title = null);
        /// <summary>
        /// Uses the result types from the NumberCentral dialogs namespace rather than this module's
        /// DialogResult.
        /// </summary>
        Task<NumberCentral.Dialogs.DialogResults.DialogResult<NumberCentral.Dialogs.DialogResults.NumberSearchResult>> ShowNumberSearchDialog(int opid, int company, int networkoperator);
        DialogResult<SelectCardsResult> ShowSelectCards(System.Collections.Generic.IEnumerable<MobileCardDTO> cards, string title = null, Func<MobileCardDTO, string> cardText = null);
        DialogResult<SelectDateResult> ShowSelectDate(string title = null, string text = null, DateTime? selectedDate = null);
        /// <summary>
        /// The operator list pairs a string key with an operator id and a move type; the internal
        /// port dialog below takes the same shape with a port type.
        /// </summary>
        Task<DialogResult<MoveMobileResult>> ShowMoveMobile(int companyID, List<Mobile> mobiles, MobileSupportData supportData, string title = null, List<KeyValuePair<string, (int OperatorId, int MoveType)>> wLOperators = null);
        Task<DialogResult<GroupUpdateResult>> ShowGroupUpdate(IEventAggregator eventHandler, int companyId, MobileSupportData supportData, List<Mobile> mobiles, string title = null);
        Task<DialogResult<MobileEventResult>> ShowUpdateMobileEvent(MobileSupportData supportData, IEventAggregator eventHandler, List<Mobile> mobiles, string title = null);
        /// <summary>
        /// Work items report progress through State and property change notifications;
        /// cancellation, extra buttons and a retry option are optional.
        /// </summary>
        DialogResult<ProgressListResult> ShowProgressList(IEnumerable<IProgressListItem> workItems, string title = null, DialogCancellation cancellation = null, List<DialogButton> buttons = null, bool showRetry = false);
        DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null);
        DialogResult<ErrorsResult> ShowErrorsDialog(Dictionary<string, List<ErrorDTO>> errors, string title = null);
        /// <summary>
        /// The default starting value is 0, and null can be passed instead.
        /// </summary>
        DialogResult<IntegerInputResult> ShowIntegerInput(string title = null, string text = null, int? value = 0, InputDialogSettings settings = null);
        DialogResult<TextInputResult> ShowTextInput(string title = null, string text = null, string value = "", InputDialogSettings settings = null);
        DialogResult<InternalPortMobileResult> ShowInternalPortMobile(MobileSupportData supportData, Mobile currentMobile, string title = null, List<KeyValuePair<string, (int OperatorId, int PortType)>> wlOperators = null);
        Task<DialogResult<AcceptExportResult>> ShowAcceptExport(Mobile mobile, string title = null);
        Task<DialogResult<RejectExportResult>> ShowRejectExport(Mobile mobile, string title = null);
        /// <summary>
        /// The result is a list of MobileDTO rather than a result class; defaultCheckValue defaults
        /// to true and both combo flags default to false.
        /// </summary>
        DialogResult<List<MobileDTO>> ShowMobilesInput(IEnumerable<MobileDTO> mobiles, string title = null, string text = "", bool visibleCombos = false, bool combosEnabled = false, bool defaultCheckValue = true, Func<MobileDTO, string> mobileText = null);
        /// <summary>
        /// The result is a bool rather than a result class.
        /// </summary>
        DialogResult<bool> ShowErrorsContinueDialog(Dictionary<string, List<ErrorDTO>> errors, string title = null, string text = "", string continueMessage = "");
        DialogResult<UpdateMobileFileTemplateResult> ShowUpdateMobileFileDialog(string title, int companyId);
        System.Windows.Forms.DialogResult ShowMobilesUpdated(string title, List<MobileUpdatedItem> mobiles);
        System.Windows.Forms.DialogResult ShowNetworkOperatorLog(int mobileId, string title);
    }
}
