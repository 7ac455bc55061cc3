/*
 * Drives a filterable node tree: NodeList holds every node sorted by name, and NodeTree is the
 * subset shown, rebuilt whenever a filter changes. Two flags on each node decide visibility.
 * IsRemovedByFilter comes from a text search that keeps ancestors of matches, and
 * IsRemovedByCompanyFilter from the selected WL and company entries; only nodes with both flags
 * false reach NodeTree. Changes to either selection re-run the company filter, and WL changes
 * first refresh the company list view, which drops selected companies that no longer fit.
 * FilterView sets both flags directly from given IDs, and theme events update the Telerik theme.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using RoleSystem.Models;
using Events;
using System.Collections.ObjectModel;

using System.Threading.Tasks;

namespace RoleSystem.ViewModels
{
    /// <summary>
    /// Entry for the WL and company selection lists; a company entry's ParentID is matched against
    /// the IDs of selected WL entries.
    /// </summary>
    public class FilterNode
    {
        public int ID { get; set; }
        public String Name { get; set; }

        public int? ParentID { get; set; }

        public int NodeTypeID { get; set; }

        public FilterNode()
        {

        }
    }

    /// <summary>
    /// Caliburn.Micro screen for the node tree that also receives ThemeChangedEvent messages.
    /// </summary>
    public class NodeTreeViewModel : Screen, IHandle<ThemeChangedEvent>
    {
        private CollectionViewSource companyViewSource = null;

        private NodeModel selectedItem;
        private NodesCollection nodeTree;
        private NodesCollection nodeList;
        private System.Collections.ObjectModel.ObservableCollection<FilterNode> wlNodes;
        private System.Collections.ObjectModel.ObservableCollection<FilterNode> companyNodes;
        private string title;

        //needed for filtering
        private bool showFilters = false;
        /// <summary>
        /// Changed only by ToggleFilter, which writes the field directly because FilterVisibility
        /// has no setter.
        /// </summary>
        private Visibility filterVisibility = Visibility.Collapsed;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string filterText = "";
        RoleModel role = null;
        bool toExpanded = false;

        public NodeTreeViewModel()
        {
            // Both selection lists are created here with handlers attached; the company view is
            // sorted by Name and filtered against the selected WL entries.
            this.SelectedWlNodes = new ObservableCollection<FilterNode>();
            this.SelectedWlNodes.CollectionChanged += this.SelectedWlNodes_CollectionChanged;
            this.SelectedCompanyNodes = new ObservableCollection<FilterNode>();
            this.SelectedCompanyNodes.CollectionChanged += this.SelectedCompanyNodes_CollectionChanged;

            this.CompanyViewSource = new CollectionViewSource();
            this.CompanyViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            this.CompanyViewSource.Filter += CompanyViewSource_Filter;
        }

        /// <summary>
        /// NodeList receives a name-sorted copy of the given list and NodeTree a clone of that
        /// copy, so the displayed tree starts unfiltered.
        /// </summary>
        internal void SetNodes(NodesCollection nodeList)
        {
            NodeList = nodeList;
            NodeTree = NodeList.Clone();
        }

        public NodesCollection NodeList
        {
            get => this.nodeList;
            set
            {
                if (this.nodeList == value) return;
                // Stores a new name-ordered collection rather than the passed one, and points each
                // model's owner at it so parent lookups search the full list.
                this.nodeList = new NodesCollection(value.OrderBy(n => n.Name));
                if (this.nodeList != null)
                {
                    foreach (NodeModel model in this.nodeList)
                    {
                        model.SetOwnerCollection(this.nodeList);
                    }
                }
                NotifyOfPropertyChange(() => this.NodeList);
            }
        }

        public ObservableCollection<FilterNode> WlNodes
        {
            get => this.wlNodes;
            set
            {
                if (this.wlNodes == value) return;
                this.wlNodes = value;
                this.NotifyOfPropertyChange(() => this.WlNodes);
            }
        }

        public ObservableCollection<FilterNode> CompanyNodes
        {
            get => this.companyNodes;
            set
            {
                if (this.companyNodes == value) return;
                this.companyNodes = value;
                // The view source follows the new list; CompanyFilterData is announced too because
                // its view comes from that source.
                this.CompanyViewSource.Source = this.CompanyNodes;
                this.NotifyOfPropertyChange(() => this.CompanyNodes);
                this.NotifyOfPropertyChange(() => this.CompanyFilterData);
            }
        }

        private void SelectedCompanyNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ApplyCompanyFilter();
        }

        private void SelectedWlNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Refreshing re-runs CompanyViewSource_Filter, which may remove selected companies and
            // so trigger ApplyCompanyFilter through the other handler before the explicit call
            // below.
            this.CompanyFilterData.Refresh();
            this.ApplyCompanyFilter();
        }

        private void CompanyViewSource_Filter(object sender, FilterEventArgs e)
        {
            var node = e.Item as FilterNode;

            // With no WL selected every company is accepted; otherwise only companies whose
            // ParentID equals a selected WL ID, e.g. with WL 10 selected a company under 10 is
            // kept and one under 11 is hidden.
            if (node != null && !this.SelectedWlNodes.Any())
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = this.SelectedWlNodes.Any(n => n.ID == node.ParentID);
            }

            if (!e.Accepted)
            {
                // A company hidden from the list is also removed from the selection, which raises
                // SelectedCompanyNodes_CollectionChanged.
                var sel = this.SelectedCompanyNodes.Where(n => n == e.Item).FirstOrDefault();
                if (sel != null)
                {
                    this.SelectedCompanyNodes.Remove(sel);
                }
            }
        }

        public void ApplyCompanyFilter()
        {
            // Flags are recomputed over NodeList first; the tree is then rebuilt from the nodes
            // that pass both the text and the company filter.
            this.SetCompanyFilterValue();
            this.NodeTree = new NodesCollection(this.NodeList?.Where(i => i.IsRemovedByFilter == false && i.IsRemovedByCompanyFilter == false));
            this.NodeTree.ExpandAll(false);
        }

        private void SetCompanyFilterValue()
        {
            if (this.NodeList == null) return;

            // wlCompanyIds will hold the IDs of company entries whose parent is a selected WL
            // entry, selectedCompanyIds the IDs of selected companies; each stays empty when its
            // selection is empty.
            List<int> wlCompanyIds = new List<int>();
            List<int> selectedCompanyIds = new List<int>();

            if (this.SelectedWlNodes.Any())
            {
                wlCompanyIds = this.CompanyNodes.Where(c => c.ParentID.HasValue && this.SelectedWlNodes.Select(n => n.ID).Contains(c.ParentID.Value)).Select(n => n.ID).ToList();
            }
            if (this.SelectedCompanyNodes.Any())
            {
                selectedCompanyIds = this.SelectedCompanyNodes.Select(c => c.ID).ToList();
            }

            // The body writes only the current item's flag and reads the shared lists; the flag is
            // reset first so an earlier company filter does not linger.
            Parallel.ForEach(this.NodeList, item =>
            {
                item.IsRemovedByCompanyFilter = false;
                // WL step: a type 2 node stays only if its own ID is selected and is then
                // finished; type 3 nodes stay only if in wlCompanyIds and type 5 nodes only if
                // their parent is; anything hidden here skips the company step.
                if (this.SelectedWlNodes.Any())
                {
                    if (item.NodeTypeID == 2)
                    {
                        item.IsRemovedByCompanyFilter = !this.SelectedWlNodes.Select(n => n.ID).Contains(item.ID);
                        return;
                    }
                    else if (item.NodeTypeID == 3 && item.ParentID.HasValue)//company
                    {
                        item.IsRemovedByCompanyFilter = !wlCompanyIds.Contains(item.ID);
                    }
                    else if (item.NodeTypeID == 5 && item.ParentID.HasValue)//employees
                    {
                        item.IsRemovedByCompanyFilter = !wlCompanyIds.Contains(item.ParentID.Value);
                    }
                    if (item.IsRemovedByCompanyFilter)
                    {
                        return;
                    }
                }

                // Company step; type 2 nodes reach it only when no WL is selected, and stay only
                // if some selected company has them as parent.
                if (this.SelectedCompanyNodes.Any())
                {
                    if (item.NodeTypeID == 2)
                    {
                        item.IsRemovedByCompanyFilter = !this.SelectedCompanyNodes.Where(n => n.ParentID.HasValue).Select(n => n.ParentID.Value).Contains(item.ID);
                    }

                    // An unselected company is hidden only when a selected company shares its
                    // parent; e.g. with company 7 under 10 selected, company 8 under 10 is hidden
                    // while company 9 under 11 stays.
                    if (item.NodeTypeID == 3 && item.ParentID.HasValue)
                    {
                        item.IsRemovedByCompanyFilter = !selectedCompanyIds.Contains(item.ID);

                        if (item.IsRemovedByCompanyFilter)
                        {
                            //check if the parent exists in the list
                            item.IsRemovedByCompanyFilter = this.SelectedCompanyNodes.Any(c => c.ParentID == item.ParentID);
                        }
                    }
                    else if (item.NodeTypeID == 5 && item.ParentID.HasValue && !selectedCompanyIds.Contains(item.ParentID.Value))//employees
                    {
                        // A type 5 node under an unselected company follows the same rule through
                        // that company's entry; if no such entry with a parent exists, its flag
                        // stays as set above, as it does for nodes under a selected company.
                        var com = this.CompanyNodes.FirstOrDefault(c => c.ID == item.ParentID && c.ParentID.HasValue);
                        if (com != null)
                        {
                            item.IsRemovedByCompanyFilter = this.SelectedCompanyNodes.Any(c => c.ParentID == com.ParentID);
                        }
                    }
                }

            });
        }

        //needed for company search panel
        public ICollectionView CompanyFilterData
        {
            // Null only while no view source is set; the constructor sets one.
            get => this.CompanyViewSource?.View;
        }

        public CollectionViewSource CompanyViewSource
        {
            get => companyViewSource;
            set
            {
                if (this.companyViewSource == value) return;
                this.companyViewSource = value;
                this.NotifyOfPropertyChange(() => this.CompanyViewSource);
            }
        }

        public ObservableCollection<FilterNode> SelectedWlNodes { get; set; }
        public ObservableCollection<FilterNode> SelectedCompanyNodes { get; set; }

        //needed for filtering
        public bool ShowFilters
        {
            get => this.showFilters; set
            {
                if (value == this.showFilters) return;
                this.showFilters = value;
                this.NotifyOfPropertyChange(() => this.ShowFilters);
                // FilterButtonVisibility depends on ShowFilters, so both are announced.
                this.NotifyOfPropertyChange(() => this.FilterButtonVisibility);
            }
        }

        public Visibility FilterButtonVisibility
        {
            get => this.ShowFilters ? Visibility.Visible : Visibility.Collapsed;
        }
        public Visibility FilterVisibility
        {
            get => this.filterVisibility;
        }
        public void ToggleFilter(ActionExecutionContext aec)
        {
            // The panel toggles only while ShowFilters is true; otherwise the call does nothing.
            if (this.ShowFilters)
            {
                this.filterVisibility = this.FilterVisibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
                this.NotifyOfPropertyChange(() => this.FilterVisibility);
            }
        }

        public NodesCollection NodeTree
        {
            get { return nodeTree; }
            set
            {
                if (this.nodeTree == value) return;
                this.nodeTree = value;
                if (this.nodeTree != null)
                {
                    foreach (var model in this.nodeTree)
                    {
                        model.SetOwnerCollection(this.nodeTree);
                    }
                }
                NotifyOfPropertyChange(() => this.NodeTree);
            }
        }

        public NodeModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                selectedItem = value;
                NotifyOfPropertyChange(() => SelectedItem);
            }
        }

        public String Title
        {
            get => this.title; set
            {
                title = value;
                this.NotifyOfPropertyChange(() => Title);
            }
        }

        public Visibility ViewTitle
        {
            get
            {
                // Collapsed for a null or empty title.
                return string.IsNullOrEmpty(Title) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        //needed for filtering
        public string FilterText
        {
            get { return filterText; }
            set
            {
                if (this.filterText == value)
                    return;

                // Only stores the text; filtering runs through FilterTree or ApplyFilter.
                this.filterText = value;
                this.NotifyOfPropertyChange("FilterText");
            }
        }

        public RoleModel RoleFilter
        {
            get => role;
            set
            {
                if (this.role == value) return;
                this.role = value;
                this.NotifyOfPropertyChange("RoleFilter");
                // A new role re-runs the text filter with the current FilterText and ToExpanded.
                this.ApplyFilter();
            }
        }

        /// <summary>
        /// Indicates whether the tree nodes are to be shown expanded after filtering.
        /// </summary>
        public bool ToExpanded
        {
            get => toExpanded;
            set
            {
                if (this.ToExpanded == value) return;
                // Changes raise no property notification.
                this.toExpanded = value;
            }
        }

        protected void ApplyFilter()
        {
            // A property cannot be passed by ref, so the value goes through a local and is written
            // back.
            bool expandValue = this.ToExpanded;
            FilterTree(this.NodeList, FilterText, ref expandValue);
            this.ToExpanded = expandValue;
        }

        public void FilterTree(NodesCollection nodeStore, string searchText, ref bool toExpanded)
        {
            if (nodeStore == null)
                return;

            //Remove any prior filtering.
            foreach (var model in nodeStore)
            {
                // Owners are reset to nodeStore so SetParentFilterStatus, which searches
                // OwnerCollection, finds parents in the full store.
                model.SetOwnerCollection(nodeStore);
                model.IsRemovedByFilter = false;
                model.FoundElement = false;
            }

            FilterText = searchText;
            // Marking must come before building the filtered collection, which keeps only nodes
            // with IsRemovedByFilter false.
            MarkModelsForFiltering(nodeStore, searchText, toExpanded);
            NodesCollection filteredCollection = CreateFilteredCollection(nodeStore);

            // An empty search restores the whole store through SetNodes instead of using the
            // filtered collection.
            if (string.IsNullOrEmpty(searchText))
            {
                SetNodes(nodeStore);
                this.NodeTree.ExpandAll(false);
            }
            else
            {
                this.NodeTree = filteredCollection;
            }

            // An empty search forces expansion and sets the ref flag to true; otherwise the
            // caller's flag picks expanding or collapsing.
            if (string.IsNullOrEmpty(searchText))
            {
                toExpanded = true;
                NodeTree.ExpandAll(false);
            }
            else if (toExpanded)
            {
                NodeTree.ExpandAll(false);
            }
            else
            {
                NodeTree.CollapseAll(false);
            }

            this.ToExpanded = toExpanded;
            // The company filter runs last and replaces NodeTree with a collection built from
            // NodeList and both flags.
            this.ApplyCompanyFilter();
        }

        private NodesCollection CreateFilteredCollection(NodesCollection rootCollection)
        {
            var filteredCollection =
                new NodesCollection(rootCollection?.Where(i => i.IsRemovedByFilter == false));

            return filteredCollection;
        }

        private void MarkModelsForFiltering(NodesCollection nodeStore, string filterText, bool toExpanded)
        {

            if (nodeStore == null) return;

            // A numeric search also matches LinkedID exactly; e.g. "12" keeps a node with LinkedID
            // 12 and any node whose name contains "12".
            bool hasInt = int.TryParse(filterText, out int val);

            foreach (var model in nodeStore)
            {
                model.IsRemovedByFilter = false;
                model.FoundElement = false;
                // Empty text leaves every node visible and unmatched.
                if (string.IsNullOrEmpty(filterText))
                {
                }
                else if (hasInt && model.LinkedID == val)
                {
                    model.FoundElement = true;
                    model.IsRemovedByFilter = false;
                    this.SetParentFilterStatus(model);
                }
                else if (model.Name.ToUpper().Contains(filterText.ToUpper()))
                {
                    // The name match ignores case by upper-casing both sides.
                    model.FoundElement = true;
                    model.IsRemovedByFilter = false;
                    this.SetParentFilterStatus(model);
                }
                else
                {
                    model.IsRemovedByFilter = true;
                }
            }

            // Ancestors of matches are un-hidden after every node has been marked.
            foreach (var model in nodeStore.Where(m => m.FoundElement))
            {
                // The second pass is needed because a parent listed after its matching child would
                // be hidden again by the loop above; e.g. a match at index 0 un-hides its parent
                // at index 3, which the loop then hides.
                this.SetParentFilterStatus(model);
            }
        }

        private void SetParentFilterStatus(NodeModel item)
        {
            NodeModel currentModel = item;
            // Walks upward until a ParentID of 0 or null, which counts as 0, or until a parent is
            // missing from the item's OwnerCollection; each ancestor found is un-hidden.
            while (currentModel.ParentID.GetValueOrDefault() != 0)
            {
                var parent = item.OwnerCollection.Where(i => i.ID == currentModel.ParentID).FirstOrDefault();
                if (parent != null)
                {
                    parent.IsRemovedByFilter = false;
                    currentModel = parent;
                }
                else
                {
                    return;
                }
            }

        }

        public void Handle(ThemeChangedEvent message)
        {
            // Blank theme names are ignored, as are names ThemeManager cannot resolve.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var theme = Telerik.Windows.Controls.ThemeManager.FromName(message.TelerikThemeName);
                if (theme != null)
                    if (theme != this.TelerikTheme)
                    {
                        this.TelerikTheme = theme;
                    }
            }
        }

        public Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (this.telerikTheme == value) return;
                this.telerikTheme = value;
                this.NotifyOfPropertyChange(() => this.TelerikTheme);
            }
        }

        public void FilterView(int? wlOperatorId, int? companyId, List<int> employeeIds)
        {
            // NodeList must be set and employeeIds non-null. For each node type, a given ID keeps
            // only matching nodes, and matching type 2 and type 3 nodes are expanded. A null ID or
            // an empty employee list makes every node of that type visible. Nodes of other types
            // keep their flags.
            foreach (var model in this.NodeList)
            {
                if (model.NodeTypeID == 2)
                {
                    if (wlOperatorId.HasValue)
                    {
                        model.IsRemovedByFilter = model.LinkedID != wlOperatorId.Value;
                        model.IsRemovedByCompanyFilter = model.LinkedID != wlOperatorId.Value;

                        if (model.LinkedID == wlOperatorId.Value && !model.IsExpanded)
                        {
                            model.IsExpanded = true;
                        }
                    }
                    else
                    {
                        model.IsRemovedByFilter = false;
                        model.IsRemovedByCompanyFilter = false;
                    }
                }
                if (model.NodeTypeID == 3)
                {
                    if (companyId.HasValue)
                    {
                        model.IsRemovedByFilter = model.LinkedID != companyId.Value;
                        model.IsRemovedByCompanyFilter = model.LinkedID != companyId.Value;

                        if (model.LinkedID == companyId.Value && !model.IsExpanded)
                        {
                            model.IsExpanded = true;
                        }
                    }
                    else
                    {
                        model.IsRemovedByFilter = false;
                        model.IsRemovedByCompanyFilter = false;
                    }
                }
                if (model.NodeTypeID == 5)
                {
                    if (employeeIds.Any())
                    {
                        model.IsRemovedByFilter = !employeeIds.Contains(model.LinkedID);
                        model.IsRemovedByCompanyFilter = !employeeIds.Contains(model.LinkedID);
                    }
                    else
                    {
                        model.IsRemovedByFilter = false;
                        model.IsRemovedByCompanyFilter = false;
                    }
                }
            }
            // Rebuilds the tree from the full list using the flags set above.
            this.NodeTree = new NodesCollection(this.NodeList.Where(i => i.IsRemovedByFilter == false && i.IsRemovedByCompanyFilter == false));
        }
    }
}
