/*
 * Provides a ribbon control for choosing a date range. A split button's dropdown hosts a panel
 * with "From" and "To" date pickers and an OK button. Clicking OK copies the picker values into
 * stored fields, rewrites the button caption and calls DateChange. The panel keeps From no later
 * than To by moving the other picker when one changes. It opens a picker's calendar when its
 * editor gets focus, and reopens it on close while the pointer is still over the picker. tr must
 * be assigned before UpdateSplitText or either value setter runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

public class DoubleDates : RadRibbonBarButtonGroup
{
    private RadSplitButtonElement FromSplitButton = null;
    /// <summary>
    /// The stored range changes only through the value properties or an OK click with DateChange
    /// set, so until then it can differ from what the pickers show.
    /// </summary>
    private DateTime FromDateTime = DateTime.MinValue;
    private DateTime ToDateTime = DateTime.MinValue;
    private DoubleDatesPanel ddp = null;

    /// <summary>
    /// Invoked with a new RadDateTimeEditorElement as sender and null arguments, not with this
    /// control.
    /// </summary>
    public Action<object, EventArgs> DateChange = null;
    /// <summary>
    /// Called on "From" and "To" with no null check, so it must be set before any caption update.
    /// </summary>
    public Func<string, string> tr = null;

    public DoubleDates () : base ()
    {
        // Both ends start at today's midnight, but the pickers are not set here and keep their own
        // initial values.
        FromDateTime = DateTime.Now.Date;
        ToDateTime = DateTime.Now.Date;
        
        ddp = new DoubleDatesPanel();
        AutoSize = true;
        Orientation = Orientation.Vertical;
        ShowBorder = false;

        FromSplitButton = new RadSplitButtonElement();
        Items.Add(FromSplitButton);

        ddp.OkButton.Click += new EventHandler(Button_Click);
        RadHostItem host = new RadHostItem(ddp);
        // The host is 25 pixels narrower than the panel at minimum, with the same height.
        host.MinSize = new Size(ddp.Size.Width - 25,ddp.Size.Height);
        (FromSplitButton.Items).Add(host);
        
    }
    private void Button_Click(object sender, EventArgs e)
    {
        // Without a listener, OK only closes the dropdown: the fields and the caption keep their
        // old values.
        if(DateChange != null)
        {
            FromDateTime = ddp.FromDateTimePicker.Value;
            ToDateTime = ddp.ToDateTimePicker.Value;

            this.UpdateSplitText();
            DateChange(new RadDateTimeEditorElement(), null);
        }
        // The dropdown closes whether or not values were stored.
        FromSplitButton.HideDropDown();
    }

    public void UpdateSplitText()
    {
        // Builds four lines (label, date, label, date) from the pickers rather than the stored
        // fields. Each date prints through DateTime's default culture-dependent conversion.
        FromSplitButton.Text = tr("From") + Environment.NewLine + 
            ddp.FromDateTimePicker.Value.Date + Environment.NewLine +
            tr("To") + Environment.NewLine + 
            ddp.ToDateTimePicker.Value.Date;
    }
    public DateTime FromDateValue
    {
        get
        {
            return FromDateTime;
        }
        // The field and the picker are both changed, so the caption shows the new date.
        set
        {
            FromDateTime = value;
            ddp.FromDateTimePicker.Value = value;
            this.UpdateSplitText();
        }
    }
    public DateTime ToDateValue
    {
        get
        {
            return ToDateTime;
        }
        // Setting the picker can fire the panel's range check. A To earlier than the From picker
        // moves that picker, but FromDateTime is left unchanged.
        set
        {
            ToDateTime=value;
            ddp.ToDateTimePicker.Value = value;
            this.UpdateSplitText();
        }
    }
}

/// <summary>
/// A fixed 82x119 panel: labels at y 3 and 45, pickers at y 22 and 66, OK button at y 92.
/// </summary>
public class DoubleDatesPanel : RadPanel
{
    public RadButton OkButton = null;
    public RadDateTimePicker FromDateTimePicker = null;
    public RadDateTimePicker ToDateTimePicker = null;
    public RadLabel FromLabel = null;
    public RadLabel ToLabel = null;
    /// <summary>
    /// The picker whose calendar was opened by focus, or null. Picker_Closed reopens only this one.
    /// </summary>
    private RadDateTimePicker currentPicker = null;
    /// <summary>
    /// True while the pointer is over a picker's inner control or after focus opened a calendar. It
    /// decides between reopening and dropping focus on close.
    /// </summary>
    private bool isFocused = false;

    public DoubleDatesPanel() : base()
    {
        (this.GetChildAt(0).GetChildAt(1) as BorderPrimitive).Visibility = ElementVisibility.Collapsed;
        this.Size = new Size(82, 119);

        OkButton = new RadButton();
        OkButton.Name = "OkButton";
        OkButton.Text = "&OK";
        OkButton.Size = new Size(80, 24);
        OkButton.Location = new Point(1, 92);
        Controls.Add(OkButton);

        FromDateTimePicker = new RadDateTimePicker();
        FromDateTimePicker.Name = "FromDateTimePicker";
        FromDateTimePicker.Size = new Size(80, 20);
        // Both pickers reject dates before 1 January 1900.
        FromDateTimePicker.MinDate = new DateTime(1900, 1, 1, 0, 0, 0);
        FromDateTimePicker.Format = DateTimePickerFormat.Short;
        FromDateTimePicker.Location = new Point(1,22);
        FromDateTimePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        FromDateTimePicker.ValueChanged += new EventHandler(ValueChange);
        // Handlers go on the picker's child controls, so focus, key and mouse events from the
        // inner editor are seen.
        foreach(Control c in FromDateTimePicker.Controls)
        {
            c.GotFocus += new EventHandler(FromDateControl_GotFocus);
            c.LostFocus += new EventHandler(Control_LostFocus);
            c.KeyPress += new KeyPressEventHandler(Control_KeyPress);
            c.MouseLeave += new EventHandler(Control_MouseLeave);
            c.MouseEnter += new EventHandler(Control_MouseEnter);
        }
        Controls.Add(FromDateTimePicker);

        ToDateTimePicker = new RadDateTimePicker();
        ToDateTimePicker.Name = "ToDateTimePicker";
        ToDateTimePicker.Size = new Size(80, 20);
        ToDateTimePicker.Location = new Point(1, 66);
        ToDateTimePicker.MinDate = new DateTime(1900, 1, 1, 0, 0, 0);
        ToDateTimePicker.Format = DateTimePickerFormat.Short;
        ToDateTimePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ToDateTimePicker.ValueChanged += new EventHandler(ValueChange);
        foreach (Control c in ToDateTimePicker.Controls)
        {
            c.GotFocus += new EventHandler(ToDateControl_GotFocus);
            c.LostFocus += new EventHandler(Control_LostFocus);
            c.KeyPress += new KeyPressEventHandler(Control_KeyPress);
            c.MouseLeave += new EventHandler(Control_MouseLeave);
            c.MouseEnter += new EventHandler(Control_MouseEnter);
        }
        Controls.Add(ToDateTimePicker);

        FromLabel = new RadLabel();
        FromLabel.Name = "FromLabel";
        FromLabel.Text = "From";
        FromLabel.Location = ToPoint(1,3);
        // Clicking a label clears the tracking, so a following popup close does not reopen a
        // calendar.
        FromLabel.Click += new EventHandler(Label_Click);
        Controls.Add(FromLabel);

        ToLabel = new RadLabel();
        ToLabel.Name = "ToLabel";
        ToLabel.Text = "To";
        ToLabel.Location = ToPoint(1, 45);
        ToLabel.Click += new EventHandler(Label_Click);
        Controls.Add(ToLabel);
    }
    private void Control_MouseEnter(object sender, EventArgs e)
    {
        isFocused = true;
    }

    private void Control_MouseLeave(object sender, EventArgs e)
    {
        isFocused = false;
    }

    private void Control_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Escape closes the tracked picker's calendar without reopening it.
        if (e.KeyChar == (char)27)
        {
            if (currentPicker != null)
            {
                CloseDropdown(currentPicker);
            }
        }
    }

    private void Label_Click(object sender, EventArgs e)
    {
        isFocused = false;
        currentPicker = null;
    }

    private void Control_LostFocus(object sender, EventArgs e)
    {
        isFocused = false;
        currentPicker = null;
    }

    /// <summary>
    /// Focusing the From editor opens its calendar at once and marks it for reopening.
    /// </summary>
    private void FromDateControl_GotFocus(object sender, EventArgs e)
    {
        isFocused = true;
        currentPicker = FromDateTimePicker;
        ShowDropdown(FromDateTimePicker);
    }

    private void ToDateControl_GotFocus(object sender, EventArgs e)
    {
        isFocused = true;
        currentPicker = ToDateTimePicker;
        ShowDropdown(ToDateTimePicker);
    }

    private Point ToPoint(int x, int y)
    {
        return new Point(x, y);
    }
    private Size ToSize(int width, int height)
    {
        return new Size(width, height);
    }

    /// <summary>
    /// Both handlers are detached while one picker is corrected, so that assignment does not
    /// re-enter this method. Example: From is 10 March and To is changed to 5 March; From is
    /// cleared, set to 5 March, and To's calendar is shown again.
    /// </summary>
    private void ValueChange(object sender,EventArgs e)
    {
        // Removing a freshly built delegate works because delegates with the same target and
        // method compare equal.
        FromDateTimePicker.ValueChanged -= new EventHandler(ValueChange);
        ToDateTimePicker.ValueChanged -= new EventHandler(ValueChange);
        if (sender.Equals(ToDateTimePicker))
        {
            if (ToDateTimePicker.Value < FromDateTimePicker.Value)
            {
                FromDateTimePicker.SetToNullValue();
                FromDateTimePicker.Value = ToDateTimePicker.Value;
                ShowDropdown(ToDateTimePicker);
            }

        }
        else
        {
            
            if (FromDateTimePicker.Value > ToDateTimePicker.Value)
            {
                ToDateTimePicker.SetToNullValue();
                ToDateTimePicker.Value = FromDateTimePicker.Value;
                ShowDropdown(FromDateTimePicker);
            }
        }
        // Reattached after the correction in every branch, including when nothing changed.
        FromDateTimePicker.ValueChanged += new EventHandler(ValueChange);
        ToDateTimePicker.ValueChanged += new EventHandler(ValueChange);

    }

    private void ShowDropdown(RadDateTimePicker picker)
    {
        // Detaching before attaching keeps at most one Closed subscription after repeated calls.
        picker.Closed -= new RadPopupClosedEventHandler(Picker_Closed);
        RadDateTimePickerBehaviorDirector b = picker.DateTimePickerElement.GetCurrentBehavior();
        (b as RadDateTimePickerCalendar).ShowDropDown();
        picker.Closed += new RadPopupClosedEventHandler(Picker_Closed);
    }

    private void CloseDropdown(RadDateTimePicker picker)
    {
        // Closed is detached before hiding, so this close does not reach Picker_Closed and reopen
        // the calendar. The next ShowDropdown subscribes again.
        picker.Closed -= new RadPopupClosedEventHandler(Picker_Closed);
        RadDateTimePickerBehaviorDirector b = picker.DateTimePickerElement.GetCurrentBehavior();
        (b as RadDateTimePickerCalendar).HideDropDown();
        isFocused = false;
        currentPicker = null;
    }

    /// <summary>
    /// If the pointer has left, focus moves to FromLabel, whose LostFocus on the editor clears the
    /// tracking. Otherwise the calendar reopens, keeping it open while the pointer stays over the
    /// picker.
    /// </summary>
    private void Picker_Closed(object sender, EventArgs e)
    {
        if (currentPicker != null)
        {
            if (!isFocused)
            {
                FromLabel.Focus();
            }
            else
            {
                ShowDropdown(currentPicker);
            }
        }
    }
}
