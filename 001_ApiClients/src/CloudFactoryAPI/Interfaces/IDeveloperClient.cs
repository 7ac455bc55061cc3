/*
 * Contract for a single RefreshTokens call whose outcome is a bool.
 */
namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface IDeveloperClient
{
    public Task<bool> RefreshTokens();
}
