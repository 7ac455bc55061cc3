namespace IdentityService.DTO
{
    /// <summary>
    /// Sign-in request with the user's credentials, the white-label operator and the calling
    /// application, host and client secret.
    /// </summary>
    public class AuthRequest : IAuthRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public int WlOperatorId { get; set; }
        public string Application { get; set; }
        public string HostName { get; set; }
        public string ClientSecret { get; set; }
    }
}
