/*
 * Holds one translated keyword for a language and website. It also converts whole arrays of these
 * records to compressed bytes and back: protobuf serialization followed by HelperWeb.Compress,
 * reversed in Decompress.
 */
using ProtoBuf;
using System.IO;
using System.Linq;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyTranslations
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public string Language { get; set; }
        [ProtoMember(3)]
        public string WebSite { get; set; }
        [ProtoMember(4)]
        public string Keyword { get; set; }
        [ProtoMember(5)]
        public string Translation1 { get; set; }

        /// <summary>
        /// Serializes the whole array as one protobuf message before compressing it.
        /// </summary>
        public static byte[] Compress(MyTranslations[] list)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize<MyTranslations[]>(stream, list);
                return HelperWeb.Compress(stream.ToArray());
            }
        }

        /// <summary>
        /// Expects bytes produced by Compress; the data is decompressed first, then deserialized.
        /// </summary>
        public static MyTranslations[] Decompress(byte[] mydata)
        {
            mydata = HelperWeb.Decompress(mydata);

            using (var stream = new MemoryStream(mydata))
            {
                MyTranslations[] result = Serializer.Deserialize<MyTranslations[]>(stream);
                return result;
            }
        }
    }
}
