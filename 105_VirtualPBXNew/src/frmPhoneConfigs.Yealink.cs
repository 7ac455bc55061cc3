/*
 * Plain data holders for grouped list entries and inbound links. A Group carries a type string and
 * a list of GroupItems; each GroupItem carries a display kind, a dictionary of filter values and
 * the DataRows that belong to it. No logic runs beyond construction, where both collections start
 * empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VirtualPBXNew
{
    /// <summary>
    /// group items in list
    /// </summary>
    public class Group
    {
        private string _Type;

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// Created empty by the constructor, but as a public field a caller can still replace it
        /// with null.
        /// </summary>
        public List<GroupItem> Items = null;

        public Group()
        {
            Items = new List<GroupItem>();
        }
    }

    public  class GroupItem
    {
        private GroupType _Type;
        private Dictionary<string, object> _FilterItems; // like 'ItemGroup','ItemGroup'  etc
        public GroupType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        public Dictionary<string, object> FilterItems
        {
            get
            {
                return _FilterItems;
            }
            set
            {
                _FilterItems = value;
            }
        }
        /// <summary>
        /// Starts empty like FilterItems, so callers can add rows without a null check unless they
        /// assign null themselves.
        /// </summary>
        public List<DataRow> Rows = null;

        public GroupItem()
        {
            FilterItems = new Dictionary<string, object>();
            Rows = new List<DataRow>();
        }

        public enum GroupType
        {
            Combo,
            Button,
            String
        }
    }

    public class InboundLink
    {
        private string _Type;
        private string _Extension;

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }
    }
}
