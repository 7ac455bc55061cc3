using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.WhitelabelAPI;

/// <summary>
/// Reads the white-label operators and the departments from the ERP service.
/// </summary>
public interface IWLClient
{
    Task<List<WLOperatorDTO>> GetWhitelabels();
    Task<List<DepartmentDTO>> GetDepartments();
}
