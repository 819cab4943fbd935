namespace BestHTTP.SignalR
{
    /// <summary>
    /// Possible states of a transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Initial is the zero value, so a transport whose state was never set reads as Initial.
        /// </summary>
        Initial,
        Connecting,
        Reconnecting,
        Starting,
        Started,
        Closing,
        Closed
    }
}
