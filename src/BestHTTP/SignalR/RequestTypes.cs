using BestHTTP.SignalR.Hubs;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Describes the type of an HTTP request.
    /// </summary>
    public enum RequestTypes
    {
        /// <summary>
        /// The Negotiation request. From the Group argument the transport also can decide whether it's a negotiate request or not.
        /// </summary>
        Negotiate,
        /// <summary>
        /// The members after Negotiate take the implicit values 1 to 7 in the listed order.
        /// Reordering them changes those values.
        /// </summary>
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
}
