using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Interface to all server-side hubs.
    /// </summary>
    public interface IHub
    {
        /// <summary>
        /// The Connection object that ownes this hub.
        /// </summary>
        Connection Connection { get; set; }

        /// <summary>
        /// Sends a ClientMessage.
        /// </summary>
        bool Call(ClientMessage msg);

        /// <summary>
        /// Returns true if the client sent out a message with the given id.
        /// </summary>
        bool HasSentMessageId(ulong id);

        /// <summary>
        /// Called when the Connection closed.
        /// </summary>
        void Close();

        /// <summary>
        /// Called when the server sends a method call message to the client.
        /// </summary>
        void OnMethod(MethodCallMessage msg);

        /// <summary>
        /// Called when the server sends a message.
        /// </summary>
        void OnMessage(IServerMessage msg);
    }
}
