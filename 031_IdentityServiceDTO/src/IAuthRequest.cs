namespace IdentityService.DTO
{
    /// <summary>
    /// Marks a request body sent to the identity service's sign-in endpoints.
    /// </summary>
    public interface IAuthRequest
    {
    }
}
