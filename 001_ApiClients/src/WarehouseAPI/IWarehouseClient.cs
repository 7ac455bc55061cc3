/*
 * Declares the warehouse calls a caller can make; each returns a ResponseDTO wrapper, typed with
 * its payload, or untyped for the delete. Most calls are scoped by an operator id,
 * GetProductsWithUniqueIds takes no argument, and the delivery-note calls key on an order or a
 * note id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;

namespace ApiClients.WarehouseAPI;

/// <summary>
/// Delivery notes, locations, products and wares of the warehouse service.
/// </summary>
public interface IWarehouseClient
{
    Task<ResponseDTO<bool>> SetPackageSlipAsPrinted(int deliveryNoteId);
    Task<ResponseDTO<List<DeliveryNoteDTO>>> GetDeliveryNotesForOrder(int orderId);
    Task<ResponseDTO<List<LocationDTO>>> GetLocations(int wloperator);
    Task<ResponseDTO<List<ProductDTO>>> GetProductsWithUniqueIds();
    Task<ResponseDTO<List<ProductDTO>>> GetAllNoUniqueProducts(int wloperator);
    Task<ResponseDTO<List<WareDTO>>> GetWaresByUniqueId(int wloperator, string uniqueID);
    Task<ResponseDTO<DeliveryNoteDTO>> CreateDeliveryNote(int wlOperator, DeliveryNoteDTO deliveryNote);
    Task<ResponseDTO> DeleteDelivertNotes(int wlOperator, int orderId);
    Task<ResponseDTO<List<WareOverviewDTO>>> GetWaresQuantity(int wlOperator);
}
