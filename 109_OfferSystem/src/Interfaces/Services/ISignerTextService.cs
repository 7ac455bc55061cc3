/*
 * Declares list, single read, create, update and delete of signer texts. Reads and deletes take
 * the text's id, while create and update send the whole SignerText; each result is wrapped in a
 * ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using OfferSystem.Presentations;

namespace OfferSystem.Interfaces.Services
{
    /// <summary>
    /// Signer texts are kept per operator.
    /// </summary>
    public interface ISignerTextService
    {
        Task<ResponseDTO<List<SignerText>>> GetSignerTexts(int wlOperatorId);
        Task<ResponseDTO<SignerText>> GetSignerText(int wlOperatorId, int id);
        Task<ResponseDTO<SignerText>> CreateSignerText(int wlOperatorId, SignerText signerText);
        Task<ResponseDTO<SignerText>> UpdateSignerText(int wlOperatorId, SignerText signerText);
        Task<ResponseDTO> DeleteSignerText(int wlOperatorId, int id);
    }
}
