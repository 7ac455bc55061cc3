/*
 * Async create, read, update and delete for an operator's custom placeholders, each result wrapped
 * in a ResponseDTO.
 */
using CommonDTO;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services
{
    public interface ICustomPlaceholderService
    {
        Task<ResponseDTO<List<CustomPlaceholder>>> GetCustomPlaceholders(int wlOperatorId);
        Task<ResponseDTO<CustomPlaceholder>> CreateCustomPlaceholder(CustomPlaceholder customPlaceholder);
        Task<ResponseDTO<CustomPlaceholder>> UpdateCustomPlaceholder(CustomPlaceholder customPlaceholder);
        /// <summary>
        /// Delete returns the non-generic ResponseDTO and needs the operator id as well as the
        /// placeholder id.
        /// </summary>
        Task<ResponseDTO> DeleteCustomPlaceholder(int wlOperatorId, int id);
    }
}
