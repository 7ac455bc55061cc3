// Stand-in for Telerik's WPF controls: saving and loading controls' layout. Providers registered
// per control type give the properties to keep; the layout is stored as a stream of the values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Telerik.Windows.Persistence.Services
{
    /// <summary>
    /// Gives the custom properties of a control to save, and restores them.
    /// </summary>
    public interface ICustomPropertyProvider
    {
        CustomPropertyInfo[] GetCustomProperties();

        object ProvideValue(CustomPropertyInfo customPropertyInfo, object context);

        void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value);

        object InitializeObject(object context);
    }

    public static class ServiceProvider
    {
        private static readonly Dictionary<Type, object> Providers = new Dictionary<Type, object>();

        public static void RegisterPersistenceProvider<T>(Type controlType, T provider)
        {
            lock (Providers)
            {
                Providers[controlType] = provider;
            }
        }

        internal static T GetProvider<T>(Type controlType) where T : class
        {
            lock (Providers)
            {
                for (var type = controlType; type != null; type = type.BaseType)
                {
                    if (Providers.TryGetValue(type, out object provider) && provider is T typed)
                    {
                        return typed;
                    }
                }
            }

            return null;
        }
    }
}

namespace Telerik.Windows.Persistence
{
    using Telerik.Windows.Persistence.Services;

    public class CustomPropertyInfo
    {
        public CustomPropertyInfo(string name, Type propertyType)
        {
            Name = name;
            PropertyType = propertyType;
        }

        public string Name { get; }

        public Type PropertyType { get; }

        public bool? TreatAsUI { get; set; }
    }

    /// <summary>
    /// Saves the custom properties of an object, as its registered provider gives them, to a
    /// stream, and loads them back. Values must be serializable.
    /// </summary>
    public class PersistenceManager
    {
        public Stream Save(object obj)
        {
            var provider = ServiceProvider.GetProvider<ICustomPropertyProvider>(obj.GetType());
            var values = new Dictionary<string, object>();
            if (provider != null)
            {
                foreach (var property in provider.GetCustomProperties())
                {
                    values[property.Name] = provider.ProvideValue(property, obj);
                }
            }

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, values);
            stream.Position = 0;
            return stream;
        }

        public void Load(object obj, Stream stream)
        {
            var provider = ServiceProvider.GetProvider<ICustomPropertyProvider>(obj.GetType());
            if (provider == null || stream == null)
            {
                return;
            }

            var values = (Dictionary<string, object>)new BinaryFormatter().Deserialize(stream);
            provider.InitializeObject(obj);
            foreach (var property in provider.GetCustomProperties())
            {
                if (values.TryGetValue(property.Name, out object value))
                {
                    provider.RestoreValue(property, obj, value);
                }
            }
        }
    }
}
