// Stand-in for the company's REST services: keeps what the clients create, update and delete, per route family, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Services
{
    /// <summary>
    /// A request path split into its family (the text segments, lower case) and its key segments
    /// (numbers and GUIDs): "/Teams/v1/Employees/7" is family "/teams/v1/employees" with keys [7].
    /// </summary>
    internal sealed class RoutePath
    {
        public string Family { get; }
        public string[] Keys { get; }

        public RoutePath(string path)
        {
            var words = new List<string>();
            var keys = new List<string>();
            foreach (string raw in (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string segment = Uri.UnescapeDataString(raw);
                if (long.TryParse(segment, out _) || Guid.TryParse(segment, out _))
                {
                    keys.Add(segment);
                }
                else
                {
                    words.Add(segment.ToLowerInvariant());
                }
            }
            Family = "/" + string.Join("/", words);
            Keys = keys.ToArray();
        }
    }

    /// <summary>What the store answers: an HTTP status and the data, or an error message.</summary>
    internal sealed class StoreReply
    {
        public int Status { get; set; } = 200;
        public JsonNode Data { get; set; }
        public string Error { get; set; }
        public bool IsList { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// The in-memory store. An item remembers the key segments of the path it was written to; reads
    /// match those positionally, and key segments beyond them against the item's "…Id" properties, so
    /// an item posted to "/SetVariable" with CompanyId 3 is listed by "/SetVariable/3" and read by
    /// "/SetVariable/3/{id}".
    /// </summary>
    internal sealed class RestStore
    {
        private sealed class Entry
        {
            public JsonObject Item;
            public string[] Keys;
        }

        private static readonly string[] PagingNames = { "pageNumber", "pageSize" };

        private readonly Dictionary<string, List<Entry>> families = new Dictionary<string, List<Entry>>(StringComparer.OrdinalIgnoreCase);
        private readonly object gate = new object();

        public StoreReply Handle(string method, RoutePath path, IDictionary<string, string> query, JsonNode body)
        {
            lock (gate)
            {
                List<Entry> entries = Family(path.Family);
                switch (method.ToUpperInvariant())
                {
                    case "GET": return Get(path, entries, query);
                    case "POST": return Post(path, entries, body);
                    case "PUT": return Put(path, entries, body);
                    case "PATCH": return Patch(path, entries, query, body);
                    case "DELETE": return Delete(path, entries, query);
                    default: return new StoreReply { Status = 405, Error = $"{method} is not answered" };
                }
            }
        }

        /// <summary>Stores one item as a POST to the path would (used for seed data and by the identity).</summary>
        public JsonObject Add(string path, JsonObject item)
        {
            var route = new RoutePath(path);
            lock (gate)
            {
                return Insert(Family(route.Family), route.Keys, item);
            }
        }

        /// <summary>The items of a family that satisfy a test; copies, so callers can't change the store.</summary>
        public List<JsonObject> Where(string path, Func<JsonObject, bool> test)
        {
            lock (gate)
            {
                return Family(new RoutePath(path).Family).Where(e => test(e.Item)).Select(e => (JsonObject)e.Item.DeepClone()).ToList();
            }
        }

        private List<Entry> Family(string family)
        {
            if (!families.TryGetValue(family, out List<Entry> entries))
            {
                entries = new List<Entry>();
                families[family] = entries;
            }
            return entries;
        }

        // ---- reads ------------------------------------------------------------------------------

        private StoreReply Get(RoutePath path, List<Entry> entries, IDictionary<string, string> query)
        {
            string[] k = path.Keys;
            int n = k.Length;
            if (n > 0)
            {
                // An item addressed right below the path it was posted to: "/Mobiles/1/2" + "/5".
                Entry item = entries.FirstOrDefault(e => e.Keys.Length >= 1 && e.Keys.Length == n - 1 && HasId(e, k[n - 1]) && InScope(e, k, n - 1, out _));
                if (item != null)
                {
                    return One(item);
                }
            }

            var listed = new List<Entry>();
            bool allByNaturalKey = n > 0;
            foreach (Entry e in entries)
            {
                if (InScope(e, k, n, out bool lastByProperty))
                {
                    listed.Add(e);
                    allByNaturalKey &= lastByProperty && IdName(e.Item) == null;
                }
            }
            if (listed.Count > 0)
            {
                // Items without an id are addressed by their own key ("/WhitelabelQuotas/{wlOperatorId}").
                return allByNaturalKey ? One(listed[0]) : List(listed.Where(e => Matches(e.Item, query)), query);
            }

            if (n > 0)
            {
                // An item whose scope is in its body: "/SetVariable/{companyId}/{id}".
                Entry item = entries.FirstOrDefault(e => e.Keys.Length <= n - 1 && HasId(e, k[n - 1]) && InScope(e, k, n - 1, out _));
                if (item != null)
                {
                    return One(item);
                }
                // The path names an item below a collection that exists: an unknown id.
                if (n > 1 && entries.Any(e => e.Keys.Length == n - 1 && InScope(e, k, n - 1, out _)))
                {
                    return NotFound(path);
                }
            }
            return List(Enumerable.Empty<Entry>(), query);
        }

        private static StoreReply One(Entry e) => new StoreReply { Data = e.Item.DeepClone() };

        private static StoreReply List(IEnumerable<Entry> entries, IDictionary<string, string> query)
        {
            List<Entry> all = entries.ToList();
            IEnumerable<Entry> page = all;
            if (Number(query, "pageNumber") is int pageNumber && Number(query, "pageSize") is int pageSize && pageNumber > 0 && pageSize > 0)
            {
                page = all.Skip((pageNumber - 1) * pageSize).Take(pageSize);
            }
            return new StoreReply { Data = new JsonArray(page.Select(e => e.Item.DeepClone()).ToArray()), IsList = true, TotalRecords = all.Count };
        }

        private static int? Number(IDictionary<string, string> query, string name)
            => query.TryGetValue(name, out string text) && int.TryParse(text, out int value) ? value : (int?)null;

        // ---- writes -----------------------------------------------------------------------------

        private StoreReply Post(RoutePath path, List<Entry> entries, JsonNode body)
        {
            switch (body)
            {
                case JsonObject item:
                    return new StoreReply { Data = Insert(entries, path.Keys, item).DeepClone() };
                case JsonArray array:
                    // A list of plain values (numbers, names) keeps each value as an item { "value": … }.
                    var stored = array.Where(i => i != null).Select(i => i as JsonObject ?? new JsonObject { ["value"] = i.DeepClone() }).ToList().Select(i => Insert(entries, path.Keys, i).DeepClone()).ToArray();
                    return new StoreReply { Data = new JsonArray(stored) };
                default:
                    // No body, the path naming a kept item by its id ("/EconomicJob/{wl}/{company}/{id}"): the item is answered, as a PUT without body is.
                    Entry named = body == null && path.Keys.Length > 0 ? Addressed(path, entries).FirstOrDefault(e => HasId(e, path.Keys[path.Keys.Length - 1])) : null;
                    if (named != null)
                    {
                        return One(named);
                    }
                    // No item to keep (an empty or a plain-value body): the call is acknowledged with the value sent.
                    return new StoreReply { Data = body?.DeepClone() };
            }
        }

        private JsonObject Insert(List<Entry> entries, string[] keys, JsonObject item)
        {
            item = (JsonObject)item.DeepClone();
            string idName = IdName(item);
            if (idName != null)
            {
                if (IsEmptyId(item[idName]))
                {
                    item[idName] = NextId(entries, item[idName]);
                }
                else
                {
                    // Writing an id that is kept already replaces that item.
                    entries.RemoveAll(e => HasId(e, Json.Text(item[idName])));
                }
            }
            entries.Add(new Entry { Item = item, Keys = keys });
            return item;
        }

        private StoreReply Put(RoutePath path, List<Entry> entries, JsonNode body)
        {
            if (body is JsonArray array)
            {
                var replies = array.OfType<JsonObject>().ToList().Select(i => PutOne(path, entries, i)).ToList();
                StoreReply failed = replies.FirstOrDefault(r => r.Status != 200);
                return failed ?? new StoreReply { Data = new JsonArray(replies.Select(r => r.Data).ToArray()) };
            }
            if (body is JsonObject item)
            {
                return PutOne(path, entries, item);
            }
            // No body: the call names an item and gets it back unchanged.
            Entry target = Addressed(path, entries).FirstOrDefault();
            return target == null ? NotFound(path) : One(target);
        }

        private StoreReply PutOne(RoutePath path, List<Entry> entries, JsonObject item)
        {
            item = (JsonObject)item.DeepClone();
            string idName = IdName(item);
            Entry target;
            if (idName != null && !IsEmptyId(item[idName]))
            {
                string id = Json.Text(item[idName]);
                target = entries.FirstOrDefault(e => HasId(e, id));
                if (target == null)
                {
                    return NotFound(path, id);
                }
            }
            else if (idName != null)
            {
                // An empty id in the body: the path names the item.
                target = Addressed(path, entries).FirstOrDefault(e => IdName(e.Item) != null);
                if (target == null)
                {
                    return new StoreReply { Data = Insert(entries, path.Keys, item).DeepClone() };
                }
                item[idName] = target.Item[IdName(target.Item)].DeepClone();
            }
            else
            {
                // No id at all: the item is the one under the same path with the same "…Id" values (upsert).
                target = entries.FirstOrDefault(e => IdName(e.Item) == null && InScope(e, path.Keys, path.Keys.Length, out _) && SameNaturalKey(e.Item, item));
                if (target == null)
                {
                    return new StoreReply { Data = Insert(entries, path.Keys, item).DeepClone() };
                }
            }
            target.Item = item;
            return One(target);
        }

        private StoreReply Patch(RoutePath path, List<Entry> entries, IDictionary<string, string> query, JsonNode body)
        {
            var changes = body as JsonObject ?? new JsonObject();
            string idName = IdName(changes);
            Entry target = idName != null && !IsEmptyId(changes[idName])
                ? entries.FirstOrDefault(e => HasId(e, Json.Text(changes[idName])))
                : Addressed(path, entries).FirstOrDefault();
            if (target == null)
            {
                return NotFound(path);
            }
            // Query values and body properties are written onto the item.
            foreach (var pair in query.Where(q => !IsPaging(q.Key)))
            {
                target.Item[Json.Name(target.Item, pair.Key) ?? pair.Key] = pair.Value;
            }
            foreach (var pair in changes.ToList())
            {
                target.Item[Json.Name(target.Item, pair.Key) ?? pair.Key] = pair.Value?.DeepClone();
            }
            return One(target);
        }

        private StoreReply Delete(RoutePath path, List<Entry> entries, IDictionary<string, string> query)
        {
            List<Entry> targets = Addressed(path, entries);
            if (targets.Count == 0 && query.Keys.Any(q => !IsPaging(q)))
            {
                // "DELETE /…?id=5": the items the query names, needing at least one of its names on the item.
                targets = entries.Where(e => InScope(e, path.Keys, path.Keys.Length, out _)
                                             && query.Keys.Any(q => !IsPaging(q) && Json.Name(e.Item, q) != null)
                                             && Matches(e.Item, query)).ToList();
            }
            if (targets.Count == 0)
            {
                return NotFound(path);
            }
            entries.RemoveAll(targets.Contains);
            return new StoreReply();
        }

        /// <summary>The item(s) a path names: by id in the last key, by an id-less item's own key, or written to exactly this path.</summary>
        private static List<Entry> Addressed(RoutePath path, List<Entry> entries)
        {
            string[] k = path.Keys;
            int n = k.Length;
            if (n == 0)
            {
                return new List<Entry>();
            }
            Entry byId = entries.FirstOrDefault(e => e.Keys.Length == n - 1 && HasId(e, k[n - 1]) && InScope(e, k, n - 1, out _))
                         ?? entries.FirstOrDefault(e => e.Keys.Length < n - 1 && HasId(e, k[n - 1]) && InScope(e, k, n - 1, out _));
            if (byId != null)
            {
                return new List<Entry> { byId };
            }
            var byOwnKey = entries.Where(e => IdName(e.Item) == null && InScope(e, k, n, out bool last) && last).ToList();
            if (byOwnKey.Count > 0)
            {
                return byOwnKey;
            }
            return entries.Where(e => e.Keys.Length == n && InScope(e, k, n, out _)).ToList();
        }

        private static StoreReply NotFound(RoutePath path, string id = null)
        {
            string key = id ?? (path.Keys.Length > 0 ? path.Keys[path.Keys.Length - 1] : "");
            return new StoreReply { Status = 404, Error = $"No item {key} in {path.Family}" };
        }

        // ---- matching ---------------------------------------------------------------------------

        /// <summary>
        /// True when the item lies under the first <paramref name="count"/> path keys: the keys it was
        /// written with must agree position by position, and each further key must equal a different
        /// "…Id" property of the item (not its own id).
        /// </summary>
        private static bool InScope(Entry e, string[] keys, int count, out bool lastByProperty)
        {
            lastByProperty = false;
            string idName = IdName(e.Item);
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < count; i++)
            {
                if (i < e.Keys.Length)
                {
                    if (!Json.Same(e.Keys[i], keys[i]))
                    {
                        return false;
                    }
                    continue;
                }
                string property = e.Item.Select(p => p.Key).FirstOrDefault(name =>
                    name.EndsWith("id", StringComparison.OrdinalIgnoreCase) && name != idName && !used.Contains(name)
                    && Json.Same(Json.Text(e.Item[name]), keys[i]));
                if (property == null)
                {
                    return false;
                }
                used.Add(property);
                lastByProperty = i == count - 1;
            }
            return true;
        }

        /// <summary>Every query value must equal the item's property of that name; names the item lacks, empty values and paging are not filters.</summary>
        private static bool Matches(JsonObject item, IDictionary<string, string> query)
        {
            foreach (var pair in query)
            {
                if (IsPaging(pair.Key) || string.IsNullOrEmpty(pair.Value) || Json.Name(item, pair.Key) == null)
                {
                    continue;
                }
                JsonNode value = Json.Get(item, pair.Key);
                if (value is JsonValue || value == null)
                {
                    if (!string.Equals(Json.Text(value) ?? "", pair.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool SameNaturalKey(JsonObject stored, JsonObject item)
            => item.Where(p => p.Key.EndsWith("id", StringComparison.OrdinalIgnoreCase) && p.Value is JsonValue)
                   .All(p => Json.Name(stored, p.Key) == null || Json.Same(Json.Text(Json.Get(stored, p.Key)), Json.Text(p.Value)));

        private static bool IsPaging(string name) => PagingNames.Any(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));

        private static string IdName(JsonObject item) => Json.Name(item, "id");

        private static bool HasId(Entry e, string id)
        {
            string idName = IdName(e.Item);
            return idName != null && Json.Same(Json.Text(e.Item[idName]), id);
        }

        private static bool IsEmptyId(JsonNode id)
        {
            string text = Json.Text(id);
            return string.IsNullOrEmpty(text) || text == "0" || (Guid.TryParse(text, out Guid guid) && guid == Guid.Empty);
        }

        /// <summary>The next number after the highest kept id, or a new GUID where ids are GUIDs.</summary>
        private static JsonNode NextId(List<Entry> entries, JsonNode current)
        {
            if (Json.Text(current) is string text && Guid.TryParse(text, out _))
            {
                return Guid.NewGuid().ToString();
            }
            long max = 0;
            foreach (Entry e in entries)
            {
                if (long.TryParse(Json.Text(Json.Get(e.Item, "id")), out long id) && id > max)
                {
                    max = id;
                }
            }
            return max + 1;
        }
    }
}
