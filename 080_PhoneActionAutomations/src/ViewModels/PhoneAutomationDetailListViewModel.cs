/*
 * A screen for editing one PhoneAutomation, held in SelectedConfigValue. It exposes a busy flag, a
 * label color derived from the current Telerik theme, and lists of every StartType and
 * CallDirection value to bind selectors to. The two change handlers copy the chosen enum's name
 * into the matching display-name string on the edited item, so they need SelectedConfigValue to be
 * set when they run. DisposeView clears the edited item and then closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using PhoneActionAutomations.Presentations;
using PhoneActionsHandler.Contracts.Enums;
using WpfControls;
using WpfControls.Layout;

namespace PhoneActionAutomations.ViewModels
{
    public class PhoneAutomationDetailListViewModel : Screen
    {
        #region Variables

        private bool showBusyIndicator;
        private PhoneAutomation selectedConfigValue;
        private string themeColor;
        private PhoneAutomationListViewModel listViewModel;

        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private bool showButtons = false;

        #endregion

        #region Constructors

        public PhoneAutomationDetailListViewModel()
        {
            
        }

        #endregion

        #region Properties

        public ITranslateView TranslateView { get; set; }
        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;

                telerikTheme = value;
                // ThemeColor is recomputed from the theme's string form on each change, so its own
                // notification fires before the TelerikTheme notification.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public PhoneAutomation SelectedConfigValue
        {
            get => selectedConfigValue;
            set
            {
                if (selectedConfigValue == value) return;
                
                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }
        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value) return;

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public PhoneAutomationListViewModel ListViewModel
        {
            get { return listViewModel; }
            set
            {
                if (listViewModel == value) return;
                this.listViewModel = value;
            }
        }
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                this.showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public List<StartType> StartTypes
        {
            // Builds a new list on every read, holding all enum values in the order the enum
            // declares them.
            get => Enum.GetValues(typeof(StartType)).Cast<StartType>().ToList();
        }
        public List<CallDirection> CallDirections
        {
            // Same as StartTypes: a new list of every CallDirection value is built on each read.
            get => Enum.GetValues(typeof(CallDirection)).Cast<CallDirection>().ToList();
        }
        #endregion

        #region Methods
        public void DisposeView()
        {
            // The edited item is cleared before TryClose(null), which closes the screen without a
            // dialog result.
            this.SelectedConfigValue = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            this.TranslateView?.TranslateNow();
        }
        #endregion

        public void StartTypeChanged()
        {
            // Keeps StartTypeName in step with the enum: if StartType holds a member named X,
            // StartTypeName becomes "X".
            this.SelectedConfigValue.StartTypeName = this.SelectedConfigValue.StartType.ToString();
        }
        public void CallDirectionChanged()
        {
            // Works the same way as StartTypeChanged, using the CallDirection member's name.
            this.SelectedConfigValue.CallDirectionName = this.SelectedConfigValue.CallDirection.ToString();
        }
    }
}
