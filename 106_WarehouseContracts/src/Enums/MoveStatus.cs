/*
 * IN is 1 and OUT is 2; an unset value is 0, which is neither.
 */
namespace Warehouse.Contracts.Enums
{
    public enum MoveStatus
    {
        IN  = 1,
        OUT = 2
    }
}
