/*
 * Contract for server messages: each reports a MessageTypes value and fills itself from an untyped
 * object through Parse.
 */
namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }
}
