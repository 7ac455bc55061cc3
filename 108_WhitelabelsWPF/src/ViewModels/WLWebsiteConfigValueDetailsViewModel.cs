/*
 * Edits a single website config value in a modal dialog. Show loads the value and the config list,
 * chooses between a colour picker and a raw value view, and opens the window through the injected
 * window manager. It then returns the result that Ok or Cancel stored. Values starting with "0x"
 * are treated as colours: they are shown with a "#" prefix and written back with "0x" when Ok runs
 * with the picker visible. ShowRawValue and ShowColorPicker are kept as opposites by their
 * setters.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Dynamic;
using WhitelabelsWPF.Presentations;
using WhitelabelService.Contracts.DTOs;
using WPFDialogs.DialogResults;
using System.Windows;
using WpfControls;
using WpfControls.Layout;
using DialogResult = WPFDialogs.DialogResults.DialogResult<WhitelabelsWPF.Presentations.WLWebsiteConfigValue>;
using Telerik.Windows.Controls;

namespace WhitelabelsWPF.ViewModels
{
    public class WLWebsiteConfigValueDetailsViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Set by Ok or Cancel and read by Show once the dialog closes. DisposeView does not touch
        /// it, so on a fresh instance it stays null unless Ok or Cancel ran.
        /// </summary>
        private DialogResult response;
        private bool showBusyIndicator;
        private WLWebsiteConfigValue selectedConfigValue;
        private Theme telerikTheme = null;
        private string themeColor;
        private WLWebsiteConfigValueListViewModel listViewModel;
        private string selectedColor;
        private bool showButtons = false;
        private bool showRawValue = false;
        /// <summary>
        /// Starts true while showRawValue starts false, so the two linked flags begin as opposites.
        /// </summary>
        private bool showColorPicker = true;

        public WLWebsiteConfigValueDetailsViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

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

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // Each theme change recomputes ThemeColor from the theme's string form before the
                // change is announced.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private List<WLWebsiteConfigSimpleDTO> wlConfigs = new List<WLWebsiteConfigSimpleDTO>();
        public List<WLWebsiteConfigSimpleDTO> WLConfigs
        {
            get => wlConfigs;

            set
            {
                if (wlConfigs == value) return;
                wlConfigs = value;
                NotifyOfPropertyChange(() => WLConfigs);
            }
        }

        public WLWebsiteConfigValue SelectedConfigValue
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
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public WLWebsiteConfigValueListViewModel ListViewModel
        {
            get => listViewModel;

            set
            {
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }

        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public bool ShowRawValue
        {
            get => showRawValue;
            set
            {
                if (value == showRawValue) return;
                showRawValue = value;
                // Setting the partner flag calls back into this setter, which stops at the
                // equality check because the field is already updated. For example, ShowRawValue =
                // true sets ShowColorPicker to false, whose setter sets ShowRawValue to true again
                // and returns at once.
                ShowColorPicker = !this.showRawValue;
                NotifyOfPropertyChange(() => ShowRawValue);
            }
        }
        public bool ShowColorPicker
        {
            get => showColorPicker;
            set
            {
                if (value == showColorPicker) return;
                showColorPicker = value;
                // Mirror of ShowRawValue, so setting either flag always leaves the other as its
                // negation.
                ShowRawValue = !this.showColorPicker;
                NotifyOfPropertyChange(() => ShowColorPicker);
            }
        }
 
        public string SelectedColor
        {
            get => selectedColor;

            set
            {
                if (value == selectedColor) return;
                selectedColor = value;
                NotifyOfPropertyChange(() => SelectedColor);
            }
        }


        public void Ok()
        {
            // The value is rewritten from SelectedColor only in picker mode. In raw mode
            // SelectedConfigValue is returned as it stands.
            if(ShowColorPicker)
            {

                // A colour without the opaque alpha prefix gets one, so "#12AB34" becomes
                // "#FF12AB34". A value that already has eight hex digits is kept as it is.
                if (SelectedColor.Replace("#", "").Length == 6)
                {
                    SelectedColor = "#FF" + SelectedColor.Replace("#", "");
                }

                // Turns "#FF12AB34" back into "0xFF12AB34", the form that Show recognises as a
                // colour next time.
                SelectedConfigValue.Value = SelectedColor.Replace("#", "0x");
            }


            response = new DialogResult(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);
            // Closing ends the modal ShowDialog call in Show, which then returns the response set
            // on the line above.
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
            TryClose(null);
        }

        public void DisposeView()
        {
            // Clears the selection and closes without assigning response, so Show returns whatever
            // response already held.
            SelectedConfigValue=null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Delegates to TranslateView, which has to be assigned before this is called.
            TranslateView.TranslateNow();
        }

        public DialogResult Show(WLWebsiteConfigValue value, List<WLWebsiteConfigSimpleDTO> configs, string title, Theme theme)
        {
            SelectedConfigValue = value;
            WLConfigs = configs;
            // The empty string asks GetLabelColor for its default colour, ignoring the theme
            // argument.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            // Raw mode is the default here, since this setter also sets ShowRawValue to true. Only
            // a non-empty value starting with "0x" switches back to the picker.
            ShowColorPicker = false;
            if (!string.IsNullOrEmpty(value.Value))
            {
                

                if (value.Value.StartsWith("0x"))
                {
                    ShowColorPicker = true;
                    // The "0x" prefix is swapped for "#", so "0xFF12AB34" shows as "#FF12AB34".
                    SelectedColor = "#" + value.Value.Substring(2);
                }
            }
         
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState =  WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // ShowDialog blocks until the window closes, so by the return Ok or Cancel has had its
            // chance to set response.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
