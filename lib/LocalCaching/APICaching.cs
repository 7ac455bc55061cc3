using System.Collections.Concurrent;
using System.Text.Json;
using LocalCaching.Interfaces;

namespace LocalCaching
{
    /// <summary>
    /// An in-memory cache of response texts, safe to use from several threads.
    /// </summary>
    public class APICaching : IAPICaching
    {
        // Case-insensitive names, like the repositories that deserialize the same texts, so a
        // cache hit gives the same object as the network call did.
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        private readonly ConcurrentDictionary<string, string> cache = new ConcurrentDictionary<string, string>();

        public bool HasCache(string key)
        {
            return key != null && cache.ContainsKey(key);
        }

        public string GetCache(string key)
        {
            if (key != null && cache.TryGetValue(key, out string value))
            {
                return value;
            }

            return null;
        }

        public T GetCache<T>(string key)
        {
            string value = GetCache(key);
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            return JsonSerializer.Deserialize<T>(value, jsonOptions);
        }

        public void AddCache(string key, string value)
        {
            cache[key] = value;
        }
    }
}
