/*
 * Edits one set variable in a modal Caliburn.Micro dialog and forwards every field edit to the
 * owning list view model. ShowAsync stores the model and window settings, then blocks in
 * ShowDialog until Ok or Cancel sets the response and closes the window. While the dialog is open,
 * the view calls ChangedDetails, which turns the sending control into a property name and a string
 * value and passes them to ListViewModel.HandleDetailChanged. LoadSeletedSetVariable instead finds
 * the model by SelectedSetVariableId in the list view model's collection.
 */
using AutoMapper;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;
using WpfControls.Layout.Base.Implementations;
using System.Dynamic;
using Authentication;

namespace SetVariables.ViewModels.Dialogs
{
    public class SetVariableDetailsViewModel : Screen
    {
        #region "VARIABLES"
        private readonly IWindowManager windowManager;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Holds the outcome returned by ShowAsync; it is written only by Ok and Cancel, so any
        /// other way of closing leaves it as it was before, null on first use.
        /// </summary>
        DialogResult<SetVariables.Presentations.SetVariableModel> response;
        private bool showBusyIndicator;
        private string themeColor;
        private Theme telerikTheme = null;
        private bool showButtons = false;
        private SetVariableListViewModel listViewModel;
        private int selectedSetVariableId;
        private SetVariables.Presentations.SetVariableModel selectedSetVariable;
        #endregion

        #region "CONSTRUCTOR"
        public SetVariableDetailsViewModel(IWindowManager windowManager, ITokenManager tokenManager)
        {
            this.windowManager = windowManager;
            this.tokenManager = tokenManager;
        }
        #endregion

        #region "PROPERTIES"
        public ITranslateView TranslateView { get; set; }

        #region Generic
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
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

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;

                telerikTheme = value;
                // The label colour is derived from the theme's name on each theme change, so the
                // labels follow the active theme.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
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
                if (value == showButtons) return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        #endregion

        public SetVariableListViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }
            set
            {
                if (listViewModel == value) return;

                listViewModel = value;
            }
        }

        /// <summary>
        /// Key used by LoadSeletedSetVariable to find the model in ListViewModel.SetVariables; it
        /// raises no change notification.
        /// </summary>
        public int SelectedSetVariableId
        {
            get { return selectedSetVariableId; }
            set { selectedSetVariableId = value; }
        }

        public SetVariables.Presentations.SetVariableModel SelectedSetVariable
        {
            get
            {
                return selectedSetVariable;
            }
            set
            {
                if (selectedSetVariable == value) return;

                selectedSetVariable = value;
                NotifyOfPropertyChange(() => SelectedSetVariable);
            }
        }
        #endregion

        #region "EVENTS"
        public async Task<DialogResult<SetVariables.Presentations.SetVariableModel>> ShowAsync(SetVariables.Presentations.SetVariableModel value,
                                                                                                string title,
                                                                                                Theme theme)
        {
            SelectedSetVariable = value;

            // The empty theme name gives the default label colour here, whatever the theme
            // argument is.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 400;
            settings.MaxHeight = 550;
            // ShowDialog is modal, so the next line runs only after Ok, Cancel or the window's own
            // close button has ended the dialog.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public void Ok()
        {
            response = new DialogResult<SetVariables.Presentations.SetVariableModel>(System.Windows.Forms.DialogResult.OK, SelectedSetVariable);
            // Passing true sets the window's dialog result; Cancel closes without one.
            TryClose(true);
        }

        public void Cancel()
        {
            // The current model is returned even on cancel, so edits already forwarded through
            // ChangedDetails are not rolled back here.
            response = new DialogResult<SetVariables.Presentations.SetVariableModel>(System.Windows.Forms.DialogResult.Cancel, SelectedSetVariable);
            TryClose();
        }

        public void TranslateNow()
        {
            TranslateView.TranslateNow();
        }


        public Task LoadSeletedSetVariable()
        {
            // Clearing first makes the setter raise two notifications even when the lookup finds
            // the same instance, so the view rebinds; the equality check would otherwise swallow
            // it.
            SelectedSetVariable = null;

            // Yields null when there is no list view model or no item has the id, for example id 0
            // against a list whose ids start at 1.
            SelectedSetVariable = ListViewModel?.SetVariables.Where(x => x.Id == SelectedSetVariableId).FirstOrDefault();

            // Returns an already completed task; the lookup runs synchronously.
            return Task.FromResult(SelectedSetVariable);
        }

        public void ChangedDetails(FrameworkElement element)
        {
            // Edits are ignored while nothing is selected or while the busy indicator is shown, so
            // changes made during loading are not forwarded.
            if (SelectedSetVariable == null || ShowBusyIndicator) return;

            string propertyName = null;
            string newValue = null;

            TextBox tb = element as TextBox;
            if (tb != null)
            {
                // The control's Name is sent as the property name, so each editable control must
                // be named after the field it edits.
                propertyName = tb.Name;
                newValue = tb.Text;
            }
            else
            {
                CheckBox cb = element as CheckBox;
                if (cb != null)
                {
                    propertyName = cb.Name;
                    // An unchecked or indeterminate box both send "False", since a null IsChecked
                    // falls back to false.
                    newValue = cb.IsChecked.HasValue ? cb.IsChecked.Value.ToString() : false.ToString();
                }
                else
                {
                    RadComboBox rcb = element as RadComboBox;
                    if (rcb != null)
                    {
                        propertyName = rcb.Name;
                        // A combo box with no selection sends a null value.
                        newValue = rcb.SelectedValue?.ToString();
                    }
                    else
                    {
                        RadDateTimePicker rdtp = element as RadDateTimePicker;
                        if (rdtp != null)
                        {
                            propertyName = rdtp.Name;
                            newValue = rdtp.SelectedValue.ToString();
                        }
                    }
                }
            }

            // Controls of any other type reach this point with both propertyName and newValue
            // still null, and they are forwarded as they are.
            if (ListViewModel != null)
            {
                ListViewModel.HandleDetailChanged(SelectedSetVariable.Id, propertyName, newValue);
            }
        }

        #endregion
    }
}
