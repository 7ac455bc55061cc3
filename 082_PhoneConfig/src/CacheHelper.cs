using System;
using System.Runtime.Caching;

namespace PhoneConfig
{
    /// <summary>
    /// Reads a value through a MemoryCache, computing it once per key while the entry lives.
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// The factory runs at most once per cached entry, also when several threads ask at once,
        /// and its result may be null. A factory that throws leaves nothing cached.
        /// </summary>
        public static T AddOrGetExisting<T>(MemoryCache cache, string key, Func<T> valueFactory, CacheItemPolicy policy)
        {
            var newValue = new Lazy<T>(valueFactory);
            var oldValue = cache.AddOrGetExisting(key, newValue, policy) as Lazy<T>;
            try
            {
                return (oldValue ?? newValue).Value;
            }
            catch
            {
                cache.Remove(key);
                throw;
            }
        }
    }
}
