/*
 * Holds one DataRow and links to another MultiDecisionComponent through NextComponent, so nodes
 * can be chained; isChild is a plain public flag that starts false.
 */
using System;
using System.Data;

namespace VirtualPBXNew
{
    public class MultiDecisionComponent
    {
        public DataRow Row;
        private MultiDecisionComponent _NextComponent;
        public bool isChild = false;

        public MultiDecisionComponent(DataRow r)
        {
            Row = r;
        }

        public int Extension
        {
            get
            {
                // Reads the row on every call; DBNull in this column makes Convert.ToInt32 throw.
                return Convert.ToInt32(Row["Extension"]);
            }
            set
            {
            }
        }

        public MultiDecisionComponent NextComponent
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
