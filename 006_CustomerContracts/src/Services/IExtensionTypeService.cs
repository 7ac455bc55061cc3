/*
 * Declares one call returning an operator's extension types as models in a ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IExtensionTypeService
    {
        Task<ResponseDTO<List<ExtensionType>>> GetExtensionTypes(int wlOperatorId);
    }
}
