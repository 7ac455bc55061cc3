/*
 * Declares asynchronous mobile schedule operations: listing by company or by company and mobile,
 * creating, updating and deleting.
 */
using CommonDTO;
using MobileScheduleService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.MobileScheduleServiceAPI.Interfaces
{
    public interface IMobileScheduleClient
    {
        Task<ResponseDTO<List<MobileScheduleDTO>>> GetMobileSchedules(int companyId);
        Task<ResponseDTO<List<MobileScheduleDTO>>> GetMobileSchedules(int companyId, int mobileId);
        Task<ResponseDTO<MobileScheduleDTO>> CreateMobileSchedule(MobileScheduleDTO mobileSchedule);
        Task<ResponseDTO<MobileScheduleDTO>> UpdateMobileSchedule(MobileScheduleDTO mobileSchedule);
        /// <summary>
        /// Deletion needs both companyId and scheduleId, while create and update take only the DTO.
        /// </summary>
        Task<ResponseDTO> DeleteMobileSchedule(int companyId, int scheduleId);
    }
}
