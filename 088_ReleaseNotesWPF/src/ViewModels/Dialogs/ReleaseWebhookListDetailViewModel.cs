/*
 * Edits a single ReleaseWebhook in a modal dialog. Show loads the software choices, the webhook
 * and the theme, then opens the window through the window manager. It waits for the window to
 * close and returns whatever response Ok or Cancel stored. From construction until DisposeView,
 * the event aggregator subscription lets Handle follow application theme changes. SoftwareChanged
 * keeps the webhook's SoftwareName in step with its SoftwareId by looking it up in Softwares.
 */
using Caliburn.Micro;
using Events;
using Microsoft.CSharp.RuntimeBinder;
using ReleaseNotesWPF.Presentations;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls.Layout;
using WpfControls;

namespace ReleaseNotesWPF.ViewModels.Dialogs
{
    public class ReleaseWebhookListDetailViewModel : Caliburn.Micro.Screen,
        IHandle<ThemeChangedEvent>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;

        public ReleaseWebhookListDetailViewModel(IEventAggregator eventAggregator,
            IWindowManager windowManager)
        {
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;

            // From here on Handle receives ThemeChangedEvent messages; only DisposeView removes
            // the subscription.
            this.eventAggregator.Subscribe(this);

            // The buttons stay hidden unless Show turns them on, so this view shown any other way
            // has no OK or Cancel.
            ShowButtons = false;
        }

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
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
            get => telerikTheme;
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;

                // ThemeColor is worked out again only when the theme really changes, because an
                // equal value returns early above.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => this.themeColor;
            set
            {
                if (this.themeColor == value)
                    return;

                this.themeColor = value;

                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public ObservableCollection<Software> Softwares
        {
            get => softwares;
            set
            {
                if (softwares == value)
                    return;
                softwares = value;

                NotifyOfPropertyChange(() => Softwares);
            }
        }

        public ReleaseWebhook SelectedReleaseWebhook
        {
            get => selectedReleaseWebhook;
            set
            {
                if (selectedReleaseWebhook == value)
                    return;
                selectedReleaseWebhook = value;

                NotifyOfPropertyChange(() => SelectedReleaseWebhook);
            }
        }

        public void Handle(ThemeChangedEvent message)
        {
            // The message's theme name only acts as a gate. The theme applied is read from
            // StyleManager.ApplicationTheme, and a null or unchanged theme is ignored.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                Telerik.Windows.Controls.Theme currentThemeName = StyleManager.ApplicationTheme;

                if (currentThemeName != null
                    && currentThemeName != TelerikTheme)
                {
                    TelerikTheme = currentThemeName;
                }
            }
        }

        public ReleaseWebhookListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                // Unlike the other setters, this one raises no change notification.
                if (listViewModel == value)
                    return;
                listViewModel = value;
            }
        }

        public int SelectedReleaseWebhookId
        {
            get => selectedReleaseWebhookId;
            set => selectedReleaseWebhookId = value;
        }

        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons)
                    return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public void Ok()
        {
            // The response carries the same webhook instance passed to Show, so changes such as
            // SoftwareChanged's are already on it.
            response = new DialogResult<ReleaseWebhook>(DialogResult.OK, SelectedReleaseWebhook);

            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel also returns the webhook object, so callers must check the DialogResult code
            // to tell the two outcomes apart.
            response = new DialogResult<ReleaseWebhook>(DialogResult.Cancel, SelectedReleaseWebhook);

            TryClose();
        }

        public void DisposeView()
        {
            // The selection is cleared before the subscription is removed and the screen closed.
            SelectedReleaseWebhook = null;

            eventAggregator.Unsubscribe(this);
            TryClose();
        }

        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }

        public void SoftwareChanged()
        {
            if (SelectedReleaseWebhook == null)
                return;

            // Example: if SoftwareId is 3 and Softwares holds an entry with Id 3, that entry's
            // Name is copied. With no match, FirstOrDefault yields null and the name becomes null.
            SelectedReleaseWebhook.SoftwareName =
                Softwares.Where(x => x.Id == SelectedReleaseWebhook.SoftwareId)
                    .FirstOrDefault()
                    ?.Name;
        }

        public DialogResult<ReleaseWebhook> Show(ReleaseWebhook value,
            List<Software> softwares,
            Theme telerikTheme,
            string title)
        {
            // The list is copied into a new collection; a null list makes the ObservableCollection
            // constructor throw.
            Softwares = new ObservableCollection<Software>(softwares);

            ShowButtons = true;

            SelectedReleaseWebhook = value;

            TelerikTheme = telerikTheme;

            // This runs after the TelerikTheme setter, so the final ThemeColor always comes from
            // this call whatever theme was passed. A later theme change through Handle derives it
            // again.
            ThemeColor = WpfHelperMethods.GetLabelColor(string.Empty);

            // Caliburn's window manager copies these property names onto the created window. The
            // result is a fixed-size window no wider than 600 and no taller than 750.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Resetting the response means a window closed without Ok or Cancel returns null
            // rather than an earlier result.
            response = null;
            // ShowDialog blocks until the window closes, so the response read next reflects the
            // button used.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        private WPFDialogs.DialogResults.DialogResult<ReleaseWebhook> response;
        private ObservableCollection<Software> softwares = new ObservableCollection<Software>();
        private bool showBusyIndicator;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor;
        private bool showButtons = false;
        private ReleaseWebhook selectedReleaseWebhook;
        private ReleaseWebhookListViewModel listViewModel;
        private int selectedReleaseWebhookId;
    }
}
