/*
 * Declares storage calls for extension product types: lists come back as ExtensionProductType
 * models per operator, create and update take the Contracts DTO and return the model, and removal
 * needs both the operator and the id.
 */
using CommonDTO;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CustomerContracts.Repositories
{
    public interface IExtensionProductTypeRepository
    {
        Task<ResponseDTO<List<ExtensionProductType>>> GetExtensionProductTypes(int wlOperatorId);
        Task<ResponseDTO<ExtensionProductType>> CreateExtensionProductType(Contracts.DTOs.ExtensionProductTypeDTO extensionProductType);
        Task<ResponseDTO<ExtensionProductType>> UpdateExtensionProductType(Contracts.DTOs.ExtensionProductTypeDTO extensionProductType);
        Task<ResponseDTO> RemoveExtensionProductType(int wlOperatorId, int id);
    }
}
