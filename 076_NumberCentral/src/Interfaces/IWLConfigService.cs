/*
 * Declares awaitable create, read, update and delete of WL configurations as presentation WLConfig
 * objects in ResponseDTO. Deletion goes by WL operator id alone and returns an untyped
 * ResponseDTO.
 */
using CommonDTO;
using NumberCentral.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NumberCentral.Interfaces
{
    /// <summary>
    /// WL configuration service, implemented by <see cref="Services.WLConfigService"/>.
    /// </summary>
    public interface IWLConfigService
    {
        Task<ResponseDTO<List<WLConfig>>> GetWLConfigs();
        Task<ResponseDTO<WLConfig>> CreateWLConfig(WLConfig config);
        Task<ResponseDTO<WLConfig>> UpdateWLConfig(WLConfig config);
        Task<ResponseDTO> DeleteWLConfig(int wlOperatorId);
    }
}
