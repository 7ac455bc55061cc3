// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): the ribbon (a TabControl whose
// pages hold the groups as group boxes), menus (MenuStrip / ContextMenuStrip), the status strip
// (StatusStrip) and desktop alerts (a small borderless window).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;

namespace Telerik.WinControls.UI
{
    #region ribbon
    /// <summary>
    /// Imitates the ribbon, menus, status strip and desktop alert on plain WinForms controls.
    /// RadRibbonBar keeps one TabPage per visible RibbonTab. RebuildTabs recreates the strip
    /// whenever the tab collection changes or a tab's text or visibility changes, and the selecting
    /// flag keeps those rebuilds from raising the selection events. Groups show as GroupBoxes
    /// holding a flow layout. Menus and the status strip turn each RadItem into a ToolStripItem.
    /// RadDesktopAlert places a borderless window at a corner of the working area, and a timer
    /// hides it after AutoCloseDelay seconds.
    /// </summary>
    public class CommandTabEventArgs : EventArgs
    {
        public RadItem CommandTab { get; }
        public CommandTabEventArgs(RadItem tab) { CommandTab = tab; }
    }
    public delegate void CommandTabEventHandler(object sender, CommandTabEventArgs args);
    public class CommandTabSelectingEventArgs : CancelEventArgs
    {
        public RibbonTab OldCommandTab { get; }
        public RibbonTab NewCommandTab { get; }
        public CommandTabSelectingEventArgs(RibbonTab oldTab, RibbonTab newTab) { OldCommandTab = oldTab; NewCommandTab = newTab; }
    }
    public delegate void CommandTabSelectingEventHandler(object sender, CommandTabSelectingEventArgs args);

    /// <summary>The ribbon: one TabPage per command tab; each group shows as a GroupBox.</summary>
    public class RadRibbonBar : RadControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly Dictionary<RibbonTab, TabPage> pages = new Dictionary<RibbonTab, TabPage>();
        private bool expanded = true;
        private bool selecting;
        public event CommandTabSelectingEventHandler CommandTabSelecting;
        public event CommandTabEventHandler CommandTabSelected;
        public event EventHandler ExpandedStateChanged;

        public RadRibbonBar()
        {
            Height = 140;
            Dock = DockStyle.Top;
            CommandTabs = new RadItemOwnerCollection();
            CommandTabs.Changed = (item, op) => RebuildTabs();
            Controls.Add(tabs);
            tabs.Selecting += (s, e) =>
            {
                if (selecting) return;
                var newTab = pages.FirstOrDefault(p => p.Value == e.TabPage).Key;
                var a = new CommandTabSelectingEventArgs(SelectedCommandTab, newTab);
                CommandTabSelecting?.Invoke(this, a);
                e.Cancel = a.Cancel;
            };
            tabs.Selected += (s, e) =>
            {
                var t = pages.FirstOrDefault(p => p.Value == e.TabPage).Key;
                foreach (var k in pages.Keys) k.isSelected = k == t;
                if (t != null && !selecting) CommandTabSelected?.Invoke(this, new CommandTabEventArgs(t));
            };
            tabs.DoubleClick += (s, e) => Expanded = !Expanded;
            ExitButton = new RadButtonElement(); OptionsButton = new RadButtonElement();
            QuickAccessToolBarItems = new RadItemOwnerCollection();
        }

        public RadItemOwnerCollection CommandTabs { get; }
        /// <summary>
        /// Quick access toolbar items, contextual tab groups, the exit and options buttons,
        /// StartMenu and StartButtonImage are kept but never shown, unlike Telerik, where the
        /// ribbon draws them.
        /// </summary>
        public RadItemOwnerCollection QuickAccessToolBarItems { get; }
        public RadItemOwnerCollection ContextualTabGroups { get; } = new RadItemOwnerCollection();
        public RadButtonElement ExitButton { get; }
        public RadButtonElement OptionsButton { get; }
        public RadRibbonBarElement RibbonBarElement { get; } = new RadRibbonBarElement();
        public RadApplicationMenuDropDown StartMenu { get; } = new RadApplicationMenuDropDown();
        public Image StartButtonImage { get; set; }
        public bool ShowExpandButton { get; set; } = true;
        public bool ShowItemToolTips { get; set; } = true;
        public bool QuickAccessToolbarBelowRibbon { get; set; }
        public bool CloseButton { get; set; }
        public bool MinimizeButton { get; set; }
        public bool MaximizeButton { get; set; }
        public RibbonTab SelectedCommandTab => pages.FirstOrDefault(p => p.Value == tabs.SelectedTab).Key;

