/*
 * A Caliburn.Micro screen, shown as a modal dialog, that asks the identity API to send password
 * reset tokens by email and/or SMS for a list of employees. Show sets the window options, computes
 * IsClosed and blocks in ShowDialog until the screen closes itself, then returns _response and
 * _data. While the dialog is open, the view binds to the option flags and calls the handlers.
 * SendResetLink turns every EmployeeInfo into a UserResetDetails request, with templates chosen
 * from the NewEmployee, Resend and ResendAndReopen flags, and closes the dialog whether the call
 * succeeds or fails. EmployeeInfos must be assigned before any handler runs, because every handler
 * iterates _employeeInfos.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DTO = IdentityService.DTO;

using Employees.Dialogs.DialogResults;
using Employees.Presentations;
using Employees.Presentations.Dialog;

using WPFDialogs.Presentation;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using ApiClients.IdentityAPI;
using Translations;
using WPFDialogs.Interfaces;
using Authentication;
using WpfControls.Layout;
using IdentityService.DTO;
using RoleSystem;

namespace Employees.ViewModels.Dialogs
{
    public class ResetPasswordViewModel : Caliburn.Micro.Screen
    {
        readonly IEventAggregator eventHandler;
        readonly IWindowManager _windowManager;
        private readonly IDialogHandler dialogHandler;
        private readonly IIdentityApiClient identityApiClient;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Returned to the caller of Show inside the DialogResult, together with _response.
        /// </summary>
        ResetPasswordResults _data;
        DialogResult _response;

        List<EmployeeInfo> _employeeInfos;

        public ResetPasswordViewModel(IEventAggregator eventAggregator, IWindowManager window, IDialogHandler dialogHandler, IIdentityApiClient identityApiClient, ITokenManager tokenManager)
        {
            eventHandler = eventAggregator;
            _windowManager = window;
            this.dialogHandler = dialogHandler;
            this.identityApiClient = identityApiClient;
            this.tokenManager = tokenManager;
        }

        /// <summary>
        /// Dialog options bound by the view; a new dialog starts in new-employee mode with email
        /// delivery selected.
        /// </summary>
        bool showBusyIndicator = false;
        private bool newEmployee = true;
        private bool resend = true;
        private bool resendAndReopen = false;
        private bool sendEmail = true;
        private bool sendSMS = false;
        /// <summary>
        /// Captured when the view model is constructed, not when the request is sent; it is passed
        /// unchanged to SendResetTokenAsync.
        /// </summary>
        private DateTime resetDate = DateTime.Now;
        private bool isClosed = false;

        public bool NewEmployee
        {
            get { return newEmployee; }
            set
            {
                newEmployee = value;
                NotifyOfPropertyChange(() => newEmployee);
            }
        }

        public bool Resend
        {
            get { return resend; }
            set
            {
                resend = value;
                NotifyOfPropertyChange(() => resend);
            }
        }

        public bool ResendAndReopen
        {
            get { return resendAndReopen; }
            set
            {
                resendAndReopen = value;
                NotifyOfPropertyChange(() => ResendAndReopen);
            }
        }

        public bool SendEmail
        {
            get { return sendEmail; }
            set
            {
                sendEmail = value;
                NotifyOfPropertyChange(() => sendEmail);
            }
        }

        public bool SendSMS
        {
            get { return sendSMS; }
            set
            {
                sendSMS = value;
                NotifyOfPropertyChange(() => sendSMS);
            }
        }

        public DateTime ResetDate
        {
            get { return resetDate; }
            set
            {
                resetDate = value;
                NotifyOfPropertyChange(() => resetDate);
            }
        }

        public List<EmployeeInfo> EmployeeInfos
        {
            get { return _employeeInfos; }
            set
            {
                _employeeInfos = value;
                NotifyOfPropertyChange(() => _employeeInfos);
            }
        }

        public bool IsClosed
        {
            get { return isClosed; }
            set
            {
                isClosed = value;
                NotifyOfPropertyChange(() => IsClosed);
            }
        }

        /// <summary>
        /// Evaluated on every read, so it reflects the token manager's current answer for function
        /// 11133 rather than a cached value.
        /// </summary>
        public bool CanReopenUser => tokenManager.ValidateEmployeeAccessToFunction(11133);

        /// <summary>
        /// Property to handle TranslationFramework
        /// </summary>
        public ITranslateView TranslateView { get; set; }

        /// <summary>
        /// Method to handle TranslationFramework
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }

        /// <summary>
        /// NewEmployee takes priority over the resend flags, and the fallback is also the new-user
        /// template. For example, NewEmployee false, Resend false and ResendAndReopen true selects
        /// the reset template; all three false selects the new-user template.
        /// </summary>
        private DocumentTemplate SelectedEmailDocTemplate
        {
            get
            {
                if (NewEmployee)
                {
                    return DocumentTemplate.NewUserTokenEmailTemplateID;
                }
                else if (Resend || ResendAndReopen == true)
                {
                    return DocumentTemplate.ResetUserTokenEmailTemplateID;
                }
                else
                    return DocumentTemplate.NewUserTokenEmailTemplateID;
            }
        }

        /// <summary>
        /// Uses the same precedence as SelectedEmailDocTemplate, so the email and SMS templates
        /// always describe the same kind of message.
        /// </summary>
        private DocumentTemplate SelectedSmsDocTemplate
        {
            get
            {
                if (NewEmployee)
                {
                    return DocumentTemplate.NewUserTokenSMSTemplateID;
                }
                else if (Resend || ResendAndReopen == true)
                {
                    return DocumentTemplate.ResetUserTokenSMSTemplateID;
                }
                else
                    return DocumentTemplate.NewUserTokenSMSTemplateID;
            }
        }


        #region Event Handlers

        /// <summary>
        /// Applies the header checkbox to every employee row. An indeterminate checkbox has a null
        /// IsChecked, which GetValueOrDefault turns into false.
        /// </summary>
        public void CheckSendEmail(System.Windows.Controls.CheckBox checkBox)
        {
            foreach (EmployeeInfo d in _employeeInfos)
            {
                d.SendEmail = checkBox.IsChecked.GetValueOrDefault();
            }
        }

        public void CheckSendSMS(System.Windows.Controls.CheckBox checkBox)
        {
            foreach (EmployeeInfo d in _employeeInfos)
            {
                d.SendSMS = checkBox.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Sends one batched request covering all employees, not one request per employee. Because
        /// the method is async void, callers cannot await it; the dialog closes from the finally
        /// block once the request has finished.
        /// </summary>
        public async void SendResetLink(RadButton button)
        {
            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

            try
            {
                showBusyIndicator = true;

                var userResetDetails = new List<UserResetDetails>();

                foreach (var info in _employeeInfos)
                {
                    // Each employee keeps its own email and SMS choices, but the templates and the
                    // reopen flag are dialog-wide, so every row gets the same values.
                    userResetDetails.Add(new UserResetDetails()
                    {
                        EmployeeID = info.Id,
                        ByEmail = info.SendEmail,
                        EmailDocumentTemplate = SelectedEmailDocTemplate,
                        BySMS = info.SendSMS,
                        SmSDocumentTemplate = SelectedSmsDocTemplate,
                        ReopenUser = ResendAndReopen
                    });
                }

                ResponseResult<bool> result =
                     await identityApiClient.SendResetTokenAsync(userResetDetails, resetDate);

                if (result.Result)
                {
                    foreach (EmployeeInfo employeeInfo in _employeeInfos)
                    {
                        // Only employees with at least one channel selected are marked Handled.
                        // For example, with three employees where one has neither box ticked, two
                        // are marked.
                        if (employeeInfo.SendEmail || employeeInfo.SendSMS)
                        {
                            employeeInfo.Handled = true;
                        }
                    }
                }
                else
                {
                    // On a false result, the single API message is reported under every employee's
                    // Id. The error display is keyed by the Id string.
                    List<Error> errorsList = new List<Error>();
                    foreach (EmployeeInfo employeeInfo in _employeeInfos)
                    {
                        Error error = new Error()
                        {
                            Message = result.Message
                        };
                        errorsList.Add(error);
                        errors.Add(employeeInfo.Id.ToString(), errorsList);
                    }
                    dialogHandler.ShowErrors(errors, null);
                }
            }
            catch (ApiException ex)
            {
                List<Error> errorsList = new List<Error>();
                foreach (EmployeeInfo employeeInfo in _employeeInfos)
                {
                    Error error = new Error()
                    {
                        Message = ex.UserFriendlyMessage
                    };
                    errorsList.Add(error);
                    errors.Add(employeeInfo.Id.ToString(), errorsList);
                }
                dialogHandler.ShowErrors(errors, null);
            }
            finally
            {
                // Runs on success, on a false result and after an ApiException, so the dialog
                // always closes after an attempt and any error dialog has already been shown.
                showBusyIndicator = false;
                _response = DialogResult.Cancel;
                TryClose(false);
            }
        }

        /// <summary>
        /// Cancel and closes the dialog
        /// </summary>
        /// <param name="button"></param>
        public async void Close(RadButton button)
        {
            _response = DialogResult.Cancel;

            TryClose(false);
        }

        #endregion Event Handlers

        /// <summary>
        /// Method to show the dialog
        /// </summary>
        /// <returns> Return the result </returns>
        public DialogResult<ResetPasswordResults> Show(List<Employees.Presentations.Employee> employee)
        {
            dynamic settings = new ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = Translations.Translation.GetTranslation("Reset password");
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            // True when every employee has a non-null Closed value. An empty list also yields
            // true, because 0 equals 0.
            IsClosed = employee.Where(x => x.Closed != null).Count() == employee.Count();

            // Blocks until TryClose is called from SendResetLink or Close, so the return statement
            // below reads the response those methods set.
            _windowManager.ShowDialog(this, null, settings);

            return new DialogResult<ResetPasswordResults>(_response, _data);
        }

    }
}
