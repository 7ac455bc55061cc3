/*
 * Declares read-only ProductDTO list lookups per wlOperatorId, one of which also takes an ean
 * string; both return lists.
 */
using CommonDTO;
using Butterfly.Contracts.DTOs;

namespace ApiClients.OrderAPI;

public interface IProductClient
{
    Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId);
    Task<ResponseDTO<List<ProductDTO>>> GetProductsByEAN(int wlOperatorId, string ean);
}
