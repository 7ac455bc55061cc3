/*
 * Declares asynchronous operations on client service allowance rows: create one row, update a
 * batch, or fetch the rows, each answering with presentation rows.
 */
using IdentityWPF.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// Loads and saves the client service allowance rows.
    /// </summary>
    public interface IClientServiceAllowanceService
    {
        Task<ClientServiceAllowance> CreateItems(ClientServiceAllowance createdClientSecrets);
        /// <summary>
        /// Takes and returns a list, so several edited rows go through one call.
        /// </summary>
        Task<List<ClientServiceAllowance>> UpdateItems(List<ClientServiceAllowance> updatedClientSecrets);
        Task<List<ClientServiceAllowance>> GetItems();
    }
}
