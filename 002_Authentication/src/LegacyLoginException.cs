/*
 * Raised by TokenManager.Login when identity rejects a user but allows legacy fallback.
 */
using System;

namespace Authentication
{
    [Serializable]
    public class LegacyLoginException : Exception
    {
        public LegacyLoginException(string? message) : base(message)
        {
        }
    }
}
