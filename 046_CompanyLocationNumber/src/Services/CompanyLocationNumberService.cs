/*
 * Wraps the API clients so the view model gets data already sorted: locations by name, assignable
 * numbers as one sorted distinct list drawn from DDIs and mobiles, and existing assignments
 * grouped by location id and then phone. Create and delete are passed straight to the
 * location-number client, one DTO per call.
 */
using ApiClients.CompanyServiceAPI;
using ApiClients.MobileAPI;
using CompanyLocationNumber.Interfaces.Clients;
using CompanyLocationNumber.Interfaces.Services;
using CompanyService.Contracts.DTOs;
using Mobiles.Contracts.DTOs;

namespace CompanyLocationNumber.Services;
public class CompanyLocationNumberService(ICompanyClient sharedCompanyClient, IDDIClient ddiClient, IMobileClient sharedMobileClient, ICompanyLocationNumberClient companyClient) : ICompanyLocationNumberService
{
    private readonly ICompanyClient sharedCompanyClient = sharedCompanyClient;
    private readonly IDDIClient ddiClient = ddiClient;
    private readonly IMobileClient sharedMobileClient = sharedMobileClient;
    private readonly ICompanyLocationNumberClient companyClient = companyClient;

    public async Task<List<CompanyLocationSimpleDTO>> GetCompanyLocationsSimple(int companyId)
    {
        var result = await sharedCompanyClient.GetLocationsSimple(companyId);
        result = result.OrderBy(x => x.Location).ToList();
        return result;
    }

    public async Task<List<string>> GetNumbers(int companyId)
    {
        var ddis = await ddiClient.GetDDIsSimple(companyId);
        var mobiles = await sharedMobileClient.GetMobilesSimpleWithClosed(companyId);
        var result = ddis.Select(x => x.Number).ToList();
        result.AddRange(mobiles.Select(x => x.MobileNumber).ToList());
        // DDI and mobile numbers are merged, sorted and then de-duplicated, and Distinct keeps
        // first occurrences in order, so the sort survives; for example, [b, a, b] sorts to [a, b,
        // b] and becomes [a, b].
        result.Sort();
        result = result.Distinct().ToList();
        return result;
    }

    public async Task<List<CompanyLocationNumberDTO>> GetCompanyLocationNumbers(int companyId)
    {
        var result = await sharedCompanyClient.GetLocationNumbersByCompany(companyId);
        // Ordering by location id keeps each location's rows contiguous, and UpdateLocationNumbers
        // in the view model depends on that when it stops scanning once its location's block ends.
        result = result.OrderBy(x => x.CompanyLocationId).ThenBy(x => x.Phone).ToList();
        return result;
    }

    public async Task CreateCompanyLocationNumber(CompanyLocationNumberDTO locationNumbers)
    {
        await companyClient.CreateCompanyLocationNumber(locationNumbers);
    }

    public async Task DeleteCompanyLocationNumber(CompanyLocationNumberDTO locationNumbers)
    {
        await companyClient.DeleteCompanyLocationNumber(locationNumbers);
    }
}
