// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): forms, built on Form.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>Base of RadForm and RadRibbonForm: a Form with an element tree.</summary>
    public partial class RadFormControlBase : Form
    {
        private RadFormElement formElement;
        protected virtual void CreateChildItems(RadElement parent)
        {
            formElement = new RadFormElement();
            parent.Children.Add(formElement);
        }
        public RadFormElement FormElement { get { var r = RootElement; return formElement; } }
        /// <summary>
        /// AllowResize is never read in this stub, so the form can always be resized, whereas
        /// Telerik's forms block resizing when it is false.
        /// </summary>
        public bool AllowResize { get; set; } = true;
        public new bool IsMdiContainer { get => base.IsMdiContainer; set => base.IsMdiContainer = value; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (formElement != null) formElement.TitleBar.SetTextSilently(Text);
        }
    }

    public class RadForm : RadFormControlBase
    {
        public RadForm() { }
    }

    public class RadFormElement : RadItem
    {
        public RadFormTitleBarElement TitleBar { get; } = new RadFormTitleBarElement();
        public RadFormBorderPrimitive Border { get; } = new RadFormBorderPrimitive();
        public RadFormElement() { Children.Add(TitleBar); Children.Add(Border); }
    }
    public class RadFormBorderPrimitive : BorderPrimitive { }

    public class RadFormTitleBarElement : RadItem
    {
        public FillPrimitive FillPrimitive { get; } = new FillPrimitive();
        public RadImageButtonElement CloseButton { get; } = new RadImageButtonElement();
        public RadImageButtonElement MinimizeButton { get; } = new RadImageButtonElement();
        public RadImageButtonElement MaximizeButton { get; } = new RadImageButtonElement();
        public RadImageButtonElement HelpButton { get; } = new RadImageButtonElement();
        public RadFormTitleBarElement() { Children.Add(FillPrimitive); }
        internal void SetTextSilently(string text) => SetValue(TextProperty, text);
    }

    public class RadImageButtonElement : RadButtonElement { }

    /// <summary>The main window with a ribbon (the ribbon is a RadRibbonBar control docked at the top).</summary>
    public class RadRibbonForm : RadFormControlBase
    {
        private RadRibbonBar ribbonBar;
        public RadRibbonForm() { }
        /// <summary>
        /// AllowAero is only stored and never changes how the window is drawn, whereas Telerik uses
        /// it to choose Aero-style window chrome.
        /// </summary>
        public bool AllowAero { get; set; }
        public RadRibbonBar RibbonBar
        {
            get => ribbonBar ?? Controls.OfType<RadRibbonBar>().FirstOrDefault();
            set
            {
                ribbonBar = value;
                if (value != null && !Controls.Contains(value)) { value.Dock = DockStyle.Top; Controls.Add(value); }
            }
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadRibbonBar rb && ribbonBar == null) ribbonBar = rb;
        }
    }

    /// <summary>A form whose outline follows a shape.</summary>
    public partial class ShapedForm : Form
    {
        private ElementShape shape;
        public ElementShape Shape
        {
            get => shape;
            set { shape = value; ApplyShape(); }
        }
        /// <summary>
        /// BorderColor and BorderWidth are only stored, and nothing here paints a border along the
        /// shape, whereas Telerik's ShapedForm draws one.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Black;
        public int BorderWidth { get; set; } = 1;
        public bool AllowResize { get; set; } = true;
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ApplyShape(); }
        private void ApplyShape()
        {
            if (shape == null || Width <= 0 || Height <= 0) return;
            Region = shape.CreateRegion(new Rectangle(Point.Empty, Size));
        }
    }

    /// <summary>A caption bar control (for shaped forms): shows the text and moves the form when dragged.</summary>
    public partial class RadTitleBar : Panel
    {
        private Point dragStart;
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button close = new Button { Dock = DockStyle.Right, Width = 26, Text = "x", FlatStyle = FlatStyle.Flat };
        public event EventHandler Close;
        /// <summary>
        /// This stub has only a close button, so Minimize and MaximizeRestore are never raised,
        /// whereas Telerik's title bar has minimize and maximize buttons that raise them.
        /// </summary>
        public event EventHandler Minimize;
        public event EventHandler MaximizeRestore;
        public RadTitleBar()
        {
            Height = 24;
            Controls.Add(caption); Controls.Add(close);
            close.Click += (s, e) => { Close?.Invoke(this, EventArgs.Empty); FindForm()?.Close(); };
            caption.MouseDown += (s, e) => dragStart = e.Location;
            caption.MouseMove += (s, e) =>
            {
                var f = FindForm();
                if (e.Button == MouseButtons.Left && f != null) f.Location = new Point(f.Left + e.X - dragStart.X, f.Top + e.Y - dragStart.Y);
            };
        }
        protected virtual void CreateChildItems(RadElement parent) { }
        public override string Text { get => caption.Text; set { base.Text = value; caption.Text = value; } }
        public bool AllowResize { get; set; }
        public bool CanManageOwnerForm { get; set; } = true;
    }
}
