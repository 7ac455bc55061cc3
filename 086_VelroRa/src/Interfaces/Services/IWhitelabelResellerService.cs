/*
 * Declares awaitable create, read, update and delete of the white-label reseller, keyed by WL
 * operator id alone, so each call addresses one reseller record. Deletion returns an untyped
 * ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface IWhitelabelResellerService
    {
        Task<ResponseDTO<WhitelabelReseller>> GetWhitelabelReseller(int wlOperatorId);
        Task<ResponseDTO<WhitelabelReseller>> CreateWhitelabelReseller(int wlOperatorId, WhitelabelReseller whitelabelReseller);
        Task<ResponseDTO<WhitelabelReseller>> UpdateWhitelabelReseller(int wlOperatorId, WhitelabelReseller whitelabelReseller);
        Task<ResponseDTO> DeleteWhitelabelReseller(int wlOperatorId);
    }
}
