// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI.Docking): RadDock built on
// panels and tab controls. Documents are tabs of a TabControl in the middle; tool windows are tabs
// of tab controls docked to the sides (with splitters); floating windows are small forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Telerik.WinControls.UI.Docking
{
    public enum DockState { Docked, TabbedDocument, Hidden, AutoHide, Floating }
    [Flags] public enum AllowedDockState { None = 0, Docked = 1, TabbedDocument = 2, Hidden = 4, AutoHide = 8, Floating = 16, All = 31 }
    public enum DockPosition { Left, Top, Right, Bottom, Fill }
    public enum DockType { ToolWindow, Document }
    public enum DockWindowCloseAction { Close, Hide, CloseAndDispose }
    public enum DocumentCloseActivation { Default, FirstInZOrder }
    public enum ContextMenuType { DockWindow, ActiveWindowList }

    public class DockWindowEventArgs : EventArgs
    {
        public DockWindowEventArgs(DockWindow window) { DockWindow = window; }
        public DockWindow DockWindow { get; }
    }
    public delegate void DockWindowEventHandler(object sender, DockWindowEventArgs e);
    public class DockWindowCancelEventArgs : CancelEventArgs
    {
        public DockWindowCancelEventArgs(DockWindow oldWindow, DockWindow newWindow) { OldWindow = oldWindow; NewWindow = newWindow; }
        public DockWindowCancelEventArgs(DockWindow window) : this(null, window) { }
        public DockWindow OldWindow { get; }
        public DockWindow NewWindow { get; }
    }
    public delegate void DockWindowCancelEventHandler(object sender, DockWindowCancelEventArgs e);
    public class AutoHideWindowDisplayingEventArgs : DockWindowCancelEventArgs
    {
        public AutoHideWindowDisplayingEventArgs(DockWindow window, DockPosition position) : base(window) { DisplayPosition = position; }
        public DockPosition DisplayPosition { get; }
    }
    public delegate void AutoHideWindowDisplayingEventHandler(object sender, AutoHideWindowDisplayingEventArgs e);
    public class ContextMenuDisplayingEventArgs : CancelEventArgs
    {
        public ContextMenuDisplayingEventArgs(DockWindow window, List<RadMenuItemBase> items) { DockWindow = window; MenuItems = items; }
        public DockWindow DockWindow { get; }
        public List<RadMenuItemBase> MenuItems { get; }
        public ContextMenuType MenuType { get; set; } = ContextMenuType.DockWindow;
        public Point DisplayPosition { get; set; }
        public DocumentTabStrip DocumentStrip => DockWindow?.DockTabStrip as DocumentTabStrip;
    }
    public delegate void ContextMenuDisplayingEventHandler(object sender, ContextMenuDisplayingEventArgs e);

    /// <summary>Builds and shows the context menus of the dock.</summary>
    public class ContextMenuService
    {
        public event ContextMenuDisplayingEventHandler ContextMenuDisplaying;
        public bool AllowActiveWindowListContextMenu { get; set; } = true;
        public bool AllowDocumentContextMenu { get; set; } = true;
        public bool AllowToolContextMenu { get; set; } = true;
        /// <summary>
        /// This stub never reads the three Allow flags above, so menus show whatever they are set
        /// to. Telerik's service suppresses the matching menu when a flag is false.
        /// </summary>
        internal void Show(DockWindow window, Control at, Point p, List<RadMenuItemBase> items)
        {
            var a = new ContextMenuDisplayingEventArgs(window, items) { DisplayPosition = p };
            ContextMenuDisplaying?.Invoke(this, a);
            if (a.Cancel || items.Count == 0) return;
            RadMenuItemBase.BuildMenu(items).Show(at, p);
        }
    }

    /// <summary>A window of the dock: a panel holding the window's controls.</summary>
    public class DockWindow : Panel
    {
        private DockState dockState = DockState.Docked;
        private Image image;
        public DockWindow() { Dock = DockStyle.Fill; }
        public DockWindow(string text) : this() { Text = text; }
        public RadDock DockManager { get; internal set; }
        public virtual DockType DockType => DockType.ToolWindow;
        public DockState DockState
        {
            get => dockState;
            set { if (dockState == value) return; dockState = value; DockManager?.SetState(this, value); }
        }
        public DockState PreviousDockState { get; internal set; }
        public AllowedDockState AllowedDockState { get; set; } = AllowedDockState.All;
        public DockWindowCloseAction CloseAction { get; set; } = DockWindowCloseAction.CloseAndDispose;
        public Image Image { get => image; set { image = value; } }
        public string ToolTipText { get; set; }
        public Size DefaultFloatingSize { get; set; } = new Size(300, 300);
        public TabPage TabPage { get; internal set; }
        public Control DockTabStrip => TabPage?.Parent as TabControl;
        public FloatingWindow FloatingParent { get; internal set; }
        public bool IsInFloatingMode => dockState == DockState.Floating && FloatingParent != null;
        public override string Text { get => base.Text; set { base.Text = value; if (TabPage != null) TabPage.Text = value; if (FloatingParent != null) FloatingParent.Text = value; } }
        public void AutoHide() => DockState = DockState.AutoHide;
        public void Float() => DockState = DockState.Floating;
        public void DockTo(DockWindow target, DockPosition position) => DockManager?.DockWindow(this, target, position);
        public new void Show() { if (dockState == DockState.Hidden) DockState = PreviousDockState == DockState.Hidden ? DockState.Docked : PreviousDockState; base.Show(); }
        public new void Hide() => DockState = DockState.Hidden;
        public void Close() => DockManager?.CloseWindow(this);
        public void EnsureVisible() => DockManager?.ActivateWindow(this);
        internal DockPosition Position { get; set; } = DockPosition.Left;
    }

    public class ToolWindow : DockWindow
    {
        public ToolWindow() { }
        public ToolWindow(string text) : base(text) { }
    }
    public class DocumentWindow : DockWindow
    {
        public DocumentWindow() { }
        public DocumentWindow(string text) : base(text) { }
        public override DockType DockType => DockType.Document;
    }
    /// <summary>A window that hosts a control (often a form).</summary>
    public class HostWindow : DockWindow
    {
        public HostWindow() { }
        public HostWindow(Control content) { LoadContent(content); }
        public HostWindow(Control content, DockType dockType) { LoadContent(content); this.dockType = dockType; }
        private DockType dockType = DockType.ToolWindow;
        public override DockType DockType => dockType;
        public Control Content { get; private set; }
        public Form MdiChild => Content as Form;
        public void LoadContent(Control content)
        {
            Content = content;
            if (content is Form f) { f.TopLevel = false; f.FormBorderStyle = FormBorderStyle.None; f.Visible = true; }
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Text = content.Text;
        }
    }
    public class DockWindowPlaceholder : DockWindow { public string DockWindowName { get; set; } public string DockWindowText { get; set; } }

    public class DocumentTabStrip : TabControl
    {
        public DocumentTabStrip() { Dock = DockStyle.Fill; }
        public DockWindow ActiveWindow => (SelectedTab?.Controls.OfType<DockWindow>().FirstOrDefault());
        public IEnumerable<DockWindow> Windows => TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<DockWindow>());
    }
    public class ToolTabStrip : TabControl
    {
        public ToolTabStrip() { Dock = DockStyle.Fill; }
        public DockWindow ActiveWindow => (SelectedTab?.Controls.OfType<DockWindow>().FirstOrDefault());
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
        /// <summary>
        /// Only stored in this stub, which draws no caption bar above the tool tabs, unlike
        /// Telerik's ToolTabStrip.
        /// </summary>
        public bool CaptionVisible { get; set; }
    }
    public class DocumentContainer : Panel { public DocumentContainer() { Dock = DockStyle.Fill; } }

    public class FloatingWindow : Form
    {
        public FloatingWindow(RadDock owner) { DockManager = owner; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; }
        public RadDock DockManager { get; }
        public IEnumerable<DockWindow> DockWindows => Controls.OfType<DockWindow>();
    }

    public class DocumentManager
    {
        private readonly RadDock dock;
        internal DocumentManager(RadDock dock) { this.dock = dock; }
        public DockWindow ActiveDocument => dock.documents.ActiveWindow;
        public DockWindow[] DocumentArray => dock.AllWindows.Where(w => w.DockState == DockState.TabbedDocument).ToArray();
        public IEnumerable<DockWindow> DocumentEnumerator => DocumentArray;
        /// <summary>
        /// This stub only stores DocumentCloseActivation and BoldActiveDocument. Closing a document
        /// leaves whichever tab the TabControl selects next, and no tab is drawn bold, unlike
        /// Telerik's RadDock.
        /// </summary>
        public DocumentCloseActivation DocumentCloseActivation { get; set; }
        public bool BoldActiveDocument { get; set; }
        /// <summary>
        /// This stub returns the same order as DocumentArray, while Telerik's DocumentManager lists
        /// the documents in their activation z-order.
        /// </summary>
        public DockWindow[] DocumentArrayZOrdered => DocumentArray;
    }

    /// <summary>The dock: documents in the middle, tool windows at the sides.</summary>
    public class RadDock : RadControl
    {
        internal readonly DocumentTabStrip documents = new DocumentTabStrip();
        private readonly DocumentContainer documentContainer = new DocumentContainer();
        private readonly Dictionary<DockPosition, ToolTabStrip> sides = new Dictionary<DockPosition, ToolTabStrip>();
        private readonly Dictionary<DockPosition, Splitter> splitters = new Dictionary<DockPosition, Splitter>();
        private readonly List<DockWindow> windows = new List<DockWindow>();
        private readonly ContextMenuService menuService = new ContextMenuService();
        private DockWindow activeWindow;
        private bool loading;
        public event DockWindowEventHandler ActiveWindowChanged;
        public event DockWindowCancelEventHandler ActiveWindowChanging;
        public event DockWindowCancelEventHandler DockWindowClosing;
        public event DockWindowEventHandler DockWindowClosed;
        public event DockWindowEventHandler DockWindowAdded;
        public event DockWindowEventHandler DockWindowRemoved;
        public event DockWindowEventHandler DockStateChanged;
        public event DockWindowCancelEventHandler DockStateChanging;
        public event AutoHideWindowDisplayingEventHandler AutoHideWindowDisplaying;
        public event DockWindowEventHandler AutoHideWindowDisplayed;
        public event DockWindowCancelEventHandler AutoHideWindowHiding;
        public event DockWindowEventHandler AutoHideWindowHidden;
        public event EventHandler LoadedFromXml;

        public RadDock()
        {
            DocumentManager = new DocumentManager(this);
            documentContainer.Controls.Add(documents);
            Controls.Add(documentContainer);
            foreach (var p in new[] { DockPosition.Left, DockPosition.Right, DockPosition.Top, DockPosition.Bottom })
            {
                var strip = new ToolTabStrip { Dock = p == DockPosition.Left ? DockStyle.Left : p == DockPosition.Right ? DockStyle.Right : p == DockPosition.Top ? DockStyle.Top : DockStyle.Bottom, Width = 250, Height = 200, Visible = false, Alignment = TabAlignment.Bottom };
                var sp = new Splitter { Dock = strip.Dock, Visible = false };
                sides[p] = strip; splitters[p] = sp;
                Controls.Add(sp); Controls.Add(strip);
                strip.SelectedIndexChanged += (s, e) => { var w = strip.ActiveWindow; if (w != null) SetActive(w); };
                strip.MouseUp += (s, e) => TabMenu(strip, e);
            }
            documents.SelectedIndexChanged += (s, e) => { var w = documents.ActiveWindow; if (w != null) SetActive(w); };
            documents.MouseUp += (s, e) => TabMenu(documents, e);
            documents.MouseDown += (s, e) => { if (e.Button == MouseButtons.Middle) { var w = WindowAt(documents, e.Location); if (w != null) CloseWindow(w); } };
        }

        public DocumentManager DocumentManager { get; }
        public DocumentContainer MainDocumentContainer => documentContainer;
        public IEnumerable<DockWindow> DockWindows => windows.ToList();
        internal IEnumerable<DockWindow> AllWindows => windows;
        public IEnumerable<FloatingWindow> FloatingWindows => windows.Where(w => w.FloatingParent != null && !w.FloatingParent.IsDisposed).Select(w => w.FloatingParent).Distinct().ToList();
        public DockWindow this[string name] => windows.FirstOrDefault(w => w.Name == name);
        public bool MainDocumentContainerVisible { get => documentContainer.Visible; set => documentContainer.Visible = value; }
        /// <summary>
        /// This stub only stores AutoDetectMdiChildren, ShowDocumentCloseButton,
        /// ShowToolCloseButton and SplitterWidth. MDI children are not picked up, tabs get no close
        /// buttons and the splitters keep their own width, unlike Telerik's RadDock.
        /// </summary>
        public bool AutoDetectMdiChildren { get; set; }
        public bool IsLoadingLayout => loading;
        public bool ShowDocumentCloseButton { get; set; } = true;
        public bool ShowToolCloseButton { get; set; } = true;
        public int SplitterWidth { get; set; } = 4;
        /// <summary>
        /// This stub returns only the context menu service and gives null for any other type, while
        /// Telerik's RadDock offers further services such as drag and drop.
        /// </summary>
        public T GetService<T>() where T : class => menuService as T;
        public IEnumerable<T> GetWindows<T>() where T : DockWindow => windows.OfType<T>().ToList();
        public DockWindow[] GetWindows(DockState state) => windows.Where(w => w.DockState == state).ToArray();

        public DockWindow ActiveWindow
        {
            get => activeWindow;
            set => ActivateWindow(value);
        }

        internal void ActivateWindow(DockWindow w)
        {
            if (w == null) return;
            if (w.TabPage?.Parent is TabControl tc) tc.SelectedTab = w.TabPage;
            else if (w.FloatingParent != null) w.FloatingParent.Activate();
            SetActive(w);
        }
        private void SetActive(DockWindow w)
        {
            if (w == activeWindow || loading) return;
            var a = new DockWindowCancelEventArgs(activeWindow, w);
            ActiveWindowChanging?.Invoke(this, a);
            if (a.Cancel) return;
            activeWindow = w;
            ActiveWindowChanged?.Invoke(this, new DockWindowEventArgs(w));
        }

        private void Register(DockWindow w)
        {
            if (windows.Contains(w)) return;
            w.DockManager = this;
            windows.Add(w);
            DockWindowAdded?.Invoke(this, new DockWindowEventArgs(w));
        }

        public void DockWindow(DockWindow window, DockPosition position) => DockWindow(window, null, position);
        /// <summary>
        /// Here the target matters only when position is Fill; otherwise the window joins the side
        /// strip named by position. Telerik's RadDock instead splits the target's container and
        /// docks the window beside the target.
        /// </summary>
        public void DockWindow(DockWindow window, DockWindow target, DockPosition position)
        {
            Register(window);
            window.Position = target != null && target.DockState != DockState.TabbedDocument && position == DockPosition.Fill ? target.Position : position;
            Place(window, position == DockPosition.Fill && (target == null || target.DockState == DockState.TabbedDocument) ? DockState.TabbedDocument : DockState.Docked);
        }
        public HostWindow DockControl(Control control, DockPosition position) { var h = new HostWindow(control); DockWindow(h, position); return h; }
        public HostWindow DockControl(Control control, DockPosition position, DockType type) { var h = new HostWindow(control, type); if (type == DockType.Document) AddDocument(h); else DockWindow(h, position); return h; }
        public void AddDocument(DockWindow window) => AddDocument(window, null, DockPosition.Fill);
        /// <summary>
        /// This stub ignores target and position, so the window always becomes a new tab in the
        /// single document strip, while Telerik's RadDock places the document relative to the
        /// target.
        /// </summary>
        public void AddDocument(DockWindow window, DockWindow target, DockPosition position)
        {
            Register(window);
            Place(window, DockState.TabbedDocument);
            ActivateWindow(window);
        }
        public HostWindow AddDocument(Control control) { var h = new HostWindow(control, DockType.Document); AddDocument(h); return h; }
        public void FloatWindow(DockWindow window) { Register(window); Place(window, DockState.Floating); }
        public void FloatWindow(DockWindow window, Rectangle bounds) { FloatWindow(window); if (window.FloatingParent != null) window.FloatingParent.Bounds = bounds; }
        public void AutoHideWindow(DockWindow window) { Register(window); Place(window, DockState.AutoHide); }
        public HostWindow GetHostWindow(Control control) => windows.OfType<HostWindow>().FirstOrDefault(h => h.Content == control);

        internal void SetState(DockWindow w, DockState state)
        {
            if (!windows.Contains(w)) return;
            Place(w, state);
        }

        /// <summary>Puts the window where its state says: a document tab, a side tab, a floating form, or nowhere.</summary>
        private void Place(DockWindow w, DockState state)
        {
            var old = w.DockState;
            if (old != state)
            {
                var c = new DockWindowCancelEventArgs(w);
                DockStateChanging?.Invoke(this, c);
                if (c.Cancel) return;
            }
            Detach(w);
            w.PreviousDockState = old;
            SetStateSilently(w, state);
            switch (state)
            {
                case DockState.TabbedDocument:
                    AddTab(documents, w);
                    break;
                case DockState.Docked:
                // This stub puts AutoHide windows in the side tab strip exactly like Docked ones
                // and never raises the AutoHideWindow events. In Telerik's RadDock, an auto-hidden
                // window collapses to a tab on the edge and slides out on demand.
                case DockState.AutoHide:
                    var strip = sides[w.Position == DockPosition.Fill ? DockPosition.Left : w.Position];
                    AddTab(strip, w);
                    strip.Visible = true;
                    splitters[w.Position == DockPosition.Fill ? DockPosition.Left : w.Position].Visible = true;
                    break;
                case DockState.Floating:
                    var f = new FloatingWindow(this) { Text = w.Text, Size = w.DefaultFloatingSize, Location = Cursor.Position };
                    w.Dock = DockStyle.Fill;
                    f.Controls.Add(w);
                    w.FloatingParent = f;
                    f.Activated += (s, e) => SetActive(w);
                    f.FormClosing += (s, e) => { if (w.FloatingParent == f) { e.Cancel = true; CloseWindow(w); } };
                    var owner = FindForm();
                    if (owner != null) f.Show(owner); else f.Show();
                    break;
                case DockState.Hidden:
                    break;
            }
            if (old != state) DockStateChanged?.Invoke(this, new DockWindowEventArgs(w));
        }
        private static void SetStateSilently(DockWindow w, DockState s)
        {
            var mgr = w.DockManager; w.DockManager = null;
            try { w.DockState = s; } finally { w.DockManager = mgr; }
        }
        private void AddTab(TabControl tc, DockWindow w)
        {
            var page = new TabPage(w.Text) { ToolTipText = w.ToolTipText };
            w.Dock = DockStyle.Fill;
            page.Controls.Add(w);
            w.TabPage = page;
            tc.TabPages.Add(page);
            tc.SelectedTab = page;
        }
        private void Detach(DockWindow w)
        {
            if (w.TabPage != null)
            {
                var tc = w.TabPage.Parent as TabControl;
                w.TabPage.Controls.Remove(w);
                tc?.TabPages.Remove(w.TabPage);
                w.TabPage.Dispose();
                w.TabPage = null;
                if (tc is ToolTabStrip ts && ts.TabPages.Count == 0)
                {
                    ts.Visible = false;
                    var pos = sides.First(kv => kv.Value == ts).Key;
                    splitters[pos].Visible = false;
                }
            }
            if (w.FloatingParent != null)
            {
                var f = w.FloatingParent;
                w.FloatingParent = null;
                f.Controls.Remove(w);
                if (!f.IsDisposed) f.Dispose();
            }
        }

        public bool CloseWindow(DockWindow w)
        {
            var a = new DockWindowCancelEventArgs(w);
            DockWindowClosing?.Invoke(this, a);
            if (a.Cancel) return false;
            Detach(w);
            if (w.CloseAction == DockWindowCloseAction.Hide) { SetStateSilently(w, DockState.Hidden); }
            else
            {
                windows.Remove(w);
                if (activeWindow == w) activeWindow = null;
                DockWindowRemoved?.Invoke(this, new DockWindowEventArgs(w));
            }
            DockWindowClosed?.Invoke(this, new DockWindowEventArgs(w));
            if (w.CloseAction == DockWindowCloseAction.CloseAndDispose) w.Dispose();
            if (activeWindow == null) { var next = documents.ActiveWindow; if (next != null) SetActive(next); }
            return true;
        }
        public void CloseWindows(IEnumerable<DockWindow> ws) { foreach (var w in ws.ToList()) CloseWindow(w); }
        public void CloseAllWindows() => CloseWindows(windows);
        public void RemoveWindow(DockWindow w) { Detach(w); windows.Remove(w); if (activeWindow == w) activeWindow = null; DockWindowRemoved?.Invoke(this, new DockWindowEventArgs(w)); }
        /// <summary>
        /// This stub ignores the action argument and simply removes the window, while Telerik's
        /// RadDock applies the given close action.
        /// </summary>
        public void RemoveWindow(DockWindow w, DockWindowCloseAction action) => RemoveWindow(w);
        public void RemoveAllWindows() { foreach (var w in windows.ToList()) RemoveWindow(w); }
        public void RemoveAllDocumentWindows() { foreach (var w in windows.Where(x => x.DockState == DockState.TabbedDocument).ToList()) RemoveWindow(w); }
        /// <summary>Drops windows that were disposed elsewhere.</summary>
        public void CleanUp() { foreach (var w in windows.Where(x => x.IsDisposed).ToList()) { windows.Remove(w); if (activeWindow == w) activeWindow = null; } }

        private DockWindow WindowAt(TabControl tc, Point p)
        {
            for (int i = 0; i < tc.TabCount; i++) if (tc.GetTabRect(i).Contains(p)) return tc.TabPages[i].Controls.OfType<DockWindow>().FirstOrDefault();
            return null;
        }
        private void TabMenu(TabControl tc, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var w = WindowAt(tc, e.Location);
            if (w == null) return;
            // The tab menu here holds only Close, the two Close All items for documents and
            // Floating. Telerik's RadDock menus also offer other dock states such as Docked,
            // Tabbed Document and Auto Hide.
            var items = new List<RadMenuItemBase>();
            var close = new RadMenuItem("Close") { Name = "CloseWindow" }; close.Click += (s, a) => CloseWindow(w);
            items.Add(close);
            if (w.DockState == DockState.TabbedDocument)
            {
                var others = new RadMenuItem("Close All But This") { Name = "CloseAllButThis" }; others.Click += (s, a) => CloseWindows(windows.Where(x => x != w && x.DockState == DockState.TabbedDocument));
                var all = new RadMenuItem("Close All") { Name = "CloseAll" }; all.Click += (s, a) => CloseWindows(windows.Where(x => x.DockState == DockState.TabbedDocument));
                items.Add(others); items.Add(all);
            }
            if ((w.AllowedDockState & AllowedDockState.Floating) != 0) { var fl = new RadMenuItem("Floating") { Name = "Floating" }; fl.Click += (s, a) => w.DockState = DockState.Floating; items.Add(fl); }
            menuService.Show(w, tc, e.Location, items);
        }

        /// <summary>Saves the windows' names, texts, states and sides as XML.</summary>
        public void SaveToXml(string fileName) { using (var s = File.Create(fileName)) SaveToXml(s); }
        public void SaveToXml(Stream stream) { using (var w = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true)) SaveToXml(w); }
        /// <summary>
        /// Only name, text, state, side and type go into this XML. Telerik's RadDock saves the
        /// whole layout in its own format, including split containers and sizes.
        /// </summary>
        public void SaveToXml(TextWriter writer)
        {
            var x = new XElement("RadDock", windows.Select(w => new XElement("DockWindow",
                new XAttribute("Name", w.Name ?? ""), new XAttribute("Text", w.Text ?? ""), new XAttribute("DockState", w.DockState), new XAttribute("Position", w.Position),
                new XAttribute("Type", w.GetType().Name))));
            x.Save(writer);
        }
        public void LoadFromXml(string fileName) { using (var r = File.OpenText(fileName)) LoadFromXml(r, false); }
        public void LoadFromXml(Stream stream) { using (var r = new StreamReader(stream)) LoadFromXml(r, false); }
        public void LoadFromXml(TextReader reader) => LoadFromXml(reader, false);
        /// <summary>
        /// This stub ignores oldXmlFormat, while Telerik's RadDock uses it to read layouts saved in
        /// its older XML format.
        /// </summary>
        public void LoadFromXml(TextReader reader, bool oldXmlFormat)
        {
            loading = true;
            try
            {
                var x = XElement.Load(reader);
                foreach (var e in x.Elements("DockWindow"))
                {
                    var name = (string)e.Attribute("Name");
                    var w = windows.FirstOrDefault(d => d.Name == name);
                    if (w == null)
                    {
                        w = (string)e.Attribute("Type") == nameof(DocumentWindow) ? new DocumentWindow() : (DockWindow)new ToolWindow();
                        w.Name = name; w.Text = (string)e.Attribute("Text");
                        Register(w);
                    }
                    if (Enum.TryParse((string)e.Attribute("Position"), out DockPosition pos)) w.Position = pos;
                    if (Enum.TryParse((string)e.Attribute("DockState"), out DockState st)) Place(w, st);
                }
            }
            finally { loading = false; }
            LoadedFromXml?.Invoke(this, EventArgs.Empty);
        }
    }
}
