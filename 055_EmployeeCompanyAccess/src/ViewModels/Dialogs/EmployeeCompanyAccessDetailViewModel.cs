/*
 * Runs a modal dialog for editing one employee–company access record and hands back the user's
 * choice. Show loads the record, the lists and the theme into the properties the view binds to,
 * builds the window settings and the two keyboard commands, then blocks in the window manager's
 * ShowDialog. Ok or Cancel stores a DialogResult that wraps the same record object that was passed
 * in, so edits made in the dialog land on the caller's instance, and then closes the window. Show
 * then returns that stored result. The view fills TranslateView, which lets this model trigger the
 * view's translation.
 */
using Caliburn.Micro;
using EmployeeCompanyAccess.Interfaces.Services;
using WpfControls.Commands;
using EmployeeCompanyAccess.Presentation;
using elbeLix;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using static Translations.Translation;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls.TreeListView;
using IWindowManager = Caliburn.Micro.IWindowManager;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;
using System.Security.AccessControl;

namespace EmployeeCompanyAccess.ViewModels.Dialogs
{
    public class EmployeeCompanyAccessDetailViewModel : Screen
    {

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Only Ok and Cancel write this. If the window closes any other way, Show returns whatever
        /// this already held, which is null until one of them has run on this instance.
        /// </summary>
        private WPFDialogs.DialogResults.DialogResult<EmployeeCompanyAccess.Presentation.EmployeeCompany> response;
        public EmployeeCompanyAccessDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }
        public WpfControls.Layout.ITranslateView TranslateView { get; set; }
        private bool showBusyIndicator;
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        /// <summary>
        /// Setting a non-null theme also derives ThemeColor from the theme's name; setting null
        /// keeps the previous color.
        /// </summary>
        private Theme telerikTheme = null;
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
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Starts as the label color for an empty theme name.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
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
        private EmployeeCompanyAccess.Presentation.EmployeeCompany selectedEmployeeCompany;
        public EmployeeCompanyAccess.Presentation.EmployeeCompany SelectedEmployeeCompany
        {
            get => selectedEmployeeCompany;
            set
            {
                if (selectedEmployeeCompany == value)
                {
                    return;
                }
                selectedEmployeeCompany = value;
                NotifyOfPropertyChange(() => SelectedEmployeeCompany);
            }
        }

        private bool showButtons = false;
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
        public void Ok()
        {
            // TryClose(true) closes with a true dialog result; response is set first so it is
            // ready when ShowDialog returns.
            response = new DialogResult<EmployeeCompanyAccess.Presentation.EmployeeCompany>(System.Windows.Forms.DialogResult.OK, SelectedEmployeeCompany);
            TryClose(true);
        }
        public void Cancel()
        {
            // The record is returned on cancel as well, with any edits still on it; RowDoubleClick
            // in the list view model restores its own copy in that case.
            response = new DialogResult<EmployeeCompanyAccess.Presentation.EmployeeCompany>(System.Windows.Forms.DialogResult.Cancel, SelectedEmployeeCompany);
            TryClose();
        }

        /// <summary>
        /// Clears the backing field without a change notification and closes without setting
        /// response.
        /// </summary>
        public void DisposeView()
        {
            selectedEmployeeCompany = null;
            TryClose();
        }
        public void TranslateNow()
        {
            // Does nothing until the view has registered itself as TranslateView.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        private List<Company> companies = new List<Company>();
        public List<Company> Companies
        {
            get => companies;
            set
            {
                if (companies == value)
                    return;

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }
        private List<KeyValuePair<int?, string>> employees = new List<KeyValuePair<int?, string>>();
        public List<KeyValuePair<int?, string>> Employees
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


        /// <summary>
        /// Both commands are created only in Show, and their properties raise no change
        /// notification.
        /// </summary>
        private SimpleDelegateCommand cancelCommand;
        public SimpleDelegateCommand CancelCommand
        {
            get => cancelCommand;
        }

        private SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand
        {
            get => okCommand;
        }

        public WPFDialogs.DialogResults.DialogResult<EmployeeCompanyAccess.Presentation.EmployeeCompany> Show(EmployeeCompanyAccess.Presentation.EmployeeCompany value, List<Company> companies, List<KeyValuePair<int?, string>> employees, Theme telerikTheme, string title)
        {
            // Assigned to the backing field, so no change notification is raised for the record.
            selectedEmployeeCompany = value;
            ShowButtons = true;
            this.Companies = companies;
            this.Employees = employees;
            TelerikTheme = telerikTheme;
            // Resets ThemeColor to the empty-name label color, replacing the value the
            // TelerikTheme setter just derived.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn.Micro applies each member of this settings object to the matching property
            // of the window it creates.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            // The window cannot be resized by the user; its width stays between 300 and 600 and
            // its height at most 750.
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;


            // Built before ShowDialog so that the view, which is bound during that call, sees
            // them. Escape cancels and Ctrl+S confirms.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Blocks until the window closes; Ok or Cancel runs inside this call and fills
            // response.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
