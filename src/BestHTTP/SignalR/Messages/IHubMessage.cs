/*
 * Contract for hub messages that expose an unsigned 64-bit InvocationId.
 */
namespace BestHTTP.SignalR.Messages
{
    public interface IHubMessage
    {
        ulong InvocationId { get; }
    }
}
