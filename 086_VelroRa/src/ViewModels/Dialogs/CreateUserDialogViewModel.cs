/*
 * Drives a modal dialog in which the user picks one employee from a supplied list, and hands back
 * a result that wraps that employee's id. Show sets the list, title, theme and layout values,
 * builds the window settings and the Ok and Cancel commands with their key gestures, then blocks
 * in the window manager's ShowDialog. Ok checks that an employee is selected and shows an error
 * through the dialog handler if not; otherwise it stores an OK result and closes. Cancel stores a
 * Cancel result that carries no data. Each property setter raises a change notification only when
 * its value differs.
 */
using Caliburn.Micro;

using EmployeeService.Contracts.DTOs;

using VelroRa.Models;

using System.Collections.Generic;

using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;

using Telerik.Windows.Controls;

using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.Interfaces;
using WpfControls;
using Translations;
using WpfControls.Layout;
using WpfControls.Commands;

namespace VelroRa.ViewModels.Dialogs
{
    public class CreateUserDialogViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Starts as an empty list, so bindings read a non-null list before Show assigns the
        /// caller's list.
        /// </summary>
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private string title;
        private Theme telerikTheme = null;
        /// <summary>
        /// Starts with the same label-color call that Show repeats after it applies the theme.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        /// <summary>
        /// Show reads this value once the dialog closes; Ok and Cancel are the only methods that
        /// assign it a non-null value.
        /// </summary>
        private DialogResult<CreateUser> response;
        private bool showBusyIndicator;
        private EmployeeSimpleDTO selectedEmployee;
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;
        /// <summary>
        /// Both commands stay null until Show creates them, and their properties raise no change
        /// notification, so Show creates them before it opens the window.
        /// </summary>
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        #region Translation
        public ITranslateView TranslateView { get; set; }
        #endregion

        #region Busy Indicator
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                {
                    return;
                }

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        #endregion

        #region Theme
        public virtual Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }

            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;

                // A null theme keeps the previous ThemeColor, and only the theme field and its
                // notification change.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }



                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        #endregion

        #region ThemeColor

        public string ThemeColor
        {
            get
            {
                return themeColor;
            }

            set
            {
                if (themeColor == value)
                {
                    return;
                }

                themeColor = value;

                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        #endregion

        #region Properties
        public EmployeeSimpleDTO SelectedEmployee
        {
            get
            {
                return selectedEmployee;
            }

            set
            {
                // Compares references, so a different DTO instance with identical data still
                // counts as a change and notifies.
                if (ReferenceEquals(selectedEmployee, value))
                {
                    return;
                }

                selectedEmployee = value;
                NotifyOfPropertyChange(() => SelectedEmployee);
            }
        }
        public List<EmployeeSimpleDTO> Employees
        {
            get
            {
                return employees;
            }

            set
            {
                // List<T> does not override Equals, so this is a reference check: assigning the
                // same list instance again after editing its contents raises no notification.
                if (Equals(employees, value))
                {
                    return;
                }

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }
        public int GridColumnOneWidth
        {
            get
            {
                return gridColumnOneWidth;
            }

            set
            {
                if (value == gridColumnOneWidth)
                {
                    return;
                }

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        public bool ShowButtons
        {
            get
            {
                return showButtons;
            }

            set
            {
                if (value == showButtons)
                {
                    return;
                }

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        #endregion


        public CreateUserDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager, IDialogHandler dialogHandler)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
        }

        private bool Validate()
        {
            // Without a selection the error is shown under the title passed to Show, and the false
            // return keeps the dialog open.
            if (SelectedEmployee == null)
            {
                dialogHandler.ShowErrors(title, new WPFDialogs.Presentation.Error("NO_EMPLOYEE", Translation.GetTranslation("Select an employee")));
                return false;
            }
            return true;
        }

        #region Command methods
        public void Ok()
        {
            bool validate = Validate();
            if (!validate)
            {
                return;
            }

            // Only the selected employee's Id is carried into the result; Validate has already
            // ruled out a null selection.
            var createUserModel = new CreateUser() { EmployeeId = SelectedEmployee.Id };

            response = new DialogResult<CreateUser>(DialogResult.OK, createUserModel);

            // Passes true as the dialog result to Caliburn's close, while Cancel and DisposeView
            // close without one; Show ignores the window's return value and reads response
            // instead.
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult<CreateUser>(DialogResult.Cancel, null);
            TryClose();
        }

        /// <summary>
        /// Closing here sets no response, so Show returns null.
        /// </summary>
        public void DisposeView()
        {
            // Clears the backing field directly, so no SelectedEmployee notification is raised
            // before the window closes.
            selectedEmployee = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Does nothing when no translator has been assigned.
            if (TranslateView == null)
                return;


            TranslateView.TranslateNow();
        }
        #endregion


        #region Command objects
        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }
        #endregion

        #region Show
        /// <summary>
        /// The caller's list is stored as the same instance, not copied, so later changes the
        /// caller makes to it show up in the bound list.
        /// </summary>
        public DialogResult<CreateUser> Show(List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            this.title = title;
            Employees = employees;
            // Buttons become visible and the first column widens from its default of 130 to 186,
            // and each change raises a notification.
            ShowButtons = true;
            GridColumnOneWidth = 186;

            TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme assignment, so whatever theme is passed, ThemeColor ends
            // up holding this call's result.
            ThemeColor = WpfHelperMethods.GetLabelColor("");


            // Caliburn's window manager applies these dynamic members to the window by name: a
            // fixed-size window between 300 and 600 wide, at most 750 high, shown in the taskbar.
            dynamic acCustomValues = new System.Dynamic.ExpandoObject();
            acCustomValues.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            acCustomValues.ShowInTaskbar = true;
            acCustomValues.Title = title;
            acCustomValues.WindowState = WindowState.Normal;
            acCustomValues.ResizeMode = ResizeMode.NoResize;
            acCustomValues.MinWidth = 300;
            acCustomValues.MaxWidth = 600;
            acCustomValues.MaxHeight = 750;

            // Escape is set as the Cancel gesture and Ctrl+S as the Ok gesture; both commands
            // ignore their parameter.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // The call blocks until the window closes; by then Ok or Cancel has set response,
            // otherwise null is returned.
            response = null;
            windowManager.ShowDialog(this, settings: acCustomValues);

            return response;
        }
        #endregion
    }
}
