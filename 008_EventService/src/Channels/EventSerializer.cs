/*
 * XML serializer for events that converts between an object and its bytes, using one XmlSerializer
 * for type T built per instance.
 */
using System.IO;
using System.Xml.Serialization;

namespace EventService.Channels
{
    public class EventSerializer<T> : IEventSerializer<T> where T : class
    {
        private XmlSerializer serializer;

        public EventSerializer()
        {
            serializer = new XmlSerializer(typeof(T));
        }

        public T Deserialize(byte[] bytes)
        {
            using(var ms = new MemoryStream(bytes))
            {
                // Malformed XML, or XML for another type, makes XmlSerializer throw an
                // InvalidOperationException.
                return (T)serializer.Deserialize(ms);
            }
        }

        public byte[] Serialize(T ev)
        {
            using(var ms = new MemoryStream())
            {
                serializer.Serialize(ms, ev);
                return ms.ToArray();
            }
        }
    }
}
