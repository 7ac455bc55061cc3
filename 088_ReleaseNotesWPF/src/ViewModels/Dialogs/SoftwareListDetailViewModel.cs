/*
 * Backs a modal dialog that displays one Software and reports whether the user confirmed it. A
 * caller runs Show, which clears the previous result, fills the bound properties and opens the
 * window through the window manager. Show reads the result right after that call, so it relies on
 * ShowDialog returning only once the window has closed; Ok or Cancel store the result before
 * closing. The instance listens on the event aggregator from construction and tracks theme changes
 * through Handle until DisposeView unsubscribes it.
 */
using System;
using System.Dynamic;
using System.Windows;
using Caliburn.Micro;
using Events;
using ReleaseNotesWPF.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace ReleaseNotesWPF.ViewModels.Dialogs;

public class SoftwareListDetailViewModel : Screen,
    IHandle<ThemeChangedEvent>
{
    private readonly IEventAggregator eventAggregator;
    private readonly IWindowManager windowManager;
    /// <summary>
    /// Set only by Ok or Cancel and handed back by Show; Show nulls it first, so a result from an
    /// earlier opening is never returned.
    /// </summary>
    private DialogResult<Software> response;
    private bool showBusyIndicator;
    private string themeColor;
    private Software selectedSoftware;
    private Theme telerikTheme = null;
    private SoftwareListViewModel listViewModel;
    private int selectedSoftwareId;
    private bool showButtons = false;

    public SoftwareListDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
    {
        this.eventAggregator = eventAggregator;
        this.windowManager = windowManager;
        // Needed for Handle to receive ThemeChangedEvent; DisposeView holds the matching
        // Unsubscribe.
        this.eventAggregator.Subscribe(this);
        ShowButtons = false;
    }

    /// <summary>
    /// Assigned from outside; while it is null, TranslateNow does nothing.
    /// </summary>
    public ITranslateView TranslateView { get; set; }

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

    public virtual Telerik.Windows.Controls.Theme TelerikTheme
    {
        get { return telerikTheme; }
        set
        {
            if (telerikTheme == value)
                return;

            telerikTheme = value;
            // Each accepted theme also recomputes ThemeColor from the theme's name.
            ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            NotifyOfPropertyChange(() => TelerikTheme);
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

    public Software SelectedSoftware
    {
        get => selectedSoftware;
        set
        {
            if (selectedSoftware == value)
                return;

            selectedSoftware = value;
            NotifyOfPropertyChange(() => SelectedSoftware);
        }
    }

    public void Handle(ThemeChangedEvent message)
    {
        // The message is only a trigger and the theme is read from StyleManager.ApplicationTheme.
        // A blank name, a null application theme or the same theme leaves TelerikTheme untouched.
        if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
        {
            Theme newTheme = StyleManager.ApplicationTheme;
            if (newTheme != null && newTheme != TelerikTheme)
            {
                TelerikTheme = newTheme;
            }
        }
    }

    /// <summary>
    /// Unlike the other properties, this one and SelectedSoftwareId raise no change notification,
    /// so bound views do not refresh when they change.
    /// </summary>
    public SoftwareListViewModel ListViewModel
    {
        get => listViewModel;
        set
        {
            if (listViewModel == value)
                return;

            listViewModel = value;
        }
    }

    public int SelectedSoftwareId
    {
        get => selectedSoftwareId;
        set => selectedSoftwareId = value;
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

    public void Ok()
    {
        response = new DialogResult<Software>(System.Windows.Forms.DialogResult.OK, SelectedSoftware);
        TryClose(true);
    }

    public void Cancel()
    {
        response = new DialogResult<Software>(System.Windows.Forms.DialogResult.Cancel, SelectedSoftware);
        // Closing by any other route leaves response unset, so Show returns null.
        TryClose();
    }

    public void DisposeView()
    {
        SelectedSoftware = null;
        eventAggregator.Unsubscribe(this);
        TryClose();
    }

    public void TranslateNow()
    {
        TranslateView?.TranslateNow();
    }

    public DialogResult<Software> Show(Software value, Theme telerikTheme, string title)
    {
        response = null;
        ShowButtons = true;
        SelectedSoftware = value;
        TelerikTheme = telerikTheme;
        // This overrides the color just derived from the theme, so the dialog opens with the label
        // color for an empty name until a theme change arrives.
        ThemeColor = WpfHelperMethods.GetLabelColor("");

        // The window manager applies each property to the dialog window by name, giving a
        // fixed-size window between 300 and 600 wide and at most 750 high.
        dynamic settings = new ExpandoObject();
        settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = WindowState.Normal;
        settings.ResizeMode = ResizeMode.NoResize;
        settings.MinWidth = 300;
        settings.MaxWidth = 600;
        settings.MaxHeight = 750;
        windowManager.ShowDialog(this, null, settings);

        return response;
    }
}
