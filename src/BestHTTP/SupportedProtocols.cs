namespace BestHTTP
{
    /// <summary>
    /// List of supported HTTP protocols implementations.
    /// </summary>
    public enum SupportedProtocols
    {
        /// <summary>
        /// Unknown, unsupported protocol.
        /// </summary>
        Unknown,

        /// <summary>
        /// HTTP/1.1 implementation.
        /// </summary>
        HTTP,

        /// <summary>
        /// The WebSocket implementation.
        /// </summary>
        WebSocket,

        /// <summary>
        /// Server-Sent Events protocol implementation.
        /// </summary>
        ServerSentEvents
    }
}
