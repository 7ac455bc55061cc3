namespace VelroRaSystem.Contracts.DTOs
{
    /// <summary>
    /// The reseller's own customer record at the integration. Callers only check that it can be
    /// fetched, so no field of it is read.
    /// </summary>
    public class IntegrationCustomerDTO
    {
    }
}
