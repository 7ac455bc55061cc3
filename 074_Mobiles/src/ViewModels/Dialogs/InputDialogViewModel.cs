/*
 * Runs a modal input dialog that asks for either free text or an integer. Show and
 * ShowIntegerInput each pick which input is visible, build the settings from defaults plus the
 * caller's overrides, and then call ShowDialog. ShowDialog fills Text and Value, resets _response
 * and opens the window through the window manager. Ok and Cancel record _response. Once the dialog
 * returns, the caller reads Value and wraps it with _response in a DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Mobiles.Dialogs.DialogResults;
using Mobiles.Dialogs.ParameterClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Input;

namespace Mobiles.ViewModels.Dialogs;

public class InputDialogViewModel:Screen
{
    private readonly IWindowManager _windowManager;
    /// <summary>
    /// Stays Cancel unless Ok runs, so closing the window any other way also reports Cancel.
    /// </summary>
    private System.Windows.Forms.DialogResult      _response;
    private InputDialogSettings _settings;
    private Visibility          _textInputVisibility;
    /// <summary>
    /// The icon file name is appended to this pack URI in ShowDialog.
    /// </summary>
    private string              _imagePath = "pack://application:,,,/Mobiles;component/Dialogs/Images/";
    private string              _text      = "";
    private string              _value     = "";
    public InputDialogViewModel(IWindowManager windowManager)
    {
        _windowManager = windowManager;
        Title = "";
    
    }
    /// <summary>
    /// Exposes the application-wide Telerik theme so the dialog matches the rest of the
    /// application.
    /// </summary>
    public Theme TelerikTheme
    {
        get { return StyleManager.ApplicationTheme; }
    }
    public string Title { get; set; }

    public string Text
    {
        get => _text;

        set
        {
            if (_text == value)
            {
                return;
            }

            _text = value;
            NotifyOfPropertyChange(() => Text);
        }
    }

    public string Value
    {
        get => _value;

        set
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            NotifyOfPropertyChange(() => Value);
        }
    }
    public InputDialogSettings Settings
    {
        get => _settings;

        set
        {
            if (ReferenceEquals(_settings, value))
            {
                return;
            }

            _settings = value;
            NotifyOfPropertyChange(() => Settings);
        }
    }
    /// <summary>
    /// This is the only backing field for both inputs. Its setter also raises a notification for
    /// NumericInputVisibility, because that property is derived from this one and would otherwise
    /// not refresh in the view.
    /// </summary>
    public Visibility TextInputVisibility
    {
        get => _textInputVisibility;

        set
        {
            if (_textInputVisibility == value)
            {
                return;
            }

            _textInputVisibility = value;
            NotifyOfPropertyChange(() => TextInputVisibility);
            NotifyOfPropertyChange(() => NumericInputVisibility);
        }
    }
    /// <summary>
    /// Always the inverse of TextInputVisibility. For example, setting this to Visible stores
    /// Hidden for the text input, and setting it to Collapsed stores Visible for the text input.
    /// </summary>
    public Visibility NumericInputVisibility
    {
        get => TextInputVisibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        set => TextInputVisibility = (value == Visibility.Visible) ? Visibility.Hidden : Visibility.Visible;
    }
    /// <summary>
    /// Callers receive _response, not the bool passed to TryClose.
    /// </summary>
    public void Ok()
    {
        _response = System.Windows.Forms.DialogResult.OK;
        TryClose(true);
    }

    public void Cancel()
    {
        _response = System.Windows.Forms.DialogResult.Cancel;
        TryClose(false);
    }

    /// <summary>
    /// A null value becomes an empty string, so Value is cleared. After the dialog closes, Value is
    /// parsed: for example "42" gives 42, while "" or "abc" leaves IntegerInputResult.Value unset.
    /// </summary>
    public DialogResult<IntegerInputResult> ShowIntegerInput(string title = null, string text = null, int? value = 0,InputDialogSettings settings =null)
    {
        NumericInputVisibility = Visibility.Visible;
        Settings             =  GetIntegerSettings(settings);
        // Settings has already been resolved above, so the raw settings argument passed here has
        // no further effect.
        ShowDialog(title: title, text: text, value: value.HasValue ? value.Value.ToString() : "", settings: settings);

        var integerInputResult = new IntegerInputResult();
        if (Int32.TryParse(Value, out var result))
        {
            integerInputResult.Value = result;
        }
        return new DialogResult<IntegerInputResult>(_response, integerInputResult);
    }
    /// <summary>
    /// When text or value is null, the Text or Value left by an earlier call on this instance is
    /// shown again.
    /// </summary>
    public DialogResult<TextInputResult> Show(string title = null, string text = null, string value = null, InputDialogSettings settings = null)
    {
        TextInputVisibility = Visibility.Visible;
        Settings            =  GetTextSettings(settings);
        ShowDialog(title: title, text: text, value: value, settings: settings);

        var rv = new TextInputResult
        {
            Value = Value
        };
        return new DialogResult<TextInputResult>(_response, rv);
    }
    /// <summary>
    /// Only non-null text and value overwrite the current properties. A null title falls back to
    /// Title, which is "" unless set.
    /// </summary>
    private bool? ShowDialog(string title = null, string text = null, string value = null,InputDialogSettings settings = null)
    {
        
        if (text != null)
        {
            Text = text;
        }

        if (value != null)
        {
            Value = value;
        }
        // Reset before every showing so that a result left over from an earlier Ok cannot leak
        // into this call.
        _response = System.Windows.Forms.DialogResult.Cancel;
        // The window manager applies these properties by name to the window it creates.
        dynamic windowSettings = new System.Dynamic.ExpandoObject();
        windowSettings.MinWidth              = 200;
        windowSettings.WindowStyle           = WindowStyle.ThreeDBorderWindow;
        windowSettings.ShowInTaskbar         = true;
        windowSettings.Title                 = title ?? Title;
        windowSettings.WindowState           = WindowState.Normal;
        windowSettings.ResizeMode            = ResizeMode.NoResize;
        windowSettings.Icon = new System.Windows.Media.Imaging.BitmapImage(
            new Uri(_imagePath + "Phone_16x.png"));
        // Blocks until the window closes. The public callers then read Value and _response.
        return _windowManager.ShowDialog(this, null, windowSettings);
    }
    /// <summary>
    /// Starts from SetBasicSettings defaults and copies only the non-blank caller fields: Mask,
    /// ErrorMessage, ValidationRegex and DisplayValidationErrors. Blank or whitespace fields keep
    /// their defaults.
    /// </summary>
    private InputDialogSettings GetTextSettings(InputDialogSettings settings)
    {
        InputDialogSettings initialSettings = new InputDialogSettings();
        initialSettings.SetBasicSettings();
        // overwrite settings -  if specific settings are available
        if (settings == null)
        {
            return initialSettings;
        }
        
        if (string.IsNullOrWhiteSpace(settings.Mask) == false)
        {
            initialSettings.Mask = settings.Mask;
        }

        if (string.IsNullOrWhiteSpace(settings.ErrorMessage) == false)
        {
            initialSettings.ErrorMessage = settings.ErrorMessage;
        }

        if (string.IsNullOrWhiteSpace(settings.ValidationRegex) == false)
        {
            initialSettings.ValidationRegex = settings.ValidationRegex;
        }

        if (string.IsNullOrWhiteSpace(settings.DisplayValidationErrors) == false)
        {
            initialSettings.DisplayValidationErrors = settings.DisplayValidationErrors;
        }
        return initialSettings;
    }

    private InputDialogSettings GetIntegerSettings(InputDialogSettings settings)
    {
        InputDialogSettings initialSettings = new InputDialogSettings();
        initialSettings.SetBasicSettings();
        // This fixed mask is the integer default, and a non-blank caller mask replaces it.
        initialSettings.Mask = "#16.0";
        if (settings == null)
        {
            return initialSettings;
        }

        // Limits are copied, still as strings, only when they parse as Int32. For example "10" is
        // kept, while "abc" or "1e3" leaves the default in place.
        if (string.IsNullOrWhiteSpace(settings.MinimumValue) == false && Int32.TryParse(settings.MinimumValue, out var result))
        {
            initialSettings.MinimumValue = settings.MinimumValue;
        }
        
        if (string.IsNullOrWhiteSpace(settings.MaximumValue) == false && Int32.TryParse(settings.MaximumValue, out var result2))
        {
            initialSettings.MaximumValue = settings.MaximumValue;
        }
        
        // For integer input, ErrorMessage, ValidationRegex and DisplayValidationErrors are not
        // taken from the caller.
        if (string.IsNullOrWhiteSpace(settings.Mask) == false)
        {
            initialSettings.Mask = settings.Mask;
        }

        return initialSettings;
    }
}
