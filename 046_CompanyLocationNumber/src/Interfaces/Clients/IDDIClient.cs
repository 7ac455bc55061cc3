using DDIService.Contracts.DTOs;

namespace CompanyLocationNumber.Interfaces.Clients;

/// <summary>
/// Reads a company's direct-dial numbers in their short form.
/// </summary>
public interface IDDIClient
{
    Task<List<DDISimpleDTO>> GetDDIsSimple(int companyId);
}
