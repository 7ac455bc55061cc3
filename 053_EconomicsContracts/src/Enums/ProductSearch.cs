/*
 * Filters products as ALL (the zero default), IN_ECONOMIC or NOT_IN_ECONOMIC.
 */
namespace Economics.Contracts.Enums
{
    public enum ProductSearch
    {
        ALL = 0,
        IN_ECONOMIC = 1,
        NOT_IN_ECONOMIC = 2
    }
}
