/*
 * Only Open (1) and Closed (4) exist; 0, 2 and 3 name nothing.
 */
using System.ComponentModel.DataAnnotations;

namespace Warehouse.Contracts.Enums
{
    public enum OrderStatus
    {
        Open       = 1,
        Closed     = 4
    }
}
