/*
 * Modal date-picker dialog: a caller runs Show with a title, label text and initial date, the
 * window manager blocks until the window closes, and the result stored by Ok or Cancel is returned
 * to the caller.
 */
using System;
using Telerik.Windows.Controls;
using System.Windows;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using WPFDialogs;
namespace CustomerContracts.ViewModels.Dialogs;

public class SetDateViewModel : Screen
{   
    private readonly IWindowManager windowManager;
    /// <summary>
    /// Set only by Ok or Cancel; if the window is closed some other way, Show returns whatever was
    /// stored before, which is null on first use.
    /// </summary>
    private DialogResult<DateTime?> response;
    private string labelDateField;
    private DateTime? selectedDate;
    
    public SetDateViewModel(IWindowManager windowManager)
    {
        this.windowManager = windowManager;
    }

    public string LabelDateField
    {
        get { return labelDateField; }
        set
        {
            if (labelDateField == value)
                return;

            labelDateField = value;
            NotifyOfPropertyChange(() => LabelDateField);
        }
    }
    public DateTime? SelectedDate
    {
        get { return selectedDate; }
        set
        {
            if (selectedDate == value)
                return;

            selectedDate = value;
            NotifyOfPropertyChange(() => SelectedDate);
        }
    }

    public void Ok()
    {
        response = new DialogResult<DateTime?>(System.Windows.Forms.DialogResult.OK, SelectedDate);
        TryClose(true);
    }

    public void Cancel()
    {
        // Cancel discards the picked date and returns null as the value.
        response = new DialogResult<DateTime?>(System.Windows.Forms.DialogResult.Cancel, default(DateTime?));
        TryClose(false);
    }


    public DialogResult<DateTime?> Show(string title, string text, DateTime? currentTime)
    {
        SelectedDate = currentTime;
        LabelDateField = text;
        dynamic dialogSettings = new System.Dynamic.ExpandoObject();
        dialogSettings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
        dialogSettings.ShowInTaskbar = true;
        dialogSettings.Title = title;
        dialogSettings.WindowState = System.Windows.WindowState.Normal;
        dialogSettings.ResizeMode = System.Windows.ResizeMode.NoResize;
        dialogSettings.MinWidth = 300;
        dialogSettings.MinHeight = 400;
        // ShowDialog blocks until the window closes, so response is read only after the dialog has
        // ended.
        windowManager.ShowDialog(this, null, dialogSettings);
        return response;
    }
}
