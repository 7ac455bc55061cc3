/*
 * Thrown when the refresh endpoint answers 401, so the user must sign in again.
 */
using System;

namespace Authentication
{
    public class TokenRefreshFailedException : Exception
    {
        public TokenRefreshFailedException(string message) : base(message)
        {
        }
    }
}
