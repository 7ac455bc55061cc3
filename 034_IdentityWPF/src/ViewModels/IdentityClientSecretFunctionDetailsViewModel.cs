/*
 * Shows one ClientSecretFunction record in a modal Caliburn.Micro window, together with pick lists
 * of functions and client secrets. A caller runs Show, which loads the record and both lists,
 * opens the window through the window manager and waits until it closes. Ok and Cancel store a
 * DialogResult in the shared response field, and Show returns that field afterwards. Both Show and
 * the TelerikTheme setter derive ThemeColor from the same helper. Each setter returns early on an
 * unchanged value, so only real changes raise notifications.
 */
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using IdentityService.DTO;
using IdentityWPF.Presentations;
using System;
using System.Collections.Generic;
using WpfControls;
using WpfControls.Layout;
using Action = System.Action;
using Telerik.Windows.Controls;

namespace IdentityWPF.ViewModels
{
    public class IdentityClientSecretFunctionDetailsViewModel : Screen
    {
        private readonly IWindowManager windowManager;

        public IdentityClientSecretFunctionDetailsViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        /// <summary>
        /// Only Ok and Cancel set this to a result; Show resets it to null before opening, so any
        /// other way of closing leaves null.
        /// </summary>
        private DialogResult response;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => (this.telerikTheme);
            set
            {
                // The casts force a reference comparison, so a different Theme instance always
                // counts as a change even if it is equal.
                if ((object)this.telerikTheme == (object)value)
                {
                    return;
                }
                this.telerikTheme = value;
                // A null theme is stored, but ThemeColor then keeps whatever color it had before.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(this.telerikTheme.ToString());
                }
                this.NotifyOfPropertyChange(() => this.TelerikTheme);
            }
        }

        private bool showBusyIndicator;
        public bool ShowBusyIndicator
        {
            get => (this.showBusyIndicator);
            set
            {
                if (this.showBusyIndicator == value)
                {
                    return;
                }
                this.showBusyIndicator = value;
                this.NotifyOfPropertyChange(() => this.ShowBusyIndicator);
            }
        }

        private ClientSecretFunction selectedValue;

        public ClientSecretFunction SelectedValue
        {
            get { return this.selectedValue; }
            set
            {
                if (this.selectedValue == value)
                {
                    return;
                }
                this.selectedValue = value;
                this.NotifyOfPropertyChange(() => this.SelectedValue);
            }
        }

        /// <summary>
        /// Both lists start empty, so bindings never see null before Show runs; Show can still
        /// replace them with whatever the caller passes, null included.
        /// </summary>
        private List<ClientSecretSimpleDTO> clientSecrets = new List<ClientSecretSimpleDTO>(); 

        public List<ClientSecretSimpleDTO> ClientSecrets
        {
            get { return this.clientSecrets; }
            set
            {
                if (this.clientSecrets == value)
                {
                    return;
                }
                this.clientSecrets = value;
                this.NotifyOfPropertyChange(() => this.ClientSecrets);
            }
        }
        private List<Function> functions = new List<Function>();
        public List<Function> Functions
        {
            get { return this.functions; }
            set
            {
                if (this.functions == value)
                {
                    return;
                }
                this.functions = value;
                this.NotifyOfPropertyChange(() => this.Functions);
            }
        }

        private string themeColor;
        public string ThemeColor
        {
            get => (this.themeColor);
            set
            {
                if (this.themeColor == value)
                {
                    return;
                }
                this.themeColor = value;
                this.NotifyOfPropertyChange(() => this.ThemeColor);
            }
        }
        private IdentityClientSecretFunctionListViewModel listViewModel;
        public IdentityClientSecretFunctionListViewModel ListViewModel
        { 
             get { return this.listViewModel; } 
             set
            {
                if (this.listViewModel == value)
                {
                    return;
                }
                // Unlike the other setters, this one raises no change notification, so a binding
                // that has already read ListViewModel does not see a new value.
                this.listViewModel = value;

            }
        } 

        private bool showButtons = false;
        public bool ShowButtons
        {
            get { return this.showButtons; }
            set
            {
                if (value == this.showButtons)
                {
                    return;
                }
                this.showButtons = value;
                this.NotifyOfPropertyChange(() => this.ShowButtons);
            }
        }

        public void Ok()
        {
            // The result is stored before closing, so it is already in place when ShowDialog
            // returns inside Show.
            response = new DialogResult(System.Windows.Forms.DialogResult.OK);
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            // TryClose gets null here, while Ok passes true.
            TryClose(null);
        }

        /// <summary>
        /// Closes without setting response and clears SelectedValue, so Show returns null
        /// while the record reference is dropped.
        /// </summary>
        public void DisposeView()
        {
            SelectedValue = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Without an attached translate view the call does nothing.
            if (TranslateView == null)
            {
                return;
            }

            TranslateView.TranslateNow();
        }

        public DialogResult Show(ClientSecretFunction value, string title,List<Function> functions,List<ClientSecretSimpleDTO> secrets)
        {
            SelectedValue = value;
            // An empty theme name goes to the helper, so this replaces any color set earlier
            // through TelerikTheme.
            ThemeColor = WpfHelperMethods.GetLabelColor(string.Empty);
            ShowButtons = true;
            Functions = functions;
            ClientSecrets = secrets;
            // The ExpandoObject's members are handed to the window manager as window settings: a
            // fixed-size, normal-state window shown in the taskbar, at least 300 wide.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            // Clearing here keeps a result from an earlier Show call on this same instance from
            // being returned again.
            response = null;
            // ShowDialog blocks until the window closes, so the response read next is the one set
            // during this dialog.
            windowManager.ShowDialog(this,null,settings);
            // If the window is closed without Ok or Cancel, response stays null.
            return response;
        }


    }
}
