using BackendService.Contracts.IOC.Attributes;
using BackendService.WCF.DataService.Contracts;
using BackendService.WCF.DataService.Contracts.Callback;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackendService.WCF.Client
{
    /// <summary>
    /// Creates client proxies used to connect to WCF services
    /// </summary>
    [IOCRegister(typeof(IWCFServiceFactory), Contracts.IOC.Attributes.IOCScope.Singleton)]
    public class WCFServiceFactory : IWCFServiceFactory
    {

        /// <summary>
        /// Keyed by the service type's FullName. Lookups below use typeof(T).FullName.
        /// </summary>
        private readonly IReadOnlyDictionary<string, IWCFConfiguration> _configurations;
        private readonly IUser _user;

        /// <summary>
        /// Creates a new WCFServiceFactory that has no configurations, user or callbackInstance
        /// </summary>
        public WCFServiceFactory() : this(new Dictionary<string, IWCFConfiguration>())
        {
        }

        /// <summary>
        /// Configurations from several sources are merged into a single lookup.
        /// </summary>
        public WCFServiceFactory(IEnumerable<IWCFFactoryConfiguration> factoryConfigurations) : this(Merge(factoryConfigurations))
        {
        }

        /// <summary>
        /// Creates a new WCFServiceFactory with the supplied configuration for concrete service types
        /// </summary>
        /// <param name="configurations"></param>
        public WCFServiceFactory(IReadOnlyDictionary<Type, IWCFConfiguration> configurations) : this(configurations.ToDictionary(kv => kv.Key.FullName, kv => kv.Value))
        {
        }

        /// <summary>
        /// Creates a new WCFServiceFactory with the supplied configuration and user details
        /// </summary>
        /// <param name="factoryConfigurations"></param>
        /// <param name="user"></param>
        public WCFServiceFactory(IEnumerable<IWCFFactoryConfiguration> factoryConfigurations, IUser user) : this(factoryConfigurations)
        {
            _user = user;
        }

        /// <summary>
        /// Creates a new WCFServiceFactory with the supplied user details and no configuration
        /// </summary>
        /// <param name="user"></param>
        public WCFServiceFactory(IUser user) : this()
        {
            _user = user;
        }

        /// <summary>
        /// Creates a new WCFServiceFactory with the supplied configurations keyed by the type's full name
        /// </summary>
        /// <param name="fullNameConfigurations"></param>
        private WCFServiceFactory(IReadOnlyDictionary<string, IWCFConfiguration> fullNameConfigurations)
        {
            _configurations = fullNameConfigurations;
        }

        public IWCFClient<T> CreateWCFService<T>(IUser user, IWCFConfiguration configuration) where T : IWCFService
        {
            return new WCFClient<T>(GetProxy<T>(configuration, user));
        }
        public IWCFClient<T> CreateWCFService<T>(IWCFConfiguration configuration) where T : IWCFService
        {
            return CreateWCFService<T>(_user, configuration);
        }


        public IWCFClient<T> CreateWCFService<T>(IUser user) where T : IWCFService
        {
            var typeName = typeof(T).FullName;

            // Gives a clear message instead of KeyNotFoundException when the type is not
            // configured.
            if (!_configurations.ContainsKey(typeName))
            {
                throw new ArgumentException($"WCFServiceFactory has no configuration for service type {typeName}");
            }

            var configuration = _configurations[typeof(T).FullName];

            return CreateWCFService<T>(user, configuration);
        }
        public IWCFClient<T> CreateWCFService<T>() where T : IWCFService
        {
            // Overloads without a user argument require the user given at construction.
            if (_user == null) throw new System.ArgumentNullException("User was not set on serviceFactory");
            return CreateWCFService<T>(_user);
        }



        public IWCFClient<T, TCallback> CreateWCFService<T, TCallback>(IUser user, TCallback callbackInstance, IWCFConfiguration configuration, bool autoConnect = true) where T : IWCFService where TCallback : ICallback
        {
            return new WCFClient<T, TCallback>(GetProxy<T>(configuration, user, callbackInstance, autoConnect), callbackInstance);
        }
        public IWCFClient<T, TCallback> CreateWCFService<T, TCallback>(IUser user, TCallback callbackInstance) where T : IWCFService where TCallback : ICallback
        {
            // Unlike the non-callback overload, there is no check here. A missing configuration
            // throws KeyNotFoundException.
            var configuration = _configurations[typeof(T).FullName];
            return new WCFClient<T, TCallback>(GetProxy<T>(configuration, user, callbackInstance), callbackInstance);
        }
        public IWCFClient<T, TCallback> CreateWCFService<T, TCallback>(TCallback callbackInstance, IWCFConfiguration configuration) where T : IWCFService where TCallback : ICallback
        {
            if (_user == null) throw new System.ArgumentNullException("User was not set on serviceFactory");
            return new WCFClient<T, TCallback>(GetProxy<T>(configuration, _user, callbackInstance), callbackInstance);
        }
        public IWCFClient<T, TCallback> CreateWCFService<T, TCallback>(TCallback callbackInstance) where T : IWCFService where TCallback : ICallback
        {
            if (_user == null) throw new System.ArgumentNullException("User was not set on serviceFactory");
            return CreateWCFService<T, TCallback>(_user, callbackInstance);
        }

        /// <summary>
        /// Every client gets its own channel factory and proxy. Nothing is shared between clients.
        /// </summary>
        private WCFServiceProxy<T> GetProxy<T>(IWCFConfiguration configuration, IUser user, ICallback callbackInstance = null, bool autoConnect = true) where T : IWCFService
        {
            var factory = new WCFChannelFactory<T>(user, configuration, callbackInstance);
            var proxy = new WCFServiceProxy<T>(factory, configuration, autoConnect);

            //make sure heartbeat is attempted.
            if (callbackInstance is BaseCallback)
            {
                (callbackInstance as BaseCallback).ResetHeartbeatAction = proxy.ResetHeartbeat;
            }

            return proxy;
        }

        /// <summary>
        /// Merges the configurations provided by the factory configs
        /// the configurations are merged base on their key, as such no two servicetypes can have the same key.
        /// </summary>
        /// <param name="factoryConfigs"></param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        private static IReadOnlyDictionary<string, IWCFConfiguration> Merge(IEnumerable<IWCFFactoryConfiguration> factoryConfigs)
        {
            if (factoryConfigs == null)
            {
                throw new System.ArgumentNullException("factoryConfigurations");
            }

            // Union removes only pairs that are exactly equal. The same type mapped to two
            // different configurations survives Union, and ToDictionary then throws
            // ArgumentException.
            IEnumerable<KeyValuePair<Type, IWCFConfiguration>> accumulatedConfigs = new List<KeyValuePair<Type, IWCFConfiguration>>();
            foreach (var factoryConfig in factoryConfigs)
            {
                accumulatedConfigs = accumulatedConfigs.Union(factoryConfig.ServiceConfigurations);
            }

            // The Type keys become FullName strings, matching the private constructor's
            // dictionary.
            var configs = accumulatedConfigs.ToDictionary(kvp => kvp.Key.FullName, kvp => kvp.Value);

            return configs;
        }
    }

    
}