        public bool Expanded
        {
            get => expanded;
            set
            {
                if (expanded == value) return;
                expanded = value;
                Height = value ? 140 : tabs.ItemSize.Height + 6;
                ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RebuildTabs()
        {
            selecting = true;
            try
            {
                var sel = SelectedCommandTab;
                tabs.TabPages.Clear();
                foreach (var t in CommandTabs.OfType<RibbonTab>())
                {
                    t.ribbon = this;
                    if (!pages.TryGetValue(t, out var page) || page.IsDisposed)
                    {
                        page = new TabPage(t.Text);
                        var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                        page.Controls.Add(flow);
                        pages[t] = page;
                        t.FillPage(flow);
                    }
                    page.Text = t.Text;
                    if (t.Visibility == ElementVisibility.Visible) tabs.TabPages.Add(page);
                }
                var wanted = CommandTabs.OfType<RibbonTab>().FirstOrDefault(x => x.isSelected && x.Visibility == ElementVisibility.Visible) ?? sel;
                if (wanted != null && pages.TryGetValue(wanted, out var wp) && tabs.TabPages.Contains(wp)) tabs.SelectedTab = wp;
            }
            finally { selecting = false; }
        }

        internal void SelectTab(RibbonTab t)
        {
            if (pages.TryGetValue(t, out var p) && tabs.TabPages.Contains(p)) tabs.SelectedTab = p;
        }
    }

    public class RadRibbonBarElement : RadItem
    {
        /// <summary>
        /// CommandTabs always gives null in this stub, while in Telerik it returns the ribbon's
        /// command tab collection.
        /// </summary>
        public RadItemOwnerCollection CommandTabs => null;
        public RadQuickAccessToolBar QuickAccessToolBar { get; } = new RadQuickAccessToolBar();
        public RadButtonElement ApplicationButtonElement { get; } = new RadButtonElement();
        public RadButtonElement ExpandButton { get; } = new RadButtonElement();
    }
    public class RadQuickAccessToolBar : RadItem { }
    public class RadApplicationMenuDropDown : RadDropDownMenu { }

    /// <summary>A command tab of the ribbon; its Items are the groups.</summary>
    public class RibbonTab : RadItem
    {
        internal RadRibbonBar ribbon;
        internal bool isSelected;
        private FlowLayoutPanel flow;
        public RibbonTab() { Items = new RadItemOwnerCollection(); Items.Changed = (i, op) => { if (flow != null) FillPage(flow); }; }
        public RibbonTab(string text) : this() { Text = text; }
        public RadItemOwnerCollection Items { get; }
        public bool IsSelected
        {
            get => isSelected;
            set { isSelected = value; if (value) ribbon?.SelectTab(this); }
        }
        internal void FillPage(FlowLayoutPanel panel)
        {
            flow = panel;
            FillContainer(panel, Items.Where(i => i != null));
        }
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if ((e.Property == VisibilityProperty || e.Property == TextProperty) && ribbon != null) ribbon.RebuildTabs();
        }
    }

