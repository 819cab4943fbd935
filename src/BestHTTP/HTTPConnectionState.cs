namespace BestHTTP
{
    /// <summary>
    /// Callback type that receives a ConnectionBase. Handlers must take exactly this one parameter.
    /// </summary>
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    //In order the corresponding values means:
    // * No connection established yet
    // * Working on a request
    // * Got a redirected response, waiting to send the request to the new uri
    // * Upgraded to an other protocol, from this point on the protocol themself is responsible for the connection and the HTTPConnection cannot be reused
    // * Waiting for the protocols closing to let the plugin reuse the connection
    // * Waiting to be recycled to be reused by future requests
    // * Connection will be closed (will be removed from connection pool and abort)
    // * Abort requested
    // * Request timed out
    enum HTTPConnectionStates
    {
        /// <summary>
        /// The meanings in the list above pair with these values by position. Inserting or
        /// reordering a value shifts every later meaning.
        /// </summary>
        Initial,
        Processing,
        Redirected,
        Upgraded,
        WaitForProtocolShutdown,
        WaitForRecycle,
        Free,
        AbortRequested,
        TimedOut,
        Closed
    }
}
