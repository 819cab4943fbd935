namespace BestHTTP
{
    /// <summary>
    /// Represents the possible states of an HTTPRequest instance.
    /// </summary>
    public enum HTTPRequestStates
    {
        /// <summary>
        /// A new request is created and no asynchronous work is done to make the request live.
        /// </summary>
        Initial,

        /// <summary>
        /// The request is Queued, to wait the HTTPManager to process it.
        /// </summary>
        Queued,

        /// <summary>
        /// The request is currently being processed see the HTTPConnection and the others to know the actual underlying state of the processing.
        /// </summary>
        Processing,

        /// <summary>
        /// The request is processed.
        /// </summary>
        Finished,

        /// <summary>
        /// The request finished and processed with an exception.
        /// </summary>
        Error,

        /// <summary>
        /// The request abortion is requested by the user(call RequestBase.Abort()). After this state the plugin will try to close the underlying connections, stop receiving new texts/data from the server.
        /// </summary>
        Aborted,

        /// <summary>
        /// The plugin reach to ConnectTimeout while tried to establish a new connection with the server.
        /// </summary>
        ConnectionTimedOut,

        /// <summary>
        /// The processing of the request takes more time then it is set in the request.ConnectTimoutTime.
        /// </summary>
        TimedOut
    }
}
