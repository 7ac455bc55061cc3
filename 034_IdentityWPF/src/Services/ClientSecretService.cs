/*
 * Wraps a client-secret repository, converting between repository DTOs and presentation client
 * secrets with AutoMapper. Every method awaits one repository call. Create and update map their
 * argument to a DTO on the way in, and full reads and writes map the result back, turning a null
 * single-item result into null. The simple list and the delete result are passed through without
 * mapping.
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
    public class ClientSecretService : IClientSecretService
    {
        private readonly IClientSecretRepository repository;

        private readonly IMapper mapper;

        public ClientSecretService(IClientSecretRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<List<ClientSecret>> GetClientSecrets()
        {
            List<ClientSecretDTO> response = await repository.GetClientSecrets();

            return mapper.Map<List<ClientSecret>>(response);
        }

        /// <summary>
        /// Returns the repository's simple DTOs as they are, so callers get the DTO type rather
        /// than a presentation object.
        /// </summary>
        public async Task<List<ClientSecretSimpleDTO>> GetClientSecretsSimple()
        {
            return await repository.GetClientSecretsSimple();
        }
        public async Task<ClientSecret> GetClientSecret(int id)
        {
            ClientSecretDTO response = await repository.GetClientSecret(id);

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecret>(response);
        }

        public async Task<ClientSecret> CreateClientSecret(ClientSecret clientSecret)
        {
            // The caller's object is converted first, and the return value is built from what the
            // repository sends back.
            ClientSecretDTO response = await repository.CreateClientSecret(mapper.Map<ClientSecretDTO>(clientSecret));

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecret>(response);
        }

        public async Task<ClientSecret> UpdateClientSecret(ClientSecret clientSecret)
        {
            ClientSecretDTO response = await repository.UpdateClientSecret(mapper.Map<ClientSecretDTO>(clientSecret));

            if (response == null)
            {
                return null;
            }

            return mapper.Map<ClientSecret>(response);
        }

        public async Task<bool> DeleteClientSecret(int id)
        {
            return await repository.DeleteClientSecret(id);
        }
    }
}
