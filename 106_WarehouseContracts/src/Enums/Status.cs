/*
 * States of a ware; NOTAPPLICABLE is 0, so it is what an unset Status field holds.
 */
using System.ComponentModel.DataAnnotations;

namespace Warehouse.Contracts.Enums
{
    public enum Status
    {
        NOTAPPLICABLE = 0,
        DEFECTIVE     = 1,
        SOLD          = 2,
        INSTOCK       = 3,
        MISSING       = 4,
        RETURN        = 5,
        REMOVED       = 6,
        RESERVED      = 7
    }
}
