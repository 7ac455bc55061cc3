using System.Collections.Generic;

namespace jalvoTra
{
    /// <summary>
    /// A program's saved filter: the ribbon filter button or the tool-window filter it belongs
    /// to (Identity) and, for a tool-window filter, the raw values that were checked (none when
    /// only its default is to be restored).
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class IpOfficeFilterLayout
    {
        [ProtoBuf.ProtoMember(1)]
        public string Identity { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public List<string> StringValues { get; set; }
    }
}
