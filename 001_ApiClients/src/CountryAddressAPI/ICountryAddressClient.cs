/*
 * Contract for address lookups: GetDKCPRPostdistrikt by street name, optionally with a postal
 * code; addresses by street and country code; and the Danish zip code list.
 */
using ErpService.Contracts.DTO;

namespace ApiClients.CountryAddressAPI;

public interface ICountryAddressClient
{
    public Task<List<AddressDTO>> GetDKCPRPostdistrikt(string streetname);
    public Task<List<AddressDTO>> GetDKCPRPostdistrikt(string streetname, string postalcode);
    public Task<List<AddressDTO>> GetCountryAddresses(string streetname, string countrycode);
    public Task<List<string>> GetDanishZipCodes();
}
