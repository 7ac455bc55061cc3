/*
 * Lists, creates, updates and removes extension product types for an operator through
 * IExtensionProductTypeRepository. Incoming ExtensionProductType models are mapped to
 * ExtensionProductTypeDTO before being sent. Every repository response is returned unchanged,
 * already typed with the model.
 */
using AutoMapper;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Repositories;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class ExtensionProductTypeService : IExtensionProductTypeService
    {
        private readonly IExtensionProductTypeRepository repository;
        private readonly IMapper mapper;

        public ExtensionProductTypeService(IExtensionProductTypeRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ExtensionProductType>>> GetExtensionProductTypes(int wlOperatorId)
        {
            return await repository.GetExtensionProductTypes(wlOperatorId);
        }

        public async Task<ResponseDTO<ExtensionProductType>> CreateExtensionProductType(ExtensionProductType extensionProductType)
        {
            // Only the input is mapped; the repository already returns ExtensionProductType, so no
            // mapping back and no Success check are done here.
            var mapped = mapper.Map<ExtensionProductTypeDTO>(extensionProductType);
            return await repository.CreateExtensionProductType(mapped);
        }

        public async Task<ResponseDTO<ExtensionProductType>> UpdateExtensionProductType(ExtensionProductType extensionProductType)
        {
            var mapped = mapper.Map<ExtensionProductTypeDTO>(extensionProductType);
            return await repository.UpdateExtensionProductType(mapped);
        }

        /// <summary>
        /// Removal is keyed by both the operator id and the item id, and both are forwarded
        /// untouched.
        /// </summary>
        public async Task<ResponseDTO> RemoveExtensionProductType(int wlOperatorId, int id)
        {
            return await repository.RemoveExtensionProductType(wlOperatorId, id);
        }
    }
}
