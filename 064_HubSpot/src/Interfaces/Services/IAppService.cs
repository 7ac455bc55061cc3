/*
 * Declares the app calls over the App presentation type, keyed by wlOperatorId, each answered with
 * a ResponseDTO.
 */
using CommonDTO;
using HubSpot.Presentations;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface IAppService
    {
        Task<ResponseDTO<App>> GetApp(int wlOperatorId);
        Task<ResponseDTO<App>> CreateApp(App app);
        Task<ResponseDTO<App>> UpdateApp(App app);
        Task<ResponseDTO> DeleteApp(int wlOperatorId);
    }
}
