namespace LocalCaching.Interfaces
{
    /// <summary>
    /// Keeps API responses as their raw JSON text, keyed by the request URL, for the life of the
    /// program.
    /// </summary>
    public interface IAPICaching
    {
        bool HasCache(string key);

        /// <summary>
        /// Returns the cached text, or null when nothing is cached under the key.
        /// </summary>
        string GetCache(string key);

        /// <summary>
        /// Turns the cached text back into T; default(T) when nothing is cached under the key.
        /// </summary>
        T GetCache<T>(string key);

        /// <summary>
        /// Stores the text under the key, replacing what was there.
        /// </summary>
        void AddCache(string key, string value);
    }
}
