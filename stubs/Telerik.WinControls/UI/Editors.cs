// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): buttons, check boxes, labels,
// text boxes, spin editors, date pickers and containers, each built on the System.Windows.Forms
// control that does the same work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    #region buttons
    public partial class RadButtonBase : Button
    {
        private RadButtonElement buttonElement;
        protected virtual void CreateChildItems(RadElement parent)
        {
            buttonElement = CreateButtonElement();
            buttonElement.BindView(this);
            parent.Children.Add(buttonElement);
        }
        protected virtual RadButtonElement CreateButtonElement() => new RadButtonElement();
        public RadButtonElement ButtonElement { get { var r = RootElement; return buttonElement; } }
        public new Image Image { get => base.Image; set { base.Image = value; if (value != null && TextImageRelation == System.Windows.Forms.TextImageRelation.Overlay && !string.IsNullOrEmpty(Text)) base.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText; } }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public ContentAlignment ImageAlignment { get => ImageAlign; set => ImageAlign = value; }
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;
        public bool IsDefault { get; set; }
        public string ToolTipText { get; set; }
        public bool TextWrap { get; set; }
        public bool Focusable { get => TabStop; set => TabStop = value; }
        public bool ShowItemToolTips { get; set; } = true;
        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;
        protected virtual void OnLoad(Size desiredSize) { }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); OnLoad(Size); }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (ToolTipTextNeeded == null || !ShowItemToolTips) return;
            var a = new ToolTipTextNeededEventArgs(ButtonElement, ToolTipText);
            ToolTipTextNeeded(this, a);
            if (!string.IsNullOrEmpty(a.ToolTipText)) hoverTip.Show(a.ToolTipText, this, 0, Height + 2, 5000);
        }
        private static readonly ToolTip hoverTip = new ToolTip();
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DisplayStyle == DisplayStyle.Image && Image != null) Text = "";
        }
    }
    public class RadButton : RadButtonBase { }
    /// <summary>
    /// Interval is only stored here: holding the button down raises one click, unlike Telerik's
    /// RadRepeatButton, which keeps raising Click at this interval while the button is pressed.
    /// </summary>
    public class RadRepeatButton : RadButton { public int Interval { get; set; } = 33; }

    /// <summary>A button that stays pressed: a CheckBox with button look. RadCheckBox and RadRadioButton derive from it.</summary>
    public partial class RadToggleButton : CheckBox
    {
        public event StateChangedEventHandler ToggleStateChanged;
        public event StateChangingEventHandler ToggleStateChanging;
        public RadToggleButton() { Appearance = Appearance.Button; TextAlign = ContentAlignment.MiddleCenter; }
        protected virtual void CreateChildItems(RadElement parent) { var e = CreateButtonElement(); e.BindView(this); parent.Children.Add(e); }
        protected virtual RadToggleButtonElement CreateButtonElement() => new RadToggleButtonElement();
        public RadToggleButtonElement ButtonElement => (RadToggleButtonElement)RootElement.Children[0];
        public ToggleState ToggleState { get => ToggleConvert.ToToggle(CheckState); set => CheckState = ToggleConvert.ToCheck(value); }
        public bool IsChecked { get => Checked; set => Checked = value; }
        public bool IsThreeState { get => ThreeState; set => ThreeState = value; }
        public bool ReadOnly { get => !AutoCheck; set => AutoCheck = !value; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public ContentAlignment ImageAlignment { get => ImageAlign; set => ImageAlign = value; }
        public DisplayStyle DisplayStyle { get; set; }
        private ToggleState raisedState;
        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            RaiseToggleStateChanged();
        }
        // Mono's CheckBox raises only CheckedChanged when Checked is set in code: the new state is told from there too, once.
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            RaiseToggleStateChanged();
        }
        private void RaiseToggleStateChanged()
        {
            if (ToggleState == raisedState) return;
            raisedState = ToggleState;
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
        protected virtual ToggleState NextState() => ThreeState ? (ToggleState == ToggleState.Off ? ToggleState.On : ToggleState == ToggleState.On ? ToggleState.Indeterminate : ToggleState.Off)
                                                                : (ToggleState == ToggleState.On ? ToggleState.Off : ToggleState.On);
        protected override void OnClick(EventArgs e)
        {
            if (ToggleStateChanging != null && AutoCheck)
            {
                var a = new StateChangingEventArgs(ToggleState, NextState(), false);
                ToggleStateChanging(this, a);
                if (a.Cancel) { AutoCheck = false; try { base.OnClick(e); } finally { AutoCheck = true; } return; }
            }
            base.OnClick(e);
        }
    }

    /// <summary>A check box with Telerik's ToggleState.</summary>
    public class RadCheckBox : RadToggleButton
    {
        public RadCheckBox() { Appearance = Appearance.Normal; TextAlign = ContentAlignment.MiddleLeft; AutoSize = true; }
        protected override RadToggleButtonElement CreateButtonElement() => new RadCheckBoxElement();
        public new RadCheckBoxElement ButtonElement => (RadCheckBoxElement)RootElement.Children[0];
        public RadCheckBoxElement CheckBoxElement => ButtonElement;
    }

    /// <summary>A radio button: checking it unchecks the other radio buttons of the same parent.</summary>
    public class RadRadioButton : RadToggleButton
    {
        public RadRadioButton() { Appearance = Appearance.Normal; TextAlign = ContentAlignment.MiddleLeft; AutoSize = true; AutoCheck = false; }
        protected override RadToggleButtonElement CreateButtonElement() => new RadRadioButtonElement();
        public new RadRadioButtonElement ButtonElement => (RadRadioButtonElement)RootElement.Children[0];
        protected override ToggleState NextState() => ToggleState.On;
        protected override void OnClick(EventArgs e)
        {
            if (!Checked) Checked = true;
            base.OnClick(e);
        }
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Parent != null)
                foreach (var sib in Parent.Controls.OfType<RadRadioButton>()) if (sib != this && sib.Checked) sib.Checked = false;
            base.OnCheckedChanged(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor.A == 0 && Parent != null ? Parent.BackColor : BackColor);
            int box = 13;
            int y = (Height - box) / 2;
            ControlPaint.DrawRadioButton(e.Graphics, 0, y, box, box, (Checked ? ButtonState.Checked : ButtonState.Normal) | (Enabled ? 0 : ButtonState.Inactive));
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(box + 3, 0, Width - box - 3, Height), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
    #endregion

    public partial class RadLabel : Label
    {
        public RadLabel() { AutoSize = true; }
        protected virtual void CreateChildItems(RadElement parent) { var e = new RadLabelElement(); e.BindView(this); parent.Children.Add(e); }
        public RadLabelElement LabelElement => (RadLabelElement)RootElement.Children[0];
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public bool BorderVisible { get => BorderStyle != BorderStyle.None; set => BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
        public bool TextWrap { get; set; } = true;
        public new TextImageRelation TextImageRelation { get; set; }
        public string ToolTipText { get; set; }
    }

    #region text boxes
    /// <summary>A text box with Telerik's element tree (TextBoxElement → TextBoxItem, fill, border).</summary>
    public partial class RadTextBox : TextBox
    {
        private RadTextBoxElement textBoxElement;
        private string nullText;
        public RadTextBox() { var r = RootElement; }
        protected virtual void CreateChildItems(RadElement parent)
        {
            textBoxElement = new RadTextBoxElement();
            parent.Children.Add(textBoxElement);
            textBoxElement.AttachTo(this);
            textBoxElement.RadPropertyChanged += (s, e) => { };
        }
        public RadTextBoxElement TextBoxElement { get { var r = RootElement; return textBoxElement; } }
        public RadTextBoxItem TextBoxItem => TextBoxElement.TextBoxItem;
        /// <summary>
        /// NullText is stored and repaints the box, but this stub never draws it; Telerik's text
        /// box shows it as prompt text while the box is empty.
        /// </summary>
        public string NullText { get => nullText; set { nullText = value; Invalidate(); } }
        public bool ShowNullText { get; set; }
        /// <summary>
        /// ShowClearButton is only stored here and no clear button appears, unlike Telerik, where
        /// true shows a button that empties the text.
        /// </summary>
        public bool ShowClearButton { get; set; }
        public bool ShowEmbeddedLabel { get; set; }
        public string EmbeddedLabelText { get; set; }
        public bool AutoScroll { get => ScrollBars != ScrollBars.None; set => ScrollBars = value && Multiline ? ScrollBars.Vertical : ScrollBars.None; }
        public new event TextChangingEventHandler TextChanging;

        /// <summary>Shows the controls of items that were put into the element tree by callers (a button, another hosted box).</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            foreach (var el in TextBoxElement.ChildrenHierarchy.ToList())
            {
                if (el is RadTextBoxItem ti && ti.HostedControl != null && ti.HostedControl != this && ti.HostedControl.Parent != this)
                { ti.HostedControl.Dock = DockStyle.Fill; Controls.Add(ti.HostedControl); }
                else if (el is RadButtonElement be)
                { var v = be.GetView(); v.Dock = DockStyle.Right; v.AutoSize = false; v.Width = 22; Controls.Add(v); }
            }
        }
    }

    /// <summary>Telerik's own-drawn text box: here also a TextBox.</summary>
    public partial class RadTextBoxControl : TextBox
    {
        private RadTextBoxElement textBoxElement;
        public RadTextBoxControl() { var r = RootElement; }
        protected virtual void CreateChildItems(RadElement parent)
        {
            textBoxElement = new RadTextBoxElement();
            parent.Children.Add(textBoxElement);
            textBoxElement.AttachTo(this);
        }
        public RadTextBoxElement TextBoxElement { get { var r = RootElement; return textBoxElement; } }
        public bool IsReadOnly { get => ReadOnly; set => ReadOnly = value; }
        public string NullText { get; set; }
        public bool ShowClearButton { get; set; }
        public TextBlockFormattingEventHandler TextBlockFormattingHandler { get; set; }
        /// <summary>
        /// TextBlockFormatting and CreateTextBlock are never raised in this stub, and the handler
        /// property is never called, unlike Telerik's RadTextBoxControl, which raises them for each
        /// text block it lays out.
        /// </summary>
        public event TextBlockFormattingEventHandler TextBlockFormatting;
        public event CreateTextBlockEventHandler CreateTextBlock;
    }

    public class TextBlockFormattingEventArgs : EventArgs
    {
        public ITextBlock TextBlock { get; }
        public TextBlockFormattingEventArgs(ITextBlock block) { TextBlock = block; }
    }
    public delegate void TextBlockFormattingEventHandler(object sender, TextBlockFormattingEventArgs e);
    public class CreateTextBlockEventArgs : EventArgs
    {
        public string Text { get; }
        public ITextBlock TextBlock { get; set; }
        public CreateTextBlockEventArgs(string text, ITextBlock block) { Text = text; TextBlock = block; }
    }
    public delegate void CreateTextBlockEventHandler(object sender, CreateTextBlockEventArgs e);
    public interface ITextBlock { string Text { get; set; } int Index { get; set; } int Offset { get; set; } }
    public class TextBlockElement : LightVisualElement, ITextBlock { public int Index { get; set; } public int Offset { get; set; } }
    public class TokenizedTextBlockElement : LightVisualElement, ITextBlock
    {
        public int Index { get; set; }
        public int Offset { get; set; }
        public RadTokenizedTextItem Item { get; internal set; }
        public LightVisualElement ContentElement => this;
        public RadButtonElement RemoveButton { get; } = new RadButtonElement();
    }

    public enum MaskType { None, DateTime, Numeric, Standard, Regex, IP, EMail, TimeSpan, FreeFormDateTime }

    public partial class RadMaskedEditBox : MaskedTextBox
    {
        private RadMaskedEditBoxElement element;
        protected virtual void CreateChildItems(RadElement parent) { element = new RadMaskedEditBoxElement(); element.AttachTo(this); parent.Children.Add(element); }
        public RadMaskedEditBoxElement MaskedEditBoxElement { get { var r = RootElement; return element; } }
        /// <summary>
        /// MaskType is only stored here and changes nothing about the mask; Telerik uses it to
        /// choose how input is masked and parsed. Value here is always the text as a string.
        /// </summary>
        public MaskType MaskType { get; set; }
        public string NullText { get; set; }
        public object Value { get => Text; set => Text = Convert.ToString(value); }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
    }
    public class RadMaskedEditBoxElement : RadTextBoxElement { }

    /// <summary>Tokens typed into a text box, split by the delimiter.</summary>
    public partial class RadAutoCompleteBox : TextBox
    {
        private readonly RadTokenizedTextItemCollection items;
        private bool syncing;
        /// <summary>
        /// Tokens here are plain text joined by the delimiter, and these events are never raised,
        /// unlike Telerik's RadAutoCompleteBox, which draws each token as its own block and raises
        /// them for each one.
        /// </summary>
        public event TextBlockFormattingEventHandler TextBlockFormatting;
        public event CreateTextBlockEventHandler CreateTextBlock;
        public RadAutoCompleteBox()
        {
            items = new RadTokenizedTextItemCollection(this);
            Delimiter = ';';
        }
        protected virtual void CreateChildItems(RadElement parent) { var e = new RadAutoCompleteBoxElement(); e.AttachTo(this); parent.Children.Add(e); }
        public RadAutoCompleteBoxElement TextBoxElement => (RadAutoCompleteBoxElement)RootElement.Children[0];
        public char Delimiter { get; set; }
        public string NullText { get; set; }
        public bool IsReadOnly { get => ReadOnly; set => ReadOnly = value; }
        public bool ShowClearButton { get; set; }
        public object AutoCompleteDataSource
        {
            get => autoSource;
            set
            {
                autoSource = value;
                var col = new AutoCompleteStringCollection();
                foreach (var o in ListBinding.Enumerate(value)) col.Add(Convert.ToString(ListBinding.GetMember(o, AutoCompleteDisplayMember)));
                AutoCompleteCustomSource = col;
                AutoCompleteSource = AutoCompleteSource.CustomSource;
                AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            }
        }
        private object autoSource;
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }
        public RadTokenizedTextItemCollection Items => items;
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (syncing) return;
            items.SyncFromText(Text, Delimiter);
        }
        internal void SyncText()
        {
            syncing = true;
            try { Text = string.Join(Delimiter + " ", items.Select(i => i.Text)) + (items.Count > 0 ? Delimiter.ToString() : ""); }
            finally { syncing = false; }
        }
    }
    public class RadAutoCompleteBoxElement : RadTextBoxElement { }

    public class RadTokenizedTextItem
    {
        public RadTokenizedTextItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; }
        public object Value { get; }
    }

    public class RadTokenizedTextItemCollection : System.Collections.ObjectModel.Collection<RadTokenizedTextItem>
    {
        private readonly RadAutoCompleteBox owner;
        private bool silent;
        public event Telerik.WinControls.Data.NotifyCollectionChangedEventHandler CollectionChanged;
        internal RadTokenizedTextItemCollection(RadAutoCompleteBox owner) { this.owner = owner; }
        internal void SyncFromText(string text, char delimiter)
        {
            var parts = (text ?? "").Split(delimiter).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            var old = this.ToList();
            silent = true;
            try { base.ClearItems(); foreach (var p in parts) base.InsertItem(Count, old.FirstOrDefault(o => o.Text == p) ?? new RadTokenizedTextItem(p, p)); }
            finally { silent = false; }
            foreach (var o in old.Where(o => !this.Contains(o)))
                CollectionChanged?.Invoke(this, new Telerik.WinControls.Data.NotifyCollectionChangedEventArgs(Telerik.WinControls.Data.NotifyCollectionChangedAction.Remove, o, -1));
            foreach (var n in this.Where(n => !old.Contains(n)).ToList())
                CollectionChanged?.Invoke(this, new Telerik.WinControls.Data.NotifyCollectionChangedEventArgs(Telerik.WinControls.Data.NotifyCollectionChangedAction.Add, n, IndexOf(n)));
        }
        protected override void InsertItem(int index, RadTokenizedTextItem item)
        {
            base.InsertItem(index, item);
            if (!silent) { owner.SyncText(); CollectionChanged?.Invoke(this, new Telerik.WinControls.Data.NotifyCollectionChangedEventArgs(Telerik.WinControls.Data.NotifyCollectionChangedAction.Add, item, index)); }
        }
        protected override void RemoveItem(int index)
        {
            var it = this[index];
            base.RemoveItem(index);
            if (!silent) { owner.SyncText(); CollectionChanged?.Invoke(this, new Telerik.WinControls.Data.NotifyCollectionChangedEventArgs(Telerik.WinControls.Data.NotifyCollectionChangedAction.Remove, it, index)); }
        }
        protected override void ClearItems()
        {
            base.ClearItems();
            if (!silent) { owner.SyncText(); CollectionChanged?.Invoke(this, new Telerik.WinControls.Data.NotifyCollectionChangedEventArgs(Telerik.WinControls.Data.NotifyCollectionChangedAction.Reset)); }
        }
        public void Add(string text) => Add(new RadTokenizedTextItem(text, text));
    }

    /// <summary>A text box with buttons beside it.</summary>
    public class RadButtonTextBox : RadTextBox
    {
        public RadItemOwnerCollection LeftButtonItems { get; } = new RadItemOwnerCollection();
        public RadItemOwnerCollection RightButtonItems { get; } = new RadItemOwnerCollection();
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            foreach (var b in RightButtonItems) { var v = b.GetView(); v.Dock = DockStyle.Right; v.AutoSize = false; v.Width = 22; Controls.Add(v); }
            foreach (var b in LeftButtonItems) { var v = b.GetView(); v.Dock = DockStyle.Left; v.AutoSize = false; v.Width = 22; Controls.Add(v); }
        }
    }
    #endregion

    #region numbers, dates
    /// <summary>A number editor built on NumericUpDown.</summary>
    public partial class RadSpinEditor : NumericUpDown
    {
        private RadSpinElement spinElement;
        public event ValueChangingEventHandler ValueChanging;
        public RadSpinEditor() { var r = RootElement; Maximum = 100; }
        protected virtual void CreateChildItems(RadElement parent) { spinElement = new RadSpinElement(); spinElement.AttachTo(this); parent.Children.Add(spinElement); }
        public RadSpinElement SpinElement { get { var r = RootElement; return spinElement; } }
        public decimal? NullableValue { get => Value; set { if (value.HasValue) Value = Clamp(value.Value); } }
        public new decimal Value { get => base.Value; set => base.Value = Clamp(value); }
        private decimal Clamp(decimal v) => Math.Max(Minimum, Math.Min(Maximum, v));
        public HorizontalAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        /// <summary>
        /// ShowUpDownButtons and EnableMouseWheel are only stored in this stub, so the arrows
        /// always show and the wheel always changes the value; in Telerik's RadSpinEditor, false
        /// hides the arrows or ignores the wheel.
        /// </summary>
        public bool ShowUpDownButtons { get; set; } = true;
        public bool EnableNullValueInput { get; set; }
        public string NullableValueText { get; set; }
        public bool ShowBorder { get; set; } = true;
        public string CustomFormat { get; set; }
        public string NullText { get; set; }
        public bool EnableMouseWheel { get; set; } = true;
    }

    /// <summary>A number editor element (shown as a NumericUpDown).</summary>
    public class RadSpinElement : RadEditorElement
    {
        private NumericUpDown spin;
        private decimal value, minimum, maximum = 100, step = 1;
        private int decimalPlaces;
        public event EventHandler ValueChanged;
        public event ValueChangingEventHandler ValueChanging;
        internal void AttachTo(NumericUpDown n) { spin = n; BindView(n); n.ValueChanged += (s, e) => { value = n.Value; ValueChanged?.Invoke(this, e); }; }
        public decimal Value { get => spin?.Value ?? value; set { value = value < minimum ? minimum : value > maximum ? maximum : value; if (spin != null) spin.Value = this.value; else ValueChanged?.Invoke(this, EventArgs.Empty); } }
        public decimal MinValue { get => spin?.Minimum ?? minimum; set { minimum = value; if (spin != null) spin.Minimum = value; } }
        public decimal MaxValue { get => spin?.Maximum ?? maximum; set { maximum = value; if (spin != null) spin.Maximum = value; } }
        public decimal Minimum { get => MinValue; set => MinValue = value; }
        public decimal Maximum { get => MaxValue; set => MaxValue = value; }
        public decimal Step { get => spin?.Increment ?? step; set { step = value; if (spin != null) spin.Increment = value; } }
        public int DecimalPlaces { get => spin?.DecimalPlaces ?? decimalPlaces; set { decimalPlaces = value; if (spin != null) spin.DecimalPlaces = value; } }
        public bool ShowUpDownButtons { get; set; } = true;
        public bool EnableNullValueInput { get; set; }
        public bool ReadOnly { get; set; }
        public bool Hexadecimal { get; set; }
        public bool ThousandsSeparator { get; set; }
        protected internal override Control CreateView()
        {
            var n = new NumericUpDown { Minimum = minimum, Maximum = maximum, Increment = step, DecimalPlaces = decimalPlaces, Width = Math.Max(MinSize.Width, 70) };
            n.Value = value;
            spin = n;
            n.ValueChanged += (s, e) => { value = n.Value; ValueChanged?.Invoke(this, e); };
            return n;
        }
    }

    public class RadEditorElement : RadItem { }

    public enum DateTimePickerFormatEx { Long = 1, Short = 2, Time = 4, Custom = 8 }

    /// <summary>A date (and time) picker built on DateTimePicker; a null value shows as an unchecked box.</summary>
    public partial class RadDateTimePicker : DateTimePicker
    {
        private RadDateTimePickerElement element;
        private bool isNull;
        private string nullText;
        public event ValueChangingEventHandler ValueChanging;
        public event EventHandler Opened;
        public event CancelEventHandler Opening;
        public event RadPopupClosingEventHandler Closing;
        public new event RadPopupClosedEventHandler Closed;

        public RadDateTimePicker() { var r = RootElement; Format = DateTimePickerFormat.Short; }
        protected virtual void CreateChildItems(RadElement parent) { element = new RadDateTimePickerElement(); element.AttachTo(this); parent.Children.Add(element); }
        public RadDateTimePickerElement DateTimePickerElement { get { var r = RootElement; return element; } }
        public DateTime NullDate { get; set; } = new DateTime(1980, 1, 1);
        public string NullText { get => nullText; set => nullText = value; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public bool ReadOnly { get => !Enabled; set => Enabled = !value; }
        public bool EnableMouseWheel { get; set; } = true;

        public DateTime? NullableValue
        {
            get => isNull ? (DateTime?)null : Value;
            set
            {
                if (value == null) SetToNullValue();
                else { isNull = false; if (ShowCheckBox) Checked = true; Value = value.Value; }
            }
        }
        public new DateTime Value
        {
            get => base.Value;
            set
            {
                if (value < MinDate) value = MinDate;
                if (value > MaxDate) value = MaxDate;
                var a = new ValueChangingEventArgs(value, base.Value);
                ValueChanging?.Invoke(this, a);
                if (a.Cancel) return;
                isNull = false;
                base.Value = value;
            }
        }
        public void SetToNullValue()
        {
            isNull = true;
            if (ShowCheckBox) Checked = false;
            OnValueChanged(EventArgs.Empty);
        }
        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (ShowCheckBox) isNull = !Checked;
            base.OnValueChanged(eventargs);
        }
        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
            Closed?.Invoke(this, new RadPopupClosedEventArgs(RadPopupCloseReason.Mouse));
        }
        protected override void OnDropDown(EventArgs eventargs)
        {
            base.OnDropDown(eventargs);
            Opened?.Invoke(this, eventargs);
        }
        /// <summary>Text that reads as a date sets the value; other text (a designer's sample) is passed over.</summary>
        public override string Text { get => isNull ? "" : base.Text; set { if (DateTime.TryParse(value, out var date)) Value = date; } }
    }

    public class RadTimePicker : RadDateTimePicker
    {
        public RadTimePicker() { Format = DateTimePickerFormat.Time; ShowUpDown = true; }
        /// <summary>The time picked; null when cleared (as Telerik's RadTimePicker).</summary>
        public new DateTime? Value { get => NullableValue; set => NullableValue = value; }
        public RadTimePickerElement TimePickerElement { get; } = new RadTimePickerElement();
    }

    /// <summary>A date picker element (shown as a DateTimePicker).</summary>
    public class RadDateTimePickerElement : RadEditorElement
    {
        private DateTimePicker picker;
        private DateTime value = DateTime.Now;
        private DateTime? nullable = DateTime.Now;
        private string customFormat;
        private DateTimePickerFormat format = DateTimePickerFormat.Long;
        private DateTime minDate = DateTimePicker.MinimumDateTime, maxDate = DateTimePicker.MaximumDateTime;
        public event EventHandler ValueChanged;
        public event ValueChangingEventHandler ValueChanging;
        public event EventHandler Opened;
        public event RadPopupClosedEventHandler Closed;
        public event RadPopupOpeningEventHandler Opening;
        public RadDateTimePickerElement()
        {
            TextBoxElement = new RadMaskedEditBoxElement();
            Children.Add(TextBoxElement);
            Calendar = new RadDateTimePickerCalendar(this);
        }
        internal void AttachTo(DateTimePicker p)
        {
            picker = p; BindView(p);
            p.ValueChanged += (s, e) => { value = p.Value; ValueChanged?.Invoke(this, e); };
            TextBoxElement.AttachTo(p);
        }
        public RadMaskedEditBoxElement TextBoxElement { get; }
        public RadDateTimePickerCalendar Calendar { get; }
        public Size CalendarSize { get; set; }
        public bool ShowTimePicker { get; set; }
        public bool ShowCheckBox { get; set; }
        public bool ShowUpDown { get; set; }
        public string NullText { get; set; }
        public DateTime NullDate { get; set; } = new DateTime(1980, 1, 1);
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public DateTime? Value
        {
            get => picker is RadDateTimePicker rp ? rp.NullableValue : picker != null ? picker.Value : nullable;
            set
            {
                if (value == null) { SetToNullValue(); return; }
                var a = new ValueChangingEventArgs(value, Value);
                ValueChanging?.Invoke(this, a);
                if (a.Cancel) return;
                this.value = value.Value; nullable = value;
                if (picker != null) picker.Value = value.Value; else ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public DateTime? NullableValue
        {
            get => picker is RadDateTimePicker rp ? rp.NullableValue : nullable;
            set { nullable = value; if (picker is RadDateTimePicker rp) rp.NullableValue = value; else if (value.HasValue) Value = value.Value; else ValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        public DateTime MinDate { get => picker?.MinDate ?? minDate; set { minDate = value; if (picker != null) picker.MinDate = value; } }
        public DateTime MaxDate { get => picker?.MaxDate ?? maxDate; set { maxDate = value; if (picker != null) picker.MaxDate = value; } }
        public DateTimePickerFormat Format { get => picker?.Format ?? format; set { format = value; if (picker != null) picker.Format = value; } }
        public string CustomFormat { get => picker?.CustomFormat ?? customFormat; set { customFormat = value; if (picker != null) { picker.CustomFormat = value; } } }
        public void SetToNullValue() { nullable = null; if (picker is RadDateTimePicker rp) rp.SetToNullValue(); }
        public RadDateTimePickerBehaviorDirector GetCurrentBehavior() => Calendar;
        protected internal override Control CreateView()
        {
            var p = new DateTimePicker { Format = format, CustomFormat = customFormat, MinDate = minDate, MaxDate = maxDate, Width = Math.Max(MinSize.Width, 130), ShowUpDown = ShowUpDown, ShowCheckBox = ShowCheckBox };
            p.Value = value < minDate ? minDate : value > maxDate ? maxDate : value;
            picker = p;
            p.ValueChanged += (s, e) => { value = p.Value; nullable = p.ShowCheckBox && !p.Checked ? (DateTime?)null : p.Value; ValueChanged?.Invoke(this, e); };
            p.DropDown += (s, e) => Opened?.Invoke(this, e);
            p.CloseUp += (s, e) => Closed?.Invoke(this, new RadPopupClosedEventArgs(RadPopupCloseReason.Mouse));
            return p;
        }
    }
    /// <summary>A time editor element (shown as an up-down DateTimePicker with the time format).</summary>
    public class RadTimePickerElement : RadEditorElement
    {
        private DateTimePicker picker;
        private DateTime? value;
        private string format = "t";
        public event EventHandler ValueChanged;
        public string Format { get => format; set { format = value; if (picker != null) picker.CustomFormat = ToPattern(value); } }
        public DateTime? Value
        {
            get => value;
            set { this.value = value; if (picker != null && value.HasValue) picker.Value = value.Value; ValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        private static string ToPattern(string f) => f == "t" ? CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern : f == "T" ? CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern : f;
        protected internal override Control CreateView()
        {
            picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = ToPattern(format), ShowUpDown = true, Width = Math.Max(MinSize.Width, 90) };
            if (value.HasValue) picker.Value = value.Value;
            picker.ValueChanged += (s, e) => { this.value = picker.Value; ValueChanged?.Invoke(this, e); };
            return picker;
        }
    }

    /// <summary>The drop-down calendar of a date picker.</summary>
    public class RadDateTimePickerCalendar : RadDateTimePickerBehaviorDirector
    {
        internal RadDateTimePickerCalendar(RadDateTimePickerElement owner) : base(owner) { }
        public DateTime SelectedDate { get => owner.Value.GetValueOrDefault(); set => owner.Value = value; }
        public RadCalendar Calendar { get; } = new RadCalendar();
        public bool ShowTimePicker { get => owner.ShowTimePicker; set => owner.ShowTimePicker = value; }
        public Size DropDownMinSize { get; set; }
        public RadDateTimePickerDropDown PopupControl { get; } = new RadDateTimePickerDropDown();
        public bool ShowFooter { get => Calendar.ShowFooter; set => Calendar.ShowFooter = value; }
        public RadButtonElement TodayButton => Calendar.TodayButton;
        public RadButtonElement ClearButton => Calendar.ClearButton;
        public HeaderNavigationMode HeaderNavigationMode { get; set; }
        public void ShowDropDown() { if (owner.view is DateTimePicker p && p.IsHandleCreated) { p.Focus(); SendKeys.Send("%{DOWN}"); } }
        /// <summary>
        /// HideDropDown does nothing here and Dispose frees nothing; in Telerik, HideDropDown
        /// closes an open calendar popup.
        /// </summary>
        public void HideDropDown() { }
        public void Dispose() { }
    }
    public enum HeaderNavigationMode { None, Zoom, MonthsAndYears }
    public class RadDateTimePickerDropDown { public Size MinimumSize { get; set; } }
    public class RadDateTimePickerBehaviorDirector
    {
        protected readonly RadDateTimePickerElement owner;
        internal RadDateTimePickerBehaviorDirector(RadDateTimePickerElement owner) { this.owner = owner; }
        public RadDateTimePickerElement DateTimePickerElement => owner;
    }

    /// <summary>A month calendar.</summary>
    public class RadCalendar : MonthCalendar
    {
        public bool ShowFooter { get; set; }
        public RadButtonElement TodayButton { get; } = new RadButtonElement("Today");
        public RadButtonElement ClearButton { get; } = new RadButtonElement("Clear");
        public bool AllowMultipleSelect { get; set; }
        public DateTime SelectedDate { get => SelectionStart; set => SetDate(value); }
        public DateTime FocusedDate { get => SelectionStart; set => SetDate(value); }
        public string ThemeName { get; set; }
    }
    #endregion

    #region bars
    public partial class RadProgressBar : ProgressBar
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        public int Value1 { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        /// <summary>
        /// Value2 and ShowProgressIndicators are only stored and never drawn here, unlike Telerik's
        /// RadProgressBar, which paints Value2 as a second progress indicator.
        /// </summary>
        public int Value2 { get; set; }
        public bool ShowProgressIndicators { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        /// <summary>
        /// The text is stored and the bar repainted, but the ProgressBar base never draws text, so
        /// it stays unseen; Telerik's RadProgressBar shows Text on the bar.
        /// </summary>
        public new string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        public int StepWidth { get; set; }
    }

    /// <summary>A "busy" bar: a marquee ProgressBar.</summary>
    public partial class RadWaitingBar : ProgressBar
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadWaitingBar() { Style = ProgressBarStyle.Continuous; }
        public bool ShowText { get; set; }
        public int WaitingSpeed { get => MarqueeAnimationSpeed; set => MarqueeAnimationSpeed = Math.Max(1, 100 - value); }
        public int WaitingStep { get; set; } = 1;
        public WaitingBarStyles WaitingStyle { get; set; }
        public bool IsWaiting { get; private set; }
        public Orientation Orientation { get; set; }
        public void StartWaiting() { IsWaiting = true; Style = ProgressBarStyle.Marquee; }
        public void StopWaiting() { IsWaiting = false; Style = ProgressBarStyle.Continuous; Value = Minimum; }
        public RadWaitingBarElement WaitingBarElement { get; } = new RadWaitingBarElement();
    }
    public class RadWaitingBarElement : LightVisualElement { public int WaitingSpeed { get; set; } public int WaitingStep { get; set; } }
    public enum WaitingBarStyles { Indicators, Throbber, Dash, LineRing, SegmentedRing, DotsRing, DotsLine, DotsSpinner, FadingRing, RotatingRings, DotsStripe, DotsRotating }

    /// <summary>A thin line.</summary>
    public partial class RadSeparator : Label
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadSeparator() { AutoSize = false; Height = 4; }
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Orientation == Orientation.Horizontal) ControlPaint.DrawBorder3D(e.Graphics, 0, Height / 2 - 1, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
            else ControlPaint.DrawBorder3D(e.Graphics, Width / 2 - 1, 0, 2, Height, Border3DStyle.Etched, Border3DSide.Left);
        }
    }

    public partial class RadTrackBar : TrackBar
    {
        protected virtual void CreateChildItems(RadElement parent) { }
    }

    /// <summary>A color swatch with a button that opens the color dialog.</summary>
    public partial class RadColorBox : Panel
    {
        private Color value = Color.White;
        private readonly Panel swatch = new Panel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
        private readonly Button pick = new Button { Dock = DockStyle.Right, Width = 24, Text = "..." };
        public event EventHandler ValueChanged;
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadColorBox()
        {
            Height = 22;
            Controls.Add(swatch); Controls.Add(pick);
            swatch.BackColor = value;
            pick.Click += (s, e) => { using (var d = new ColorDialog { Color = Value }) if (d.ShowDialog(this) == DialogResult.OK) Value = d.Color; };
        }
        public Color Value { get => value; set { this.value = value; swatch.BackColor = value; ValueChanged?.Invoke(this, EventArgs.Empty); } }
        public bool ReadOnly { get => !pick.Enabled; set => pick.Enabled = !value; }
    }
    #endregion

    #region containers
    public enum RadGroupBoxStyle { Standard, Office }
    public enum HeaderPosition { Left, Top, Right, Bottom }

    /// <summary>A group box whose caption is HeaderText.</summary>
    public partial class RadGroupBox : GroupBox
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        public string HeaderText { get => Text; set => Text = value; }
        public RadGroupBoxStyle GroupBoxStyle { get; set; }
        public Padding HeaderMargin { get; set; }
        public HeaderPosition HeaderPosition { get; set; } = HeaderPosition.Top;
        public HeaderAlignment HeaderAlignment { get; set; }
        public Image HeaderImage { get; set; }
        /// <summary>
        /// FooterText, FooterVisible, HeaderImage, HeaderPosition and HeaderAlignment are only
        /// stored here; the caption is always the group box's own top text, unlike Telerik, which
        /// lays out the header and footer by them.
        /// </summary>
        public string FooterText { get; set; }
        public bool FooterVisible { get; set; }
    }
    public enum HeaderAlignment { Near, Center, Far }

    public partial class RadPanel : Panel
    {
        private RadPanelElement panelElement;
        protected virtual void CreateChildItems(RadElement parent) { panelElement = new RadPanelElement(); panelElement.BindView(this); parent.Children.Add(panelElement); }
        public RadPanelElement PanelElement { get { var r = RootElement; return panelElement; } }
        public ContentAlignment TextAlignment { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
        }
    }
    public class RadPanelElement : LightVisualElement
    {
        public RadPanelElement() { Children.Add(new FillPrimitive()); Children.Add(new BorderPrimitive()); }
        public FillPrimitive PanelFill => (FillPrimitive)Children[0];
        public BorderPrimitive PanelBorder => (BorderPrimitive)Children[1];
    }

    public enum ScrollState { AutoHide, AlwaysShow, AlwaysHide }

    /// <summary>A panel whose content (PanelContainer, where its Controls go) scrolls.</summary>
    public partial class RadScrollablePanel : Panel
    {
        public RadScrollablePanel()
        {
            PanelContainer = new RadScrollablePanelContainer(this) { Dock = DockStyle.Fill, AutoScroll = true };
            base.Controls.Add(PanelContainer);
        }
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadScrollablePanelContainer PanelContainer { get; }
        public new ControlCollection Controls => PanelContainer.Controls;
        /// <summary>
        /// The scroll bar states are only stored in this stub, and the container always scrolls
        /// automatically; Telerik's RadScrollablePanel shows or hides each bar by its state.
        /// </summary>
        public ScrollState HorizontalScrollBarState { get; set; }
        public ScrollState VerticalScrollBarState { get; set; }
        public RadScrollablePanelElement PanelElement { get; } = new RadScrollablePanelElement();
        public VScrollProperties VerticalScrollbar => PanelContainer.VerticalScroll;
        public HScrollProperties HorizontalScrollbar => PanelContainer.HorizontalScroll;
        public new void ScrollControlIntoView(Control c) => PanelContainer.ScrollControlIntoView(c);
    }
    public class RadScrollablePanelElement : LightVisualElement { }
    public class RadScrollablePanelContainer : Panel
    {
        public RadScrollablePanelContainer() { }
        public RadScrollablePanelContainer(RadScrollablePanel owner) { Owner = owner; }
        public RadScrollablePanel Owner { get; }
    }

    public enum SplitPanelSizeMode { Auto, Absolute, Relative, Fill }
    public class SplitPanelSizeInfo
    {
        public SizeF AutoSizeScale { get; set; }
        public int SplitterCorrection2 { get; set; }
        public Size SplitterCorrection { get; set; }
        public SplitPanelSizeMode SizeMode { get; set; }
        public Size AbsoluteSize { get; set; }
        public SizeF RelativeRatio { get; set; }
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }
    }

    /// <summary>One pane of a RadSplitContainer.</summary>
    public partial class SplitPanel : Panel
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
        public bool Collapsed { get => !Visible; set => Visible = !value; }
        public RadSplitContainer SplitContainer => Parent as RadSplitContainer;
    }

    /// <summary>Lays its SplitPanels side by side (or stacked) with splitters between them.</summary>
    public partial class RadSplitContainer : Panel
    {
        private Orientation orientation = Orientation.Vertical;
        private bool arranging;
        protected virtual void CreateChildItems(RadElement parent) { }
        public Orientation Orientation { get => orientation; set { orientation = value; Arrange(); } }
        public int SplitterWidth { get; set; } = 4;
        public IEnumerable<SplitPanel> SplitPanels => Controls.OfType<SplitPanel>().Reverse();
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is SplitPanel) Arrange(); }
        protected override void OnControlRemoved(ControlEventArgs e) { base.OnControlRemoved(e); if (e.Control is SplitPanel) Arrange(); }
        protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); }

        private void Arrange()
        {
            if (arranging) return;
            arranging = true;
            try
            {
                foreach (var s in Controls.OfType<Splitter>().ToList()) { Controls.Remove(s); s.Dispose(); }
                var panels = Controls.OfType<SplitPanel>().ToList();
                if (panels.Count == 0) return;
                // Controls are docked in reverse z-order: the panel added first sits at the left/top.
                var ordered = panels.AsEnumerable().Reverse().ToList();
                int total = orientation == Orientation.Vertical ? Width : Height;
                // Every docked panel gets an equal share of the width or height (at least 20
                // pixels), and SizeInfo is never read, unlike Telerik's RadSplitContainer, which
                // sizes panels by their SizeMode, AbsoluteSize and RelativeRatio.
                int share = Math.Max(20, total / ordered.Count);
                SuspendLayout();
                for (int i = 0; i < ordered.Count; i++)
                {
                    var p = ordered[i];
                    if (i == ordered.Count - 1) { p.Dock = DockStyle.Fill; p.SendToBack(); p.BringToFront(); continue; }
                    p.Dock = orientation == Orientation.Vertical ? DockStyle.Left : DockStyle.Top;
                    if (orientation == Orientation.Vertical) p.Width = share; else p.Height = share;
                }
                // z-order: fill panel on top, docked ones in order behind it with splitters
                for (int i = ordered.Count - 2; i >= 0; i--)
                {
                    var sp = new Splitter { Dock = orientation == Orientation.Vertical ? DockStyle.Left : DockStyle.Top, Width = SplitterWidth, Height = SplitterWidth };
                    Controls.Add(sp);
                }
                int z = 0;
                ordered[ordered.Count - 1].BringToFront();
                var splitters = Controls.OfType<Splitter>().ToList();
                for (int i = ordered.Count - 2, k = 0; i >= 0; i--, k++)
                {
                    Controls.SetChildIndex(splitters[k], ++z);
                    Controls.SetChildIndex(ordered[i], ++z);
                }
                ResumeLayout(true);
            }
            finally { arranging = false; }
        }
    }
    #endregion
}
