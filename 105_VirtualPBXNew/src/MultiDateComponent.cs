/*
 * Wraps one DataRow as a node in a singly linked chain: Extension reads the row's "Extension"
 * column as an int, and NextComponent points to the following node.
 */
using System;
using System.Data;

namespace VirtualPBXNew
{
    public class MultiDateComponent
    {
        public DataRow Row;
        private MultiDateComponent _NextComponent;
        public bool isChild = false;

        public MultiDateComponent(DataRow r)
        {
            Row = r;
        }

        public int Extension
        {
            get
            {
                // Convert.ToInt32 throws if the column holds DBNull.
                return Convert.ToInt32(Row["Extension"]);
            }
            set
            {
            }
        }

        public MultiDateComponent NextComponent
        {
            get
            {
                return _NextComponent;
            }
            set
            {
                _NextComponent = value;
            }
        }
    }
}
