/*
 * Contract for product Cloud Factory mappings under a wlOperatorId. Listing also takes a Filter,
 * create and update take a mapping DTO, and deletion goes by the mapping's id. Results are wrapped
 * in ResponseDTO.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using FilterTool.Models;

namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface IProductCloudFactoryMappingClient
{
    public Task<ResponseDTO<List<ProductCloudFactoryMappingDTO>?>> GetProductCloudFactoryMappings(int wlOperatorId, Filter filter);
    public Task<ResponseDTO<ProductCloudFactoryMappingDTO?>> CreateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMappingDTO productCloudFactoryMapping);
    public Task<ResponseDTO<ProductCloudFactoryMappingDTO?>> UpdateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMappingDTO productCloudFactoryMapping);
    public Task<ResponseDTO> DeleteProductCloudFactoryMapping(int wlOperatorId, int id);
}
