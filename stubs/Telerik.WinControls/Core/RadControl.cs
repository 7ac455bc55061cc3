// Stand-in for Telerik's WinForms controls (Telerik.WinControls): the base control that shows an
// element tree. Controls with a System.Windows.Forms counterpart derive from that counterpart
// instead and get the same element-tree members from RadControlMembers.cs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadControl : ScrollableControl, ISupportInitialize
    {
        public static bool EnableDpiScaling { get; set; } = true;
        public static bool EnableRadAutoScale { get; set; } = true;

        private RootRadElement rootElement;
        private FlowLayoutPanel content;

        public RadControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Browsable(false)]
        public RootRadElement RootElement
        {
            get
            {
                if (rootElement == null)
                {
                    rootElement = new RootRadElement(this);
                    CreateChildItems(rootElement);
                    rootElement.BindView(this);
                }
                return rootElement;
            }
        }
        public ComponentThemableElementTree ElementTree => RootElement.ElementTree;
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        /// <summary>
        /// ThemeName is only stored and no theme is applied, unlike Telerik, which styles the
        /// control from the named theme.
        /// </summary>
        public string ThemeName { get; set; }
        public virtual string ThemeClassName { get => GetType().FullName; set { } }
        public bool EnableTheming { get; set; } = true;
        public bool AllowShowFocusCues { get; set; }
        public bool EnableGestures { get; set; }
        public bool EnableAnalytics { get; set; }
        public bool EnableKeyMap { get; set; }
        public ImageList ImageList { get; set; }
        public Size SmallImageScalingSize { get; set; }

        protected virtual void CreateChildItems(RadElement parent) { }

        /// <summary>Shows the elements of the tree (those that have no control of their own) in a flow panel.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShowElements();
        }

        protected virtual void ShowElements()
        {
            if (RootElement.Children.Count == 0) return;
            if (content == null)
            {
                content = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = false, WrapContents = false, BackColor = Color.Transparent };
                Controls.Add(content);
                content.SendToBack();
            }
            RadElement.FillContainer(content, RootElement.Children);
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void LoadElementTree() { }
        public virtual void LoadElementTree(Size size) { }
        public void SuspendUpdate() => SuspendLayout();
        public void ResumeUpdate() => ResumeLayout(true);
    }
}
