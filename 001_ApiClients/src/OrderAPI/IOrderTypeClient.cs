/*
 * Declares asynchronous CRUD for OrderTypeDTO; reads and deletes take wlOperatorId with the type
 * id, while create and update pass only the DTO, with no operator argument.
 */
using CommonDTO;
using Butterfly.Contracts.DTOs;

namespace ApiClients.OrderAPI;

public interface IOrderTypeClient
{
    Task<ResponseDTO<List<OrderTypeDTO>>> GetOrderTypes(int wlOperatorId);
    Task<ResponseDTO<OrderTypeDTO>> GetOrderType(int wlOperatorId, int id);
    Task<ResponseDTO<OrderTypeDTO>> CreateOrderType(OrderTypeDTO newOrderType);
    Task<ResponseDTO<OrderTypeDTO>> UpdateOrderType(OrderTypeDTO updatedOrderType);
    Task<ResponseDTO> DeleteOrderType(int wlOperatorId, int id);
}
