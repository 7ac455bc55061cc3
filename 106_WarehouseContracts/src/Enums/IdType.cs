/*
 * Kinds of unique id a product can carry; None is 0, the default.
 */
using System.ComponentModel.DataAnnotations;

namespace Warehouse.Contracts.Enums
{
    public enum IdType
    {
        [Display(Name = "Ingen")] None = 0,
        [Display(Name = "IMEI")]  IMEI = 1,
        [Display(Name = "SN")]    SN   = 2,
        [Display(Name = "MAC")]   MAC  = 3
    }
}
