namespace BestHTTP.SignalR.Authentication
{
    /// <summary>
    /// Success and failure are reported through these callbacks instead of return values, so
    /// StartAuthentication can return void and finish later.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);

    public interface IAuthenticationProvider
    {
        /// <summary>
        /// When true, the connection has to authenticate before negotiating. StartAuthentication is
        /// the hook that runs this step, once.
        /// </summary>
        bool IsPreAuthRequired { get; }

        event OnAuthenticationSuccededDelegate OnAuthenticationSucceded;
        event OnAuthenticationFailedDelegate OnAuthenticationFailed;

        /// <summary>
        /// Called only once, right before sending the Negotiate request. Can be used to implement OAuth authentication.
        /// </summary>
        void StartAuthentication();

        /// <summary>
        /// Called before every HTTP request. It can be used to authenticate the requests.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="type"></param>
        void PrepareRequest(HTTPRequest request, RequestTypes type);
    }
}
