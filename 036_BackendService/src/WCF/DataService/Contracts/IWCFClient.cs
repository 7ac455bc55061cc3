using BackendService.WCF.DataService.Contracts.Callback;
using System;

namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// A client of one WCF service; calls go through Instance. Disposing closes the connection.
    /// </summary>
    public interface IWCFClient<T> : IDisposable where T : IWCFService
    {
        T Instance { get; }
    }

    /// <summary>
    /// A client of a duplex service, holding the instance that receives the service's callbacks.
    /// </summary>
    public interface IWCFClient<T, TCallback> : IWCFClient<T> where T : IWCFService where TCallback : ICallback
    {
        TCallback CallbackInstance { get; }
    }
}
