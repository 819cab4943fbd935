namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Called when an error occurs.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    /// <summary>
    /// Called when an event with a registered name is received.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// A general callback that receives only the EventSource.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    /// <summary>
    /// Called when a message is received.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Called before a retry; returning false prevents it.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);
}
