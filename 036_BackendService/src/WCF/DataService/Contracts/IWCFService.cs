namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// Marks a WCF service contract that the service factory can create clients for.
    /// </summary>
    public interface IWCFService
    {
    }
}
