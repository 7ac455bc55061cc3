/*
 * Integer-backed enums for error codes, identity function codes, porting states, porting types and
 * transaction types. Explicit values fix each member's number, so these numbers are what int
 * fields in the DTOs would carry.
 */
namespace OCHService.Contracts.Enums
{
public enum ErrorCode
{
	/// <summary>
	/// FORBIDDEN is -1 and UNKOWN_ERROR is 0, so default(ErrorCode) reads as UNKOWN_ERROR.
	/// </summary>
	FORBIDDEN = -1,
	UNKOWN_ERROR = 0,
	PORTING_NOT_FOUND = 1,
	PORTING_TYPE_NOT_PORTNUMBER = 2,
	PORTING_STATE_NOT_DONE = 3,
	PORTING_HAS_NO_DDIS = 4
}
}
namespace OCHService.Contracts.Enums
{
public enum IdentityFunction
{
	OCHService_Operator_Get = 10595,
	OCHService_Operator_Get_Other = 10596,
	OCHService_Whitelabel_Other = 10594
}
}
namespace OCHService.Contracts.Enums
{
public enum NPPortingState
{
	/// <summary>
	/// No member is 0, so default(NPPortingState) or an int field left at 0 matches no named state.
	/// </summary>
	Processing = 100,
	RequireAccept = 150,
	Done = 200,
	Cancelled = 270,
	Rejected = 280,
	Error = 400
}
}
namespace OCHService.Contracts.Enums
{
public enum NPPortingType
{
	/// <summary>
	/// Numbering starts at 1, so 0 names no porting type.
	/// </summary>
	PortNumber = 1,
	ReturnNumber = 2,
	NumberRequested = 3,
	RequestNumberPort = 4,
	UpdateNumberRange = 5
}
}
namespace OCHService.Contracts.Enums
{
public enum NPTransactionType
{
	/// <summary>
	/// The numbering skips 3, 11, 13, 15 and 16, so those integers cast to undefined values.
	/// </summary>
	Create = 1,
	OCHResponse = 2,
	Conf = 4,
	Error = 5,
	Reject = 6,
	Cancel = 7,
	Complete = 8,
	Update = 9,
	UpdateComplete = 10,
	Return = 12,
	RangeUpdate = 14,
	Change = 17,
	PortingRequest = 18,
	PortingResponse = 19
}
}
