/*
 * Keeps a flat, observable list of function items that also form a tree through each item's
 * ParentID and Children, and supplies the add and remove commands bound to those items. Every item
 * inserted or replaced gets this collection as its owner. Items added while an associated item is
 * set are reparented to it, and clearing detaches owners and children first. New children get
 * negative temporary IDs and the Create state. Removing one whose descendants are all still in
 * that state deletes the whole subtree at once. Other items are only marked Delete after a
 * confirmation, and only when they have no undeleted children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using RoleSystem.Models;
using System.Collections.Specialized;

namespace RoleSystem.ViewModels
{
    public class FunctionsCollection : ObservableCollection<FunctionModel>
    {
        /// <summary>
        /// Counter for temporary IDs; it is pre-decremented on use, so the first child created gets
        /// -2, the next -3, and so on.
        /// </summary>
        private int ids = -1;

        public FunctionsCollection() { }
        public FunctionsCollection(IEnumerable<FunctionModel> collection) : base(collection)
        {
        }
        /// <summary>
        /// When set, every item arriving through an Add notification has its ParentID replaced with
        /// this item's ID.
        /// </summary>
        public FunctionModel AssociatedItem { get; protected set; }

        public void SetAssociatedItem(FunctionModel item)
        {
            this.AssociatedItem = item;
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Subscribers are notified before the reparenting below, so they see the ParentID each
            // item had when it was added.
            base.OnCollectionChanged(e);
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (FunctionModel fun in e.NewItems)
                {
                    if (this.AssociatedItem != null && fun.ParentID != this.AssociatedItem.ID)
                    {
                        fun.ParentID = this.AssociatedItem.ID;
                    }
                }
            }
        }
        /// <summary>
        /// Binds each item's remove and add commands to this instance's MarkedItemToRemove and
        /// AddItem, so commands on items of the passed collection act on this collection; the same
        /// collection is returned for chaining.
        /// </summary>
        public FunctionsCollection AssignOptionsForFunctions(FunctionsCollection collection)
        {
            foreach (var item in collection)
            {
                item.RemoveCommand = new DelegateCommand((p) => this.MarkedItemToRemove(p));
                item.AddCommand = new DelegateCommand((p) => this.AddItem(p));
            }
            return collection;
        }
        // Add a new child function to this collection.
        public FunctionModel AddItem(object param)
        {
            FunctionModel childFunction;

            // param must be a FunctionModel; a parent already marked Delete gets a warning and no
            // child, and the caller receives null.
            if ((param as FunctionModel).State == ModifyState.Delete)
            {
                var messageBoxText = "This function is marked as deleted, you can't add a new subfunction here!";
                var button = MessageBoxButton.OK;
                var icon = MessageBoxImage.Exclamation;
                System.Windows.MessageBox.Show(messageBoxText, null, button, icon);
                return null;
            }
            else
            {
                // The child starts in the Create state with the next temporary ID and commands
                // bound back to this collection.
                childFunction = new FunctionModel { ID = --ids, State = ModifyState.Create, RemoveCommand = new DelegateCommand((p) => this.MarkedItemToRemove(p)), AddCommand = new DelegateCommand((p) => this.AddItem(p)) };
                childFunction.ParentID = (param as FunctionModel).ID; //set new item ParentID as selected item ID
                // base.Add goes through the overridden InsertItem, which sets the owner, and then
                // raises the Add notification; if AssociatedItem is set, that handler replaces the
                // ParentID assigned above with AssociatedItem.ID.
                base.Add(childFunction);
                this.AdoptItem(childFunction);
                // After the change flag is raised, the child is also put into the parent's
                // Children, so it is reachable both from this flat list and from its parent, which
                // RemoveItem and the delete checks rely on.
                childFunction.RaiseChangeEvent = true;
                (param as FunctionModel).Children.Add(childFunction);
                return childFunction;

            }
        }
        protected override void InsertItem(int index, FunctionModel item)
        {
            // The owner is set before base.InsertItem raises the Add notification, so handlers
            // already see the item attached.
            this.AdoptItem(item);
            base.InsertItem(index, item);
        }
        public void RemoveItem(object param)
        {
            var item = param as FunctionModel;
            // A ParentID of 0 marks a root, which is only removed from this list; otherwise the
            // parent must be in this collection, since First throws when no item has that ID, and
            // the item leaves the parent's Children before this list.
            if (item.ParentID == 0)
            {
                base.Remove(item);
            }
            else
            {
                this.Where(i => i.ID == item.ParentID).First().Children.Remove(item);
                base.Remove(item);
            }
        }
        // Remove an item from this collection.
        public void MarkedItemToRemove(object param)
        {
            // An item still in Create whose descendants are all in Create too is dropped with its
            // whole subtree; for example a new child holding a new grandchild goes at once, but if
            // the grandchild has any other state the confirmation path below applies.
            if ((param as FunctionModel).State == ModifyState.Create && this.SelectedItemHasNoChildrensCreatedBefore(param as FunctionModel))
            {
                this.RemoveDescendants(param as FunctionModel);
                this.RemoveItem(param as FunctionModel);
            }
            else
            {
                var childEmpty = !(param as FunctionModel).Children.Where(x => x.State != ModifyState.Delete).Any(); //true if item has no undeleted children, false otherwise;
                // Deleting is refused while any child is not yet marked Delete; an item without
                // children passes this check.
                if (!childEmpty)
                {
                    var messageBoxText = "You can't delete this function '" + (param as FunctionModel).Name + "' because it has children!";
                    var button = MessageBoxButton.OK;
                    var icon = MessageBoxImage.Exclamation;
                    System.Windows.MessageBox.Show(messageBoxText, null, button, icon);
                }
                else
                {
                    var messageBoxText = "Do you want to delete this function? \n'" + (param as FunctionModel).Name + "'";
                    string caption = "Delete Function";
                    var button = MessageBoxButton.YesNo;
                    var icon = MessageBoxImage.Exclamation;
                    MessageBoxResult result = System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
                    if (result == MessageBoxResult.Yes)
                    {
                        // Root items (ParentID 0) stay unmarked even after the user confirms;
                        // others become Delete and raise their change event.
                        if ((param as FunctionModel).ParentID == 0) return;
                        (param as FunctionModel).State = ModifyState.Delete;
                        (param as FunctionModel).RaiseChangeEvent = true;
                    }
                }
            }
        }
        //Cascade Create
        private bool SelectedItemHasNoChildrensCreatedBefore(FunctionModel selectedItem)
        {
            // The first child not in Create ends the walk with false; an item with no children at
            // all yields true.
            foreach (FunctionModel item in selectedItem.Children)
            {
                if (item.State != ModifyState.Create)
                {
                    return false;
                }

                // Descendants at every depth decide the outcome.
                if (item.Children.Any() && !this.SelectedItemHasNoChildrensCreatedBefore(item))
                {
                    return false;
                }
            }
            return true;
        }
        private void RemoveDescendants(FunctionModel item)
        {
            // Depth-first, each child's subtree leaves the flat list before the child itself;
            // Children is copied with ToList so the loop is not disturbed if that list changes
            // meanwhile, and the Children lists themselves are not edited here.
            foreach (FunctionModel child in item.Children.ToList())
            {
                this.RemoveDescendants(child);
                base.Remove(child);
            }
        }
        protected override void SetItem(int index, FunctionModel item)
        {
            // The replacement item is adopted before it is stored.
            this.AdoptItem(item);
            base.SetItem(index, item);
        }
       
        protected override void ClearItems()
        {
            // Every item loses its owner and children before the list is emptied, so removed items
            // keep no link back to this collection.
            foreach (FunctionModel item in this)
            {
                this.DiscardItem(item);
            }
            base.ClearItems();
        }

        private void AdoptItem(FunctionModel item)
        {
            item.SetOwner(this);
        }

        private void DiscardItem(FunctionModel item)
        {
            item.SetOwner(null);
            item.SetChildren(null);
        }

        public void ExpandAll(bool toAdopt)
        {
            foreach (FunctionModel model in this)
            {
                // With toAdopt true each item's expansion is toggled; with false every item is
                // expanded.
                model.IsExpanded = toAdopt ? !model.IsExpanded : true;
            }
        }
        public void CollapseAll(bool toAdopt)
        {
            foreach (FunctionModel model in this)
            {
                // With toAdopt true nothing changes; with false every item is collapsed.
                model.IsExpanded = toAdopt ? model.IsExpanded : false;
            }
        }
    }
}
