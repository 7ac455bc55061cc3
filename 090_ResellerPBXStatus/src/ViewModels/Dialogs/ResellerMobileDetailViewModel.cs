/*
 * View model for editing one reseller mobile row. Show loads the row, the employee list and the
 * theme into its properties, builds the window settings and the OK and Cancel commands, then opens
 * a modal window through the window manager. Ok or Cancel stores a response holding the row and
 * closes the window, and Show returns that response. Setting the theme also sets the label color,
 * and setting the row also raises a change for its ResellerMobile alias.
 */
namespace ResellerPBXStatus.ViewModels.Dialogs
{
    #region using

    using Caliburn.Micro;

    using EmployeeService.Contracts.DTOs;

    using ResellerPBXStatus.Presentations;

    using System.Collections.Generic;
    using System.Dynamic;
    using System.Windows.Input;

    using Telerik.Windows.Controls;

    using WpfControls;
    using WpfControls.Commands;
    using WpfControls.Layout;

    using WPFDialogs.DialogResults;

    #endregion

    /// <summary>
    /// Detail of one reseller mobile: shown as a modal dialog by ResellerDialog, and as the
    /// details pane of the mobile list, where the host sets the selected row.
    /// </summary>
    public class ResellerMobileDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written only by Ok or Cancel and read by Show once the modal window has closed.
        /// </summary>
        private DialogResult<ResellerMobile> response;

        private bool showBusyIndicator;
        private ResellerMobile selectedResellerMobile;
        private ResellerMobileListViewModel listViewModel;
        /// <summary>
        /// Starts as an empty list, so the view has a list to bind before Show runs; Show replaces
        /// it with whatever list it is given.
        /// </summary>
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();

        /// <summary>
        /// These stay null until Show creates them, so CancelCommand and OkCommand return null when
        /// the view model is used as a details pane without Show.
        /// </summary>
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        private Theme telerikTheme = null;
        /// <summary>
        /// The default color is looked up with an empty theme name; it is replaced whenever a
        /// non-null theme is set.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");

        public ResellerMobileDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);

            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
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

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;

                // Setting a null theme keeps the previous ThemeColor.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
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

        /// <summary>
        /// The row shown; the view binds it as ResellerMobile.
        /// </summary>
        public ResellerMobile SelectedResellerMobile
        {
            get => selectedResellerMobile;
            set
            {
                if (selectedResellerMobile == value)
                {
                    return;
                }

                selectedResellerMobile = value;
                NotifyOfPropertyChange(() => SelectedResellerMobile);
                // ResellerMobile has no setter of its own, so its change is raised here; bindings
                // to either name then refresh together.
                NotifyOfPropertyChange(() => ResellerMobile);
            }
        }

        public ResellerMobile ResellerMobile => SelectedResellerMobile;

        public ResellerMobileListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                // Unlike the other setters, this one raises no change notification.
                listViewModel = value;
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (employees == value)
                {
                    return;
                }

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        #region Commands

        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        #endregion

        public void Ok()
        {
            // Both Ok and Cancel carry the row as it stands, edits included; the caller restores
            // it on Cancel.
            response = new DialogResult<ResellerMobile>(System.Windows.Forms.DialogResult.OK, SelectedResellerMobile);
            // Passing true gives the dialog window a true result and closes it, which lets
            // ShowDialog in Show return.
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult<ResellerMobile>(System.Windows.Forms.DialogResult.Cancel, SelectedResellerMobile);
            // Passing null closes the window without giving it a true or false result.
            TryClose(null);
        }

        public void TranslateNow()
        {
            // TranslateView is assigned from outside; until then, TranslateNow does nothing.
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        public DialogResult<ResellerMobile> Show(ResellerMobile value, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            // The row, employees and theme are set before the window opens, so the view's first
            // binding sees them; setting TelerikTheme also updates ThemeColor.
            SelectedResellerMobile = value;
            Employees = employees;
            TelerikTheme = telerikTheme;

            // Caliburn.Micro copies each member of this object onto the matching Window property
            // by name.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            // No MinHeight is given, so only the width has a lower bound; the height is capped at
            // 750.
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // The commands exist before the view binds; Ctrl+S confirms, Escape cancels.
            cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => this.Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // ShowDialog blocks until the window closes; closing it any other way than Ok or
            // Cancel leaves the response null.
            windowManager.ShowDialog(this, null, settings);

            // On OK or Cancel this holds the same row instance that was passed in, including any
            // edits made in the dialog.
            return response;
        }
    }
}
