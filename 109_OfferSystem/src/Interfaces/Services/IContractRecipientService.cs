/*
 * Async create, read, update and delete for one white-label operator's contract recipients, with
 * results wrapped in ResponseDTO.
 */
using CommonDTO;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services
{
    public interface IContractRecipientService
    {
        Task<ResponseDTO<List<ContractRecipient>>> GetContractRecipients(int wlOperatorId);
        Task<ResponseDTO<ContractRecipient>> CreateContractRecipient(ContractRecipient contractRecipient);
        Task<ResponseDTO<ContractRecipient>> UpdateContractRecipient(ContractRecipient contractRecipient);
        /// <summary>
        /// Delete needs both the operator id and the recipient id, while Create and Update take
        /// only the recipient object.
        /// </summary>
        Task<ResponseDTO> DeleteContractRecipient(int wlOperatorId, int id);
    }
}
