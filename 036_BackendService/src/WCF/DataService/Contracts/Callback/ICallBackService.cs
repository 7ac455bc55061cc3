using System.ServiceModel;

namespace BackendService.WCF.DataService.Contracts.Callback
{
    /// <summary>
    /// A duplex service that clients ping to keep their session, and with it the callbacks, alive.
    /// </summary>
    [ServiceContract()]
    public interface ICallBackService : IWCFService
    {
        [OperationContract()]
        void Ping();
    }
}
