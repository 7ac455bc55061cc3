/*
 * Runs the function administration screen. It loads functions and roles from identityRepository,
 * hands them to the tree (Functions), the detail editor (FunctionDetail) and the role list, and
 * writes edits back through SaveFunctionData. Edit rights come from the loaded data:
 * functions_manage is true only when a function with ID Edit_Function is present, and it gates
 * CanAdd, CanDelete, per-item CanEdit, tree drag/drop and the Save and New event handlers. The
 * tree and detail view models report back through PropertyChanged names such as SelectedItem,
 * ActionDelete, PublishDetailContentChanged and NodeMoved, which set HasUncommittedChanges or move
 * nodes. Refresh asks whether to save pending changes before reloading, and a TableSearchEvent
 * sets match flags on the models and rebuilds the tree from FunctionStore.
 */
using Authentication;
using Caliburn.Micro;
using Events;
using RoleSystem.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;

namespace RoleSystem.ViewModels
{
    public class FunctionViewModel : Screen,
        IBaseViewModel,
        IHandle<CompanyChangedEvent>,
        IHandle<SaveEvent>,
        IHandle<RefreshEvent>,
        IHandle<TableSearchEvent>,
        IHandle<ThemeChangedEvent>,
        IHandle<NewEvent>

    {
        private readonly IEventAggregator eventHandler;
        private readonly IRoleApiClient identityRepository;
        private const int Edit_Function = 255; // adding/editing/deleting of functions
        private bool toExpanded;
        private bool showBusyIndicator = false;
        /// <summary>
        /// functions_view is read only in the constructor; functions_manage starts false and is
        /// recomputed from the loaded data on every UpdateViewData.
        /// </summary>
        public bool functions_view = true;
        public bool functions_configure = true;
        public bool functions_manage = false; // editing functions

        public FunctionViewModel(FunctionTreeViewModel functions, FunctionDetailViewModel functionDetails,
             RoleListViewModel rolesList, IRoleApiClient identityRepository, InfoControlViewModel infoControl,
            IEventAggregator eventAggregator)
        {
            eventHandler = eventAggregator;
            // Subscribing happens before the functions_view check, so events are delivered even
            // when the rest of construction is skipped; TryClose undoes this.
            eventHandler.Subscribe(this);
            // When functions_view is false the constructor stops here, leaving Functions,
            // FunctionDetail, RolesList, InfoControl and identityRepository unset, and later calls
            // that use them would fail.
            if (!functions_view) return;
            Functions = functions;
            // These two handlers are the only way selection, delete, edit and move notifications
            // from the child view models reach this class.
            Functions.PropertyChanged += Functions_PropertyChanged;
            Functions.Title = "Available functions";
            FunctionDetail = functionDetails;
            FunctionDetail.PropertyChanged += FunctionDetail_PropertyChanged;
            RolesList = rolesList;
            RolesList.SetTitle("Roles containing function");
            // The role list is display-only on this screen: it shows the roles that contain the
            // selected function.
            RolesList.CanDragDrop = false;
            this.identityRepository = identityRepository;
            InfoControl = infoControl;

            InfoControl.InfoText = "Add new functions or subfunctions.\n\n" +
                "A function requires a name and description and for subfunctions a parent function.\n\n" +
                " - Add function: Press Add or rightclick a function in the tree and fill in the required data in the right view.\n" +
                " - Edit function: Choose a function from the treeview and edit the details in the right view.\n" +
                " - Delete function: Choose a function from the list and press Delete or rightclick and select Delete in the context menu.\n" +
                " - Reorder parent functions: Drag and drop the desired function in the treeview.\n\n" +
                "To save changes use CTRL+S or the save button.\n" +
                "To undo changes press refresh or F5. Unsaved changes will be reverted.\n";
        }

        /// <summary>
        /// Gets the rolesfromservice for role drag/drop
        /// </summary>
        public RoleListViewModel RolesList { get; }

        /// <summary>
        /// List containing all functions
        /// </summary>
        public FunctionsCollection FunctionStore { get; private set; }

        /// <summary>
        /// async void, so loading starts once the view exists and nothing awaits it; errors are
        /// handled inside LoadData.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            await LoadData();
        }

