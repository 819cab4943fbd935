namespace BestHTTP.SignalR
{
    /// <summary>
    /// Authenticating comes before Negotiating, which matches StartAuthentication running right
    /// before the negotiate request.
    /// </summary>
    public enum ConnectionStates
    {
        Initial,
        Authenticating,
        Negotiating, // Sending a negotiate request
        Connecting, // Connecting to the server
        Connected, // Connection is established
        Reconnecting,
        Closed
    }
}
