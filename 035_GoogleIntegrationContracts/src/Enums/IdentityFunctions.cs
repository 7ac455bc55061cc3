/*
 * Names a function identifier; its one member carries an explicit integer value.
 */
namespace GoogleIntegration.Contracts.Enums
{
    public enum IdentityFunctions
    {
        Ipoffice_ManageContactBook = 10040,
    }
}
