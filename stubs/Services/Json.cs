// Stand-in for the company's REST services: helpers that read the stored JSON items by name, whatever the casing.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Services
{
    internal static class Json
    {
        /// <summary>The property's real name in the item, matched without regard to case; null when absent.</summary>
        public static string Name(JsonObject item, string name)
            => item.Select(p => p.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));

        public static JsonNode Get(JsonObject item, string name)
        {
            string real = Name(item, name);
            return real == null ? null : item[real];
        }

        /// <summary>A scalar as text ("5", "true", "abc"); null for null, objects and arrays.</summary>
        public static string Text(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return null;
            }
            if (value.TryGetValue(out string text))
            {
                return text;
            }
            if (value.TryGetValue(out JsonElement element))
            {
                return element.ValueKind switch
                {
                    JsonValueKind.String => element.GetString(),
                    JsonValueKind.True => "true",
                    JsonValueKind.False => "false",
                    JsonValueKind.Null => null,
                    _ => element.GetRawText(),
                };
            }
            return value.ToJsonString().Trim('"');
        }

        public static string Text(JsonObject item, string name) => Text(Get(item, name));

        public static bool Same(string a, string b) => a != null && b != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        public static JsonNode Parse(string body) => string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body);
    }
}
