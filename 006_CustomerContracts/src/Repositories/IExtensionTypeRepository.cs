/*
 * Declares one call that fetches an operator's extension types as ExtensionType models in a
 * ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CustomerContracts.Repositories
{
    public interface IExtensionTypeRepository
    {
        Task<ResponseDTO<List<ExtensionType>>> GetExtensionTypes(int wlOperatorId);
    }
}
