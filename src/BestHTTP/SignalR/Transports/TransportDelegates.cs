namespace BestHTTP.SignalR.Transports
{
    /// <summary>
    /// Called whenever the transport's state changes.
    /// </summary>
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
