/*
 * Declares reads of OrderDTO: all orders by companyId, or one order by orderId alone.
 */
using CommonDTO;
using Butterfly.Contracts.DTOs;

namespace ApiClients.OrderAPI;

public interface IOrderClient
{
    Task<ResponseDTO<List<OrderDTO>>> GetOrders(int companyId);
    Task<ResponseDTO<OrderDTO>> GetOrder(int orderId);
}
