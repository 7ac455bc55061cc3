namespace BackendService.WCF.DataService.Contracts.Callback
{
    /// <summary>
    /// Marks a callback instance that a duplex service calls back into.
    /// </summary>
    public interface ICallback
    {
    }
}
