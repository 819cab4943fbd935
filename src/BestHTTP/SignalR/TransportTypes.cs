namespace BestHTTP.SignalR
{
    /// <summary>
    /// Available transport implementations.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// WebSocket is the zero value and so is the default TransportTypes.
        /// </summary>
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
}
