/*
 * Declares a bool-returning callback given the original request, its HTTPResponse and the redirect
 * Uri; the invoker decides what the result means.
 */
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.Statistics;
using BestHTTP.Timings;

namespace BestHTTP
{
    #region Delegate Declarations

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, System.Uri redirectUri);

    #endregion
}
