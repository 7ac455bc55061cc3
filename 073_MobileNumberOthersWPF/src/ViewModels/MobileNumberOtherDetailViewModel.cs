/*
 * Opens a modal dialog for editing one MobileNumberOther and returns the user's choice to the
 * caller. Show fills the bound properties, builds the window settings and hands this screen to the
 * window manager. After the window closes, Show returns whatever result Ok or Cancel stored in the
 * response field. That field is the only state shared between the button actions and Show.
 */
using Caliburn.Micro;
using EmployeeService.Contracts.DTOs;
using MobileNumberOthersWPF.Presentations;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Buttons;
using WpfControls.Layout;
using DialogResult = System.Windows.Forms.DialogResult;

namespace MobileNumberOthersWPF.ViewModels
{
    public class MobileNumberOtherDetailViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Injected window manager; only Show uses it, to open this screen as a dialog.
        /// </summary>
        private readonly IWindowManager windowManager;
        public MobileNumberOtherDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }
        #region ------------- Private Variables --------------
        /// <summary>
        /// Written by Ok or Cancel and read by Show once the dialog returns; if the window closes
        /// by another route, it keeps its earlier value, which is null on first use.
        /// </summary>
        private DialogResult<MobileNumberOther> response;
        private bool showBusyIndicator;
        private MobileNumberOther selectedConfigValue;
        private List<EmployeeSimpleDTO> employees;
        private string themeColor;
        private MobileNumberOtherListViewModel listViewModel;
        private Theme telerikTheme = null;
        private bool showButtons = false;
        #endregion

        #region --------------- Properties -------------

        public ITranslateView TranslateView { get; set; }
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                // The equality guard skips redundant change notifications when a binding writes
                // back the same value.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // Each theme change also recomputes ThemeColor from the theme's name, so
                // ThemeColor raises its own notification before TelerikTheme's does.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public MobileNumberOther SelectedConfigValue
        {
            get => selectedConfigValue;
            set
            {
                if (selectedConfigValue == value) return;
                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }
        public List<EmployeeSimpleDTO> Employees { get => employees; set { if (employees == value) return; employees = value; NotifyOfPropertyChange(() => Employees); } }
        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        /// <summary>
        /// Unlike the other properties, this setter raises no change notification, so bindings will
        /// not see a later assignment.
        /// </summary>
        public MobileNumberOtherListViewModel ListViewModel { get => listViewModel; set { if (listViewModel == value) return; listViewModel = value; } }
        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        #endregion

        #region --------------- Behavior -------------
        public void Ok()
        {
            // Captures the current SelectedConfigValue, including any edits made through bindings,
            // together with the OK code before closing.
            response = new DialogResult<MobileNumberOther>(DialogResult.OK, SelectedConfigValue);
            TryClose(true);
        }
        public void Cancel()
        {
            // The value is still attached on cancel, so callers must check the result code rather
            // than whether a value is present.
            response = new DialogResult<MobileNumberOther>(DialogResult.Cancel, SelectedConfigValue);
            TryClose();
        }
        public void DisposeView()
        {
            // Clears the selection and closes without writing response, so Show returns the
            // previous response.
            SelectedConfigValue = null;
            TryClose();
        }
        public void TranslateNow()
        {
            // TranslateView must be assigned before this is called, or the call throws a
            // NullReferenceException.
            TranslateView.TranslateNow();
        }

        #endregion

        public DialogResult<MobileNumberOther> Show(MobileNumberOther value, List<EmployeeSimpleDTO> employees, string title, Theme theme)
        {
            SelectedConfigValue = value;
            Employees = employees;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            // Caliburn applies each property of this ExpandoObject by name to the window it
            // creates.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // Does not return until the modal window is closed, so response is read only after Ok
            // or Cancel has run.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }

    }
}
