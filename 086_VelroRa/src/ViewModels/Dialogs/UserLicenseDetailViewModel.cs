/*
 * Drives a modal dialog for editing one UserLicense and returns how it ended. Show loads the
 * licence, the user and cancellation-category lists and the theme into bindable properties, then
 * builds the window settings and keyboard commands and blocks in the window manager's ShowDialog.
 * Ok or Cancel, called from the view or through the commands, record a DialogResult in a shared
 * field and close the window, and Show returns that field. The commands exist only after Show has
 * run, because they are created there.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Attributes;
using WpfControls.Authorization;
using WpfControls.Commands;
using WpfControls.Layout;
using WpfControls.ViewModels;
using WpfControls.Views;
using DialogResult = System.Windows.Forms.DialogResult;

namespace VelroRa.ViewModels.Dialogs
{
    public class UserLicenseDetailViewModel : Screen
    {
        #region fields

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Written by Ok or Cancel and read back by Show after the dialog closes; Show clears it
        /// first, so a close by any other path yields null.
        /// </summary>
        private DialogResult<UserLicense> response;

        private bool showBusyIndicator;

        private UserLicense selectedUserLicense;

        private UserLicenseListViewModel listViewModel;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        private Telerik.Windows.Controls.Theme telerikTheme = null;

        private string themeColor = WpfHelperMethods.GetLabelColor("");

        private List<User> users = new List<User>();

        private List<CancellationCategoryDTO> cancellationCategories = new List<CancellationCategoryDTO>();

        /// <summary>
        /// 130 is the default; Show widens it to 186, so other uses keep 130.
        /// </summary>
        private int gridColumnOneWidth = 130;

        private bool showButtons = false;

        private bool canSelectUser = true;

        #endregion fields

        #region constructors

        public UserLicenseDetailViewModel(IEventAggregator eventAggregator,
            IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            this.eventHandler.Subscribe(this);

            this.windowManager = windowManager;
        }

        #endregion constructors

        #region properties

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get { return this.showBusyIndicator; }
            set
            {
                // Every setter here returns early on an equal value, so bindings are notified only
                // on real changes.
                if (this.showBusyIndicator == value)
                    return;
                this.showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return this.telerikTheme; }
            set
            {
                if (this.telerikTheme == value)
                    return;

                this.telerikTheme = value;

                // A null theme is stored and announced but leaves ThemeColor at its previous
                // value; otherwise the colour is derived from the theme's name.
                if (value != null)
                {
                    this.ThemeColor = WpfHelperMethods.GetLabelColor(this.telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get { return this.themeColor; }
            set
            {
                if (this.themeColor == value)
                    return;

                this.themeColor = value;

                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public UserLicense SelectedUserLicense
        {
            get { return this.selectedUserLicense; }

            set
            {
                if (this.selectedUserLicense == value)
                    return;

                this.selectedUserLicense = value;
                NotifyOfPropertyChange(() => SelectedUserLicense);
            }
        }

        public UserLicenseListViewModel ListViewModel
        {
            get
            {
                return this.listViewModel;
            }

            set
            {
                if (this.listViewModel == value)
                    return;

                // Unlike the other setters, this raises no change notification, so a binding to
                // ListViewModel does not see later assignments.
                this.listViewModel = value;
            }
        }

        public List<User> Users
        {
            get { return this.users; }
            set
            {
                // Reference comparison: assigning the same list instance after changing its
                // contents raises no notification, so the view is not refreshed.
                if (value == this.users)
                    return;

                this.users = value;
                NotifyOfPropertyChange(() => Users);
            }
        }

        public List<CancellationCategoryDTO> CancellationCategories
        {
            get { return this.cancellationCategories; }
            set
            {
                if (value == this.cancellationCategories)
                    return;

                this.cancellationCategories = value;
                NotifyOfPropertyChange(() => CancellationCategories);
            }
        }

        public int GridColumnOneWidth
        {
            get { return this.gridColumnOneWidth; }
            set
            {
                if (value == this.gridColumnOneWidth)
                    return;

                this.gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get { return this.showButtons; }
            set
            {
                if (value == this.showButtons)
                    return;

                this.showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        /// <summary>
        /// True only for a licence whose ObjectState is Added, so the user of an existing licence
        /// cannot be changed.
        /// </summary>
        public bool CanSelectUser
        {
            get { return this.canSelectUser; }
            set
            {
                if (value == this.canSelectUser)
                    return;

                this.canSelectUser = value;
                NotifyOfPropertyChange(() => CanSelectUser);
            }
        }

        #endregion properties

        #region methods

        public void Ok()
        {
            // Captures the licence as it stands at confirmation; TryClose(true) passes true as the
            // dialog result, which ends the blocking ShowDialog in Show.
            this.response = new DialogResult<UserLicense>(DialogResult.OK, this.SelectedUserLicense);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still carries the current licence, so the caller tells the outcome from the
            // result code, not from the value.
            this.response = new DialogResult<UserLicense>(DialogResult.Cancel, this.SelectedUserLicense);
            TryClose(null);
        }

        public void DisposeView()
        {
            // Clears the field directly, without notification, and sets no response, so an open
            // dialog closed this way makes Show return null.
            this.selectedUserLicense = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            if (this.TranslateView is null)
                return;

            this.TranslateView.TranslateNow();
        }

        #endregion methods

        #region command

        public SimpleDelegateCommand CancelCommand
        {
            get { return this.cancelCommand; }
        }

        public SimpleDelegateCommand OkCommand
        {
            get { return this.okCommand; }
        }
        #endregion

        public DialogResult<UserLicense> Show(UserLicense value,
                                              List<User> users,
                                              List<CancellationCategoryDTO> cancellationCategories,
                                              Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            // Assigned to the field, not the property, so no SelectedUserLicense notification is
            // raised here.
            this.selectedUserLicense = value;
            this.ShowButtons = true;
            this.GridColumnOneWidth = 186;
            this.Users = users;
            this.CancellationCategories = cancellationCategories;
            // value must be non-null, since its ObjectState is read here.
            this.CanSelectUser = value.ObjectState == ObjectState.Added;
            this.TelerikTheme = telerikTheme;
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");

            // The settings are built as named members on an ExpandoObject; width is bounded
            // between 300 and 600, height is capped at 750, and resizing is off.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Created anew on each Show, before the window opens: Escape maps to Cancel and Ctrl+S
            // to Ok. These properties raise no notification, so the commands are in place only
            // because they exist before ShowDialog.
            this.cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            this.cancelCommand.GestureKey = Key.Escape;
            this.okCommand = new SimpleDelegateCommand(x => this.Ok());
            this.okCommand.GestureKey = Key.S;
            this.okCommand.GestureModifier = ModifierKeys.Control;

            // Reset so a result from an earlier Show cannot leak into this one.
            this.response = null;
            // Blocks until the window closes; by then Ok or Cancel has set response, or it is
            // still null.
            this.windowManager.ShowDialog(this, null, settings);

            return this.response;
        }
    }
}
