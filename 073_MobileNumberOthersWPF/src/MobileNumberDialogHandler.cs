/*
 * Opens the two mobile number dialogs, building a new view model for each call and returning the
 * result of that view model's Show. The window manager and service come in once through the
 * constructor and are shared by every dialog this handler opens.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Caliburn.Micro;
using EmployeeService.Contracts.DTOs;
using MobileNumberOthersWPF.Interfaces;
using MobileNumberOthersWPF.Interfaces.Services;
using MobileNumberOthersWPF.Presentations;
using MobileNumberOthersWPF.ViewModels;
using MobileNumberOthersWPF.ViewModels.Dialogs;
using WPFDialogs.DialogResults;

namespace MobileNumberOthersWPF
{
    public class MobileNumberDialogHandler : IMobileNumberDialogHandler
    {

        private readonly IWindowManager windowManager;
        private readonly IMobileNumberOtherService mobileNumberOtherService;
     
        public MobileNumberDialogHandler(IWindowManager windowManager, IMobileNumberOtherService mobileNumberOtherService    )
        {
            this.windowManager = windowManager;
            this.mobileNumberOtherService = mobileNumberOtherService;
        }

        public DialogResult<MobileNumberOther> ShowEditMobileNumber(MobileNumberOther value, List<EmployeeSimpleDTO> employees, string title, Telerik.Windows.Controls.Theme theme)
        {
            // Only the window manager goes to the constructor; the value, employee list, title and
            // theme go to Show, whose typed result carries the outcome back to the caller.
            var viewModel = new MobileNumberOtherDetailViewModel(windowManager);
            return viewModel.Show(value, employees, title, theme);
        }

        public System.Windows.Forms.DialogResult ShowMobileNumberHistory(int companyId, int mobileNumberId, string title)
        {
            // The history view model also receives the service, and this dialog returns the
            // Windows Forms DialogResult enum rather than a typed result.
            var viewModel = new MobileNumberOtherHistoryViewModel(windowManager, mobileNumberOtherService);
            return viewModel.Show(companyId, mobileNumberId, title);
        }

    }
}