    /// <summary>A ribbon group: a GroupBox showing its items side by side.</summary>
    public class RadRibbonBarGroup : RadItem
    {
        private readonly StackLayoutPanel layout = new StackLayoutPanel();
        public event EventHandler DialogButtonClick;
        public RadRibbonBarGroup()
        {
            Children.Add(layout);
            Items = new RadItemOwnerCollection(layout);
        }
        public RadItemOwnerCollection Items { get; }
        public Orientation Orientation { get => layout.Orientation; set => layout.Orientation = value; }
        /// <summary>
        /// ShowDialogButton, CollapsedImage and EnableCollapsing are only stored, and
        /// DialogButtonClick is never raised. In Telerik, the group shows a dialog launcher button
        /// that raises this event, and the group can collapse.
        /// </summary>
        public bool ShowDialogButton { get; set; }
        public Image CollapsedImage { get; set; }
        public RadButtonElement DialogButton { get; } = new RadButtonElement();
        public RadButtonElement DropDownElement { get; } = new RadButtonElement();
        public bool EnableCollapsing { get; set; }

        protected internal override Control CreateView()
        {
            var g = new GroupBox { Text = Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(3, 2, 3, 2), Margin = new Padding(2, 0, 2, 0), MinimumSize = new Size(40, 0) };
            var inner = layout.GetView();
            inner.Location = new Point(3, 16);
            g.Controls.Add(inner);
            return g;
        }
    }

    /// <summary>A set of items inside a ribbon group, laid in a row or column.</summary>
    public class RadRibbonBarButtonGroup : RadItem
    {
        private readonly StackLayoutPanel layout = new StackLayoutPanel();
        public RadRibbonBarButtonGroup()
        {
            Children.Add(layout);
            Items = new RadItemOwnerCollection(layout);
        }
        public RadItemOwnerCollection Items { get; }
        public Orientation Orientation { get => layout.Orientation; set { layout.Orientation = value; if (view != null) ((FlowLayoutPanel)layout.GetView()).FlowDirection = value == Orientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight; } }
        public bool ShowBackColor { get; set; }
        protected internal override Control CreateView()
        {
            var v = layout.GetView();
            v.Margin = new Padding(1);
            return v;
        }
    }

    public class RibbonBarGroupSeparator : RadItem
    {
        public Orientation Orientation { get; set; }
        protected internal override Control CreateView() => new Label { Width = 2, Height = 60, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(3, 2, 3, 2) };
    }

    public class RadGalleryElement : RadItem { public RadItemOwnerCollection Items { get; } = new RadItemOwnerCollection(); }
    #endregion

    #region menus
    /// <summary>A menu bar built on MenuStrip.</summary>
    public partial class RadMenu : MenuStrip
    {
        private readonly RadItemOwnerCollection items = new RadItemOwnerCollection();
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadMenu()
        {
            items.Changed = (i, op) => { base.Items.Clear(); foreach (var it in items) base.Items.Add(it.CreateToolStripItem()); };
        }
        public new RadItemOwnerCollection Items => items;
        /// <summary>
        /// AllItemsEqualHeight is only stored and changes nothing here, unlike Telerik, where it
        /// makes the top-level items the same height.
        /// </summary>
        public bool AllItemsEqualHeight { get; set; }
        public bool IsMainMenu { get; set; } = true;
        public RadMenuElement MenuElement { get; } = new RadMenuElement();
    }
    public class RadMenuElement : RadItem { }

    /// <summary>A context menu (a ContextMenuStrip built when shown).</summary>
    public class RadContextMenu : Component
    {
        private readonly RadContextMenuDropDown dropDown = new RadContextMenuDropDown();
        public event CancelEventHandler DropDownOpening;
        public event EventHandler DropDownOpened;
        public event RadPopupClosedEventHandler DropDownClosed;
        public RadContextMenu() { dropDown.DropDownOpening += (s, e) => DropDownOpening?.Invoke(this, e); dropDown.DropDownOpened += (s, e) => DropDownOpened?.Invoke(this, e); dropDown.DropDownClosed += (s, e) => DropDownClosed?.Invoke(this, e); }
        public RadContextMenu(IContainer container) : this() { container?.Add(this); }
        public RadItemOwnerCollection Items => dropDown.Items;
        public RadContextMenuDropDown DropDown => dropDown;
        public string ThemeName { get; set; }
        public ImageList ImageList { get; set; }
        public void Show(Control control, Point location) => dropDown.Show(control, location);
        public void Show(Control control, int x, int y) => dropDown.Show(control, new Point(x, y));
        public void Show(Point screenLocation) => dropDown.Show(screenLocation);
        public void Show(int x, int y) => dropDown.Show(new Point(x, y));
        public void Show(RadItem item, int x, int y) => dropDown.Show(item, x, y);
    }

