/*
 * Backs a Caliburn.Micro screen that shows a tree of function models, tracks the selected node and
 * moves nodes between parents on drag-drop. Assigning the tree through SetFunctions or NodeTree
 * hands each top-level function its owning collection. The drop command marks the dragged node as
 * changed, relocates it with MoveNodeToNewParent, which also selects the moved node, and then
 * raises a change notice. Renaming through UpdateSelectedItem needs a selected node, and a Delete
 * key press is passed on as a property-change notice for ActionDelete.
 */
using Caliburn.Micro;
using RoleSystem.Models;
using System;
using System.Linq;

namespace RoleSystem.ViewModels
{
    public class FunctionTreeViewModel : Screen
    {
        FunctionsCollection nodeTree;
        string title;
        FunctionModel selectedItem;

        public DelegateCommand<DragDropParameter> DropCommand { get; private set; }

        public FunctionTreeViewModel()
        {
            DropCommand = new DelegateCommand<DragDropParameter>(c =>
            {
                if (c.DraggedItem is FunctionModel)
                {
                    FunctionModel functionModel = c.DraggedItem as FunctionModel;
                    functionModel.RaiseChangeEvent = true;
                    // Only an unmodified node is flagged as changed; a node in any other state
                    // keeps that state.
                    if (functionModel.State == ModifyState.UnModified)
                        functionModel.State = ModifyState.Changed;
                    MoveNodeToNewParent(functionModel, (FunctionModel)c.DraggedItemParent, c.DropIndex);
                    // The notice carries a name that is no property of this class, so listeners
                    // must match on the string itself.
                    NotifyOfPropertyChange("PublishDetailContentChanged");
                }
            }, c =>
            {
                // A drop before or after a top-level function has no parent to move the node
                // under, so it is not carried out.
                return c.DraggedItemParent != null;
            });
        }



        internal void SetFunctions(FunctionsCollection nodeList)
        {
            // The tree is assigned first so every top-level function has its owner before
            // AssignOptionsForFunctions runs; a null list skips that call.
            this.NodeTree = nodeList;
            NodeTree?.AssignOptionsForFunctions(nodeList);
        }

        public FunctionsCollection NodeTree
        {
            get { return this.nodeTree; }
            set
            {
                nodeTree = value;
                // Only top-level functions get the owner here, and a null value clears the tree
                // without a loop.
                if (nodeTree != null)
                {
                    foreach (var fun in nodeTree)
                    {
                        fun.SetOwner(nodeTree);
                    }
                }
                NotifyOfPropertyChange(() => NodeTree);
            }
        }

        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        public System.Windows.Visibility ViewTitle
        {
            get
            {
                // Collapsed when Title is null or empty, e.g. "" gives Collapsed.
                return string.IsNullOrEmpty(this.Title) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            NotifyOfPropertyChange(() => NodeTree);
        }

        public FunctionModel SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                this.selectedItem = value;
                NotifyOfPropertyChange(() => SelectedItem);
            }
        }


        /// <summary>
        /// Move a node from its current parent to a target parent via drag-drop
        /// </summary>
        /// <param name="nodeToMove">The node/child/leaf to move</param>
        /// <param name="targetParentNode">The Destination/new Parent for the moved node"</param>
        /// <param name="index">Place among the target's children, counted with the node where it is now; by default the end</param>
        public void MoveNodeToNewParent(FunctionModel nodeToMove, FunctionModel targetParentNode, int index = int.MaxValue)
        {
            // Taking the node out first shifts a later place under the same parent down by one.
            int currentIndex = targetParentNode.Children.IndexOf(nodeToMove);
            // Example: children [A,B,C], moving A to index 3 gives currentIndex 0 < 3, so index
            // becomes 2; after A is removed, [B,C] takes it at 2, giving [B,C,A].
            if (currentIndex >= 0 && currentIndex < index) index--;
            // The old parent is searched among the top-level functions only.
            FunctionModel functionModel = NodeTree.Where(x => x.ID == nodeToMove.ParentID).FirstOrDefault();
            if (functionModel == null)
            {
                functionModel = NodeTree.Where(x => x.ID == nodeToMove.ID).FirstOrDefault();
                // A node that is neither top-level nor under a top-level parent is left where it
                // is and not selected.
                if (functionModel == null) return;
                NodeTree.RemoveItem(nodeToMove);
                // Math.Min clamps the default int.MaxValue and any other index past the end to an
                // append.
                targetParentNode.Children.Insert(Math.Min(index, targetParentNode.Children.Count), nodeToMove);

                nodeToMove.ParentID = targetParentNode.ID;
                SelectedItem = nodeToMove;
            }
            else
            {

                functionModel.Children.Remove(nodeToMove);
                targetParentNode.Children.Insert(Math.Min(index, targetParentNode.Children.Count), nodeToMove);

                nodeToMove.ParentID = targetParentNode.ID;
                SelectedItem = nodeToMove;
            }
        }

        internal void UpdateSelectedItem(string name)
        {
            // Needs a selected node; like a drop, only an unmodified node is flagged as changed.
            if (selectedItem.State == ModifyState.UnModified)
                selectedItem.State = ModifyState.Changed;
            selectedItem.Name = name;
        }
        public object ActionDelete { get; private set; }
        #region Key Bind
        public void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is System.Windows.Input.KeyEventArgs)
            {
                var kea = aec.EventArgs as System.Windows.Input.KeyEventArgs;
                if (kea.Key == System.Windows.Input.Key.Delete)
                {
                    // Raising the notice is the whole response to Delete; the key event is not
                    // marked handled.
                    NotifyOfPropertyChange<object>(()=>ActionDelete);
                }
            }
        }
        #endregion

        bool canDragDrop;
        public bool CanDragDrop
        {
            get { return this.canDragDrop; }
            set
            {
                // Setting the same value again raises no notice.
                if (canDragDrop == value) return;
                this.canDragDrop = value;
                NotifyOfPropertyChange(() => CanDragDrop);
            }
        }
    }
}
