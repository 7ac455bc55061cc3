/*
 * Classifies phone numbers; Unknown is the zero value and thus the default.
 */
namespace GoogleIntegration.Contracts.Enums
{
    public enum PhoneNumberType
    {
        Unknown,
        Home,
        Work,
        Mobile,
        WorkMobile,
    }
}
