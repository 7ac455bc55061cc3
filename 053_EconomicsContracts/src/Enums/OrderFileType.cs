/*
 * Has one member, CONFIRMATION, which is also the zero default.
 */
namespace Economics.Contracts.Enums
{
    public enum OrderFileType
    {
        CONFIRMATION = 0
    }
}
