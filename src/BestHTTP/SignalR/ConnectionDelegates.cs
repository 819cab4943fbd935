using BestHTTP.SignalR.Hubs;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Called when there's an error.
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="error"></param>
    public delegate void OnErrorDelegate(Connection connection, string error);

    /// <summary>
    /// Called before every HTTP request. It can be used to authenticate the requests, or change etc
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="req"></param>
    /// <param name="type"></param>
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);

    /// <summary>
    /// Called when the Connection is established and the client is connected to the server.
    /// </summary>
    /// <param name="connection"></param>
    public delegate void OnConnectedDelegate(Connection connection);

    /// <summary>
    /// Called when the Connection is gracefully closed.
    /// </summary>
    /// <param name="connection"></param>
    public delegate void OnClosedDelegate(Connection connection);

    /// <summary>
    /// Called when the client receives a message that isn't addressed to a Hub.
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="data"></param>
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    /// <summary>
    /// Called whenever the connection's state changes.
    /// </summary>
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>
    /// Enum representing the two procotol versions.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        /// <summary>
        /// The byte values 0, 1 and 2 follow the listed order, so a later protocol version always
        /// compares greater than an earlier one. Keep new versions appended at the end so this
        /// ordering holds.
        /// </summary>
        Protocol_2_0, // SignalR 2.0
        Protocol_2_1,
        Protocol_2_2
    }
}
