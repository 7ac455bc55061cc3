// Stand-in for Telerik's WinForms controls: enumerations, primitives, layout panels, paint helpers,
// and the namespaces that the callers only name in using directives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
    public enum SortStyle { None, Ascending, Descending }
}

namespace Telerik.WinControls.Primitives
{
    public class BasePrimitive : VisualElement { }

    public class FillPrimitive : BasePrimitive
    {
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public Color BackColor4 { get; set; }
        /// <summary>
        /// The gradient settings are only stored: the fill reaches the host control as a solid
        /// BackColor, while Telerik paints the gradient they describe.
        /// </summary>
        public GradientStyles GradientStyle { get; set; }
        public int NumberOfColors { get; set; } = 2;
        public float GradientAngle { get; set; }
        public override Color BackColor
        {
            get => base.BackColor;
            set
            {
                base.BackColor = value;
                // the fill of a control's element paints the control's background
                var host = ElementTree?.HostControl;
                if (host != null && Parent?.Parent is RootRadElement) host.BackColor = value;
            }
        }
    }

    public class TextBoxFillPrimitive : FillPrimitive { }

    public class BorderPrimitive : BasePrimitive
    {
        public Color ForeColor2 { get; set; }
        public Color ForeColor3 { get; set; }
        public Color ForeColor4 { get; set; }
        public float Width { get; set; } = 1f;
        public GradientStyles GradientStyle { get; set; }
        public BorderBoxStyle BoxStyle { get; set; }
        public Color InnerColor { get; set; }
    }
    public enum BorderBoxStyle { SingleBorder, FourBorders, OuterInnerBorders }

    public class TextPrimitive : BasePrimitive
    {
        public ContentAlignment TextAlignment { get; set; }
        public bool TextWrap { get; set; }
    }

    public class ImagePrimitive : BasePrimitive
    {
        public Image Image { get; set; }
        public ImageLayout ImageLayout { get; set; }
    }

    public class ArrowPrimitive : BasePrimitive
    {
        public ArrowDirection Direction { get; set; }
    }
}

namespace Telerik.WinControls.Layouts
{
    public enum Dock { Left, Top, Right, Bottom, Fill }

    /// <summary>Lays its children one after another (shown as a flow panel).</summary>
    public class StackLayoutPanel : LayoutPanel
    {
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        /// <summary>
        /// EqualChildrenWidth, EqualChildrenHeight and ChildrenForcedSize are only stored, and the
        /// flow panel keeps each child's own size. Telerik sizes the children equally or to the
        /// forced size.
        /// </summary>
        public bool EqualChildrenWidth { get; set; }
        public bool EqualChildrenHeight { get; set; }
        public int ChildrenForcedSize { get; set; }
        protected internal override Control CreateView()
        {
            var p = (FlowLayoutPanel)base.CreateView();
            p.FlowDirection = Orientation == Orientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            return p;
        }
    }

    public class LayoutPanel : RadElement { }

    /// <summary>Docks each child to a side (shown as docked controls in a panel).</summary>
    public class DockLayoutPanel : LayoutPanel
    {
        /// <summary>
        /// Docks are kept in a static dictionary keyed by element, not as a property of the element
        /// as in Telerik. GetDock gives Left for an element whose dock was never set.
        /// </summary>
        private static readonly Dictionary<RadElement, Dock> docks = new Dictionary<RadElement, Dock>();
        public bool LastChildFill { get; set; } = true;
        public static void SetDock(RadElement element, Dock dock) { docks[element] = dock; }
        public static Dock GetDock(RadElement element) => docks.TryGetValue(element, out var d) ? d : Dock.Left;
        protected internal override Control CreateView()
        {
            var p = new Panel { AutoSize = false, Height = 22 };
            Fill(p);
            return p;
        }
        public override void RefreshView() { if (view is Panel p && !viewIsOwner) Fill(p); }
        private void Fill(Panel p)
        {
            p.Controls.Clear();
            var list = Children.ToList();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var v = list[i].GetView();
                if (v == null) continue;
                var d = GetDock(list[i]);
                v.Dock = LastChildFill && i == list.Count - 1 ? DockStyle.Fill
                    : d == Dock.Left ? DockStyle.Left : d == Dock.Right ? DockStyle.Right : d == Dock.Top ? DockStyle.Top : d == Dock.Bottom ? DockStyle.Bottom : DockStyle.Fill;
                p.Controls.Add(v);
            }
        }
    }

    public class WrapLayoutPanel : StackLayoutPanel { }
    public class BoxLayout : StackLayoutPanel { }
}

namespace Telerik.WinControls.Paint
{
    public class RadGdiGraphics : IDisposable
    {
        private static readonly Bitmap bmp = new Bitmap(1, 1);
        private readonly Graphics graphics;
        public RadGdiGraphics(Graphics g) { graphics = g; }
        public Graphics UnderlayGraphics => graphics;
        public static Graphics MeasurementGraphics { get; } = Graphics.FromImage(bmp);
        public void Dispose() { }
    }
}

namespace Telerik.WinControls.Styles { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.Design { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Design
{
    /// <summary>Designer-time editor of list items (kept for derived editors; it has no design surface here).</summary>
    public class RadListControlCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        public RadListControlCollectionEditor(Type type) : base(type) { }
        protected override Type[] CreateNewItemTypes() => new[] { typeof(Telerik.WinControls.UI.RadListDataItem) };
    }
}
namespace Telerik.WinControls.UI.Markup { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Presentation { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.StyleRepository { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.StylingPropertyGridControl { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Gallery { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Calendar { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.ConversationalUI { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.TreeList { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.RadPageView { internal static class NamespaceMarker { } }
namespace Telerik.InkControls { internal static class NamespaceMarker { } }
namespace Telerik.ReportViewer.WinForms { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.Themes { internal static class NamespaceMarker { } }
