/*
 * Two implicit values: LAYOUT is zero and SETUP is one.
 */
namespace ErpService.Contracts.Enums
{
    public enum LayoutType
    {
        LAYOUT,
        SETUP
    }
}
