/*
 * Declares asynchronous create, read, update and delete calls for ResellerMobileDTO records, each
 * scoped by a wlOperatorId and companyId pair and each returning a ResponseDTO wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ResellerSystem.Contracts.DTOs;

namespace ApiClients.ResellerStatusAPI.Interfaces
{
    public interface IResellerMobileClient
    {
        Task<ResponseDTO<List<ResellerMobileDTO>>> GetResellerMobiles(int wlOperatorId, int companyId);
        Task<ResponseDTO<ResellerMobileDTO>> GetResellerMobile(int wlOperatorId, int companyId, int id);
        Task<ResponseDTO<ResellerMobileDTO>> CreateResellerMobile(int wlOperatorId, int companyId, ResellerMobileDTO resellerMobile);
        Task<ResponseDTO<ResellerMobileDTO>> UpdateResellerMobile(int wlOperatorId, int companyId, ResellerMobileDTO resellerMobile);
        /// <summary>
        /// Deletion returns the non-generic ResponseDTO, which carries no DTO payload type.
        /// </summary>
        Task<ResponseDTO> DeleteResellerMobile(int wlOperatorId, int companyId, int id);
    }
}
