using CommonDTO;
using FilterTool.Models;
using GarbeVia.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarbeVia.Interfaces.Services;

/// <summary>
/// Reads and writes the mappings between own products and distributor products of one operator.
/// </summary>
public interface IProductCloudFactoryMappingService
{
    Task<ResponseDTO<List<ProductCloudFactoryMapping>>> GetProductCloudFactoryMappings(int wlOperatorId, Filter filter);
    Task<ResponseDTO<ProductCloudFactoryMapping>> CreateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMapping productCloudFactoryMapping);
    Task<ResponseDTO<ProductCloudFactoryMapping>> UpdateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMapping productCloudFactoryMapping);
    Task<ResponseDTO> DeleteProductCloudFactoryMapping(int wlOperatorId, int id);
}
