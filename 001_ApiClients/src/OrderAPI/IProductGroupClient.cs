/*
 * Declares asynchronous CRUD for ProductGroupDTO; reads and deletes take wlOperatorId and the
 * group id, while create and update take only the DTO without a separate operator argument.
 */
using CommonDTO;
using Butterfly.Contracts.DTOs;

namespace ApiClients.OrderAPI;

public interface IProductGroupClient
{
    Task<ResponseDTO<List<ProductGroupDTO>>> GetProductGroups(int wlOperatorId);
    Task<ResponseDTO<ProductGroupDTO>> GetProductGroup(int wlOperatorId, int id);
    Task<ResponseDTO<ProductGroupDTO>> CreateProductGroup(ProductGroupDTO newGroup);
    Task<ResponseDTO<ProductGroupDTO>> UpdateProductGroup(ProductGroupDTO updatedGroup);
    Task<ResponseDTO> DeleteProductGroup(int wlOperatorId, int id);
}
