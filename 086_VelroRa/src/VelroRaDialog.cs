/*
 * Opens the application's dialogs. Each method builds a new view model from the injected window
 * manager and event aggregator, and returns whatever that view model's Show call returns. The
 * user-creation and password dialogs also receive the dialog handler. The three services are kept
 * for the object's lifetime and are its only shared state. Every call gets its own view model, so
 * nothing from one dialog carries into the next. Theme and title pass through to Show unchanged.
 */
using Caliburn.Micro;
using EmployeeService.Contracts.DTOs;
using VelroRaSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using VelroRa.Interfaces;
using VelroRa.Models;
using VelroRa.Presentations;
using VelroRa.ViewModels.Dialogs;

namespace VelroRa
{
    public class VelroRaDialog : IVelroRaDialog
    {
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// The services are stored as given, with no null checks.
        /// </summary>
        public VelroRaDialog(IWindowManager windowManager,
                              IEventAggregator eventAggregator,
                              IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
            this.dialogHandler = dialogHandler;
        }

        public DialogResult<CreateUser> ShowCreateUserEmployee(List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            CreateUserDialogViewModel viewModel = new CreateUserDialogViewModel(eventAggregator, windowManager, dialogHandler);
            return viewModel.Show(employees, telerikTheme, title);
        }

        public DialogResult<string> ShowUserChangePassword(Theme telerikTheme, string title)
        {
            UserChangePasswordDialogViewModel viewModel = new UserChangePasswordDialogViewModel(eventAggregator, windowManager, dialogHandler);
            return viewModel.Show(telerikTheme, title);
        }

        public DialogResult<CustomerLicense> ShowCustomerLicenseDetail(CustomerLicense value, List<Customer> customers, List<CancellationCategoryDTO> cancellationCategories, Theme telerikTheme, string title)
        {
            // Unlike the user dialogs, the license and phone connector view models are built
            // without the dialog handler.
            CustomerLicenseDetailViewModel viewModel = new CustomerLicenseDetailViewModel(eventAggregator, windowManager);
            return viewModel.Show(value, customers, cancellationCategories, telerikTheme, title);
        }

        public DialogResult<UserLicense> ShowUserLicenseDetail(UserLicense value, List<User> users, List<CancellationCategoryDTO> cancellationCategories, Theme telerikTheme, string title)
        {
            UserLicenseDetailViewModel viewModel = new UserLicenseDetailViewModel(eventAggregator, windowManager);
            return viewModel.Show(value, users, cancellationCategories, telerikTheme, title);
        }

        public DialogResult<PhoneConnector> ShowPhoneConnectorDetail(PhoneConnector value, Theme telerikTheme, string title)
        {
            PhoneConnectorDetailViewModel viewModel = new PhoneConnectorDetailViewModel(eventAggregator, windowManager);
            return viewModel.Show(value, telerikTheme, title);
        }
    }
}
