/*
 * Opens the reseller mobile detail dialog. Each call builds a new ResellerMobileDetailViewModel
 * from the window manager and event aggregator injected into this class, then returns whatever
 * that view model's Show produces, so no dialog state carries over between calls.
 */
namespace ResellerPBXStatus
{
    #region using

    using Caliburn.Micro;

    using EmployeeService.Contracts.DTOs;

    using ResellerPBXStatus.Interfaces;
    using ResellerPBXStatus.Presentations;
    using ResellerPBXStatus.ViewModels.Dialogs;

    using System.Collections.Generic;
    using System.Windows;

    using Telerik.Windows.Controls;

    using WPFDialogs.DialogResults;

    #endregion

    public class ResellerDialog : IResellerDialog
    {
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;

        public ResellerDialog(IWindowManager windowManager, IEventAggregator eventAggregator)
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
        }


        /// <summary>
        /// The record, employee list, theme and title go to the view model unchanged; the
        /// DialogResult comes straight from its Show call.
        /// </summary>
        public DialogResult<ResellerMobile> ShowResellerMobileDetail(ResellerMobile resellerMobile, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            var viewmodel = new ResellerMobileDetailViewModel(eventAggregator, windowManager);
            return viewmodel.Show(resellerMobile, employees, telerikTheme, title);
        }
    }
}
