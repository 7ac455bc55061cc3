/*
 * Provides an observable node list that can be tied to an owning node. Once tied, every node added
 * gets its ParentID rewritten to the owner's ID. It also offers bulk expand and collapse over its
 * direct items and a cloning helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RoleSystem.Models;

namespace RoleSystem.ViewModels
{
    public class NodesCollection : ObservableCollection<NodeModel>
    {
        public NodesCollection() { }
        public NodesCollection(IEnumerable<NodeModel> collection) : base(collection) { }

        /// <summary>
        /// Null means the collection has no owner, so added nodes keep their ParentID.
        /// </summary>
        public NodeModel AssociatedItem { get; protected set; }

        public void SetAssociatedItem(NodeModel item)
        {
            AssociatedItem = item;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Handlers of CollectionChanged run before the ParentID rewrite below, so they see the
            // old value.
            base.OnCollectionChanged(e);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (NodeModel n in e.NewItems)  // When a new node is added, the ParentID is set to the node making the collection
                    {
                        if (AssociatedItem != null && n.ParentID != AssociatedItem.ID)
                        {
                            // Only the parent link is set; the owner's children are not rebuilt
                            // from it.
                            n.ParentID = AssociatedItem.ID;
                        }
                    }
                    break;
            }
        }

        public void ExpandAll(bool toAdopt)
        {
            // With true each node's IsExpanded is flipped, with false every node is expanded; only
            // direct items are touched.
            foreach (NodeModel node in this) { node.IsExpanded = toAdopt ? !node.IsExpanded : true; }
        }

        public void CollapseAll(bool toAdopt)
        {
            // With true nothing changes; with false every direct item is collapsed.
            foreach (NodeModel node in this) { node.IsExpanded = toAdopt ? node.IsExpanded : false; }
        }

        /// <summary>
        /// Cloned a nodecollection to a new one
        /// </summary>
        /// <returns>A new NodesCollection containing cloned nodes </returns>
        internal NodesCollection Clone()
        {
            // Each node is copied with Clone(false), and the new collection has no AssociatedItem.
            NodesCollection collection = new NodesCollection(this.Items.Select(x => x.Clone(false)));
            return collection;
        }
    }
}
