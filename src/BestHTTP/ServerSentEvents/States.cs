namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Handlers receive both the old and the new state, so they can react to particular transitions
    /// such as Open to Retrying. Retrying means a new connection will be requested, while Closed
    /// means none will.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>
    /// Represents the current state of an EventSource object.
    /// </summary>
    public enum States
    {
        /// <summary>
        /// The connection has not been established yet. It also indicates that the EventSource is shutting down and should not be
        /// tried to reconnect.
        /// </summary>
        Initial,

        /// <summary>
        /// The EventSource is trying to connect to the server.
        /// </summary>
        Connecting,

        /// <summary>
        /// The connection is open and the user agent is ready to process the events.
        /// </summary>
        Open,

        /// <summary>
        /// The connection is closed and a new connection will be requested to the server.
        /// </summary>
        Retrying,

        /// <summary>
        /// There is an active connection and the user agent is now closing it
        /// </summary>
        Closing,

        /// <summary>
        /// The connection is closed and is not requested to reopen.
        /// </summary>
        Closed
    }
}
