using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalvoTra;

namespace IpOffice.zalmeNixColumnLayout
{
    /// <summary>
    /// The setup file (*.ipo): the open main programs, the dock layout they sit in, the current
    /// program and the grid options, written with protobuf.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class IpOfficeLayout
    {
        /// <summary>
        /// The fixed tool windows of the main window; a restored dock window with any other name
        /// that holds no program is closed.
        /// </summary>
        private static readonly string[] ToolWindowNames = { "toolWindow1", "toolWindow2", "twCompanyDetail", "toolAttachmentWindow" };

        [ProtoBuf.ProtoMember(1)]
        public List<Rad3Program> Programlar { get; set; } = new List<Rad3Program>();

        [ProtoBuf.ProtoMember(2)]
        public byte[] RadDockLayout { get; set; }

        [ProtoBuf.ProtoMember(3)]
        public int Currentprogram { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public bool RowCount { get; set; }

        [ProtoBuf.ProtoMember(5)]
        public bool GroupBox { get; set; }

        [ProtoBuf.ProtoMember(6)]
        public bool FilterRow { get; set; }

        public static IpOfficeLayout Load(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return ProtoBuf.Serializer.Deserialize<IpOfficeLayout>(stream);
            }
        }

        public void Save(string file)
        {
            using (FileStream stream = File.Create(file))
            {
                ProtoBuf.Serializer.Serialize(stream, this);
            }
        }

        public bool IsDocumentWindow(string name)
        {
            return Programlar != null && Programlar.Any(p => p.Identity == name);
        }

        public static bool IsToolWindow(string name)
        {
            return ToolWindowNames.Contains(name);
        }
    }
}
