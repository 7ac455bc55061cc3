/*
 * Declares one awaitable read of a WL operator's cancellation categories as contract DTOs, wrapped
 * in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface ILicenseService
    {
        Task<ResponseDTO<List<CancellationCategoryDTO>>> GetCancellationCategories(int wlOperatorId);
    }
}
