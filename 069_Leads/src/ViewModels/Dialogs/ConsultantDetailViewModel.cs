/*
 * Runs a modal dialog that shows one Consultant together with a list of employees and a Telerik
 * theme, and hands the consultant back with an OK or Cancel result. A caller invokes Show, which
 * seeds the state, builds the window settings and the two commands, then blocks in the window
 * manager's ShowDialog. Ok or Cancel store a DialogResult in the shared response field and close
 * the window, and Show returns that field once the dialog ends. Most property setters return early
 * when the value is unchanged, so no redundant change notifications reach the bound view.
 */
using Caliburn.Micro;

using EmployeeService.Contracts.DTOs;

using Leads.Presentation;

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;

using Telerik.Windows.Controls;

using WpfControls.Commands;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WpfControls;
using System.Windows.Input;

namespace Leads.ViewModels.Dialogs
{
    public class ConsultantDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        readonly IWindowManager windowManager;
        /// <summary>
        /// Written only by Ok and Cancel and never reset by Show. If the window closes any other
        /// way, Show returns whatever was stored before, which is null on a first call.
        /// </summary>
        private DialogResult<Consultant> response;

        private bool showBusyIndicator;

        private Consultant selectedConsultant;

        ConsultantListViewModel listViewModel;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public string NatMessage { get; private set; }
        public string EmailMessage { get; private set; }
        public string StateMessage { get; private set; }

        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();

        public ConsultantDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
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
                    return;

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
                    return;

                telerikTheme = value;

                if (value != null)
                {
                    // The label colour comes from the theme's name. A null theme leaves ThemeColor
                    // as it was.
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
                    return;

                themeColor = value;

                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public Consultant SelectedConsultant
        {
            get => selectedConsultant;

            set
            {
                if (selectedConsultant == value)
                    return;

                selectedConsultant = value;
                NotifyOfPropertyChange(() => SelectedConsultant);
            }
        }  
        public ConsultantListViewModel ListViewModel
        {
            get => listViewModel;

            set
            {
                if (listViewModel == value)
                    return;

                // Unlike the other setters, this one raises no change notification, so a bound
                // view won't see a new list view model.
                listViewModel = value;
            }
        }
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth)
                    return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons)
                    return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        } 

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (employees == value)
                    return;

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public void Ok()
        {
            // TryClose(true) ends the blocking ShowDialog in Show, which then returns this result.
            response = new DialogResult<Consultant>(System.Windows.Forms.DialogResult.OK, SelectedConsultant);
            TryClose(true);
        }

        public void Cancel()
        {
            // The current consultant is still attached, so callers must check the result code
            // rather than the value to tell OK from Cancel.
            response = new DialogResult<Consultant>(System.Windows.Forms.DialogResult.Cancel, SelectedConsultant);
            TryClose(null);
        }

        public void DisposeView()
        {
            // Writes the backing field directly, so no change notification is raised and response
            // is left untouched.
            selectedConsultant = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // The translator is optional; without one this does nothing.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        #region Commands
        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;

        #endregion

        public DialogResult<Consultant> Show(Consultant value, List<EmployeeSimpleDTO> employees, Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            // The field is set directly, so no notification is raised for SelectedConsultant
            // before the dialog opens.
            selectedConsultant = value;

            ShowButtons = true;
            // Widens the first column from its default of 130 to 186 for the dialog layout.
            GridColumnOneWidth = 186;

            Employees = employees;

            TelerikTheme = telerikTheme;

            // Runs after the TelerikTheme assignment, so the theme-derived colour is replaced by
            // the colour for an empty name.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager applies each member of this object as a property of the
            // created window.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;

            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;

            settings.MaxHeight = 750;

            // The commands are created here and nowhere else, so CancelCommand and OkCommand are
            // null until Show runs. Each call replaces them, with Escape as the gesture for Cancel
            // and Ctrl+S for Ok.
            cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand(x => this.Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Blocks until the window closes, so response has been set by then if Ok or Cancel
            // ran.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
