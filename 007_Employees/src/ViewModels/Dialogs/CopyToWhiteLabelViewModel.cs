/*
 * Drives a modal dialog that copies one employee to the white labels ticked in Wl and then updates
 * the related services. Show opens the dialog through the window manager, waits until it closes,
 * then wraps _result and _data in a DialogResult. While the dialog is open, CopyToWl sends the
 * employee Id and the picked white-label Ids to the ERP client. For each employee record that call
 * returns, it refreshes the role node and, when a login exists, updates the identity user and
 * requests a reset token tied to SelectedDate. Close stores Cancel and closes the window, so Show
 * returns that result.
 */
using ApiClients.IdentityAPI;
using ApiClients.IdentityEventClient;
using Caliburn.Micro;
using Employees.Dialogs.DialogResults;
using Employees.Presentations;
using Employees.Presentations.Dialog;
using Employees.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Layout;
using ApiClients.RoleNodeAPI;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using IdentityService.DTO;

namespace Employees.ViewModels.Dialogs
{
    public class CopyToWhiteLabelViewModel : Caliburn.Micro.Screen
    {
        private readonly IEmployeeService _employeeService;
        private readonly IIdentityEventClient _identityEventClient;
        private readonly IIdentityApiClient _identityAPIClient;
        private readonly IEmployeeClient _employeeERP; 
        private readonly IRoleNodeApiClient _roleNodeApiClient;
        private readonly IEventAggregator _eventHandler;
        private readonly IWindowManager _windowManager;

        private readonly IDialogHandler _dialogHandler;
        /// <summary>
        /// Show reads _data and _result after the dialog closes; _data is created in the
        /// constructor, so a cancelled or failed copy still returns a result object.
        /// </summary>
        private CopyToWhiteLabelResults _data;
        private DialogResult _result;
        private List<WLOperators> wl;
        private DateTime selectedDate = DateTime.Now;
        private Presentations.Employee _employee;
        public CopyToWhiteLabelViewModel(IWindowManager windowManager, IEmployeeService employeeServices, IIdentityEventClient identityEventClient, IIdentityApiClient identityApiClient, IEmployeeClient employeeERP, IRoleNodeApiClient roleNodeApiClient, IEventAggregator eventAggregator, IDialogHandler dialogHandler)
        {
            _windowManager = windowManager;
            _employeeService = employeeServices;
            _identityEventClient = identityEventClient;
            _identityAPIClient = identityApiClient;
            _roleNodeApiClient = roleNodeApiClient;
            _employeeERP = employeeERP;
            _dialogHandler = dialogHandler;
            _eventHandler = eventAggregator;

            _data = new CopyToWhiteLabelResults();

            // Registers this instance with the event aggregator.
            _eventHandler.Subscribe(this);
        }

        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value;
                NotifyOfPropertyChange(() => SelectedDate);
            }
        }
        public List<WLOperators> Wl
        {
            get { return wl; }
            set
            {
                wl = value;
                NotifyOfPropertyChange(() => Wl);
            }
        }
        public Presentations.Employee Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                NotifyOfPropertyChange(() => Employee);
            }
        }
        public void Close(RadButton button)
        {
            // Cancel is stored before TryClose, so Show, which resumes once the window closes,
            // returns it.
            _result = DialogResult.Cancel;
            TryClose(false);
        }
        /// <summary>
        /// Async void: the caller cannot await it, so a failing call here is caught and shown in a
        /// message box.
        /// </summary>
        public async void CopyToWl(RadButton button)
        {
            try
            {
            // Only entries with Used set are sent; if none are ticked, an empty Id list is passed
            // on.
            var pickedWl = Wl.Where(x => x.Used).ToList().Select(x => x.Id).ToList();

            var employees = await _employeeERP.CopyEmployeeWL(Employee.Id, pickedWl);

            // Every returned record gets its role node updated; identity updates and reset tokens
            // go only to records with a non-empty Login.
            foreach (var employee in employees)
            {
                await _roleNodeApiClient.UpdateEmployeeRoleNode(employee.ID);
                if (!string.IsNullOrEmpty(employee.Login))
                {

                    await _identityAPIClient.UpdateIdentityUser(employee.ID, employee.Name, employee.EmailAddress);

                    // One reset request per employee, sent by email only: the SMS template is
                    // filled in but BySMS is false.
                    List<UserResetDetails> userResetDetails = new List<UserResetDetails>() { new UserResetDetails() {
                        EmployeeID = employee.ID,
                        ByEmail = true,
                        EmailDocumentTemplate = DocumentTemplate.NewUserTokenEmailTemplateID,
                        BySMS = false,
                        SmSDocumentTemplate = DocumentTemplate.NewUserTokenSMSTemplateID
                    } };

                    // SelectedDate goes with the request; unless the user changes it, it holds the
                    // time this view model was created.
                    await _identityAPIClient.SendResetTokenAsync(userResetDetails, SelectedDate);
                }
            }
            // Set only after every call succeeds; any exception skips this line and the catch
            // shows the error text instead.
            _data.copyToWhiteLabel = "Employees have been copied to white labels!";
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        public DialogResult<CopyToWhiteLabelResults> Show(Presentations.Employee employee)
        {
            // Window settings are passed as a dynamic ExpandoObject, which Caliburn.Micro applies
            // to the created window by property name.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = employee.Name;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            // ShowDialog blocks until the window closes, so the return below sees the final
            // _result and _data.
            _windowManager.ShowDialog(this, null, settings);
            return new DialogResult<CopyToWhiteLabelResults>(_result, _data);
        }

        #region Translation

        public ITranslateView TranslateView { get; set; }
        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            TranslateView?.TranslateNow();
        }

        #endregion
    }
}
