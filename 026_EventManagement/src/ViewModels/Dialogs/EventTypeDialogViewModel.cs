/*
 * Runs a modal editor for one event type: Show loads the value, opens the window through
 * Caliburn's window manager and waits until it closes, while the bound fields edit that value in
 * place. Ok and Cancel each replace the stored result before closing, and Show returns whatever
 * result is stored when ShowDialog returns. SelectedValue has to be set before any field edit
 * takes effect, since every field setter ignores input while it is null.
 */
using Caliburn.Micro;
using EventManagement.Presentations;
using EventManagement.Services;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls.Layout;

namespace EventManagement.ViewModels.Dialogs
{
    /// <summary>
    /// Modal form for one event type. The fields the view names (Name, Description, FunctionId,
    /// RatingSensitiveLock, VisibilityInEventPlanner) write straight through to the value passed
    /// to Show, so edits land on the caller's object.
    /// </summary>
    public class EventTypeDialogViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly IEventTypeService eventTypeService;

        /// <summary>
        /// Starts each Show as Cancel and is replaced only by Ok or Cancel.
        /// </summary>
        private DialogResult<MobileEventTypes> response;
        private MobileEventTypes selectedValue;

        public EventTypeDialogViewModel(IWindowManager windowManager, IEventTypeService eventTypeService)
        {
            this.windowManager = windowManager;
            this.eventTypeService = eventTypeService;
        }

        public ITranslateView TranslateView { get; set; }

        public Theme TelerikTheme { get; set; }

        public ObservableCollection<MobileEventTypes> AllEventTypes { get; set; }

        public MobileEventTypes SelectedValue
        {
            get { return selectedValue; }
            set
            {
                if (selectedValue == value) return;
                selectedValue = value;
                NotifyOfPropertyChange(() => SelectedValue);
                // Refresh raises change notices for every property, so the pass-through fields
                // reload from the newly selected value.
                Refresh();
            }
        }

        public string Name
        {
            get { return SelectedValue?.Name; }
            set
            {
                if (SelectedValue == null || SelectedValue.Name == value) return;
                SelectedValue.Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Description
        {
            get { return SelectedValue?.Description; }
            set
            {
                if (SelectedValue == null || SelectedValue.Description == value) return;
                SelectedValue.Description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public int FunctionId
        {
            // With no selection the fields read 0 or false instead of throwing.
            get { return SelectedValue?.FunctionId ?? 0; }
            set
            {
                if (SelectedValue == null || SelectedValue.FunctionId == value) return;
                SelectedValue.FunctionId = value;
                NotifyOfPropertyChange(() => FunctionId);
            }
        }

        public bool RatingSensitiveLock
        {
            get { return SelectedValue?.RatingSensitiveLock ?? false; }
            set
            {
                if (SelectedValue == null || SelectedValue.RatingSensitiveLock == value) return;
                SelectedValue.RatingSensitiveLock = value;
                NotifyOfPropertyChange(() => RatingSensitiveLock);
            }
        }

        public bool VisibilityInEventPlanner
        {
            get { return SelectedValue?.VisibilityInEventPlanner ?? false; }
            set
            {
                if (SelectedValue == null || SelectedValue.VisibilityInEventPlanner == value) return;
                SelectedValue.VisibilityInEventPlanner = value;
                NotifyOfPropertyChange(() => VisibilityInEventPlanner);
            }
        }

        /// <summary>
        /// Blocks until the window closes; closing it any way other than Ok gives Cancel.
        /// </summary>
        public DialogResult<MobileEventTypes> Show(MobileEventTypes value, ObservableCollection<MobileEventTypes> allEventTypes, string title, Theme theme)
        {
            SelectedValue = value;
            AllEventTypes = allEventTypes;
            TelerikTheme = theme;
            // Preset to Cancel with the incoming value, so closing the window by any means that
            // calls neither Ok nor Cancel still returns Cancel.
            response = new DialogResult<MobileEventTypes>(System.Windows.Forms.DialogResult.Cancel, value);

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 400;
            // Returns only after the window closes; the settings give a fixed-size window that
            // shows in the taskbar with a MinWidth of 400.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        public void Ok()
        {
            // SelectedValue is the object given to Show unless the view replaced it, so OK hands
            // back the caller's object with its edits.
            response = new DialogResult<MobileEventTypes>(System.Windows.Forms.DialogResult.OK, SelectedValue);
            TryClose(true);
        }

        public void Cancel()
        {
            // Field edits were already written to the object, so a Cancel result still carries
            // them; the caller decides whether to discard them.
            response = new DialogResult<MobileEventTypes>(System.Windows.Forms.DialogResult.Cancel, SelectedValue);
            TryClose(false);
        }

        public void TranslateNow()
        {
            // Does nothing when no TranslateView was assigned.
            TranslateView?.TranslateNow();
        }
    }
}
