// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): the items used in ribbons,
// menus, status strips and inside the controls. Each one is shown as the System.Windows.Forms
// control that does its work (Button, CheckBox, TextBox, ComboBox, DateTimePicker, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    #region toggle events
    /// <summary>
    /// Imitates Telerik's items by building plain System.Windows.Forms controls and tool strip
    /// items for them, so their look, layout and events prove nothing about Telerik's. Toggle, text
    /// and menu elements keep their state in fields and push it to whichever view they created.
    /// Many style and layout properties are only stored and never reach a view, unlike Telerik,
    /// which applies them.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public ToggleState ToggleState { get; }
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
    }
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangingEventArgs : CancelEventArgs
    {
        public ToggleState OldValue { get; }
        public ToggleState NewValue { get; set; }
        public StateChangingEventArgs(ToggleState oldValue, ToggleState newValue, bool cancel) : base(cancel) { OldValue = oldValue; NewValue = newValue; }
    }
    public delegate void StateChangingEventHandler(object sender, StateChangingEventArgs args);

    public class CheckStateChangingEventArgs : CancelEventArgs
    {
        public CheckState OldValue { get; }
        public CheckState NewValue { get; set; }
        public CheckStateChangingEventArgs(CheckState oldValue, CheckState newValue, bool cancel) : base(cancel) { OldValue = oldValue; NewValue = newValue; }
    }
    public delegate void CheckStateChangingEventHandler(object sender, CheckStateChangingEventArgs args);

    internal static class ToggleConvert
    {
        public static CheckState ToCheck(ToggleState s) => s == ToggleState.On ? CheckState.Checked : s == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
        public static ToggleState ToToggle(CheckState s) => s == CheckState.Checked ? ToggleState.On : s == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
    }
    #endregion

    /// <summary>An item with a click: shown as a Button.</summary>
    public class RadButtonItem : RadItem
    {
        public RadButtonItem() { }
        public RadButtonItem(string text) { Text = text; }
        public bool IsDefault { get; set; }
        public Padding BorderThickness { get; set; }
        public RadButtonItem ActionButton => this;
        public FillPrimitive ButtonFillElement { get; } = new FillPrimitive();
        public BorderPrimitive BorderElement { get; } = new BorderPrimitive();
        public TextPrimitive TextElement { get; } = new TextPrimitive();
        public ImagePrimitive ImagePrimitive { get; } = new ImagePrimitive();

        protected internal override Control CreateView()
        {
            var b = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Text = Text, Margin = new Padding(1), UseMnemonic = UseMnemonic };
            if (!ShowBorder) { b.FlatStyle = FlatStyle.Flat; b.FlatAppearance.BorderSize = 0; }
            HookView(b);
            return b;
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripButton(Text, Image) { ToolTipText = ToolTipText, Enabled = Enabled, Visible = Visibility == ElementVisibility.Visible };
            t.Click += (s, e) => OnClick(e);
            return t;
        }
    }

    public class RadButtonElement : RadButtonItem
    {
        public RadButtonElement() { }
        public RadButtonElement(string text) : base(text) { }
        public RadButtonElement(string text, Image image) : base(text) { Image = image; }
    }
    /// <summary>
    /// Interval is only stored. The button raises Click once per press, unlike Telerik's repeat
    /// button, which keeps raising Click at this interval while it is held down.
    /// </summary>
    public class RadRepeatButtonElement : RadButtonElement { public int Interval { get; set; } = 33; }

    /// <summary>A button that stays pressed: shown as a CheckBox with button look.</summary>
    public class RadToggleButtonElement : RadButtonElement
    {
        private ToggleState state;
        public event StateChangedEventHandler ToggleStateChanged;
        public event StateChangingEventHandler ToggleStateChanging;
        public event EventHandler CheckStateChanged;
        public bool IsThreeState { get; set; }

        public ToggleState ToggleState
        {
            get => state;
            set
            {
                if (state == value) return;
                var args = new StateChangingEventArgs(state, value, false);
                OnToggleStateChanging(args);
                if (args.Cancel) { SyncCheck(); return; }
                state = value;
                SyncCheck();
                OnToggleStateChanged(new StateChangedEventArgs(state));
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
                OnNotifyPropertyChanged("ToggleState");
            }
        }
        public bool IsChecked { get => ToggleState == ToggleState.On; set => ToggleState = value ? ToggleState.On : ToggleState.Off; }
        public CheckState CheckState { get => ToggleConvert.ToCheck(ToggleState); set => ToggleState = ToggleConvert.ToToggle(value); }
        public bool Checked { get => IsChecked; set => IsChecked = value; }
        protected virtual void OnToggleStateChanging(StateChangingEventArgs e) => ToggleStateChanging?.Invoke(this, e);
        protected virtual void OnToggleStateChanged(StateChangedEventArgs e) => ToggleStateChanged?.Invoke(this, e);
        /// <summary>
        /// This always switches between On and Off, even when IsThreeState is set. Telerik's
        /// three-state toggle also passes through Indeterminate, so in this stub IsThreeState
        /// changes nothing.
        /// </summary>
        protected virtual void OnToggle() => ToggleState = ToggleState == ToggleState.On ? ToggleState.Off : ToggleState.On;

        private bool syncing;
        protected void SyncCheck()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                if (view is CheckBox cb && !viewIsOwner) cb.CheckState = CheckState;
                if (menuView != null) menuView.Checked = IsChecked;
            }
            finally { syncing = false; }
        }
        private ToolStripButton menuView;

        protected internal override Control CreateView()
        {
            var c = new CheckBox { Appearance = Appearance.Button, AutoSize = true, Text = Text, CheckState = CheckState, AutoCheck = false, Margin = new Padding(1), TextAlign = ContentAlignment.MiddleCenter };
            c.Click += (s, e) => { OnToggle(); OnClick(e); };
            HookView(c, false);
            return c;
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            menuView = new ToolStripButton(Text, Image) { CheckOnClick = false, Checked = IsChecked };
            menuView.Click += (s, e) => { OnToggle(); OnClick(e); };
            return menuView;
        }
    }

    public class RadCheckBoxElement : RadToggleButtonElement
    {
        public RadCheckmark Checkmark { get; } = new RadCheckmark();
        /// <summary>
        /// Stored only: the CheckBox view never reads it. Telerik moves the check mark by this
        /// value.
        /// </summary>
        public ContentAlignment CheckAlignment { get; set; } = ContentAlignment.MiddleLeft;
        protected internal override Control CreateView()
        {
            var c = new CheckBox { AutoSize = true, Text = Text, CheckState = CheckState, AutoCheck = false, Margin = new Padding(1) };
            c.Click += (s, e) => { OnToggle(); OnClick(e); };
            HookView(c, false);
            return c;
        }
    }
    public class RadCheckmark : RadItem { }

    public class RadRadioButtonElement : RadToggleButtonElement
    {
        protected internal override Control CreateView()
        {
            var c = new RadioButton { AutoSize = true, Text = Text, Checked = IsChecked, AutoCheck = false, Margin = new Padding(1) };
            c.Click += (s, e) => { IsChecked = true; OnClick(e); };
            HookView(c, false);
            return c;
        }
        protected override void OnToggleStateChanged(StateChangedEventArgs e)
        {
            if (e.ToggleState == ToggleState.On && Parent != null)
                foreach (var sib in Parent.Children.OfType<RadRadioButtonElement>()) if (sib != this) sib.IsChecked = false;
            if (view is RadioButton rb) rb.Checked = IsChecked;
            base.OnToggleStateChanged(e);
        }
    }

    /// <summary>A text: shown as a Label.</summary>
    public class RadLabelElement : RadItem
    {
        public RadLabelElement() { }
        public bool BorderVisible { get; set; }
        public LabelElement LabelText => null;
        protected internal override Control CreateView()
        {
            var l = new Label { AutoSize = true, Text = Text, Margin = new Padding(3, 5, 3, 3) };
            HookView(l);
            return l;
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripStatusLabel(Text, Image) { ToolTipText = ToolTipText };
            PropertyChanged += (s, e) => { if (e.PropertyName == "Text") t.Text = Text; else if (e.PropertyName == "Visibility") t.Visible = Visibility == ElementVisibility.Visible; else if (e.PropertyName == "Image") t.Image = Image; };
            t.Click += (s, e) => OnClick(e);
            return t;
        }
    }
    public class LabelElement : LightVisualElement { }

    /// <summary>A general painted element: shown as a Label.</summary>
    public class LightVisualElement : RadItem
    {
        public static readonly RadProperty DrawFillProperty = RadProperty.Register("DrawFill", typeof(bool), typeof(LightVisualElement), new RadElementPropertyMetadata(false));
        public static readonly RadProperty DrawBorderProperty = RadProperty.Register("DrawBorder", typeof(bool), typeof(LightVisualElement), new RadElementPropertyMetadata(false));
        public static readonly RadProperty GradientStyleProperty = RadProperty.Register("GradientStyle", typeof(GradientStyles), typeof(LightVisualElement), new RadElementPropertyMetadata(GradientStyles.Linear));
        public static readonly new RadProperty BackColorProperty = VisualElement.BackColorProperty;
        public static readonly new RadProperty ForeColorProperty = VisualElement.ForeColorProperty;
        public static readonly new RadProperty FontProperty = VisualElement.FontProperty;

        /// <summary>
        /// DrawFill, DrawBorder and the gradient, border, image and HtmlText settings of this class
        /// are only stored, and nothing in this stub paints them. Telerik draws the fill, the
        /// border and the HTML-like text from these values.
        /// </summary>
        public bool DrawFill { get => (bool)GetValue(DrawFillProperty); set => SetValue(DrawFillProperty, value); }
        public bool DrawBorder { get => (bool)GetValue(DrawBorderProperty); set => SetValue(DrawBorderProperty, value); }
        public bool DrawText { get; set; } = true;
        public GradientStyles GradientStyle { get => (GradientStyles)GetValue(GradientStyleProperty); set => SetValue(GradientStyleProperty, value); }
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public Color BackColor4 { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderBoxStyle BorderBoxStyle { get; set; }
        public GradientStyles BorderGradientStyle { get; set; }
        public int NumberOfColors { get; set; }
        public ImageLayout ImageLayout { get; set; }
        public bool EnableImageTransparency { get; set; }
        public string HtmlText { get; set; }
        public bool DisableHTMLRendering { get; set; }
        public bool ShowHorizontalLine { get; set; }
        public bool AutoEllipsis { get; set; }
    }

    /// <summary>An element that shows a System.Windows.Forms control.</summary>
    public class RadHostItem : RadItem
    {
        public RadHostItem(Control hostedControl) { HostedControl = hostedControl; }
        public Control HostedControl { get; }
        public bool RouteMessages { get; set; } = true;
        protected internal override bool ShowsTextInView => false;
        protected internal override Control CreateView() => HostedControl;
        protected internal override ToolStripItem CreateToolStripItem() => new ToolStripControlHost(HostedControl);
    }

    /// <summary>Lays out its children in a row or column.</summary>
    public class StackLayoutElement : LightVisualElement
    {
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        /// <summary>
        /// CreateView reads only Orientation. Spacing and fitting are ignored, whereas Telerik puts
        /// ElementSpacing between the children.
        /// </summary>
        public int ElementSpacing { get; set; }
        public bool FitInAvailableSize { get; set; }
        protected internal override Control CreateView()
        {
            var p = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, FlowDirection = Orientation == Orientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight, Margin = Padding.Empty };
            FillContainer(p, Children);
            return p;
        }
    }

    #region text box elements
    /// <summary>The editing part of a text box; raises the events of the System.Windows.Forms control it is attached to.</summary>
    public class RadTextBoxItem : RadItem
    {
        private Control hosted;
        public event CancelEventHandler Validating;
        public event EventHandler Validated;
        public RadTextBoxItem() { }
        public RadTextBoxItem(HostedTextBoxBase hostedControl) { Attach(hostedControl); }
        public RadTextBoxItem(TextBox hostedControl) { Attach(hostedControl); }
        public Control HostedControl => hosted;
        internal TextBoxBase TextBoxControl => hosted as TextBoxBase;

        internal void Attach(Control c)
        {
            if (hosted == c || c == null) return;
            hosted = c;
            BindView(c);
            c.Validating += (s, e) => Validating?.Invoke(this, e);
            c.Validated += (s, e) => Validated?.Invoke(this, e);
            c.TextChanged += (s, e) => OnTextChanged(e);
            HookView(c);
        }
        public override bool IsFocused => hosted != null && hosted.Focused;
        public void SelectAll() { if (hosted is TextBoxBase t) t.SelectAll(); else if (hosted is ComboBox cb) cb.SelectAll(); }
        public void Select(int start, int length) { if (hosted is TextBoxBase t) t.Select(start, length); }
        public int SelectionStart { get => (hosted as TextBoxBase)?.SelectionStart ?? 0; set { if (hosted is TextBoxBase t) t.SelectionStart = value; } }
        public int SelectionLength { get => (hosted as TextBoxBase)?.SelectionLength ?? 0; set { if (hosted is TextBoxBase t) t.SelectionLength = value; } }
        public string SelectedText { get => (hosted as TextBoxBase)?.SelectedText ?? ""; set { if (hosted is TextBoxBase t) t.SelectedText = value; } }
        public bool ReadOnly { get => (hosted as TextBoxBase)?.ReadOnly ?? false; set { if (hosted is TextBoxBase t) t.ReadOnly = value; } }
        public bool Multiline { get => (hosted as TextBoxBase)?.Multiline ?? false; set { if (hosted is TextBoxBase t) t.Multiline = value; } }
        public int MaxLength { get => (hosted as TextBoxBase)?.MaxLength ?? 32767; set { if (hosted is TextBoxBase t) t.MaxLength = value; } }
        public HorizontalAlignment TextAlign { get => (hosted as TextBox)?.TextAlign ?? HorizontalAlignment.Left; set { if (hosted is TextBox t) t.TextAlign = value; } }
        /// <summary>
        /// Only stored, and never drawn when the box is empty. Telerik shows NullText as a hint in
        /// an empty text box.
        /// </summary>
        public string NullText { get; set; }
        public char PasswordChar { get => (hosted as TextBox)?.PasswordChar ?? '\0'; set { if (hosted is TextBox t) t.PasswordChar = value; } }
        public void Focus() => hosted?.Focus();
        protected internal override Control CreateView()
        {
            if (hosted == null) Attach(new TextBox { Width = 120 });
            return hosted;
        }
    }

    /// <summary>The System.Windows.Forms text box that a RadTextBoxItem can host.</summary>
    public class HostedTextBoxBase : TextBox
    {
        public string NullText { get; set; }
    }

    /// <summary>A text box element: shown as a TextBox (or, inside a control, the control itself).</summary>
    public class RadTextBoxElement : RadItem
    {
        private readonly RadTextBoxItem item = new RadTextBoxItem();
        public event CancelEventHandler Validating;
        public RadTextBoxElement()
        {
            Children.Add(item);
            Children.Add(new TextBoxFillPrimitive());
            Children.Add(new BorderPrimitive());
        }
        public RadTextBoxItem TextBoxItem => item;
        public FillPrimitive Fill => Children.OfType<FillPrimitive>().FirstOrDefault();
        public BorderPrimitive Border => Children.OfType<BorderPrimitive>().FirstOrDefault();
        public bool EnableMouseWheel { get; set; } = true;
        public bool ShowEmbeddedLabel { get; set; }
        public string NullText { get => item.NullText; set => item.NullText = value; }
        public bool ReadOnly { get => item.ReadOnly; set => item.ReadOnly = value; }
        public bool Multiline { get => item.Multiline; set => item.Multiline = value; }
        public int MaxLength { get => item.MaxLength; set => item.MaxLength = value; }
        public char PasswordChar { get => item.PasswordChar; set => item.PasswordChar = value; }
        public HorizontalAlignment TextAlign { get => item.TextAlign; set => item.TextAlign = value; }
        public void SelectAll() => item.SelectAll();
        public override bool IsFocused => item.IsFocused;
        public override void Focus() { GetView(); item.Focus(); }

        /// <summary>Attaches the element and its item to the control that edits the text.</summary>
        internal void AttachTo(Control c)
        {
            BindView(c);
            item.Attach(c);
            c.Validating += (s, e) => Validating?.Invoke(this, e);
        }

        public override string Text
        {
            get => item.HostedControl != null ? item.HostedControl.Text : base.Text;
            set
            {
                if (item.HostedControl != null) item.HostedControl.Text = value ?? "";
                else base.Text = value;
            }
        }

        protected internal override Control CreateView()
        {
            var tb = new TextBox { Width = Math.Max(MinSize.Width, 120), Text = base.Text, Margin = new Padding(1, 2, 1, 1) };
            item.Attach(tb);
            tb.TextChanged += (s, e) => OnTextChanged(e);
            tb.Validating += (s, e) => Validating?.Invoke(this, e);
            HookView(tb, false);
            return tb;
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripTextBox { Text = Text };
            item.Attach(t.TextBox);
            return t;
        }
    }
    #endregion

    #region drop-down button, split button, menus
    /// <summary>A button that drops down its items as a menu.</summary>
    public class RadDropDownButtonElement : RadButtonItem
    {
        private readonly RadItemOwnerCollection items = new RadItemOwnerCollection();
        private ContextMenuStrip dropDown;
        public event EventHandler DropDownOpening;
        public event EventHandler DropDownOpened;
        public event EventHandler DropDownClosed;
        /// <summary>
        /// This class never raises this event. Telerik raises it as the drop-down closes.
        /// </summary>
        public event RadPopupClosedEventHandler DropDownClosing;
        public RadDropDownButtonElement()
        {
            ArrowButton = new RadArrowButtonElement();
            ActionButton = new RadButtonElement();
            ArrowButton.Click += (s, e) => ShowDropDown();
        }
        public RadItemOwnerCollection Items => items;
        public RadArrowButtonElement ArrowButton { get; }
        public new RadButtonElement ActionButton { get; }
        public RadDropDownMenu DropDownMenu { get; } = new RadDropDownMenu();
        /// <summary>
        /// ArrowPosition, ShowArrow and ExpandArrowButton are only stored. The view always appends
        /// the arrow glyph after the text, wherever Telerik would place or hide the arrow.
        /// </summary>
        public DropDownButtonArrowPosition ArrowPosition { get; set; }
        public bool ShowArrow { get; set; } = true;
        public bool ExpandArrowButton { get; set; }
        public bool IsPopupOpen => dropDown != null && dropDown.Visible;
        public Size MinDropDownSize { get; set; }

        public virtual void ShowDropDown()
        {
            DropDownOpening?.Invoke(this, EventArgs.Empty);
            dropDown?.Dispose();
            dropDown = RadMenuItemBase.BuildMenu(items.Count > 0 ? items : DropDownMenu.Items);
            dropDown.Closed += (s, e) => DropDownClosed?.Invoke(this, EventArgs.Empty);
            var v = view;
            if (v != null && v.IsHandleCreated) dropDown.Show(v, new Point(0, v.Height));
            else dropDown.Show(Cursor.Position);
            DropDownOpened?.Invoke(this, EventArgs.Empty);
        }
        public virtual void HideDropDown() => dropDown?.Close();

        protected internal override Control CreateView()
        {
            var b = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Text = Text + " \u25BE", Margin = new Padding(1) };
            b.Click += (s, e) => { OnClick(e); ArrowButton.PerformClick(); };
            HookView(b, false);
            return b;
        }
        protected internal override void ApplyToView(RadProperty p)
        {
            base.ApplyToView(p);
            if (p == TextProperty && view is Button b && !viewIsOwner) b.Text = Text + " \u25BE";
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripDropDownButton(Text, Image);
            t.DropDownOpening += (s, e) =>
            {
                DropDownOpening?.Invoke(this, EventArgs.Empty);
                t.DropDownItems.Clear();
                foreach (var i in items) t.DropDownItems.Add(i.CreateToolStripItem());
            };
            t.DropDownItems.Add(new ToolStripSeparator());
            return t;
        }
    }
    public enum DropDownButtonArrowPosition { Right, Left, Top, Bottom }
    public class RadArrowButtonElement : RadButtonElement { public ArrowDirection Direction { get; set; } = ArrowDirection.Down; }

    /// <summary>A button whose main part clicks (or runs the default item) and whose arrow drops down the items.</summary>
    public class RadSplitButtonElement : RadDropDownButtonElement
    {
        public RadItem DefaultItem { get; set; }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
        protected internal override Control CreateView()
        {
            var p = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(1) };
            var main = new Button { AutoSize = true, Text = Text, Margin = Padding.Empty };
            var arrow = new Button { Width = 18, Text = "\u25BE", Margin = Padding.Empty };
            main.Click += (s, e) => { if (DefaultItem != null) DefaultItem.PerformClick(); else OnClick(e); };
            arrow.Click += (s, e) => ArrowButton.PerformClick();
            PropertyChanged += (s, e) => { if (e.PropertyName == "Text") main.Text = Text; };
            p.Controls.Add(main); p.Controls.Add(arrow);
            return p;
        }
    }

    public class RadPopupClosedEventArgs : EventArgs
    {
        public RadPopupCloseReason CloseReason { get; }
        public RadPopupClosedEventArgs(RadPopupCloseReason reason) { CloseReason = reason; }
    }
    public delegate void RadPopupClosedEventHandler(object sender, RadPopupClosedEventArgs args);
    public class RadPopupClosingEventArgs : CancelEventArgs
    {
        public RadPopupCloseReason CloseReason { get; }
        public RadPopupClosingEventArgs(RadPopupCloseReason reason) { CloseReason = reason; }
    }
    public delegate void RadPopupClosingEventHandler(object sender, RadPopupClosingEventArgs args);
    public class RadPopupOpeningEventArgs : CancelEventArgs { }
    public delegate void RadPopupOpeningEventHandler(object sender, CancelEventArgs args);
    public enum RadPopupCloseReason { Mouse, Keyboard, CloseCalled, AppFocusChange, ParentClosed }

    public class RadMenuItemBase : RadButtonItem
    {
        private readonly RadItemOwnerCollection items = new RadItemOwnerCollection();
        public event EventHandler DropDownOpening;
        public event EventHandler DropDownOpened;
        /// <summary>
        /// Unlike the other three events, this one is never raised here. Telerik raises it when the
        /// item's drop-down starts to close.
        /// </summary>
        public event EventHandler DropDownClosing;
        public event EventHandler DropDownClosed;
        public RadItemOwnerCollection Items => items;
        public bool HasChildren => items.Count > 0;
        public RadElement Owner => Parent;
        public RadMenuItemBase HierarchyParent { get; internal set; }
        public bool IsOnDropDown { get; set; }
        public bool IsMainMenuItem { get; set; }
        public bool IsPopupShown { get; internal set; }
        public RadDropDownMenu DropDown { get; } = new RadDropDownMenu();
        /// <summary>
        /// Both bodies are empty, so calling them opens or closes nothing. In Telerik they show and
        /// hide the item's submenu.
        /// </summary>
        public virtual void ShowChildItems() { }
        public virtual void HideChildItems() { }
        protected internal void RaiseDropDownOpening() => DropDownOpening?.Invoke(this, EventArgs.Empty);
        protected internal void RaiseDropDownOpened() => DropDownOpened?.Invoke(this, EventArgs.Empty);
        protected internal void RaiseDropDownClosed() => DropDownClosed?.Invoke(this, EventArgs.Empty);

        /// <summary>Builds a ContextMenuStrip for items.</summary>
        internal static ContextMenuStrip BuildMenu(IEnumerable<RadItem> items)
        {
            var m = new ContextMenuStrip();
            foreach (var i in items) m.Items.Add(i.CreateToolStripItem());
            return m;
        }
    }

    /// <summary>A menu entry: shown as a ToolStripMenuItem.</summary>
    public class RadMenuItem : RadMenuItemBase
    {
        private ToolStripMenuItem menuView;
        public event StateChangedEventHandler ToggleStateChanged;
        public event StateChangingEventHandler ToggleStateChanging;
        private ToggleState toggleState;
        public RadMenuItem() { Items.Changed = (i, op) => FillDropDown(); }
        public RadMenuItem(string text) : this() { Text = text; }
        public RadMenuItem(string text, object tag) : this() { Text = text; Tag = tag; }
        public bool CheckOnClick { get; set; }
        /// <summary>
        /// Neither text reaches the ToolStripMenuItem built below. Telerik shows them next to the
        /// item's text.
        /// </summary>
        public string HintText { get; set; }
        public string DescriptionText { get; set; }
        public Keys ShortcutKeys { get; set; }
        public ToggleState ToggleState
        {
            get => toggleState;
            set
            {
                if (toggleState == value) return;
                var a = new StateChangingEventArgs(toggleState, value, false);
                ToggleStateChanging?.Invoke(this, a);
                if (a.Cancel) return;
                toggleState = value;
                if (menuView != null) menuView.CheckState = ToggleConvert.ToCheck(value);
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
            }
        }
        public bool IsChecked { get => ToggleState == ToggleState.On; set => ToggleState = value ? ToggleState.On : ToggleState.Off; }
        public CheckState CheckState { get => ToggleConvert.ToCheck(ToggleState); set => ToggleState = ToggleConvert.ToToggle(value); }

        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Text, Image) { ToolTipText = ToolTipText, Enabled = Enabled, Visible = Visibility == ElementVisibility.Visible, CheckState = CheckState, Tag = this, ShortcutKeys = IsValidShortcut(ShortcutKeys) ? ShortcutKeys : Keys.None };
            menuView = t;
            t.Click += (s, e) => { if (CheckOnClick) IsChecked = !IsChecked; OnClick(e); };
            t.DropDownOpening += (s, e) => RaiseDropDownOpening();
            t.DropDownOpened += (s, e) => RaiseDropDownOpened();
            t.DropDownClosed += (s, e) => RaiseDropDownClosed();
            FillDropDown();
            return t;
        }
        /// <summary>The shown menu's entries follow the items, also those added after it is shown.</summary>
        private void FillDropDown()
        {
            if (menuView == null) return;
            menuView.DropDownItems.Clear();
            foreach (var i in Items) menuView.DropDownItems.Add(i.CreateToolStripItem());
        }
        private static bool IsValidShortcut(Keys k) => k != Keys.None && (k & Keys.Modifiers) != 0;
        protected internal override Control CreateView()
        {
            var b = new Button { AutoSize = true, Text = Text, FlatStyle = FlatStyle.Flat };
            b.FlatAppearance.BorderSize = 0;
            b.Click += (s, e) =>
            {
                if (Items.Count > 0) { var m = BuildMenu(Items); m.Show(b, new Point(0, b.Height)); }
                else OnClick(e);
            };
            return b;
        }
        protected internal override void ApplyToView(RadProperty p)
        {
            base.ApplyToView(p);
            if (menuView == null) return;
            if (p == TextProperty) menuView.Text = Text;
            else if (p == VisibilityProperty) menuView.Visible = Visibility == ElementVisibility.Visible;
            else if (p == EnabledProperty) menuView.Enabled = Enabled;
            else if (p == ImageProperty) menuView.Image = Image;
        }
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (view == null && menuView != null) ApplyToView(e.Property);
        }
    }

    public class RadMenuSeparatorItem : RadMenuItemBase
    {
        protected internal override ToolStripItem CreateToolStripItem() => new ToolStripSeparator();
        protected internal override Control CreateView() => new Label { Width = 2, Height = 20, BorderStyle = BorderStyle.Fixed3D };
    }
    public class RadMenuHeaderItem : RadMenuItemBase
    {
        public RadMenuHeaderItem() { }
        public RadMenuHeaderItem(string text) { Text = text; }
        protected internal override ToolStripItem CreateToolStripItem() => new ToolStripLabel(Text) { Font = new Font(Control.DefaultFont, FontStyle.Bold) };
    }
    public class RadMenuButtonItem : RadMenuItemBase { }
    public class RadMenuComboItem : RadMenuItemBase
    {
        public RadDropDownListElement ComboBoxElement { get; } = new RadDropDownListElement();
        protected internal override ToolStripItem CreateToolStripItem() => new ToolStripControlHost(ComboBoxElement.GetView());
    }
    public class RadMenuContentItem : RadMenuItemBase
    {
        public RadElement ContentElement { get; set; }
        protected internal override ToolStripItem CreateToolStripItem() => ContentElement != null ? new ToolStripControlHost(ContentElement.GetView()) : new ToolStripLabel(Text);
    }

    /// <summary>The popup of a menu or drop-down (shown as a ContextMenuStrip).</summary>
    public class RadDropDownMenu : Component
    {
        private ContextMenuStrip strip;
        public RadDropDownMenu() { }
        /// <summary>
        /// The owner argument is dropped, unlike Telerik, which keeps it as the menu's owner.
        /// </summary>
        public RadDropDownMenu(RadElement owner) { }
        public RadItemOwnerCollection Items { get; } = new RadItemOwnerCollection();
        public event CancelEventHandler DropDownOpening;
        public event EventHandler DropDownOpened;
        public event RadPopupClosedEventHandler DropDownClosed;
        public event RadPopupClosingEventHandler DropDownClosing;
        public bool IsVisible => strip != null && strip.Visible;
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// ThemeName and both sizes are only stored. The ContextMenuStrip built in Build never gets
        /// them.
        /// </summary>
        public string ThemeName { get; set; }
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }
        public object Tag { get; set; }
        public void Show(Control control, Point location) { Build(); strip.Show(control, location); }
        public void Show(Point screenLocation) { Build(); strip.Show(screenLocation); }
        public void Show(Control control, int x, int y) => Show(control, new Point(x, y));
        public void Show() => Show(Cursor.Position);
        public void Show(RadItem item, int x, int y)
        {
            var v = item.GetView();
            if (v != null && v.IsHandleCreated) Show(v, new Point(x, y)); else Show(Cursor.Position);
        }
        /// <summary>
        /// The reason argument is ignored. DropDownClosed always reports CloseCalled, even when the
        /// strip was closed by mouse or keyboard, whereas Telerik reports the actual reason.
        /// </summary>
        public void ClosePopup(RadPopupCloseReason reason) => strip?.Close();
        public void Hide() => strip?.Close();
        private void Build()
        {
            // Cancel set by a DropDownOpening handler is never read, so the menu always shows,
            // unlike Telerik, where cancelling keeps the popup closed. DropDownClosing is never
            // raised either.
            var ce = new CancelEventArgs();
            DropDownOpening?.Invoke(this, ce);
            strip?.Dispose();
            strip = RadMenuItemBase.BuildMenu(Items);
            var shown = strip;
            strip.Closed += (s, e) => { PopupManager.Default.RemovePopup(shown); DropDownClosed?.Invoke(this, new RadPopupClosedEventArgs(RadPopupCloseReason.CloseCalled)); };
            strip.Opened += (s, e) => { PopupManager.Default.AddPopup(shown); DropDownOpened?.Invoke(this, EventArgs.Empty); };
        }
    }
    #endregion
}
