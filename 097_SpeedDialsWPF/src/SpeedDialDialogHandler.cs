/*
 * Opens the speed-dial module's modal dialogs for editing and for viewing history. Each method
 * builds a new view model on every call, giving it the window manager and, where it needs one, an
 * injected service or the dialog handler, then returns what that view model's Show returns. The
 * edit dialogs return a typed result that carries the edited phone book, speed dial or extension.
 * The history dialogs get a Windows Forms DialogResult back and wrap it in this interface's
 * untyped DialogResult. Apart from the injected dependencies, nothing is kept between calls.
 */
using Caliburn.Micro;
using ContactService.Contracts.DTOs;
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels;
using SpeedDialsWPF.ViewModels.Dialogs;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace SpeedDialsWPF
{
    /// <summary>
    /// Shares nothing but its constructor-injected dependencies, so each call opens an independent
    /// window.
    /// </summary>
    public class SpeedDialDialogHandler : ISpeedDialDialogHandler
    {
        /// <summary>
        /// Every view model created here gets this, since it is what actually displays the window.
        /// </summary>
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Only the batch-add view model receives this handler.
        /// </summary>
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Only the speed-dial history view model uses this service.
        /// </summary>
        private readonly ISpeedDialService speedDialService;
        private readonly ISpeedDialPhoneBookService phoneBookService;
        /// <summary>
        /// Used by both the batch-add list and the extension history view model.
        /// </summary>
        private readonly ISpeedDialPhoneBookExtensionService phoneBookExtensionService;

        public SpeedDialDialogHandler(
            IWindowManager windowManager,
            IDialogHandler dialogHandler,
            ISpeedDialService speedDialService,
            ISpeedDialPhoneBookService phoneBookService,
            ISpeedDialPhoneBookExtensionService phoneBookExtensionService)
        {
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.speedDialService = speedDialService;
            this.phoneBookService = phoneBookService;
            this.phoneBookExtensionService = phoneBookExtensionService;
        }

        public DialogResult<SpeedDialPhoneBook> ShowEditPhoneBook(SpeedDialPhoneBook value, string title, Theme theme)
        {
            // A fresh view model per call keeps state from one dialog out of the next.
            SpeedDialPhoneBookDetailViewModel viewModel = new SpeedDialPhoneBookDetailViewModel(windowManager);
            return viewModel.Show(value, title, theme);
        }

        public DialogResult<SpeedDial> ShowEditSpeedDial(SpeedDial value, List<SpeedDialPhoneBook> phoneBooks, string title, Theme theme)
        {
            SpeedDialDetailViewModel viewModel = new SpeedDialDetailViewModel(windowManager);
            return viewModel.Show(value, phoneBooks, title, theme);
        }

        public DialogResult<SpeedDialPhoneBookExtension> ShowEditExtension(SpeedDialPhoneBookExtension value, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, string title, Theme theme)
        {
            SpeedDialPhoneBookExtensionDetailViewModel viewModel = new SpeedDialPhoneBookExtensionDetailViewModel(windowManager);
            return viewModel.Show(value, phoneBooks, sipExtensions, title, theme);
        }

        /// <summary>
        /// This result is untyped, unlike the edit methods, so the batch view model hands back no
        /// edited value here.
        /// </summary>
        public DialogResult ShowSpeedDialPhoneBookExtensionBatchAdd(int companyId, List<SpeedDialPhoneBookExtension> phoneBookExtensions, List<SpeedDialPhoneBook> phoneBooks, List<SIPExtensionSimpleDTO> sipExtensions, Theme theme)
        {
            SpeedDialPhoneBookExtensionBatchAddListViewModel viewModel = new SpeedDialPhoneBookExtensionBatchAddListViewModel(windowManager, phoneBookExtensionService, dialogHandler);
            return viewModel.Show(companyId, phoneBookExtensions, phoneBooks, sipExtensions, theme);
        }

        public DialogResult ShowSpeedDialHistory(int companyId, int speedDialId, string title)
        {
            SpeedDialHistoryViewModel viewModel = new SpeedDialHistoryViewModel(windowManager, speedDialService);
            // The history view models report a Windows Forms result rather than the WPFDialogs
            // type.
            System.Windows.Forms.DialogResult dialogResult = viewModel.Show(companyId, speedDialId, title);
            // Wrapping gives history callers the same result type as the batch-add dialog.
            return new DialogResult(dialogResult);
        }

        public DialogResult ShowSpeedDialPhoneBookHistory(int companyId, int speedDialPhoneBookId, string title)
        {
            SpeedDialPhoneBookHistoryViewModel viewModel = new SpeedDialPhoneBookHistoryViewModel(windowManager, phoneBookService);
            System.Windows.Forms.DialogResult dialogResult = viewModel.Show(companyId, speedDialPhoneBookId, title);
            return new DialogResult(dialogResult);
        }

        public DialogResult ShowSpeedDialPhoneBookExtensionHistory(int companyId, int speedDialPhoneBookExtensionId, string title)
        {
            SpeedDialPhoneBookExtensionHistoryViewModel viewModel = new SpeedDialPhoneBookExtensionHistoryViewModel(windowManager, phoneBookExtensionService);
            System.Windows.Forms.DialogResult dialogResult = viewModel.Show(companyId, speedDialPhoneBookExtensionId, title);
            return new DialogResult(dialogResult);
        }
    }
}
