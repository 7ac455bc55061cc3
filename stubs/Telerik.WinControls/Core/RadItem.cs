// Stand-in for Telerik's WinForms controls (Telerik.WinControls): items (clickable elements) and
// the collections that hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadItem : RadComponentElement
    {
        public static readonly RadProperty ToolTipTextProperty = RadProperty.Register("ToolTipText", typeof(string), typeof(RadItem), new RadElementPropertyMetadata(null));
        public static readonly RadProperty ImageProperty = RadProperty.Register("Image", typeof(Image), typeof(RadItem), new RadElementPropertyMetadata(null));
        private static readonly ToolTip toolTip = new ToolTip();

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler MouseHover;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler TextChanged;
        public event TextChangingEventHandler TextChanging;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;

        public string ToolTipText { get => (string)GetValue(ToolTipTextProperty); set => SetValue(ToolTipTextProperty, value); }
        public virtual Image Image { get => (Image)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public bool AutoToolTip { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// No code in this stub watches the keyboard for these shortcuts, so pressing one never
        /// clicks the item; in Telerik, a matching key combination performs the item's click.
        /// </summary>
        public RadShortcutCollection Shortcuts { get; } = new RadShortcutCollection();
        public bool ShowBorder { get; set; } = true;
        public virtual DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.Overlay;
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public virtual ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool TextWrap { get; set; }
        /// <summary>
        /// ImageIndex and ImageKey are only stored here: ApplyToView sets the view's image only
        /// from Image, so they never pick a picture, whereas Telerik uses them to take the image
        /// from the owning control's ImageList.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public string ImageKey { get; set; }
        public bool UseMnemonic { get; set; } = true;
        public string KeyTip { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowDrop { get; set; }
        public bool Capture { get; set; }
        public bool IsPressed { get; protected set; }
        public bool IsDisposing { get; private set; }
        protected override void Dispose(bool disposing) { IsDisposing = true; base.Dispose(disposing); }
        public int Index => Parent?.Children.IndexOf(this) ?? -1;

        public virtual void PerformClick() => OnClick(EventArgs.Empty);
        protected virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);
        protected virtual void OnDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        protected virtual void OnMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected virtual void OnMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected virtual void OnMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        protected virtual void OnMouseEnter(EventArgs e) => MouseEnter?.Invoke(this, e);
        protected virtual void OnMouseLeave(EventArgs e) => MouseLeave?.Invoke(this, e);
        protected virtual void OnKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        protected virtual void OnKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        protected virtual void OnKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
        protected virtual void OnTextChanged(EventArgs e) => TextChanged?.Invoke(this, e);
        protected virtual void OnTextChanging(TextChangingEventArgs e) => TextChanging?.Invoke(this, e);
        protected virtual void OnGotFocus(EventArgs e) => GotFocus?.Invoke(this, e);
        protected virtual void OnLostFocus(EventArgs e) => LostFocus?.Invoke(this, e);

        public override string Text
        {
            get => base.Text;
            set
            {
                var old = base.Text;
                if (old == value) return;
                var args = new TextChangingEventArgs(old, value);
                OnTextChanging(args);
                if (args.Cancel) return;
                base.Text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>Wires the mouse/keyboard events of a view to this item.</summary>
        protected internal void HookView(Control c, bool click = true)
        {
            if (click) c.Click += (s, e) => OnClick(e);
            c.DoubleClick += (s, e) => OnDoubleClick(e);
            c.MouseDown += (s, e) => { IsMouseDown = true; OnMouseDown(e); };
            c.MouseUp += (s, e) => { IsMouseDown = false; OnMouseUp(e); };
            c.MouseMove += (s, e) => OnMouseMove(e);
            c.MouseEnter += (s, e) => { IsMouseOver = true; OnMouseEnter(e); };
            c.MouseLeave += (s, e) => { IsMouseOver = false; OnMouseLeave(e); };
            c.KeyDown += (s, e) => OnKeyDown(e);
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.GotFocus += (s, e) => OnGotFocus(e);
            c.LostFocus += (s, e) => OnLostFocus(e);
        }

        /// <summary>The menu/strip form of the item (used by menus, status strips and drop-downs).</summary>
        protected internal virtual ToolStripItem CreateToolStripItem()
        {
            return new ToolStripControlHost(GetView()) { AutoSize = true };
        }

        protected internal override Control CreateView()
        {
            if (Children.Count > 0) return base.CreateView();
            var l = new Label { AutoSize = true, Text = Text };
            HookView(l);
            return l;
        }

        protected internal override void ApplyToView(RadProperty p)
        {
            base.ApplyToView(p);
            var v = view;
            if (v == null || v.IsDisposed) return;
            if (p == ToolTipTextProperty) toolTip.SetToolTip(v, ToolTipText);
            else if (p == ImageProperty)
            {
                if (v is ButtonBase b) { b.Image = Image; if (Image != null && !string.IsNullOrEmpty(Text)) b.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText; }
                else if (v is Label l) { l.Image = Image; if (Image != null) l.ImageAlign = ContentAlignment.MiddleLeft; }
            }
        }
    }

    public class TextChangingEventArgs : CancelEventArgs
    {
        public string OldValue { get; }
        public string NewValue { get; set; }
        public bool IsInitiatedByUser { get; }
        public TextChangingEventArgs(string oldValue, string newValue) { OldValue = oldValue; NewValue = newValue; }
        public TextChangingEventArgs(string oldValue, string newValue, bool cancel) : this(oldValue, newValue) { Cancel = cancel; }
    }
    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    /// <summary>Keyboard shortcut of an item.</summary>
    public class RadShortcut
    {
        public Keys Modifiers { get; }
        public Keys[] KeyMappings { get; }
        public RadShortcut(Keys modifiers, params Keys[] mappings) { Modifiers = modifiers; KeyMappings = mappings; }
        public bool Ctrl => (Modifiers & Keys.Control) != 0;
        public bool Alt => (Modifiers & Keys.Alt) != 0;
        public bool Shift => (Modifiers & Keys.Shift) != 0;
        public string GetDisplayText()
        {
            var parts = new List<string>();
            if (Ctrl) parts.Add("Ctrl"); if (Alt) parts.Add("Alt"); if (Shift) parts.Add("Shift");
            parts.AddRange(KeyMappings.Select(k => k.ToString()));
            return string.Join("+", parts);
        }
        public bool IsMappingKey(Keys key) => KeyMappings.Contains(key);
        public override string ToString() => GetDisplayText();
    }
    public class RadShortcutCollection : Collection<RadShortcut> { }

    /// <summary>Items of an owner element (a ribbon group, a button group, a drop-down...).</summary>
    public class RadItemCollection : Collection<RadItem>
    {
        internal Action<RadItem, ItemsChangeOperation> Changed;
        public event ItemChangedDelegate ItemsChanged;
        public Type[] ItemTypes { get; set; }
        public Type[] ExcludedTypes { get; set; }
        public RadItemCollection() { }
        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(item, ItemsChangeOperation.Inserted);
            ItemsChanged?.Invoke(this, item, ItemsChangeOperation.Inserted);
        }
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            Changed?.Invoke(item, ItemsChangeOperation.Removed);
            ItemsChanged?.Invoke(this, item, ItemsChangeOperation.Removed);
        }
        protected override void SetItem(int index, RadItem item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(item, ItemsChangeOperation.Set);
            ItemsChanged?.Invoke(this, item, ItemsChangeOperation.Set);
        }
        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(null, ItemsChangeOperation.Cleared);
            ItemsChanged?.Invoke(this, null, ItemsChangeOperation.Cleared);
        }
        public void AddRange(params RadItem[] items) { foreach (var i in items) Add(i); }
        public void AddRange(IEnumerable<RadItem> items) { foreach (var i in items.ToList()) Add(i); }
        public RadItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public RadItem First => Count > 0 ? this[0] : null;
        public RadItem Last => Count > 0 ? this[Count - 1] : null;
        public void Sort(IComparer<RadItem> comparer)
        {
            var l = this.ToList(); l.Sort(comparer);
            var ch = Changed; Changed = null;
            try { Clear(); foreach (var i in l) Add(i); } finally { Changed = ch; }
            Changed?.Invoke(null, ItemsChangeOperation.Sorted);
        }
    }
    public delegate void ItemChangedDelegate(RadItemCollection changed, RadItem target, ItemsChangeOperation operation);

    /// <summary>Items that also become children of their owner element (so item.Parent is the owner).</summary>
    public class RadItemOwnerCollection : RadItemCollection
    {
        private RadElement owner;
        public RadElement Owner { get => owner; set => owner = value; }
        public RadItemOwnerCollection() { }
        public RadItemOwnerCollection(RadElement owner) { this.owner = owner; }
        protected override void InsertItem(int index, RadItem item)
        {
            if (owner != null)
            {
                int at = index < Count ? owner.Children.IndexOf(this[index]) : -1;
                if (at < 0) owner.Children.Add(item); else owner.Children.Insert(at, item);
            }
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            if (owner != null) owner.Children.Remove(this[index]);
            base.RemoveItem(index);
        }
        protected override void SetItem(int index, RadItem item)
        {
            if (owner != null)
            {
                int at = owner.Children.IndexOf(this[index]);
                if (at >= 0) owner.Children[at] = item; else owner.Children.Add(item);
            }
            base.SetItem(index, item);
        }
        protected override void ClearItems()
        {
            if (owner != null) foreach (var i in this) owner.Children.Remove(i);
            base.ClearItems();
        }
    }

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        public string ToolTipText { get; set; }
        public object Item { get; }
        public Point Offset { get; set; }
        public Size ToolTipSize { get; set; }
        public ToolTipTextNeededEventArgs(object item) { Item = item; }
        public ToolTipTextNeededEventArgs(object item, string text) { Item = item; ToolTipText = text; }
    }
    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);
}
