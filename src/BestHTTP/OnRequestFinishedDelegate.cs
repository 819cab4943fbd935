/*
 * Declares a void callback that receives the originating HTTPRequest together with an
 * HTTPResponse.
 */
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.Statistics;
using BestHTTP.Timings;

namespace BestHTTP
{
    #region Delegate Declarations

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    #endregion
}
