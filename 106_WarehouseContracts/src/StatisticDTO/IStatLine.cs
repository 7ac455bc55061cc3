/*
 * Product id and name shared by IncomingStatLineDTO, MovementStatLineDTO and
 * UniqueWareStatLineDTO.
 */
namespace Warehouse.Contracts.StatisticDTO
{
    public interface IStatLine
    {
        int ProductId { get; set; }
        string ProductName { get; set; }
    }
}
