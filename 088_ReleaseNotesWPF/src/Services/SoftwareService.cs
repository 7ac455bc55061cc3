/*
 * Sits between the presentation layer and the software repository and converts data in both
 * directions with AutoMapper. Reads map the repository's DTOs to presentation Software objects.
 * Writes map the Software object to a DTO, send it, and map the server's reply back. A failed
 * reply is never mapped; its errors are copied into an envelope of the presentation type. Delete
 * passes the repository's envelope straight through.
 */
using AutoMapper;
using CommonDTO;
using ReleaseNotesWPF.Interfaces.Repositories;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

using OutModels = ReleaseNotesWPF.Presentations;

namespace ReleaseNotesWPF.Services
{
    public class SoftwareService : ISoftwareService
    {
        private readonly ISoftwareRepository repository;
        private readonly IMapper mapper;

        #region constructor

        public SoftwareService(ISoftwareRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        #endregion

        #region public methods

        public async Task<ResponseDTO<List<OutModels.Software>>> GetSoftwares()
        {
            var response = await repository.GetSoftwares();

            // On failure Data is not touched; a new envelope is built from the repository's
            // Errors.
            if (!response.Success)
                return new ResponseDTO<List<OutModels.Software>>(response.Errors);

            // The whole list is mapped in one call, element by element into presentation objects.
            var data = mapper.Map<List<OutModels.Software>>(response.Data);

            return new ResponseDTO<List<OutModels.Software>>(data);
        }
        public async Task<ResponseDTO<OutModels.Software>> GetSoftware(int id)
        {
            var response = await repository.GetSoftware(id);

            if (!response.Success)
                return new ResponseDTO<OutModels.Software>(response.Errors);

            var data = mapper.Map<OutModels.Software>(response.Data);

            return new ResponseDTO<OutModels.Software>(data);
        }

        public async Task<ResponseDTO<OutModels.Software>> CreateSoftware(OutModels.Software software)
        {
            // The object sent is mapped to a DTO, and the result is a new object mapped from the
            // server's reply, so the caller does not get its own instance back.
            var response = await repository.CreateSoftware(mapper.Map<SoftwareDTO>(software));

            if (!response.Success)
                return new ResponseDTO<OutModels.Software>(response.Errors);

            var data = mapper.Map<OutModels.Software>(response.Data);

            return new ResponseDTO<OutModels.Software>(data);
        }
        public async Task<ResponseDTO<OutModels.Software>> UpdateSoftware(OutModels.Software software)
        {
            // Same round trip as create: the caller gets an object mapped from what the server
            // returned, not the one it passed in.
            var response = await repository.UpdateSoftware(mapper.Map<SoftwareDTO>(software));

            if (!response.Success)
                return new ResponseDTO<OutModels.Software>(response.Errors);

            var data = mapper.Map<OutModels.Software>(response.Data);

            return new ResponseDTO<OutModels.Software>(data);
        }

        public async Task<ResponseDTO> DeleteSoftware(int id)
        {
            // There is no payload to map, so the repository's response is returned unchanged.
            return await repository.DeleteSoftware(id);
        }
        #endregion
    }
}
