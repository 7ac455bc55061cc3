/*
 * Protobuf contract that names the start and end date columns for a jalvoTraID, and whether to
 * check for overlapping periods.
 */
using System;
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraDatePeriods
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int jalvoTraID { get; set; }
        [ProtoMember(3)]
        public String StartDateColumn { get; set; }
        [ProtoMember(4)]
        public String EndDateColumn { get; set; }
        [ProtoMember(5)]
        public bool? CheckForOverlapping { get; set; }
    }
}
