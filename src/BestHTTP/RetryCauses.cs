namespace BestHTTP
{
    /// <summary>
    /// Internal reason for retrying a request. None is the zero value, so a default or unset field
    /// means no retry.
    /// </summary>
    enum RetryCauses
    {
        /// <summary>
        /// No error happened or plugin didn't wan't a retry for that error.
        /// </summary>
        None,

        /// <summary>
        /// Connecting to the server is failed and it's prudent to try to reconnect.
        /// </summary>
        Reconnect,

        /// <summary>
        /// The server request an Authentication and the plugin will try to provide the necessary credentials.
        /// </summary>
        Authenticate,

        /// <summary>
        /// The proxy server request an Authentication and the plugin will try to provide the necessary credentials.
        /// </summary>
        ProxyAuthenticate
    }
}
