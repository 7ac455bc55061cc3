/*
 * Supplies WCF endpoints for four service contracts, keyed by contract interface type, all on one
 * net.tcp host and port under the OCH path.
 */
using BackendService.Contracts.IOC.Attributes;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.WCF.DataService.Contracts;
using System;
using System.Collections.Generic;

namespace BackendService.OCH.Configurations
{
    /// <summary>
    /// Registered with transient scope as one of possibly several IWCFFactoryConfiguration targets.
    /// </summary>
    [IOCRegister(typeof(IWCFFactoryConfiguration), IOCScope.Transient, AllowMultipleTargets = true)]
    public class OCHServiceConfiguration : IWCFFactoryConfiguration
    {
        public IReadOnlyDictionary<Type, IWCFConfiguration> ServiceConfigurations
        {
            get
            {
                // A new dictionary is built on every get, so no two callers receive the same
                // instance.
                return new Dictionary<Type, IWCFConfiguration>
                {
                    [typeof(IPortingService)] = new WCFConfiguration("net.tcp://win7.telcohost.example:8523/OCH/PortingService"),
                    [typeof(IPortingQueryService)] = new WCFConfiguration("net.tcp://win7.telcohost.example:8523/OCH/PortingQueryService"),
                    [typeof(INumberRangeService)] = new WCFConfiguration("net.tcp://win7.telcohost.example:8523/OCH/NumberRangeService"),
                    [typeof(IOperatorInformationService)] = new WCFConfiguration("net.tcp://win7.telcohost.example:8523/OCH/OperatorWCFService")
                };
            }
        }
    }
}
