/*
 * Fetches a company's employees through the employee API client and turns them into id and name
 * pairs for selection lists. A blank entry with a null id comes first, so the list also offers "no
 * employee".
 */
using ApiClients.EmployeeAPI;
using SIPExtensionSystem.Interfaces.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Services {
    public class EmployeeService : IEmployeeService {
        private readonly IEmployeeClient client;

        public EmployeeService(IEmployeeClient client) {
            this.client = client;
        }

        public async Task<List<KeyValuePair<int?, string>>> GetEmployees(int companyId) {
            var result = await client.GetEmployeesSimple(companyId, false);

            var pairs = new List<KeyValuePair<int?, string>>();

            // Comes before any fetched employee, so the list is never empty, even when the API
            // returns none.
            pairs.Add(new KeyValuePair<int?, string>(null, ""));

            foreach (var data in result) {
                pairs.Add(new KeyValuePair<int?, string>(data.Id, data.Name));
            }

            return pairs;
        }
    }
}
