using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Services
{
    /// <summary>
    /// Maps between the screen's rows and the VelroRa API's DTOs. On failure the client's errors
    /// are passed on and nothing is mapped.
    /// </summary>
    public class LicenseService : ILicenseService
    {
        private readonly ILicenseClient client;
        private readonly IMapper mapper;

        public LicenseService(ILicenseClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// Categories are used as DTOs by the screens, so they are passed through unmapped.
        /// </summary>
        public Task<ResponseDTO<List<CancellationCategoryDTO>>> GetCancellationCategories(int wlOperatorId)
            => client.GetCancellationCategories(wlOperatorId);

        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