    public class RadContextMenuDropDown : RadDropDownMenu { }

    /// <summary>Shows a RadContextMenu when a control is right-clicked.</summary>
    public class RadContextMenuManager : Component
    {
        private readonly Dictionary<Control, RadContextMenu> menus = new Dictionary<Control, RadContextMenu>();
        public RadContextMenuManager() { }
        public RadContextMenuManager(IContainer container) { container?.Add(this); }
        public void SetRadContextMenu(Control control, RadContextMenu menu)
        {
            if (menus.ContainsKey(control)) { menus[control] = menu; return; }
            menus[control] = menu;
            control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && menus.TryGetValue(control, out var m) && m != null) m.Show(control, e.Location); };
        }
        public RadContextMenu GetRadContextMenu(Control control) => menus.TryGetValue(control, out var m) ? m : null;
    }
    #endregion

    #region status strip
    /// <summary>A status strip whose items are RadItems (each shown as a ToolStripItem).</summary>
    public partial class RadStatusStrip : StatusStrip
    {
        private readonly RadItemOwnerCollection items = new RadItemOwnerCollection();
        private readonly Dictionary<RadItem, ToolStripItem> made = new Dictionary<RadItem, ToolStripItem>();
        private readonly HashSet<RadItem> springs = new HashSet<RadItem>();
        protected virtual void CreateChildItems(RadElement parent) { }
        public RadStatusStrip()
        {
            items.Changed = (i, op) => Rebuild();
        }
        /// <summary>The strip's items, children of its root element (so an item's ElementTree is the strip's).</summary>
        public new RadItemOwnerCollection Items { get { if (items.Owner == null) items.Owner = RootElement; return items; } }
        /// <summary>
        /// Spring takes effect only when the item becomes a ToolStripStatusLabel. Any other kind of
        /// item is recorded in springs but does not stretch.
        /// </summary>
        public void SetSpring(RadItem item, bool spring)
        {
            if (spring) springs.Add(item); else springs.Remove(item);
            if (made.TryGetValue(item, out var t) && t is ToolStripStatusLabel l) l.Spring = spring;
        }
        public bool GetSpring(RadItem item) => springs.Contains(item);
        private void Rebuild()
        {
            base.Items.Clear();
            foreach (var it in items)
            {
                if (!made.TryGetValue(it, out var t)) { t = it.CreateToolStripItem(); made[it] = t; }
                if (t is ToolStripStatusLabel l) l.Spring = springs.Contains(it);
                base.Items.Add(t);
            }
        }
    }
    #endregion

    #region desktop alert
    public enum FadeAnimationType { None = 0, FadeIn = 1, FadeOut = 2 }
    public enum RadEasingType { Default, Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InElastic, OutElastic, OutBack, InBack, OutBounce }
    public enum AlertScreenPosition { TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight, Manual }

    public class DesktopAlertManager
    {
        public static DesktopAlertManager Instance { get; } = new DesktopAlertManager();
        public Screen ActiveScreen { get; private set; } = Screen.PrimaryScreen;
        public void SetActiveScreen(Screen screen) { ActiveScreen = screen ?? Screen.PrimaryScreen; }
    }

    public class DesktopAlertElement : RadItem
    {
        public LightVisualElement ContentElement { get; } = new LightVisualElement();
        public LightVisualElement CaptionText { get; } = new LightVisualElement();
    }

    /// <summary>The window of a desktop alert.</summary>
    public class DesktopAlertPopup : Form
    {
        internal readonly Label caption = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(Control.DefaultFont, FontStyle.Bold), Padding = new Padding(4, 4, 0, 0) };
        internal readonly Label content = new Label { Dock = DockStyle.Fill, Padding = new Padding(6), ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft };
        public DesktopAlertElement AlertElement { get; } = new DesktopAlertElement();
        public DesktopAlertPopup()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false; TopMost = true; StartPosition = FormStartPosition.Manual;
            Size = new Size(330, 110);
            Controls.Add(content); Controls.Add(caption);
            AlertElement.ContentElement.BindView(content);
            content.Click += (s, e) => AlertElement.ContentElement.PerformClick();
        }
        protected override bool ShowWithoutActivation => true;
    }

    /// <summary>A small window that pops up at a screen corner and closes itself after a delay.</summary>
    public class RadDesktopAlert : Component
    {
        private readonly Timer timer = new Timer();
        private DesktopAlertPopup popup;
        public RadDesktopAlert() { timer.Tick += (s, e) => { timer.Stop(); Hide(); }; }
        public RadDesktopAlert(IContainer container) : this() { container?.Add(this); }
        public string CaptionText { get; set; }
        public string ContentText { get; set; }
        public Image ContentImage { get; set; }
        public Image CaptionImage { get; set; }
        public bool AutoClose { get; set; } = true;
        public int AutoCloseDelay { get; set; } = 10;
        /// <summary>
        /// The close, options and pin buttons, CanMove, Opacity, the fade and popup animations,
        /// ButtonItems and PlaySound are only stored here, unlike Telerik, where they change the
        /// alert window or how it appears.
        /// </summary>
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowOptionsButton { get; set; }
        public bool ShowPinButton { get; set; }
        public bool CanMove { get; set; }
        public Size FixedSize { get; set; }
        public int Opacity { get; set; }
        public FadeAnimationType FadeAnimationType { get; set; }
        public RadEasingType PopupAnimationEasing { get; set; }
        public bool PopupAnimation { get; set; }
        public AlertScreenPosition ScreenPosition { get; set; } = AlertScreenPosition.BottomRight;
        public string ThemeName { get; set; }
        public RadItemOwnerCollection ButtonItems { get; } = new RadItemOwnerCollection();
        public DesktopAlertPopup Popup => popup ?? (popup = new DesktopAlertPopup());
        public bool IsPinned { get; set; }
        public bool PlaySound { get; set; }

        public void Show()
        {
            var p = Popup;
            if (p.IsDisposed) { popup = null; p = Popup; }
            p.Text = "";
            p.caption.Text = CaptionText;
            // HTML-like markup in ContentText is removed here, and line-break tags become line
            // breaks, while Telerik renders that markup as formatted text.
            p.content.Text = StripHtml(ContentText);
            p.content.Image = ContentImage;
            if (FixedSize != Size.Empty) p.Size = FixedSize;
            var wa = DesktopAlertManager.Instance.ActiveScreen.WorkingArea;
            // TopCenter, BottomCenter and Manual all fall to the bottom-right corner here. In
            // Telerik, the centre positions centre the alert horizontally, and Manual uses a
            // location that has been set.
            p.Location = ScreenPosition switch
            {
                AlertScreenPosition.TopLeft => new Point(wa.Left + 8, wa.Top + 8),
                AlertScreenPosition.TopRight => new Point(wa.Right - p.Width - 8, wa.Top + 8),
                AlertScreenPosition.BottomLeft => new Point(wa.Left + 8, wa.Bottom - p.Height - 8),
                _ => new Point(wa.Right - p.Width - 8, wa.Bottom - p.Height - 8),
            };
            p.Show();
            if (AutoClose && !IsPinned) { timer.Interval = Math.Max(1, AutoCloseDelay) * 1000; timer.Start(); }
        }
        public void Hide() { timer.Stop(); if (popup != null && !popup.IsDisposed) popup.Hide(); }
        private static string StripHtml(string s) => s == null ? null : System.Text.RegularExpressions.Regex.Replace(s.Replace("<br>", "\n").Replace("<br/>", "\n").Replace("<br />", "\n"), "<[^>]+>", "");
        protected override void Dispose(bool disposing) { if (disposing) { timer.Dispose(); popup?.Dispose(); } base.Dispose(disposing); }
    }
    #endregion
}
