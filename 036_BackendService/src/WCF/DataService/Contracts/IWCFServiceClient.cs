using System;

namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// The older client shape: the channel to the service is reached through Client.
    /// </summary>
    public interface IWCFServiceClient<T> : IDisposable where T : class
    {
        T Client { get; }
    }
}
