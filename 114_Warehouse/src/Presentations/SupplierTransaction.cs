using Warehouse.Contracts.DTO;
using static Warehouse.Core.Mappers.DTOMapper;

namespace Warehouse.Presentations
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class SupplierTransaction
    {

    }
}
