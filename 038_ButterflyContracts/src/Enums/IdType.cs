/*
 * Kinds of unique identifier a product may carry. None is 0 and the rest follow as 1, 2 and 3.
 */
namespace Butterfly.Contracts.Enums
{
    public enum IdType
    {
        None = 0,
        IMEI,
        SN,
        MAC
    }
}
