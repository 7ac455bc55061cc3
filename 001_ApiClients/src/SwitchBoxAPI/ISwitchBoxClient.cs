/*
 * Declares asynchronous SwitchBox calls for a company: listing, single lookup, bool-returning save
 * and remove, and reading or setting an active leg as strings.
 */
using Communicator.Services.DTO;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Threading.Tasks;

namespace ApiClients.SwitchBoxAPI
{
    public interface ISwitchBoxClient
    {
        Task<List<SwitchBox>> GetSwitchBoxes(int companyId);
        /// <summary>
        /// The single lookup takes the extension as a decimal, while the leg calls take a string.
        /// </summary>
        Task<SwitchBox> GetSwitchBox(int companyId, decimal extension);
        Task<string> GetSwitchBoxActiveLeg(int companyId, string extension);
        Task<bool> Save(SwitchBox switchBox);
        Task<bool> Remove(SwitchBox switchBox);
        Task<string> SetSwitchBoxLeg(int company, string extension, string state);
    }
}
