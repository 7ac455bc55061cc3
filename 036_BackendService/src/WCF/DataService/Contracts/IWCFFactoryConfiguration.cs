using System;
using System.Collections.Generic;

namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// A set of service configurations, keyed by service contract type, that a module hands to the
    /// service factory.
    /// </summary>
    public interface IWCFFactoryConfiguration
    {
        IReadOnlyDictionary<Type, IWCFConfiguration> ServiceConfigurations { get; }
    }
}
