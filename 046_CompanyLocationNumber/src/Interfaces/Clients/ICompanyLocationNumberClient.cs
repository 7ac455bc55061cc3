using CompanyService.Contracts.DTOs;

namespace CompanyLocationNumber.Interfaces.Clients;

/// <summary>
/// Writes links between a location and a phone number to the company service.
/// </summary>
public interface ICompanyLocationNumberClient
{
    Task CreateCompanyLocationNumber(CompanyLocationNumberDTO locationNumber);
    Task DeleteCompanyLocationNumber(CompanyLocationNumberDTO locationNumber);
}
