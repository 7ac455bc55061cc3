// Stand-in for Telerik's WinForms controls (Telerik.WinControls): the element tree.
// An element keeps its values in a small property store; when it is shown it is turned into a
// System.Windows.Forms control (its "view") that follows the element's values.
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
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum DisplayStyle { None, Text, Image, ImageAndText }
    public enum GradientStyles { Solid, Linear, Radial, Glass, OfficeGlass, OfficeGlassRect, Vista, Gel, Lux }
    public enum ValueResetFlags { None = 0, Local = 1, Style = 2, Animation = 4, Binding = 8, All = 0xFFFF }
    public enum RadDropDownStyle { DropDown, DropDownList }
    public enum ElementState { Constructed, Loaded, Disposed }

    /// <summary>A named value slot of an element.</summary>
    public class RadProperty
    {
        public string Name { get; }
        public Type PropertyType { get; }
        public Type OwnerType { get; }
        public object DefaultValue { get; }
        private RadProperty(string name, Type type, Type owner, object defaultValue) { Name = name; PropertyType = type; OwnerType = owner; DefaultValue = defaultValue; }
        public static RadProperty Register(string name, Type propertyType, Type ownerType, RadElementPropertyMetadata metadata)
            => new RadProperty(name, propertyType, ownerType, metadata?.DefaultValue ?? (propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null));
        public override string ToString() => Name;
    }

    public class RadElementPropertyMetadata
    {
        public object DefaultValue { get; }
        public ElementPropertyOptions Options { get; }
        public RadElementPropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public RadElementPropertyMetadata(object defaultValue, ElementPropertyOptions options) { DefaultValue = defaultValue; Options = options; }
    }

    [Flags]
    public enum ElementPropertyOptions { None = 0, AffectsLayout = 1, AffectsMeasure = 2, AffectsArrange = 4, AffectsDisplay = 8, InvalidatesLayout = 16, CanInheritValue = 32 }

    public class RadPropertyChangedEventArgs : EventArgs
    {
        public RadProperty Property { get; }
        public object OldValue { get; }
        public object NewValue { get; }
        public RadPropertyChangedEventArgs(RadProperty property, object oldValue, object newValue) { Property = property; OldValue = oldValue; NewValue = newValue; }
    }
    public delegate void RadPropertyChangedEventHandler(object sender, RadPropertyChangedEventArgs e);

    /// <summary>Base of everything that stores values through RadProperty.</summary>
    public class RadObject : Component, INotifyPropertyChanged
    {
        private readonly Dictionary<RadProperty, object> values = new Dictionary<RadProperty, object>();
        public event PropertyChangedEventHandler PropertyChanged;
        public event RadPropertyChangedEventHandler RadPropertyChanged;

        public virtual object GetValue(RadProperty property)
            => values.TryGetValue(property, out var v) ? v : property.DefaultValue;
        public bool HasLocalValue(RadProperty property) => values.ContainsKey(property);

        public virtual void SetValue(RadProperty property, object value)
        {
            var old = GetValue(property);
            values[property] = value;
            if (!Equals(old, value)) RaisePropertyChanged(property, old, value);
        }

        public void ResetValue(RadProperty property) => ResetValue(property, ValueResetFlags.All);
        /// <summary>
        /// The flags are ignored and any local value is removed, while Telerik resets only the
        /// value sources the flags name, such as style or animation.
        /// </summary>
        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (!values.ContainsKey(property)) return;
            var old = values[property];
            values.Remove(property);
            var now = GetValue(property);
            if (!Equals(old, now)) RaisePropertyChanged(property, old, now);
        }

        private void RaisePropertyChanged(RadProperty property, object old, object value)
        {
            var e = new RadPropertyChangedEventArgs(property, old, value);
            OnPropertyChanged(e);
            RadPropertyChanged?.Invoke(this, e);
            OnNotifyPropertyChanged(property.Name);
        }

        protected virtual void OnPropertyChanged(RadPropertyChangedEventArgs e) { }
        protected virtual void OnNotifyPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        protected virtual void OnNotifyPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);
    }

    /// <summary>The tree an element belongs to: the control that shows it.</summary>
    public class ComponentThemableElementTree
    {
        /// <summary>The control that shows the tree; its Behavior holds the tooltip used for the elements.</summary>
        public ComponentTreeHandlerInfo ComponentTreeHandler => handler ?? (handler = new ComponentTreeHandlerInfo());
        /// <summary>
        /// The handler is made on the first read of ComponentTreeHandler and holds its own ToolTip.
        /// In Telerik the tree handler is the control itself, not a separate holder.
        /// </summary>
        private ComponentTreeHandlerInfo handler;
        public RadControl Control { get; }
        public RootRadElement RootElement { get; }
        public ComponentThemableElementTree(RadControl control, RootRadElement root) { Control = control; RootElement = root; }
        public ComponentThemableElementTree(Control control, RootRadElement root) { HostControl = control; RootElement = root; Control = control as RadControl; }
        internal Control HostControl { get; }

        /// <summary>The innermost element whose view lies under the point (control coordinates).</summary>
        public RadElement GetElementAtPoint(Point point)
        {
            // The walk is depth first and keeps the last hit, so a later sibling or a child wins.
            // An element with no visible view has an empty rectangle and is never found, while
            // Telerik hit-tests every element by its own bounds.
            var host = HostControl ?? Control;
            RadElement best = null;
            void Walk(RadElement e)
            {
                foreach (var c in e.Children)
                {
                    var b = c.ControlBoundingRectangle;
                    if (b.Contains(point)) best = c;
                    Walk(c);
                }
            }
            Walk(RootElement);
            return best;
        }
    }

    public class RadElement : RadObject
    {
        public static readonly RadProperty TextProperty = RadProperty.Register("Text", typeof(string), typeof(RadElement), new RadElementPropertyMetadata(""));
        public static readonly RadProperty VisibilityProperty = RadProperty.Register("Visibility", typeof(ElementVisibility), typeof(RadElement), new RadElementPropertyMetadata(ElementVisibility.Visible));
        public static readonly RadProperty EnabledProperty = RadProperty.Register("Enabled", typeof(bool), typeof(RadElement), new RadElementPropertyMetadata(true));
        public static readonly RadProperty MarginProperty = RadProperty.Register("Margin", typeof(Padding), typeof(RadElement), new RadElementPropertyMetadata(Padding.Empty));
        public static readonly RadProperty PaddingProperty = RadProperty.Register("Padding", typeof(Padding), typeof(RadElement), new RadElementPropertyMetadata(Padding.Empty));
        public static readonly RadProperty MinSizeProperty = RadProperty.Register("MinSize", typeof(Size), typeof(RadElement), new RadElementPropertyMetadata(Size.Empty));
        public static readonly RadProperty MaxSizeProperty = RadProperty.Register("MaxSize", typeof(Size), typeof(RadElement), new RadElementPropertyMetadata(Size.Empty));
        public static readonly RadProperty AutoSizeProperty = RadProperty.Register("AutoSize", typeof(bool), typeof(RadElement), new RadElementPropertyMetadata(true));
        public static readonly RadProperty ShapeProperty = RadProperty.Register("Shape", typeof(ElementShape), typeof(RadElement), new RadElementPropertyMetadata(null));

        private readonly RadElementCollection children;
        private Size size;
        internal Control view;
        /// <summary>True when the view is a control that owns the element (its values live in the control).</summary>
        internal bool viewIsOwner;

        public RadElement()
        {
            children = new RadElementCollection(this);
            CreateChildElements();
        }

        protected virtual void CreateChildElements() { }

        public RadElementCollection Children => children;
        public RadElement Parent { get; internal set; }
        public virtual string Name { get; set; }
        public object Tag { get; set; }
        public virtual string Class { get; set; }
        /// <summary>
        /// The state is Loaded from construction until disposal, while Telerik reports Constructed
        /// until the element joins a loaded tree.
        /// </summary>
        public ElementState ElementState => IsDisposed ? ElementState.Disposed : ElementState.Loaded;
        public bool IsDisposed { get; private set; }

        public virtual string Text
        {
            get => viewIsOwner && view != null ? view.Text : (string)GetValue(TextProperty);
            set { if (viewIsOwner && view != null) view.Text = value; SetValue(TextProperty, value ?? ""); }
        }

        public ElementVisibility Visibility
        {
            get => (ElementVisibility)GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }
        public bool Enabled { get => (bool)GetValue(EnabledProperty); set => SetValue(EnabledProperty, value); }
        public Padding Margin { get => (Padding)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public Padding Padding { get => (Padding)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public Size MinSize { get => (Size)GetValue(MinSizeProperty); set => SetValue(MinSizeProperty, value); }
        public Size MaxSize { get => (Size)GetValue(MaxSizeProperty); set => SetValue(MaxSizeProperty, value); }
        public virtual bool AutoSize { get => (bool)GetValue(AutoSizeProperty); set => SetValue(AutoSizeProperty, value); }
        /// <summary>
        /// Shape is only stored and the view is not clipped to it, unlike Telerik, which paints the
        /// element within the shape.
        /// </summary>
        public ElementShape Shape { get => (ElementShape)GetValue(ShapeProperty); set => SetValue(ShapeProperty, value); }
        /// <summary>
        /// The stretch flags, Alignment, ClipDrawing, ZIndex, PositionOffset and the accessibility
        /// values are only stored and ApplyToView never passes them to the view. In Telerik, layout
        /// and painting use them.
        /// </summary>
        public bool StretchHorizontally { get; set; } = true;
        public bool StretchVertically { get; set; } = true;
        public ContentAlignment Alignment { get; set; }
        public bool ClipDrawing { get; set; }
        public bool ShouldHandleMouseInput { get; set; } = true;
        public bool NotifyParentOnMouseInput { get; set; }
        public bool CanFocus { get; set; }
        public bool IsMouseOver { get; internal set; }
        public bool IsMouseDown { get; internal set; }
        public virtual bool IsFocused => view != null && view.ContainsFocus;
        public bool IsElementVisible => Visibility == ElementVisibility.Visible && (Parent == null || Parent.IsElementVisible);
        public int ZIndex { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public string AccessibilityDescription { get; set; }
        public bool UseDefaultDisabledPaint { get; set; }
        public Point PositionOffset { get; set; }
        public virtual bool RightToLeft { get; set; }

        public Size Size
        {
            get => view != null ? view.Size : size;
            set { size = value; if (view != null && !viewIsOwner) view.Size = value; }
        }
        public Rectangle Bounds => view != null ? view.Bounds : new Rectangle(Point.Empty, size);
        public Rectangle ControlBoundingRectangle
        {
            get
            {
                if (view == null || view.IsDisposed || !view.Visible) return Rectangle.Empty;
                var root = ElementTree?.HostControl ?? ElementTree?.Control;
                if (root == null || root == view) return new Rectangle(Point.Empty, view.Size);
                try { return root.RectangleToClient(view.RectangleToScreen(view.ClientRectangle)); } catch { return view.Bounds; }
            }
        }
        /// <summary>Turns a point in this element's coordinates into screen coordinates.</summary>
        public Point PointToScreen(Point point)
        {
            if (view != null && !view.IsDisposed && view.IsHandleCreated) return view.PointToScreen(point);
            var root = ElementTree?.HostControl ?? ElementTree?.Control;
            if (root == null || root.IsDisposed || !root.IsHandleCreated) return point;
            var b = ControlBoundingRectangle;
            return root.PointToScreen(new Point(b.X + point.X, b.Y + point.Y));
        }
        /// <summary>
        /// DesiredSize is the view's PreferredSize, or the stored size when there is no view, and
        /// Measure does not change it. In Telerik it is the result of measuring.
        /// </summary>
        public SizeF DesiredSize => view != null ? (SizeF)view.PreferredSize : (SizeF)size;

        public virtual ComponentThemableElementTree ElementTree => Parent?.ElementTree;

        public RadElement GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public T FindDescendant<T>() where T : RadElement
        {
            foreach (var c in children)
            {
                if (c is T t) return t;
                var d = c.FindDescendant<T>();
                if (d != null) return d;
            }
            return null;
        }
        public RadElement FindDescendant(Predicate<RadElement> predicate)
        {
            foreach (var c in children)
            {
                if (predicate(c)) return c;
                var d = c.FindDescendant(predicate);
                if (d != null) return d;
            }
            return null;
        }
        public T FindAncestor<T>() where T : RadElement
        {
            for (var p = Parent; p != null; p = p.Parent) if (p is T t) return t;
            return null;
        }
        public IEnumerable<RadElement> ChildrenHierarchy
        {
            get { foreach (var c in children) { yield return c; foreach (var d in c.ChildrenHierarchy) yield return d; } }
        }

        public virtual void Invalidate() { view?.Invalidate(); }
        public void InvalidateMeasure() { view?.PerformLayout(); }
        /// <summary>
        /// The recursive flag is ignored: only this element's view gets a layout pass.
        /// </summary>
        public void InvalidateMeasure(bool recursive) { view?.PerformLayout(); }
        public void InvalidateArrange() { view?.PerformLayout(); }
        public void UpdateLayout() { view?.PerformLayout(); }
        public virtual void Focus() { view?.Focus(); }
        /// <summary>
        /// Measure discards the result of MeasureOverride, and Arrange passes only the size, so
        /// neither one sets DesiredSize or a position here.
        /// </summary>
        public virtual void Measure(SizeF availableSize) => MeasureOverride(availableSize);
        public virtual void Arrange(RectangleF finalRect) => ArrangeOverride(finalRect.Size);
        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            var s = SizeF.Empty;
            foreach (var c in children) { c.Measure(availableSize); s = new SizeF(Math.Max(s.Width, c.DesiredSize.Width), Math.Max(s.Height, c.DesiredSize.Height)); }
            return s;
        }
        protected virtual SizeF ArrangeOverride(SizeF finalSize) => finalSize;
        public virtual void SuspendLayout() { view?.SuspendLayout(); }
        public virtual void ResumeLayout(bool performLayout) { view?.ResumeLayout(performLayout); }
        /// <summary>
        /// The recursive flag is ignored here.
        /// </summary>
        public void ResumeLayout(bool recursive, bool performLayout) { view?.ResumeLayout(performLayout); }
        public virtual void BeginUpdate() { view?.SuspendLayout(); }
        public virtual void EndUpdate() { view?.ResumeLayout(true); RefreshView(); }
        /// <summary>
        /// performUpdate is ignored: EndUpdate always resumes layout and refreshes the view.
        /// </summary>
        public void EndUpdate(bool performUpdate) => EndUpdate();

        protected virtual void DisposeManagedResources() { }
        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                IsDisposed = true;
                DisposeManagedResources();
                foreach (var c in children.ToArray()) c.Dispose();
                if (view != null && !viewIsOwner && !view.IsDisposed) view.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual Type ThemeEffectiveType => GetType();

        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (view != null && !view.IsDisposed) ApplyToView(e.Property);
        }

        protected internal virtual void OnChildrenChanged(RadElement child, ItemsChangeOperation operation) { if (view != null && !viewIsOwner) RefreshView(); }

        #region view (the System.Windows.Forms control that shows the element)

        /// <summary>The control that shows this element (made on first use).</summary>
        public Control GetView()
        {
            if (view == null || view.IsDisposed)
            {
                view = CreateView();
                viewIsOwner = false;
                if (view != null) { ApplyAllToView(); }
            }
            return view;
        }

        internal void BindView(Control control)
        {
            view = control; viewIsOwner = true;
        }

        /// <summary>Builds the control; containers show their children side by side.</summary>
        protected internal virtual Control CreateView()
        {
            var panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(1), Padding = Padding.Empty };
            FillContainer(panel, children);
            return panel;
        }

        internal static void FillContainer(Control panel, IEnumerable<RadElement> items)
        {
            panel.SuspendLayout();
            foreach (Control c in panel.Controls.Cast<Control>().ToArray()) panel.Controls.Remove(c);
            foreach (var item in items)
            {
                var v = item.GetView();
                if (v != null && v.Parent != panel) panel.Controls.Add(v);
            }
            panel.ResumeLayout(true);
        }

        /// <summary>Rebuilds the control's content after the children changed.</summary>
        public virtual void RefreshView()
        {
            if (view == null || view.IsDisposed || viewIsOwner) return;
            if (view is FlowLayoutPanel fp) FillContainer(fp, ViewChildren);
        }

        protected internal virtual IEnumerable<RadElement> ViewChildren => children;
        protected internal virtual bool ShowsTextInView => true;

        protected void ApplyAllToView()
        {
            if (view == null) return;
            ApplyToView(TextProperty); ApplyToView(VisibilityProperty); ApplyToView(EnabledProperty); ApplyToView(MinSizeProperty); ApplyToView(MarginProperty);
            ApplyToView(VisualElement.BackColorProperty); ApplyToView(VisualElement.ForeColorProperty); ApplyToView(VisualElement.FontProperty);
            ApplyToView(RadItem.ToolTipTextProperty); ApplyToView(RadItem.ImageProperty);
        }

        protected internal virtual void ApplyToView(RadProperty p)
        {
            var v = view;
            if (v == null || v.IsDisposed) return;
            if (p == VisibilityProperty) { if (!viewIsOwner) v.Visible = Visibility == ElementVisibility.Visible; }
            else if (p == EnabledProperty) v.Enabled = Enabled;
            else if (p == TextProperty) { if (!viewIsOwner && !(v is FlowLayoutPanel) && ShowsTextInView) v.Text = (string)GetValue(TextProperty); }
            else if (p == MinSizeProperty) { if (!viewIsOwner && MinSize != Size.Empty) v.MinimumSize = MinSize; }
            else if (p == MarginProperty) { if (!viewIsOwner && HasLocalValue(MarginProperty)) v.Margin = Margin; }
            else if (p == VisualElement.BackColorProperty) { if (HasLocalValue(p)) v.BackColor = (Color)GetValue(p); }
            else if (p == VisualElement.ForeColorProperty) { if (HasLocalValue(p)) v.ForeColor = (Color)GetValue(p); }
            else if (p == VisualElement.FontProperty) { if (HasLocalValue(p) && GetValue(p) is Font f) v.Font = f; }
        }
        #endregion
    }


    public enum ItemsChangeOperation { Inserted, Removed, Set, Clearing, Cleared, Sorted }

    /// <summary>The children of an element.</summary>
    public class RadElementCollection : Collection<RadElement>
    {
        private readonly RadElement owner;
        public RadElementCollection(RadElement owner) { this.owner = owner; }
        public RadElement Owner => owner;
        protected override void InsertItem(int index, RadElement item)
        {
            item.Parent?.Children.Remove(item);
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.OnChildrenChanged(item, ItemsChangeOperation.Inserted);
        }
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.Parent = null;
            owner.OnChildrenChanged(item, ItemsChangeOperation.Removed);
        }
        protected override void SetItem(int index, RadElement item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = owner;
            owner.OnChildrenChanged(item, ItemsChangeOperation.Set);
        }
        protected override void ClearItems()
        {
            foreach (var i in this) i.Parent = null;
            base.ClearItems();
            owner.OnChildrenChanged(null, ItemsChangeOperation.Cleared);
        }
        public void AddRange(params RadElement[] items) { foreach (var i in items) Add(i); }
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = RadProperty.Register("BackColor", typeof(Color), typeof(VisualElement), new RadElementPropertyMetadata(Color.Empty));
        public static readonly RadProperty ForeColorProperty = RadProperty.Register("ForeColor", typeof(Color), typeof(VisualElement), new RadElementPropertyMetadata(Color.Empty));
        public static readonly RadProperty FontProperty = RadProperty.Register("Font", typeof(Font), typeof(VisualElement), new RadElementPropertyMetadata(null));
        public static readonly RadProperty SmoothingModeProperty = RadProperty.Register("SmoothingMode", typeof(System.Drawing.Drawing2D.SmoothingMode), typeof(VisualElement), new RadElementPropertyMetadata(System.Drawing.Drawing2D.SmoothingMode.Default));

        public virtual Color BackColor
        {
            get { var c = (Color)GetValue(BackColorProperty); return c.IsEmpty && view != null && viewIsOwner ? view.BackColor : c; }
            set { if (viewIsOwner && view != null) view.BackColor = value; SetValue(BackColorProperty, value); }
        }
        public virtual Color ForeColor
        {
            get { var c = (Color)GetValue(ForeColorProperty); return c.IsEmpty && view != null && viewIsOwner ? view.ForeColor : c; }
            set { if (viewIsOwner && view != null) view.ForeColor = value; SetValue(ForeColorProperty, value); }
        }
        public virtual Font Font
        {
            // Without a local font this falls back to the view's font and then the default control
            // font. Telerik instead inherits the font from the parent element.
            get => (Font)GetValue(FontProperty) ?? view?.Font ?? Control.DefaultFont;
            set { if (viewIsOwner && view != null) view.Font = value; SetValue(FontProperty, value); }
        }
        /// <summary>
        /// Opacity is only stored and is not applied to the view, unlike Telerik, which paints the
        /// element with that transparency.
        /// </summary>
        public virtual float Opacity { get; set; } = 1f;
        /// <summary>
        /// This property neither reads nor writes SmoothingModeProperty, so the two hold separate
        /// values here, while in Telerik the property wraps the registered one.
        /// </summary>
        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get; set; }
        public Color DefaultForeColor => SystemColors.ControlText;
    }

    /// <summary>An element that takes part in the theme (no themes here: a plain visual element).</summary>
    public class RadComponentElement : VisualElement { }

    public enum ElementVisibilityChange { }

    public abstract class ElementShape : Component
    {
        public virtual System.Drawing.Drawing2D.GraphicsPath CreatePath(Rectangle bounds)
        {
            var p = new System.Drawing.Drawing2D.GraphicsPath(); p.AddRectangle(bounds); return p;
        }
        public virtual Region CreateRegion(Rectangle bounds) => new Region(CreatePath(bounds));
    }

    public class RoundRectShape : ElementShape
    {
        public RoundRectShape() { }
        public RoundRectShape(int radius) { Radius = radius; }
        public RoundRectShape(IContainer container) { container?.Add(this); }
        public int Radius { get; set; } = 5;
        public bool BottomLeftRounded { get; set; } = true;
        public bool BottomRightRounded { get; set; } = true;
        public bool TopLeftRounded { get; set; } = true;
        public bool TopRightRounded { get; set; } = true;
        public override System.Drawing.Drawing2D.GraphicsPath CreatePath(Rectangle r)
        {
            var p = new System.Drawing.Drawing2D.GraphicsPath();
            int d = Math.Max(1, Radius * 2);
            if (TopLeftRounded) p.AddArc(r.X, r.Y, d, d, 180, 90); else p.AddLine(r.X, r.Y, r.X, r.Y);
            if (TopRightRounded) p.AddArc(r.Right - d, r.Y, d, d, 270, 90); else p.AddLine(r.Right, r.Y, r.Right, r.Y);
            if (BottomRightRounded) p.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90); else p.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if (BottomLeftRounded) p.AddArc(r.X, r.Bottom - d, d, d, 90, 90); else p.AddLine(r.X, r.Bottom, r.X, r.Bottom);
            p.CloseFigure();
            return p;
        }
    }

    public class EllipseShape : ElementShape
    {
        public override System.Drawing.Drawing2D.GraphicsPath CreatePath(Rectangle bounds)
        {
            var p = new System.Drawing.Drawing2D.GraphicsPath(); p.AddEllipse(bounds); return p;
        }
    }

    /// <summary>The root of a control's element tree.</summary>
    public class RootRadElement : RadElement
    {
        private readonly ComponentThemableElementTree tree;
        public RootRadElement() { }
        internal RootRadElement(Control owner) { tree = new ComponentThemableElementTree(owner, this); }
        public override ComponentThemableElementTree ElementTree => tree;
        public Rectangle ControlBounds { get; set; }
        public bool ApplyShapeToControl { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool EnableElementShadow { get; set; }
    }
}

namespace Telerik.WinControls
{
    public class ComponentTreeHandlerInfo
    {
        public ComponentInputBehavior Behavior { get; } = new ComponentInputBehavior();
    }
    public class ComponentInputBehavior
    {
        public System.Windows.Forms.ToolTip ToolTip { get; } = new System.Windows.Forms.ToolTip();
    }
}
