/*
 * Lets Json.NET read a value declared as AsteriskEvent as one of a fixed list of event classes.
 * The class is chosen by the Type property of the JSON object. The converter only reads, and
 * ConverterHelper.GetResponse registers it for every REST reply.
 */
using AsteriskService.Services.DTO.Events;
using AsteriskService.Services.DTO.Events.Conference;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communicator.Light.Client.Converters
{
    public class AsteriskEventConverter : JsonConverter
    {
        /// <summary>
        /// Only the exact base type matches, so obj.ToObject on a concrete subclass does not
        /// re-enter this converter.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(AsteriskEvent);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            var eventType = obj["Type"].Value<string>();
            // The match is a case-sensitive comparison with the class's short Name; for example,
            // "DNDOnEvent" selects DNDOnEvent.
            var type = eventTypes.Where(x => x.Name == eventType).FirstOrDefault();

            if (type == null)
            {
                // An unknown Type yields null instead of an error, so callers have to expect null
                // events.
                return null;
            }

            return obj.ToObject(type, serializer);
        }

        /// <summary>
        /// Writing uses Json.NET's default serialization, so WriteJson is never called.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {

        }

        /// <summary>
        /// Lookup is by class name only, so any event class that must be readable has to be listed
        /// here, and its name must differ from the others because the first match wins.
        /// </summary>
        private List<Type> eventTypes = new List<Type>
        {
            typeof(AsteriskChannelEvent),
            typeof(AsteriskConnectionEvent),
            typeof(EndEvent),
            typeof(HoldOnEvent),
            typeof(HoldOffEvent),
            typeof(MusicOnHoldOnEvent),
            typeof(MusicOnHoldOffEvent),
            typeof(QueueStatusEvent),
            typeof(QueueJoinEvent),
            typeof(QueueLeaveEvent),
            typeof(QueueMemberAddedEvent),
            typeof(QueueMemberUpdatedEvent),
            typeof(QueueMemberRemovedEvent),
            typeof(ClearStateEvent),
            typeof(CallEvent),
            typeof(CfwdOffEvent),
            typeof(CfwdOnEvent),
            typeof(DNDOffEvent),
            typeof(DNDOnEvent),
            typeof(DualOffEvent),
            typeof(DualOnEvent),
            typeof(NOCOffEvent),
            typeof(NOCOnEvent),
            typeof(PauseOffEvent),
            typeof(PauseOnEvent),
            typeof(PeerStateEvent),
            typeof(ConferenceStartEvent),
            typeof(ConferenceEndEvent),
            typeof(ConferenceJoinEvent),
            typeof(ConferenceLeaveEvent),
            typeof(CompleteStateEndEvent),
            typeof(SwitchEvent),
            typeof(SwitchBoxEvent)
        };
    }
}
