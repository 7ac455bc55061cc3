/*
 * Lists price levels from Standard at 0 up to Contract at 4; Standard is the default.
 */
namespace CustomerContracts.Contracts.Enums
{
	public enum PriceGroup
	{
		Standard = 0,
		CustomerGroup = 1,
		Customer = 2,
		Order = 3,
		Contract = 4

	}
}
