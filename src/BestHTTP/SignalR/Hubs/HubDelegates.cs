using System.Linq;

using Newtonsoft.Json;

using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Called when a client-side method call succeded.
    /// </summary>
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);

    /// <summary>
    /// Called when a client-side method call failed.
    /// </summary>
    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    /// <summary>
    /// Called for every "progress" message a client-side method call has sent in response to the method sent to the server.
    /// Useful when streaming is used.
    /// </summary>
    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);

    /// <summary>
    /// Called when a method is called from the server
    /// </summary>
    /// <param name="hub"></param>
    /// <param name="method">Name of the method.</param>
    /// <param name="args">Parameters given from the server.</param>
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    /// <summary>
    /// Called when a method is called from the server
    /// </summary>
    /// <param name="hub"></param>
    /// <param name="methodCall"></param>
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
}
