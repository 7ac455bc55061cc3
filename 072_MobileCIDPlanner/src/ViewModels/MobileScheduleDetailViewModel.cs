/*
 * Backs a modal dialog for editing one MobileSchedule through Caliburn.Micro. Show fills the
 * bindable properties, opens the view through the window manager and, once the window closes,
 * returns the result that Ok or Cancel stored in response. Every setter returns early when the
 * value is unchanged, and all but ListViewModel's raise a change notification otherwise.
 * TranslateView must be set before TranslateNow is called; the view does this when its data
 * context arrives.
 */
using Caliburn.Micro;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using Telerik.Windows.Data;
using System.Windows;
using WpfControls;
using WpfControls.Layout;
using MobileCIDPlanner.Presentations;

namespace MobileCIDPlanner.ViewModels
{
    public class MobileScheduleDetailViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Null until Ok or Cancel runs; Show returns it as is, so closing the window another way
        /// yields null on a new instance.
        /// </summary>
        private DialogResult<MobileSchedule> response;
        private bool showBusyIndicator;
        private MobileSchedule selectedConfigValue;
        private Theme telerikTheme = null;
        /// <summary>
        /// Starts as the label color for an empty name; the TelerikTheme setter replaces it when a
        /// non-null theme is set.
        /// </summary>
        private string themeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
        private MobileScheduleListViewModel listViewModel;
        private bool showButtons = false;

        public MobileScheduleDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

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

        public virtual Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // A null theme leaves ThemeColor unchanged.
                if (value != null)
                {
                    ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public MobileSchedule SelectedConfigValue
        {
            get
            {
                return selectedConfigValue;
            }
            set
            {
                if (selectedConfigValue == value)
                {
                    return;
                }
                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }

        public string ThemeColor
        {
            get
            {
                return themeColor;
            }
            set
            {
                if (themeColor == value)
                    return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public MobileScheduleListViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }
            set
            {
                if (listViewModel == value)
                {
                    return;
                }
                listViewModel = value;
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

        public void Ok()
        {
            // Carries the edited schedule back with OK; TryClose(true) closes the window with a
            // true dialog result.
            response = new DialogResult<MobileSchedule>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);

            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still returns the current SelectedConfigValue, so callers need the result
            // code, not just the value, to tell the two apart.
            response = new DialogResult<MobileSchedule>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);

            TryClose();
        }

        public void DisposeView()
        {
            // Closes without touching response, so Show returns whatever was stored before.
            SelectedConfigValue = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Throws NullReferenceException if no view has registered itself as TranslateView yet.
            TranslateView.TranslateNow();
        }

        public DialogResult<MobileSchedule> Show(MobileSchedule value, string title, Theme theme)
        {
            SelectedConfigValue = value;
            TelerikTheme = theme;
            // Runs after TelerikTheme, so this empty-name color is what ThemeColor holds when the
            // window opens, whatever theme was passed.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;

            // Caliburn.Micro applies each member of this dynamic object to the matching property
            // of the created window.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300; //Set minimum width to accomodate for long titles
            // ShowDialog blocks until the window closes, so the next line reads response only
            // after Ok, Cancel or any other close has run.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
