namespace Warehouse.Contracts.DTO
{
    /// <summary>
    /// One line of an OrderDTO; no caller reads its members, so none are declared.
    /// </summary>
    public class OrderLineDTO
    {
    }
}
