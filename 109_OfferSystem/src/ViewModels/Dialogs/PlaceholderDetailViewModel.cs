/*
 * Shows a Placeholder in a modal dialog and reports whether the user confirmed or cancelled. Show
 * resets the dialog state, sets the theme and layout values, builds the window settings and
 * keyboard commands, and then blocks in the window manager's ShowDialog. Ok and Cancel store a
 * result wrapping the current SelectedPlaceholder and close the window, and Show returns that
 * stored result.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Caliburn.Micro;
using OfferSystem.Presentations;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;

#endregion

namespace OfferSystem.ViewModels.Dialogs;

public class PlaceholderDetailViewModel : Caliburn.Micro.Screen
{
    #region Fields

    private readonly IEventAggregator eventHandler;

    private readonly IWindowManager windowManager;

    /// <summary>
    /// Only Ok and Cancel assign this, and Show clears it before each display, so a result from an
    /// earlier call is never returned again.
    /// </summary>
    private DialogResult<Placeholder> response;

    private bool showBusyIndicator;

    #endregion

    #region Constructors and Destructors

    public PlaceholderDetailViewModel(IEventAggregator eventAggregator,
                                      IWindowManager windowManager)
    {
        eventHandler = eventAggregator;
        // Subscribing hands this instance to the aggregator so it can receive published messages.
        eventHandler.Subscribe(this);

        this.windowManager = windowManager;
    }

    #endregion

    #region Api Properties

    public ITranslateView TranslateView { get; set; }

    public bool ShowBusyIndicator
    {
        get => showBusyIndicator;

        set
        {
            if (showBusyIndicator == value)
            {
                return;
            }

            showBusyIndicator = value;
            NotifyOfPropertyChange(() => ShowBusyIndicator);
        }
    }

    #endregion

    private Telerik.Windows.Controls.Theme telerikTheme = null;
    private string themeColor = WpfHelperMethods.GetLabelColor("");

    public virtual Telerik.Windows.Controls.Theme TelerikTheme
    {
        get => telerikTheme;

        set
        {
            if (telerikTheme == value)
            {
                return;
            }

            telerikTheme = value;
            // A null theme leaves ThemeColor unchanged rather than recomputing it.
            if (value != null)
            {
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            }

            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public string ThemeColor
    {
        get => themeColor;

        set
        {
            if (themeColor == value)
            {
                return;
            }

            themeColor = value;
            NotifyOfPropertyChange(() => ThemeColor);
        }
    }

    private Placeholder selectedPlaceholder;

    public Placeholder SelectedPlaceholder
    {
        get => selectedPlaceholder;

        set
        {
            if (selectedPlaceholder == value)
            {
                return;
            }

            selectedPlaceholder = value;
            NotifyOfPropertyChange(() => SelectedPlaceholder);

        }
    }

    private PlaceholderListViewModel listViewModel;

    public PlaceholderListViewModel ListViewModel
    {
        get => listViewModel;

        // This setter raises no change notification, so a view bound to ListViewModel will not see
        // later replacements.
        set
        {
            if (listViewModel == value)
            {
                return;
            }

            listViewModel = value;
        }
    }

    private int gridColumnOneWidth = 130;

    /// <summary>
    /// Starts at 130, and Show raises it to 186 for the dialog layout.
    /// </summary>
    public int GridColumnOneWidth
    {
        get => gridColumnOneWidth;

        set
        {
            if (value == gridColumnOneWidth)
            {
                return;
            }

            gridColumnOneWidth = value;
            NotifyOfPropertyChange(() => GridColumnOneWidth);
        }
    }

    private bool showButtons = false;

    public bool ShowButtons
    {
        get => showButtons;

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
        response = new DialogResult<Placeholder>(DialogResult.OK, SelectedPlaceholder);
        // Passing true gives the closing window a positive dialog result, while Cancel closes
        // without one.
        TryClose(true);
    }

    public void Cancel()
    {
        response = new DialogResult<Placeholder>(DialogResult.Cancel, SelectedPlaceholder);
        TryClose();
    }

    /// <summary>
    /// Clearing the field directly raises no notification and leaves response untouched, so a Show
    /// still waiting returns null unless Ok or Cancel ran earlier.
    /// </summary>
    public void DisposeView()
    {
        selectedPlaceholder = null;

        TryClose();
    }

    /// <summary>
    /// Does nothing when no TranslateView has been assigned.
    /// </summary>
    public void TranslateNow()
    {
        if (TranslateView == null)
        {
            return;
        }

        TranslateView.TranslateNow();
    }

    private SimpleDelegateCommand cancelCommand;
    /// <summary>
    /// These command properties raise no notification, so Show creates both commands before the
    /// window opens and binds to them.
    /// </summary>
    public SimpleDelegateCommand CancelCommand => cancelCommand;

    private SimpleDelegateCommand okCommand;
    public SimpleDelegateCommand OkCommand => okCommand;

    public DialogResult<Placeholder> Show(Placeholder value, Telerik.Windows.Controls.Theme telerikTheme, string title)
    {
        response = null;
        // Assigning the field bypasses the setter, so no change notification is raised for the new
        // placeholder.
        selectedPlaceholder = value;
        ShowButtons = true;
        GridColumnOneWidth = 186;
        TelerikTheme = telerikTheme;
        // This runs after TelerikTheme is set, so it replaces any colour the theme setter derived.
        ThemeColor = WpfHelperMethods.GetLabelColor("");

        // Caliburn's window manager copies each member of this object onto the created window by
        // property name. The result is a fixed-size, taskbar-visible window whose width stays
        // between 300 and 600 and whose height is capped at 750.
        dynamic settings = new System.Dynamic.ExpandoObject();
        settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = System.Windows.WindowState.Normal;
        settings.ResizeMode = System.Windows.ResizeMode.NoResize;
        settings.MinWidth = 300;
        settings.MaxWidth = 600;
        settings.MaxHeight = 750;

        // Escape triggers Cancel, and Ctrl+S triggers Ok. New commands are created on every call
        // to Show.
        cancelCommand = new SimpleDelegateCommand(x => Cancel())
        {
            GestureKey = Key.Escape
        };


        okCommand = new SimpleDelegateCommand(x => Ok())
        {
            GestureKey = Key.S,
            GestureModifier = ModifierKeys.Control
        };

        windowManager.ShowDialog(this, null, settings);
        // ShowDialog blocks until the window closes, so response holds whatever Ok or Cancel
        // stored. If the window is closed any other way, this returns null.
        return response;
    }
}
