/*
 * Turns the SIP extension states for one operator into id and description pairs for a picker, with
 * a blank entry and the whole list sorted by description.
 */
using ApiClients.SIPExtensionSystemAPI;
using SIPExtensionSystem.Interfaces.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Services
{
    public class SIPExtensionStateService : ISIPExtensionStateService
    {
        private readonly ISIPExtensionStateClient client;

        public SIPExtensionStateService(ISIPExtensionStateClient client)
        {
            this.client = client;
        }

        public async Task<List<KeyValuePair<int?, string>>> GetSIPExtensionStates(int wlOperatorId)
        {
            List<Contracts.DTOs.SIPExtensionStateDTO> result = await client.GetSIPExtensionStates(wlOperatorId);
            List<KeyValuePair<int?, string>> data = new List<KeyValuePair<int?, string>>();
            // A blank (null, "") entry lets the picker show no state selected, and a null id
            // stands for that choice.
            data.Add(new KeyValuePair<int?, string>(null, ""));

            foreach (Contracts.DTOs.SIPExtensionStateDTO dtd in result)
            {
                data.Add(new KeyValuePair<int?, string>(dtd.Id, dtd.Description));
            }

            // The sort is by description, so the blank "" entry lands ahead of any non-empty one.
            // For example, "Blocked" and "Active" give blank, Active, Blocked.
            data = data.OrderBy(x => x.Value).ToList();

            return data;
        }
    }
}
