namespace BestHTTP.SignalR
{
    /// <summary>
    /// KeepAlive is the zero value, so an unset MessageTypes field reads as KeepAlive.
    /// </summary>
    public enum MessageTypes
    {
        KeepAlive,
        Data,
        Multiple,
        Result, // Hub invocation result
        Failure, // Hub invocation failure result
        MethodCall, // Invocation of a hub method on the client.
        Progress // https://github.com/SignalR/SignalR/wiki/HubsV2-Design-Spec#streaming
    }
}
