namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// Creates clients for the configured WCF services.
    /// </summary>
    public interface IWCFServiceFactory
    {
        /// <summary>Creates a client that signs in as the factory's own user.</summary>
        IWCFClient<T> CreateWCFService<T>() where T : IWCFService;

        /// <summary>Creates a client that signs in as the given user.</summary>
        IWCFClient<T> CreateWCFService<T>(IUser user) where T : IWCFService;
    }
}
