/*
 * Minimal pair of an integer Id and a Name string.
 */
namespace IdentityService.DTO
{
    public class ClientSecretSimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
