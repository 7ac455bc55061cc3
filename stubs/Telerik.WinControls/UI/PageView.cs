// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): page view (TabControl),
// wizard, list view (ListView) and tree view (TreeView).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    #region page view
    /// <summary>
    /// Imitates the page view and wizard on plain WinForms controls. RadPageView is a TabControl.
    /// Its Pages list keeps every page, shown or not, while TabPages holds only the pages whose
    /// item is visible. A visibility change on a RadPageViewItem calls UpdateTabVisibility, which
    /// puts the page back among the shown tabs at its place in Pages, while internalChange keeps
    /// the add, remove and selection events from firing. RadWizard shows one page's ContentArea
    /// panel in its body at a time. Next and Back step through Order(): the welcome page first, the
    /// other pages as added, the completion page last.
    /// </summary>
    [Flags] public enum StripViewButtons { None = 0, LeftScroll = 1, RightScroll = 2, Scroll = 3, Close = 4, ItemList = 8, Auto = 16, All = 31, VS = 12 }
    public enum StripViewItemAlignment { Near, Center, Far }
    public enum StripViewItemFitMode { None, Fill, Shrink, ShrinkAndFill, FillHeight, MultiLine }
    public enum StripViewAlignment { Top, Bottom, Left, Right }
    public enum PageViewContentOrientation { Auto, Horizontal, Vertical180, Vertical270, Horizontal180, Vertical90 }
    public enum PageViewItemDragMode { None, Immediate, Preview }
    public enum PageViewMode { Strip, Stack, Outlook, ExplorerBar, Backstage, NavigationView }

    public class RadPageViewCancelEventArgs : CancelEventArgs
    {
        public RadPageViewPage Page { get; }
        public RadPageViewCancelEventArgs(RadPageViewPage page) { Page = page; }
    }
    public delegate void RadPageViewCancelEventHandler(object sender, RadPageViewCancelEventArgs e);
    public class RadPageViewEventArgs : EventArgs
    {
        public RadPageViewPage Page { get; }
        public RadPageViewEventArgs(RadPageViewPage page) { Page = page; }
    }
    public delegate void RadPageViewEventHandler(object sender, RadPageViewEventArgs e);

    public class RadPageViewElement : RadItem
    {
        /// <summary>
        /// Drag mode, item spacing and content padding are only stored here and change nothing on
        /// screen, unlike Telerik, where they affect how the items are laid out and dragged.
        /// </summary>
        public PageViewItemDragMode ItemDragMode { get; set; }
        public IList<RadPageViewItem> Items { get; } = new List<RadPageViewItem>();
        public RadPageViewItem SelectedItem { get; set; }
        public int ItemSpacing { get; set; }
        public Padding ItemContentPadding { get; set; }
    }
    public class RadPageViewStripElement : RadPageViewElement
    {
        /// <summary>
        /// The strip buttons, item alignment, fit mode, strip alignment, content orientation and
        /// close button are only stored here, unlike Telerik, where they change the tab strip. The
        /// underlying TabControl draws its tabs unchanged.
        /// </summary>
        public StripViewButtons StripButtons { get; set; }
        public StripViewItemAlignment ItemAlignment { get; set; }
        public StripViewItemFitMode ItemFitMode { get; set; }
        public StripViewAlignment StripAlignment { get; set; }
        public PageViewContentOrientation ItemContentOrientation { get; set; }
        public bool ShowItemCloseButton { get; set; }
    }

    /// <summary>The tab of a page.</summary>
    public class RadPageViewItem : RadItem
    {
        private readonly RadPageViewPage page;
        internal RadPageViewItem(RadPageViewPage page) { this.page = page; }
        public RadPageViewPage Page => page;
        public object DataBoundItem => page.Tag;
        protected override void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty) page.Owner?.UpdateTabVisibility(page);
        }
    }

    /// <summary>A page of a RadPageView (a TabPage).</summary>
    public partial class RadPageViewPage : TabPage
    {
        protected virtual void CreateChildItems(RadElement parent) { }
        /// <summary>
        /// Pages here are TabPages, while Telerik's RadPageViewPage is a panel of its own.
        /// Description, ItemSize and IsContentVisible are only stored and are never shown.
        /// </summary>
        public RadPageViewPage() { Item = new RadPageViewItem(this); UseVisualStyleBackColor = true; }
        public RadPageViewPage(string text) : this() { Text = text; }
        public RadPageViewItem Item { get; }
        public SizeF ItemSize { get; set; }
        public Image Image { get => Item.Image; set => Item.Image = value; }
        public string Title { get => Text; set => Text = value; }
        public string Description { get; set; }
        public bool IsContentVisible { get; set; } = true;
        internal RadPageView Owner { get; set; }
        public new bool Enabled { get => base.Enabled; set { base.Enabled = value; Item.Enabled = value; } }
        public int ClientIndex { get; set; }
    }

    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly RadPageView owner;
        internal RadPageViewPageCollection(RadPageView owner) { this.owner = owner; }
        internal List<RadPageViewPage> all = new List<RadPageViewPage>();
        public int Count => all.Count;
        public RadPageViewPage this[int index] => all[index];
        public RadPageViewPage this[string name] => all.FirstOrDefault(p => p.Name == name);
        public void Add(RadPageViewPage page) { owner.TabPages.Add(page); }
        public bool Contains(string name) => all.Any(p => p.Name == name);
        public void Insert(int index, RadPageViewPage page) { if (!all.Contains(page)) { page.Owner = owner; all.Insert(Math.Min(index, all.Count), page); owner.UpdateTabVisibility(page); } }
        public bool Remove(RadPageViewPage page) { bool had = all.Contains(page); owner.TabPages.Remove(page); all.Remove(page); page.Owner = null; return had; }
        public void RemoveAt(int index) => Remove(all[index]);
        public void Clear() { foreach (var p in all.ToList()) Remove(p); }
        public bool Contains(RadPageViewPage page) => all.Contains(page);
        public int IndexOf(RadPageViewPage page) => all.IndexOf(page);
        public IEnumerator<RadPageViewPage> GetEnumerator() => all.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Pages shown as tabs (a TabControl). A page whose item is collapsed is taken off the tabs.</summary>
    public partial class RadPageView : TabControl
    {
        private RadPageViewStripElement viewElement;
        private bool internalChange;
        public event EventHandler SelectedPageChanged;
        public event EventHandler<RadPageViewCancelEventArgs> SelectedPageChanging;
        public event RadPageViewEventHandler PageAdded;
        public event RadPageViewEventHandler PageRemoved;
        public event RadPageViewCancelEventHandler PageRemoving;
        public RadPageView() { Pages = new RadPageViewPageCollection(this); var r = RootElement; }
        protected virtual void CreateChildItems(RadElement parent) { viewElement = new RadPageViewStripElement(); parent.Children.Add(viewElement); }
        public RadPageViewPageCollection Pages { get; }
        public RadPageViewElement ViewElement { get { var r = RootElement; return viewElement; } }
        public RadPageViewElement PageViewElement => ViewElement;
        /// <summary>
        /// ViewMode is only stored here, and the control always shows tabs. In Telerik, the Stack,
        /// Outlook, ExplorerBar, Backstage and NavigationView modes each lay the pages out
        /// differently.
        /// </summary>
        public PageViewMode ViewMode { get; set; }
        public RadPageViewPage DefaultPage { get; set; }
        public RadPageViewPage SelectedPage
        {
            get => SelectedTab as RadPageViewPage;
            set { if (value != null && TabPages.Contains(value)) SelectedTab = value; }
        }
        public new Size ItemSize { get => base.ItemSize; set => base.ItemSize = value; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadPageViewPage p && !Pages.all.Contains(p))
            {
                p.Owner = this;
                Pages.all.Add(p);
                if (!internalChange) PageAdded?.Invoke(this, new RadPageViewEventArgs(p));
            }
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (!internalChange && e.Control is RadPageViewPage p && Pages.all.Contains(p))
            {
                Pages.all.Remove(p);
                p.Owner = null;
                PageRemoved?.Invoke(this, new RadPageViewEventArgs(p));
            }
        }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DefaultPage != null && TabPages.Contains(DefaultPage) && SelectedTab == null) SelectedTab = DefaultPage;
        }

        internal void UpdateTabVisibility(RadPageViewPage page)
        {
            bool show = page.Item.Visibility == ElementVisibility.Visible;
            internalChange = true;
            try
            {
                if (show && !TabPages.Contains(page))
                {
                    int before = Pages.all.IndexOf(page);
                    int at = TabPages.Cast<TabPage>().Count(t => Pages.all.IndexOf(t as RadPageViewPage) < before);
                    TabPages.Insert(at, page);
                }
                else if (!show && TabPages.Contains(page)) TabPages.Remove(page);
            }
            finally { internalChange = false; }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (internalChange) return;
            var a = new RadPageViewCancelEventArgs(e.TabPage as RadPageViewPage);
            SelectedPageChanging?.Invoke(this, a);
            e.Cancel = a.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!internalChange) SelectedPageChanged?.Invoke(this, e);
        }
    }
    #endregion

    #region wizard
    public class WizardCancelEventArgs : CancelEventArgs
    {
        public WizardPage CurrentPage { get; }
        public WizardPage NextPage { get; set; }
        public WizardCancelEventArgs(WizardPage current, WizardPage next) { CurrentPage = current; NextPage = next; }
    }
    public delegate void WizardCancelEventHandler(object sender, WizardCancelEventArgs e);
    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        public WizardPage SelectedPage { get; }
        public WizardPage NextPage { get; }
        public SelectedPageChangingEventArgs(WizardPage selected, WizardPage next) { SelectedPage = selected; NextPage = next; }
    }
    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);
    public class SelectedPageChangedEventArgs : EventArgs
    {
        public WizardPage PreviousPage { get; }
        public WizardPage SelectedPage { get; }
        public SelectedPageChangedEventArgs(WizardPage previous, WizardPage selected) { PreviousPage = previous; SelectedPage = selected; }
    }
    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);
    public enum ClickMode { Release, Press, Hover }

    public class WizardPage : RadItem
    {
        public string Title { get; set; }
        public string Header { get; set; }
        public bool CustomizePageHeader { get; set; }
        private Panel contentArea;
        /// <summary>The page's content; set while the page is shown, the new content is shown.</summary>
        public Panel ContentArea { get => contentArea; set { contentArea = value; Owner?.ShowContent(this); } }
        public RadWizard Owner { get; internal set; }
    }
    public class WizardWelcomePage : WizardPage { }
    public class WizardCompletionPage : WizardPage { }

    public class WizardButton : RadButtonElement
    {
        internal Button button;
        public ClickMode ClickMode { get; set; }
        public new bool IsPressed => button != null && button.Capture;
        protected internal override Control CreateView() { button = (Button)base.CreateView(); return button; }
    }

    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly RadWizard owner;
        internal WizardPageCollection(RadWizard owner) { this.owner = owner; }
        /// <summary>A page is in the wizard once: adding one it has already (set as its welcome or completion page) leaves it as it is.</summary>
        protected override void InsertItem(int index, WizardPage item) { if (Contains(item)) return; item.Owner = owner; base.InsertItem(index, item); }
    }

    /// <summary>
    /// A wizard: one page's content panel at a time, with Back/Next/Finish/Cancel/Help buttons; Next and
    /// Back go the welcome page first, the completion page last, the other pages in the order added.
    /// </summary>
    public class RadWizard : RadControl
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 48, BackColor = SystemColors.Window };
        private readonly Label title = new Label { Dock = DockStyle.Fill, Font = new Font(Control.DefaultFont.FontFamily, 11, FontStyle.Bold), Padding = new Padding(8, 0, 0, 0), TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox icon = new PictureBox { Dock = DockStyle.Right, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        private WizardPage selected;
        private WizardWelcomePage welcome;
        private WizardCompletionPage completion;
        public event WizardCancelEventHandler Next;
        public event WizardCancelEventHandler Previous;
        public event EventHandler Finish;
        public event EventHandler Cancel;
        public event EventHandler Help;
        public event SelectedPageChangingEventHandler SelectedPageChanging;
        public event SelectedPageChangedEventHandler SelectedPageChanged;

        public RadWizard()
        {
            Pages = new WizardPageCollection(this);
            BackButton = new WizardButton { Text = "< Back" }; NextButton = new WizardButton { Text = "Next >" };
            FinishButton = new WizardButton { Text = "Finish" }; CancelButton = new WizardButton { Text = "Cancel" }; HelpButton = new WizardButton { Text = "Help" };
            header.Controls.Add(title); header.Controls.Add(icon);
            Controls.Add(body); Controls.Add(buttons); Controls.Add(header);
            foreach (var b in new[] { CancelButton, FinishButton, NextButton, BackButton }) buttons.Controls.Add(b.GetView());
            var help = HelpButton.GetView(); buttons.Controls.Add(help);
            BackButton.Click += (s, e) => GoBack();
            NextButton.Click += (s, e) => GoNext();
            FinishButton.Click += (s, e) => Finish?.Invoke(this, EventArgs.Empty);
            CancelButton.Click += (s, e) => Cancel?.Invoke(this, EventArgs.Empty);
            HelpButton.Click += (s, e) => Help?.Invoke(this, EventArgs.Empty);
        }
        public WizardPageCollection Pages { get; }
        public WizardButton BackButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
        public WizardButton HelpButton { get; }
        public Image PageHeaderIcon { get => icon.Image; set => icon.Image = value; }
        /// <summary>
        /// Mode is only stored, so Wizard97 and Aero look the same here, unlike Telerik, where the
        /// mode changes the wizard's layout and look.
        /// </summary>
        public WizardMode Mode { get; set; }
        public WizardWelcomePage WelcomePage { get => welcome; set { welcome = value; if (value != null && !Pages.Contains(value)) Pages.Insert(0, value); } }
        public WizardCompletionPage CompletionPage { get => completion; set { completion = value; if (value != null && !Pages.Contains(value)) Pages.Add(value); } }
        public WizardPage SelectedPage { get => selected ?? Order().FirstOrDefault(); set => SelectPage(value); }

        /// <summary>The pages in the order the wizard goes through them.</summary>
        private List<WizardPage> Order() => Pages.Where(p => p == welcome).Concat(Pages.Where(p => p != welcome && p != completion)).Concat(Pages.Where(p => p == completion)).ToList();

        protected override void OnCreateControl() { base.OnCreateControl(); if (selected == null && Pages.Count > 0) SelectPage(Order()[0]); }

        private void SelectPage(WizardPage page)
        {
            if (page == null || page == selected) return;
            var a = new SelectedPageChangingEventArgs(selected, page);
            SelectedPageChanging?.Invoke(this, a);
            if (a.Cancel) return;
            var old = selected;
            selected = page;
            ShowContent(page);
            title.Text = page.Title ?? page.Text;
            var order = Order();
            int i = order.IndexOf(page);
            BackButton.Enabled = i > 0;
            NextButton.Enabled = i < order.Count - 1;
            FinishButton.Enabled = page is WizardCompletionPage || i == order.Count - 1;
            SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(old, page));
        }
        /// <summary>Shows the page's content when the page is the one shown.</summary>
        internal void ShowContent(WizardPage page)
        {
            if (page != selected) return;
            body.Controls.Clear();
            if (page.ContentArea != null) { page.ContentArea.Dock = DockStyle.Fill; body.Controls.Add(page.ContentArea); }
        }
        public void SelectNextPage() => GoNext();
        public void SelectPreviousPage() => GoBack();
        private void GoNext()
        {
            var order = Order();
            int i = order.IndexOf(SelectedPage);
            var a = new WizardCancelEventArgs(SelectedPage, i + 1 < order.Count ? order[i + 1] : null);
            Next?.Invoke(this, a);
            if (!a.Cancel && a.NextPage != null) SelectPage(a.NextPage);
        }
        private void GoBack()
        {
            var order = Order();
            int i = order.IndexOf(SelectedPage);
            var a = new WizardCancelEventArgs(SelectedPage, i > 0 ? order[i - 1] : null);
            Previous?.Invoke(this, a);
            if (!a.Cancel && a.NextPage != null) SelectPage(a.NextPage);
        }
    }
    public enum WizardMode { Wizard97, Aero }
    #endregion
}
