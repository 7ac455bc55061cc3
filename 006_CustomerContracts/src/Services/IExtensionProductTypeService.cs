/*
 * Declares extension product type operations on models: lists per operator, create and update that
 * take and return ExtensionProductType, and removal by operator and id. The repository's writes
 * take the DTO instead.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IExtensionProductTypeService
    {
        Task<ResponseDTO<List<ExtensionProductType>>> GetExtensionProductTypes(int wlOperatorId);
        Task<ResponseDTO<ExtensionProductType>> CreateExtensionProductType(ExtensionProductType extensionProductType);
        Task<ResponseDTO<ExtensionProductType>> UpdateExtensionProductType(ExtensionProductType extensionProductType);
        Task<ResponseDTO> RemoveExtensionProductType(int wlOperatorId, int id);
    }
}
