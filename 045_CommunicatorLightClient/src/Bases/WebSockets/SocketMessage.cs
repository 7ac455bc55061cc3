namespace Communicator.Light.Client.Bases.WebSockets
{
    /// <summary>
    /// One websocket message, either way: the function to run or the notification sent, and its
    /// parameters.
    /// </summary>
    public class SocketMessage
    {
        public string Function { get; set; }

        public object Parameters { get; set; }
    }
}
