/*
 * Sits between callers and a client-secret-function repository, converting repository DTOs into
 * presentation objects with the injected AutoMapper instance and back. Each method awaits one
 * repository call. Create and update map the incoming object to a DTO first, and every read or
 * write maps the returned DTO back. A null DTO from a single-item call is returned as null instead
 * of being mapped, and delete hands the repository's bool straight back.
 */
using AutoMapper;
using IdentityService.DTO;
using IdentityWPF.Presentations;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace IdentityWPF.Services
{
    public class ClientSecretFunctionService : IClientSecretFunctionService
    {
        private readonly IClientSecretFunctionRepository repository;

        private readonly IMapper mapper;

        public ClientSecretFunctionService(IClientSecretFunctionRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<List<ClientSecretFunction>> GetClientSecretFunctions(int clientSecretId)
        {
            List<ClientSecretFunctionDTO> response = await repository.GetClientSecretFunctions(clientSecretId);

            // Unlike the single-item methods there is no null check here, so a null list is left
            // to the mapper's configuration.
            return mapper.Map<List<ClientSecretFunction>>(response);
        }


        public async Task<ClientSecretFunction> GetClientSecretFunction(int clientSecretId, int id)
        {
            ClientSecretFunctionDTO response = await repository.GetClientSecretFunction(clientSecretId, id);

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecretFunction>(response);
        }


        public async Task<ClientSecretFunction> CreateClientSecretFunction(ClientSecretFunction clientSecret)
        {
            // The caller's object is mapped to a DTO before sending, and the returned DTO, not the
            // input, is what comes back, so values the repository fills in appear in the result.
            ClientSecretFunctionDTO response = await repository.CreateClientSecretFunction(mapper.Map<ClientSecretFunctionDTO>(clientSecret));

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecretFunction>(response);
        }

        public async Task<ClientSecretFunction> UpdateClientSecretFunction(ClientSecretFunction clientSecret)
        {
            ClientSecretFunctionDTO response = await repository.UpdateClientSecretFunction(mapper.Map<ClientSecretFunctionDTO>(clientSecret));

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecretFunction>(response);
        }

        public async Task<bool> DeleteClientSecretFunction(int id)
        {
            return await repository.DeleteClientSecretFunction(id);
        }
    }
}
