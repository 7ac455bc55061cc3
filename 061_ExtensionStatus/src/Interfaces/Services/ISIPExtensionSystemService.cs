/*
 * Declares fetching a company's SIP extensions as ExtensionStatus presentation rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ExtensionStatus.Interfaces.Services
{
    public interface ISIPExtensionSystemService
    {
        Task<List<Presentation.ExtensionStatus>> GetSIPExtensions(int companyId);
    }
}
