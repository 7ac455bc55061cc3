/*
 * Drives a screen for assigning roles to nodes in a tree and showing which functions each node
 * ends up with. LoadData fetches roles, functions and nodes through IRoleApiClient. UpdateViewData
 * then fills the injected child view models: NodeTree, AvailableRoles, AssignedRoles, Functions
 * and NodeDetail. Property-change handlers on those children keep the role lists, applied
 * functions and Can* flags in step with the selection. Assign and Remove, by button or drag-drop,
 * edit the selected node's Roles in memory and set HasUncommittedChanges. SaveAndRefresh sends the
 * edited tree with its unmodified snapshot to the API, and event-aggregator messages trigger
 * refresh, save, search, theme and column filtering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Authentication;
using Autofac;
using Caliburn.Micro;
using DependencyInjection;
using Events;
using Events.Enums;
using Newtonsoft.Json;
using RoleSystem.Models;
using Telerik.Windows.Controls;

namespace RoleSystem.ViewModels
{
  public class UserViewModel : Screen, IBaseViewModel,
                               IHandle<CompanyChangedEvent>,
                               IHandle<SaveEvent>,
                               IHandle<RefreshEvent>,
                               IHandle<TableSearchEvent>,
                               IHandle<ThemeChangedEvent>,
                               IHandle<FilteringEvent>
  {
    /// <summary>
    /// Aggregator used both to receive the handled events and to publish BusyStateChangedEvent; it
    /// is subscribed in the constructor and unsubscribed in TryClose.
    /// </summary>
    private readonly IEventAggregator  eventHandler;
    private readonly IRoleApiClient identityRepository;

    /// <summary>
    /// Working copy that the tree shows and that Assign and Remove edit in place;
    /// nodeStoreUnmodified is the snapshot taken when it was loaded or saved.
    /// </summary>
    private       NodesCollection nodeStore;
    private       NodesCollection nodeStoreUnmodified;

    private bool showBusyIndicator = false;
    /// <summary>
    /// True only when FunctionStore contains a function whose ID equals Edit_Nodes; it gates
    /// CanAssign, CanRemove and drag-drop on both role lists.
    /// </summary>
    public  bool nodes_manage     = true;

    private const int Edit_Function      = 249;
    private const int Edit_Nodes         = 257;

    private bool                                          isIDColumnVisible;
    private bool                                          toExpanded;
    /// <summary>
    /// Column name mapped to its filter values, filled by Handle(FilteringEvent) and read by
    /// FilterView.
    /// </summary>
    private Dictionary<string, List<string>>              filters      = new Dictionary<string, List<string>>();
    private Telerik.Windows.Controls.Theme telerikTheme = null;

    /// <summary>
    /// Set while the Functions panel lists the functions of a selected available role rather than
    /// the node's applied functions, so selecting an assigned role knows to rebuild the node's
    /// list.
    /// </summary>
    private bool availableFunctionsLoaded = false;

    public UserViewModel(IEventAggregator             eventAggregator, 
                         IRoleApiClient                   identityRepository,
                         FunctionListViewModel        functionsViewModel,
                         RoleListViewModel            availableRolesViewModel, 
                         RoleListViewModel            assignedRolesViewModel, 
                         NodeDetailViewModel          nodeDetailsViewModel,
                         InfoControlViewModel         infoControl,
                         NodeTreeViewModel            nodeTree)
    {
      eventHandler                       = eventAggregator;
      this.identityRepository            = identityRepository;
      // Subscribing here means the screen gets events from construction on, before the view has
      // loaded any data.
      eventHandler.Subscribe(this);

      Functions                          = functionsViewModel;
      Functions.Title                    = "Applied functions";
      Functions.IsEnabled                = false;
      Functions.IsOwnershipColumnVisible = true;

      AvailableRoles                       = availableRolesViewModel;
      AvailableRoles.SetTitle("Available roles");
      AvailableRoles.ShowSearchFilter = true;
      AvailableRoles.HideItemsWithoutOwnership = true;
      // Selecting an available role, or dropping one onto the available list, is handled in
      // Roles_PropertyChanged.
      AvailableRoles.PropertyChanged += Roles_PropertyChanged;

      AssignedRoles                     = assignedRolesViewModel;
      AssignedRoles.SetTitle("Assigned roles");
      AssignedRoles.PropertyChanged += AssignedRoles_PropertyChanged;

      NodeDetail = nodeDetailsViewModel;

      NodeTree = nodeTree;
      NodeTree.Title = "Available nodes";
      NodeTree.ShowFilters = true;
      NodeTree.PropertyChanged   += NodeTree_PropertyChanged;

      InfoControl = infoControl;

      InfoControl.InfoText = "Assign roles to users, companies or whitelabels.\n\n" +
                             "Select one of the elements in the 'Available ...' tree to see configuration details and " +
                             "assigned roles.\n" +
                             "Select a role to view a list of functions assigned to that role.\n\n" +
                             " - Assign role: pick the role from 'Available roles' and press the Assign button.\n" +
                             " - Remove assigned role: Select the role to be removed from 'Assigned roles' and press the Remove" +
                             " button.\n\n" +
                             "To save changes use CTRL+S or the save button.\n" +
                             "To undo changes press refresh or F5. Unsaved changes will be reverted.\n";
 }

    public List<RoleModel>    AvailableRolesStore { get; private set; }
    public FunctionsCollection FunctionStore      { get; private set; }

    /// <summary>
    /// Each assignment also takes a Clone of the new collection as nodeStoreUnmodified, so the
    /// baseline for saving and for the filter lists moves forward with every load and save.
    /// </summary>
    public NodesCollection NodeStore
    {
      get => nodeStore;
      private set
      {
        nodeStore = value;
        nodeStoreUnmodified = value.Clone();
      }
    }
    /// <summary>
    /// async void, so a TokenRefreshFailedException rethrown by LoadData is raised on the UI
    /// synchronization context rather than returned to a caller.
    /// </summary>
    protected override async void OnViewLoaded(object view)
    {
      await LoadData();
    }

    /// <summary>
    /// Roles load first because LoadNodeData takes them as input; a token refresh failure is
    /// rethrown, any other error only shows a message box, and the busy flag is cleared in every
    /// case.
    /// </summary>
    private async Task LoadData()
    {
      try
      {
        ShowBusyIndicator = true;
        (AvailableRolesStore, FunctionStore ) = await identityRepository.LoadAvailableRolesAndFunctions();

        NodeStore = await identityRepository.LoadNodeData(AvailableRolesStore);

        UpdateViewData();
      }
      catch (TokenRefreshFailedException)
      {
        throw;
      }
      catch (Exception)
      {
        MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
      }
      finally
      {
        ShowBusyIndicator = false;
      }
    }

    /// <summary>
    /// Rebuilds every panel from the stores and ends with HasUncommittedChanges false, so it must
    /// only run once the stores hold the data the view should show.
    /// </summary>
    private void UpdateViewData()
    {
      FunctionsCollection                      displayFunctions = FunctionStore;
      nodes_manage = FunctionStore.Where(f => f.ID == Edit_Nodes).Any();

      NodeTree.SetNodes(NodeStore);
      // Re-selects the node in the new tree whose ID matches the old selection, or null when
      // nothing was selected or that ID is gone.
      NodeTree.SelectedItem = NodeTree.NodeTree?.Where(x => x.ID == NodeTree.SelectedItem?.ID).FirstOrDefault();

      ToExpanded = true;
      NodeTree?.NodeTree.CollapseAll(true);
      AvailableRoles.SelectedRole            = null;
      NotifyOfPropertyChange(() => CanAssign);
      NotifyOfPropertyChange(() => CanRemove);
      // The Select lambda sets State to UnModified on the RoleModel objects in AvailableRolesStore
      // themselves, clearing Create and Delete marks before they are shown.
      AvailableRoles.SetRoles(AvailableRolesStore.Select(r =>
                                                         {
                                                           r.State = ModifyState.UnModified;
                                                           return r;
                                                         }).ToList());
      AssignedRoles.CanDragDrop = true;
      AvailableRoles.CanDragDrop = true;
      Functions.CanDragDrop = false;
      UpdateAssignedRolesForNode();

      if (NodeTree.ShowFilters)
      {
        // Filter choices come from the unmodified snapshot: nodes with NodeTypeID 2 feed WlNodes,
        // ordered by name.
        NodeTree.WlNodes = new System.Collections.ObjectModel.ObservableCollection<FilterNode>(nodeStoreUnmodified
                                                                                                            .Where(n => n.NodeTypeID == 2)
                                                                                                            .OrderBy(n => n.Name)
                                                                                                            .Select(n => new FilterNode()
                                                                                                                         {
                                                                                                                           ID = n.ID,
                                                                                                                           Name = n.Name,
                                                                                                                           NodeTypeID = n.NodeTypeID,
                                                                                                                           ParentID = n.ParentID
                                                                                                                         }));

        // The inner Join keeps only type-3 nodes whose ParentID matches a WlNodes entry and
        // appends that parent's name, e.g. company "Alpha" under "North" becomes "Alpha (North)".
        NodeTree.CompanyNodes = new System.Collections.ObjectModel.ObservableCollection<FilterNode>(
          nodeStoreUnmodified.Where(n => n.NodeTypeID == 3)
                   .Join(NodeTree.WlNodes, c => c.ParentID, w => w.ID, (c,w) => new FilterNode()
                                                                               {
                                                                                 ID = c.ID,
                                                                                 Name = c.Name + " ("  + w.Name + ")",
                                                                                 NodeTypeID = c.NodeTypeID,
                                                                                 ParentID = c.ParentID
                                                                               }).OrderBy(n => n.Name));
      }
      else
      {
        NodeTree.WlNodes = new System.Collections.ObjectModel.ObservableCollection<FilterNode>();
        NodeTree.CompanyNodes = new System.Collections.ObjectModel.ObservableCollection<FilterNode>();
      }

      HasUncommittedChanges = false;
    }

    public bool IsIDColumnVisible
    {
      get => isIDColumnVisible;
      set
      {
        isIDColumnVisible = value;
        NotifyOfPropertyChange(() => IsIDColumnVisible);
      }
    }

    /// <summary>
    /// The event is published only on a real change, so setting the same value twice sends nothing.
    /// </summary>
    public bool ShowBusyIndicator
    {
      get { return showBusyIndicator; }
      set
      {
        if (showBusyIndicator == value) return;
        showBusyIndicator = value;
        NotifyOfPropertyChange(() => ShowBusyIndicator);
        eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
      }
    }

    public Telerik.Windows.Controls.Theme TelerikTheme
    {
      get => telerikTheme;
      set
      {
        if (telerikTheme == value) return;
        telerikTheme = value;
        NotifyOfPropertyChange(() => TelerikTheme);
      }
    }

    /// <summary>
    /// When the tree selection changes, this retitles the panels, shows the node's details, and
    /// rebuilds the assigned roles, which in turn rebuilds the applied functions. It then re-raises
    /// CanAssign and CanRemove.
    /// </summary>
    private void NodeTree_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(NodeTree.SelectedItem))
      {
        if (sender is NodeTreeViewModel selectedItem)
        {
          var nodeType = NodeTree.SelectedItem?.TypeName ?? "Node";
          Functions.Title = "Applied functions on " + nodeType;

          NodeDetail.Title = nodeType + " configuration";
          NodeDetail.SetNode(NodeTree.SelectedItem);

          UpdateAssignedRolesForNode();
          NotifyOfPropertyChange(() => (CanAssign));
          NotifyOfPropertyChange(() => (CanRemove));

          if (nodes_manage && NodeTree.SelectedItem != null)
          {
            AvailableRoles.CanDragDrop = true;
            AssignedRoles.CanDragDrop = true;
          }
        }
      }
    }

    /// <summary>
    /// Selecting an assigned role clears the available selection, restores the node's applied
    /// functions if a role's function list was showing, and then marks that role's functions. The
    /// "RoleDragDropEven" property name signals a drop on this list and is turned into an
    /// assignment.
    /// </summary>
    private void AssignedRoles_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(AssignedRoles.SelectedRole))
      {
        if (sender is RoleListViewModel selectedRole)
        {
          if (AssignedRoles.SelectedRole != null)
          {
            AvailableRoles.SelectedRole = null;
            if (availableFunctionsLoaded)
            {
              var nodeType = NodeTree.SelectedItem?.TypeName ?? "Node";
              Functions.Title = "Applied functions on " + nodeType;

              UpdateAppliedFunctionsForNode();
              availableFunctionsLoaded = false;
            }
          }

          MarkSelectedRoleInAssignedFunctionList();
          NotifyOfPropertyChange(() => (CanRemove));
          // Dragging into the available list, which removes a role, is allowed only when the
          // selected assigned role could be removed.
          AvailableRoles.CanDragDrop = CanRemove;
        }
      }
      if (e.PropertyName == "RoleDragDropEven")
      {
        AssignByDragDrop();
        if (nodes_manage && NodeTree.SelectedItem != null)
        {
          AvailableRoles.CanDragDrop = true;
          AssignedRoles.CanDragDrop = true;
        }
      }
    }

    /// <summary>
    /// Selecting an available role replaces the Functions list with that role's functions as found
    /// in FunctionStore and sets availableFunctionsLoaded. A "RoleDragDropEven" notice from this
    /// list means a role was dropped here, which removes it from the node.
    /// </summary>
    private void Roles_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(AvailableRoles.SelectedRole))
      {
        if (AvailableRoles.SelectedRole != null)
        {
          AssignedRoles.SelectedRole = null;
          Functions.Title = "Functions included in " + AvailableRoles.SelectedRole.Name;
          var assigned = FunctionStore.Where(f => AvailableRoles.SelectedRole.Functions.Select(r => r.ID).Contains(f.ID));
          Functions.Functions = new BindableCollection<FunctionModel>(assigned);
          availableFunctionsLoaded = true;
          Functions.Refresh();
        }

        if (sender is RoleListViewModel selectedRole)
        {
          NotifyOfPropertyChange(() => (CanAssign));
          AssignedRoles.CanDragDrop = CanAssign;
        }
      }
      if (e.PropertyName == "RoleDragDropEven")
      {
        RemoveByDragDrop();
      }
    }

    /// <summary>
    /// Collects the selected node's own roles as they are, then climbs ParentID while it is above
    /// zero, looking each parent up in the current node's OwnerCollection. Along the way it adds
    /// CloneReadOnly copies of ancestor roles whose ID is not yet in the list, so the nearest
    /// occurrence of an ID wins.
    /// </summary>
    public List<RoleModel> RolesOnParents
    {
      get
      {
        var rolesOnParents = new List<RoleModel>();
        var currentNode    = NodeTree.SelectedItem;

        rolesOnParents.AddRange(currentNode.Roles);

        int? nextNodeIDToGoTo = NodeTree.SelectedItem?.ParentID;

        // A null or non-positive ParentID ends the walk, as does a parent ID missing from
        // OwnerCollection.
        while (nextNodeIDToGoTo > 0)
        {
          currentNode        = currentNode.OwnerCollection.Where(o => o.ID == nextNodeIDToGoTo).FirstOrDefault();
          if (currentNode == null)
            break;

          rolesOnParents.AddRange(

            currentNode.Roles
                       .Where(x => rolesOnParents.Select(s => s.ID).Contains(x.ID) == false)
                       .Select( r =>r.CloneReadOnly()));

          nextNodeIDToGoTo = currentNode?.ParentID;
        }

        return rolesOnParents;
      }
    }
    /// <summary>
    /// With no node selected, AssignedRoles is emptied and every stored role is offered. Otherwise
    /// the assigned list holds own plus inherited roles, inherited read-only ones first, then by
    /// name.
    /// </summary>
    private void UpdateAssignedRolesForNode()
    {
      if (NodeTree.SelectedItem == null)
      {
        AssignedRoles.Roles.Clear();
        AvailableRoles.SetRoles(AvailableRolesStore.OrderBy(x => x.Name));
      }
      else
      {
        AssignedRoles.Roles = new BindableCollection<RoleModel>(RolesOnParents
                                                                  .OrderByDescending(x => x.ReadOnly)
                                                                  .ThenBy(x => x.Name));
        // Except removes only the node's own roles, under RoleModel's default equality; roles
        // inherited from parents stay in the available list.
        var available      = AvailableRolesStore.Except(NodeTree.SelectedItem.Roles);
        AvailableRoles.SetRoles(available.OrderBy(x => x.Name));
        AvailableRoles.CanDragDrop = nodes_manage;
      }

      AssignedRoles.SelectedRole = null;
      AssignedRoles.CanDragDrop = nodes_manage;
      AssignedRoles.Refresh();

      UpdateAppliedFunctionsForNode();
    }

    
    /// <summary>
    /// Computes the functions the selected node effectively has from its roles and those of its
    /// ancestors, then shows them sorted by name.
    /// </summary>
    private void UpdateAppliedFunctionsForNode()
    {
      if (NodeTree.SelectedItem == null)
        return;

      int                  selfSelectedID       = NodeTree.SelectedItem.ID;
      List<NodeModel>      nodesWithParents     = GetNodeWithParents(selfSelectedID);
      List<RoleFunctionSortItem> listOfRoleFunctions = new List<RoleFunctionSortItem>();

      // get all roles by the correct order
      foreach (var node in nodesWithParents)
      {
        // OrderBy on PermissionType puts null before false before true, so within one node the
        // deny-side roles come first and win in FilterNodesByPermission.
        var rolesByNode = node.Roles.OrderBy(x => x.PermissionType);

        foreach(var ruleMatchingNodeRole in rolesByNode)
        {
          var x = ruleMatchingNodeRole?.Functions?.Select(f => new RoleFunctionSortItem
                                                               {
                                                                 Permission     = (ruleMatchingNodeRole.PermissionType == true ? Permission.Permit : Permission.Deny),
                                                                 RoleFunctionID = f.ID.Value
                                                               }).ToList();
          if (x != null)
          {
            listOfRoleFunctions.AddRange(x);
          }
        }
      }

      // filter out denies
      listOfRoleFunctions = FilterNodesByPermission(listOfRoleFunctions);

      // get funciton ids
      List<int> listOfFunctionsApplied = listOfRoleFunctions.Select(x => x.RoleFunctionID).ToList();


      // Functions listed in roles but absent from FunctionStore are dropped here.
      List<FunctionModel>  listOfApplied = FunctionStore.Where(x => listOfFunctionsApplied.Contains(x.ID.Value)).ToList();

      
      Functions.Functions  = new BindableCollection<FunctionModel>(listOfApplied.OrderBy(x => x.Name));
      
      Functions.Refresh();
    }

    /// <summary>
    /// Same resolution as the parameterless overload, but it keeps FunctionStore order rather than
    /// sorting by name. Entries whose ID appears in itemsToMark get FilterElementByRole set, on the
    /// objects returned by Clone(true).
    /// </summary>
    private void UpdateAppliedFunctionsForNode(FunctionsCollection itemsToMark)
    {
      if (NodeTree.SelectedItem == null)
        return;

      int                  selfSelectedID       = NodeTree.SelectedItem.ID;
      List<NodeModel>      nodesWithParents     = GetNodeWithParents(selfSelectedID);
      List<RoleFunctionSortItem> listOfRoleFunctions = new List<RoleFunctionSortItem>();

      // get all roles by the correct order
      foreach (var node in nodesWithParents)
      {
        var rolesByNode = node.Roles.OrderBy(x => x.PermissionType);

        foreach (var ruleMatchingNodeRole in rolesByNode)
        {
          var x = ruleMatchingNodeRole?.Functions?.Select(f => new RoleFunctionSortItem
                                                               {
                                                                 Permission     = (ruleMatchingNodeRole.PermissionType==true ? Permission.Permit : Permission.Deny),
                                                                 RoleFunctionID = f.ID.Value
                                                               }).ToList();
          if (x != null)
          {
            listOfRoleFunctions.AddRange(x);
          }
        }
      }

      // filter out denies
      listOfRoleFunctions = FilterNodesByPermission(listOfRoleFunctions);

      // get funciton ids
      List<int> listOfFunctionsApplied = listOfRoleFunctions.Select(x => x.RoleFunctionID).ToList();


      List<FunctionModel>  listOfApplied = FunctionStore.Where(x => listOfFunctionsApplied.Contains(x.ID.Value)).Select(f => f.Clone(true)).ToList();

      foreach (var item in listOfApplied)
      {
        if (itemsToMark.Where(i => i.ID == item.ID).Any())
        {
          item.FilterElementByRole = true;
        }
      }

      Functions.Functions  = new BindableCollection<FunctionModel>(listOfApplied);

      Functions.Refresh();
    }

    /// <summary>
    /// The first entry seen for each function ID decides it, and only Permit results survive. With
    /// entries ordered selected node first, then parents, a Deny for function 5 on the node beats a
    /// Permit for 5 on a parent, and 5 is left out.
    /// </summary>
    private List<RoleFunctionSortItem> FilterNodesByPermission(List<RoleFunctionSortItem> nodes)
    {
      Dictionary<int, Permission> dict = new Dictionary<int, Permission>();

      foreach (var item in nodes)
      {
        if (!dict.ContainsKey(item.RoleFunctionID))
        {
          dict[item.RoleFunctionID] = item.Permission;
        }
      }

      List<RoleFunctionSortItem> result = new List<RoleFunctionSortItem>();

      foreach (var kvp in dict)
      {
        if (kvp.Value == Permission.Permit)
          result.Add(new RoleFunctionSortItem { RoleFunctionID = kvp.Key, Permission = kvp.Value });
      }

      return result;
    }

    /// <summary>
    /// Walks from startNodeID up through ParentID using NodeTree.NodeTree, e.g. 12 with parent 5
    /// whose parent 1 has no parent gives [12, 5, 1]. It stops on a null ParentID or an ID not in
    /// the tree, so the selected node always comes first.
    /// </summary>
    public List<NodeModel> GetNodeWithParents(int startNodeID)
    {
      var                  nodes         = NodeTree.NodeTree;
      int?                 currentNodeID = startNodeID;
      List<NodeModel>      result        = new List<NodeModel>();

      while (currentNodeID.HasValue)
      {
        if (!nodes.Any(x => x.ID == currentNodeID.Value))
        {
          break;
        }

        var node = nodes.Where(x => x.ID == currentNodeID.Value).First();
        result.Add(node);
        currentNodeID = node.ParentID;
      }

      return result;
    }

    public RoleListViewModel AvailableRoles { get; }
    public RoleListViewModel AssignedRoles  { get; }

    public NodeDetailViewModel NodeDetail { get; }

    public InfoControlViewModel InfoControl { get; }

    public NodeTreeViewModel NodeTree { get; }

    public FunctionListViewModel Functions { get; }

    public bool HasUncommittedChanges { get; private set; }

    /// <summary>
    /// Assigning needs management rights, a selected node and an available role the caller owns,
    /// and that role must not already be on the node, whether checked by reference or by ID.
    /// </summary>
    public bool CanAssign
    {
      get
      {
        // user is not allowed to add another occurenace or roles which are already added
        return nodes_manage &&
               NodeTree.SelectedItem       != null &&
               AvailableRoles.SelectedRole != null &&
               !NodeTree.SelectedItem.Roles.Contains(AvailableRoles.SelectedRole) &&
               !NodeTree.SelectedItem.Roles.Where(r => r.ID == AvailableRoles.SelectedRole.ID).Any() && 
               AvailableRoles.SelectedRole.Ownership;
      }
    }

    /// <summary>
    /// Adds the selected available role to the node, marks the node Changed and the role Create,
    /// then rebuilds both role lists and the applied functions.
    /// </summary>
    public void Assign()
    {
      if (AvailableRoles.SelectedRole == null)
        throw new ArgumentNullException("MissingRole");

      NodeTree.SelectedItem.Roles.Add(AvailableRoles.SelectedRole);
      NodeTree.SelectedItem.State = ModifyState.Changed;
      HasUncommittedChanges       = true;

      AvailableRoles.SelectedRole.State = ModifyState.Create;
      AssignedRoles.Add(AvailableRoles.SelectedRole);

      UpdateAppliedFunctionsForNode();

      UpdateAssignedRolesForNode();

      NotifyOfPropertyChange(() => CanAssign);
    }

    /// <summary>
    /// Clears the other list's DraggedItem first and leaves the node untouched if nothing was
    /// dragged or no node is selected.
    /// </summary>
    public void AssignByDragDrop()
    {
      AssignedRoles.DraggedItem = null;
      if (AvailableRoles.DraggedItem == null || NodeTree.SelectedItem == null)
        return;

      NodeTree.SelectedItem.Roles.Add(AvailableRoles.DraggedItem);
      NodeTree.SelectedItem.State = ModifyState.Changed;
      HasUncommittedChanges = true;
      AssignedRoles.Add(AvailableRoles.DraggedItem);

      UpdateAppliedFunctionsForNode();

      UpdateAssignedRolesForNode();

      NotifyOfPropertyChange(() => CanAssign);
      AvailableRoles.DraggedItem = null;
    }

    /// <summary>
    /// Inherited roles from RolesOnParents are ReadOnly copies, so only roles directly on the
    /// selected node, and owned by the caller, can be removed.
    /// </summary>
    public bool CanRemove { get
    {
      return nodes_manage &&
             NodeTree.SelectedItem       != null &&
             AssignedRoles.SelectedRole  != null &&
             AssignedRoles.SelectedRole.Ownership &&
             !AssignedRoles.SelectedRole.ReadOnly;
    } }

    /// <summary>
    /// Marks the node Changed and the removed role Delete before taking it out of both the node and
    /// the assigned list, then rebuilds the views.
    /// </summary>
    public void Remove()
    {
      HasUncommittedChanges             = true;
      NodeTree.SelectedItem.State       = ModifyState.Changed;
      NodeTree.SelectedItem.Roles.Remove(AssignedRoles.SelectedRole);
      AssignedRoles.SelectedRole.State  = ModifyState.Delete;
      AssignedRoles.Remove(AssignedRoles.SelectedRole);

      UpdateAppliedFunctionsForNode();

      UpdateAssignedRolesForNode();
    }

    /// <summary>
    /// Clears AvailableRoles.DraggedItem so a stale drag from the other list cannot be replayed;
    /// with no assigned role dragged nothing changes.
    /// </summary>
    public void RemoveByDragDrop()
    {
      AvailableRoles.DraggedItem = null;

      if (AssignedRoles.DraggedItem == null)
        return;

      HasUncommittedChanges = true;
      NodeTree.SelectedItem.State = ModifyState.Changed;
      NodeTree.SelectedItem.Roles.Remove(AssignedRoles.DraggedItem);
      AssignedRoles.Remove(AssignedRoles.DraggedItem);

      UpdateAppliedFunctionsForNode();

      UpdateAssignedRolesForNode();
    }

    /// <summary>
    /// Clears the marks on the list as it stands; when an assigned role is selected, it rebuilds
    /// the list through the overload that flags that role's functions.
    /// </summary>
    public void MarkSelectedRoleInAssignedFunctionList()
    {
      foreach (var function in Functions.Functions)
      {
        function.FilterElementByRole = false;
      }

      var role = AssignedRoles.SelectedRole;
      if (role == null)
      {
        return;
      }

      UpdateAppliedFunctionsForNode(role.Functions);
    }

    /// <summary>
    /// With unsaved edits the user chooses: Yes saves and rebuilds from the saved data, No reloads
    /// and discards the edits, and Cancel keeps everything as it is.
    /// </summary>
    private async void Refresh(bool force)
    {
      if (HasUncommittedChanges)
      {
        string messageBoxText = "There are uncommited changes - Do you want to save them?'\n'";
        string caption = "Save Changes";
        MessageBoxButton button = MessageBoxButton.YesNoCancel;
        MessageBoxImage icon = MessageBoxImage.Warning;
        MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, icon);
        if (result == MessageBoxResult.Yes)
        {
          SaveAndRefresh();
        }
        if (result == MessageBoxResult.No)
        {
          await LoadData();
        }
        if (result == MessageBoxResult.Cancel)
          return;
      }
      else
      {
        await LoadData();
      }
    }
    
    /// <summary>
    /// SaveNodeData receives the edited tree and the snapshot from the last load, and its result
    /// becomes the new NodeStore and snapshot. On any error the method returns early, so
    /// HasUncommittedChanges stays true.
    /// </summary>
    private async void SaveAndRefresh()
    {
      try
      {
        ShowBusyIndicator = true;

        NodeStore = await identityRepository.SaveNodeData(NodeTree.NodeTree,nodeStoreUnmodified, AvailableRolesStore);
      }
      catch (ApiException ax)
      {
        // ApiException carries a UserFriendlyMessage that is appended to the shown text.
        MessageBox.Show("A error occoured. " + ax.UserFriendlyMessage, null, MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }
      catch (TokenRefreshFailedException)
      {
        throw;
      }
      catch (Exception)
      {
        MessageBox.Show("A error occoured communicating with the service", null, MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }
      finally
      {
        ShowBusyIndicator = false;
      }
      // Runs only after a successful save, rebuilding the view from the current NodeStore and
      // resetting HasUncommittedChanges.
      UpdateViewData();
    }

    public void Expand()
    {
      NodeTree.NodeTree.ExpandAll(false);
    }

    public void Collapse()
    {
      NodeTree.NodeTree.CollapseAll(false);
    }

    /// <summary>
    /// expand the parent nodes of the given node to highlight it in the node tree
    /// </summary>
    private void SetAllParentsExpanded(NodeModel selectedfunction)
    {
      foreach (var c in NodeTree.NodeTree)
      {
        if (c.ID == selectedfunction.ParentID)
        {
          c.IsExpanded = true;
          // Recursion climbs one level per call and ends when no node in the tree has the current
          // ParentID.
          SetAllParentsExpanded(c);
        }
      }
    }

    /// <summary>
    /// No change notification is raised; FilterTree updates the backing field directly through the
    /// ref argument.
    /// </summary>
    public bool ToExpanded
    {
      get => toExpanded;
      set
      {
        if (ToExpanded != value)
        {
          toExpanded = value;
        }
      }
    }

    public void Handle(CompanyChangedEvent message)
    {
      Refresh(true);
    }

    public void Handle(SaveEvent message)
    {
        SaveAndRefresh();
    }

    /// <summary>
    /// A non-forced refresh for a user filter only re-applies the stored column filters without
    /// reloading; any other refresh goes through the unsaved-changes prompt.
    /// </summary>
    public void Handle(RefreshEvent message)
    {
      if (!message.Force && message.Reason == RefreshReason.USER_Filter)
      {
        FilterView();
      }
      else
        Refresh(message.Force);
    }

    public override void TryClose(bool? dialogResult = null)
    {
      // Unsubscribing before closing stops the aggregator from delivering further events to a
      // closed screen.
      eventHandler.Unsubscribe(this);
      base.TryClose(dialogResult);
    }

    public void Handle(TableSearchEvent message)
    {
      ShowBusyIndicator = true;
      // Filters against NodeStore, the working copy, so unsaved assignments are included in the
      // search.
      NodeTree.FilterTree(NodeStore, message.SearchText, ref toExpanded);
      ShowBusyIndicator = false;
    }

    public void Handle(ThemeChangedEvent e)
    {
      // Blank names, names ThemeManager does not resolve, and the theme already set are ignored.
      if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
      {
        var theme = ThemeManager.FromName(e.TelerikThemeName);
        if (theme != null && theme != TelerikTheme)
        {
          TelerikTheme = theme;
        }
      }
    }

    public void Handle(FilteringEvent message)
    {
      // An empty value list removes a column already present; for a new column it is stored as an
      // empty entry. For example, "CompanyId" with ["7"] is stored, and a later "CompanyId" with
      // [] removes it.
      if (filters.ContainsKey(message.ColumnName) && !message.Values.Any())
      {
        filters.Remove(message.ColumnName);
      }
      else
        filters[message.ColumnName] = message.Values;
    }

    /// <summary>
    /// Turns the stored column filters into arguments for NodeTree.FilterView. Every numeric
    /// "EmployeeId" value is collected, while "CompanyId" and "WLOperatorId" use their first value,
    /// where -1 means no filter. For example, {"CompanyId": ["-1"], "EmployeeId": ["4", "x", "9"]}
    /// yields a null company and employees [4, 9].
    /// </summary>
    private void FilterView()
    {
      List<int> employees = new List<int>();
      int?      companyID = null;
      int?      wlOperatorID = null;

      foreach (var filter in filters)
      {

        if (filter.Key == "EmployeeId")
        {
          filter.Value.ForEach(x =>
                               {
                                 if (int.TryParse(x, out var id))
                                 {
                                   employees.Add(id);
                                 }
                               });
          continue;
        }

        if (filter.Key == "CompanyId" && filter.Value.Any())
        {
          if (int.TryParse(filter.Value.First(), out var id))
          {
            if (id == -1)
              companyID = null;
            else
              companyID = id;
          }
          continue;
        }

        if (filter.Key == "WLOperatorId" && filter.Value.Any())
        {
          if (int.TryParse(filter.Value.First(), out var id))
          {
            if (id == -1)
              wlOperatorID = null;
            else
              wlOperatorID = id;
          }
          continue;
        }
      }

      NodeTree.FilterView(wlOperatorID, companyID, employees);

    }

    /// <summary>
    /// Deny is 0, so a RoleFunctionSortItem created without setting Permission counts as Deny.
    /// </summary>
    public enum Permission
    {
      Deny = 0,
      Permit = 1,
    }

    /// <summary>
    /// One function ID with the permission of the role that supplied it, used while resolving which
    /// functions apply to a node.
    /// </summary>
    public class RoleFunctionSortItem
    {
      public Permission Permission { get; set; }
      public int        RoleFunctionID { get; set; }
    }
  }
}
