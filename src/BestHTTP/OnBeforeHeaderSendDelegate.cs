/*
 * Declares a void callback that takes one HTTPRequest, so handlers can act only through that
 * request.
 */
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Logger;
using BestHTTP.Statistics;
using BestHTTP.Timings;

namespace BestHTTP
{
    #region Delegate Declarations

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    #endregion
}
