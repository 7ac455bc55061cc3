/*
 * Lists file formats; EXCEL is 0 and so is the default, and CSV is 1.
 */
namespace CustomerContracts.Contracts.Enums
{
	public enum FileType
	{
		EXCEL = 0,
		CSV = 1
	}
}
