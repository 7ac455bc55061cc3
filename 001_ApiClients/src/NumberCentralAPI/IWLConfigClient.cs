/*
 * Declares asynchronous list, fetch, create, update and delete for WLConfigDTO keyed by
 * wlOperatorId; delete returns the non-generic ResponseDTO with no config.
 */
using CommonDTO;
using NumberCentral.Contracts.DTO;

namespace ApiClients.NumberCentralAPI;

public interface IWLConfigClient
{
    Task<ResponseDTO<List<WLConfigDTO>>> GetWLConfigs();
    Task<ResponseDTO<WLConfigDTO>> GetWLConfig(int wlOperatorId);
    Task<ResponseDTO<WLConfigDTO>> CreateWLConfig(WLConfigDTO config);
    Task<ResponseDTO<WLConfigDTO>> UpdateWLConfig(WLConfigDTO config);
    Task<ResponseDTO> DeleteWLConfig(int wlOperatorId);
}
