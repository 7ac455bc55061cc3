/*
 * Holds a selected EmployeeSigner and an employee list for a modal dialog, and reports how that
 * dialog closed. Show clears the stored result, fills the bindable state (employees, selection,
 * theme, layout), builds the window settings and the Escape and Ctrl+S commands, then blocks in
 * the window manager until the window closes. Ok and Cancel each store a result holding the
 * current selection before closing, and Show returns that result. Every property setter except
 * ListViewModel's returns early on an unchanged value, so notifications fire only on real changes.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using EmployeeService.Contracts.DTOs;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using WpfControls.Utilitys;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;

namespace OfferSystem.ViewModels.Dialogs
{
    public class
        EmployeeSignerDetailViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// The constructor subscribes this instance to the aggregator.
        /// </summary>
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Stays null until Ok or Cancel runs; Show resets it first so a result from an earlier
        /// Show is never returned.
        /// </summary>
        private DialogResult<EmployeeSigner> response;
        private bool showBusyIndicator;
        private EmployeeSigner selectedEmployeeSigner;
        private EmployeeSignerListViewModel listViewModel;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        /// <summary>
        /// Starts as whatever GetLabelColor gives for an empty theme name; Show resets it the same
        /// way.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();
        /// <summary>
        /// Show widens this from 130 to 186 and turns ShowButtons on.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;

        public EmployeeSignerDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;

                // A null theme is stored but leaves ThemeColor as it was; otherwise the color is
                // derived from the theme's string form.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(value.ToString());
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

        public EmployeeSigner SelectedEmployeeSigner
        {
            get => selectedEmployeeSigner;
            set
            {
                if (selectedEmployeeSigner == value)
                {
                    return;
                }

                selectedEmployeeSigner = value;
                NotifyOfPropertyChange(() => SelectedEmployeeSigner);
            }
        }

        /// <summary>
        /// Unlike the other setters, this raises no change notification, so bound views do not see
        /// a replaced value.
        /// </summary>
        public EmployeeSignerListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                listViewModel = value;
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (value == employees)
                {
                    return;
                }

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }
        
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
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
            get => showButtons;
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


        public void Ok()
        {
            // Passing true gives the window a positive dialog result; Cancel calls TryClose with
            // no value.
            response = new DialogResult<EmployeeSigner>(DialogResult.OK, SelectedEmployeeSigner);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still carries the current selection, so callers must check the result code
            // rather than the value.
            response = new DialogResult<EmployeeSigner>(DialogResult.Cancel, SelectedEmployeeSigner);
            TryClose();
        }

        /// <summary>
        /// Clears the selection without notifying and closes without storing a result. Show then
        /// returns null.
        /// </summary>
        public void DisposeView()
        {
            selectedEmployeeSigner = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Without a TranslateView this is a no-op.
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Stays null until the first Show call creates the command.
        /// </summary>
        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;
        
        /// <summary>
        /// Blocks in ShowDialog until the window closes and returns whatever Ok or Cancel last
        /// stored. If the window is closed another way, such as the title-bar button, no new result
        /// is stored, so this returns null.
        /// </summary>
        public DialogResult<EmployeeSigner> Show(
            EmployeeSigner value, 
            List<EmployeeSimpleDTO> employees,
            Telerik.Windows.Controls.Theme telerikTheme,
            string title)
        {
            response = null;
            // Employees is set before the selection so the list exists when the view binds to the
            // chosen signer.
            Employees = employees;

            // Writes the field directly, so no SelectedEmployeeSigner change notification is
            // raised here.
            selectedEmployeeSigner = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after TelerikTheme is set, so it replaces any color the theme setter derived
            // from a non-null theme.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies these entries onto the created window: a fixed-size
            // window between 300 and 600 pixels wide and at most 750 high.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // New commands are built on every Show, before ShowDialog, so the view binds to ones
            // wired to this call: Escape runs Cancel and Ctrl+S runs Ok.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Does not return until the window closes, so response holds whatever Ok or Cancel
            // stored, or null.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
