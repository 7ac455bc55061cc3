/*
 * Protobuf contract for one setup record: an Id, an optional Company, several optional file IDs
 * named after reports and documents, an optional command group ID and an optional decimal
 * Leasing36. Every field except Id is nullable, so a value absent from the data stays null instead
 * of becoming 0.
 */
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraSetup
    {
        [ProtoMember(1)]
        public int Id { get; set; }
        [ProtoMember(2)]
        public int? Company { get; set; }
        [ProtoMember(3)]
        public int? OfferReportERPAttachedFileID { get; set; }
        [ProtoMember(4)]
        public int? OrderReportERPAttachedFileID { get; set; }
        [ProtoMember(5)]
        public int? TaskReportERPAttachedFileID { get; set; }
        [ProtoMember(6)]
        public int? PortingDocumentReportERPAttachedFileID { get; set; }
        [ProtoMember(7)]
        public int? PortingFastnetERPAttachedFileID { get; set; }
        [ProtoMember(8)]
        public int? DeliveryNoteERPAttachedFileID { get; set; }
        [ProtoMember(9)]
        public int? OrderConfirmedCommandGroupID { get; set; }
        [ProtoMember(10)]
        public decimal? Leasing36 { get; set; }
    }
}
