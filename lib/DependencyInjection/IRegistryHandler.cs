namespace DependencyInjection
{
    /// <summary>
    /// The user's stored settings, read and written by key.
    /// </summary>
    public interface IRegistryHandler
    {
        void SetValue(string key, string value);
        void RemoveValue(string key, bool throwOnMissingValue = false);
        string GetValue(string key, string defaultValue = "");
        void RemoveSubKeyTree(string key, bool throwOnMissingValue = false);
    }
}
