/*
 * Declares syncing one appointment or all planned appointments of a whitelabel operator; both
 * return a ResponseDTO without payload.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface ISyncService
    {
        Task<ResponseDTO> SyncAppointment(int wlOperatorId, int appointmentId);
        Task<ResponseDTO> SyncPlannedAppointments(int wlOperatorId);
    }
}
