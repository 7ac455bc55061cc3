/*
 * Returns the extension types for an operator by delegating to IExtensionTypeRepository, passing
 * its response through with no mapping, filtering or error handling of its own.
 */
using CommonDTO;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class ExtensionTypeService : IExtensionTypeService
    {
        private readonly IExtensionTypeRepository repository;

        public ExtensionTypeService(IExtensionTypeRepository repository)
        {
            this.repository = repository;
        }

        public async Task<ResponseDTO<List<ExtensionType>>> GetExtensionTypes(int wlOperatorId)
        {
            return await repository.GetExtensionTypes(wlOperatorId);
        }
    }
}
