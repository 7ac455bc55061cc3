/*
 * Holds a display name and a given name as overridable virtual properties.
 */
namespace GoogleIntegration.Contracts.DTOs
{
    public class NameDTO
    {
        public virtual string DisplayName { get; set; }

        public virtual string GivenName { get; set; }
    }
}
