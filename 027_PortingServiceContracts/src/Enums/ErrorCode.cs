/*
 * Numeric error codes grouped by entity, each with an explicit value.
 */
namespace PortingService.Contracts.Enums
{
    /// <summary>
    /// UNKNOWN is 0, so an unset ErrorCode reads as UNKNOWN.
    /// </summary>
    public enum ErrorCode
    {
        //Unknown
        UNKNOWN = 0,
        //Porting
        PORTING_NOT_FOUND = 1,
        PORTING_ALREADY_EXISTS = 2,
        //SIM
        SIM_ALREADY_EXISTS = 3,
        SIM_NOT_FOUND = 4,
        //PortingLine
        PORTINGLINE_NOT_FOUND = 5
    }
}