        /// <summary>
        /// Replaces FunctionStore with fresh service data, which discards any unsaved edits, and
        /// then rebuilds every view through UpdateViewData. Only the roles part (Item1) of the
        /// second call is used here.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                FunctionStore = await identityRepository.LoadFunctionData();

                var rolesandfunctions = await identityRepository.LoadAvailableRolesAndFunctions();

                RolesList.SetRoles(rolesandfunctions.Item1);

                UpdateViewData();
            }
            catch (ApiException ex)
            {
                // Service errors show the content carried by the ApiException; any other failure
                // except a token refresh failure gets a generic message.
                MessageBox.Show(ex.Content, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch(TokenRefreshFailedException)
            {
                // A failed token refresh is passed on to the caller instead of being shown as a
                // load error.
                throw;
            }
            catch (Exception)
            {
                MessageBox.Show("An error occoured, when trying to load data!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs on every path, so the busy state published through BusyStateChangedEvent is
                // always turned off again.
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Pushes FunctionStore into the tree and the detail view, applies edit rights and tries to
        /// keep the current selection.
        /// </summary>
        private void UpdateViewData()
        {
            // When called from LoadData or SaveData the indicator is already true, so this set
            // raises no second event; the set to false at the end raises one, and the later
            // finally block then finds nothing to change.
            ShowBusyIndicator = true;
            // Example: if the loaded store holds a function with ID 255, functions_manage becomes
            // true and every item below gets CanEdit = true; without it, all items become
            // read-only and Add/Delete are disabled.
            functions_manage = FunctionStore.Where(f => f.ID == Edit_Function).ToList().Any();
            foreach (FunctionModel i in FunctionStore)
            {
                i.CanEdit = functions_manage;
            }
            // Caliburn.Micro guard properties do not update by themselves, so the Add and Delete
            // buttons are told to re-evaluate after functions_manage changes.
            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanDelete);
            FunctionDetail.AllFunctions = FunctionStore;
            Functions.SetFunctions(FunctionStore);
            // SelectedItem reads Functions.SelectedItem, so the ID comes from whatever selection
            // the tree holds right after SetFunctions; the matching node in the new tree is
            // selected, or null if that ID no longer exists.
            Functions.SelectedItem = Functions.NodeTree?.Where(x => x.ID == SelectedItem?.ID)
                .FirstOrDefault();
            // The views now mirror FunctionStore, so no pending edits remain.
            HasUncommittedChanges = false;
            ToExpanded = true;
            Functions.NodeTree.ExpandAll(true);
            ShowBusyIndicator = false;
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // BusyStateChangedEvent is published only on a real change, so repeated sets to
                // the same value stay silent.
                if (showBusyIndicator != value)
                {
                    showBusyIndicator = value;
                    NotifyOfPropertyChange(() => ShowBusyIndicator);
                    eventHandler.PublishOnUIThreadAsync(new BusyStateChangedEvent(showBusyIndicator));
                }
            }
        }

        private Theme telerikTheme = null;
        public Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                // Reference comparison; assigning the same Theme instance again raises no
                // notification.
                if (telerikTheme == value) return;
                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// async void: called from the Save event, from Refresh and from the view, none of which
        /// await it.
        /// </summary>
        public async void SaveData()
        {
            bool isValid = true;
            // Only nodes in Create or Changed state are checked. Example: one new node with a name
            // but an empty description blocks the whole save, including valid edits to other
            // nodes.
            foreach (FunctionModel item in Functions.NodeTree.Where(x => x.State == ModifyState.Create || x.State == ModifyState.Changed))
            {
                if (string.IsNullOrEmpty(item.Name) || string.IsNullOrEmpty(item.Description))
                {
                    isValid = false;
                }
            }

            if (!isValid)
            {
                string warningMessageBoxText = "Invalid configuration, not saved! Name and description are required.";
                MessageBoxButton warningButton = MessageBoxButton.OK;
                MessageBoxImage warningIcon = MessageBoxImage.Warning;
                MessageBox.Show(warningMessageBoxText, null, warningButton, warningIcon);
            }
            else
            {
                try
                {
                    ShowBusyIndicator = true;
                    // FunctionStore is replaced by what the service returns, so the views show the
                    // saved state, including any values the service assigns.
                    FunctionStore = await identityRepository.SaveFunctionData(FunctionStore);
                }
                catch (ApiException ax)
                {
                    MessageBox.Show("A error occoured. " + ax.UserFriendlyMessage, null, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch(TokenRefreshFailedException)
                {
                    throw;
                }
                catch (Exception)
                {
                    MessageBox.Show("A error occoured communicating with the service", null, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    ShowBusyIndicator = false;
                }
                // Runs after the finally block, so it also runs when saving failed; the view is
                // then rebuilt from the unchanged FunctionStore and HasUncommittedChanges is
                // cleared.
                UpdateViewData();
            }
        }

        private void CompanyChanged(int companyId)
        {
            // Functions seem not to depend on a selected company, so we do nothing.
            // This empty methods was implemented to support multiple companies.
        }

        /// <summary>
        /// Caliburn's parameterless Refresh is routed into the same save-or-reload prompt as a
        /// RefreshEvent.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            Refresh(true);
        }

        /// <summary>
        /// Decides between prompting, saving and reloading based on pending edits.
        /// </summary>
        public async void Refresh(bool force)
        {
            if (Functions.NodeTree != null)
            {
                foreach (FunctionModel item in Functions.NodeTree)
                {
                    // A node's RaiseChangeEvent can only turn HasUncommittedChanges on here; it is
                    // cleared only by UpdateViewData.
                    if (item.RaiseChangeEvent)
                    {
                        HasUncommittedChanges = true;
                    }
                }
            }

            if (HasUncommittedChanges)
            {
                string messageBoxText = "There are uncommited changes - Do you want to save?";
                string caption = "Save Changes";
                MessageBoxButton button = MessageBoxButton.YesNoCancel;
                MessageBoxImage icon = MessageBoxImage.Warning;
                MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, icon);
                if (result == MessageBoxResult.Yes)
                {
                    // Yes saves without reloading from the service; the view is rebuilt from the
                    // save result inside SaveData. If validation fails there, nothing is saved and
                    // the edits stay.
                    SaveData();
                }

                if (result == MessageBoxResult.No)
                {
                    // No drops the edits by reloading everything from the service.
                    await LoadData();
                }

                // Cancel keeps both the edits and the HasUncommittedChanges flag.
                if (result == MessageBoxResult.Cancel)
                { return; }
            }
            else
            {
                await LoadData();
            }
        }


        /// <summary>
        /// Functions is exposing changes to the FunctionTreeViewModel
        /// </summary>
        /// <param name="sender">The FunctionTreeViewModel emitting the notifychangevent</param>
        /// <param name="e">eventarguments</param>
        private void Functions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Selection changes update edit permissions, the detail editor, the role filter
                // and the Delete guard, in that order.
                case "SelectedItem":
                    if (sender is FunctionTreeViewModel functionTree)
                    {
                        if (functions_manage)
                        {
                            FunctionDetail.AllowEdit = true;
                            // AllowMoveParent is true only when the selected node's ParentID
                            // matches a node in the tree, so a root function cannot be moved to
                            // another parent. Example: selecting a node with ParentID 7 while node
                            // 7 exists allows a move.
                            FunctionDetail.AllowMoveParent = Functions.NodeTree.Where(f => f.ID == SelectedItem?.ParentID).ToList().Any();
                        }
                        if (functions_manage && Functions.SelectedItem != null)
                        {
                            // Drag/drop is switched on here and never switched off in this class.
                            Functions.CanDragDrop = true;
                        }
                    FunctionDetail.Function = SelectedItem;
                    // With a selection the roles are filtered by function and the text filter is
                    // cleared; with no selection the text filter becomes a new random GUID string.
                    RolesList.RolesFilterText = SelectedItem != null ? "" : Guid.NewGuid().ToString();
                    RolesList.RolesFilterFunction = SelectedItem;
                    NotifyOfPropertyChange(() => CanDelete);
                    }
                    break;
                case "ActionDelete":
                    Delete(sender);
                    break;
                case "PublishDetailContentChanged":
                    HasUncommittedChanges = true;
                    // Assumes a selection exists; SelectedItem.Name throws when nothing is
                    // selected.
                    Functions.UpdateSelectedItem(SelectedItem.Name);
                    break;
            }
        }

        # region Searching
        /// <summary>
        /// Order matters: MarkModelsForFiltering must set IsRemovedByFilter and FoundElement before
        /// CreateFilteredCollection reads them.
        /// </summary>
        private void FilterBySearchMessage(string searchText)
        {
            MarkModelsForFiltering(searchText);

            // The filtered collection is built even for empty text, and building it replaces the
            // Children collections of kept models.
            FunctionsCollection filteredFunctionList = CreateFilteredCollection(FunctionStore);
            if (string.IsNullOrEmpty(searchText))
            {
                // Empty search text shows the whole store again instead of the filtered copy.
                Functions.SetFunctions(FunctionStore);
                Functions.NodeTree.ExpandAll(false);
            }
            else
            {
                Functions.SetFunctions(filteredFunctionList);
            }
        }

        /// <summary>
        /// Resets the filter flags on every store item, then marks matches and un-hides their
        /// ancestors.
        /// </summary>
        private void MarkModelsForFiltering(string filterText)
        {
            foreach (FunctionModel item in FunctionStore)
            {
                item.IsRemovedByFilter = false;
                item.FoundElement = false;
            }

            if (string.IsNullOrEmpty(filterText))
            {
                // Both branches make the same call, so an empty filter only clears the flags and
                // expands the tree.
                if (ToExpanded) Functions.NodeTree.ExpandAll(false);
                else Functions.NodeTree.ExpandAll(false);
            }
            else
            {
                // workingQueue walks the tree breadth-first starting from the store items;
                // matchList collects the matches for the second loop.
                Queue<FunctionModel> matchList = new Queue<FunctionModel>();
                Queue<FunctionModel> workingQueue = new Queue<FunctionModel>();

                foreach (FunctionModel fun in FunctionStore)
                {
                    workingQueue.Enqueue(fun);
                }

                // First loop: Find all matching functions
                while (workingQueue.Count > 0)
                {
                    FunctionModel currentCompare = workingQueue.Dequeue();
                    // Case-insensitive substring match on Name or Description, done by
                    // upper-casing both sides. Description may be null; Name is used without a
                    // null check.
                    if (currentCompare.Name.ToUpper().Contains(filterText.ToUpper()) || (currentCompare.Description != null && currentCompare.Description.ToUpper().Contains(filterText.ToUpper())))
                    {
                        matchList.Enqueue(currentCompare);
                        currentCompare.FoundElement = true;
                        currentCompare.IsRemovedByFilter = false;
                        // A match un-hides its ancestors right away, so an earlier non-match
                        // verdict on a parent is overridden.
                        SetParentFilterStatus(currentCompare);
                    }
                    else
                    {
                        currentCompare.IsRemovedByFilter = true;
                    }

                    if (currentCompare.Children.Count > 0)
                    {
                        foreach (FunctionModel functionModel in currentCompare.Children)
                        {
                            // Each child is reset to visible before it is queued; it gets its own
                            // verdict when it is dequeued.
                            functionModel.IsRemovedByFilter = false;
                            workingQueue.Enqueue(functionModel);
                        }
                    }
                }
                // Second loop: Find parents for all matching functions
                while (matchList.Count > 0)
                {
                    FunctionModel matchingFunction = matchList.Dequeue();
                    foreach (FunctionModel item in FunctionStore)
                    {
                        // An item is un-hidden and queued only if the queue still holds its parent
                        // and holds no ID other than the item's own; the loop ends once matchList
                        // is empty.
                        if (matchList.Where(i => i.ID == item.ParentID).Any() && !matchList.Where(x => x.ID != item.ID).Any())
                        {
                            item.IsRemovedByFilter = false;
                            matchList.Enqueue(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first: clears IsRemovedByFilter on every descendant of the given function, not on
        /// the function itself.
        /// </summary>
        private void SetAllChildrensToNotBeingRemoved(FunctionModel function)
        {
            foreach (FunctionModel subFunction in function.Children)
            {
                subFunction.IsRemovedByFilter = false;
                if (subFunction.Children.Any()) SetAllChildrensToNotBeingRemoved(subFunction);
            }
        }

        /// <summary>
        /// Walks up the ParentID chain inside item.Owner and clears IsRemovedByFilter on each
        /// ancestor; ancestors outside that collection are not found.
        /// </summary>
        private void SetParentFilterStatus(FunctionModel item)
        {
            FunctionModel currentModel = item;
            FunctionModel parent = item.Owner.Where(i => i.ID == currentModel.ParentID).FirstOrDefault();
            while (parent != null)
            {
                parent.IsRemovedByFilter = false;
                // On the first pass currentModel is still item, so this looks up the same parent
                // again. Example chain C→B→A from C: B is cleared twice, then A, and the loop ends
                // when A's parent lookup returns null.
                currentModel = item.Owner.Where(i => i.ID == currentModel.ParentID).FirstOrDefault();

                parent = currentModel;
            }
        }

        /// <summary>
        /// Builds a new collection that is not containing any item that is removed by the MarkModelsForFiltering-method in FilterBySearchMessage().
        /// If a item is not marked along with all it's sub functions, functions are added to the new collection and returned.
        /// </summary>
        /// <param name="functionsCollection">Collection of FunctionModel's</param>
        /// <returns></returns>
        private FunctionsCollection CreateFilteredCollection(FunctionsCollection functionsCollection)
        {
            FunctionsCollection functionCollectionForSearch = new FunctionsCollection();
            foreach (FunctionModel function in functionsCollection)
            {
                // Only the top-level items of the passed collection are tested; descendants of a
                // kept item are handled by CreateFilterFunction.
                if (!function.IsRemovedByFilter)
                {
                    functionCollectionForSearch.Add(function);
                    if (function.Children.Count > 0)
                    {
                        // Replaces the model's own Children, so the same FunctionModel objects
                        // shared with FunctionStore are changed.
                        function.Children = CreateFilterFunction(function);
                    }
                }
            }
            return functionCollectionForSearch;
        }

        /// <summary>
        /// Copies every child into a new collection, whatever its filter flag, and clears the flag;
        /// it sets expansion and recurses for children that have their own children.
        /// </summary>
        private ObservableCollection<FunctionModel> CreateFilterFunction(FunctionModel function)
        {
            ObservableCollection<FunctionModel> subFunctions = new ObservableCollection<FunctionModel>();
            foreach (FunctionModel subFunction in function.Children)
            {
                subFunction.IsRemovedByFilter = false;
                subFunctions.Add(subFunction);
                if (subFunction.Children.Count > 0)
                {
                    // Taken together, the four branches set IsExpanded to whether any descendant
                    // matched, whatever FoundElement is. A leaf child keeps its current
                    // IsExpanded.
                    if (subFunction.FoundElement && !CurrentFunctionHasFoundSubFunction(subFunction))
                    {
                        subFunction.IsExpanded = false;
                    }
                    else if (subFunction.FoundElement && CurrentFunctionHasFoundSubFunction(subFunction))
                    {
                        subFunction.IsExpanded = true;
                    }
                    else if (!subFunction.FoundElement && !CurrentFunctionHasFoundSubFunction(subFunction))
                    {
                        subFunction.IsExpanded = false;
                    }
                    else if (!subFunction.FoundElement && CurrentFunctionHasFoundSubFunction(subFunction))
                    {
                        subFunction.IsExpanded = true;
                    }
                    subFunction.Children = CreateFilterFunction(subFunction);
                }
            }
            return subFunctions;
        }

        /// <summary>
        /// Depth-first search of the descendants only: it returns true at the first descendant with
        /// FoundElement set, ignores the function's own flag, and returns false for a leaf.
        /// </summary>
        private bool CurrentFunctionHasFoundSubFunction(FunctionModel function)
        {
            bool found = false;
            foreach (FunctionModel subFunction in function.Children)
            {
                if (subFunction.FoundElement)
                {
                    return true;
                }
                found = CurrentFunctionHasFoundSubFunction(subFunction);
                if (found) return found;
            }
            return found;
        }

        #endregion

        # region FunctionDetailHandling

        private void FunctionDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PublishDetailContentChanged":
                    HasUncommittedChanges = true;
                    // Same precondition as in Functions_PropertyChanged: a selection must exist.
                    Functions.UpdateSelectedItem(SelectedItem.Name);
                    break;
                case "NodeMoved":
                    HasUncommittedChanges = true;
                    // NodeMoved means the detail editor changed the parent; the tree node is moved
                    // to match.
                    MoveUpdatedNodeToNewPositionInTreeByItsParentNode();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After a function is edited in the FunctionDetail with a changes parentID, the detail notifies the Function view that the updated nodes
        /// position in the tree should be changed. This is performed in this method.
        /// </summary>
        private void MoveUpdatedNodeToNewPositionInTreeByItsParentNode()
        {
            // NodeMoved holds the new parent's ID; nothing happens without one or without a
            // selection.
            if (!FunctionDetail.NodeMoved.HasValue || SelectedItem == null) return;

            // First throws if no node in the tree has that ID.
            FunctionModel newParentFunction = Functions.NodeTree.Where(x => x.ID == FunctionDetail.NodeMoved).First();
            Functions.MoveNodeToNewParent(SelectedItem, newParentFunction);
            // Expands every ancestor so the moved node stays visible under its new parent.
            SetAllParentsExpanded(SelectedItem);
        }

        #endregion

        # region Toolbar/Contextmenu -related

        public void Expand()
        {
            bool expanded = ToExpanded;
            ToExpanded = !expanded;

            // Flips the stored state first, so the call below applies the new state.
            if (ToExpanded)
            {
                Functions.NodeTree.ExpandAll(false);
            }
            else Functions.NodeTree.CollapseAll(false);
        }

        /// <summary>
        /// Scans the whole tree for the node whose ID equals selectedfunction's ParentID, expands
        /// it and repeats from there, so each ancestor level costs one full scan.
        /// </summary>
        private void SetAllParentsExpanded(FunctionModel selectedfunction)
        {
            foreach (FunctionModel function in Functions.NodeTree)
            {
                if (function.ID == selectedfunction.ParentID)
                {
                    function.IsExpanded = true;
                    SetAllParentsExpanded(function);
                }
            }
        }

        public bool ToExpanded
        {
            get => toExpanded;
            set
            {
                if (ToExpanded != value)
                {
                    toExpanded = value;
                    // Only FilterImage is notified, since the toolbar icon is the bound value that
                    // depends on this state.
                    NotifyOfPropertyChange("FilterImage");
                }
            }
        }

        public string FilterImage
        {
            get
            {
                // Shows the collapse icon while expanded and the expand icon otherwise.
                return ToExpanded ? "pack://application:,,,/RoleSystem;component/Images/CollapseAll_16x.png" : "pack://application:,,,/RoleSystem;component/Images/ExpandAll_16x.png";
            }
        }

        /// <summary>
        /// Caliburn.Micro guard for Add, re-evaluated when UpdateViewData raises the notification.
        /// </summary>
        public bool CanAdd
        {
            get
            {
                return functions_manage;
            }

        }

        public void Add()
        {
            // A new function is always created as a child, so a selected parent is required; roots
            // cannot be added here.
            if (SelectedItem == null)
            {
                string messageBoxText = "Please, select the parentfunction first!";
                MessageBoxButton button = MessageBoxButton.OK;
                MessageBoxImage icon = MessageBoxImage.Warning;
                MessageBox.Show(messageBoxText, null, button, icon);
            }
            else
            {
                // The parent is expanded before the tree refresh so the new child is visible.
                SelectedItem.IsExpanded = true;
                Functions.Refresh();
                // AddItem's result becomes the selection, which makes the detail editor show the
                // new function.
                Functions.SelectedItem = Functions.NodeTree.AddItem(SelectedItem);
                // Setting false before true makes the property go through a change even if it
                // already held true, so focus is requested each time.
                FunctionDetail.SetFocus = false;
                FunctionDetail.SetFocus = true;
            }
        }

        public bool CanDelete
        {
             get
            {
                // Deleting also needs a selection; Functions_PropertyChanged re-evaluates this
                // after each selection change.
                return functions_manage && SelectedItem != null;
            }
        }

        /// <summary>
        /// sender is ignored; the selected node is only marked for removal in the tree.
        /// </summary>
        public void Delete(object sender)
        {
            if (SelectedItem == null) return;

            Functions.NodeTree.MarkedItemToRemove(SelectedItem);
        }

        /// <summary>
        /// Method for checking if can delete the selected function: Returns false if any of its childrens are Functions stored at the Functions services.
        /// The only way to be able to remove Functions with children is if they are all created and not yet stored at the DB.
        /// In that way the Function tree will not recive any orphaned childrens when constructing it, and will only remove the Functions marked for deletion.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns>If false, can not delete item. </returns>
        private bool SelectedItemHasNoChildrensCreatedBefore(FunctionModel selectedItem)
        {
            // Goes through the children in order and returns false at the first one whose State is
            // not Create; with no children it returns true.
            foreach (FunctionModel child in selectedItem.Children)
            {
                if (child.State != ModifyState.Create) return false;
                if (child.Children.Any())
                {
                    SelectedItemHasNoChildrensCreatedBefore(child);
                }
            }
            return true;
        }

        # endregion

        /// <summary>
        /// Gets the functions
        /// </summary>
        public FunctionTreeViewModel Functions { get; private set; }

        /// <summary>
        /// Gets the FunctionDetails
        /// </summary>
        public FunctionDetailViewModel FunctionDetail { get; private set; }

        public InfoControlViewModel InfoControl { get; }

        /// <summary>
        /// Gets the currently selected item
        /// </summary>
        public FunctionModel SelectedItem => Functions.SelectedItem;

        /// <summary>
        /// Flag to detect uncommitted changes
        /// </summary>
        public bool HasUncommittedChanges { get; set; }

        public void Handle(SaveEvent message)
        {
            // Ctrl+S and the save button have no effect without edit rights.
            if(functions_manage) SaveData();
        }
        public void Handle(CompanyChangedEvent message)
        {
            // Forwards to CompanyChanged, which does nothing.
            CompanyChanged(message.CompanyId);
        }

        public void Handle(RefreshEvent message)
        {
            // The flag from the event is passed on, and the save-or-reload prompt still appears
            // when edits are pending.
            Refresh(message.Force);
        }

        public override void TryClose(bool? dialogResult = null)
        {
            // Unsubscribes before closing so a closed screen no longer receives save, refresh or
            // search events.
            eventHandler.Unsubscribe(this);
            base.TryClose(dialogResult);
        }
        public void Handle(TableSearchEvent message)
        {
            FilterBySearchMessage(message.SearchText);
        }

        public void Handle(NewEvent message)
        {
            // New-item requests are ignored without edit rights, matching CanAdd.
            if(functions_manage)Add();
        }

        public void Handle(ThemeChangedEvent e)
        {
            // Blank theme names are ignored; an unknown name gives null from FromName and leaves
            // the theme unchanged.
            if (!string.IsNullOrWhiteSpace(e.TelerikThemeName))
            {
                Theme t = ThemeManager.FromName(e.TelerikThemeName);

                if (t != null && t != TelerikTheme)
                {
                    TelerikTheme = t;
                }
            }
        }
    }
}
