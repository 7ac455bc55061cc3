/*
 * Fetches a company's mobiles through the mobile API client and turns them into id and
 * mobile-number pairs for selection lists. A blank entry with a null id comes first, so the list
 * also offers "no mobile".
 */
using ApiClients.MobileAPI;
using SIPExtensionSystem.Interfaces.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Services {
    public class MobileService : IMobileService {
        private readonly IMobileClient client;

        public MobileService(IMobileClient client) {
            this.client = client;
        }

        public async Task<List<KeyValuePair<int?, string>>> GetMobiles(int companyId) {
            var result = await client.GetMobilesSimple(companyId);

            var pairs = new List<KeyValuePair<int?, string>>();

            // Comes before any fetched mobile, so the list is never empty, even when the API
            // returns none.
            pairs.Add(new KeyValuePair<int?, string>(null, ""));

            foreach (var data in result) {
                pairs.Add(new KeyValuePair<int?, string>(data.Id, data.MobileNumber));
            }

            return pairs;
        }
    }
}
