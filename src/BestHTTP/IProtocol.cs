namespace BestHTTP
{
    /// <summary>
    /// Public interface to the internal, protocol implementations.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// Gets a value indicating whether the protocol is closed and can be removed from the HTTPManagers Protocol List.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Place to add protocol implementation to handle incoming/outgoing events and messages. It will be called periodically from a Unity event(Update/LateUpdate/FixedUpdate/etc).
        /// </summary>
        void HandleEvents();
    }
}
