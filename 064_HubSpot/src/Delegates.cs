/*
 * Nested delegate type for handlers receiving an email address and invite URL.
 */
namespace HubSpot
{
    public class Delegates
    {
        public delegate void ShowSendEmail(string emailAddress, string inviteUrl);
    }
}
