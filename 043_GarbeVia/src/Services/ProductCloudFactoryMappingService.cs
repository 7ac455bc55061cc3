/*
 * Connects product-to-CloudFactory mapping rows with the API client, using AutoMapper in both
 * directions. Outgoing models are mapped to ProductCloudFactoryMappingDTO before each create or
 * update, and returned DTOs are mapped back. On success, callers therefore get a new object built
 * from the response rather than the one they passed in. Every call is scoped by wlOperatorId.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using AutoMapper;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using FilterTool.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarbeVia.Services;

public class ProductCloudFactoryMappingService : IProductCloudFactoryMappingService
{
    private readonly IProductCloudFactoryMappingClient client;
    private readonly IMapper mapper;

    public ProductCloudFactoryMappingService(IProductCloudFactoryMappingClient client, IMapper mapper)
    {
        this.client = client;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<List<ProductCloudFactoryMapping>>> GetProductCloudFactoryMappings(int wlOperatorId, Filter filter)
    {
        // The filter is forwarded as given; no filtering happens in this method.
        var response = await client.GetProductCloudFactoryMappings(wlOperatorId, filter);
        if (!response.Success)
        {
            // A failure carries only the errors, and no mapping is attempted.
            return new ResponseDTO<List<ProductCloudFactoryMapping>>(response.Errors);
        }

        return new ResponseDTO<List<ProductCloudFactoryMapping>>(mapper.Map<List<ProductCloudFactoryMapping>>(response.Data));
    }

    public async Task<ResponseDTO<ProductCloudFactoryMapping>> CreateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMapping productCloudFactoryMapping)
    {
        // Mapping runs before the request, so a missing AutoMapper map for this pair of types
        // throws here before the client is ever called.
        var response = await client.CreateProductCloudFactoryMapping(wlOperatorId, mapper.Map<ProductCloudFactoryMappingDTO>(productCloudFactoryMapping));
        if (!response.Success)
        {
            return new ResponseDTO<ProductCloudFactoryMapping>(response.Errors);
        }

        return new ResponseDTO<ProductCloudFactoryMapping>(mapper.Map<ProductCloudFactoryMapping>(response.Data));
    }

    public async Task<ResponseDTO<ProductCloudFactoryMapping>> UpdateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMapping productCloudFactoryMapping)
    {
        var response = await client.UpdateProductCloudFactoryMapping(wlOperatorId, mapper.Map<ProductCloudFactoryMappingDTO>(productCloudFactoryMapping));
        if (!response.Success)
        {
            return new ResponseDTO<ProductCloudFactoryMapping>(response.Errors);
        }

        return new ResponseDTO<ProductCloudFactoryMapping>(mapper.Map<ProductCloudFactoryMapping>(response.Data));
    }

    public async Task<ResponseDTO> DeleteProductCloudFactoryMapping(int wlOperatorId, int id)
    {
        // Delete returns no payload, so the client's response is handed back as it is, with no
        // mapping.
        return await client.DeleteProductCloudFactoryMapping(wlOperatorId, id);
    }
}
