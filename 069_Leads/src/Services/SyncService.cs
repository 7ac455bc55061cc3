/*
 * Forwards appointment synchronisation requests for one operator to the sync client. Both methods
 * return the client's ResponseDTO as is, with no mapping or error handling of their own.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using Leads.Interfaces.Services;
using System.Threading.Tasks;

namespace Leads.Services
{

    public class SyncService : ISyncService
    {
        private readonly ISyncClient client;

        public SyncService(ISyncClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Synchronizes an appointment
        /// </summary>
        public async Task<ResponseDTO> SyncAppointment(int wlOperatorId, int appointmentId)
        {           
            // Any failure is reported only through the returned ResponseDTO, which is not
            // inspected here.
            var response = await client.SyncAppointment(wlOperatorId, appointmentId);

            return response;
        }

        /// <summary>
        /// Synchronizes the planned appointments
        /// </summary>
        public async Task<ResponseDTO> SyncPlannedAppointments(int wlOperatorId)
        {
            var response = await client.SyncPlannedAppointments(wlOperatorId);

            return response;
        }
    }
}
