/*
 * An exception that can carry a second message in UserFriendlyMessage beside its base message;
 * only the two-string constructor sets it, so with the other constructors it stays null.
 */
using System;
using System.Runtime.Serialization;

namespace ApiClients;

[Serializable]
public class UserFriendlyException : Exception
{
    public string UserFriendlyMessage { get; set; }

    public UserFriendlyException()
    {
    }

    public UserFriendlyException(string message) : base(message)
    {
    }
    public UserFriendlyException(string exceptionMessage, string userFriendlyMessage) : base(exceptionMessage)
    {
        UserFriendlyMessage = userFriendlyMessage;
    }

    public UserFriendlyException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected UserFriendlyException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
