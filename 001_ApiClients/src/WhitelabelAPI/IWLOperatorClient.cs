using CommonDTO;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;

namespace ApiClients.WhitelabelAPI;

/// <summary>
/// Reads white-label operator settings from the whitelabel service.
/// </summary>
public interface IWLOperatorClient
{
    Task<ResponseDTO<WLInvoiceSettingDTO>> GetWLInvoiceSetting(int wlOperatorId);
}
