/*
 * Declares one awaitable phone sync for a WL operator and company, answered only by an untyped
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
    public interface IUserPhoneService
    {
        Task<ResponseDTO> SyncPhones(int wlOperatorId, int companyId);
    }
}
