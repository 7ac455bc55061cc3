using CompanyService.Contracts.DTOs;

namespace CompanyLocationNumber.Interfaces.Services;

/// <summary>
/// Loads a company's locations, its numbers and the numbers linked to each location, and adds or
/// removes one link at a time.
/// </summary>
public interface ICompanyLocationNumberService
{
    Task<List<CompanyLocationSimpleDTO>> GetCompanyLocationsSimple(int companyId);
    Task<List<string>> GetNumbers(int companyId);
    Task<List<CompanyLocationNumberDTO>> GetCompanyLocationNumbers(int companyId);
    Task CreateCompanyLocationNumber(CompanyLocationNumberDTO locationNumbers);
    Task DeleteCompanyLocationNumber(CompanyLocationNumberDTO locationNumbers);
}
