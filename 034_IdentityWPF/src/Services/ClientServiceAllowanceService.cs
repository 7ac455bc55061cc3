/*
 * Creates, updates and lists client-service allowances through a repository, building each
 * presentation object by hand from the returned DTO instead of using a mapper. Every conversion
 * copies ID, client secret, service and the audit fields. It turns a missing LastEdit into an
 * empty string and otherwise uses the value's ToString text. Items lacking a client secret or a
 * service are never sent to the repository: CreateItems returns null for them and UpdateItems
 * leaves them out of its result.
 */
using IdentityService.DTO;
using IdentityWPF.Presentation;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IdentityWPF.Services
{
    public class ClientServiceAllowanceService : IClientServiceAllowanceService
    {
        private readonly IClientSecretAllowanceRepository repository;

        public ClientServiceAllowanceService(IClientSecretAllowanceRepository repository)
        {
            this.repository = repository;
        }

        public async Task<ClientServiceAllowance> CreateItems(ClientServiceAllowance createdClientSecrets)
        {
            // Stays null when either reference is missing, so the caller gets null and no
            // repository call is made.
            ClientServiceAllowance csa = null;
            if (createdClientSecrets.ClientSecret != null && createdClientSecrets.Service != null)
            {
                ClientServiceAllowanceDTO clientService = await repository.CreateClientServiceAllowances(
                    new ClientServiceAllowanceDTO()
                    { ClientSecret = createdClientSecrets.ClientSecret, Service = createdClientSecrets.Service });
                csa = new ClientServiceAllowance(clientService.ID, clientService.ClientSecret,
                    clientService.Service, clientService.CreatedUser, clientService.Created,
                    clientService.LastEditUser, !clientService.LastEdit.HasValue ? "" : clientService.LastEdit.Value.ToString());
            }

            return csa;
        }

        public async Task<List<ClientServiceAllowance>> UpdateItems(List<ClientServiceAllowance> updatedClientSecrets)
        {
            List<ClientServiceAllowance> csas = new List<ClientServiceAllowance>();
            foreach (ClientServiceAllowance csa in updatedClientSecrets)
            {
                if (csa.ClientSecret != null && csa.Service != null)
                {
                    ClientServiceAllowanceDTO clientService;
                    // An ID of 0 marks an item not yet stored, so it is created, and any other ID
                    // is updated. For input IDs 0, 7 and a 0 with no service, the first is
                    // created, the second updated and the third skipped, so the result holds two
                    // items in that order.
                    if (csa.ID == 0)
                    {
                        clientService = await repository.CreateClientServiceAllowances(
                            new ClientServiceAllowanceDTO()
                            {
                                ClientSecret = csa.ClientSecret,
                                Service = csa.Service,
                                ID = csa.ID
                            });
                    }
                    else
                    {
                        clientService = await repository.UpdateClientServiceAllowances(
                            new ClientServiceAllowanceDTO()
                            {
                                ClientSecret = csa.ClientSecret,
                                Service = csa.Service,
                                ID = csa.ID
                            });
                    }

                    // The result is built from the returned DTO, so a newly created item carries
                    // the ID the repository assigned.
                    csas.Add(new ClientServiceAllowance(clientService.ID, clientService.ClientSecret,
                        clientService.Service,
                        clientService.CreatedUser, clientService.Created,
                        clientService.LastEditUser,
                        !clientService.LastEdit.HasValue ? "" : clientService.LastEdit.Value.ToString()));
                }
            }

            return csas;
        }

        public async Task<List<ClientServiceAllowance>> GetItems()
        {
            List<ClientServiceAllowanceDTO> clientServiceAllowanceDTO = await repository.GetClientServiceAllowances();
            // One presentation object per DTO, in the order the repository returned them.
            List<ClientServiceAllowance> ClientServiceAllowances = new List<ClientServiceAllowance>(
                clientServiceAllowanceDTO.Select(c => new ClientServiceAllowance(c.ID, c.ClientSecret, c.Service,
                    c.CreatedUser, c.Created,
                    c.LastEditUser, !c.LastEdit.HasValue
                        ? ""
                        : c.LastEdit.Value.ToString())));
            return ClientServiceAllowances;
        }
    }
}
