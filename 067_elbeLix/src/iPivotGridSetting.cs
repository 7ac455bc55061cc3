/*
 * Protobuf contract holding pivot settings: formatting items, two layout flags and a raw layout
 * blob. Serialize and Deserialize convert to and from byte arrays, and Save and Load do the same
 * with a file. Load has a fallback for files that do not parse as this contract. It takes the
 * whole file as PivotLayout of the current instance, rewrites the file in the contract format and
 * reads it again.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Drawing.Design;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using WebOrderModel;
using Telerik.WinControls.Enumerations;
using ProtoBuf;

namespace elbeLix
{
    [ProtoBuf.ProtoContract]
    public class iPivotGridSetting
    {
        public iPivotGridSetting()
        {
            // Keeps the list non-null for instances created in code.
            FormattingItems = new List<iPivotFormattingItem>();
        }

        /// <summary>
        /// The member numbers are the wire tags; changing them stops previously saved data from
        /// reading back into the same properties.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public System.Collections.Generic.List<iPivotFormattingItem> FormattingItems { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public bool PivotTabularCompact { get; set; }

        [ProtoBuf.ProtoMember(3)]
        public bool PivotTotalRowPositionFirstLast { get; set; }

        [ProtoBuf.ProtoMember(4)]
        public byte[] PivotLayout { get; set; }
        
        public static byte[] Serialize(iPivotGridSetting list)
        {
            using (var stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize<iPivotGridSetting>(stream, list);
                return stream.ToArray();
            }
        }

        public static iPivotGridSetting Deserialize(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return ProtoBuf.Serializer.Deserialize<iPivotGridSetting>(stream);
            }
        }

        public void Save(string filename)
        {
            using (var file = File.Create(filename))
            {
                ProtoBuf.Serializer.Serialize(file, this);
            }
        }

        /// <summary>
        /// On success it returns a new instance and leaves this one unchanged; only the fallback
        /// path writes into this instance.
        /// </summary>
        public iPivotGridSetting Load(string filename)
        {
            try
            {
                using (var file = File.OpenRead(filename))
                {
                    return ProtoBuf.Serializer.Deserialize<iPivotGridSetting>(file);
                }
            }
            catch
            {
                //try to read legacy format
                try
                { 
                    // The rewritten file also carries this instance's current formatting items and
                    // flags alongside the old bytes.
                    this.PivotLayout = File.ReadAllBytes(filename);
                    Save(filename); //save  new file and read in new format
                }
                catch
                {
                    // Read or write errors during the fallback reach the caller.
                    throw;
                }
                // Reads back the file just rewritten in the contract format.
                return Load(filename);
            }
        }
    }
}
