/*
 * Protobuf contract for one menu entry: a name, an optional ParentID and SortOrder, and icon
 * bytes.
 */
using System;
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraMenus
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public String Name { get; set; }
        [ProtoMember(3)]
        public int? ParentID { get; set; }
        [ProtoMember(4)]
        public int? SortOrder { get; set; }
        [ProtoMember(5)]
        public byte[] Icon { get; set; }
    }
}
