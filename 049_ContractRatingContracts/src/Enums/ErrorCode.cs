/*
 * Error codes with explicit values; UNKNOWN is 0, so an unset code reads as unknown, and the
 * remaining codes run 1 to 7.
 */
namespace ContractRating.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN = 0,
        OVERDRAFT_NOTFOUND = 1,
        OVERDRAFT_PDF_NOTFOUND = 2,
        OVERDRAFT_ALREADY_ISSUED = 3,
        ECONOMIC_SERVICE_CODE_NOTFOUND = 4,       
        ECONOMIC_SERVICE_CODE_EXISTS = 5,       
        CONTRACTS_NOTFOUND = 6,
        OVERDRAFT_BOOKED = 7
    }

    
}
